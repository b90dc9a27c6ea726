using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow.Procedure
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToSSLiteralExprReplacer : TdSingleReplaceAstDelegate<SqlLiteralExpr, SqlLiteralExpr, T12ToSnowReplacerContext>
    {
        private const string TdUnpivotOperatorName = "TD_UNPIVOT";
        public override PriorityLevel SCPriority => PriorityLevel.Primary1;
        protected override Boolean IsApplicable(SqlLiteralExpr node, T12ToSnowReplacerContext context)
        {
            // Interval literals, literals passed to routines qualified by DBC (except the SQL text
            // of SysExecSQL), and literals outside an assignment or EXECUTE body are left untouched.
            return context.IsProcedure && IsNotEmbeddedSqlLiteralExpr(node)
                && (node.GetDecorationIsInsideCallSysExecSql(context.ItemInstance) || HasNoDbcFunctionParent(context) && HasEmbeddedSqlAncestor(context));
        }
        protected override Boolean ReplaceNode(SqlLiteralExpr node, T12ToSnowReplacerContext ctx, out SqlLiteralExpr result)
        {
            result = node;
            // The dynamic SQL analyzer already absorbed this dynamic statement and
            // emits the Snowflake EXECUTE IMMEDIATE block. Replacing the literal too would duplicate it.
            if (IsAbsorbedByAnalyzerAncestor(ctx))
            {
                return false;
            }
            var literalKind = node.Literal.Kind;
            // Only quoted string literals (the parser's NlString constants) carry SQL text; any
            // other kind returns true with the node unchanged.
            if (literalKind.Equals(Miberia.AnsiSql.AST.LiteralKind.NlString))
            {
                var literalText = LiteralEmitterUtils.GetFirstStatement(node);
                string newLiteralText;
                IAst ast;
                // The result is used only when the transform succeeds and also yields an AST;
                // otherwise the original literal is kept.
                if (new TdEmbeddedTransformer<T12ToSnowReplacerContext>(ctx, node).TryTransformEmbeddedSql(literalText, out newLiteralText, out ast, ctx.DynamicCollector, isSnowScriptTarget: false) && ast != null)
                {
                    // The emitted text drops its surrounding quotes and doubles each inner quote,
                    // so it:s becomes it''s in the new national string literal.
                    newLiteralText = LiteralEmitterUtils.RemoveQuotes(newLiteralText).Replace("'", "''");
                    // When the rewrite loses trailing whitespace and the owning assignment
                    // mentions TD_UNPIVOT, the literal is kept as it was, since that text is
                    // likely concatenated with more SQL.
                    if (RewriteDropsTrailingWhitespace(literalText, newLiteralText) && AssignmentMentionsUnpivot(ctx))
                    {
                        return true;
                    }
                    result = Sql.LiteralExpr(Sql.NlString(newLiteralText));

                    // Warnings found in the embedded AST are copied onto the new literal only when
                    // dynamic SQL analysis has already looked at this node.
                    if (Decorations.WasAnalyzedForDynamicSql(ctx))
                    {
                        var embeddedNode1 = ast as ICompound;
                        var embeddedNode2 = result as ICompound;
                        EmbeddedSqlEwiHarvester.HarvestAndStamp(embeddedNode1, embeddedNode2, ctx.ItemInstance);
                    }

                    LocalVariablesUtilities.CheckAndMarkIfQueryIsInvalidForVariable(ast, ctx.Parent, ctx);
                }
            }
            return true;
        }
        /// <summary>
        /// True when the literal's text had trailing whitespace that the rewritten body no longer ends with.
        /// </summary>
        private static bool RewriteDropsTrailingWhitespace(string literalText, string rewrittenBody)
        {
            // Whitespace is measured on the unquoted text, so for 'SELECT 1  ' the trailing run is
            // two spaces and the rewrite must end with the same two spaces.
            String quotedLiteral = UnquoteLiteral(literalText);
            int whitespaceLength = 0;
            while (whitespaceLength < quotedLiteral.Length && char.IsWhiteSpace(quotedLiteral[quotedLiteral.Length - 1 - whitespaceLength]))
            {
                whitespaceLength++;
            }
            // With no trailing whitespace there is nothing to lose, so the rewrite is never
            // blocked on these grounds.
            if (whitespaceLength == 0)
            {
                return false;
            }
            var trailingWhitespace = quotedLiteral.Substring(quotedLiteral.Length - whitespaceLength);
            return !rewrittenBody.EndsWith(trailingWhitespace, StringComparison.Ordinal);
        }
        /// <summary>
        /// True when the assignment that owns this literal holds a literal mentioning the TD_UNPIVOT operator.
        /// </summary>
        private static bool AssignmentMentionsUnpivot(T12ToSnowReplacerContext ctx)
        {
            // Only the nearest enclosing assignment is searched; with no assignment the answer is
            // false.
            TdAssignmentStat assignment = ctx.GetParents().FirstOfType<TdAssignmentStat>(ctx);
            if (assignment == null)
            {
                return false;
            }
            return assignment.Descendants(false).Any(d => d is SqlLiteralExpr l
                && l.Literal.Text.Contains(TdUnpivotOperatorName, StringComparison.OrdinalIgnoreCase));
        }
        private static string UnquoteLiteral(string literalText)
        {
            String trimmed = literalText.Trim();
            // Only text of length 2 or more that is wrapped in single quotes is unquoted and has
            // its doubled quotes reduced; anything else is returned trimmed.
            return trimmed.Length >= 2 && trimmed[0] == '\'' && trimmed[trimmed.Length - 1] == '\''
                ? trimmed.Substring(1, trimmed.Length - 2).Replace("''", "'")
                : trimmed;
        }
        private static Boolean IsNotEmbeddedSqlLiteralExpr(SqlLiteralExpr node)
        {
            return node is not SqlIntervalLiteral;
        }
        /// <summary>
        /// A dynamic SQL statement is only embedded SQL inside an assignment (SET sqlStr = ...)
        /// or an EXECUTE body expression, never anywhere else.
        /// </summary>
        private static Boolean HasEmbeddedSqlAncestor(T12ToSnowReplacerContext context)
        {
            return context.GetParents().Any(context, (_, item) => item is TdAssignmentStat
                || item is SqlExecuteBodyExpr);
        }
        /// <summary>
        /// True when the dynamic SQL analyzer pre-pass ran and now owns this string literal (its EXEC
        /// inner text or one of its concatenation operands): it emits the Snowflake EXECUTE IMMEDIATE
        /// replacement, so the later T12->Snowflake literal replacement must not convert it again.
        /// </summary>
        private static bool IsAbsorbedByAnalyzerAncestor(T12ToSnowReplacerContext context)
        {
            if (!DynamicSqlAnalyzerCoverage.DidAnalyzerRun(context))
            {
                return false;
            }
            // Any one absorbed compound ancestor is enough, and this is checked only when the
            // analyzer has actually run.
            return context.GetParents().Any(context, (_, item) =>
                item is ICompound compound && DynamicSqlAnalyzerCoverage.IsAbsorbedByAnalyzer(compound, context.ItemInstance));
        }
        private static Boolean HasNoDbcFunctionParent(T12ToSnowReplacerContext context)
        {
            return !context.GetParents().Any(context, (_, item) => item is SqlRoutineInvocation routine
                && routine.RoutineName is SqlDotName dotName && IsDbcName(dotName.Left));
        }
        private static bool IsDbcName(SqlName name)
        {
            return name.GetName(NameFormat.WithoutDelimiters).Equals("DBC", StringComparison.OrdinalIgnoreCase);
        }
    }
}
