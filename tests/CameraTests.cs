using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
    [Fact]
    public void Job47_CameraFollowsThePlayerAndTurnsAQuarterWhileTimeStands()
    {
        Stage stage = StageBuilder.Build();
        Frames(1f);
        stage.PlayerCtrl.transform.position = new Vector3(4f, 0f, 0f);
        Frames(2f);
        Assert.True(Vector3.Distance(stage.PlayerCtrl.transform.position, stage.FollowCam.transform.position) < 0.05f);

        var turn = new GameObject("CamTurn").AddComponent<ActionCamRotation>();
        Set(turn, "camRotateCount", 1);
        Set(turn, "camRotationLeft", true);
        Set(turn, "useDOTween", true);
        Get<DoTweenSet>(turn, "tweenSet").delayTime = 0.5f;
        Host.Step();
        turn.action();
        Host.Run(5);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(stage.MovePoint.getMoveLockCheck());
        Frames(1f);

        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, stage.FollowCam.camRoatateNum);
        Assert.Equal(90f, stage.FollowCam.transform.eulerAngles.y, 1);
        Assert.Equal(CamAngleType.Angle_90, stage.FollowCam.getAngleType());
        Assert.Empty(Host.Exceptions);
    }
}
