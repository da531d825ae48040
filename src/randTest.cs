/*
 * Writes a Random test log: Awake opens a file named from the time to the second plus RandTest.
 * Start runs two blocks that each set Random.seed to 124232, then log the seed and one value per
 * call, five times and then ten times. OnApplicationQuit closes the file.
 */
using UnityEngine;
using System.IO;
using System;

public class randTest : MonoBehaviour
{
    StreamWriter sw;

    void Awake()
    {
        StartStreamWriter("RandTest");
        SWWriteLine("RandTest");
    }

    void Start()
    {
        SWWriteLine("Test1 : Random.value call  5 times");

        {
            string str = "Set Random.seed";
            int rand = 124232;
            UnityEngine.Random.seed = rand;
            SWWriteLine(str + rand);
            for (int i = 0; i < 5; i++)
            {
                SWWriteLine("Seed " + UnityEngine.Random.seed.ToString());
                Debug.Log(UnityEngine.Random.seed);
                SWWriteLine("value " + UnityEngine.Random.value.ToString());
            }
        }

        SWWriteLine("Test1 : Random.value call   10 times");

        {
            string str = "Set Random.seed";
            int rand = 124232;
            // The seed is set to the same value again, so the first five values of this block can
            // be compared with those of the first block.
            UnityEngine.Random.seed = rand;
            SWWriteLine(str + rand);
            for (int i = 0; i < 10; i++)
            {
                SWWriteLine("Seed " + UnityEngine.Random.seed.ToString());
                SWWriteLine("value " + UnityEngine.Random.value.ToString());
            }
        }
    }
    public void StartStreamWriter(string logName)
    {
        sw = new StreamWriter(System.DateTime.Now.ToString("yyyyMMddHHmmss") + logName + ".txt", false);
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
