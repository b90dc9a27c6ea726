/*
 * Comments out a labeled multi-statement group inside a function as a CTE at priority -10, under
 * the LABEL STATEMENT label. Its children are skipped, so none of the inner statements are
 * converted.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlLabelStatFunctionTransformer : TSqlBaseTransformer<TSqlLabeledMultiStat, TSqlFunctionToSqlContext>
{
    public override PriorityLevel SCPriority => (PriorityLevel)(-10);
    /// <summary>
    /// The label text that is passed to CommentOutFunctionNodeAsCte for the commented-out output.
    /// </summary>
    private readonly string name = "LABEL STATEMENT";

    protected override void Transform(TSqlLabeledMultiStat node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        node.CommentOutFunctionNodeAsCte(target, IssueName.NotConvertedIfStatement , ctx, false, name);
        ctx.Visitor.SkipChildren();
    }
}
