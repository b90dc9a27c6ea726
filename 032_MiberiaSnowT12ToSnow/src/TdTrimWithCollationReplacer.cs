/*
 * Rewrites a TRIM call whose trim character is a non-blank string literal into a collation-aware
 * trim built by the injected helper, and tags the result with a collate-found issue. IsApplicable
 * requires both a trim side and a trim character. It then accepts other literals over a collated
 * source, and accepts one-character literals only when KeepsCollationWarning holds.
 * KeepsCollationWarning unwraps single-expression parentheses around the source before the
 * collation check, and it refuses items sitting directly in a select list, found by walking the
 * context's parent chain. NewNode maps the trim side to a function name and passes source,
 * character and name to the helper.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdTrimWithCollationReplacer : TdSingleReplaceAstDelegate<SqlTrimFunction, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// IsApplicable uses this to reject blank trim characters and NewNode uses it to build the
        /// replacement call. It is assigned only in the importing constructor.
        /// </summary>
        internal readonly ITrimWithCollationGenerationHelper TrimWithCollationGenerationHelper;

        public override PriorityLevel SCPriority => PriorityLevel.Adjust;
        
        [ImportingConstructor]
        public TdTrimWithCollationReplacer([Import(AllowDefault = true)] ITrimWithCollationGenerationHelper trimWithCollationGenerationHelper)
        {
            TrimWithCollationGenerationHelper = trimWithCollationGenerationHelper;
        }

        protected override bool IsApplicable(SqlTrimFunction node, T12ToSnowReplacerContext context)
        {
            // NewNode reads both the trim side and the character through .Value, so a node lacking
            // either is rejected here.
            if (!node.Operands.Specification.HasValue || !node.Operands.Specification.Value.Character.HasValue || !node.Operands.Specification.Value.Specification.HasValue)
            {
                return false;
            }

            SqlExpr characterArgument = node.Operands.Specification.Value.Character.Value;
            // Only literal trim characters qualify; a column or other expression as the character
            // leaves the call untouched.
            if (!(characterArgument is SqlLiteralExpr))
            {
                return false;
            }

            if (TrimWithCollationGenerationHelper.CharactersArgumentIsEmptyOrWhiteSpace(characterArgument))
            {
                return false;
            }

            // One-character literals take the stricter path. For example, TRIM(BOTH 'x' FROM col)
            // with col collated and selected directly as a column is not rewritten.
            if (IsOneCharacterLiteral(characterArgument))
            {
                return KeepsCollationWarning(node, context);
            }

            // Longer literals only need a collated source, tested on the source as written without
            // unwrapping parentheses.
            return CollationUtils.IsCollateColumn(node.Operands.Source, context);
        }

        /// <summary>
        /// Repeats the specification checks so it can be called on its own. It returns true only
        /// for a one-character literal over a collated source that is not an item directly in a
        /// select list.
        /// </summary>
        internal static bool KeepsCollationWarning(SqlTrimFunction node, T12ToSnowReplacerContext context)
        {
            if (
                !node.Operands.Specification.HasValue ||
                !node.Operands.Specification.Value.Character.HasValue ||
                !node.Operands.Specification.Value.Specification.HasValue)
            {
                return false;
            }

            if (!IsOneCharacterLiteral(node.Operands.Specification.Value.Character.Value))
            {
                return false;
            }

            if (!CollationUtils.IsCollateColumn(CharacterSource(node.Operands.Source), context))
            {
                return false;
            }

            return !IsTopLevelSelectListItem(context);
        }

        /// <summary>
        /// Descends through parentheses that wrap exactly one expression, so ((col)) resolves to
        /// col; parentheses holding several expressions stop the descent.
        /// </summary>
        private static SqlExpr CharacterSource(SqlExpr source)
        {
            SqlExpr current = source;
            while (current is SqlParenthesizedExpr parenthesizedExpression && parenthesizedExpression.Expr.Count == 1)
            {
                current = parenthesizedExpression.Expr.First;
            }

            return current;
        }

        /// <summary>
        /// Before a SqlSelectBody is reached, only parentheses, concatenations and aliases may lie
        /// between the trim and the select body; any other ancestor means the trim is nested inside
        /// something larger. After the select body, an enclosing expression or set operation means
        /// that SELECT is itself nested, so the item is not top level.
        /// </summary>
        private static bool IsTopLevelSelectListItem(T12ToSnowReplacerContext context)
        {
            bool crossedOwnedSelectItem = false;
            foreach (Compound parent in context.GetParents())
            {
                if (!crossedOwnedSelectItem)
                {
                    if (parent is SqlParenthesizedExpr ||
                        parent is SqlConcatenation ||
                        parent is SqlExprAlias)
                    {
                        continue;
                    }

                    if (parent is SqlSelectBody)
                    {
                        crossedOwnedSelectItem = true;
                        continue;
                    }

                    return false;
                }

                if (parent is SqlExpr || parent is SqlSetOperation || parent is SqlSetOperationPart)
                {
                    return false;
                }
            }

            // False when the parents run out before any select body is met.
            return crossedOwnedSelectItem;
        }

        /// <summary>
        /// Accepts string-like literals whose unquoted content is exactly one non-whitespace
        /// character: 'x' yields x and passes, while 'ab' and ' ' fail.
        /// </summary>
        internal static bool IsOneCharacterLiteral(SqlExpr expression)
        {
            if (!(expression is SqlLiteralExpr literalExpression) ||
                literalExpression.Literal is not { } literal)
            {
                return false;
            }

            LiteralKind kind = literal.Kind;
            bool isSupportedLiteralKind =
                kind == LiteralKind.String ||
                kind == LiteralKind.UnicodeString ||
                kind == LiteralKind.NationalString ||
                kind == LiteralKind.XString;
            if (!isSupportedLiteralKind)
            {
                return false;
            }

            string literalText = literal.Text;
            // Three characters is the shortest quoted single character; any text that does not
            // both start and end with a single quote is rejected here.
            if (string.IsNullOrEmpty(literalText) ||
                literalText.Length < 3 ||
                literalText[0] != '\'' ||
                literalText[literalText.Length - 1] != '\'')
            {
                return false;
            }

            var characterText = LiteralEmitterUtils.RemoveQuotes(literalText);
            return characterText.Length == 1 && !string.IsNullOrWhiteSpace(characterText);
        }

        /// <summary>
        /// Reads the specification and character through .Value, relying on IsApplicable having
        /// confirmed they exist.
        /// </summary>
        protected override SqlFunctionExpr NewNode(SqlTrimFunction node, T12ToSnowReplacerContext ctx)
        {
            SqlExpr characterExpr = node.Operands.Specification.Value.Character.Value;
            string trimFunctionName = GetTrimFunctionName(node.Operands.Specification.Value.Specification.Value);

            var result = TrimWithCollationGenerationHelper.CreateTrimWithCollate(node.Operands.Source, characterExpr, trimFunctionName);
            
            // Every result carries the CollateFound issue, so the collation change is reported in
            // the output.
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.CollateFound);

            return result;
        }

        /// <summary>
        /// Leading maps to LTRIM and trailing to RTRIM; any other specification falls back to TRIM,
        /// which trims both ends.
        /// </summary>
        private string GetTrimFunctionName(SqlTrimSpecification trimSpecification)
        {
            var trimFunctionName = trimSpecification switch
            {
                SqlLeadingTrimSpecification => "LTRIM",
                SqlTrailingTrimSpecification => "RTRIM",
                _ => "TRIM",
            };
            return trimFunctionName;
        }

    }
}
