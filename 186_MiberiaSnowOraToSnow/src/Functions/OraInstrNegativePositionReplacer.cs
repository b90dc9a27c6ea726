using System;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Handles INSTR calls with a position argument of -1 (search backwards from end).
    /// </summary>
    /// <example>
    /// Oracle: INSTR('Hello World', 'o', -1)
    /// Snowflake:
    /// CASE WHEN POSITION('o', 'Hello World') = 0
    /// THEN 0
    /// ELSE LENGTH('Hello World') - POSITION(REVERSE('o'), REVERSE('Hello World')) - LENGTH('o') + 2
    /// END
    /// </example>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraInstrNegativePositionReplacer
        : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>

    {
        private static readonly HashSet<string> InstrFunctionNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            // Oracle INSTR aliases
            "INSTR", "INSTRB", "INSTRC", "INSTR2", "INSTR4"
        };

        public override PriorityLevel SCPriority => PriorityLevel.OverrideAll;

        protected override object[] GetSelectionKeys()
        {
            return new object[]
            {
                "INSTR", "INSTRB", "INSTRC", "INSTR2", "INSTR4",
            };
        }

        /// <summary>
        /// Only matches INSTR calls whose position argument is the literal -1.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            var name = FunctionArgumentUtils.GetFunctionName(node, NameFormat.FullIfSchema);
            if (!InstrFunctionNames.Contains(name))
            {
                return false;
            }

            var args = node.ArgumentList.Arguments;
            // INSTR needs the position at index 2 to be searching backwards, so calls with only
            // string and substring never match.
            if (args.Count < 3)
            {
                return false;
            }

            // Check if argument at index 2 (position) is a negative literal
            if (args[2] is SqlArgument posArg)
            {
                // Only a negated literal whose text is exactly 1 matches; -2, a column, or an
                // already signed literal is left to other rules.
                if (posArg.Expr is SqlNegate negate && negate.Expr is SqlSignedNumericLiteral literal)
                {
                    // Negated literal 1, i.e. -1
                    return literal.Literal.Text == "1";
                }
            }

            return false;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var args = node.ArgumentList.Arguments;
            var stringExpr = ((SqlArgument)args[0]).Expr;
            var substringExpr = ((SqlArgument)args[1]).Expr;

            // If args.Count == 3, it's Last Occurrence.
            if (args.Count == 3)
            {
                // Worked example: 'Hello World' has length 11; REVERSE gives 'dlroW olleH', where
                // 'o' is at 4, so 11 - 4 - 1 + 2 = 8, the last 'o'.
                return BuildFindLastOccurrence(stringExpr, substringExpr);
            }
            else if (args.Count >= 4)
            {
                // INSTR(str, sub, -1, n) -> Nth occurrence before end
                var occurrenceExpr = ((SqlArgument)args[3]).Expr;
                return BuildFindNthFromRight(stringExpr, substringExpr, occurrenceExpr);
            }
            
            // Not reached in practice, since IsApplicable already requires at least three
            // arguments.
            return null;
        }

        private static SqlCaseExpr BuildFindLastOccurrence(SqlExpr stringExpr, SqlExpr substringExpr)
        {
            /*
             * CASE
             *   WHEN POSITION('o', 'Hello World') = 0 THEN 0
             *   ELSE LENGTH('Hello World') - POSITION(REVERSE('o'), REVERSE('Hello World')) - LENGTH('o') + 2
             * END
             */

            // Condition: POSITION(substr, str) = 0
            var check = Sql.Eql(
                BuildPositionCall(substringExpr, stringExpr), // POSITION(sub, str)
                Sql.SignedNumericLiteral(0) // 0
            );

            // Both strings are reversed, and the substring length is subtracted so the result points
            // at the first character of the last match rather than its last.
            var secondPart = Sql.Plus(
                Sql.Minus(
                    Sql.Minus(
                        BuildFunctionCall("LENGTH", stringExpr),
                        BuildPositionCall(BuildFunctionCall("REVERSE", substringExpr), BuildFunctionCall("REVERSE", stringExpr))
                    ),
                    BuildFunctionCall("LENGTH", substringExpr)
                ),
                Sql.SignedNumericLiteral(2)
            );

            // The WHEN branch keeps Oracle's 0 for no match; without it the ELSE formula would
            // return LENGTH - LENGTH(substring) + 2.
            return Sql.CaseExpr(
                null,
                Sequence.Create((SqlCaseOption)Sql.CaseWhen(check, Sql.SignedNumericLiteral(0)), Sql.CaseElse(secondPart))
            );
        }
        
        /// <summary>
        /// The substring is passed as a regular expression, so metacharacters in it change what
        /// REGEXP_COUNT and REGEXP_INSTR match.
        /// </summary>
        private static SqlCaseExpr BuildFindNthFromRight(SqlExpr stringExpr, SqlExpr substringExpr, SqlExpr occurrenceExpr)
        {
             /*
             * CASE
             *   WHEN REGEXP_COUNT(str, sub) < n THEN 0
             *   ELSE REGEXP_INSTR(str, sub, 1, REGEXP_COUNT(str, sub) - n + 1)
             * END
             */
             
            var checkLt = Sql.Lt(
                BuildFunctionCall("REGEXP_COUNT", stringExpr, substringExpr),
                occurrenceExpr
            );
            
            // Turns "nth from the right" into "kth from the left": with 5 matches and n = 2, k = 5
            // - 2 + 1 = 4.
            var occIndex = Sql.Plus( 
                Sql.Minus(
                    BuildFunctionCall("REGEXP_COUNT", stringExpr, substringExpr ),
                    occurrenceExpr
                ),
                Sql.SignedNumericLiteral(1)
            );
            
            // arg3: 1 (start at char 1)
            // arg4: occurrence
            var returnPos = BuildFunctionCall("REGEXP_INSTR", stringExpr, substringExpr, Sql.SignedNumericLiteral(1), occIndex);
            
            return Sql.CaseExpr(
                 null,
                 Sequence.Create((SqlCaseOption)Sql.CaseWhen(checkLt, Sql.SignedNumericLiteral(0)), Sql.CaseElse(returnPos))
            );
        }

        private static SqlFunctionExpr BuildPositionCall(SqlExpr substringExpr, SqlExpr stringExpr)
        {
            var args = new List<SqlArgumentBase> { Sql.Argument(substringExpr), Sql.Argument(stringExpr) };
            return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("POSITION")), Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(args)));
        }

        /// <summary>
        /// Arguments are emitted in the order given, each wrapped as a plain argument.
        /// </summary>
        private static SqlFunctionExpr BuildFunctionCall(string functionName, params SqlExpr[] arguments)
        {
            var args = new List<SqlArgumentBase>();
            foreach (var arg in arguments)
            {
                args.Add(Sql.Argument(arg));
            }
            return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(functionName)), Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(args)));
        }
    }
}
