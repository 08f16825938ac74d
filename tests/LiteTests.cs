/*
 * Checks the lite version's ads, locked teams and unlock path through the calls recorded on
 * AndroidJavaObject. Tests set AndroidJavaObject.answers to make the bridge return chosen values,
 * and Called looks only at calls made after the test started. The last test serves two canned HTTP
 * replies from a loopback socket to check what HTTPRequest.getResponse returns and when it throws.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class LiteTests {
	/// <summary>
	/// Click targets on the interstitial screen.
	/// </summary>
	private const string Skip = "click 690 481", RemoveAds = "click 320 481";

	// Bridge calls since the test's start.
	private static bool Called(string method) { return AndroidJavaObject.calls.Skip(Play.callsBefore).Any(c => c.Contains("." + method + "(")); }

	[Fact]
	public void UnpaidGameStaysLiteThroughEveryPath() {
		Play.Start();
		Assert.True(GlobalData.isLite);
		// The first start of the game sets up the ads of the lite version.
		Assert.Contains(AndroidJavaObject.calls, c => c.Contains(".setupAds("));
		Assert.True(Called("purchased"));
		Assert.True(Called("trackPageView"));
		Assert.True(Called("hideAd"));
		Play.ToTutorial();
		// The touch starts the match, the first click pauses and the second leaves it, as the
		// match tests show.
		Play.Run("touch 480 270 0.1", "click 890 90", "click 588 270");
		Assert.True(Called("showAd"));
		Assert.Equal("interstitial", Play.Scene);
		// Remove ads calls init, but with no true answer to init no buy follows, and the game
		// stays lite.
		Play.Run(RemoveAds);
		Assert.True(Called("init"));
		Assert.False(Called("buy"));
		Assert.Equal("main_menu", Play.Scene);
		Play.Run("wait 1");
		Assert.True(GlobalData.isLite);
		Assert.False(Called("disableAds"));
	}

	[Fact]
	public void PaidAnswerOfTheTestsOwnUnlocksTheGame() {
		Play.Start();
		// A true answer to init makes the remove-ads path go on to buy.
		AndroidJavaObject.answers["init"] = true;
		// Page 10 is a locked team, so Next opens the interstitial.
		Play.Run(Play.Friendly, Play.Pages(10), Play.Next, RemoveAds);
		Assert.True(Called("buy"));
		Assert.True(GlobalData.isLite);
		// The purchase answer is set after buy; going back to the menu reads it, turns the game
		// full and disables the ads.
		AndroidJavaObject.answers["purchased"] = true;
		Assert.Equal("select_team", Play.Scene);
		Play.Run(Play.Prev);
		Assert.False(GlobalData.isLite);
		Assert.True(Called("disableAds"));
		// Once unlocked, Uruguay no longer shows as not allowed.
		Assert.Contains("label \"Uruguay\"", Play.Run(Play.Friendly, Play.Pages(10)));
	}

	[Fact]
	public void LockedTeamLeadsToTheInterstitialAndSkipBack() {
		Play.Start();
		Assert.Contains("label \"Uruguay (not allowed)\"", Play.Run(Play.Friendly, Play.Pages(10)));
		// A locked team's flag is drawn at half alpha, an open one at full.
		Assert.Equal(0.5f, Play.Find<SelectTeam>().guiteams[10].alpha);
		Assert.Equal(1f, Play.Find<SelectTeam>().guiteams[9].alpha);
		Assert.Contains("Uruguay not available\\nDo you want to remove the ads?", Play.Run(Play.Next));
		Assert.Equal("interstitial", Play.Scene);
		Assert.Contains("label \"Select your team\"", Play.Run(Skip));
	}

	[Fact]
	public void HttpGetAnswersTheBodyAndFailsOnAnError() {
		// Past the host's proxy setting, which lets addresses on this machine through.
		Play.Start();
		// Port 0 lets the system pick a free port, which is read back for the URLs.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		int port = ((IPEndPoint)server.LocalEndpoint).Port;
		Task serving = Task.Run(() => {
			// Exactly two connections are served, the first answered 200 and the second 404.
			foreach (string status in new[] { "200 OK", "404 Not Found" })
				using (TcpClient client = server.AcceptTcpClient()) {
					NetworkStream s = client.GetStream();
					byte[] request = new byte[4096];
					int n = s.Read(request, 0, request.Length);
					// The second word of the request line is the path, echoed in the body. One
					// read of up to 4096 bytes holds the request.
					string body = "{\"codigo\":\"0\",\"path\":\"" + Encoding.ASCII.GetString(request, 0, n).Split(' ')[1] + "\"}";
					// Content-Length is body.Length, which equals the byte count because the body
					// is ASCII.
					byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
					s.Write(answer, 0, answer.Length);
				}
		});
		Assert.Equal("{\"codigo\":\"0\",\"path\":\"/banner?id=21\"}", HTTPRequest.getResponse("http://127.0.0.1:" + port + "/banner?id=21"));
		// The 404 reply must make getResponse throw rather than return the body.
		Assert.ThrowsAny<Exception>(() => HTTPRequest.getResponse("http://127.0.0.1:" + port + "/missing"));
		// Waiting lets the server task finish both replies before the listener stops.
		serving.Wait();
		server.Stop();
	}
}
