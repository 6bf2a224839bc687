using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Mandate.World
{
    /// <summary>
    /// Counter, running flag and interval are static. Every Clock shares them, and constructing
    /// another resets the time for all.
    /// </summary>
    class Clock
    {
        private static TimeUnit timeCounter;

        private static bool isRunning = false;

        /// <summary>
        /// A year is 10 × 30 × 4 × 5 = 6000 segments.
        /// </summary>
        private int segmentThreshold = 10;
        private int dayThreshold = 30;
        private int monthThreshold = 4;
        private int seasonThreshold = 5;

        private static int timeOfSegment;
        private int timeOfLastUpdate;

        private static float segmentsPerUpdate;

        //the number of milliseconds per active segment in the world-time
        //lower values mean faster time
        public Clock(int time)
        {
            timeCounter = new TimeUnit(0, 2, 10, 28, 0);
            timeOfSegment = time;

            // Segments per frame: a 16 ms target frame with 100 ms segments gives 0.16.
            // Milliseconds is only the millisecond component of the TimeSpan. A zero interval
            // gives infinity, not an exception, since the division is in float.
            segmentsPerUpdate = ((float)Program.getGame().TargetElapsedTime.Milliseconds) / timeOfSegment;

            isRunning = true;
        }

        public static float getSegmentsPerUpdate()
        {
            return segmentsPerUpdate;
        }

        public int getYear()
        {
            return timeCounter.year;
        }

        public int getSeason()
        {
            return timeCounter.season;
        }

        public int getMonth()
        {
            return timeCounter.month;
        }

        public int getDay()
        {
            return timeCounter.day;
        }

        public int getSegment()
        {
            return timeCounter.daySegment;
        }

        public TimeUnit getTime()
        {
            return timeCounter;
        }

        public int getTimeInterval()
        {
            return timeOfSegment;
        }

        public void setTimeInterval(int t)
        {
            timeOfSegment = t;
            // Recomputed so the per-frame rate matches the new interval.
            segmentsPerUpdate = ((float)Program.getGame().TargetElapsedTime.Milliseconds) / timeOfSegment;
        }

        public void loadTimeCounter(Save_System.SaveLoader saveLoader, TimeUnit newTime)
        {
            // The loaded object is kept by reference, so later ticks change it in place. getTime
            // also returns the live counter; getClone gives a snapshot.
            timeCounter = newTime;
        }

        /// <summary>
        /// Each unit is added with carry into the next: segment 8 plus 5 gives 3 and one extra day.
        /// Negative intervals borrow: segment 2 minus 5 gives 7 and one day less.
        /// </summary>
        public void addTimeValue(TimeUnit interval)
        {
            if(isRunning)
            {
                Vector2 valSet;

                //adding day segments on an ArbThreshhold of 10
                valSet = calculateExcessTime(timeCounter.daySegment, interval.daySegment, segmentThreshold);
                timeCounter.daySegment = (int)valSet.X;
                float exsDay = valSet.Y;

                //adding days on an ArbThreshhold of 30
                valSet = calculateExcessTime(timeCounter.day, interval.day + exsDay, dayThreshold);
                timeCounter.day = (int)valSet.X;
                float exsMonth = valSet.Y;

                //adding months on an ArbThreshhold of 4
                valSet = calculateExcessTime(timeCounter.month, interval.month + exsMonth, monthThreshold);
                timeCounter.month = (int)valSet.X;
                float exsSeason = valSet.Y;

                //adding seasons on an ArbThreshhold of 5
                valSet = calculateExcessTime(timeCounter.season, interval.season + exsSeason, seasonThreshold);
                timeCounter.season = (int)valSet.X;
                // Years have no threshold, so their carry is added as is.
                float exsYear = valSet.Y;

                //adding years to the Clock
                timeCounter.year += (int)exsYear;
            }
        }

        //given the current time, the interval to be added, and the threshold of the specific time unit
        //  determines any excess value over the threshold and returns it and the current time
        private Vector2 calculateExcessTime(float current, float interval, int threshold)
        {
            // Returns the remainder in [0, threshold) as X and the carry as Y. Floor, unlike
            // truncation, makes negative sums borrow.
            float newTime = current + interval;
            float realTime;
            float excess;

            double count = Math.Floor(newTime / threshold);

            excess = newTime - (float)(threshold * count);

            realTime = excess;

            Vector2 valueSet = new Vector2(realTime, (float)count);

            return valueSet;
        }

        public void incrementHour()
        {
            if (isRunning)
            {
                timeCounter.daySegment++;

                if (timeCounter.daySegment >= segmentThreshold)
                {
                    timeCounter.daySegment = 0;

                    timeCounter.day++;

                    if (timeCounter.day >= dayThreshold)
                    {
                        timeCounter.day = 0;

                        timeCounter.month++;

                        if (timeCounter.month >= monthThreshold)
                        {
                            timeCounter.month = 0;

                            timeCounter.season++;

                            if (timeCounter.season >= seasonThreshold)
                            {
                                timeCounter.season = 0;

                                timeCounter.year++;
                            }
                        }//end month
                    }//end day
                }//end daySegment
            }//end isRunning
        }

        public bool isClockPaused()
        {
            return !isRunning;
        }

        public void toggleClock()
        {
            isRunning = !isRunning;
        }

        public void pauseClock()
        {
            isRunning = false;
        }

        public void unpauseClock()
        {
            isRunning = true;
        }

        public TimeUnit updateClock(GameTime gameTime)
        {
            if (isRunning)
            {
                // The loop needs strictly more than one interval. With 50 ms segments, 120 ms
                // gives two ticks and leaves 20, while exactly 50 waits a frame. Time is not
                // gathered while paused, so resuming does not catch up.
                timeOfLastUpdate += gameTime.ElapsedGameTime.Milliseconds;

                //this is the period of time before the clock increments (in segments)
                while (timeOfLastUpdate > timeOfSegment)
                {
                    incrementHour();
                    timeOfLastUpdate -= timeOfSegment;
                }

                return timeCounter;
            }

            return timeCounter;
        }
    }

    //A completely self-contained TimeUnit that counts from 0 in all units and contains
    //  subtraction for finding the difference between time intervals
    public class TimeUnit
    {
        /// <summary>
        /// Fields carry no thresholds of their own, so a difference can hold negative values.
        /// </summary>
        public int year;
        public int season;
        public int month;
        public int day;
        public int daySegment;

        public TimeUnit()
        {
            year = season = month = day = daySegment = 0;
        }

        public TimeUnit(int y, int s, int m, int d, int dS)
        {
            year = y;
            season = s;
            month = m;
            day = d;
            daySegment = dS;
        }

        //creates a TimeUnit that represents the difference between two TimeUnits
        public TimeUnit findDifference(TimeUnit subtractee)
        {
            // Each field is subtracted on its own with no borrowing, so day 2 minus day 28 gives
            // -26 even across a month change.
            TimeUnit time = new TimeUnit();

            time.year = year - subtractee.year;
            time.season = season - subtractee.season;
            time.month = month - subtractee.month;
            time.day = day - subtractee.day;
            time.daySegment = daySegment - subtractee.daySegment;

            return time;
        }

        public void setTime(TimeUnit otherTime)
        {
            year = otherTime.year;
            season = otherTime.season;
            month = otherTime.month;
            day = otherTime.day;
            daySegment = otherTime.daySegment;
        }

        //returns true if the values of timeDifference are all 0
        public bool isZero()
        {
            if (year == 0 && season == 0 && month == 0 && day == 0 && daySegment == 0)
            {
                return true;
            }

            return false;
        }

        //so the counter can be put into the worldmanager
        public TimeUnit getClone()
        {
            // An independent copy, unlike the live counter returned by Clock.getTime.
            TimeUnit time = new TimeUnit(year, season, month, day, daySegment);

            return time;
        }
    }
}
