/*
 * Writes a per-object text log: Awake opens a file named from the current time to the second plus
 * the GameObject name and writes that name. FixedUpdate appends one line per physics step while
 * Common.replayManager records or plays, and OnApplicationQuit closes the file.
 */
using UnityEngine;
using System.IO;
using System;

public class loger : MonoBehaviour
{
    StreamWriter sw;

    void Awake()
    {
        StartStreamWriter(gameObject.name);
        SWWriteLine(gameObject.name);
    }

    void FixedUpdate()
    {
        Vector3 carPos = transform.position;
        if ((Common.replayManager.IsRecording == true) || (Common.replayManager.IsPlaying == true))
        {
            // One comma-separated line holding the position's x, y and z, then the current
            // Random.seed.
            SWWriteLine(carPos.x.ToString() + "," + carPos.y.ToString() + "," + carPos.z.ToString() + "," + UnityEngine.Random.seed.ToString());

        }
	}
    public void StartStreamWriter(string logName)
    {
        string path = System.DateTime.Now.ToString("yyyyMMddHHmmss") + logName;
        try
        {
            sw = new StreamWriter(path + ".txt", false);
        }
        catch (IOException)
        {
            // The file is already held open by another logger with the same name this second.
            sw = new StreamWriter(path + "_" + GetInstanceID() + ".txt", false);
        }
    }

    public void SWWriteLine(string message)
    {
        sw.WriteLine(message);
    }
    void OnApplicationQuit()
    {
        if (sw != null)
        {
            Debug.Log("print");
            sw.Close();
            sw = null;
        }
    }
}
