/*
 * Declares an executer as anything that can be started by one parameterless Start call, which
 * takes no arguments and returns nothing.
 */
using Newtonsoft.Json.Linq;
using ElectronCgi.DotNet;
using Miberia.Common.Contracts.Licensing;
using Miberia.Common.Controller.Model;
using Miberia.Common.Controller.TrialMode;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Controller.Interfaces;
using Miberia.Product.Licensing.LicenseModel.ErrorHandling;

namespace Miberia.Common.ElectronCGIAdapter;

public interface IExecuter
{
    public void Start();
}
