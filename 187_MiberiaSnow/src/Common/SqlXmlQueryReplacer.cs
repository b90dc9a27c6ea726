/*
 * Reports a bare XMLQUERY node with the same issue and argument that the aliased-expression
 * replacer uses. The comment-out base replacer receives both.
 */
using System.ComponentModel.Composition;

using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

/// <summary>
/// SqlXmlQueryReplacer.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class SqlXmlQueryReplacer : BaseCommentOutEwiReplacer<SqlXmlQuery, ToSnowContext>
{
    protected override string[] EwiArguments(SqlXmlQuery node, ToSnowContext ctx)
    {
        // This text matches the aliased case, so both forms report the same unsupported function.
        return new string[] { "XMLQUERY FUNCTION" };
    }

    protected override Issues.IssueName IssueToApply(SqlXmlQuery node, ToSnowContext ctx)
    {
        return IssueName.FunctionNotSupported;
    }
}
