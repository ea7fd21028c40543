using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void Mission2_DoveCageWins_CrowCageFails()
    {
        Start<Mission2>();
        Play("tap Mission2.Btn_OpenDoveCage", "wait 4", "tap Mission2.Btn_GetExam", "tap Mission2.Btn_ExamClick", "wait 5");
        AssertSuccess();
        Restart<Mission2>();
        Play("tap Mission2.Btn_OpenCrowCage", "wait 4");
        AssertFailure();
    }
}
