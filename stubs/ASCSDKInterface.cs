// Stand-in for the ASC analytics SDK: each event is only logged.
using UnityEngine;

/// <summary>
/// Each call only writes its name and arguments to the Unity log.
/// </summary>
public class ASCSDKInterface : MonoBehaviour
{
    public static ASCSDKInterface Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void FinishLevel(string level)
    {
        Debug.Log("ASCSDK FinishLevel " + level);
    }

    public void FailLevel(string level)
    {
        Debug.Log("ASCSDK FailLevel " + level);
    }

    public void UserUseBoosterInfo(string booster, int count, int price)
    {
        Debug.Log("ASCSDK UserUseBoosterInfo " + booster + " " + count + " " + price);
    }
}
