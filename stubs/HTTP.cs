// Stands in for the Basic4ppc HTTP library: a request and its response, on System.Net.
using System.IO;

namespace HTTP
{
	public class WebRequest
	{
		private System.Net.WebRequest request;

		public WebRequest(string url)
		{
			request = System.Net.WebRequest.Create(url);
		}

		public System.Net.WebResponse GetResponse()
		{
			return request.GetResponse();
		}
	}

	public class WebResponse
	{
		public System.Net.WebResponse Value;

		public Stream GetStream()
		{
			MemoryStream copy = new MemoryStream();
			using (Stream stream = Value.GetResponseStream())
				stream.CopyTo(copy);
			copy.Position = 0;
			return copy;
		}

		public string GetString()
		{
			using (StreamReader reader = new StreamReader(Value.GetResponseStream()))
				return reader.ReadToEnd();
		}

		public void Close()
		{
			Value.Close();
		}
	}
}
