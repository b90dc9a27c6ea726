/*
 * Abstracts an HTTP client down to a settable timeout and a single asynchronous send of a request
 * message.
 */
namespace Miberia.Common.Controller.Interfaces;
using System;
using System.Net.Http;
using System.Threading.Tasks;

public interface IHttpClient
{
	void SetTimeout(TimeSpan timeSpan);

	Task<HttpResponseMessage> SendAsync(HttpRequestMessage request);
}
