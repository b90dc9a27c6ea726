/*
 * Extends the PostgreSQL function name table with Redshift-specific entries. It returns the
 * inherited NewMappings plus each pair added here, where every pair maps a source function name to
 * a FunctionMapping built from the target name. Several entries map a name to itself; the JSON and
 * HLL groups rename to Snowflake equivalents.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Redshift built-in function name mappings, added on top of the mappings inherited from
/// <see cref="PgBuiltInFunctionsExprReplacer"/>.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSBuiltInFunctionsReplacer : PgBuiltInFunctionsExprReplacer
{
    /// <summary>
    /// ImmutableDictionary.Add throws when a key is already present, so none of these names may
    /// also appear in the inherited mappings.
    /// </summary>
    protected override ImmutableDictionary<string, FunctionMapping> NewMappings
        => base.NewMappings
            .Add("CONVERT_TIMEZONE", new("CONVERT_TIMEZONE"))
            .Add("CUBE", new("CUBE"))
            .Add("GETDATE", new("GETDATE"))
            .Add("DATEDIFF", new("DATEDIFF"))

            // json functions
            .Add("OBJECT", new("OBJECT_CONSTRUCT_KEEP_NULL"))
            .Add("JSON_SERIALIZE", new("TO_VARCHAR"))
            .Add("JSON_PARSE", new("PARSE_JSON"))

            // hll functions
            .Add("HLL_CREATE_SKETCH", new("DATASKETCHES_HLL_ACCUMULATE"))
            .Add("HLL_CARDINALITY", new("DATASKETCHES_HLL_ESTIMATE"))
            .Add("HLL_COMBINE", new("DATASKETCHES_HLL_COMBINE"))
            .Add("HLL", new("HLL"));
}
