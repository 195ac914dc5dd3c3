/*
 * Plays mouse input into a freshly loaded scene and checks the catapult's angle and velocity, the
 * thrown stones, the dot, a replaced target and the Java calls printed on Android. Screen y 100
 * and 40 map to world y -3.33 and -4.33, so a drag between them moves down by exactly 1; y 500
 * maps to 3.33, above the centre.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one class, and a new scene for each test.
public class GameTests
{
    /// <summary>
    /// X 400 is world x 0, and each call shifts the old button state, so held after released is a
    /// press and released after held is a release.
    /// </summary>
    static void Frame(float y, bool held)
    {
        Input.SetMouse(new Vector3(400, y, 0), held);
        Engine.RunFrame(0.1f);
    }

    [Fact]
    public void PluginRunsOnAndroidOnlyFromTheUiThread()
    {
        var output = new StringWriter();
        // The stub prints each Java call to Console, so capturing it records the plugin's calls.
        Console.SetOut(output);
        Program.LoadScene(false, false);
        Frame(0, false);
        Assert.Empty(output.ToString());

        Program.LoadScene(false, true);
        Frame(0, false);
        string[] calls = output.ToString().Split(Environment.NewLine);
        Assert.Contains("runOnUiThread(", calls[0]);
        // The stub prints runOnUiThread before running the runnable, so the run call comes second.
        Assert.EndsWith(".run(com.unity3d.player.UnityPlayer.currentActivity)", calls[1]);
    }

    [Fact]
    public void DragTurnsTheCatapultAndSetsTheVelocity()
    {
        SpawnScript catapult = Program.LoadScene(false, false);
        Frame(100, true);
        Frame(40, true);
        // force (-5, -1)
        Assert.True(catapult.dot.activeSelf);
        // atan2(1, 5) is 11.31 degrees and the length of (-5, -1) is sqrt(26).
        Assert.Equal(11.31, catapult.transform.eulerAngles.z, 2);
        Assert.Equal(Math.Sqrt(26), SpawnScript.velocity, 4);
    }

    [Fact]
    public void ReleaseThrowsThreeStonesWithKamen3()
    {
        SpawnScript catapult = Program.LoadScene(true, false);
        Frame(100, true);
        Frame(40, true);
        Frame(40, false);
        Assert.False(catapult.dot.activeSelf);
        Assert.Equal(5, GameObject.Find("ball").transform.position.z);
        Assert.Equal(3, Program.Stones().Length);
        // Impulses add onto a zero velocity, so each stone's velocity equals its impulse.
        Assert.All(Program.Stones(), stone => Assert.Equal("(5.00, 1.00)", stone.velocity.ToString()));
    }

    [Fact]
    public void PressesAreIgnoredAtTheEndAtTheTopAndDuringTheCooldown()
    {
        SpawnScript catapult = Program.LoadScene(false, false);
        catapult.end = true;
        Frame(100, true);
        Assert.False(catapult.dot.activeSelf);
        catapult.end = false;
        Frame(500, false);
        Frame(500, true);
        Assert.False(catapult.dot.activeSelf);
        Frame(500, false);
        Frame(100, true);
        // This release throws, the press one frame later is ignored, and a press two frames after
        // the release is accepted.
        Frame(100, false);
        Frame(100, true);
        Assert.False(catapult.dot.activeSelf);
        Frame(500, false);
        Frame(100, true);
        Assert.True(catapult.dot.activeSelf);
        Assert.Single(Program.Stones());
    }

    [Fact]
    public void AGoneTargetIsReplacedWithinTheRanges()
    {
        Program.LoadScene(false, false);
        Frame(0, false);
        GameObject.Find("spawn").SetActive(false);
        Frame(0, false);
        Vector3 target = GameObject.Find("spawn").transform.position;
        // The deactivated target stays in the list, and Find returns only the active one.
        Assert.Equal(2, Engine.objects.FindAll(o => o.name == "spawn").Count);
        Assert.InRange(target.x, -4, 7.5f);
        Assert.InRange(target.y, -0.1f, 4);
        Assert.Equal(10, target.z);
    }
}
