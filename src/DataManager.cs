/*
 * Keeps the player's settings and level progress in one GAMEDATA object written to a binary file
 * with BinaryFormatter, and mirrors its values in public fields that other components read and
 * change. Awake resolves the file paths, loads the file or builds and saves defaults, and keeps
 * the object alive across scene loads. SaveGameData copies the mirrored scalar fields back before
 * writing, while the level arrays are shared with GAMEDATA rather than copied. The save-state
 * helpers build per-difficulty, per-level file names.
 */
using System;
using System.IO;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;


[Serializable]public class GAMEDATA 
{
  public bool isAllOpenLevels = false;
  
  public float levelDifficultyValue = 0;
  public bool isMusic = false;
  public bool isSound = false;
  public bool isHD = false;
  public int currentlevel = 0;
  
  public int[] levelState;
  public int[] levelScore;
  public int[] levelHealth;
}

/// <summary>
/// Resolves each type named in the stream during loading: GAMEDATA by its full name, otherwise only
/// primitive types or arrays of primitives such as int[]; any other name throws
/// SerializationException, which LoadGameData turns into a false result.
/// </summary>
sealed class GameDataBinder : SerializationBinder
{
  public override Type BindToType(string assemblyName, string typeName)
  {
    if (typeName == typeof(GAMEDATA).FullName)
      return typeof(GAMEDATA);

    // With throwOnError false, a name that cannot be resolved yields null and falls through to the
    // exception below.
    Type t = Type.GetType(typeName + ", " + assemblyName, false);
    if (t != null && (t.IsPrimitive || (t.IsArray && t.GetElementType().IsPrimitive)))
      return t;

    throw new SerializationException("Unexpected type in save data: " + typeName);
  }
}
	
public class DataManager : MonoBehaviour {

  public const int  MAX_TOWERS = 100;

  private const float DifficultyEasy = 0.4f;
  private const float DifficultyMedium = 0.7f;
  private const float DifficultyHard = 0.9f;

  private string OldPathFileData = null;
  /// <summary>
  /// Relative names: outside the editor Awake prefixes them with Application.persistentDataPath, in
  /// the editor they are used as given.
  /// </summary>
  public string PathFileData = "/UserData.bin";
  public string PathFileGameStateData = "/GameSaveData.binary";
  public bool isAllOpenLevels = false;
  public int MAX_COUNT_LEVELS_IN_GAME = 20;

  public float levelDifficultyValue = 0;
  public bool isMusic = false;
  public bool isSound = false;
  public bool isHD = false;
  public int currentlevel = 0;

  /// <summary>
  /// These receive the very same arrays held by gameData, so element writes reach the file on the
  /// next SaveGameData; assigning a new array here is not copied back.
  /// </summary>
  public int[] levelState;
  public int[] levelScore;
  public int[] levelHealth;

  public bool isSaveStateEnable = false;

  public GAMEDATA gameData;
	
	void Awake () 
	{	
					if (!Application.isEditor)
					{
									PathFileData = Application.persistentDataPath + PathFileData;
									PathFileGameStateData = Application.persistentDataPath + PathFileGameStateData; 
					}
					
					// First run, or a file that cannot be loaded (empty, cut short or holding other
					// types): create the empty file first because SaveGameData opens it with
					// FileMode.Open, which fails if it does not exist.
					if (!File.Exists (PathFileData) || !LoadGameData())
					{
						FileStream file = null;
						file = new FileStream (PathFileData, FileMode.Create);
						if (file != null)
										file.Close();
						
						gameData = new GAMEDATA();
						
						gameData.currentlevel = 1;
						gameData.isHD = true;
						gameData.isMusic = true;
						gameData.isSound = true;
						gameData.levelDifficultyValue = DifficultyMedium;
                        gameData.isAllOpenLevels = false;
                    
                        // Sized by MAX_COUNT_LEVELS_IN_GAME, which must be at least 11 because
                        // entry 10 is written below.
                        gameData.levelState = new int[MAX_COUNT_LEVELS_IN_GAME];
                        gameData.levelScore = new int[MAX_COUNT_LEVELS_IN_GAME];
                        gameData.levelHealth = new int[MAX_COUNT_LEVELS_IN_GAME];
                              
                        for (int i = 0; i < MAX_COUNT_LEVELS_IN_GAME; i++) {
                            gameData.levelState[i] = 0;
                            gameData.levelScore[i] = 0;
                            gameData.levelHealth[i] = 0;
                        }

                        // Only entries 0 and 10 are set to 1, plus 1 and 2 when
                        // MenuScene.IS_DEMO_APP is false; every other entry stays 0.
                        gameData.levelState[0] = 1;
                        gameData.levelState[10] = 1;
                      
                        if (!MenuScene.IS_DEMO_APP) {
                            gameData.levelState[1] = 1;
                            gameData.levelState[2] = 1;
                        }

						//delete old file if exist
                        if (OldPathFileData != null)
                          if (File.Exists(OldPathFileData)) {
                            File.Delete(OldPathFileData);

                            //back compatibility
                            for (int i = 0; i < MAX_COUNT_LEVELS_IN_GAME; i++) {
                              gameData.levelState[i] = 1;  
                            }
                          }
						
						isAllOpenLevels = gameData.isAllOpenLevels;
						isMusic = gameData.isMusic;
						isSound = gameData.isSound;
						levelDifficultyValue = gameData.levelDifficultyValue;
                        isAllOpenLevels = gameData.isAllOpenLevels;

                        levelState = gameData.levelState;
                        levelScore = gameData.levelScore;
                        levelHealth = gameData.levelHealth;

                        currentlevel = gameData.currentlevel;
                        isHD = gameData.isHD;
						
						isSaveStateEnable = true;

						// Writes the defaults into the file just created, so the next launch loads
						// them instead of rebuilding.
						SaveGameData();
				}
				
      
      Time.fixedDeltaTime = 0.04f; // 1 / 0.04 = 25 FPS
      
      // Fallback values used only if neither LoadGameData nor the defaults branch left a GAMEDATA
      // object.
      if (gameData == null)
      {
        isAllOpenLevels = false;
        isMusic = true;
        isSound = true;
        levelDifficultyValue = DifficultyMedium;
      }
			 
			DontDestroyOnLoad(gameObject);
	}
	
  /// <summary>
  /// Copies the mirrored scalar settings into gameData and serializes it into the existing file;
  /// gameData must already exist, which Awake ensures, and exceptions from opening or writing reach
  /// the caller. Returns true whenever it completes.
  /// </summary>
  public bool SaveGameData()
	{
		gameData.isAllOpenLevels = isAllOpenLevels;
		gameData.isMusic = isMusic;
		gameData.isSound = isSound;
		gameData.levelDifficultyValue = levelDifficultyValue;
		gameData.isAllOpenLevels = isAllOpenLevels;
		gameData.currentlevel = currentlevel;
		gameData.isHD = isHD;
		
		FileStream file = new FileStream(PathFileData, FileMode.Open);
		if (file != null)
		{
					BinaryFormatter bf= new BinaryFormatter();
				try
				{
					bf.Serialize(file, gameData);
				}
				catch (SerializationException) 
				{
					throw;
				} 
				finally 
				{
					file.Close();
				}
		}

    return true;
  }
  
  /// <summary>
  /// Returns false only for a SerializationException, which covers empty or cut-short files and
  /// types the binder rejects; on success the loaded values replace the public fields.
  /// </summary>
  private bool LoadGameData()
  {
    FileStream file = new FileStream(PathFileData, FileMode.Open);
		if (file != null)
		{
					BinaryFormatter bf= new BinaryFormatter();
					bf.Binder = new GameDataBinder();
				try
				{
					gameData = (GAMEDATA)bf.Deserialize(file);
				}
				catch (SerializationException) 
				{
					// A corrupt file loads nothing; Awake then writes the defaults over it. The
					// stream is still closed by finally.
					return false;
				} 
				finally 
				{
					file.Close();
				}
		}
      	
		if (gameData != null)
		{
			isAllOpenLevels = gameData.isAllOpenLevels;
			isMusic = gameData.isMusic;
			isSound = gameData.isSound;
			levelDifficultyValue = gameData.levelDifficultyValue;
            isAllOpenLevels = gameData.isAllOpenLevels;
			levelState = gameData.levelState;
            levelScore = gameData.levelScore;
            levelHealth = gameData.levelHealth;
			currentlevel = gameData.currentlevel;
            isHD = gameData.isHD;
		}
	
    return true;
  }
    	
	public void CheckSound()
	{
	}
  
  /// <summary>
  /// Tells whether a saved game exists for the current difficulty and level. With 0.7 and level 3
  /// in the editor it checks /GameSaveData.binary.medium.3; the comparisons are exact, so a value
  /// matching none of the three constants keeps the word easy.
  /// </summary>
  public bool checkSaveStateData()
  {
    string lvl = "easy";
    
    if (levelDifficultyValue == DifficultyEasy)
      lvl = "easy";
      
    if (levelDifficultyValue == DifficultyMedium)
      lvl = "medium";
      
    if (levelDifficultyValue == DifficultyHard)
      lvl = "hard";
      
    string _path = PathFileGameStateData + "." + lvl + "." + currentlevel.ToString();
    
    if (File.Exists(_path))
      return true;
      
    return false;
  }
  
  /// <summary>
  /// Builds the same name as checkSaveStateData and deletes that file; nothing happens when it is
  /// absent.
  /// </summary>
  public void deleteSaveStateData()
  {
    string lvl = "easy";
    
    if (levelDifficultyValue == DifficultyEasy)
      lvl = "easy";
      
    if (levelDifficultyValue == DifficultyMedium)
      lvl = "medium";
      
    if (levelDifficultyValue == DifficultyHard)
      lvl = "hard";
      
    string _path = PathFileGameStateData + "." + lvl + "." + currentlevel.ToString();
    
    if (File.Exists(_path))
      File.Delete(_path);
  }
}
