/*
 * Checks the boot into the Start scene and the config fetch. The game asks the server named in
 * CONFIG_SERVER for /config.txt and stores the number it serves as SdkType, or 6 when no server
 * answers. WaitForConfig lets frames run, up to 100 times with a 20 ms sleep each, until the log
 * contains "MIGU".
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Start-up, and the config download from the server the setting names.</summary>
public class StartUpTests : GameTest
{
    [Fact]
    public void StartUpMakesGameMainOnceAndShowsTheMenu()
    {
        Boot();
        Assert.Equal(1f, Camera.main.orthographicSize);
        Assert.Equal(("0", "50"), (Text("Panel/AddMoneyBtn/Label"), Text("Panel/AddEnergyBtn/Label")));
        Assert.True(Shown("Gift"));
        Assert.All(Data.descriptions, Assert.NotNull);

        Application.LoadLevel("main");
        Host.Wait(0.1f);
        Application.LoadLevel("Start");
        Host.Wait(0.1f);
        // Loading main and then Start again must not create a second SDKMgr, so its Awake is
        // logged only once.
        Assert.Single(log, l => l == "SDKMgr Awake");
        Assert.True(Shown("Main"));
    }

    void WaitForConfig()
    {
        for (int i = 0; i < 100 && !log.Contains("MIGU"); i++)
        {
            Thread.Sleep(20);
            Host.Wait(Host.FrameTime);
        }
        Assert.Contains("MIGU", log);
    }

    [Fact]
    public void StartUpStoresTheSdkTypeServedByTheConfigServer()
    {
        // Port 0 lets the system pick a free port; the listener is stopped so that the HTTP server
        // can take that port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        using (HttpListener server = new HttpListener())
        {
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            string asked = null;
            // Answers one request, recording its path and serving "3\n".
            server.BeginGetContext(r =>
            {
                HttpListenerContext c = server.EndGetContext(r);
                asked = c.Request.Url.AbsolutePath;
                c.Response.OutputStream.Write(Encoding.ASCII.GetBytes("3\n"));
                c.Response.Close();
            }, null);
            // Set before Restart and Boot so the new launch reads it.
            Environment.SetEnvironmentVariable("CONFIG_SERVER", "127.0.0.1:" + port);
            Restart();
            Boot();
            WaitForConfig();
            Assert.Equal(("/config.txt", 3), (asked, PlayerPrefs.GetInt("SdkType")));
        }
    }

    [Fact]
    public void StartUpGoesOnWithoutTheConfigServer()
    {
        Boot();
        WaitForConfig();
        Assert.Equal(6, PlayerPrefs.GetInt("SdkType"));
    }
}
