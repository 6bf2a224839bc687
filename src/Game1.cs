using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;
using Mandate.State_Engine;

namespace Mandate
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        public static Dictionary<string, Texture2D> textureDictionary;
        public static SpriteBatch spriteBatch;
        public GraphicsDeviceManager graphics;

        MenuState menuState;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            textureDictionary = new Dictionary<string, Texture2D>();
            Content.RootDirectory = "Content";

            // The back buffer is 90% of the current display mode, truncated. For example,
            // 1920x1080 gives 1728x972.
            graphics.PreferredBackBufferHeight = (int)(GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height * .9);
            graphics.PreferredBackBufferWidth = (int)(GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width * .9);
            IsMouseVisible = true;
            IsFixedTimeStep = true;
            // A fixed step of 33 ms gives about 30 Update calls per second.
            TargetElapsedTime = new TimeSpan(0, 0, 0, 0, 33);

            //start up state manager and menu state
            menuState = new MenuState(graphics, "MenuState");
            // The menu state is registered before the first Update or Draw, because both call
            // getCurrentState on every frame.
            StateManager.addState(menuState);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            base.LoadContent();
            // The SpriteBatch is static so that states can share it. It is created here because
            // GraphicsDevice exists by the time LoadContent runs.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            string contentPath = "Content/";
            string[] index = Directory.GetFiles(contentPath);

            //load images on main folder
            for (int i = 0; i < index.Count(); i++)
            {
                // Splitting "Content/Grass.png" on '/' gives path[1] = "Grass.png", and the second
                // split gives fileType[0] = "Grass" and fileType[1] = "png".
                String[] path = index[i].Split('/');
                String[] fileType = path[1].Split('.');

                if (fileType[1] != "png")
                {
                    continue;
                }

                // Content.Load takes the asset name relative to RootDirectory, without an
                // extension.
                Texture2D image = Content.Load<Texture2D>(fileType[0]);

                // Keys are bare file names shared with the tile folders below. Dictionary.Add
                // throws on a duplicate key, so image names must be unique across every folder
                // loaded.
                textureDictionary.Add(fileType[0], image); //put image in dictionary
            }

            //load images on tile resource folders and subfolders
            contentPath += "Tile Resources/";
            string[] tilePath = {"Desert/", "Forest/", "Grassland/", "Hills/", "Jungle/", "Marsh/", "Mountains/", "Ocean/", "Plains/"};
            for (int k = 0; k < tilePath.Count(); k++)
            {
                String temp = contentPath + tilePath[k];
                index = Directory.GetFiles(temp);
                for (int i = 0; i < index.Count(); i++)
                {
                    String[] path = index[i].Split('/');
                    // "Content/Tile Resources/Desert/Sand.png" splits into four parts, so path[3]
                    // is the file name.
                    String[] fileType = path[3].Split('.');

                    if (fileType[1] != "png") //fileType[1] doesn't contain period
                    {
                        continue;
                    }

                    // This builds the asset name "Tile Resources//Desert//Sand" from the folder
                    // parts and the name without its extension.
                    Texture2D image = Content.Load<Texture2D>(path[1] + "//" + path[2] + "//" + fileType[0]);

                    textureDictionary.Add(fileType[0], image); //put image in dictionary
                }
            }

        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent() //will unload the current state's content
        {
            // Only the current state is told to unload.
            StateManager.getCurrentState().UnloadContent();
            base.UnloadContent();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // A state builds its scene on the first frame it is current. sceneWasDrawn sets the
            // flag so this block runs once per state.
            if (!StateManager.getCurrentState().getSceneStatus())
            {
                StateManager.getCurrentState().LoadContent();
                StateManager.getCurrentState().createScene(); //generates state's scene
                StateManager.getCurrentState().sceneWasDrawn(); //state's scene boolean is true
            }

            StateManager.getCurrentState().Update(gameTime); //updates drawings in the state

        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // This is the same check as in Update, so the scene is built by whichever of Update or
            // Draw first sees the new state.
            if (!StateManager.getCurrentState().getSceneStatus())
            {
                StateManager.getCurrentState().LoadContent();
                StateManager.getCurrentState().createScene();
                StateManager.getCurrentState().sceneWasDrawn();
            }

            StateManager.getCurrentState().Draw(gameTime); //draws the stuff on the screen, does not override
        }

        private void Game1_Exiting(object sender, EventArgs e)
        {

        }
    }
}
