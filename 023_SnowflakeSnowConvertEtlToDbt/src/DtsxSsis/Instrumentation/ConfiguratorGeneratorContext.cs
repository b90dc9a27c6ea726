/*
 * Resolves a connection manager ID to its definition for the instrumentation collectors. It looks
 * first in the package's own connection managers and then asks the connection manager service.
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Instrumentation;

public class ConfiguratorGeneratorContext
{
    private const string ExternalConnectionManagerSuffix = ":external";
    /// <summary>
    /// Keyed by the DTSID string of each connection manager declared on the package being
    /// processed.
    /// </summary>
    private readonly IReadOnlyDictionary<string, DtsxExecutableConnectionManager> localConnectionManagers;
    private readonly ISsisConnectionManagerService ssisConnectionManagerService;

    public ConfiguratorGeneratorContext(
        ISsisConnectionManagerService ssisConnectionManagerService,
        IReadOnlyDictionary<string, DtsxExecutableConnectionManager> localConnectionManagers)
    {
        this.localConnectionManagers = localConnectionManagers;
        this.ssisConnectionManagerService = ssisConnectionManagerService;
    }

    public bool TryGetConnectionManager(string idOfTheConnectionManager, out DtsxExecutableConnectionManager resultConnectionManager)
    {
        resultConnectionManager = null;

        // An ID such as X:external is looked up as X, so both forms resolve to the same entry.
        if (idOfTheConnectionManager.EndsWith(ExternalConnectionManagerSuffix))
        {
            idOfTheConnectionManager = idOfTheConnectionManager.Substring(
                0,
                idOfTheConnectionManager.Length - ExternalConnectionManagerSuffix.Length);
        }

        if (localConnectionManagers
                .TryGetValue(idOfTheConnectionManager, out resultConnectionManager))
        {
            return true;
        }

        // The service is consulted only when the local map has no entry, and the result is true
        // only if a non-null manager was found.
        var cm = ssisConnectionManagerService
            .GetConnectionManager(idOfTheConnectionManager);
        if (cm is not null)
        {
            resultConnectionManager = cm;
        }

        return resultConnectionManager != null;
    }
}
