using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Job 1: start-up, and the config download from the server the setting names.</summary>
public class StartUpTests : GameTest
{
    [Fact]
    public void StartUpMakesGameMainOnceAndShowsTheMenu()
    {
        Boot();
        Assert.Equal(1f, Camera.main.orthographicSize);
        Assert.Equal(("0", "50"), (Text("Panel/AddMoneyBtn/Label"), Text("Panel/AddEnergyBtn/Label")));
        Assert.True(Shown("Gift"));
        Assert.All(Data.descripe, Assert.NotNull);

        Application.LoadLevel("main");
        Host.Wait(0.1f);
        Application.LoadLevel("Start");
        Host.Wait(0.1f);
        Assert.Single(log, l => l == "SDKMgr Awake");
        Assert.True(Shown("Main"));
    }
}
