/*
 * Doubles the backslashes in the literals that feed a regular-expression pattern operand,
 * following them through concatenations, single-item parentheses, casts, CASE, aliases, function
 * arguments, trims, substrings and scalar subqueries. Two walks share PatternWalk and
 * PushPatternOperands. PatternOperandLiterals pops nodes in pre-order to collect the literals to
 * double, and it flags any backslash-bearing literal it cannot double. RewritePatternBackslashes
 * keeps each node on the stack until its operands are finished, which yields a post-order, and
 * then rebuilds bottom-up into a dictionary keyed by node identity. Each rebuild method returns
 * the original node when no child changed, and it copies decorations onto any node it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.TasksTests
{
    public partial class TdRegexpFunctionReplacer :
        TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        // ===== Backslash-doubling rewrite for MATCH-type pattern operands =====
        /// <summary>
        /// Rewrites a MATCH-type pattern operand so every literal backslash it can
        /// originate is doubled; nothing it cannot prove silent-matching is touched.
        /// </summary>
        private SqlExpr RewritePatternBackslashes(SqlExpr root, T12ToSnowReplacerContext ctx, SqlSelect enclosingSelect, SqlExpr selectItem)
        {
            // The rewrite walk flags a subquery without a single scalar projection as unproven. It
            // also leaves trim characters out, so only a trim's source is reached here.
            var walk = new PatternWalk(inspectUnprovenSubstring: true, includeTrimCharacter: false);
            var rewriteOrder = new List<SqlExpr>();
            var enclosingNodes = new List<SqlExpr>();

            walk.Pending.Push(root);
            // This runs after root is pushed, so the enclosing-select names sit above root on the
            // stack and are expanded first. enclosingNodes is filled for
            // RememberEnclosingRewrites, and a null ctx passes a null resolver.
            PushEnclosingSelectNames(enclosingSelect, selectItem, root, walk, enclosingNodes, ctx?.SymbolResolver);

            // Pre-order walk pruned at substring sources (via PushPatternOperands),
            // recording post-order so children are rebuilt before their parents.
            while (walk.Pending.Count > 0)
            {
                var node = walk.Pending.Peek();
                // On first sight a node stays on the stack with its operands pushed above it. When
                // it surfaces again, its operands are done, so it is popped and recorded. A node
                // pushed again after being entered is popped at once instead of being expanded
                // twice.
                if (!walk.Entered.Add(node))
                {
                    walk.Pending.Pop();
                    rewriteOrder.Add(node);
                    continue;
                }
                PushPatternOperands(node, walk);
            }

            // Keys compare by reference, so two structurally equal nodes at different places keep
            // separate entries.
            var rewritten = new Dictionary<SqlExpr, SqlExpr>(ReferenceEqualityComparer.Instance);
            // Because the order is post-order, each call finds its children's results already
            // stored in rewritten.
            foreach (var node in rewriteOrder)
                rewritten[node] = RewritePatternNode(node, rewritten, ctx);

            // The enclosing-select rewrites run after the pattern rewrites.
            RememberEnclosingRewrites(enclosingSelect, enclosingNodes, rewritten, ctx);

            // A node the walk pruned is absent, so this falls back to the
            // unmodified operand exactly when no rewrite above applies.
            return rewritten.TryGetValue(root, out var rebuiltRoot) ? rebuiltRoot : root;
        }

        /// <summary>
        /// The first matching case wins, so the order of the cases decides which rebuild applies to
        /// a node that fits several patterns.
        /// </summary>
        private SqlExpr RewritePatternNode(SqlExpr node, Dictionary<SqlExpr, SqlExpr> rewritten, T12ToSnowReplacerContext ctx)
        {
            switch (node)
            {
                case SqlLiteralExpr literal:
                    return EscapePatternLiteral(literal);
                case SqlArgument argument:
                    return RewriteArgument(argument, rewritten, ctx);
                case SqlConcatenation concatenation:
                {
                    var left = RewrittenOrSame(concatenation.Left, rewritten);
                    var right = RewrittenOrSame(concatenation.Right, rewritten);
                    // Returning the same reference lets the parent's own ReferenceEquals check see
                    // that nothing changed.
                    if (ReferenceEquals(left, concatenation.Left) && ReferenceEquals(right, concatenation.Right))
                        return node; // nothing under it was rewired; keep the original
                    var rebuilt = concatenation.Copy(left, right, ctx);
                    ctx.CurrentItem.SourceBuilder.CopyDecorations(rebuilt, concatenation);
                    return rebuilt;
                }
                case SqlParenthesizedExpr parenthesized when parenthesized.Expr.Count == 1:
                {
                    var inner = parenthesized.Expr.First;
                    // A null single item breaks out of the switch and reaches the final return of
                    // the unchanged node.
                    if (inner == null)
                        break;
                    var rebuiltInner = RewrittenOrSame(inner, rewritten);
                    if (ReferenceEquals(rebuiltInner, inner))
                        return node;
                    var rebuiltParenthesized = parenthesized.Copy(Sequence.Create<SqlExpr, SqlComma>(rebuiltInner), ctx);
                    ctx.CurrentItem.SourceBuilder.CopyDecorations(rebuiltParenthesized, parenthesized);
                    return rebuiltParenthesized;
                }
                // Calls to the owned regexp functions skip this case and fall to default, so their
                // arguments stay as they are. The function branch of PushPatternOperands skips
                // them too.
                case SqlFunctionExpr call when !IsOwnedRegexpFunction(call):
                    return RewriteFunctionArguments(call, rewritten, ctx);
                case SqlTrimFunction trim:
                    return RewriteTrimOperands(trim, rewritten, ctx);
                case SqlCast cast:
                    return RewriteCastOperand(cast, rewritten, ctx);
                case SqlCaseExpr caseExpr:
                    return RewriteCaseResults(caseExpr, rewritten, ctx);
                case SqlExprAlias aliased:
                    return RewriteAliasedExpression(aliased, rewritten, ctx);
                case SqlSubQuery scalarSubQuery:
                    return RewriteScalarSubqueryProjection(scalarSubQuery, rewritten, ctx);
                case TdCharacterSubstrFunctionExpr teradataSubstring:
                    return RewriteTeradataSubstring(teradataSubstring, rewritten, ctx);
                case SfCharacterSubstringFunctionExpr snowflakeSubstring:
                    return RewriteSnowflakeSubstring(snowflakeSubstring, rewritten, ctx);
                case SqlCharacterSubstringFunctionExpr characterSubstring:
                    return RewriteCharacterSubstring(characterSubstring, rewritten, ctx);
                default:
                    return node;
            }
            // Only the null-item break of the parenthesis case reaches this line.
            return node;
        }

        /// <summary>
        /// Collects the pattern literals whose backslashes are doubled and flags a
        /// backslash-bearing literal that cannot be doubled. A node is expanded at
        /// most once: Entered.Add guards its expansion.
        /// </summary>
        private static PatternLiteralScan PatternOperandLiterals(SqlExpr root, SqlSelect enclosingSelect, SqlExpr selectItem, IAnsiSymbolResolver resolver)
        {
            var doubledLiterals = new List<SqlLiteralExpr>();
            // Unlike the rewrite walk, this scan visits trim characters and does not flag
            // subqueries it cannot resolve.
            var walk = new PatternWalk(inspectUnprovenSubstring: false, includeTrimCharacter: true);

            walk.Pending.Push(root);
            PushEnclosingSelectNames(enclosingSelect, selectItem, root, walk, null, resolver);

            while (walk.Pending.Count > 0)
            {
                // Popping before expanding gives a plain pre-order. A node reached again through
                // another parent fails the Entered check, so each literal is judged once.
                var node = walk.Pending.Pop();
                if (!walk.Entered.Add(node))
                    continue;

                if (node is SqlLiteralExpr literal)
                {
                    // When Doubles rejects a literal that still holds a backslash, the whole scan
                    // is marked unproven.
                    if (walk.Doubles(literal))
                        doubledLiterals.Add(literal);
                    else if (LiteralContainsBackslash(literal))
                        walk.UnprovenBackslash = true;
                    continue;
                }

                PushPatternOperands(node, walk);
            }

            return new PatternLiteralScan(doubledLiterals, walk.UnprovenBackslash);
        }

        /// <summary>
        /// Forwards the operands of a concatenation or of a single-item parenthesis.
        /// </summary>
        private static bool TryPushConcatOrParenthesis(SqlExpr node, Action<SqlExpr> pushChild)
        {
            if (node is SqlConcatenation concatenation)
            {
                // Right goes on first so that Left pops first, keeping the operands in source
                // order.
                pushChild(concatenation.Right);
                pushChild(concatenation.Left);
                return true;
            }
            // Only a parenthesis holding exactly one non-null item is forwarded. A multi-item list
            // returns false here.
            if (node is SqlParenthesizedExpr parenthesized && parenthesized.Expr.Count == 1 &&
                parenthesized.Expr.First is { } inner)
            {
                pushChild(inner);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Forwards simple operand wrappers that cannot change the regexp shape.
        /// Children are pushed right to left so the stack pops them left to right.
        /// </summary>
        private static bool TryPushSimplePatternChild(SqlExpr node, Action<SqlExpr> pushChild)
        {
            if (node is SqlArgument argument)
            {
                pushChild(argument.Expr);
                return true;
            }
            if (TryPushConcatOrParenthesis(node, pushChild))
                return true;
            if (node is SqlCast cast)
            {
                // The cast's operand is pulled through CastSpecificationUtils rather than read
                // directly from the node.
                pushChild(CastSpecificationUtils.ObtainCastOperandExpr(cast));
                return true;
            }
            if (node is SqlCaseExpr caseExpr)
            {
                if (caseExpr.CaseOption != null)
                {
                    var options = caseExpr.CaseOption.ToList();
                    // The options are pushed in reverse so they pop first to last; options that
                    // are neither WHEN nor ELSE are skipped.
                    for (var i = options.Count - 1; i >= 0; i--)
                    {
                        if (options[i] is SqlCaseWhen when)
                            pushChild(when.Expr);
                        else if (options[i] is SqlCaseElse elseClause)
                            pushChild(elseClause.Expr);
                    }
                }
                // A CASE with no options still counts as handled and pushes nothing.
                return true;
            }
            if (node is SqlExprAlias aliasExpression)
            {
                pushChild(aliasExpression.Expr);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Recognizes the substring shapes a pattern operand can take and reports
        /// the source, the bounds and whether the result equals the whole source.
        /// </summary>
        private static bool TryPatternSubstring(SqlExpr node, out SqlExpr source, out bool whole, out SqlExpr start, out SqlExpr length)
        {
            source = null;
            whole = false;
            start = null;
            length = null;
            // A typed form succeeds only when its source is non-null. An absent optional length
            // becomes null, which SubstringResultEqualsSource receives along with start and source
            // to decide whole.
            switch (node)
            {
                case TdCharacterSubstrFunctionExpr td:
                    source = td.StringExpression;
                    start = td.N1;
                    length = td.N2.HasValue ? td.N2.Value : null;
                    whole = SubstringResultEqualsSource(start, length, source);
                    return source != null;
                case SfCharacterSubstringFunctionExpr sf:
                    source = sf.BaseExpr;
                    start = sf.StartExpr;
                    length = sf.CommaLengthExpr.HasValue ? sf.CommaLengthExpr.Value.LengthExpr : null;
                    whole = SubstringResultEqualsSource(start, length, source);
                    return source != null;
                case SqlCharacterSubstringFunctionExpr characterSubstring:
                    source = characterSubstring.CharacterValueExpr;
                    start = characterSubstring.StartPosition;
                    length = characterSubstring.StringLength.HasValue ? characterSubstring.StringLength.Value : null;
                    whole = SubstringResultEqualsSource(start, length, source);
                    return source != null;
                // A generic call is accepted when TrySubstringCall sets source and whole. Its
                // bounds are then read from its arguments, and success does not depend on source
                // being non-null.
                case SqlFunctionExpr call when TrySubstringCall(call, out source, out whole):
                    ReadSubstringBounds(call, out start, out length);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Reads the start and length bounds off a recognized SUBSTR/SUBSTRING call for the whole-string judgment.</summary>
        private static void ReadSubstringBounds(SqlFunctionExpr function, out SqlExpr start, out SqlExpr length)
        {
            start = null;
            length = null;
            // A missing or empty argument list leaves both bounds null.
            if (function?.ArgumentList == null)
                return;

            var arguments = function.ArgumentList.Arguments;
            if (arguments.Count == 0)
                return;

            // In the FROM/FOR form, such as SUBSTRING(x FROM 2 FOR 3), the single composite first
            // argument carries start 2 and length 3 as post-arguments. A later FROM or FOR
            // overwrites an earlier one, and positional arguments are not read. A composite with
            // null PostArguments falls through to the positional form.
            if (arguments[0] is SqlCompositeArgument teradataSubstring && teradataSubstring.PostArguments != null)
            {
                foreach (var postArgument in teradataSubstring.PostArguments)
                {
                    if (postArgument is SqlFromExprPostArgument from)
                        start = from.Expr;
                    else if (postArgument is SqlForExprPostArgument @for)
                        length = @for.Expr;
                }
                return;
            }

            // In the positional form, SUBSTR(x, 2, 3) gives start 2 from the second argument and
            // length 3 from the third. With no third argument, length stays null.
            if (arguments.Count > 1 && arguments[1] is SqlArgument startArgument && startArgument.Expr is { } startExpr)
                start = startExpr;
            if (arguments.Count > 2 && arguments[2] is SqlArgument lengthArgument && lengthArgument.Expr is { } lengthExpr)
                length = lengthExpr;
        }

        /// <summary>
        /// Pushes the operands of a pattern node; a scalar subquery without a single
        /// projection marks the walk unproven when unproven operands are inspected.
        /// </summary>
        private static void PushPatternOperands(SqlExpr node, PatternWalk walk)
        {
            // Simple wrappers are tried first, then substrings, subqueries, non-owned functions
            // and trims. A node matching none of these, such as a literal, pushes nothing.
            if (TryPushSimplePatternChild(node, child => PushOperand(child, node, walk, true)))
                return;

            if (TryPatternSubstring(node, out var substringSource, out var wholeSource, out _, out _))
            {
                // Only the source is forwarded, together with whether the result equals the whole
                // source. The start and length bounds are discarded here.
                PushSubstringSource(substringSource, node, wholeSource, walk);
                return;
            }

            if (node is SqlSubQuery subQuery)
            {
                // A single scalar projection is followed like an operand. PushBoundDerivedColumns
                // also receives that projection and the subquery.
                if (TryScalarSelectProjection(subQuery, out var projection))
                {
                    PushOperand(projection, node, walk, true);
                    PushBoundDerivedColumns(subQuery, projection, walk);
                    return;
                }
                // Only the rewrite walk sets this flag. The scan leaves an unresolvable subquery
                // unflagged and simply does not descend into it.
                if (walk.InspectUnprovenSubstring)
                    walk.UnprovenBackslash = true;
                return;
            }

            if (node is SqlFunctionExpr call && !IsOwnedRegexpFunction(call))
            {
                PushFunctionArguments(call, walk);
                return;
            }

            if (node is SqlTrimFunction trim)
                PushTrimOperands(trim, walk);
        }

        /// <summary>
        /// This is a case-insensitive match against five regexp name constants. A matching call is
        /// excluded from both the walk and the rebuild.
        /// </summary>
        private static bool IsOwnedRegexpFunction(SqlFunctionExpr function)
        {
            return FunctionArgumentUtils.CompareFunctionName(function, RegexReplace, StringComparison.OrdinalIgnoreCase)
                || FunctionArgumentUtils.CompareFunctionName(function, RegexSubstr, StringComparison.OrdinalIgnoreCase)
                || FunctionArgumentUtils.CompareFunctionName(function, RegexInstr, StringComparison.OrdinalIgnoreCase)
                || FunctionArgumentUtils.CompareFunctionName(function, RegexSimilar, StringComparison.OrdinalIgnoreCase)
                || FunctionArgumentUtils.CompareFunctionName(function, RegexLike, StringComparison.OrdinalIgnoreCase);
        }

        private static void PushFunctionArguments(SqlFunctionExpr function, PatternWalk walk)
        {
            // Argument expressions are pushed directly rather than their SqlArgument wrappers, so
            // the rewritten keys match the lookups in RewriteFunctionArguments.
            VisitCallArgumentExpressions(function, expr => PushOperand(expr, function, walk, true));
        }

        /// <summary>Visits the argument expressions of a call from the last to the first.</summary>
        private static void VisitCallArgumentExpressions(SqlFunctionExpr function, Action<SqlExpr> visit)
        {
            if (function.ArgumentList == null)
                return;

            var arguments = function.ArgumentList.Arguments;
            // Visiting from last to first means a stack-based caller pops the first argument
            // first.
            for (var i = arguments.Count - 1; i >= 0; i--)
            {
                if (arguments[i] is SqlArgument { Expr: { } argumentExpr })
                {
                    visit(argumentExpr);
                    continue;
                }
                // A composite argument is visited only through a plain SqlArgument with a non-null
                // Expr inside it; other argument kinds are skipped.
                if (arguments[i] is SqlCompositeArgument composite && composite.Argument.HasValue &&
                    composite.Argument.Value is SqlArgument { Expr: { } innerExpr })
                    visit(innerExpr);
            }
        }

        private static SqlExpr RewriteFunctionArguments(SqlFunctionExpr function, Dictionary<SqlExpr, SqlExpr> rewritten, T12ToSnowReplacerContext ctx)
        {
            if (function.ArgumentList == null)
                return function;

            // ToList makes a separate list, so entries can be replaced without touching the call's
            // own argument list.
            var arguments = function.ArgumentList.Arguments.ToList();
            var changed = false;
            for (var i = 0; i < arguments.Count; i++)
            {
                if (arguments[i] is SqlArgument { Expr: { } argumentExpr })
                {
                    var rebuiltExpr = RewrittenOrSame(argumentExpr, rewritten);
                    if (ReferenceEquals(rebuiltExpr, argumentExpr))
                        continue;
                    // A new argument wrapper is built around the rebuilt expression.
                    arguments[i] = Sql.Argument(rebuiltExpr);
                    changed = true;
                    continue;
                }
                if (arguments[i] is SqlCompositeArgument composite && composite.Argument.HasValue &&
                    composite.Argument.Value is SqlArgument { Expr: { } innerExpr })
                {
                    var rebuiltInner = RewrittenOrSame(innerExpr, rewritten);
                    if (!ReferenceEquals(rebuiltInner, innerExpr))
                    {
                        // Only the inner argument of the composite is replaced, and the other two
                        // parts are passed as null to Copy.
                        arguments[i] = composite.Copy(null, (Option<SqlArgumentBase>)Sql.Argument(rebuiltInner), null, ctx);
                        changed = true;
                    }
                }
            }

            // Returning the original when nothing changed preserves its identity for the parent's
            // ReferenceEquals checks.
            if (!changed)
                return function;

            var rebuiltFunction = function.Copy(null, Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)arguments), ctx);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(rebuiltFunction, function);
            return rebuiltFunction;
        }

        private static void PushTrimOperands(SqlTrimFunction trim, PatternWalk walk)
        {
            if (trim.Operands == null)
                return;

            // Trim characters are pushed only when IncludeTrimCharacter is set, which is true for
            // the scan but not for the rewrite walk.
            if (walk.IncludeTrimCharacter && trim.Operands.Specification.HasValue &&
                trim.Operands.Specification.Value is { } specification &&
                specification.Character.HasValue && specification.Character.Value is { } character)
                PushOperand(character, trim, walk, true);

            if (walk.IncludeTrimCharacter && trim is SfTrim snowflakeTrim && snowflakeTrim.Character.HasValue)
                PushOperand(snowflakeTrim.Character.Value, trim, walk, true);

            // The source is pushed last, so it pops before any trim character.
            PushOperand(trim.Operands.Source, trim, walk, true);
        }

        private static SqlExpr RewriteTrimOperands(SqlTrimFunction trim, Dictionary<SqlExpr, SqlExpr> rewritten, T12ToSnowReplacerContext ctx)
        {
            if (trim.Operands == null)
                return trim;

            // Only the specification character is checked here. An SfTrim's own Character goes to
            // RewriteSnowflakeTrim along with the rebuilt source.
            var source = RewrittenOrSame(trim.Operands.Source, rewritten);
            var specification = trim.Operands.Specification;
            var specificationChanged = false;
            if (specification.HasValue && specification.Value is { } spec &&
                spec.Character.HasValue && spec.Character.Value is { } character)
            {
                var rebuiltCharacter = RewrittenOrSame(character, rewritten);
                if (!ReferenceEquals(rebuiltCharacter, character))
                {
                    specification = spec.Copy(null, (Option<SqlExpr>)rebuiltCharacter, null, ctx);
                    specificationChanged = true;
                }
            }

            // An SfTrim never returns early, even when unchanged, so it always reaches
            // RewriteSnowflakeTrim.
            if (ReferenceEquals(source, trim.Operands.Source) && !specificationChanged && trim is not SfTrim)
                return trim;

            if (trim is SfTrim snowflakeTrim)
                return RewriteSnowflakeTrim(snowflakeTrim, source, rewritten, ctx);

            // The changed flag tells CopyTrimOperands whether to use the rebuilt specification
            // alongside the possibly rebuilt source.
            var operands = CopyTrimOperands(trim.Operands, specificationChanged, specification, source, ctx);
            var rebuiltTrim = trim.Copy(operands, ctx);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(rebuiltTrim, trim);
            return rebuiltTrim;
        }
    }
}
