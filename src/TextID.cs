/// <summary>
/// Keys of the language table for the dialog texts. They start at 10001 so they never clash with
/// the MissionName values, which key the level titles in the same table.
/// </summary>
public enum TextID
{
    BtnYes = 10001,
    BtnCancel = 10002,
    BtnTip = 10003,
    ConnectionFailedTitle = 10004,
    ConnectionFailedContent = 10005,
    CongratulationTitle = 10006,
    CongratulationContent = 10007,
    TrapedTitle = 10008,
    AdRewardGold = 10009,
    ApriseContent = 10010,
    AdRemoveTitle = 10011,
    AdRemoveContent = 10012,
}
