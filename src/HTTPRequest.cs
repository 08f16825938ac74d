using System;
using System.Net.Http;

public class HTTPRequest {
	private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

	// An HTTP GET; answers the body, and throws when the address cannot be reached or answers an error.
	public static string getResponse(string url) {
		using (HttpResponseMessage response = client.GetAsync(url).Result) {
			response.EnsureSuccessStatusCode();
			return response.Content.ReadAsStringAsync().Result;
		}
	}
}
