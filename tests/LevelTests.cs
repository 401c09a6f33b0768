/*
 * xUnit tests that drive a Level through frames, touches and trigger messages, then check object
 * state and the lines the stubs print. xUnit makes a new class instance for each test, so the
 * field below builds a fresh Level each time, and that Level's scene load wipes the objects left
 * over from the previous test. Parallel runs are turned off because the stubs keep static state
 * that all tests share: the scene list, Time, Input and PlayerPrefs. Output captures console lines
 * by swapping Console.Out for the length of one action.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
    Level level = new Level();

    static string Output(Action act)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        // The finally block restores the console even when the action throws, so a failing test
        // does not swallow the output of later ones.
        try { act(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void LoneBarrelExplodesOnlyForABullet()
    {
        // A Stone collider carries the default Untagged tag, so the barrel must stay shown.
        level.LoneBarrel.SendMessage("OnTriggerEnter", new GameObject("Stone").AddComponent<Collider>());
        Assert.True(level.LoneBarrel.activeSelf);
        level.LoneBarrel.SendMessage("OnTriggerEnter", Level.Bullet());
        Assert.False(level.LoneBarrel.activeSelf);
        // The explosion clone is placed at the lone barrel's own position, whose z is 15.
        Assert.Equal(15, GameObject.Find("BarrelExplosion(Clone)").transform.position.z);
        Assert.True(level.Explosion.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void BulletInTruckBarrelDestroysTheTruck()
    {
        level.Run(0.125f);
        level.TruckBarrel.SendMessage("OnTriggerEnter", Level.Bullet());
        // The truck is only marked gone at the end of this frame, when the stub applies the
        // pending Destroy calls.
        level.Run(0.125f);
        // The truck barrel has no local offset, so its world x is the parent truck's -10.
        Assert.Equal(-10, GameObject.Find("BarrelExplosion(Clone)").transform.position.x);
        Assert.False(level.Truck);
        Assert.False(level.TruckBarrel.activeSelf);
    }

    [Fact]
    public void ExplosionActionDestroysTheTruck()
    {
        level.Run(0.125f);
        level.TruckBarrel.GetComponent<BarrelHitScript>().ExplosionAction();
        level.Run(0.125f);
        Assert.Equal(-10, GameObject.Find("BarrelExplosion(Clone)").transform.position.x);
        Assert.False(level.Truck);
        Assert.False(level.TruckBarrel.activeSelf);
        Assert.True(level.Explosion.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SniperStopsShootsAndRunsOn()
    {
        SWS.splineMove run = level.Enemy.GetComponent<SWS.splineMove>();
        level.SniperTrigger.SendMessage("OnTriggerEnter", level.Enemy.GetComponent<Collider>());
        Assert.True(run.paused);
        Assert.Equal("ShootStraight", level.Enemy.animation.playing);
        Assert.Equal(0, level.Enemy.transform.eulerAngles.x);
        // 225 is the bearing from the enemy at (10, 0, 10) to the player at (0, 5, 0): atan2(-10,
        // -10) gives -135 degrees, which wraps to 225, and the height difference leaves the pitch
        // at 0.
        Assert.Equal(225, level.Enemy.transform.eulerAngles.y, 3);
        level.Run(1.875f);
        // The shot lands at exactly two seconds: nothing at 1.875 seconds, a quarter off one frame
        // later.
        Assert.Equal(1, level.HealthBar.fillAmount);
        level.Run(0.125f);
        Assert.Equal(0.75f, level.HealthBar.fillAmount);
        // A second enemy entering while the first is stopped must not keep the first one stopped;
        // three seconds later it runs on.
        GameObject second = new GameObject("Enemy2") { tag = "Enemy" };
        second.AddComponent<Animation>();
        second.AddComponent<SWS.splineMove>();
        level.SniperTrigger.SendMessage("OnTriggerEnter", second.AddComponent<Collider>());
        level.Run(3);
        Assert.False(run.paused);
        Assert.Equal("RunForward", level.Enemy.animation.playing);
    }

    [Fact]
    public void SniperLeavesADeadEnemyAndSparesTheBar()
    {
        level.SniperTrigger.SendMessage("OnTriggerEnter", level.Enemy.GetComponent<Collider>());
        GameObject.Destroy(level.Enemy);
        level.Run(5.5f);
        // A destroyed enemy is left paused, and its shot never lowers the bar.
        Assert.True(level.Enemy.GetComponent<SWS.splineMove>().paused);
        Assert.Equal(1, level.HealthBar.fillAmount);
    }

    [Fact]
    public void FailClickPicksTheAdByTheStoredCount()
    {
        FailScript fail = level.LevelFail.GetComponent<FailScript>();
        PlayerPrefs.SetInt("Ads", 0);
        // The stored count picks the placement: counts 0 to 4 give five different placements, and
        // count 5 gives the first one again; each click raises the count by one.
        string[] placements = { "AppLovinTag", "GamePlay", "GamePlay1", "GamePlay2", "GamePlay3", "AppLovinTag" };
        for (int i = 0; i < placements.Length; i++)
        {
            fail.DisplayAds = false;
            Assert.Contains("getInterestitial(" + placements[i] + ")", Output(fail.FailClick));
            Assert.Equal(i + 1, PlayerPrefs.GetInt("Ads"));
        }
        // This click is made without clearing DisplayAds again, so it shows no ad, yet it still
        // opens the fail dialog and hides the controls.
        level.FailDialog.SetActive(false);
        Assert.DoesNotContain("getInterestitial", Output(fail.FailClick));
        Assert.True(level.FailDialog.activeSelf);
        Assert.False(level.Controls.activeSelf);
    }

    [Fact]
    public void RestartAndMainMenuLoadAfterASecond()
    {
        // Even with time scaled to zero, the load comes after about a second of frames: not within
        // 0.875 seconds, but by 1.125.
        Time.timeScale = 0;
        level.LevelFail.GetComponent<FailScript>().Restart();
        Assert.True(level.Loading.activeSelf);
        Assert.DoesNotContain("Loading level", Output(() => level.Run(0.875f)));
        Assert.Contains("Loading level 1", Output(() => level.Run(0.25f)));
        // The scene load marked every old object destroyed, so the player tests false.
        Assert.False(level.Player);
        level = new Level();
        Time.timeScale = 0;
        level.LevelFail.GetComponent<FailScript>().MainMenu();
        Assert.Contains("Loading level 0", Output(() => level.Run(1.125f)));
    }

    [Fact]
    public void DragTurnsTheViewOnlyFromInsideTheDragAreaAndBannersGo()
    {
        Transform view = level.View.transform;
        // The z of 30 is not kept: after the drag, z reads 0.
        view.localEulerAngles = new Vector3(0, 0, 30);
        level.Touch(TouchPhase.Began, 500, 250, 20, 20);
        // A 20-by-20 drag at zoom step 0 turns the view 2 degrees each way, with pitch going down
        // to 358.
        Assert.Equal(358, view.localEulerAngles.x, 3);
        Assert.Equal(2, view.localEulerAngles.y, 3);
        Assert.Equal(0, view.localEulerAngles.z);
        level.GunObject.GetComponent<Gun>().IndexZoom = 4;
        level.Touch(TouchPhase.Moved, 500, 250, 20, 0);
        // At zoom step 4 the same 20 pixels add only 0.1 degree.
        Assert.Equal(2.1, view.localEulerAngles.y, 3);
        level.Touch(TouchPhase.Ended, 500, 250, 0, 0);
        // Drags that begin at (500, 50) or (900, 250) lie outside the drag area, so their moves
        // leave the angle at 2.1.
        level.Touch(TouchPhase.Began, 500, 50, 0, 0);
        level.Touch(TouchPhase.Moved, 500, 250, 20, 0);
        level.Touch(TouchPhase.Began, 900, 250, 0, 0);
        level.Touch(TouchPhase.Moved, 500, 250, 20, 0);
        Assert.Equal(2.1, view.localEulerAngles.y, 3);
        // Over twenty seconds the banners are dropped exactly twice.
        Assert.Equal(2, Output(() => level.Run(20)).Split("destroyBanners").Length - 1);
    }

    [Fact]
    public void RotatePlayerTurnsOnlyWithATouch()
    {
        level.Touch(TouchPhase.Moved, 500, 250, 0, 10);
        Assert.Equal(355, level.Player.transform.localEulerAngles.x);
        Input.touches = new Touch[0];
        level.Run(0.125f);
        // With no touch the player keeps its last angle.
        Assert.Equal(355, level.Player.transform.localEulerAngles.x);
    }

    [Fact]
    public void LevelCompletesOnceEveryEnemyIsGone()
    {
        level.PlayerZone.GetComponent<NewAllKill>().Enemy = new[] { level.Truck, level.Enemy };
        GameObject.Destroy(level.Enemy);
        // The dialog waits for every listed enemy: with the truck still alive, three seconds pass
        // with no dialog.
        level.Run(3);
        Assert.False(level.CompleteDialog.activeSelf);
        GameObject.Destroy(level.Truck);
        level.Run(2);
        Assert.False(level.CompleteDialog.activeSelf);
        // After the last enemy goes, the dialog opens between 2 and 2.5 seconds later, and once
        // closed it does not reopen.
        level.Run(0.5f);
        Assert.True(level.CompleteDialog.activeSelf);
        level.CompleteDialog.SetActive(false);
        level.Run(3);
        Assert.False(level.CompleteDialog.activeSelf);
        level = new Level();
        // An empty enemy list never completes the level.
        level.PlayerZone.GetComponent<NewAllKill>().Enemy = new GameObject[0];
        level.Run(3);
        Assert.False(level.CompleteDialog.activeSelf);
    }

    [Fact]
    public void EnemyOrTruckReachingThePlayerFailsTheLevel()
    {
        foreach (string reacher in new[] { "Enemy", "Truck" })
        {
            level = new Level();
            level.PlayerZone.SendMessage("OnTriggerEnter", GameObject.Find(reacher).GetComponent<Collider>());
            Assert.True(level.LevelFail.activeSelf);
            Assert.False(level.Controls.activeSelf);
            Assert.False(level.Scope.activeSelf);
            // The fail dialog and the interstitial request come only after about three seconds:
            // none by 2.875, both within the next quarter second.
            level.Run(2.875f);
            Assert.False(level.FailDialog.activeSelf);
            Assert.Contains("getInterestitial", Output(() => level.Run(0.25f)));
            Assert.True(level.FailDialog.activeSelf);
        }
        // With GameOver already set, a second foe reaching the zone leaves LevelFail hidden.
        level.PlayerZone.GetComponent<NewAllKill>().GameOver = true;
        level.LevelFail.SetActive(false);
        level.PlayerZone.SendMessage("OnTriggerEnter", level.Enemy.GetComponent<Collider>());
        Assert.False(level.LevelFail.activeSelf);
    }
}
