using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Script.Ast;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Shared table-reference rewriting primitive for SSIS translators.
/// </summary>
/// <remarks>
/// Statement terminators are stripped from every statement that is not in error,
/// so that sibling statements can be processed separately.
/// </remarks>
internal static class SsisTranslatorTableReferencesHelper
{
    /// <summary>
    /// Rewrites each <see cref="SqlTableOrQueryFactor"/> whose name is not a CTE name
    /// into a source call in the <c>raw</c> schema, pre-processing the extracted table
    /// name through <paramref name="tableNamePreprocessFunction"/>, and tracks the
    /// rewritten names. CTE names declared in the input builder are collected so
    /// CTE references are never rewritten to source calls.
    /// </summary>
    /// <param name="querySourceBuilder">The source builder to rewrite.</param>
    /// <param name="tableNamePreprocessFunction">Applied to every rewritten table name.</param>
    /// <param name="translator">The translator providing the table options of each rewritten reference.</param>
    /// <returns>
    /// A tuple of the rewritten <see cref="AstSourceBuilder"/> and the set of identifiers
    /// actually replaced.
    /// </returns>
    public static (AstSourceBuilder QuerySourceBuilder, IReadOnlySet<string> Identifiers) ReplaceTableReferences(
        AstSourceBuilder querySourceBuilder,
        Func<string, string> tableNamePreprocessFunction,
        BaseEtlElementTranslator translator)
    {
        // Case-insensitive so a reference spelled with different casing than its CTE declaration
        // is still skipped.
        var namesToAvoid = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
        // Holds the preprocessed names, not the originals, using the default ordinal comparer, so
        // names differing only in case are reported separately.
        var identifiedSources = new HashSet<string>();
        var searcher = new ReplaceSearcher();
        var spec =
            RSpec<ReplaceState>.New<SqlTableOrQueryFactor, SqlTableFactor>(tblOrQuery =>
                {
                    var tableOrQueryName = tblOrQuery.TableOrQuery.GetName(NameFormat.Unquoted);
                    // Empty or whitespace names are left untouched rather than turned into a
                    // source call with no table.
                    if (string.IsNullOrWhiteSpace(tableOrQueryName) || namesToAvoid.Contains(tableOrQueryName))
                        return tblOrQuery;

                    var rewrittenTableName = tableNamePreprocessFunction(tableOrQueryName);
                    identifiedSources.Add(rewrittenTableName);
                    // Quotes are stripped after preprocessing so the source call receives the bare
                    // identifier.
                    var newSource = BaseEtlElementTranslator.CreateSourceCall(EtlIdentifierQuoting.StripQuotes(rewrittenTableName), null, "raw");
                    // Table options are looked up with the original factor and its unpreprocessed
                    // name, then carried onto the new source call.
                    return newSource.Copy(options: translator.GetTableOptions(tblOrQuery, tableOrQueryName));
                })
                | RSpec<ReplaceState>.New<SqlWithCte>(withCte =>
                {
                    // CTE names are only collected when the traversal reaches the WITH node, so
                    // this relies on the top-down traversal visiting the WITH clause before the
                    // table factors that reference its CTEs.
                    foreach (var cte in withCte.CTEs.OfType<SqlCommonTableExpression>())
                        namesToAvoid.Add(cte.QueryName.GetName(NameFormat.Unquoted));
                })
                | RSpec<ReplaceState>.New<TSqlsStat, TSqlsStat>(statementWithTermination =>
                {
                    // Strip statement termination to be able to properly iterate keeping track of where's the
                    // fences between them
                    return statementWithTermination.IsError
                       ? statementWithTermination
                       : statementWithTermination.Copy(termination: Option<TSqlsStatementTermination>.Empty);
                });
        searcher.Spec = spec;
        var compoundQuery = querySourceBuilder.Root;
        searcher.Execute(ref compoundQuery, Traversal.TopDown);
        // The root is passed by reference and may be replaced, so it is written back into the
        // builder.
        querySourceBuilder.Root = compoundQuery;

        return (querySourceBuilder, identifiedSources);
    }
}
