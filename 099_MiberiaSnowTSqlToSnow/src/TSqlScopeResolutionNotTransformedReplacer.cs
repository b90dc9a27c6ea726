/*
 * Marks a scope resolution expression with the UnsupportedTSqlScopeResolution issue and comments
 * it out, with the comment expanding before the node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using MiberiaAST = Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Comments out a scope resolution expression that could not be transformed to Snowflake.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlScopeResolutionNotTransformedReplacer
    : BaseCommentOutEwiReplacer<TSqlScopeResolution, TSqlToSnowContext>
{
    /// <summary>
    /// This is Low, below the High of the GetRoot replacer and the Default of the other hierarchyid
    /// replacers.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Low;
    public override MiberiaAST.CommentPos CommentPosition => MiberiaAST.CommentPos.ExpandBefore;

    protected override IssueName IssueToApply(TSqlScopeResolution node, TSqlToSnowContext ctx) =>
        IssueName.UnsupportedTSqlScopeResolution;

    /// <summary>
    /// The method comes first and the type second: for hierarchyid::GetDescendant(a, b) this gives
    /// the function's name and then hierarchyid.
    /// </summary>
    protected override string[] EwiArguments(TSqlScopeResolution node, TSqlToSnowContext ctx) =>
        [GetMethodName(node.Right), GetTypeName(node.Left)];

    /// <summary>
    /// A right side that is neither a function call nor a name yields Unknown, as does a left side
    /// that is not a name in GetTypeName.
    /// </summary>
    private static string GetMethodName(MiberiaAST.ICompound right) =>
        right switch
        {
            SqlFunctionExpr function => function.GetFunctionName(),
            ISqlName name => name.GetName(),
            _ => "Unknown",
        };

    private static string GetTypeName(MiberiaAST.ICompound left) =>
        left switch
        {
            ISqlName name => name.GetName(),
            _ => "Unknown",
        };
}
