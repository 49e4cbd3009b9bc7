using System.Net.Http;

public class HTTPRequest {

	static HttpClient client = new HttpClient();

	public static string getResponse(string url){
		return client.GetStringAsync(url).GetAwaiter().GetResult();
	}
}
