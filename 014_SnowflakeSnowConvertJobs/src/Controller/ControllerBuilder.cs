/*
 * Assembles the isolation controller. It picks a licensing configuration by environment name and
 * gives it a pipe name with a random suffix. That name is copied into CommonProcessVariables, then
 * every code processor factory is built and wrapped into the controller settings. The extra
 * GenericScanner worker list is also supplied here.
 */
using System;
using System.Collections.Generic;
using Miberia.Common.Controller;
using Miberia.Common.Controller.Utilities;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Controller.Utils;
using Snowflake.SnowConvertDesktop.Common.Utils;
using System.Linq;
using Miberia.Common.Contracts.CodeProcessor;

namespace Snowflake.SnowConvert.Jobs.Controller;

public partial class ControllerBuilder
{
    /// <summary>
    /// Shared Random instance; it is not seeded, so pipe suffixes differ between runs. Controllers built
    /// on several threads at once draw from it together, so it is the thread-safe one: a plain Random read
    /// at once gave two controllers one pipe name, and one engine served both conversions.
    /// </summary>
    private static readonly Random Rng = Random.Shared;

    /// <summary>
    /// Draws each character independently from 36 letters and digits, with Enumerable.Repeat
    /// supplying the alphabet once per position. A length of 3 allows 36^3 = 46,656 suffixes.
    /// </summary>
    private static string RandomString(int length)
    {
        const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        return new string(Enumerable.Repeat(chars, length)
            .Select(s => s[Rng.Next(s.Length)]).ToArray());
    }

    public static List<ICodeProcessorWorker> AdditionalCodeProcessorsFactory()
    {
        // A new list holding a new wrapper is returned on each call, so each caller owns the
        // instance it must dispose.
        return [new GenericScannerWrapper()];
    }

    public static IsolationController BuildController(
        string environment,
        StartupOptions startupOptions,
        bool useSessionIdAsExecutionId = false,
        bool throwCodeProcessorExceptions = false,
        bool useStandardOutputFromChildrenProcesses = false,
        bool skipLicenseValidation = false,
        ITelemetryUploader telemetryUploader = null,
        EngineSelection engine = null
    )
    {
        var licensingConfiguration = BuildLicensingConfiguration(environment);
        var randomString = RandomString(3);
        // Only the first six characters are kept. A three-character base such as "ABC" plus "X7Q"
        // gives "ABCX7Q". A longer base cuts the suffix short, and a base under three characters
        // makes Substring throw.
        licensingConfiguration.PipeName = (licensingConfiguration.PipeName + randomString).Substring(0, 6);
        // Each build overwrites this static, so it holds the pipe name of the most recently built
        // controller.
        CommonProcessVariables.PipeName = licensingConfiguration.PipeName;
        var product = new SnowConvertDesktopProduct();

        var codeProcessorFactories = CodeProcessorFactoryBuilder.CreateAllFactories(licensingConfiguration, environment,
            throwCodeProcessorExceptions, useStandardOutputFromChildrenProcesses, skipLicenseValidation, engine);
        return new IsolationController(
            BuildIsolationControllerSettings(licensingConfiguration, startupOptions, product, codeProcessorFactories, useSessionIdAsExecutionId, telemetryUploader),
            new VersionInfoProvider(),
            null,
            true);
    }

    public static LicensingConfiguration BuildLicensingConfiguration(string environment)
    {
        // Both "prod" and "stage" use ProdConfiguration. Any other value, null included, becomes
        // DevConfiguration with Environment "dev".
        return environment switch
        {
            "prod" => new ProdConfiguration { Environment = "prod" },
            "stage" => new ProdConfiguration { Environment = "stage" },
            _ => new DevConfiguration { Environment = "dev" }
        };
    }
}
