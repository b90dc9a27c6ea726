/*
 * Qualifies the name in calls to user-defined functions, turning F into schema.F or db.schema.F.
 * The schema comes from the current implicit schema, then the custom schema, then the view schema.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Replaces user defined function names with the correct schema and database names.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraFunctionNameExprReplacer : OraSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExprName, OraToSnowContext>
{
    protected override bool IsApplicable(SqlSingleNameExpr node, OraToSnowContext context)
    {
        // Only a name that is the direct child of a function call qualifies. Other single names
        // are left for other replacers.
        if (context.Parent is not SqlFunctionExpr funcExpr)
        {
            return false;
        }

        return OraTypeSolver.Instance.IsUserDefinedFunction(
            funcExpr,
            key => context.SymbolResolver.GetSymbol(key),
            out _);
    }

    protected override SqlExprName NewNode(SqlSingleNameExpr node, OraToSnowContext ctx)
    {
        // A null database name is normalised to empty, so later checks treat null and empty alike.
        string? customDb = string.IsNullOrEmpty(ctx.CustomDatabaseName) ? string.Empty : ctx.CustomDatabaseName;
        string? schema = GetSchema(ctx);

        var functName = node.GetName();
        // Without a schema the node is returned unchanged, even when a custom database is set.
        if (string.IsNullOrEmpty(schema))
        {
            return node;
        }

        if (!string.IsNullOrEmpty(customDb))
        {
            // For example, database "DB1", schema "S" and function F produce DB1.S.F.
            var dbSchema = Sql.MemberAccessExpr(
                Sql.SingleNameExpr(customDb),
                Sql.SimpleName(schema));
            return Sql.MemberAccessExpr(dbSchema, Sql.SimpleName(functName));
        }

        return Sql.MemberAccessExpr(
            Sql.SingleNameExpr(schema),
            Sql.SimpleName(functName));
    }

    private string GetSchema(OraToSnowContext ctx)
    {
        // For example, an implicit schema "A" wins over a custom schema "B", and "B" wins over the
        // view schema.
        if (!string.IsNullOrEmpty(ctx.CurrentImplicitSchema))
        {
            return ctx.CurrentImplicitSchema;
        }
        return string.IsNullOrEmpty(ctx.CustomSchemaName) ? ctx.ViewSchema : ctx.CustomSchemaName;
    }
}
