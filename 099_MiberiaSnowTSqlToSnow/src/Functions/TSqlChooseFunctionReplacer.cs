/*
 * Rewrites Transact-SQL CHOOSE(index, v1, v2, ...) into CASE index WHEN 1 THEN v1 WHEN 2 THEN v2
 * ... END. The abstract replacer finds the source CHOOSE and its classification through
 * decorations, and accepts a call only when the recorded index conversion equals its subclass's
 * IndexConversion. It then stores the source data in a TSqlChooseFunctionReplacerContext that
 * NewNode receives. The three exported subclasses differ only in how they wrap the index:
 * unchanged, TRUNC(...) or CAST(... AS INT). Two marker replacers add an UnrecognizedFunction
 * issue instead, one keyed on CHOOSE and one keyed on any function whose name only normalizes to
 * CHOOSE.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    public abstract class TSqlChooseFunctionReplacer
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext, TSqlChooseFunctionReplacerContext>
    {
        /// <summary>
        /// Compared with the decorated classification in IsApplicable, so each subclass takes only
        /// calls classified with its own conversion.
        /// </summary>
        internal abstract TSqlChooseIndexConversion IndexConversion { get; }

        protected abstract override SqlExpr NewNode(
            SqlFunctionExpr node,
            TSqlToSnowContext ctx,
            ref TSqlChooseFunctionReplacerContext localCtx);

        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override object SelectionKey => "CHOOSE";

        protected override bool IsApplicable(
            SqlFunctionExpr node,
            TSqlToSnowContext context,
            out TSqlChooseFunctionReplacerContext localCtx)
        {
            // An out parameter must be assigned on every path, so a rejected call leaves the
            // default context.
            localCtx = default;
            // The call is rejected if any of these fails: a locator token must exist, the source
            // CHOOSE must be found and non-null, and its classification must be found and match.
            // Every argument must also be a plain SqlArgument, which keeps the later
            // Cast<SqlArgument> from throwing. The argument counts must be equal, because
            // BuildCaseExpression pairs translated and source arguments by position.
            if (context.LocatorToken is not { } locatorToken
                || !TSqlDecorations.TryGetChooseFunctionSource(
                    node,
                    context.ItemInstance,
                    locatorToken,
                    out var sourceNode)
                || sourceNode == null
                || !TSqlDecorations.TryGetChooseFunctionClassification(
                    sourceNode,
                    context.ItemInstance,
                    out var indexConversion,
                    out var armFamily,
                    out _,
                    out var isInsideHavingClause)
                || indexConversion != IndexConversion
                || node.ArgumentList.Arguments.Any(argument => argument is not SqlArgument)
                || node.ArgumentList.Arguments.Count != sourceNode.ArgumentList.Arguments.Count)
            {
                return false;
            }

            // Source argument expressions are captured once here; index 0 is the selector and the
            // rest are the values.
            var sourceArguments = sourceNode.ArgumentList.Arguments
                .Cast<SqlArgument>()
                .Select(argument => argument.Expr)
                .ToList();
            localCtx = new TSqlChooseFunctionReplacerContext(
                sourceNode,
                sourceArguments,
                armFamily,
                isInsideHavingClause);
            return true;
        }

        /// <summary>
        /// Argument 0 is the selector and each later argument i becomes WHEN i THEN argument i. For
        /// example, CHOOSE(x, 'a', 'b') has three arguments, so the loop runs for i = 1 and 2 and
        /// yields CASE index WHEN 1 THEN 'a' WHEN 2 THEN 'b' END. index is the possibly wrapped
        /// selector supplied by the subclass. At least the selector argument is expected, since the
        /// capacity and sourceArguments[0] rely on it.
        /// </summary>
        protected static SqlExpr BuildCaseExpression(
            SqlFunctionExpr node,
            TSqlChooseFunctionReplacerContext localCtx,
            SqlExpr index)
        {
            var sourceNode = localCtx.SourceNode;
            var sourceArguments = localCtx.SourceArguments;
            var translatedArguments = node.ArgumentList.Arguments
                .Cast<SqlArgument>()
                .Select(argument => argument.Expr)
                .ToList();
            var options = new List<SqlCaseOption>(translatedArguments.Count - 1);
            for (var i = 1; i < translatedArguments.Count; i++)
            {
                // The literal is the 1-based position, the same numbering CHOOSE uses for its
                // index.
                var index1 = Sql.SignedNumericLiteral(Sql.Literal(i), null);
                // WHEN i takes its location from source argument i-1, the argument just before the
                // value it introduces.
                var originalArgument = sourceNode.ArgumentList.Arguments[i - 1, forInternalUse: true];
                var sourceArgument = sourceArguments[i - 1];
                // For i = 1 the selector is compared through index rather than
                // translatedArguments[0], because the subclass may have wrapped it in TRUNC or
                // CAST.
                var caseTarget = i == 1 ? index : translatedArguments[i - 1];
                var whenKeyword = CopyWithLocationFrom(
                    Sql.Keyword(Keyword.When),
                    originalArgument,
                    preferSourceSpacing: PreservesInlineBoundary(sourceArgument, caseTarget),
                    forceFollowingNewLine: false);
                options.Add(Sql.CaseWhen(
                    whenKeyword,
                    index1,
                    Sql.Keyword(Keyword.Then),
                    translatedArguments[i]));
            }

            // If the selector is still a recognizable function call, a line break is forced after
            // CASE. CHOOSE selectors do not count, and neither do COUNT selectors outside a HAVING
            // clause.
            var startsWithPreservedCallableSelector =
                StartsWithPreservedCallableSelector(
                    sourceArguments[0],
                    index,
                    localCtx.IsInsideHavingClause);
            var caseKeyword = CopyWithLocationFrom(
                Sql.Keyword(Keyword.Case),
                sourceNode.Name.GetStart(),
                preferSourceSpacing: true,
                forceFollowingNewLine: startsWithPreservedCallableSelector);
            // END takes the location of the source's closing parenthesis. Source spacing is kept
            // only outside the Temporal arm family, and only when the last value still matches its
            // source.
            var closingKeyword = CopyWithLocationFrom(
                Sql.Keyword(Keyword.End_),
                sourceNode.ArgumentList.Rpar,
                preferSourceSpacing: localCtx.ArmFamily is not TSqlChooseArmFamily.Temporal
                    && PreservesInlineBoundary(sourceArguments[^1], translatedArguments[^1]));
            return Sql.CaseExpr(
                caseKeyword,
                index,
                Sequence.Create(options),
                closingKeyword);
        }

        /// <summary>
        /// Looks for the source expression inside the target, down to 32 levels of children; below
        /// that it gives up and returns false. A nested CHOOSE also matches a CASE with an operand
        /// whose option count plus one equals the CHOOSE argument count. That is the shape
        /// BuildCaseExpression produces: four arguments give three options.
        /// </summary>
        private static bool PreservesInlineBoundary(
            SqlExpr sourceExpression,
            ICompound targetExpression,
            int remainingDepth = 32)
        {
            if (sourceExpression is SqlFunctionExpr sourceFunction
                && IsChooseSelector(sourceFunction)
                && targetExpression is SqlCaseExpr targetCase
                && targetCase.Expr.HasValue
                && targetCase.CaseOption.Count + 1 == sourceFunction.ArgumentList.Arguments.Count)
            {
                return true;
            }

            // Equal runtime types already count as a match, so a literal also matches any other
            // literal of the same node type.
            if (targetExpression is SqlExpr targetSqlExpression
                && (ReferenceEquals(sourceExpression.GetType(), targetSqlExpression.GetType())
                    || ReferenceEquals(sourceExpression, targetSqlExpression)
                    || targetSqlExpression.SEquals(sourceExpression)))
            {
                return true;
            }

            return remainingDepth > 0
                && targetExpression.Children()
                    .Any(child => PreservesInlineBoundary(
                        sourceExpression,
                        child,
                        remainingDepth - 1));
        }

        /// <summary>
        /// True only when the selector kept its inline boundary and both source and target are
        /// function calls.
        /// </summary>
        private static bool StartsWithPreservedCallableSelector(
            SqlExpr sourceExpression,
            SqlExpr targetExpression,
            bool isInsideHavingClause)
        {
            if (!PreservesInlineBoundary(sourceExpression, targetExpression)
                || sourceExpression is not SqlFunctionExpr sourceFunction
                || targetExpression is not SqlFunctionExpr)
            {
                return false;
            }

            // COUNT is excluded unless the expression sits inside HAVING, where it still forces
            // the line break.
            return !IsChooseSelector(sourceFunction)
                && (!IsCountFunction(sourceFunction) || isInsideHavingClause);
        }

        private static bool IsCountFunction(SqlExpr expression)
        {
            // COUNT may appear either as an ANSI general set function or as an ordinary call whose
            // name is COUNT.
            if (expression is SqlGeneralSetFunctionAnsi
                {
                    ComputationalOperation.Kind: Keyword.Count
                })
            {
                return true;
            }

            return expression is SqlFunctionExpr functionExpression
                && TSqlFunctionIdentity.HasDirectAsciiName(functionExpression, "COUNT");
        }

        private static bool IsChooseSelector(SqlFunctionExpr node)
        {
            return TSqlFunctionIdentity.HasDirectAsciiName(node, "CHOOSE");
        }

        protected static SqlExpr GetTargetIndex(SqlFunctionExpr node)
        {
            // ToRegularArgument turns the first argument, the selector, into a regular argument
            // and returns its expression.
            return FunctionArgumentUtils.ToRegularArgument(node.ArgumentList.Arguments[0]).Expr;
        }

        private static TAtom CopyWithLocationFrom<TAtom>(
            TAtom atom,
            Atom source,
            bool preferSourceSpacing = true,
            bool forceFollowingNewLine = false)
            where TAtom : Atom
        {
            // Casts the copy back to TAtom and throws InvalidOperationException if the copy came
            // back as a different type.
            return atom.CopyWithLocationFrom(
                source,
                preferSourceSpacing,
                forceFollowingNewLine) as TAtom
                ?? throw new System.InvalidOperationException(
                    "Copying an atom must preserve its runtime type.");
        }
    }

    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlChooseIntegerIndexFunctionReplacer : TSqlChooseFunctionReplacer
    {
        /// <summary>
        /// With None, the selector is placed in the CASE operand exactly as translated.
        /// </summary>
        internal override TSqlChooseIndexConversion IndexConversion => TSqlChooseIndexConversion.None;

        protected override SqlExpr NewNode(
            SqlFunctionExpr node,
            TSqlToSnowContext ctx,
            ref TSqlChooseFunctionReplacerContext localCtx)
        {
            var index = GetTargetIndex(node);
            return BuildCaseExpression(node, localCtx, index);
        }
    }

    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlChooseTruncatedIndexFunctionReplacer : TSqlChooseFunctionReplacer
    {
        internal override TSqlChooseIndexConversion IndexConversion => TSqlChooseIndexConversion.Truncate;

        protected override SqlExpr NewNode(
            SqlFunctionExpr node,
            TSqlToSnowContext ctx,
            ref TSqlChooseFunctionReplacerContext localCtx)
        {
            var index = GetTargetIndex(node);
            // TRUNC(value) truncates toward zero, matching Transact-SQL CHOOSE's conversion
            // to integer. FLOOR would differ for negative decimal and floating values.
            var index1 = Sql.FunctionExpr(
                Sql.SingleNameExpr("TRUNC"),
                Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase> { Sql.Argument(index) }));
            return BuildCaseExpression(node, localCtx, index1);
        }
    }

    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlChooseCastIndexFunctionReplacer : TSqlChooseFunctionReplacer
    {
        internal override TSqlChooseIndexConversion IndexConversion => TSqlChooseIndexConversion.CastToInt;

        protected override SqlExpr NewNode(
            SqlFunctionExpr node,
            TSqlToSnowContext ctx,
            ref TSqlChooseFunctionReplacerContext localCtx)
        {
            // The cast to Choice is needed because CastOperand takes either a SqlExpr or an
            // implicitly typed value specification.
            var expr = (Choice<
                SqlExpr,
                SqlImplicitlyTypedValueSpecification
            >)GetTargetIndex(node);

            // For example, CHOOSE(x, 'a', 'b') becomes CASE CAST(x AS INT) WHEN 1 THEN 'a' WHEN 2
            // THEN 'b' END.
            var index = Sql.CastSpecification(
                Sql.CastOperand(expr),
                Sql.CastTargetType(
                    Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Int))));
            return BuildCaseExpression(node, localCtx, index);
        }
    }

    /// <summary>
    /// NewNode is sealed, so subclasses choose only the key, the priority and the applicability
    /// test. The node is returned unchanged apart from the issue decoration.
    /// </summary>
    public abstract class TSqlChooseFunctionMarkerReplacer
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        protected sealed override SqlExpr NewNode(
            SqlFunctionExpr node,
            TSqlToSnowContext ctx)
        {
            // The literal CHOOSE is reported instead of the node's own name, so variant spellings
            // caught by the fallback also appear as CHOOSE.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnrecognizedFunction,
                CommentPos.Above, "CHOOSE");
            return node;
        }
    }

    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlUnsupportedChooseFunctionReplacer : TSqlChooseFunctionMarkerReplacer
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override object SelectionKey => "CHOOSE";
    }

    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlChooseFunctionFallbackReplacer : TSqlChooseFunctionMarkerReplacer
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <summary>
        /// AnyKey makes this delegate a candidate for every function call, which leaves all
        /// filtering to IsApplicable.
        /// </summary>
        protected override object SelectionKey => ExtensibleAstDelegate<SqlFunctionExpr, TSqlToSnowContext>.AnyKey;

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Calls whose name passes the direct ASCII CHOOSE test are excluded here, so this
            // delegate sees only calls that reach CHOOSE through normalization.
            return node.Name is ISqlName name && !TSqlFunctionIdentity.HasDirectAsciiName(node, "CHOOSE") && IsChooseNeighbor(
                name.GetName(NameFormat.Raw));
        }

        private static bool IsChooseNeighbor(string rawName)
        {
            // Compatibility normalization plus removal of combining marks and format characters
            // makes full-width letters, accented forms and zero-width characters still compare as
            // CHOOSE. Only a name equal to CHOOSE after this normalization matches.
            var comparableName = string.Concat(CommonUtils.StripIdentifierDelimiters(rawName)
                .Normalize(NormalizationForm.FormKD)
                .EnumerateRunes()
                .Where(rune =>
                {
                    var category = Rune.GetUnicodeCategory(rune);
                    return category is not (
                        UnicodeCategory.NonSpacingMark
                        or UnicodeCategory.SpacingCombiningMark
                        or UnicodeCategory.EnclosingMark
                        or UnicodeCategory.Format);
                }));
            // The comparison ignores case, so a lowercase spelling that survives normalization
            // also matches.
            return string.Equals(comparableName, "CHOOSE", StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Carries the per-call data from IsApplicable to NewNode, so the decorations are looked up
    /// only once.
    /// </summary>
    public readonly struct TSqlChooseFunctionReplacerContext
    {
        internal TSqlChooseFunctionReplacerContext(
            SqlFunctionExpr sourceNode,
            List<SqlExpr> sourceArguments,
            TSqlChooseArmFamily armFamily,
            bool isInsideHavingClause)
        {
            SourceNode = sourceNode;
            SourceArguments = sourceArguments;
            ArmFamily = armFamily;
            IsInsideHavingClause = isInsideHavingClause;
        }

        internal SqlFunctionExpr SourceNode { get; }

        /// <summary>
        /// Kept parallel to SourceNode's arguments; both have the same count as the translated
        /// call.
        /// </summary>
        internal List<SqlExpr> SourceArguments { get; }

        /// <summary>
        /// Read when building END; the Temporal family turns off source spacing there.
        /// </summary>
        internal TSqlChooseArmFamily ArmFamily { get; }

        /// <summary>
        /// Lets a COUNT selector force a line break after CASE when the call sits in HAVING.
        /// </summary>
        internal bool IsInsideHavingClause { get; }
    }
}
