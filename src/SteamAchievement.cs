using UnityEngine;

/// <summary>
/// Forwards Unity's Start, Update and OnGUI messages to the AchievementViewer base implementations.
/// </summary>
public class SteamAchievement : AchievementViewer
{

    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }

    void OnGUI()
    {
        base.OnGUI();
    }

    void OnDestroy()
    {

    }
}
