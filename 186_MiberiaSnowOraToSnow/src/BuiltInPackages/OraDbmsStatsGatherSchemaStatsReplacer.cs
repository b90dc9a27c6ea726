using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow.BuiltInPackages;

/// <summary>
/// Removes DBMS_STATS.GATHER_SCHEMA_STATS, a no-op Oracle tuning hint. A call
/// with a named argument that is not an IN parameter, or with too many
/// positional arguments, is not removed.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraDbmsStatsGatherSchemaStatsReplacer : OraDbmsStatsNoOpReplacerBase
{
    // Bounds the positional arguments a removable call may have.
    private const int MaxPositionalArguments = 10;

    // The IN parameters of GATHER_SCHEMA_STATS.
    private static readonly HashSet<string> InParameterNames = new(System.StringComparer.OrdinalIgnoreCase)
    {
        "OWNNAME", "ESTIMATE_PERCENT", "BLOCK_SAMPLE", "METHOD_OPT", "DEGREE",
        "GRANULARITY", "CASCADE", "STATTAB", "STATID", "OPTIONS", "STATOWN",
        "NO_INVALIDATE", "GATHER_TEMP", "GATHER_FIXED", "STATTYPE", "FORCE",
        "OBJ_FILTER_LIST",
    };

    [ImportingConstructor]
    public OraDbmsStatsGatherSchemaStatsReplacer(IOraBuiltInPackageUtils oraBuiltInPackageUtils)
        : base(oraBuiltInPackageUtils, "DBMS_STATS.GATHER_SCHEMA_STATS", "GATHER")
    {
    }

    protected override bool IsRemovableCall(OraPlProcedureCall node)
    {
        // A call with no argument list is always removable.
        if (node.ParameterList.Value?.Arguments is not { } arguments)
        {
            return true;
        }

        int positionalCount = 0;
        foreach (SqlArgumentBase argument in arguments)
        {
            // Positional arguments are counted only; their position-to-parameter mapping is not
            // checked.
            if (argument is not SqlNamedArgument named)
            {
                positionalCount++;
            }
            else if (!InParameterNames.Contains(named.ParameterName.GetName()))
            {
                // An OUT/IN-OUT named argument writes back into a caller
                // variable — removing the call would change program state.
                return false;
            }
        }

        // A call with more positional arguments than the bound reaches past the IN parameters the
        // bound allows, so it is kept.
        return positionalCount <= MaxPositionalArguments;
    }
}
