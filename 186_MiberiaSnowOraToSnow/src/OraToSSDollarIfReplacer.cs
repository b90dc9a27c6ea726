using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Handles the replacement of Oracle conditional compilation directives (<see cref="OraDollarIfStatement"/>)
/// by commenting them out with an EWI.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSDollarIfReplacer : BaseCommentOutEwiReplacer<OraDollarIfStatement, OraToSnowContext>
{
    /// <summary>
    /// Conditional compilation has no Snowflake form, so the whole directive is commented out with
    /// this issue.
    /// </summary>
    protected override IssueName IssueToApply(OraDollarIfStatement node, OraToSnowContext ctx)
        => IssueName.OraConditionalCompilation;
    /// <summary>
    /// The node type name is the only EWI argument.
    /// </summary>
    protected override string[] EwiArguments(OraDollarIfStatement node, OraToSnowContext ctx) =>
        [NamingUtils.GetNodeTypeName(node)];
}
