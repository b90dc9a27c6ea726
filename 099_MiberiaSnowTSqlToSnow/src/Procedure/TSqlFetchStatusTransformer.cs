/*
 * Handles, at medium priority, evaluation operations whose left side is an @-name containing
 * FETCH_STATUS. It passes that name to the cursor helper generator, which writes into the target.
 * The right side of the operation is not read here.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlFetchStatusTransformer : TSqlBaseTransformer<SqlEvaluationOperation, TSqlToJSContext>
{
    private readonly TSqlCursorHelperGenerator tSqlCursorHelperGenerator;

    [ImportingConstructor]
    public TSqlFetchStatusTransformer(TSqlCursorHelperGenerator tSqlCursorHelperGenerator)
    {
        this.tSqlCursorHelperGenerator = tSqlCursorHelperGenerator;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(SqlEvaluationOperation delegator, TSqlToJSContext context)
    {
        // Contains is case-sensitive and matches anywhere in the name, so a name holding
        // FETCH_STATUS qualifies but one holding fetch_status does not.
        return delegator.Left is TSqlAtNameExpr tSqlAtNameExpr
            && tSqlAtNameExpr.GetName().Contains("FETCH_STATUS");
    }

    protected override void Transform(SqlEvaluationOperation node, Zenletia.Common.AST.IBuilderSlot target, TSqlToJSContext ctx)
    {
        tSqlCursorHelperGenerator.TransformSqlCursorFetchStatus(node.Left as TSqlAtNameExpr, target, ctx);
    }
}
