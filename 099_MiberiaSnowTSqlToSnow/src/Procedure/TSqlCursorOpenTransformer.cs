/*
 * Turns a T-SQL OPEN cursor statement into JavaScript by passing it to the shared cursor helper
 * generator, writing into the target slot. Afterwards it marks the opened cursor's name as
 * migrated.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlCursorOpenTransformer : TSqlBaseTransformer<SqlOpenStatement, TSqlToJSContext>
{
    private readonly TSqlCursorHelperGenerator tSqlCursorHelperGenerator;

    [ImportingConstructor]
    public TSqlCursorOpenTransformer(TSqlCursorHelperGenerator tSqlCursorHelperGenerator)
    {
        this.tSqlCursorHelperGenerator = tSqlCursorHelperGenerator;
    }

    protected override void Transform(SqlOpenStatement node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        tSqlCursorHelperGenerator.TransformSqlCursorOpen(node, target, ctx);

        // Passes false as the last flag, whereas the declare and fetch transformers pass true.
        node.CursorName.MarkTransformation(ctx, AssessmentStatus.Migrated, false, false);
    }
}
