/*
 * Turns a T-SQL FETCH statement into JavaScript by passing all code generation to the shared
 * cursor helper generator, writing into the target slot. Afterwards it records the fetch target as
 * migrated, but only when that target is a named cursor.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlCursorFetchTransformer : TSqlBaseTransformer<SqlFetchStatement, TSqlToJSContext>
{
    private readonly TSqlCursorHelperGenerator tSqlCursorHelperGenerator;

    [ImportingConstructor]
    public TSqlCursorFetchTransformer(TSqlCursorHelperGenerator tSqlCursorHelperGenerator)
    {
        this.tSqlCursorHelperGenerator = tSqlCursorHelperGenerator;
    }

    protected override void Transform(SqlFetchStatement node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        tSqlCursorHelperGenerator.TransformSqlCursorFetch(node, target, ctx);

        // Any fetch target other than SqlFetchName is left unmarked by this transformer.
        if (node.FetchTarget is SqlFetchName fetchName)
        {
            fetchName.MarkTransformation(ctx, AssessmentStatus.Migrated, false, true);
        }
    }
}
