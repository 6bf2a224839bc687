using System.Collections.Generic;
using System.Linq;

namespace Mandate.World.Faction_Logic
{
    /// <summary>
    /// A civic keeps named intensities and applies them to a faction once per interval.
    /// </summary>
    abstract class Civic
    {
        protected string type;
        protected string interval;

        /// <summary>
        /// Subclasses must create this dictionary and its keys before setIntensity or getIntensity
        /// is called.
        /// </summary>
        protected Dictionary<string,float> intensity;
        //Here's the skinny, the way I see it is that every instance of a class has a 
        //"level of intensity" that is handled on the front end, and can be random, and will be handled
        //through the diplomatic UI interface. 

        //Idea goes something like:
        /*
         * Civic check in faction - default agents
         * Civic clone instantiated in region that stores local version
         * Local version is instantiated with its own personal intensity handler
         * that reacts to the local agents and the things that promote or worsen its intensity
         * 
         * which is also defaulted by the front-end "Intent" of the agent, 
         * a slider ranging from -1.0 to +1.0
         */        

        public Civic()
        {

        }

        public string getType() { return type; }
        public string getInterval() { return interval; }

        public void setIntensity(string intensityName, float newVal)
        {
            // Unknown names are ignored, so the set of intensity names is fixed by the subclass.
            if (intensity.ContainsKey(intensityName))
                intensity[intensityName] = newVal;
        }

        public float getIntensity(string name)
        {
            if (intensity.ContainsKey(name))
                return intensity[name];
            // -1 is returned for a name that is not present.
            return -1;
        }

        abstract public void updateFaction(Faction faction, TimeUnit timeDifference);
        
    }
}
