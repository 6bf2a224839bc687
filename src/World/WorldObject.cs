using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Mandate.Window_System;

/**
 * Annotation on the World_Logic. 
 * 
 * The World Object is the base class that most everything that appears on the world map needs. It stylistically defines the stage
 * that it will appear to the user, and sets a basic timer that allows objects to "use" time to accomplish tasks in a day, week, month, and year
 * framework.
 * 
 * The hierarchy of World objects is as follows:
 *  Tile -> Settlement
 *  FactionManager -> Faction -> CivicSet/AgentSet -> Civic/Agent
 *  
 *  Generally, the programmer will only use a worldObject's draw and update function, and will depend on the absolute given coordinates to determine where to draw
 *  in world map. Otherwise, the user could set the scale of the object in case of a programmatic invarient that was set somewhere else.
 * 
 */

namespace Mandate.World
{
    /// <summary>
    /// The constructor sets scale and rotation; spriteSize, the origins and isCollidable keep their
    /// defaults (0, zero vectors, false) until a subclass or setter changes them.
    /// </summary>
    abstract class WorldObject
    {
        /// <summary>
        /// A child's drawn position is built from its home origin, e.g. ArmyManager hands each army
        /// homeOrigin + originCoord as that army's home origin.
        /// </summary>
        protected Vector2 originCoord; //Finds the instance's origin on the screen.
        protected Vector2 homeOrigin; //The instance's origin is also based on it's home organization in terms of visual placement.

        protected float scale; //Some instances can control their own scale, but most of the time the origin and organization of the scale will be determined by home.
        protected float spriteSize;
        protected float rotationAngle; //Some objects can be set their own rotation, determined by their texture source.

        protected bool isCollidable;


        /// <summary>
        /// Null until a subclass assigns a texture, so getTexture can return null.
        /// </summary>
        protected Texture2D sprite;

        /// <summary>
        /// Clock method for updating tiles, which relates many times to their own timeDifference experienced in the world map.
        /// </summary>
        /// <param name="timeDifference"></param>
        public abstract void updateWorldObject(TimeUnit timeDifference);

        /// <summary>
        /// Draw method for rendering tiles based on their window. Most of the time, displays text and current sprite.
        /// </summary>
        /// <param name="window"></param>
        public abstract void drawWorldObject(WorldMapItem window);

        public WorldObject()
        {
            // Assigned directly rather than through setScale; 1 already lies inside the 0.3–1.3
            // range.
            scale = 1;
            rotationAngle = 0;
        }

        /// <summary>
        /// Returns the position that the object is drawn on the screen, before it is translated through the window class.
        /// This is known as the absolute origin.
        /// </summary>
        /// <returns></returns>
        public Vector2 getOrigin()
        {
            return originCoord;
        }

        /// <summary>
        /// Gets the current scale of this world object.
        /// </summary>
        /// <returns></returns>
        public float getScale()
        {
            return scale;
        }

        public float getSize()
        {
            return spriteSize;
        }

        public float getRotation()
        {
            return rotationAngle;
        }

        /// <summary>
        /// Gets the texture of the world object.
        /// </summary>
        /// <returns></returns>
        public Texture2D getTexture()
        {
            return sprite;
        }

        /// <summary>
        /// Gets the home origin, which is essentially the location of the higher sorting method. Typically, this is called a window
        /// in this project. For example, map window will control and translate everything in the option of a world map. This home origin is used to translate
        /// the origin of something inside the world map to we understand it as relational to the map.
        /// </summary>
        /// <returns></returns>
        public Vector2 getHomeOrigin()
        {
            return homeOrigin;
        }

        public bool isCollidableObject()
        {
            return isCollidable;
        }

        /// <summary>
        /// Sets the world object's origin.
        /// </summary>
        /// <param name="newCoord"></param>
        public void setOrigin(Vector2 newCoord)
        {
            originCoord = newCoord;
        }


        /// <summary>
        /// Sets the world object's scale. If the scale isn't between .3 and 1.3, it will be represented as one of those two values.
        /// </summary>
        /// <param name="newScale"></param>
        public void setScale(float newScale)
        {
            // Clamped to 0.3–1.3, e.g. 2.0 becomes 1.3 and 0.1 becomes 0.3. NaN fails both
            // comparisons and is stored unchanged.
            scale = newScale;
            if (scale > 1.3)
                scale = 1.3f;
            if (scale < .3)
                scale = .3f;

        }

        /// <summary>
        /// Size and rotation take any value; unlike scale, they have no bounds.
        /// </summary>
        public void setSize(float newSize)
        {
            spriteSize = newSize;
        }

        public void setRotation(float newRotation)
        {
            rotationAngle = newRotation;
        }

        /// <summary>
        /// Sets the home origin of the world object to something special. This is often called when the object is moved between windows.
        /// </summary>
        /// <param name="h"></param>
        public void setHomeOrigin(Vector2 h)
        {
            homeOrigin = h;
        }

    }
}
