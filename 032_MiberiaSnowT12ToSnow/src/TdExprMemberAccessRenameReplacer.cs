/*
 * Renames the rightmost part of a qualified name expression when its identifier must change.
 * Expressions with a STRTOK column transformation recorded for them are skipped.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdExprMemberAccessRenameReplacer : TdSingleReplaceAstDelegate<SqlQualifiedNameExpr, SqlExprName, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(SqlQualifiedNameExpr node, T12ToSnowReplacerContext context)
        {
            return (TdDecorations.GetDecorationStrtokColumnInSelect(node, context.ItemInstance) == ColumnTransformations.None 
                && TdToSnowTransformationUtilities.CheckIdentMustChange(node.GetName(),context));
        }

        protected override SqlExprName NewNode(SqlQualifiedNameExpr node, T12ToSnowReplacerContext ctx)
        {
            SqlExprName result;
            var name = node.GetName();
            // Only a name with a column target is rewritten. Its ColumnSymbol is looked up by the
            // full name, and its ColumnTargetName replaces the last part while node.Left is kept,
            // so a.b becomes a.target. Otherwise the node comes back unchanged even though
            // IsApplicable matched.
            if (TdToSnowTransformationUtilities.CheckIfHasColumnTarget(name, ctx))
            {
                var columnTargetSymbolEntry = ctx.SymbolResolver.GetSymbol(
                SqlSymbolKeyFactory.Instance.CreateKey(name)) as ColumnSymbol;
     
                result = Sql.QualifiedNameExpr(node.Left, Sql.SingleNameExpr(columnTargetSymbolEntry!.ColumnTargetName));
            }
            else
            {
                result = node;
            }
            return result;
        }
    }
}
