/*
 * Turns a PATINDEX inside a Snowflake Scripting UDF whose pattern is a chain of '%[', varying
 * character variables and ']%' into a REGEXP_INSTR over a regex character class. IsApplicable
 * splits the pattern as SqlPlus operands and types each variable between the brackets. NewNode
 * splits it again as SqlConcatenation operands and falls back to the base replacer when that shape
 * is not found. Both use FlattenLeft to split and IsClassChain to check the bracket literals.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting
{
    /// <summary>
    /// Rewrites a <c>PATINDEX</c> inside a Snowflake Scripting UDF whose pattern is built as
    /// <c>'%[' + variables + ']%'</c> into a <c>REGEXP_INSTR</c> over a character class built from the same variables.
    /// Every variable between the brackets must be of a varying character type.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlPatIndexVariableClassInSnowScriptUdfReplacer
        : TSqlPatIndexReplacer
    {
        private const string PatternClassOpen = "%[";
        private const string PatternClassClose = "]%";
        private const string RegexClassOpen = "[";
        private const string RegexClassClose = "]";

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            return context.IsUdfUseInSnowScriptUDF
                && node.ArgumentList.Arguments.Count == 2
                && node.GetArgumentAt<SqlArgument>(1)?.Expr != null
                && HasVaryingCharacterClass(node.GetArgumentAt<SqlArgument>(0)?.Expr, context);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // The operands are read as SqlConcatenation here, not as SqlPlus as in the
            // applicability check. When they do not form a class chain, the base rewrite is used.
            var members = FlattenLeft<SqlConcatenation>(node.GetArgumentAt<SqlArgument>(0)?.Expr);
            if (!IsClassChain(members))
            {
                return base.NewNode(node, ctx);
            }

            SqlExpr pattern = Sql.LiteralExpr(RegexClassOpen);
            // Slice(1, Count - 2) drops the first and last leaf. For '%[' + @a + @b + ']%' it
            // yields @a and @b, so the pattern becomes '[' || @a || @b || ']'.
            foreach (var member in members.Slice(1, members.Count - 2))
            {
                pattern = Sql.Concatenation(pattern, member);
            }
            pattern = Sql.Concatenation(pattern, Sql.LiteralExpr(RegexClassClose));
            // The second argument is the searched string and is passed on unchanged; no match
            // flags are given.
            return TSqlPatIndexInliner.BuildRegexpInstr(node.ArgumentList.Arguments[1].ToRegularArgument().Expr, pattern);
        }

        private static bool HasVaryingCharacterClass(SqlExpr pattern, TSqlToSnowContext context)
        {
            var members = FlattenLeft<SqlPlus>(pattern);
            if (!IsClassChain(members))
            {
                return false;
            }

            foreach (var member in members.Slice(1, members.Count - 2))
            {
                // Every member between the brackets must be a variable of a varying character type.
                if (member is TSqlAtNameExpr variable
                    && TSqlTypeSolver.Instance.GetType(
                            variable,
                            key => context.SymbolResolver.GetSymbol(key),
                            recursionContext: null) is { Value: var type }
                    && TSqlPatIndexInliner.VaryingCharacterTypes.Contains(type))
                {
                    continue;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// At least three leaves guarantees at least one member between the two bracket literals.
        /// </summary>
        private static bool IsClassChain(List<SqlExpr> leaves)
            => leaves.Count >= 3
                && IsLiteral(leaves[0], PatternClassOpen)
                && IsLiteral(leaves[^1], PatternClassClose);

        // Flattens a left-nested chain of the given operator into its operands, left to right.
        private static List<SqlExpr> FlattenLeft<TOperator>(SqlExpr expr)
            where TOperator : SqlCalculationOperation
        {
            var leaves = new List<SqlExpr>();
            // Only the left operand is followed, so ((a + b) + c) collects c, then b, then a. A
            // nested right operand stays a single leaf.
            while (expr is TOperator operation)
            {
                leaves.Add(operation.Right);
                expr = operation.Left;
            }

            // A null pattern gives an empty list, which IsClassChain rejects.
            if (expr != null)
            {
                leaves.Add(expr);
            }

            // Leaves were collected right to left, so reversing restores their source order.
            leaves.Reverse();
            return leaves;
        }

        private static bool IsLiteral(SqlExpr expr, string body)
            => expr is SqlLiteralExpr literal
                && literal.Literal.Text.RemoveQuotes() == body;
    }
}
