/*
 * Runs a conversion executer as a hosted background service. The constructor overload chosen by
 * the controller type builds either a plain or an isolation executer, and either way the
 * additional CGI servers are passed along. Starting the worker runs that executer's Start on a
 * thread-pool task, and the task completes when Start returns.
 */
using Microsoft.Extensions.Hosting;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Controller.Interfaces;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Miberia.Common.ElectronCGIAdapter
{
    internal class ConversionWorker : BackgroundService
    {
        private readonly IExecuter executer;
        public ConversionWorker(IController controller, List<ICgiServer> additionalServers)
        {
            executer = new Executer(controller, additionalServers);
        }
        public ConversionWorker(IIsolationController controller, List<ICgiServer> additionalServers)
        {
            executer = new IsolationExecuter(controller, additionalServers);
        }

        protected override Task ExecuteAsync(CancellationToken stoppingToken)
        {
            // Delegating here means the service reaches the same Task.Run path whether the host
            // enters through ExecuteAsync or through StartAsync.
            return StartAsync(stoppingToken);
        }

        public override Task StartAsync(CancellationToken cancellationToken)
        {
            // The token only stops the delegate from starting if it is already cancelled; once
            // Start is running, cancelling it does not interrupt Start.
            return Task.Run(() =>
            {
                executer.Start();
            },
            cancellationToken);
        }
    }
}
