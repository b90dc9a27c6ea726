/*
 * Replaces a parent object id comparison in a query decorated as reading default constraints with
 * name equalities on TABLE_CATALOG, TABLE_SCHEMA and TABLE_NAME. The name comes from an OBJECT_ID
 * literal and is broken into database, schema and object parts. When no literal is found, the node
 * is kept as is. When the parts cannot be produced or the object part is empty, the node is kept
 * and flagged with the special-characters issue.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesDefaultConstraintParentIdReplacer : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
{
    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext context)
    {
        // Both the default-constraints decoration and a comparison on parent_object_id are
        // required.
        return TSqlDecorations.IsSysTableDefaultConstraints(node, context.ItemInstance)
            && TSqlSystemTablesUtilities.IsComparisonOnColumn(node, "parent_object_id");
    }

    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        // Without an OBJECT_ID literal name, the comparison is returned unchanged and no issue is
        // added.
        if (!TSqlSystemTablesUtilities.TryGetObjectIdLiteralName(node, out var objectIdName))
        {
            return node;
        }

        var generatedNewColumnDefinition = TSqlSystemTablesUtilities.GenerateNewColumnDefinition(objectIdName, out var databaseName, out var schemaName, out var objectSpecificName);

        // A failed split or an empty object part both fall back to the original equality.
        if (!generatedNewColumnDefinition || string.IsNullOrEmpty(objectSpecificName))
        {
            SqlEql defaultNode = node;
            // The issue decoration is attached to the returned node, with the original node and
            // ctx passed as well.
            EwiProcessor.AddEwiDecoration(defaultNode, node, ctx, IssueName.SC_SYSTEM_TABLES_SPECIAL_CHARACTERS, default(CommentPos), "NAMES WITH SPECIAL CHARACTERS IN SYSTEM TABLES");

            return defaultNode;
        }

        return BuildNameFilter(databaseName, schemaName, objectSpecificName);
    }

    private static SqlExpr BuildNameFilter(string databaseName, string schemaName, string objectSpecificName)
    {
        SqlExpr nameFilterExpr = null;

        if (!string.IsNullOrEmpty(databaseName))
        {
            nameFilterExpr = TSqlSystemTablesUtilities.GenerateNameEquality((SqlIdent)"TABLE_CATALOG", databaseName);
        }

        // The schema 'dbo' adds no term in any letter case. For example, database 'Sales', schema
        // 'dbo' and object 'Orders' give TABLE_CATALOG and TABLE_NAME terms only, while schema
        // 'hr' would add a TABLE_SCHEMA term between them.
        if (!string.IsNullOrEmpty(schemaName) && !schemaName.Equals("dbo", System.StringComparison.OrdinalIgnoreCase))
        {
            var condition = TSqlSystemTablesUtilities.GenerateNameEquality((SqlIdent)"TABLE_SCHEMA", schemaName);

            if (nameFilterExpr is null)
                nameFilterExpr = condition;
            else
                nameFilterExpr = Sql.And(nameFilterExpr, condition);
        }

        // The table name term is always present and is ANDed last.
        var tableNameCondition = TSqlSystemTablesUtilities.GenerateNameEquality((SqlIdent)"TABLE_NAME", objectSpecificName);

        return nameFilterExpr is null ? tableNameCondition : Sql.And(nameFilterExpr, tableNameCondition);
    }
}
