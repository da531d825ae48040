/*
 * Turns a unit group on or off at load according to the current difficulty, and lets scripts force
 * it active or clone it. Awake disables the object when the flag for CurrentDifficulty 0–3 is
 * false. Active sets isAdd first, so a group first activated through it skips that filter in its
 * Awake.
 */
using UnityEngine;

public class Group : Common
{
    // Initialize set defaultvalue Foldout
    public bool isDefaultUnitBeginner = true;
    public bool isDefaultUnitEasy     = true;
    public bool isDefaultUnitNormal   = true;
    public bool isDefaultUnitHard     = true;
    /// <summary>
    /// Set by Active; while true, Awake leaves the object as it is.
    /// </summary>
    private bool isAdd   = false; 

	// Use this for initialization
	void Awake () 
    {
        CommonSetting();
        if(isAdd == true)
        {
            return;
        }
        // Difficulty values outside 0–3 match no branch, so the group stays as it is.
        if((ScriptFunction.CurrentDifficulty == 0) && (isDefaultUnitBeginner == false)) 
        {
            if(gameObject.activeSelf == true) 
            {
                gameObject.SetActive(false);
            }
        }
        if((ScriptFunction.CurrentDifficulty == 1) && (isDefaultUnitEasy == false)) 
        {
            if(gameObject.activeSelf == true) 
            {
                gameObject.SetActive(false);
            }
        }
        if((ScriptFunction.CurrentDifficulty == 2) && (isDefaultUnitNormal == false)) 
        {
            if(gameObject.activeSelf == true) 
            {
                gameObject.SetActive(false);
            }
        }
        if((ScriptFunction.CurrentDifficulty == 3) && (isDefaultUnitHard == false)) 
        {
            if(gameObject.activeSelf == true) 
            {
                gameObject.SetActive(false);
            }
        }    
	}

    public void Active()
    {
        isAdd = true;
        if (gameObject.activeSelf==false)
        {
            gameObject.SetActive(true);
        }
    }

    public Group CopyGroup()
    {
        // The clone keeps the same position and rotation under the root transform; its own Awake
        // runs when it first becomes active.
        GameObject tempObj = Object.Instantiate(gameObject, transform.position, transform.rotation) as GameObject;
        tempObj.transform.parent = GetRootTransform();
        return tempObj.GetComponent<Group>();
    }
}
