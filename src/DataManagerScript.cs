/*
 * Wraps PlayerPrefs for the high score, the sound and singing switches, and three
 * instruction-shown flags. Each bool is stored as 1 or 0 under a fixed key. Awake publishes the
 * instance through a static field, so callers need no reference to reach it.
 */
using UnityEngine;

public class DataManagerScript : MonoBehaviour {

    public static DataManagerScript instance;
	// Use this for initialization
    void Awake()
    {
        // Each Awake overwrites instance, so if two of these exist the last one to wake wins.
        instance = this;
    }
	
	// Update is called once per frame
	void Update () {
	
	}



    public int getHighScore()
    {
        // Returns 0 until a score has been saved.
        return PlayerPrefs.GetInt("HighScore", 0);
    }


    public void setHighScore(int value)
    {
        // Stores value without comparing it to the saved score.
        PlayerPrefs.SetInt("HighScore", value);
    }

    public bool getSoundValue()
    {
        // A missing key reads as 1, so sound is on by default; any stored value other than 1
        // counts as off.
        if (PlayerPrefs.GetInt("SoundValue", 1) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
        
    }

    public void setSoundValue(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetInt("SoundValue", 1);
        }
        else
        {
            PlayerPrefs.SetInt("SoundValue", 0);
        }
    }



    public bool isInitialInstructionSHown()
    {
        // A missing key reads as 0, so on a first run the instruction counts as not shown; any
        // nonzero value counts as shown.
        if (PlayerPrefs.GetInt("initialInstruction", 0) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void setInitialInstructionSHown(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetInt("initialInstruction", 1);
        }
        else
        {
            PlayerPrefs.SetInt("initialInstruction", 0);
        }
    }


    public bool istenMultiplierInstructionShown()
    {
        if (PlayerPrefs.GetInt("tenMultiplierInstruction", 0) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void settenMultiplierInstructionShown(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetInt("tenMultiplierInstruction", 1);
        }
        else
        {
            PlayerPrefs.SetInt("tenMultiplierInstruction", 0);
        }
    }

    public bool isRedInstructionShown()
    {
        // The red flag lives under the key "RefInstruction"; changing the string would make saved
        // flags read as unset.
        if (PlayerPrefs.GetInt("RefInstruction", 0) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void setRedInstructionShown(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetInt("RefInstruction", 1);
        }
        else
        {
            PlayerPrefs.SetInt("RefInstruction", 0);
        }
    }



    public bool getSingingValue()
    {
        // Singing is stored under the key "Animation" and, like sound, defaults to on when the key
        // is missing.
        if (PlayerPrefs.GetInt("Animation", 1) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    public void setSingingValue(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetInt("Animation", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Animation", 0);
        }
    }

    /// <summary>
    /// Clears only the three instruction flags and keeps the high score, sound and singing
    /// settings.
    /// </summary>
    public void resetAllInstructionData()
    {
        PlayerPrefs.SetInt("tenMultiplierInstruction", 0);
        PlayerPrefs.SetInt("initialInstruction", 0);
        PlayerPrefs.SetInt("RefInstruction", 0);
    }
}
