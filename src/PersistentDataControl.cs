/*
 * Keeps one score store alive across scene loads and copies its high scores and winner names to
 * and from a JSON file. The first instance to wake survives scene changes and later ones delete
 * their own GameObject; each enabled instance loads from the file, and Save writes every field
 * back.
 */
using System;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Serializable is required for JsonUtility, which writes these public fields as JSON properties.
/// </summary>
[Serializable]
class PlayerData
{
    public float score;
    public float easyScore;
    public float mediumScore;
    public float hardScore;
	public string easyWinnerName = string.Empty;
	public string mediumWinnerName = string.Empty;
	public string hardWinnerName = string.Empty;
}

public class PersistentDataControl : MonoBehaviour {

    public static PersistentDataControl persistentData;

    public float easyScore;
    public float mediumScore;
    public float hardScore;
    public float score;
    public Text console;
	public string easyWinnerName = string.Empty;
	public string mediumWinnerName = string.Empty;
	public string hardWinnerName = string.Empty;

    void Awake()
    {
        GameUtil.Status("PersistentData Awake()");
        if (persistentData == null)
        {
            DontDestroyOnLoad(gameObject);
            persistentData = this;
        }
        else if (persistentData != this)
        {
            // A later copy removes its own GameObject so the static reference keeps pointing at
            // the first instance.
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        Load();
    }

    void OnDisable()
    {

    }

    public void Save()
    {
        GameUtil.Status("Save()");
        PlayerData data = new PlayerData();
        data.easyScore = easyScore;
        data.mediumScore = mediumScore;
        data.hardScore = hardScore;
		data.easyWinnerName = easyWinnerName;
		data.mediumWinnerName = mediumWinnerName;
		data.hardWinnerName = hardWinnerName;
        data.score = score;

        // The file is fully overwritten on each save, not merged with what was there.
        File.WriteAllText(Application.persistentDataPath + "/savedScore.gd", JsonUtility.ToJson(data));
    }

    public void Load()
    {
        GameUtil.Status("Load()");
        // With no file, or a file that fails to parse or parses to null, every field keeps its
        // current value.
        if (File.Exists(Application.persistentDataPath + "/savedScore.gd"))
        {
            PlayerData data;
            try
            {
                data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/savedScore.gd"));
            }
            catch (ArgumentException)
            {
                return;
            }
            if (data == null)
            {
                return;
            }
            easyScore = data.easyScore;
            mediumScore = data.mediumScore;
            hardScore = data.hardScore;
			easyWinnerName = data.easyWinnerName;
			mediumWinnerName = data.mediumWinnerName;
			hardWinnerName = data.hardWinnerName;
            score = data.score;
        }
    }
}
