// Stand-in for the TalkingData analytics SDK (TDGAMission, TDGAItem, TalkingDataGA): each event is
// only logged.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TDGAMission
{
    public static void OnCompleted(string missionId)
    {
        Debug.Log("TDGAMission OnCompleted " + missionId);
    }

    public static void OnFailed(string missionId, string cause)
    {
        Debug.Log("TDGAMission OnFailed " + missionId + " " + cause);
    }
}

public static class TDGAItem
{
    public static void OnUse(string item, int number)
    {
        Debug.Log("TDGAItem OnUse " + item + " " + number);
    }
}

public static class TalkingDataGA
{
    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        Debug.Log("TalkingDataGA OnEvent " + actionId + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
    }
}
