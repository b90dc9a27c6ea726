/*
 * Replaces a DB2 routine body with a Snowflake $$-delimited routine body, but only while the
 * context says a function with the SQLFunction target is being transformed. The CREATE FUNCTION
 * replacer sets that state before the body is visited. A RETURN statement is unwrapped so that
 * only its returned value goes into the body, and any other statement goes in unchanged.
 */
namespace Miberia.Snow.Db2ToSnow
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.DB2.Sql.Ast;
    using Miberia.Snow.Common;
    using Miberia.SnowFlake.Sql.Ast;

    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2InlineRoutineBodyReplacer : SingleReplaceAstDelegate<Db2ProcedureBody, SfRoutineBody, Db2ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override bool IsApplicable(Db2ProcedureBody node, Db2ToSnowContext context)
        {
            return
                context != null &&
                context.IsInsideFunction &&
                context.FunctionTargetTransformation == FunctionTargetTransformation.SQLFunction;
        }

        protected override SfRoutineBody NewNode(Db2ProcedureBody node, Db2ToSnowContext ctx)
        {
            var sqlStatement = node.Stat;

            // For a body of RETURN x + 1, the body holds x + 1 alone, and ReturnValue.Value is
            // cast to ISqlStatement to be placed there.
            if (sqlStatement is SqlReturnStatement sqlReturn)
            {
                var returnInstruction = (ISqlStatement)sqlReturn.ReturnValue.Value;
                var returnInstructions = new List<ISqlStatement>(new[] { returnInstruction });
                var doubleDollarSignBody = Sf.DoubleDollarSignBody(returnInstructions );
                return Sf.RoutineBody(doubleDollarSignBody);
            }

            var singleExpression = new List<ISqlStatement>(new[] { sqlStatement });
            var bodyText = Sf.DoubleDollarSignBody(singleExpression);
            return Sf.RoutineBody(bodyText);
        }
    }
}
