using UnityEngine;

/// <summary>
/// Component with no behaviour; its constructor and Unity callbacks are empty.
/// </summary>
public class OpeningScript : MonoBehaviour
{
    public OpeningScript()
    {

    }
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}


}
