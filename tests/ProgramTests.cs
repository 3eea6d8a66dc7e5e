/*
 * Each test runs the example's entry point in-process through Run and checks the captured console
 * text or the scene left behind. The scene list, loudness, launch flag and clock are static, so
 * Run resets them before every run and gives each run a fresh writer.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgramTests
{
    // Resets the state that the scripts and the engine keep, then runs on a steady level.
    static string Run(float level, double seconds, params string[] fields)
    {
        string file = Path.GetTempFileName();
        // Writes seconds×44100 floats of magnitude level with alternating sign, 4 bytes each, so
        // 0.3 s gives 13230 samples.
        File.WriteAllBytes(file, Enumerable.Repeat(level, (int)(seconds * 44100)).Select((v, i) => i % 2 == 0 ? v : -v).SelectMany(BitConverter.GetBytes).ToArray());
        AudioInputCtrl.loudness = 0;
        AudioInputCtrl.isLaunch = true;
        GameObject.scene.Clear();
        Time.time = 0;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        typeof(AudioInputCtrl).Assembly.EntryPoint.Invoke(null, new object[] { fields.Prepend(file).ToArray() });
        File.Delete(file);
        return output.ToString();
    }

    [Fact]
    public void BigOneLaunchesOnceThenWaits()
    {
        string output = Run(0.03f, 0.3);
        Assert.Contains("0.017 3.00 Sphere2(Clone)", output);
        // Two parts after the split means exactly one clone in the whole run.
        Assert.Equal(2, output.Split("(Clone)").Length);
    }

    [Fact]
    public void SmallOnesLaunchBombsOften()
    {
        string output = Run(0.06f, 0.5, "isBomb=true");
        Assert.DoesNotContain("Sphere2", output);
        Assert.True(output.Split("ParabolaBomb(Clone)").Length > 2);
    }

    [Theory]
    [InlineData(0.04f, "sampleNum=128")]
    [InlineData(0.02f, "sampleNum=128")]
    [InlineData(0.06f, "sampleNum=0")]
    public void LaunchesNothing(float level, string field)
    {
        Assert.DoesNotContain("(Clone)", Run(level, 0.5, field));
    }

    [Fact]
    public void PreviousLoudnessWeighsIn()
    {
        string output = Run(0.03f, 0.1, "lastLoudnessInfluence=0.5");
        // Against the steady 3.00 of the first test, each frame closes half the gap: 0 to 1.50,
        // then 2.25.
        Assert.Contains("0.017 1.50", output);
        Assert.Contains("0.033 2.25", output);
    }

    [Fact]
    public void StartShowsBottomBanner()
    {
        Assert.Contains("Banner at Bottom", Run(0, 0));
    }

    [Fact]
    public void DestroyEndsRecording()
    {
        Run(0.03f, 0.1);
        // Run leaves the scene uncleared, so the player can still be found.
        Assert.False(GameObject.Find("Player").GetComponent<AudioInputCtrl>().isRecording);
    }
}
