using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Mandate.World;

using Mandate.Map_Creation;

namespace Mandate.Window_System
{
    /* WorldMapItem
     * A window item use to show the world and animations/selections on the map
     */
    class WorldMapItem : WindowItem {

        // Should be the only object that is updated with respect to the time.
        private WorldManager world;
        private Window homeWindow;  //Should always be the game window, since that is the only window the world should be seen in
        private TimeUnit timeDifference;
	    private GameTime gameTime;
	

        public WorldMapItem(WorldManager w, 
                            Window window, 
                            TimeUnit time,
							GameTime gTime) {
            world = w;
            homeWindow = window;
            timeDifference = time;
			gameTime = gTime;
        }

        public WorldManager getWorld() {
            return world;
        }


        protected override void updateItem()
        {
			//Temporary for debugging purposes
			if(Keyboard.GetState().IsKeyDown(Keys.S))
			{
                // Keys shift the map origin opposite to the view direction, 10 units per update
                // while held, not scaled by elapsed time.
                world.moveMap( new Vector2( world.getOrigin().X,  
                    world.getOrigin().Y-10) );
			}
			if(Keyboard.GetState().IsKeyDown(Keys.W))
			{
                world.moveMap( new Vector2( world.getOrigin().X,  
                    world.getOrigin().Y+10) );
			}
			if(Keyboard.GetState().IsKeyDown(Keys.A))
			{
                world.moveMap( new Vector2( world.getOrigin().X+10,  
                    world.getOrigin().Y) );
			}
			if(Keyboard.GetState().IsKeyDown(Keys.D))
			{
                world.moveMap( new Vector2( world.getOrigin().X-10,  
                    world.getOrigin().Y) );
			}
			if(Keyboard.GetState().IsKeyDown(Keys.E))
			{
                // Each update with E or Q held changes the scale by 0.01.
                world.scaleMap( world.getScale() + 0.01f );
			}
			if(Keyboard.GetState().IsKeyDown(Keys.Q))
			{
                world.scaleMap( world.getScale() - 0.01f );
			}
			// The fields are copied into a new TimeUnit so the time before updateClock survives
			// even if updateClock alters the object getTime returned.
			TimeUnit currentTime = world.getWorldClock().getTime();
			currentTime = new TimeUnit(currentTime.year, currentTime.season,
				currentTime.month, currentTime.day, currentTime.daySegment);
			// Writes into the TimeUnit passed to the constructor, so any holder of that object
			// sees this update's difference.
			timeDifference.setTime(
				world.getWorldClock().updateClock(gameTime).findDifference(currentTime));

            world.updateWorldObject(timeDifference);
        }

        protected override void drawItem() {
            world.drawWorldObject( this );
        }
		
	    /// <summary>
	    /// updateItem passes the stored GameTime to updateClock, so set it before each update.
	    /// </summary>
	    public void setGameTime(GameTime gTime)
	    {
		    gameTime = gTime;
	    }


        public void setMapScale(float s)
        {
            world.setScale(s);
        }
    }
}
