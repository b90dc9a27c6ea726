/*
 * Builds a matcher for each kind of Scala syntax node, covering for, if, try and loop expressions,
 * patterns, lambdas and blocks, all by one recipe. Each method casts the incoming ICompound to its
 * exact node type and asks the shared Prepare helpers for one matcher per child. It then passes
 * those child matchers to the Factory creation method of the same name, so the matcher tree nests
 * exactly as the node tree does. Compound children go through PrepareTypeMatcher, token children
 * through PrepareAtomValueMatcher, lists through the two sequence helpers, and optional children
 * through PrepareOptionTypeMatcher. The same context object is handed to every child call.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Scala.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Every method here is virtual, so a derived processor can change how one node kind
        /// becomes a matcher while all the others keep this default recipe.
        /// </summary>
        public virtual IMatcher PrepareEnumeratorClauseParMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // A node of any other type makes this cast throw InvalidCastException. No method in
            // this file falls back to returning null or a default matcher.
            var p = (SclEnumeratorClausePar)xP;
            return Factory.CreateSclEnumeratorClauseParMatcher(PrepareTypeMatcher(p.Enumerators, ctxt));
        }

        public virtual IMatcher PrepareForExpr1Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclForExpr1)xP;
            // Yield is an optional token, so its matcher comes from PrepareAtomValueMatcher and is
            // wrapped with false as the flag. Optional compound children, such as Else in the if
            // expression below, are wrapped with true instead. Every optional child in this file
            // follows that split. When Yield has no value, the wrapper receives null in place of a
            // matcher, so the factory still gets three arguments.
            return Factory.CreateSclForExpr1Matcher(PrepareTypeMatcher(p.EnumeratorClause, ctxt), PrepareOptionTypeMatcher(false, p.Yield.HasValue ? PrepareAtomValueMatcher(p.Yield.Value, ctxt) : null), PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PrepareElseClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclElseClause)xP;
            // Semi is a required token here and is read directly. The optional Semi of the
            // generator guard goes through a HasValue check instead.
            return Factory.CreateSclElseClauseMatcher(PrepareAtomValueMatcher(p.Semi, ctxt), PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PrepareIfExpr1Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclIfExpr1)xP;
            // C# evaluates arguments left to right, so the children are prepared in this order:
            // condition, then-branch, the optional else and the TailExprs list. An absent Else
            // still produces PrepareOptionTypeMatcher(true, null) rather than dropping the
            // argument, so the factory always receives four matchers.
            return Factory.CreateSclIfExpr1Matcher(PrepareTypeMatcher(p.ConditionExpr, ctxt), PrepareTypeMatcher(p.ThenExpr, ctxt), PrepareOptionTypeMatcher(true, p.Else.HasValue ? PrepareTypeMatcher(p.Else.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(p.TailExprs, ctxt));
        }

        public virtual IMatcher PrepareExpr1PostfixAscriptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclExpr1PostfixAscription)xP;
            // The three Expr1Postfix variants all prepare PostfixExpr first. This one adds the
            // Ascription child, the Match variant adds CaseClauses, and the plain variant has
            // nothing more, so only the node type tells them apart.
            return Factory.CreateSclExpr1PostfixAscriptionMatcher(PrepareTypeMatcher(p.PostfixExpr, ctxt), PrepareTypeMatcher(p.Ascription, ctxt));
        }

        public virtual IMatcher PrepareExpr1PostfixExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclExpr1PostfixExpr)xP;
            return Factory.CreateSclExpr1PostfixExprMatcher(PrepareTypeMatcher(p.PostfixExpr, ctxt));
        }

        public virtual IMatcher PrepareExpr1PostfixMatchMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclExpr1PostfixMatch)xP;
            return Factory.CreateSclExpr1PostfixMatchMatcher(PrepareTypeMatcher(p.PostfixExpr, ctxt), PrepareTypeMatcher(p.CaseClauses, ctxt));
        }

        public virtual IMatcher PrepareArgAssignExpr1Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclArgAssignExpr1)xP;
            // All three children are required compounds, so no option wrapping is needed. The
            // argument order matches the factory's parameter order, and swapping two would pair a
            // matcher with the wrong child.
            return Factory.CreateSclArgAssignExpr1Matcher(PrepareTypeMatcher(p.SimpleExpr, ctxt), PrepareTypeMatcher(p.ParArgExprs, ctxt), PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PrepareDoExpr1Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclDoExpr1)xP;
            // The body comes before the Semi token and the condition. This order must match the
            // factory's parameter order exactly, just as in the while matcher below, where the
            // condition comes first.
            return Factory.CreateSclDoExpr1Matcher(PrepareTypeMatcher(p.Expr, ctxt), PrepareAtomValueMatcher(p.Semi, ctxt), PrepareTypeMatcher(p.ConditionExpr, ctxt));
        }

        public virtual IMatcher PrepareIdAssignExpr1Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclIdAssignExpr1)xP;
            // SimpleExpr is optional and comes first. When it is absent, the factory receives an
            // option built from null, followed by the Id and Expr matchers.
            return Factory.CreateSclIdAssignExpr1Matcher(PrepareOptionTypeMatcher(true, p.SimpleExpr.HasValue ? PrepareTypeMatcher(p.SimpleExpr.Value, ctxt) : null), PrepareAtomValueMatcher(p.Id, ctxt), PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PrepareReturnExpr1Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclReturnExpr1)xP;
            // The only child is optional, so with no Expr the returned matcher wraps nothing but
            // PrepareOptionTypeMatcher(true, null).
            return Factory.CreateSclReturnExpr1Matcher(PrepareOptionTypeMatcher(true, p.Expr.HasValue ? PrepareTypeMatcher(p.Expr.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareThrowExpr1Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclThrowExpr1)xP;
            return Factory.CreateSclThrowExpr1Matcher(PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PrepareWhileExpr1Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclWhileExpr1)xP;
            return Factory.CreateSclWhileExpr1Matcher(PrepareTypeMatcher(p.ConditionExpr, ctxt), PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PrepareCatchClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclCatchClause)xP;
            // CaseClauses is prepared as a single compound child, not through the sequence helper,
            // the same way as in the postfix match matcher above.
            return Factory.CreateSclCatchClauseMatcher(PrepareTypeMatcher(p.CaseClauses, ctxt));
        }

        public virtual IMatcher PrepareFinallyClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclFinallyClause)xP;
            return Factory.CreateSclFinallyClauseMatcher(PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PrepareTryExpr1Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclTryExpr1)xP;
            // The catch and finally clauses are optional independently of each other. With neither
            // present, the factory gets the try-clause matcher plus two options built from null.
            return Factory.CreateSclTryExpr1Matcher(PrepareTypeMatcher(p.TryClause, ctxt), PrepareOptionTypeMatcher(true, p.CatchClause.HasValue ? PrepareTypeMatcher(p.CatchClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, p.FinallyClause.HasValue ? PrepareTypeMatcher(p.FinallyClause.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareTryClauseBlockMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclTryClauseBlock)xP;
            // A try clause is either a block or a plain expression. Each form is its own node kind
            // with its own factory method, prepared here and in the next method.
            return Factory.CreateSclTryClauseBlockMatcher(PrepareTypeMatcher(p.Block, ctxt));
        }

        public virtual IMatcher PrepareTryClauseExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclTryClauseExpr)xP;
            return Factory.CreateSclTryClauseExprMatcher(PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PrepareExprLambdaBindingsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclExprLambdaBindings)xP;
            // NewLines is a list of tokens, so it goes through the atom sequence helper rather
            // than the compound one used for Stats or TailExprs.
            return Factory.CreateSclExprLambdaBindingsMatcher(PrepareTypeMatcher(p.Bindings, ctxt), PrepareAtomSequenceTypeMatcher(p.NewLines, ctxt), PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PrepareExprLambdaIdMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclExprLambdaId)xP;
            // This prepares five children in order. For a node with no Implicit and no ColonType,
            // the factory receives option(false, null), the Id matcher, option(true, null), the
            // NewLines sequence matcher and the Expr matcher.
            return Factory.CreateSclExprLambdaIdMatcher(PrepareOptionTypeMatcher(false, p.Implicit.HasValue ? PrepareAtomValueMatcher(p.Implicit.Value, ctxt) : null), PrepareAtomValueMatcher(p.Id, ctxt), PrepareOptionTypeMatcher(true, p.ColonType.HasValue ? PrepareTypeMatcher(p.ColonType.Value, ctxt) : null), PrepareAtomSequenceTypeMatcher(p.NewLines, ctxt), PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PrepareExprLambdaUnderscoreMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclExprLambdaUnderscore)xP;
            return Factory.CreateSclExprLambdaUnderscoreMatcher(PrepareAtomSequenceTypeMatcher(p.NewLines, ctxt), PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PrepareExprExpr1Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclExprExpr1)xP;
            // This has the same shape as the underscore lambda above, a NewLines token list
            // followed by one Expr. The two differ only in node type and factory method.
            return Factory.CreateSclExprExpr1Matcher(PrepareAtomSequenceTypeMatcher(p.NewLines, ctxt), PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PrepareGeneratorGuardMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclGeneratorGuard)xP;
            // Here Semi is optional and wrapped with false, while the pattern generator below
            // reads its Semi as a required token.
            return Factory.CreateSclGeneratorGuardMatcher(PrepareOptionTypeMatcher(false, p.Semi.HasValue ? PrepareAtomValueMatcher(p.Semi.Value, ctxt) : null), PrepareTypeMatcher(p.Guard, ctxt));
        }

        public virtual IMatcher PrepareGeneratorPattern1Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclGeneratorPattern1)xP;
            return Factory.CreateSclGeneratorPattern1Matcher(PrepareAtomValueMatcher(p.Semi, ctxt), PrepareTypeMatcher(p.Pattern1, ctxt), PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PrepareBitNotMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclBitNot)xP;
            // BitNot, Negative, Not, Positive and PrefixSimpleExpr each wrap exactly one Expr
            // matcher. The resulting matchers differ only in which factory method builds them.
            return Factory.CreateSclBitNotMatcher(PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PrepareNegativeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclNegative)xP;
            return Factory.CreateSclNegativeMatcher(PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PrepareNotMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclNot)xP;
            return Factory.CreateSclNotMatcher(PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PreparePositiveMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclPositive)xP;
            return Factory.CreateSclPositiveMatcher(PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PreparePrefixSimpleExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclPrefixSimpleExpr)xP;
            return Factory.CreateSclPrefixSimpleExprMatcher(PrepareTypeMatcher(p.Expr, ctxt));
        }

        public virtual IMatcher PreparePattern1IdMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclPattern1Id)xP;
            // Both Id and TypePat are required here. The underscore form below keeps TypePat and
            // has no Id at all.
            return Factory.CreateSclPattern1IdMatcher(PrepareAtomValueMatcher(p.Id, ctxt), PrepareTypeMatcher(p.TypePat, ctxt));
        }

        public virtual IMatcher PreparePattern1Pattern2Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclPattern1Pattern2)xP;
            return Factory.CreateSclPattern1Pattern2Matcher(PrepareTypeMatcher(p.Pattern2, ctxt));
        }

        public virtual IMatcher PreparePattern1UnderscoreMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclPattern1Underscore)xP;
            return Factory.CreateSclPattern1UnderscoreMatcher(PrepareTypeMatcher(p.TypePat, ctxt));
        }

        public virtual IMatcher PreparePattern2IdMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclPattern2Id)xP;
            // Id is required, At is an optional token and Pattern3 is an optional compound, so the
            // two options use the flags false and true respectively.
            return Factory.CreateSclPattern2IdMatcher(PrepareAtomValueMatcher(p.Id, ctxt), PrepareOptionTypeMatcher(false, p.At.HasValue ? PrepareAtomValueMatcher(p.At.Value, ctxt) : null), PrepareOptionTypeMatcher(true, p.Pattern3.HasValue ? PrepareTypeMatcher(p.Pattern3.Value, ctxt) : null));
        }

        public virtual IMatcher PreparePattern2Pattern3Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclPattern2Pattern3)xP;
            return Factory.CreateSclPattern2Pattern3Matcher(PrepareTypeMatcher(p.Pattern3, ctxt));
        }

        public virtual IMatcher PrepareIdSimplePatternMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclIdSimplePattern)xP;
            return Factory.CreateSclIdSimplePatternMatcher(PrepareAtomValueMatcher(p.Id, ctxt), PrepareTypeMatcher(p.SimplePattern, ctxt));
        }

        public virtual IMatcher PreparePattern3Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclPattern3)xP;
            // A leading SimplePattern is followed by SimplePatternSeq, which is prepared as a list
            // of compound children.
            return Factory.CreateSclPattern3Matcher(PrepareTypeMatcher(p.SimplePattern, ctxt), PrepareCompoundSequenceTypeMatcher(p.SimplePatternSeq, ctxt));
        }

        public virtual IMatcher PreparePatternsPatternMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclPatternsPattern)xP;
            // CommaPatterns is optional, and that node in turn prepares its own Patterns child.
            // Nested pattern lists are therefore handled by recursion through PrepareTypeMatcher
            // rather than by a loop here.
            return Factory.CreateSclPatternsPatternMatcher(PrepareTypeMatcher(p.Pattern, ctxt), PrepareOptionTypeMatcher(true, p.CommaPatterns.HasValue ? PrepareTypeMatcher(p.CommaPatterns.Value, ctxt) : null));
        }

        public virtual IMatcher PreparePatternsWildcardMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast result is discarded and serves only to make the node type check throw on a
            // mismatch. The node has no children, so the factory takes no arguments.
            _ = (SclPatternsWildcard)xP;
            return Factory.CreateSclPatternsWildcardMatcher();
        }

        public virtual IMatcher PrepareCommaPatternsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclCommaPatterns)xP;
            return Factory.CreateSclCommaPatternsMatcher(PrepareTypeMatcher(p.Patterns, ctxt));
        }

        public virtual IMatcher PrepareIdAtMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclIdAt)xP;
            return Factory.CreateSclIdAtMatcher(PrepareAtomValueMatcher(p.Id, ctxt));
        }

        public virtual IMatcher PreparePatternMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclPattern)xP;
            // PatternSeq holds all the alternatives as one list of compound children, so a single
            // sequence matcher covers them.
            return Factory.CreateSclPatternMatcher(PrepareCompoundSequenceTypeMatcher(p.PatternSeq, ctxt));
        }

        public virtual IMatcher PreparePatternsCommaMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclPatternsComma)xP;
            return Factory.CreateSclPatternsCommaMatcher(PrepareTypeMatcher(p.Patterns, ctxt));
        }

        public virtual IMatcher PrepareSimplePatternLiteralMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclSimplePatternLiteral)xP;
            return Factory.CreateSclSimplePatternLiteralMatcher(PrepareTypeMatcher(p.Literal, ctxt));
        }

        public virtual IMatcher PrepareSimplePatternPatternsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclSimplePatternPatterns)xP;
            return Factory.CreateSclSimplePatternPatternsMatcher(PrepareOptionTypeMatcher(true, p.Patterns.HasValue ? PrepareTypeMatcher(p.Patterns.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareSimplePatternStableIdMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclSimplePatternStableId)xP;
            // Only the StableId child is prepared. The variants below add an optional Patterns
            // list, or an optional PatternsComma and IdAt pair.
            return Factory.CreateSclSimplePatternStableIdMatcher(PrepareTypeMatcher(p.StableId, ctxt));
        }

        public virtual IMatcher PrepareSimplePatternStableIdPatternsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclSimplePatternStableIdPatterns)xP;
            return Factory.CreateSclSimplePatternStableIdPatternsMatcher(PrepareTypeMatcher(p.StableId, ctxt), PrepareOptionTypeMatcher(true, p.Patterns.HasValue ? PrepareTypeMatcher(p.Patterns.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareSimplePatternStableIdPatternsWildcardMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclSimplePatternStableIdPatternsWildcard)xP;
            // StableId is required, while PatternsComma and IdAt are each optional compounds. Any
            // mix of present and absent children yields three matchers, with null-based options
            // standing in for the missing ones.
            return Factory.CreateSclSimplePatternStableIdPatternsWildcardMatcher(PrepareTypeMatcher(p.StableId, ctxt), PrepareOptionTypeMatcher(true, p.PatternsComma.HasValue ? PrepareTypeMatcher(p.PatternsComma.Value, ctxt) : null), PrepareOptionTypeMatcher(true, p.IdAt.HasValue ? PrepareTypeMatcher(p.IdAt.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareSimplePatternUnderscoreMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SclSimplePatternUnderscore)xP;
            // As with the patterns wildcard, the discarded cast only checks the node type, and the
            // factory gets no child matchers.
            return Factory.CreateSclSimplePatternUnderscoreMatcher();
        }

        public virtual IMatcher PrepareResultExprBlockBindingsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclResultExprBlockBindings)xP;
            return Factory.CreateSclResultExprBlockBindingsMatcher(PrepareTypeMatcher(p.Bindings, ctxt), PrepareTypeMatcher(p.Block, ctxt));
        }

        public virtual IMatcher PrepareResultExprBlockCompoundTypeIdMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclResultExprBlockCompoundTypeId)xP;
            // Of the four children, only Implicit is optional, and it is a token, so it is wrapped
            // with false. Id, CompoundType and Block are always prepared.
            return Factory.CreateSclResultExprBlockCompoundTypeIdMatcher(PrepareOptionTypeMatcher(false, p.Implicit.HasValue ? PrepareAtomValueMatcher(p.Implicit.Value, ctxt) : null), PrepareAtomValueMatcher(p.Id, ctxt), PrepareTypeMatcher(p.CompoundType, ctxt), PrepareTypeMatcher(p.Block, ctxt));
        }

        public virtual IMatcher PrepareResultExprBlockCompoundTypeUnderscoreMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclResultExprBlockCompoundTypeUnderscore)xP;
            return Factory.CreateSclResultExprBlockCompoundTypeUnderscoreMatcher(PrepareTypeMatcher(p.CompoundType, ctxt), PrepareTypeMatcher(p.Block, ctxt));
        }

        public virtual IMatcher PrepareResultExprExpr1Matcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclResultExprExpr1)xP;
            return Factory.CreateSclResultExprExpr1Matcher(PrepareTypeMatcher(p.Expr1, ctxt));
        }

        public virtual IMatcher PrepareBlockMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var p = (SclBlock)xP;
            // Stats goes through the compound sequence helper and Result is optional. A block with
            // no Result still gets an option matcher built from null, so the factory receives two
            // matchers in every case.
            return Factory.CreateSclBlockMatcher(PrepareCompoundSequenceTypeMatcher(p.Stats, ctxt), PrepareOptionTypeMatcher(true, p.Result.HasValue ? PrepareTypeMatcher(p.Result.Value, ctxt) : null));
        }
    }
}
