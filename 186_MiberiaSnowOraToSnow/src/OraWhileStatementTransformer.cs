/*
 * Builds a JavaScript while loop from an Oracle WHILE node using the already transformed children
 * in the postfix results. Expression results supply the loop condition, and statement results form
 * the body block in their original order. The node's comments are attached to the body block.
 */
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.OraToSnow
{
    [System.ComponentModel.Composition.Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraWhileStatementTransformer : OraBaseTransformAstDelegate<SqlWhile, OraToJsContext>
    {
        public override PriorityLevel SCPriority =>
            PriorityLevel.Medium;

        protected override ICompound DefaultValue =>
             JSDefaults.DefaultStatement;

        protected override bool Transform(SqlWhile node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            var comments = node.CopyNodeComments();

            JSExpr conditionExpression = null;

            var statementsList = new List<JSStat>();
            // When several expressions appear, the last one becomes the condition; with none,
            // Js.While gets a null condition. Parts that are neither expressions nor statements
            // are dropped.
            for (var i = 0; i < postfixResult.Count; i++)
            {
                var postFixPart = postfixResult[i];
                if (postFixPart is JSExpr conditionExpr)
                {
                    conditionExpression = conditionExpr;
                }
                else if (postFixPart is JSStat statement)
                {
                    statementsList.Add(statement);
                }
            }

            // The original comments go on the block, not on the while statement.
            var trueStatement = Js.Block(statementsList)
                .AddOriginalComments(comments);
            result = Js.While(conditionExpression, trueStatement);
            return true;
        }
    }
}
