/*
 * Static entry points that switch console output to UTF-8, wrap a plain or isolation controller
 * and any extra CGI servers in a conversion worker, and then block the calling thread on the
 * worker's start task.
 */
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Controller.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Miberia.Common.ElectronCGIAdapter
{
	
	public static class ElectronAdapter
	{
		public static void Initialize(IController controller, List<ICgiServer> additionalServers)
		{
			Console.OutputEncoding = System.Text.Encoding.UTF8;
			ConversionWorker worker = new ConversionWorker(controller, additionalServers);
			// Wait returns only once the executer's Start has returned, so Initialize does not
			// return before then.
			worker.StartAsync(CancellationToken.None).Wait();
		}
		public static void InitializeIsolationController(IIsolationController isolationController, List<ICgiServer> additionalServers)
		{
			Console.OutputEncoding = System.Text.Encoding.UTF8;
			ConversionWorker worker = new ConversionWorker(isolationController, additionalServers);
			worker.StartAsync(CancellationToken.None).Wait(CancellationToken.None);
		}
	}
}
