/*
 * Wraps literals that hold an XML value as PARSE_XML(literal) for both the Sy and TSql pipelines.
 * The literal is left untouched in one case: Snow Script migration is on and the nearest enclosing
 * local variable declare has every reference reparse the XML anyway.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlLiteralExprXmlReplacer() : TSqlSingleReplaceAstDelegate<SqlLiteralExpr, SqlExpr, TSqlToSnowContext>
{
    protected override bool IsApplicable(SqlLiteralExpr node, TSqlToSnowContext context)
    {
        if (!node.IsXmlValue(context.ItemInstance))
        {
            return false;
        }

        // An XML declare whose references all reparse the XML is left unwrapped.
        if (context.ShouldMigrateToSnowScript
            && context.GetParents().FirstOfType<TSqlLocalVariableDeclare>(context) is { } migrationXmlDeclare
            && migrationXmlDeclare.AllReferencesReparseXml(context.ItemInstance))
        {
            return false;
        }

        return true;
    }

    protected override SqlExpr NewNode(SqlLiteralExpr node, TSqlToSnowContext ctx)
    {
        // The original literal node becomes the sole argument, so '<a/>' is emitted as
        // PARSE_XML('<a/>').
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("PARSE_XML"),
            Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(node) }));
    }
}
