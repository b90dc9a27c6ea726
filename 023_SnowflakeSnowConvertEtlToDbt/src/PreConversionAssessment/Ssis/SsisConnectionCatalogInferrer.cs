using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
/// Derives catalogs for the package's unnamed DSNs.
/// </summary>
/// <remarks>
/// The names come out of the same
/// symbol
/// table the schema fallback resolver uses; a table that doesn't resolve to exactly one
/// source catalog binds no catalog rather than guessing one.
/// </remarks>
public sealed class SsisConnectionCatalogInferrer
{
    private readonly IAnsiSymbolResolver resolver;

    public SsisConnectionCatalogInferrer(IAnsiSymbolResolver resolver)
    {
        this.resolver = resolver;
    }

    public IReadOnlyDictionary<string, string> Infer(
        DtsxExecutable? package,
        IReadOnlyDictionary<string, string> namedCatalogs)
    {
        // Keys compare case-insensitively, matching the candidate map, so connection names
        // differing only in case share one binding.
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (package is null || !package.Executables.HasValue)
        {
            return result;
        }

        // Gather candidate catalogs per connection name, then keep only the single-candidate
        // ones: one DSN feeding tables that resolve to two different catalogs is ambiguous,
        // and ambiguous sources stay outside the static catalog rather than binding blind.
        var candidates = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

        foreach (var (connectionName, tableName) in
            TablesOpenedThroughUnnamedConnections(package, namedCatalogs))
        {
            var catalogs = EtlSchemaFallbackResolver.DatabasesDefining(resolver, tableName);
            // A table resolving to zero or several catalogs adds nothing, so it neither makes a
            // connection a candidate nor turns it ambiguous.
            if (catalogs.Count == 1)
            {
                if (!candidates.TryGetValue(connectionName, out var set))
                {
                    candidates[connectionName] = set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                }

                set.Add(catalogs[0]);
            }
        }

        foreach (var (connectionName, set) in candidates)
        {
            // A set of two or more means the connection's tables disagree, e.g. one table in
            // catalog A and another in B, so the connection stays unbound. A connection none of
            // whose tables resolved never enters the candidate map.
            if (set.Count == 1)
            {
                result[connectionName] = set.First();
            }
        }

        return result;
    }

    /// <summary>
    /// Walks the whole package — control flow (descending into containers) plus every
    /// Data Flow task inside it — one <c>yield</c> per component that names a DSN
    /// <see cref="SsisEmbeddedSqlEnumerator.ResolveImplicitScope"/> considers unresolved
    /// and that declares its table, i.e. exactly the components whose SQL rides an
    /// unnamed catalog.
    /// </summary>
    private static IEnumerable<(string ConnectionName, string TableName)>
        TablesOpenedThroughUnnamedConnections(
            DtsxExecutable package,
            IReadOnlyDictionary<string, string> namedCatalogs)
    {
        foreach (var executable in DtsxExecutableWalker.WalkAll(package.Executables!.Value.Executables))
        {
            // Only executables whose first object data entry is a pipeline carry data-flow
            // components; all others are passed over.
            if (executable.ObjectData.Count == 0 || executable.ObjectData[0] is not DtsxPipeline pipeline)
            {
                continue;
            }

            foreach (var component in pipeline.Components.Components)
            {
                var connectionName = component.GetConnectionManagerId();
                if (connectionName is null)
                {
                    continue;
                }

                // A non-null scope means the connection already has a catalog, so only unresolved
                // connections are examined.
                if (SsisEmbeddedSqlEnumerator.ResolveImplicitScope(connectionName, namedCatalogs) is not null)
                {
                    continue;
                }

                var tableName = component.GetMiningDeclaredTable();
                // Components that declare no table give nothing to resolve a catalog from.
                if (tableName is not null)
                {
                    yield return (connectionName, tableName);
                }
            }
        }
    }
}
