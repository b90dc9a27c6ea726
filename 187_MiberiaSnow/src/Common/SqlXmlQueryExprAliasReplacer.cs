/*
 * Marks an aliased expression whose expression is an XMLQUERY call. It returns
 * FunctionNotSupported as the issue and "XMLQUERY FUNCTION" as its argument to the comment-out
 * base replacer.
 */
using System.ComponentModel.Composition;

using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

/// <summary>
/// SqlXmlQueryExprAliasReplacer.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class SqlXmlQueryExprAliasReplacer : BaseCommentOutEwiReplacer<SqlExprAlias, ToSnowContext>
{
    protected override bool IsApplicable(SqlExprAlias node, ToSnowContext context)
    {
        var exprAlias = node as SqlExprAliasBase;
        // Only the alias's direct expression is tested. An XMLQUERY nested deeper inside another
        // expression does not match.
        return exprAlias!.Expr is SqlXmlQuery;
    }

    protected override string[] EwiArguments(SqlExprAlias node, ToSnowContext ctx)
    {
        return new string[] { "XMLQUERY FUNCTION" };
    }

    protected override Issues.IssueName IssueToApply(SqlExprAlias node, ToSnowContext ctx)
    {
        return IssueName.FunctionNotSupported;
    }
}
