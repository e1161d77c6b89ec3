using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Xml.Linq;
using System.Dynamic;
using Newtonsoft.Json;

namespace WorkspaceOnePlugin.Extensions
{
	internal static class ResponseExtensions
	{
		/// <summary>
		/// Any status other than 200, including 204, is recorded with an empty body and nothing is
		/// read from the stream.
		/// </summary>
		internal static void SetResponse(this Response response, HttpWebResponse httpWebResponse, HttpMethod httpMethod)
		{
			WorkspaceOneSystemLogger.Log.HttpResponse?.Invoke(httpWebResponse);

			// If no content to read but still want to process response header
			// Because the server returns only a response header with the 204 response to the result of successful update
			if (httpWebResponse.StatusCode != HttpStatusCode.OK)
			{
				response.SetResponse("", httpWebResponse.StatusCode);
				return;
			}
			// obtains a stream of response from the server
			using (Stream dataStream = httpWebResponse.GetResponseStream())
			{
				// stores the response obtained in the stream in XDocument type variable
				if (httpWebResponse.ContentType.StartsWith(Constants.UriConstants.AcceptTypeXml))
				{
					response.SetResponse(XDocument.Load(dataStream), httpWebResponse.StatusCode);
				}
				else
				{ // json 
					using (StreamReader sr = new StreamReader(dataStream))
					{
						var responseString = sr.ReadToEnd();
						WorkspaceOneSystemLogger.Log.HttpContent?.Invoke(Helpers.Utilities.FormatJsonString(responseString), httpMethod);
						response.SetResponse(responseString, httpWebResponse.StatusCode);
					}
				}
			}
		}

		internal static void SetResponse(this Response response, string jsondata, HttpStatusCode statusCode = HttpStatusCode.Unused)
		{
			response.JsonData = jsondata;
			response.StatusCode = statusCode;
			// 200 and 204 are the only success codes; the default Unused status always counts as
			// failure.
			response.IsSuccess = response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.NoContent;
		}

		internal static void SetResponse(this Response response, XDocument xmldata, HttpStatusCode statusCode = HttpStatusCode.Unused)
		{
			response.XmlData = xmldata;
			response.StatusCode = statusCode;
			response.IsSuccess = response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.NoContent;
		}

		/// <summary>
		/// Error.Exception keeps the innermost exception, while Message comes from the outer one.
		/// </summary>
		internal static void SetError(this Response response, Exception exception)
		{
			response.IsSuccess = false;
			response.Error.Message = exception.Message;
			response.Error.Data = exception.Data;
			response.Error.Exception = exception.GetBaseException();
		}

		internal static void SetError(this Response response, WebException exception)
		{
			response.IsSuccess = false;
			response.Error.Message = exception.Message;
			if (exception.Response != null)
			{
				try
				{
					// If there is the error message from the server, the message is stored in the response.Error.Message
					string responseString;
					using (var reader = new System.IO.StreamReader(exception.Response.GetResponseStream()))
					{
						responseString = reader.ReadToEnd();
					}
					// The server's error body is taken to be JSON with a message field; a body that is
					// not JSON leaves the message as it is.
					dynamic obj = JsonConvert.DeserializeObject(responseString);

					response.Error.Message += String.Format(" {0}", obj.message);
				}
				catch (Exception)
				{
				}
			}
			response.Error.Data = exception.Data;
			response.Error.Exception = exception.GetBaseException();
		}
		/// <summary>
		/// Leaves Error.Data and Error.Exception as they were.
		/// </summary>
		internal static void SetError(this Response response, string message)
		{
			response.IsSuccess = false;
			response.Error.Message = message;
		}

		internal static bool IsSuccessful(this Response response)
		{
			// A null response counts as failure instead of throwing.
			return response != null && response.IsSuccess;
		}
	}
}
