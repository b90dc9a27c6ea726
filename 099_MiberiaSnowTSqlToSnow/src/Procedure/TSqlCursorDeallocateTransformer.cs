/*
 * Turns a T-SQL DEALLOCATE into JavaScript through the injected TSqlCursorHelperGenerator, then
 * marks the cursor name as transformed using the default MarkTransformation arguments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlCursorDeallocateTransformer : TSqlBaseTransformer<TSqlDeallocate, TSqlToJSContext>
{
    private readonly TSqlCursorHelperGenerator tSqlCursorHelperGenerator;

    [ImportingConstructor]
    public TSqlCursorDeallocateTransformer(TSqlCursorHelperGenerator tSqlCursorHelperGenerator)
    {
        this.tSqlCursorHelperGenerator = tSqlCursorHelperGenerator;
    }

    protected override void Transform(TSqlDeallocate node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        tSqlCursorHelperGenerator.TransformSqlCursorDeallocate(node, target, ctx);
        // Unlike the CLOSE transformer, this marks the name whatever its form.
        node.CursorName.MarkTransformation(ctx);
    }
}
