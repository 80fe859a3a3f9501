using System;

namespace RepClient.Api
{
	/// <summary>
	/// Client of one of the daemon's REST/JSON web services.
	/// </summary>
	public interface IApiClient : IDisposable
	{
	}
}

namespace TemplateObjet.API
{
	/// <summary>
	/// Per-call options of a REST/JSON request. A null field keeps the client's default.
	/// </summary>
	public class RestJsonApiArgs
	{
		public int? Timeout { get; set; }
		public bool? AllowReadStreamBuffering { get; set; }
		public bool? AllowWriteStreamBuffering { get; set; }
		/// <summary>When set, receives the transfer facts of the response.</summary>
		public RestJsonXferInfo XferInfo { get; set; }
	}

	/// <summary>
	/// Transfer facts of one response.
	/// </summary>
	public class RestJsonXferInfo
	{
		public int StatusCode { get; set; }
		public string ContentType { get; set; }
		public long ContentLength { get; set; }
		public Uri ResponseUri { get; set; }
	}
}

namespace ApiPolaris.RestApi
{
	/// <summary>
	/// An HTTP error status answered by the server, with the server's message.
	/// </summary>
	public class ApiException : Exception
	{
		public int StatusCode { get; private set; }
		public string Response { get; private set; }

		public ApiException(int statusCode, string response)
			: base(string.Format("HTTP {0}: {1}", statusCode, response))
		{
			StatusCode = statusCode;
			Response = response;
		}
	}
}
