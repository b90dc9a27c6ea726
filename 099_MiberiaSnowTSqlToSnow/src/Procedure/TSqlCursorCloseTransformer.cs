/*
 * Turns a T-SQL CLOSE cursor statement into JavaScript through the TSqlCursorHelperGenerator that
 * MEF injects via the importing constructor. When the statement's value is a cursor name, that
 * name is marked as migrated for assessment.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlCursorCloseTransformer : TSqlBaseTransformer<SqlCloseStatement, TSqlToJSContext>
{
    private readonly TSqlCursorHelperGenerator tSqlCursorHelperGenerator ;

    [ImportingConstructor]
    public TSqlCursorCloseTransformer(TSqlCursorHelperGenerator tSqlCursorHelperGenerator)
    {
        this.tSqlCursorHelperGenerator = tSqlCursorHelperGenerator;
    }

    protected override void Transform(SqlCloseStatement node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        tSqlCursorHelperGenerator.TransformSqlCursorClose(node, target, ctx);

        // Other forms of the CLOSE target are converted but not marked here.
        if (node.Value is SqlCloseStatementName)
        {
            node.Value.MarkTransformation(ctx, AssessmentStatus.Migrated, false, true);
        }
    }
}
