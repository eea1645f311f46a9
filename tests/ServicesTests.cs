/*
 * Checks the ad, push, analytics and more-games services by counting lines in the logged output
 * after driving the scenes. The more-games test serves its icons from a local TCP server.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServicesTests : Session
{
    [Fact]
    public void ABannerInMainOnlyAndAdsReloadAfterEveryCall()
    {
        Launch();
        Assert.Equal(1, Count("Banner banner-unit shown at Bottom"));
        Do("wait 5.5");
        Admob_Runner ads = Find<Admob_Runner>();
        ads.ShowInterstitial();
        ads.ShowInterstitial();
        // The end of the loading window showed one interstitial, so two more calls make three.
        Assert.Equal(3, Count("Interstitial interstitial-unit shown"));
        ads.ShowRewardedVideo();
        ads.ShowRewardedVideo();
        // Each rewarded call is watched to the end, so an ad is ready again after every call.
        Assert.Equal(2, Count("Rewarded video rewarded-unit watched to the end"));
        Do("tap Play", "wait 0.6");
        Assert.Equal("Game", Scene());
        Assert.Equal(1, Count("Banner banner-unit shown at Bottom"));
        // Switching to Game removes the banner once and shows no new one.
        Assert.Equal(1, Count("Banner banner-unit removed"));
    }

    [Fact]
    public void PushStartsWithItsAppId()
    {
        Launch();
        Assert.Equal(1, Count("Push registered for app push-app-id"));
    }

    [Fact]
    public void OneScreenViewPerSceneNamedAfterIt()
    {
        StartGame();
        Assert.Equal(1, Count("Screen view: Main"));
        Assert.Equal(1, Count("Screen view: Game"));
    }

    [Fact]
    public void MoreGamesShowsTheDownloadedIconsAndHandsTheLinkOn()
    {
        // Port 0 lets the system choose a free port, read back below to build the icon URLs.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        var asked = new List<string>();
        Task serving = Task.Run(() =>
        {
            // Answers exactly two requests: the first with 200 and a four-byte body, the second
            // with 404.
            for (int i = 0; i < 2; i++)
                using (TcpClient client = server.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    asked.Add(new StreamReader(stream).ReadLine());
                    byte[] reply = Encoding.ASCII.GetBytes(i == 0 ? "HTTP/1.1 200 OK\r\nContent-Length: 4\r\nConnection: close\r\n\r\nicon"
                        : "HTTP/1.1 404 Not Found\r\nContent-Length: 9\r\nConnection: close\r\n\r\nnot found");
                    stream.Write(reply, 0, reply.Length);
                }
        });
        string root = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port;
        Launch(root + "/one.png", root + "/two.png");
        Do("wait 0.1");
        // Both downloads must have been served within 5 s.
        Assert.True(serving.Wait(5000));
        server.Stop();
        Assert.Equal(new[] { "GET /one.png HTTP/1.1", "GET /two.png HTTP/1.1" }, asked);
        Image[] icons = Find<MyADS>().sprite;
        Assert.NotNull(icons[0].sprite);
        Assert.Equal(Color.white, icons[0].color);
        // The downloaded icon gets a sprite, full white colour and its animator state.
        Assert.Equal("ImageMoreGames", icons[0].GetComponent<Animator>().state);
        // The failed download leaves its slot hidden.
        Assert.Null(icons[1].sprite);
        Assert.Equal(0, icons[1].color.a);
        Assert.Null(icons[1].GetComponent<Animator>().state);
        Do("tap MoreGames");
        // Tapping MoreGames opens Host.MoreGamesLink once.
        Assert.Equal(1, Count("OpenURL: " + Host.MoreGamesLink));
    }
}
