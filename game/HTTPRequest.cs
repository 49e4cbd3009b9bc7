/*
 * Fetches a URL's body as a string, blocking until the response arrives.
 */
using System.Net.Http;

public class HTTPRequest {

	public static string getResponse(string url){
		using (HttpClient client = new HttpClient()) return client.GetStringAsync(url).GetAwaiter().GetResult();
	}
}
