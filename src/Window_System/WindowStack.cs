/*
 * Holds layers of windows, where each layer is a list pushed or popped as a unit; a single window
 * is wrapped into a one-item layer. Every layer is drawn but only the top layer is updated, so
 * lower windows stay visible without taking input.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mandate.Window_System
{
    class WindowStack
    {
        private Stack<List<Window>> windowStack;

        public WindowStack()
        {
            windowStack = new Stack<List<Window>>(); 
        }

        public void push(List<Window> w){
            windowStack.Push(w);
        }

        public void push(Window w)
        {
            List<Window> list = new List<Window>();
            list.Add(w);
            windowStack.Push(list);
        }

        public List<Window> pop()
        {
           return windowStack.Pop();
        }

        public List<Window> peek(){
            return windowStack.Peek();
        }

        public void drawStack()
        {
            // Stack index 0 is the top, so counting down draws the bottom layer first and the top
            // layer last, over the others.
            for (int i = windowStack.Count() - 1; i > -1; i--)
            {
                for (int k = 0; k < windowStack.ElementAt(i).Count(); k++)
                {
                    windowStack.ElementAt(i).ElementAt(k).drawWindow();
                }
            }
        }

        public void updateStack()
        {
            // Peek throws if no layer has been pushed.
            for (int i = 0; i < windowStack.Peek().Count(); i++)
            {
                windowStack.Peek().ElementAt(i).updateWindow();
            }
        }
    }
}
