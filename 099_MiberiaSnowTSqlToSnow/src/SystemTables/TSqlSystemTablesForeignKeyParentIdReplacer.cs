/*
 * Rewrites parent_object_id equalities against the foreign-key or key-constraint system tables
 * into name comparisons on CONSTRAINT_CATALOG, CONSTRAINT_SCHEMA and TABLE_NAME. NewNode takes the
 * database, schema and object parts from the compared object-id literal and fills in a missing
 * schema for one-part key-constraint names. It then hands the parts to a builder that picks one of
 * four condition shapes. When the parts cannot be extracted, the comparison is kept, possibly with
 * a not-supported decoration.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesForeignKeyParentIdReplacer() :
    TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
{
    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext context)
    {
        var isParentIdColumn = TSqlSystemTablesUtilities.IsComparisonOnColumn(node, "parent_object_id");
        return (TSqlDecorations.IsSysTableForeignKeys(node, context.ItemInstance) || TSqlDecorations.IsSysTableKeyConstraints(node, context.ItemInstance)) && isParentIdColumn;
    }

    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        // If extraction fails, the original equality is returned, so the comparison stays as
        // written.
        if (!TSqlSystemTablesUtilities.TryGetObjectIdLiteralNameParts(
            node,
            out string? databaseName,
            out string? schemaName,
            out string? objectName))
        {
            var returnedNode = node;
            // The not-supported decoration is added only when the comparison has a function
            // argument, that argument is non-null and the object-name pattern check passes. It is
            // attached to the same node that is returned.
            if (TSqlSystemTablesUtilities.IsNodeFunctionExprArgument(node, out var literalArgument)
                && TSqlSystemTablesUtilities.IsCorrectPatternForObjectName(node)
                && literalArgument != null)
            {
                var message = "NAMES WITH SPECIAL CHARACTERS IN SYSTEM TABLES";

                EwiProcessor.AddEwiDecoration(returnedNode, node, ctx, Issues.IssueName.NotSupported,
                    Zenletia.Common.AST.CommentPos.Trail, message);

            }

            return returnedNode;
        }
        // Only key-constraint lookups resolve a schema for a one-part name. A one-part foreign-key
        // lookup keeps just the TABLE_NAME equality.
        if (string.IsNullOrEmpty(databaseName) && string.IsNullOrEmpty(schemaName) && TSqlDecorations.IsSysTableKeyConstraints(node, ctx.ItemInstance))
        {
            // objectName is taken as non-null here because extraction succeeded.
            schemaName = GetOnePartNameSchema(ctx, objectName!);
        }
        return DefineNewConditionFromParentIdObjectFunctionName(node, databaseName, schemaName, objectName);
    }

    private static string? GetOnePartNameSchema(TSqlToSnowContext ctx, string objectSpecificName)
    {
        string? schema;
        // The schema comes from the name processing for tables, applied to a simple name. The
        // second output is discarded.
        TSqlNameProvider.GetProcessedNameResultForTables(ctx, Sql.SimpleName(objectSpecificName), out schema, out _);
        return schema;
    }

    /// <summary>
    /// Chooses the condition shape from which parts are non-empty, tested in this order: database
    /// and schema, database only, schema only, neither. An empty object name returns the original
    /// equality. For example, the parts db, dbo and T give (CONSTRAINT_CATALOG equals db AND
    /// CONSTRAINT_SCHEMA equals dbo) AND TABLE_NAME equals T.
    /// </summary>
    private static SqlExpr DefineNewConditionFromParentIdObjectFunctionName(SqlEql node, string? databaseName, string? schemaName, string? objectSpecificName)
    {
        var existDatabase = !string.IsNullOrEmpty(databaseName);
        var existSchema = !string.IsNullOrEmpty(schemaName);
        SqlExpr conditionString;

        if (!string.IsNullOrEmpty(objectSpecificName))
        {
            if (existDatabase && existSchema)
            {
                conditionString = GenerateConditionWithDatabaseSchemaAndObject(databaseName!, schemaName!, objectSpecificName);
            }
            else if (existDatabase)
            {
                conditionString = GenerateConditionWithDatabaseAndObjectName(databaseName!, objectSpecificName);
            }
            else if (existSchema)
            {
                conditionString = GenerateConditionWithSchemaAndObjectName(schemaName!, objectSpecificName);
            }
            else
            {
                conditionString = GenerateConditionWithSingleName(objectSpecificName);
            }
        }
        else
        {
            conditionString = node;
        }
        return conditionString;
    }

    /// <summary>
    /// With no qualifier, only the table name is compared.
    /// </summary>
    private static SqlEql GenerateConditionWithSingleName(string objectSpecificName)
        => TSqlSystemTablesUtilities.GenerateNameEquality(
                "TABLE_NAME",
                objectSpecificName);

    private static SqlAnd GenerateConditionWithSchemaAndObjectName(
        string schemaName,
        string objectSpecificName)
    {
        var schemaEquality = TSqlSystemTablesUtilities.GenerateNameEquality(
                            "CONSTRAINT_SCHEMA",
                            schemaName);

        var objectSpecificNameEquality = TSqlSystemTablesUtilities.GenerateNameEquality(
                            "TABLE_NAME",
                            objectSpecificName);
        return Sql.And(schemaEquality, objectSpecificNameEquality);
    }

    private static SqlAnd GenerateConditionWithDatabaseAndObjectName(
        string databaseName,
        string objectSpecificName)
    {
        var databaseEquality = TSqlSystemTablesUtilities.GenerateNameEquality(
                            "CONSTRAINT_CATALOG",
                            databaseName);

        var objectSpecificNameEquality = TSqlSystemTablesUtilities.GenerateNameEquality(
                            "TABLE_NAME",
                            objectSpecificName);
        return Sql.And(databaseEquality, objectSpecificNameEquality);
    }
    private static SqlAnd GenerateConditionWithDatabaseSchemaAndObject(
        string databaseName,
        string schemaName,
        string objectSpecificName)
    {
        var databaseEquality = TSqlSystemTablesUtilities.GenerateNameEquality(
                            "CONSTRAINT_CATALOG",
                            databaseName);
        var schemaEquality = TSqlSystemTablesUtilities.GenerateNameEquality(
                            "CONSTRAINT_SCHEMA",
                            schemaName);
        var objectSpecificNameEquality = TSqlSystemTablesUtilities.GenerateNameEquality(
                            "TABLE_NAME",
                            objectSpecificName);

        // The catalog and schema equalities are ANDed first, and the table-name equality is added
        // as the outermost operand.
        var conditionWithoutObjectSpecificName = Sql.And(databaseEquality, schemaEquality);

        return Sql.And(conditionWithoutObjectSpecificName, objectSpecificNameEquality);
    }
}
