/*
 * Replaces a Parse call under a hierarchyid scope resolution with its first argument, so
 * hierarchyid::Parse('/1/') becomes '/1/'.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlFunctionExpr, Miberia.AnsiSql.AST.SqlExpr, Miberia.Snow.TSqlToSnow.TSqlToSnowContext>;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces <c>hierarchyid::Parse(value)</c> (also <c>SYS.HIERARCHYID::Parse(value)</c>)
/// with its argument, so the path value is used directly.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlParseHierarchyIdReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    private const string Parse = "PARSE";

    protected override object[] GetSelectionKeys() => [Parse, $"[{Parse}]"];

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // The nearest enclosing scope resolution must be a binary operation whose left side is a
        // name; a call to PARSE with no such ancestor is not touched.
        if (
            context.GetParents().FirstOfType<TSqlScopeResolution>(context) is not TSqlBinaryOperation
            {
                Left: ISqlName scopeName
            }
        )
        {
            return false;
        }

        // Both hierarchyid and SYS.HIERARCHYID match, ignoring case and brackets.
        return TSqlHierarchyMethods.IsHierarchyIdScopeName(scopeName);
    }

    protected override SqlExpr NewNode(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx
    ) => node.ArgumentList.Arguments.First.GetExpr();
}
