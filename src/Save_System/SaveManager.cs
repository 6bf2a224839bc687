/*
 * Keeps an index of saved games by character name and save ID. The index is built from the .msf
 * files in the working directory when the shared instance is first requested. Saving adds the pair
 * to the index and has the generator write the file. Loading and reading save times rebuild the
 * file name as character_ID.msf and pass it to the loader. Entries are only ever added, so the
 * index holds the files found at start-up plus saves made since.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Mandate.World;

namespace Mandate.Save_System
{
    class SaveManager
    {
        /// <summary>
        /// Created on first use by getSingleton; the private constructor keeps this the only
        /// instance.
        /// </summary>
        static private SaveManager singleton;

        private SaveGenerator saveGenerator;
        private SaveLoader saveLoader;

        private Dictionary<string, List<string>> saveFiles;
        private string savePath;

        private SaveManager()
        {
            saveGenerator = new SaveGenerator();
            saveLoader = new SaveLoader();

            savePath = ".";

            saveFiles = new Dictionary<string,List<string>>();

            string[] fileArray = Directory.GetFiles(savePath);

            for (int i = 0; i < fileArray.Length; i++)
            {
                if (fileArray[i].Contains(".msf"))
                {
                    // Splitting a path such as ".\hero_3.msf" on these separators gives "", "",
                    // "hero", "3", "msf", so index 2 is the character and index 3 is the ID.
                    string[] fileNameArray = fileArray[i].Split('_','.','\\','/');

                    // Duplicate characters and IDs are skipped, so each pair is listed once.
                    if (!saveFiles.ContainsKey(fileNameArray[2]))
                        saveFiles.Add(fileNameArray[2], new List<string>());

                    if (!saveFiles[fileNameArray[2]].Contains(fileNameArray[3]))
                        saveFiles[fileNameArray[2]].Add(fileNameArray[3]);
                }
            }
        }

        static public SaveManager getSingleton()
        {
            if (singleton == null)
            {
                singleton = new SaveManager();
            }
            return singleton;
        }

        public bool containsCharacter(string character)
        {
            if (saveFiles.ContainsKey(character))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void saveFile(WorldManager world, string character, string ID)
        {
            bool b = false;

            if (!saveFiles.ContainsKey(character))
                saveFiles.Add(character, new List<string>());

            // The ID is added only if it is not already listed, but the file is written in either
            // case.
            for (int i = 0; i < saveFiles[character].Count; i++)
                if (saveFiles[character].ElementAt(i) == ID)
                    b = true;

            if (!b)
                saveFiles[character].Add(ID);

            saveGenerator.generateFile(world, character + "_" + ID + ".msf");
        }

        public WorldManager loadFile(string character, string ID)
        {
            return saveLoader.createWorldInstance(character + "_" + ID + ".msf");
        }

        public string[] getCharacters()
        {
            string[] ret = new string[saveFiles.Count()];
            for (int i = 0; i < saveFiles.Count(); i++)
            {
                ret[i] = saveFiles.ElementAt(i).Key;
            }

            return ret;
        }

        /// <summary>
        /// Returns null, not an empty array, for an unknown character, so callers must check for
        /// null.
        /// </summary>
        public string[] getIDs(string character)
        {
            if (saveFiles.ContainsKey(character))
            {
                string[] IDs = new string[saveFiles[character].Count()];

                for (int i = 0; i < saveFiles[character].Count(); i++)
                {
                    IDs[i] = saveFiles[character].ElementAt(i);
                }

                return IDs;
            }
            else
                return null;
        }

        public string[] getSaveTimes(string character)
        {
            if (saveFiles.ContainsKey(character))
            {
                string[] times = new string[saveFiles[character].Count()];

                for (int i = 0; i < saveFiles[character].Count(); i++)
                {
                    // Returns one time per ID, in the same order as getIDs.
                    times[i] = saveLoader.getSaveTime(character + "_" + saveFiles[character].ElementAt(i) + ".msf");
                }

                return times;
            }
            else
                return null;
        }
    }
}
