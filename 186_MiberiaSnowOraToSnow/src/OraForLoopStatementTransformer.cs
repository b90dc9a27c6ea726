/*
 * Rewrites a PL/SQL numeric FOR loop as a JavaScript var-based for loop. Transformed children are
 * sorted by type: the first name access is the loop variable, the first expression is the lower
 * bound, a later expression is the upper bound, and statements form the body. The REVERSE flag on
 * the first iteration control decides the start value, the comparison and the step direction. The
 * loop variable's EWI decoration is copied to the result.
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

    public class OraForLoopStatementTransformer : OraBaseTransformAstDelegate<OraPlForLoopStatement, OraToJsContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;
        /// <summary>
        /// Highest priority, so this delegate is preferred over lower-priority ones that might also
        /// apply to the same node.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        [ImportingConstructor]
        public OraForLoopStatementTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter) => ProceduralIdentifierConverter = proceduralIdentifierConverter;

        protected override bool Transform(OraPlForLoopStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            JSSingleAccess iterator = null;
            JSExpr start = null;
            JSExpr end = null;
            var statementList = new List<JSStat>();
            // Case order matters here, because each child goes to the first case it matches. After
            // the first expression sets start, every later expression overwrites end, so the last
            // one wins.
            for (int i = 0; i < postfixResult.Count; i++)
            {
                var child = postfixResult[i];
                switch (child)
                {
                    case JSSingleAccess js when iterator is null:
                        iterator = js;
                        break;
                    case JSExpr js:
                        if (start is null)
                        {
                             start = js;
                        }
                        else
                        {
                            end = js;    
                        }
                        break;
                    case JSStat js:
                        statementList.Add(js);
                        break;
                    default:
                        break;
                }
            }
            // HasValue is true only when the REVERSE keyword was given, and only the first
            // iteration-control sequence is checked.
            var reverse = node.Iterator.IterationCtlSeq.First.Reverse;
            var isReverse = reverse.HasValue;
            // Worked example: FOR i IN 1..5 gives var i = 1; i <= 5; i++. FOR i IN REVERSE 1..5
            // gives var i = 5; i >= 1; i--. The bounds are inclusive in both directions.
            List<JSVarDecl> varDecls = new()
            {
                Js.VarDeclarator(iterator.Name, Js.VarInit(isReverse ? end : start))
            };
            JSBinaryOperation condition = !isReverse ? Js.LtEq(iterator, end) : Js.GtEq(iterator, start);
            JSOperatorUnaryExpr action = !isReverse ? Js.Inc(iterator): Js.Dec(iterator);

            JSBlock block = Js.Block(statementList);

            result = Js.ForVar(
                VarDeclarationKeyword.Var,
                block,
                varDecls,
                condition,
                action
            );
            context.PreserveEwisDecoration(iterator, result);
            return true;
        }
    }
}
