/*
 * Loads a saved world when its button is clicked. It asks the SaveManager singleton for the save
 * matching the stored character name and file ID, then hands the resulting WorldManager to the
 * stored GameState. The change methods can point one button at a different save or game state
 * before it is clicked.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Mandate.World;
using Mandate.Save_System;
using Mandate.State_Engine;

namespace Mandate.Menu_System
{
    //ButtonEffect that loads a world down from a file
    class ButtonLoadEffect : ButtonEffect
    {
        string fileID;
        string characterName;

        GameState gameState;

        public ButtonLoadEffect(String character, String fileID, GameState gameState)
        {
            characterName = character;
            this.fileID = fileID;
            this.gameState = gameState;
        }

        public void changeCharacter(string newCharacter)
        {
            characterName = newCharacter;
        }

        public void changeID(string newID)
        {
            fileID = newID;
        }

        public void changeGameState(GameState newGame)
        {
            gameState = newGame;
        }

        /// <summary>
        /// Reads the fields at click time, so any earlier change call decides which save is loaded
        /// and which GameState receives it.
        /// </summary>
        public override void click()
        {
            //loading the saved world from the file
            WorldManager newWorld = SaveManager.getSingleton().loadFile(characterName, fileID);

            //handing the loaded world to the GameState
            gameState.loadWorld(newWorld);
        }
    }
}
