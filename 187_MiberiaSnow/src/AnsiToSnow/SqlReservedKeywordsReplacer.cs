/*
 * Quotes identifiers that are Snowflake reserved keywords by replacing them with a lower-cased,
 * double-quoted copy. It runs at Low priority and skips identifiers that are already quoted,
 * reserved function names, and the name part of a function call.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Searches and replaces the node with it's lower case version
/// </summary>
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
public class SqlReservedKeywordsReplacer : Common.SingleReplaceAstDelegate<SqlIdent, SqlIdent, ToSnowContext>
{
    public override Common.PriorityLevel SCPriority => Common.PriorityLevel.Low;

    protected override bool IsApplicable(SqlIdent node, ToSnowContext context)
    {
        // An identifier under a SqlSingleNameExpr whose second parent entry is a SqlFunctionExpr
        // names the called function. It is skipped when more than two parents exist.
        if (context.Parent is SqlSingleNameExpr && context.GetParents().Count > 2)
        {
            if (context.GetParents()[1] is SqlFunctionExpr)
            {
                return false;
            }
        }
        var keywordisReserved = SnowflakeReservedKeywords.Instance.IsReservedKeywordWithoutReservedColumnNames(node.Text);
        return !Common.CommonUtils.StartsAndEndsWithDoubleQuotes(node.Text)
            && !SnowflakeReservedKeywords.Instance.IsReservedFunctionName(node, context)
            && keywordisReserved;
    }

    protected override SqlIdent NewNode(SqlIdent node, ToSnowContext ctx)
    {
        // For example, a reserved identifier written Select becomes "select".
        return Sql.Ident("\"" + node.Text.ToLower() + "\"");
    }
}
