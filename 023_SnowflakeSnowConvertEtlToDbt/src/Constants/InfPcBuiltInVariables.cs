using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// Informatica PowerCenter built-in system variable names used in shell scripts and
/// command tasks. These are injected by the Informatica run-time engine and have no
/// corresponding SSIS dtsx variable.
/// </summary>
public static class InfPcBuiltInVariables
{
    /// <summary>
    /// The full set of known Informatica built-in variable names (case-insensitive).
    /// </summary>
    public static readonly HashSet<string> All = new(StringComparer.OrdinalIgnoreCase)
    {
        // Session identity
        "PMSESSIONNAME",
        "PMWORKFLOWNAME",
        "PMWORKFLOWRUNID",
        "PMMAPPINGNAME",
        "PMREPOSITORYUSERNAME",
        "PMFOLDERNAME",
        "PMREPOSITORYSERVICENAME",

        // Timestamp variables
        "SESSSTARTTIME",
        "WORKFLOWSTARTTIME",
        "SYSDATE",
        "SYSTIMESTAMP",
    };
}
