using System;
using System.Collections.Generic;
using System.Linq;

namespace Mandate.World.Fuzzy_Logic {
    class FuzzyMemberSet {
        private string setName;
        private List<Point> pointList;

        // The default constructor.
        public FuzzyMemberSet() {
            pointList = new List<Point>();
        }

        // The constructor.
        public FuzzyMemberSet(string name) {
            setName = name;
            pointList = new List<Point>();
        }

        // The constructor.
        public FuzzyMemberSet(string name, List<Point> l) {
            setName = name;
            // The list is stored as given, without sorting; calculateMembership relies on
            // ascending x order.
            pointList = l;
        }

        // Get the name.
        public string getName() {
            return setName;
        }

        // Add a point to the list in the correct order.
        public void addPoint(Point p) {
            // Find where the new point belongs in the list based on x value.
            for (int i = 0; i < pointList.Count; i++) {
                // Strict less-than places a point with a duplicate x after the existing ones,
                // keeping insertion order among equals.
                if (p.x < pointList.ElementAt(i).x) {
                    pointList.Insert(i, p);
                    return;
                }
            }

            // It belongs at the end of the list.
            pointList.Add(p);
        }

        // Remove a point from the list.
        public void removePoint(Point p) {
            // Point does not override Equals, so only the same instance is removed; a new Point
            // with equal values matches nothing.
            pointList.Remove(p);
        }

        // Calculate the membership amount.
        public float calculateMembership(float value) {
            // Step 1, find which points fall before and after that value.
            for (int i = 0; i < pointList.Count(); i++) {
                // With duplicate x values, the first matching point's y wins.
                if (value == pointList.ElementAt(i).x)
                    return pointList.ElementAt(i).y;

                else if (value < pointList.ElementAt(i).x) {
                    // The given value is less than the first point in the list.
                    if (i == 0)
                        return pointList.ElementAt(i).y;

                    // Find the slope.
                    float a = (pointList.ElementAt(i - 1).y - pointList.ElementAt(i).y) / (pointList.ElementAt(i - 1).x - pointList.ElementAt(i).x);

                    // Find the distance from the first point.
                    float c = value - pointList.ElementAt(i - 1).x;

                    // Use slope to find output.
                    float d = a * c + pointList.ElementAt(i - 1).y;

                    // Points (0,0) and (10,1) with value 4 give slope 0.1, distance 4, result 0.4.
                    return d;
                }
            }
            
            // If we reach here, then the value given is greater than the largest x value in the list.
            return pointList.ElementAt(pointList.Count() - 1).y;
        }
    }
}
