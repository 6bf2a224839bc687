using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Mandate.Map_Creation;

namespace Mandate.World_Movement
{
    /// <summary>
    /// Grid search with 8-way moves from pathStart to pathEnd. The result is a stack of nodes, each
    /// recording its parent tile and its own tile.
    /// </summary>
    class Path
    {
        #region Data

        /// <summary>
        /// Popping gives the first step after pathStart down to pathEnd. pathStart itself is never
        /// pushed. findPath does not clear this stack, so calling it twice stacks both results.
        /// </summary>
        private Stack<PathNode> path;

        private Vector2 pathStart;

        private Vector2 pathEnd;

        #endregion

        #region Constructor

        public Path(Vector2 s, Vector2 e)
        {
            pathStart = s;

            pathEnd = e;

            path = new Stack<PathNode>();
        }

        #endregion

        // Information Retrieval

        #region Information Retrieval

        public Stack<PathNode> getPath()
        {
            return path;
        }

        #endregion

        // Actions

        #region Actions

        public void findPath()
        {
            PriorityQueue openSet = new PriorityQueue();

            Hashtable openHash = new Hashtable();

            Hashtable closedSet = new Hashtable();

            // The start node is its own parent. constructPath stops on that node, which keeps the
            // start tile out of the result.
            PathNode pn = new PathNode(pathStart, pathStart);

            openSet.Enqueue(pn, evaluateNode(pathStart));

            closedSet = Astar(openSet, openHash, closedSet);

            // Null means no route was found; the path stays empty. When start equals end, the end
            // node is the start node and the path is also empty.
            if (closedSet != null)
                constructPath((PathNode)closedSet[pathEnd], closedSet);
        }

        private Hashtable Astar(PriorityQueue openSet, Hashtable openHash, Hashtable closedSet)
        {
            // One node is explored a pass, until the end is found or nothing is left to explore
            while (true)
            {
                PathNode current = openSet.Dequeue();

                // An empty queue returns null from Dequeue.
                if (current == null)
                    return null;

                Vector2 currentTile = current.getChild();

                // End of path has been found
                if (currentTile == pathEnd)
                {
                    // Stored under pathEnd so findPath can look up the last node by the
                    // destination tile.
                    closedSet.Add(pathEnd, current);

                    return closedSet;
                }
                else if (openSet.isEmpty())
                    return null;
                else
                {
                    // Iterate through all surrounding nodes
                    for (int y = -1; y < 2; y++)
                    {
                        for (int x = -1; x < 2; x++)
                        {
                            // Used later for evaluating the distance between this node and the destination
                            Vector2 nodeTile = new Vector2(currentTile.X + x, currentTile.Y + y);

                            // The parent is always the tile being expanded. constructPath follows
                            // these parent links back to the start.
                            PathNode neighbour = new PathNode(currentTile, nodeTile);

                            // Do not evaulate itself
                            if (x == 0 && y == 0)
                                continue;

                            // Ignore the node if it is already in a set
                            if (openHash.ContainsKey(nodeTile) || closedSet.ContainsKey(nodeTile))
                                continue;

                            // Node is outside of the map
                            if (nodeTile.X >= TileMap.getMapSize() || nodeTile.Y >= TileMap.getMapSize()
                                || nodeTile.X < 0 || nodeTile.Y < 0)
                                continue;

                            // Bounds are checked first, so getTileClone is only asked for tiles on
                            // the map.
                            Tile worldTile = TileMap.getTileClone(nodeTile);

                            if (!worldTile.isTilePassable())
                                continue;

                            // Diagonal case
                            if (x != 0 && y != 0)
                            {
                                // A diagonal move needs both side tiles passable, so paths never
                                // cut corners. From (5,5) to (6,6), both (5,6) and (6,5) are
                                // checked. Those side tiles are on the map whenever the current
                                // and target tiles are.
                                int testX = x;

                                int testY = y;

                                if (x < 0)
                                    testX = x + 1;
                                else
                                    testX = x - 1;

                                if (!TileMap.getTileClone(new Vector2(currentTile.X + testX, currentTile.Y + y)).isTilePassable())
                                    continue;

                                if (y < 0)
                                    testY = y + 1;
                                else
                                    testY = y - 1;

                                if (!TileMap.getTileClone(new Vector2(currentTile.X + x, currentTile.Y + testY)).isTilePassable())
                                    continue;
                            }

                            openSet.Enqueue(neighbour, evaluateNode(nodeTile));

                            // openHash is never cleared after a dequeue, so each tile is enqueued
                            // once. It keeps the parent that first reached it and is never
                            // re-parented to a better one.
                            openHash.Add(nodeTile, neighbour);
                        }
                    }

                    // Since all the neighbours have been assessed, move the current to the explored set
                    closedSet.Add(currentTile, current);
                }
            }
        }

        /// <summary>
        /// The score is straight-line distance to the start plus distance to the end. With start
        /// (0,0), end (3,4) and node (3,0), that is 3 + 4 = 7. Any tile on the straight segment
        /// scores the minimum, 5. Swapping X and Y does not change either length.
        /// </summary>
        private float evaluateNode(Vector2 current)
        {
            // Vector storing the difference between the position of the starting point and this current node
            Vector2 startDifference = new Vector2(Math.Abs(current.Y - pathStart.Y), Math.Abs(current.X - pathStart.X));

            // Vector storing the difference between the position of the ending point and this current node
            Vector2 endDifference = new Vector2(Math.Abs(current.Y - pathEnd.Y), Math.Abs(current.X - pathEnd.X));

            // Length of the vector storing the distance of the node from starting position
            float startHypotenuse = (float)Math.Sqrt(startDifference.X * startDifference.X + startDifference.Y * startDifference.Y);

            // Length of the vector storing the distance of the node from destination position
            float endHypotenuse = (float)Math.Sqrt(endDifference.X * endDifference.X + endDifference.Y * endDifference.Y);

            // Since our algorithm searches to minimize the summation of startDifference and endDifference,
            // we return this node score
            return startHypotenuse + endHypotenuse;
        }

        private void constructPath(PathNode lastNode, Hashtable closedSet)
        {
            // Base case: end has been reached
            if (lastNode.getChild() == pathStart)
                return;

            if (closedSet.Count == 0)
                return;

            // Start accumulating the contents of the path stack
            path.Push(lastNode);

            // Find next node to work on
            PathNode parentNode = (PathNode)closedSet[lastNode.getParent()];

            // Recursion depth equals path length: one frame per step.
            constructPath(parentNode, closedSet);

            return;
        }

        #endregion
    }
}
