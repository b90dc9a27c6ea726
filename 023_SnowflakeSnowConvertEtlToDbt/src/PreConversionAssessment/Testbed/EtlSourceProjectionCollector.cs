/*
 * Captures the aliased output columns of an embedded source query and stores them on the
 * component's mining record. The collector runs as an assessment delegate on query-kind schema
 * sources and passes the resolved query text to EtlSourceProjections. That class parses the text,
 * takes the first SELECT body reached in pre-order traversal, and classifies each aliased item as
 * either a rename or a computed expression. Entries are keyed by component name plus projection
 * name, so a later visit for the same pair overwrites the earlier definition.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Visitor;
using Miberia.Snow.Common;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Captures the output columns of embedded source queries — the reshaping the downstream
/// record carries on — into the component's mining object.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public sealed class EtlSourceProjectionCollector : EtlPreConversionAssessmentDelegate<IEtlMiningSchemaSource, EtlPreConversionAssessmentContext>
{
    /// <summary>
    /// Null when no store is exported, since the import allows a default; Visit then does nothing.
    /// </summary>
    private readonly ITestbedMiningStore? _store;

    [ImportingConstructor]
    public EtlSourceProjectionCollector([Import(AllowDefault = true)] ITestbedMiningStore? store)
    {
        _store = store;
    }

    protected override void Visit(IEtlMiningSchemaSource node, EtlPreConversionAssessmentContext ctx)
    {
        // Only query sources carry an embedded command whose select list can reshape columns, so
        // table sources are skipped.
        if (_store is null || ctx is not IEtlMiningContext mining ||
            node.GetMiningSourceKind() != EtlMiningSourceKind.Query)
            return;

        var projections = EtlSourceProjections.FromSqlCommand(mining.ResolveEmbeddedQuery(node), mining.EmbeddedSql);
        // Returning here, before the name and key checks, leaves the store untouched when the
        // query does not parse or has no aliased columns.
        if (projections.Count == 0)
            return;

        var component = node.GetMiningComponentName();
        var key = mining.MiningObjectKey;
        if (string.IsNullOrEmpty(component) || key is null)
            return;

        var record = _store.GetOrAdd(key);
        foreach (var projection in projections)
            record.SourceColumnDefinitions[MiningObjectRecord.SourceColumnKey(component, projection.Name)] = projection;
    }
}

/// <summary>
/// Classifies the output columns of an embedded SQL source command, splitting
/// expression-derived columns from renamed ones.
/// </summary>
public static class EtlSourceProjections
{
    /// <summary>
    /// Output columns of an embedded source command, when it parses as deterministic SQL —
    /// an embedded command need not, and an empty result then says so.
    /// </summary>
    public static IReadOnlyList<ColumnDefinition> FromSqlCommand(string sqlCommand, IEtlEmbeddedSqlParser embeddedSql)
    {
        var parsed = embeddedSql.Parse(sqlCommand);
        if (parsed is null)
            return Array.Empty<ColumnDefinition>();

        return ProjectionsFromParsedSql(parsed);
    }

    private static IReadOnlyList<ColumnDefinition> ProjectionsFromParsedSql(AstSource parsed)
    {
        IReadOnlyList<ColumnDefinition>? projections = null;
        _ = new Searcher
        {
            Spec = Spec.New<SqlSelectBody>(
                body =>
                {
                    // The ??= keeps the first body reached in pre-order, so select bodies visited
                    // later, such as subqueries nested inside it, never replace its columns.
                    projections ??= ProjectColumns(body);
                }, null, null, null, null)
        }.Execute(parsed.Root, Traversal.PreOrder);

        return projections ?? Array.Empty<ColumnDefinition>();
    }

    private static IReadOnlyList<ColumnDefinition> ProjectColumns(SqlSelectBody body)
    {
        var result = new List<ColumnDefinition>();
        foreach (var column in body.Columns)
        {
            if (ClassifyProjection(column) is { } definition)
                result.Add(definition);
        }

        return result;
    }

    private static ColumnDefinition? ClassifyProjection(SqlExpr column)
    {
        // Items without an alias yield null and are dropped, so a plain `SELECT ID` contributes
        // nothing.
        if (column is not ISqlColumnAlias aliasedColumn)
            return null;

        var aliasName = aliasedColumn.GetAliasName();
        if (string.IsNullOrEmpty(aliasName))
            return null;

        var expression = aliasedColumn.GetExpression();
        switch (expression)
        {
            case SqlExprName namedColumn:
            {
                var columnName = namedColumn.GetName(NameFormat.Unquoted);
                // `ID AS id` matches when case is ignored and is skipped as a no-op, while `ID AS
                // CustomerId` becomes an alias definition whose single source column is ID.
                return string.Equals(aliasName, columnName, StringComparison.OrdinalIgnoreCase)
                    ? null
                    : new ColumnDefinition(aliasName, "alias", null, new[] { columnName });
            }
            default:
                // Any other expression, for example `a + b AS total`, records its printed text
                // together with every column name it references.
                return new ColumnDefinition(
                    aliasName,
                    "expression",
                    expression.PrettyPrint()?.Trim(),
                    CollectColumnRefs(expression));
        }
    }

    private static IReadOnlyList<string> CollectColumnRefs(SqlExpr expr)
    {
        var refs = new List<string>();
        foreach (var qn in expr.Descendants(false).OfType<ISqlQualifiedName>())
        {
            var name = (qn as ISqlName)?.GetName(NameFormat.Unquoted);
            // Duplicates are removed ignoring case, and the first spelling wins, so `a + A` yields
            // the single reference "a".
            if (!string.IsNullOrEmpty(name) && !refs.Contains(name, StringComparer.OrdinalIgnoreCase))
                refs.Add(name);
        }

        return refs;
    }
}
