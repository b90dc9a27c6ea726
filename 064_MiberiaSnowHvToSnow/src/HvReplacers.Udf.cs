/*
 * Rewrites INSTR-style calls that have exactly four arguments into REGEXP_INSTR. The pattern,
 * which is the second argument, picks one of three paths. If the original call is judged to have a
 * non-literal pattern, the call is renamed and flagged with an EWI. A literal pattern is escaped
 * for Snowflake. Any other pattern gets a plain rename. Every path copies the position warnings
 * from the original node onto the result.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.HvToSnow
{
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvInstrRegexpInstrReplacer : HvInstrBaseReplacer
    {
        protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
        {
            // Calls with any other argument count are left unchanged by this replacer.
            return node.ArgumentList.Arguments.Count == 4;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            // Four arguments map to REGEXP_INSTR; literal patterns are escaped for Snowflake.
            var arguments = node.ArgumentList.Arguments;
            // This is null when the second argument is not a regular argument, and that case falls
            // through to the plain rename at the end.
            var patternExpr = arguments[1].ToRegularArgument()?.Expr;

            // The check runs against ctx.OriginalNode, not against node.
            if (IsPatternNonLiteral((SqlFunctionExpr)ctx.OriginalNode))
            {
                // Generate function call
                var functionName = Sql.SingleNameExpr(
                    Sql.Ident("REGEXP_INSTR"));
                var newFunction = node.Copy(functionName, null, null);

                // Add EWI to inform about possible functional difference
                ctx.EwiProcessor.AddEwiDecoration(newFunction, ctx, Issues.IssueName.NonLiteralRegexpPattern);

                // Keep warnings
                ApplyPositionWarnings((SqlFunctionExpr)ctx.OriginalNode, newFunction, ctx);

                return newFunction;
            }

            if (patternExpr is SqlLiteralExpr literal)
            {
                // literal pattern → escape
                var escapedPattern = RegexUtils.EscapeRegexForSnowflake(literal.Literal.Text);
                var escapedArguments = Sequence.Create(
                    new System.Collections.Generic.List<SqlArgumentBase>
                    {
                // same as input but 2nd argument will be replace to the escaped value
                arguments[0],
                Sql.Argument(Sql.LiteralExpr(escapedPattern)),
                arguments[2],
                arguments[3]
                    });

                // Generate function call
                var functionName = Sql.SingleNameExpr(
                    Sql.Ident("REGEXP_INSTR"));
                // Unlike the other two paths, this one builds a fresh call from the rebuilt
                // argument list instead of copying node.
                var finalFunction = Sql.FunctionExpr(functionName, Sql.ArgumentList(escapedArguments.ToList()));

                // Keep warnings
                ApplyPositionWarnings((SqlFunctionExpr)ctx.OriginalNode, finalFunction, ctx);

                return finalFunction;
            }

            // This is reached when the pattern is neither judged non-literal nor a literal
            // expression.
            var baseFunctionName = Sql.SingleNameExpr(
                    Sql.Ident("REGEXP_INSTR"));
            var baseFunction = node.Copy(baseFunctionName, null, null);

            // Keep warnings
            ApplyPositionWarnings((SqlFunctionExpr)ctx.OriginalNode, baseFunction, ctx);

            return baseFunction;
        }

    }
}
