/*
 * Converts a SQL IF statement into a JavaScript if statement. The first expression child is the
 * condition, statement children form the then-block, and JSElse children are chained into nested
 * else-if branches. A missing condition falls back to the default expression.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using static Zenletia.JavaScript.AST.JSEmitExt;
using static Miberia.AnsiSql.AST.SqlEmit;
using static Miberia.Snow.Common.NameManipulationUtils;
using static Zenletia.Common.AST.OptionExt;


namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]

    public class OraIfStatementTransformer : OraBaseTransformAstDelegate<SqlIfStatement, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override bool Transform(SqlIfStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            JSExpr condition = null;
            var statements = new List<JSStat>();
            var elseClauses = new List<JSElse>();

            for (int i = 0; i < postfixResult.Count; i++)
            {
                var child = postfixResult[i];
                switch (child)
                {
                    // Only the first expression is the condition; any later expression children
                    // are dropped.
                    case JSExpr js:
                        if (condition is null)
                            condition = js;
                        break;
                    case JSStat js:
                        statements.Add(js);
                        break;
                    case JSElse js:
                        elseClauses.Add(js);
                        break;
                    default:
                        break;
                }
            }

            var body = Js.Block(statements);

            result = NestElseIfs(elseClauses, condition ?? JSDefaults.DefaultExpression, body);

            return true;
        }

        /// <summary>
        /// Builds the chain from the last clause backwards. The last clause is kept as given, and
        /// each earlier clause must hold a JSIf, which is rebuilt with the growing chain as its
        /// else. Example: clauses [elsif b, elsif c, else d] give current = else d, then else(if c
        /// … else d), then else(if b … else(if c … else d)), all attached under if a.
        /// </summary>
        private JSIf NestElseIfs(List<JSElse> elseClauses, JSExpr condition, JSStat body)
        {
            if (elseClauses.Count == 0)
            {
                return Js.If(condition, body, null);
            }

            JSElse current = elseClauses[elseClauses.Count - 1];

            for (int i = elseClauses.Count - 2; i >= 0; i--)
            {
                // The cast throws if a clause before the last one does not hold a JSIf.
                var elseIf = (JSIf)elseClauses[i].Stat;
                current = Js.Else(Js.If(elseIf.Condition, elseIf.Then, current));
            }

            return Js.If(condition, body, current);
        }
    }
}
