/*
 * Replaces an equality between the parameters object id and an OBJECT_ID call with name filters on
 * helper columns. The routine name and table alias come from SystemParametersObjectIdPredicate, in
 * both the applicability check and the rewrite. The name is then broken into database, schema and
 * object parts. Each non-empty part becomes an equality on its helper column with the value
 * uppercased, and these are ANDed together.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Rewrites a predicate that compares <c>sys.parameters.object_id</c> with
/// <c>OBJECT_ID('name')</c> into equalities against the parts of the schema-qualified
/// routine name.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemParametersObjectIdReplacer : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
{
    internal readonly ISystemCatalogMapper SystemCatalogMapper;

    [ImportingConstructor]
    public TSqlSystemParametersObjectIdReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        SystemCatalogMapper = systemCatalogMapper;
    }

    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext ctx)
        => SystemParametersObjectIdPredicate.TryGetRoutineName(node, ctx, SystemCatalogMapper, out _, out _);

    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        // A failed re-read keeps the original equality.
        if (!SystemParametersObjectIdPredicate.TryGetRoutineName(node, ctx, SystemCatalogMapper, out var schemaQualifiedName, out var alias))
            return node;

        TSqlSystemTablesUtilities.GenerateNewColumnDefinition(schemaQualifiedName, out var databaseName, out var schemaName, out var objectSpecificName);

        // The order here fixes the order of the ANDed terms: catalog, then schema, then name.
        var parts = new (string HelperColumn, string Value)[]
        {
            ("OBJECT_CATALOG", databaseName),
            ("OBJECT_SCHEMA", schemaName),
            ("OBJECT_NAME", objectSpecificName),
        };

        SqlExpr filter = null;
        foreach (var part in parts)
        {
            // Empty parts add no term. For example, an empty database part, schema 'dbo' and
            // object 'MyProc' give OBJECT_SCHEMA = 'DBO' AND OBJECT_NAME = 'MYPROC'.
            if (string.IsNullOrEmpty(part.Value))
                continue;

            var equality = NameEquality(part.HelperColumn, part.Value, alias);
            // Terms nest to the left, as ((a AND b) AND c).
            filter = filter is null ? equality : Sql.And(filter, equality);
        }

        // If every part is empty, no filter is built and the original node is returned.
        return filter ?? node;
    }

    private static SqlExpr NameEquality(string helperColumn, string namePart, string alias)
    {
        // Values are uppercased invariantly before being compared with the helper column.
        var literal = Sql.LiteralExpr(Sql.Literal((LiteralValue)namePart.ToUpperInvariant()));
        return Sql.Eql(SystemParametersColumnScope.HelperColumn(helperColumn, alias), literal);
    }
}
