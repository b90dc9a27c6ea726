/*
 * Replaces an Oracle OPEN statement with an assignment that calls a helper procedure. It applies
 * only inside a FORALL pattern that uses the default transformation, and only when the cursor's
 * columns are decorated for object construction. The OPEN node's children are skipped. A new
 * statement is then built from the node itself: the cursor name always goes in as the first
 * argument, and any cursor arguments follow, packed into an ARRAY_CONSTRUCT call.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using System.Linq;
using Miberia.Snow.Common;
using System.Collections.Immutable;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSForAllOpenCursorReplacer :
        OraToSSSingleReplaceAstDelegate<OraPlOpenStatement, SqlStat, OraToSnowContext>
    {
        /// <summary>
        /// Name of the helper procedure that the UDF manager is asked to invoke.
        /// </summary>
        private const string HelperName = "OPEN_BULK_CURSOR_UDP";
        private readonly UdfManager UdfManager;

        public override PriorityLevel SCPriority => PriorityLevel.OverrideAll;

        [ImportingConstructor]
        public OraToSSForAllOpenCursorReplacer([Import(AllowDefault = true)] UdfManager udfManager)
        {
            UdfManager = udfManager;
        }

        protected override bool CustomIsApplicable(OraPlOpenStatement node, OraToSnowContext context)
        {
            // Decoration recorded for this OPEN node that tells how the cursor's columns are
            // consumed.
            var cursorKinds = OraDecorations.GetDecorationCursorColumnsToObjectConstruct(node, context.ItemInstance);

            // A null ForAllPattern makes the lifted comparison false, so the delegate applies only
            // inside a FORALL pattern with the Default transformation.
            return context.ForAllPattern?.ForAllTransformation == ForAllTransformation.Default &&
                cursorKinds == CursorUsages.ObjectConstruct;
        }

        protected override void EnterNode(OraPlOpenStatement node, OraToSnowContext ctx)
        {
            // Children are not visited, because NewNode reads the cursor name and arguments
            // straight from the untouched node.
            ctx.Visitor.SkipChildren();
            base.EnterNode(node, ctx);
        }

        protected override SqlStat NewNode(OraPlOpenStatement node, OraToSnowContext ctx)
        {
            var arguments = new SequenceBuilder<SqlArgumentBase, SqlComma>();

            var argumentsDictionary = OraCursorArgumentsUtils.GetArguments(node, ctx.SymbolResolver);

            var pickedCursor = node.CursorName.GetName();

            var formattedBoundCursor = Sql.SingleNameExpr(pickedCursor);

            var variableToSet = Ora.PlExpressionTarget(formattedBoundCursor);
            // The cursor name is always the first helper argument. For example, OPEN c1(x, y)
            // yields (host parameter c1, ARRAY_CONSTRUCT(x, y)), while OPEN c1 yields only the
            // host parameter.
            arguments.Add(Sql.Argument(Sql.HostParameterName(formattedBoundCursor)));

            if (argumentsDictionary.Any())
            {
                var argumentsList = argumentsDictionary.Values
                    .Select(arg => (SqlArgumentBase)Sql.Argument(arg))
                    .ToSeq<SqlArgumentBase, SqlComma>();

                var argumentsArrayFunction =
                    Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_CONSTRUCT"),
                    Sql.ArgumentList(argumentsList));

                arguments.Add(Sql.Argument(argumentsArrayFunction));
            }

            // Build the helper invocation as a SqlCall (callable function call),
            // then wrap in SqlSubQuery for the assignment statement.
            var helperCall = ctx.UdfManager?.GetUdpInvocation(
                HelperName,
                Sql.ArgumentList(arguments.Build()),
                context: ctx);

            // The helper call is wrapped as a subquery so that it can serve as the right-hand side
            // of the assignment below.
            var helperFunctionValue = Sql.SubQuery(helperCall, true, true);

            // The helper's result is assigned back to the cursor variable named in the OPEN.
            var assignStatement = Ora.PlAssignmentStatement(variableToSet, helperFunctionValue);

            // Marks the original node as transformed for this context.
            ctx.OriginalNode.MarkTransformation(ctx);
            return assignStatement;
        }


    }
}
