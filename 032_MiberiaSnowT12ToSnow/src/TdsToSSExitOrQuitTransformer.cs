/*
 * Turns a script EXIT or QUIT into a RETURN statement, and only does so for units the context
 * marks as supported script-to-Snow. An EXIT with no argument returns 0, a literal argument is
 * converted and returned directly, and any other expression is transformed into the RETURN's value
 * slot. When the unit has labels and the target builds a statement sequence, each RETURN is
 * wrapped in a Snowflake statement node with a semicolon.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsToSSExitOrQuitTransformer : TdBaseTransformAstDelegate<TdsExitOrQuit, T12ScriptsToSnowTransformerContext>
    {
        public override PriorityLevel SCPriority { get => PriorityLevel.SC_MED; }

        protected override bool IsApplicable(TdsExitOrQuit delegator, T12ScriptsToSnowTransformerContext context) => context.IsSupportedScriptToSnow;

        protected override void Transform(TdsExitOrQuit node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
        {
            // Wrapping needs both conditions: labels in the unit and a target that is an
            // ISequenceBuilder of ISqlStatement. Otherwise a bare RETURN is added in every branch.
            bool shouldWrap = ctx.UnitHasLabels && target is ISequenceBuilder< ISqlStatement>;

            if (!node.Argument.HasValue)
            {
                // With no argument, EXIT becomes RETURN 0; the null second argument is passed as
                // given.
                SqlSignedNumericLiteral value = Sql.SignedNumericLiteral(0, null);

                if(shouldWrap)
                {
                    target.Add(Sf.Stat(Sql.ReturnStatement(value), semicolon: true));
                }
                else
                {
                    target.Add(Sql.ReturnStatement(value));
                }
                return;
            }

            // A TdsLiteral argument is converted right away. Any other argument takes the else
            // branch and is transformed through builders.
            if (node.Argument.Value.Arguments.Value is TdsLiteral tdsLiteral)
            {
                SqlLiteralExpr returnValue = Sql.LiteralExpr(tdsLiteral.TransformLiteral());
                if(shouldWrap)
                {
                    target.Add(Sf.Stat(Sql.ReturnStatement(returnValue), semicolon: true));
                }
                else
                {
                    target.Add(Sql.ReturnStatement(returnValue));
                }
            }
            else
            {
                SqlReturnStatement.Builder returnStatBuilder;
                if (shouldWrap)
                {
                    // The wrapper is added to the target first and then yields the inner RETURN
                    // builder, so both branches end holding a RETURN builder for the value step
                    // below.
                    var sfStatBuilder = target.AddSqlStatToBuilder(SfStat.Factory);
                    sfStatBuilder.Semicolon = true;
                    returnStatBuilder = sfStatBuilder.GetStatBuilder(SqlReturnStatement.Factory);
                }
                else
                {
                    returnStatBuilder = target.AddSqlStatToBuilder(SqlReturnStatement.Factory);
                }

                // The argument expression is transformed into the RETURN's value slot, with
                // SqlDefaults.DefaultExpression passed as that slot's default.
                node.Argument.Value.Arguments.Value1.SetTarget(returnStatBuilder.GetReturnValueSlot(), SqlDefaults.DefaultExpression, ctx);
            }
        }
    }
}
