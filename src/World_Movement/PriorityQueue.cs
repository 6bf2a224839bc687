/*
 * Orders PathNodes by a float priority. It keeps one FIFO queue per distinct priority in a
 * SortedDictionary, whose keys run in ascending order. Peek and Dequeue therefore return a node
 * with the smallest priority value, and nodes sharing a priority come out in insertion order. Both
 * throw when no priority level exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mandate.World_Movement
{
    class PriorityQueue
    {
        private SortedDictionary<float, Queue<PathNode>> priorQueue;

        public PriorityQueue()
        {
            priorQueue = new SortedDictionary<float, Queue<PathNode>>();
        }

        public bool isEmpty()
        {
            if (priorQueue.Count == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Priorities share a level only when the float keys are exactly equal; 1.0f and 1.0000001f
        /// make two separate levels.
        /// </summary>
        public void Enqueue(PathNode item, float priority)
        {
            //if the priority space doesn't exist, create it
            if (!priorQueue.ContainsKey(priority))
                priorQueue.Add(priority, new Queue<PathNode>());

            priorQueue[priority].Enqueue(item);
        }

        public object Peek()
        {
            if (!isEmpty())
            {
                //goes through the priorities until it finds one with >0 in the queue
                for (int i = 0; i < priorQueue.Count; i++)
                {
                    if (priorQueue.ElementAt(i).Value.Count > 0)
                    {
                        return priorQueue.ElementAt(i).Value.Peek();
                    }
                }

                return null;
            }
            else
                throw new Exception("PriorityQueue is empty; check before peek/dequeue");
        }

        /// <summary>
        /// A level whose queue has been drained stays in the dictionary. This scan skips such
        /// levels and returns null when every level is empty.
        /// </summary>
        public PathNode Dequeue()
        {
            if (!isEmpty())
            {
                //goes through the priorities until it finds one with >0 in the queue
                for (int i = 0; i < priorQueue.Count; i++)
                {
                    if (priorQueue.ElementAt(i).Value.Count > 0)
                    {
                        return priorQueue.ElementAt(i).Value.Dequeue();
                    }
                }

                return null;
            }
            else
                throw new Exception("PriorityQueue is empty; check before peek/dequeue");
        }

        /// <summary>
        /// Takes from the queue for that exact priority and returns null if that priority was never
        /// added.
        /// </summary>
        public object Dequeue(float priority)
        {
            if (priorQueue.ContainsKey(priority))
                return priorQueue[priority].Dequeue();
            else
                return null;
        }
    }
}
