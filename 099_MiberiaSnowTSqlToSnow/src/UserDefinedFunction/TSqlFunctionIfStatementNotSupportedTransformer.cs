/*
 * Handles an IF statement inside a function at priority -10 by commenting out the whole statement
 * as a CTE. The statement is reported with NotConvertedIfStatement under the IF STATEMENT label,
 * and its children are skipped so no branch is converted.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionIfStatementNotSupportedTransformer : TSqlBaseTransformer<SqlBaseIf, TSqlFunctionToSqlContext>
{
    public override PriorityLevel SCPriority => (PriorityLevel)(-10);

    protected override void Transform(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        node.CommentOutFunctionNodeAsCte(target, IssueName.NotConvertedIfStatement , ctx, false,
                            "IF STATEMENT");
        ctx.Visitor.SkipChildren();
    }
}
