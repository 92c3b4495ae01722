using UnityEngine;
using System.IO;

/*
 * This file is all about saving and loading data.
 */

public static class DataHelper
{
    // marks files written in the current save layout
    private const int SaveFormat = 2;

    /*	Save is a static void function that takes one parameter of type GameData
	 *	and writes its fields to the save file.
	 */
    public static void Save(GameData data)
    {
        if (data == null)
            data = new GameData();

        // Field order must match the reads in Load. A null argument writes defaults.
        using (FileStream fs = File.Create(Application.persistentDataPath + "/savedGame.dat"))
        using (BinaryWriter writer = new BinaryWriter(fs))
        {
            writer.Write(SaveFormat);
            writer.Write(data.timesPlayed);
            writer.Write(data.isRateUs);
            writer.Write(data.isAdFree);
        }
    }


    /*	Load is a static void function. It checks if the saved file exists and reads the data to use them in the game.
	 *  Otherwise the default GameData is used.
	 */
    public static void Load()
    {
        GameData data = new GameData();
        if (File.Exists(Application.persistentDataPath + "/savedGame.dat"))
        {
            using (FileStream fs = File.Open(Application.persistentDataPath + "/savedGame.dat", FileMode.Open))
            using (BinaryReader reader = new BinaryReader(fs))
            {
                try
                {
                    // A wrong format value keeps the defaults. A truncated file also falls back to
                    // defaults instead of throwing.
                    if (reader.ReadInt32() == SaveFormat)
                    {
                        data.timesPlayed = reader.ReadInt32();
                        data.isRateUs = reader.ReadBoolean();
                        data.isAdFree = reader.ReadBoolean();
                    }
                }
                catch (EndOfStreamException)
                {
                    data = new GameData();
                }
            }
        }
        // GameManager.instance must already exist when Load is called.
        GameManager.instance.gameData = data;
    }

}


/*	GameData is a custom class. Its instance is saved. The variables listed inside this class are used to hold our gameplay data while in operation.
 */
[System.Serializable]
public class GameData
{
    public int timesPlayed;
    public bool isRateUs;
    public bool isAdFree;

    public GameData()
    {
        timesPlayed = 0;
        isRateUs  =  false;
        isAdFree  =  false;
    }
}
