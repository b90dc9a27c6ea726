using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow.Functions
{
    /// <summary>
    /// Base for replacers that migrate a six-argument T12 REGEXP_SUBSTR call to
    /// Snowflake REGEXP_SUBSTR. Source, position, occurrence, and group are copied;
    /// the pattern and match slots take the decorated pattern and Snowflake
    /// parameters. Subclasses choose the groups they handle and wrap the result.
    /// </summary>
    public abstract class TdRegexpSubstrGplReplacerBase : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext, TdRegexpSubstrGplLocalContext>
    {
        public const int ArgumentCount = 6;

        // Argument slots.
        public const int SourceIndex = 0;
        public const int PatternIndex = 1;
        public const int PositionIndex = 2;
        public const int OccurrenceIndex = 3;
        public const int MatchArgIndex = 4;
        public const int GroupIndex = 5;

        private const string EnglishCaseInsensitiveCollation = "en-ci";
        private const string Backslash = @"\";
        private const string EscapedBackslash = @"\\";

        public override PriorityLevel SCPriority => PriorityLevel.Context;

        protected override object SelectionKey => "REGEXP_SUBSTR_GPL";

        /// <summary>
        /// Reports whether the argument slot is the pattern of a call whose group is
        /// proven.
        /// </summary>
        public static bool KeepsLiteralArgumentSpelling(SqlFunctionExpr function, int argumentIndex, IDecorable instance)
        {
            // Only the pattern slot keeps its literal spelling, and only when the recorded group
            // is non-negative.
            return argumentIndex == PatternIndex
                && TdDecorations.GetRegexpSubstrGplGroup(function, instance) is var group && IsProvenGroup(group);
        }

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context, out TdRegexpSubstrGplLocalContext localCtx)
        {
            localCtx = new TdRegexpSubstrGplLocalContext(node);
            int group = TdDecorations.GetRegexpSubstrGplGroup(node, context.ItemInstance);
            // The base check comes first. The group must be proven and handled by the subclass,
            // and all six arguments must be present.
            return base.IsApplicable(node, context, out _) && IsProvenGroup(group) && HandlesGroup(group) && HasRegularArguments(node);
        }

        /// <summary>
        /// A negative group marks a call whose group is not proven.
        /// </summary>
        private static bool IsProvenGroup(int group) => group >= 0;

        /// <summary>
        /// Reports whether the call has six slots, each an ordinary expression argument.
        /// </summary>
        public static bool HasRegularArguments(SqlFunctionExpr function)
        {
            Sequence<SqlArgumentBase, SqlComma> arguments = function.ArgumentList?.Arguments;
            if (arguments == null || arguments.Count != ArgumentCount)
            {
                return false;
            }

            foreach (SqlArgumentBase argument in arguments)
            {
                // Any slot that is not an argument with an expression, such as an empty or named
                // slot, blocks the rewrite.
                if (argument is not SqlArgument { Expr: not null })
                {
                    return false;
                }
            }

            return true;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx, ref TdRegexpSubstrGplLocalContext localCtx)
        {
            // Marks the migration status of the original call.
            if (ctx.OriginalNode is SqlFunctionExpr original)
            {
                original.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Pending);
            }

            SqlFunctionExpr source = localCtx.Source;
            Sequence<SqlArgumentBase, SqlComma> arguments = node.ArgumentList.Arguments;
            // The pattern and parameters come from decorations on the source call, not the node's
            // own arguments. Backslashes are doubled so the SQL string literal keeps the regex
            // escapes.
            SqlLiteralExpr pattern = Miberia.TasksTests.TdRegexpFunctionReplacer.PatternLiteral(TdDecorations.GetRegexpSubstrGplPattern(source, ctx.ItemInstance)
                .Replace(Backslash, EscapedBackslash));
            SqlFunctionExpr regexpSubstr = Sql.FunctionExpr(
                Sql.SingleNameExpr("REGEXP_SUBSTR"),
                Sql.ArgumentList(new List<SqlArgumentBase>(ArgumentCount)
                {
                    arguments[SourceIndex],
                    Sql.Argument(pattern),
                    arguments[PositionIndex],
                    arguments[OccurrenceIndex],
                    Sql.Argument(Sql.LiteralExpr(TdDecorations.GetRegexpSubstrGplParameters(source, ctx.ItemInstance))),
                    arguments[GroupIndex],
                }));
            SqlExpr result = WrapEmptyResult(regexpSubstr, node, ctx);
            // Without collated arguments, the wrapped call is returned uncollated.
            if (!CollationUtils.ArgumentsHaveCollate(node, ctx))
            {
                return result;
            }

            // Collated arguments wrap the result in an 'en-ci' collation.
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("COLLATE"),
                Sql.ArgumentList(new List<SqlArgumentBase>(2)
                {
                    Sql.Argument(result),
                    Sql.Argument(Sql.LiteralExpr(EnglishCaseInsensitiveCollation)),
                }));
        }

        /// <summary>
        /// Returns the expression of the argument at the index, or null.
        /// </summary>
        /// <remarks>
        /// Copies the argument list through the context's copy tracker, then reads
        /// out the one wanted.
        /// </remarks>
        protected static SqlExpr CopyArgumentExpression(SqlFunctionExpr node, int index, T12ToSnowReplacerContext ctx)
        {
            // Copies the whole list and reads one argument from it. A slot that is not an ordinary
            // argument yields null.
            return (node.ArgumentList.Copy(null, ctx)
                .Arguments[index] as SqlArgument)?.Expr;
        }

        /// <summary>
        /// Reports whether this regexp wild card's group is handled.
        /// </summary>
        protected abstract bool HandlesGroup(int group);

        /// <summary>
        /// Returns the REGEXP_SUBSTR call built for the node, wrapped as the
        /// subclass needs.
        /// </summary>
        protected abstract SqlExpr WrapEmptyResult(SqlFunctionExpr regexpSubstr, SqlFunctionExpr node, T12ToSnowReplacerContext ctx);
    }
}
