using Microsoft.Xna.Framework;
using Mandate.Window_System;
using Mandate.Save_System;
using Mandate.World;

namespace Mandate.Menu_System {
    /// <summary>
    /// Saves the world for a character under an ID; both strings can be changed after construction.
    /// </summary>
    class ButtonSaveEffect : ButtonEffect {
        WorldManager world;
        string ID;
        string character;

        // The constructor.
        public ButtonSaveEffect(WorldManager world, string character, string saveID) {
            this.world = world;
            this.character = character;
            this.ID = saveID;
        }

        // Change the character string.
        public void changeCharacter(string newCharacter) {
            character = newCharacter;
        }

        // Change the ID string.
        public void changeID(string newID) {
            ID = newID;
        }

        // Perform the effect when the button is clicked.
        public override void click() {
            // Reads world, character and ID only when clicked, so a changeID call made earlier
            // decides which save is written.
            SaveManager.getSingleton().saveFile(world, character, ID);
        }
    }
}
