using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common.PreConversionAssessment.Mining;
using Miberia.Snow.TSqlToSnow.Utils;
using IScriptUnit = SnowFlake.Common.Script.Ast.IScriptUnit;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Resolves an unbound column that originates on a TSql linked server to its base table. A
    /// four-part linked-server name carries everything the edge needs: <c>[server].[database].[user].[table].[column]</c>
    /// informs both the table ref of the SQL Server query and the source column ref of the column
    /// on the other end. Aliases that are neither four-part names nor OPENQUERY calls stay unresolved.
    /// </summary>
    /// <remarks>
    /// The resolvers are created once per file, so the memo of parsed OPENQUERY passthrough queries
    /// lives in a weak table keyed on the OPENQUERY node: it caches across the columns resolved
    /// against one OPENQUERY while dying with the tree mine instead of accumulating across files.
    /// </remarks>
    [Export(typeof(IUnboundColumnResolver))]
    public class TSqlLinkedServerColumnResolver : IUnboundColumnResolver
    {
        // [server].[database].[schema].[table]
        private const int FourPartNameCount = 4;

        // [database].[schema].[table], the shape a passthrough inner query can carry
        private const int ThreePartNameCount = 3;

        // A passthrough query carrying T-SQL variables is not statically resolvable, so it stays
        // unresolved like any other unparseable OPENQUERY body.
        private const char VariableSigil = '@';

        // The parsed passthrough query cached per OPENQUERY node, keyed on the node reference so
        // the cache dies with the AST it was parsed from.
        private readonly ConditionalWeakTable<SqlTableValuedFunctionCall, Lazy<PassThroughQuery>> passThroughQueries
            = new ConditionalWeakTable<SqlTableValuedFunctionCall, Lazy<PassThroughQuery>>();

        /// <summary>
        /// Resolves a column read through an alias that names exactly one four-part linked-server
        /// table or one OPENQUERY source; any other shape, an empty column name or an alias shared
        /// by several sources returns null.
        /// </summary>
        public IColumnSymbol ResolveColumn(
            SqlExpr operand,
            IReadOnlyList<SqlTableFactor> tableSources,
            IAnsiSymbolResolver resolver)
        {
            // The operand must be qualified, as in alias.column; a bare column has no alias to
            // match against the sources.
            if (!(operand.GetExpr() is SqlQualifiedNameExprBase qualifiedName) ||
                !(qualifiedName.GetLeftPart() is ISqlName tablePath) ||
                string.IsNullOrEmpty(qualifiedName.GetName(NameFormat.CaseInsensitive)))
                return null;

            string columnName = qualifiedName.GetName(NameFormat.CaseInsensitive);
            // Comparing resolver keys rather than raw text makes alias matching follow the
            // resolver's case rules on both sides.
            string referencedAlias = KeyOf(tablePath.GetName(NameFormat.CaseInsensitive), resolver);
            if (referencedAlias == null)
                return null;

            // The whole list is scanned instead of stopping at the first hit, so a duplicate alias
            // yields null rather than an arbitrary pick.
            SqlTableFactor matchingSource = null;
            foreach (var source in tableSources)
            {
                if (KeyOf(AliasOf(source), resolver) != referencedAlias)
                    continue;
                if (matchingSource != null)
                    return null; // ambiguous between multiple sources
                matchingSource = source;
            }

            // With no matching source, matchingSource is null and falls through to the discard
            // arm, giving null.
            string qualifiedColumn = matchingSource switch
            {
                SqlTableOrQueryFactor { TableOrQuery: SqlName fourPartName } =>
                    FourPartTableColumn(fourPartName, columnName),
                SqlTableValuedFunctionCall { } functionCall when TSqlOpenQueryUnwrapUtils.IsOpenQueryCall(functionCall) =>
                    PassThroughTableColumn(functionCall, columnName, resolver),
                _ => null,
            };
            // The key is the last three parts plus the column, e.g. srv.db.dbo.Orders with Qty
            // gives db.dbo.Orders.Qty, so the server part never reaches the symbol lookup.
            return qualifiedColumn == null ? null : resolver.GetSymbol<IColumnSymbol>(qualifiedColumn);
        }

        private static string AliasOf(SqlTableFactor source) =>
            source is SqlTableOrQueryFactor tableOrQuery
                ? tableOrQuery.GetTableAlias()?.GetName(NameFormat.CaseInsensitive)
                : source.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value?.GetName(NameFormat.CaseInsensitive);

        // Resolver key for symbol lookups, null for empty or unresolvable names.
        private static string KeyOf(string name, IAnsiSymbolResolver resolver) =>
            !string.IsNullOrEmpty(name) ? resolver.KeyFactory.CreateKey(name)?.Key : null;

        // table.Names is ordered outermost-first, so the parts keep their written order whatever
        // the written length.
        private static string QualifiedColumn(SqlName table, int partCount, string columnName)
        {
            // A name with a different part count or an empty part, such as srv..dbo.T, returns
            // null rather than a guessed path.
            var parts = table.Names.ToList();
            if (parts.Count != partCount || parts.Any(string.IsNullOrEmpty))
                return null;
            // Only the last three parts are kept: four parts drop the server, three parts pass
            // unchanged.
            return string.Join(".", parts.Skip(parts.Count - ThreePartNameCount).Append(columnName));
        }

        private static string FourPartTableColumn(SqlName table, string columnName) =>
            QualifiedColumn(table, FourPartNameCount, columnName);

        // The source column a select body maps an output column from: the expression under a
        // matching alias, or the output column itself under an unaliased matching column name.
        private static string SourceColumnOf(SqlSelectBody select, string outputColumn, IAnsiSymbolResolver resolver)
        {
            // Columns are scanned in select-list order and the first match wins; a star returns
            // the output name unchanged because it passes source names through.
            var targetKey = KeyOf(outputColumn, resolver);
            foreach (var selectColumn in select.Columns)
            {
                switch (selectColumn)
                {
                    case ISqlSelectAllColumns allColumns when allColumns.HasAsterisk:
                        return outputColumn;
                    case SqlExprAliasBase namedColumn:
                        // An alias whose expression is not a plain name returns null at once,
                        // ending the scan, since a computed value has no source column.
                        if (KeyOf(namedColumn.GetAliasName(), resolver) == targetKey)
                            return (namedColumn.GetExpression().GetExpr() as ISqlName)
                                ?.GetName(NameFormat.CaseInsensitive);
                        if (!string.IsNullOrEmpty(namedColumn.GetAliasName()))
                            continue;
                        break;
                }

                // This is reached only for unaliased columns, so a column matches on its own name
                // and an aliased column never matches on the name under its alias.
                if (selectColumn?.GetExpr() is ISqlName columnExpression &&
                    KeyOf(columnExpression.GetName(NameFormat.CaseInsensitive), resolver) == targetKey)
                {
                    return columnExpression.GetName(NameFormat.CaseInsensitive);
                }
            }

            return null;
        }

        /// <summary>
        /// Each step that fails returns null: no passthrough text, a variable in it, text that does
        /// not parse, more than one statement, SELECT INTO, or any source other than a single
        /// table.
        /// </summary>
        private static PassThroughQuery ParsePassThroughQuery(SqlTableValuedFunctionCall call)
        {
            if (!TSqlOpenQueryUnwrapUtils.TryGetPassThroughQuery(call, out var passThroughQuery) ||
                passThroughQuery.Contains(VariableSigil) ||
                !TSqlOpenQueryUnwrapUtils.TryParsePassThroughQuery(passThroughQuery, null, out var innerScript) ||
                !(innerScript is IScriptUnit script))
                return null;

            var select = SingleSelectOf(script);
            // SELECT INTO writes a table instead of returning rows, so its columns do not describe
            // what OPENQUERY reads.
            if (select == null || select.TryGetIntoClause(out _))
                return null;

            return select.SelectBody.FromClause?.SingleTableSource is SqlTableOrQueryFactor { TableOrQuery: { } table }
                ? new PassThroughQuery(table, select.SelectBody)
                : null;
        }

        // The only statement of a passthrough script when it is a SELECT, null otherwise.
        private static SqlSelect SingleSelectOf(IScriptUnit unit)
        {
            SqlSelect select = null;
            foreach (var statement in unit.GetStatements())
            {
                // A second statement, or one that is not a SELECT, returns null; an empty script
                // also gives null.
                if (select != null ||
                    !(statement is global::SnowFlake.Common.Script.Ast.IScriptStatWithTermination withTermination &&
                      withTermination.GetStat() is SqlSelect curr))
                {
                    return null;
                }

                select = curr;
            }

            return select;
        }

        private string PassThroughTableColumn(
            SqlTableValuedFunctionCall call,
            string columnName,
            IAnsiSymbolResolver resolver)
        {
            // A cached null, from a body that could not be parsed, is reused, so an unresolvable
            // OPENQUERY is parsed only once.
            var passThroughQuery = ReadPassThroughQuery(call);

            if (passThroughQuery == null)
                return null;

            // The outer column name is mapped through the inner select list before the inner table
            // is qualified.
            var sourceColumn = SourceColumnOf(passThroughQuery.Select, columnName, resolver);
            return string.IsNullOrEmpty(sourceColumn)
                ? null
                : QualifiedColumn(passThroughQuery.Table, ThreePartNameCount, sourceColumn);
        }

        // The parsed passthrough query memoized on the OPENQUERY node: every column resolved
        // against one OPENQUERY call shares the same query with its resolver.
        private PassThroughQuery ReadPassThroughQuery(SqlTableValuedFunctionCall call) =>
            passThroughQueries.GetValue(call, key => new Lazy<PassThroughQuery>(() => ParsePassThroughQuery(key))).Value;

        // The parsed passthrough query of an OPENQUERY call.
        private sealed class PassThroughQuery
        {
            public PassThroughQuery(SqlName table, SqlSelectBody select)
            {
                Table = table;
                Select = select;
            }

            public SqlName Table { get; } // the query's only table, exactly as written
            public SqlSelectBody Select { get; } // the query's only select body
        }
    }
}
