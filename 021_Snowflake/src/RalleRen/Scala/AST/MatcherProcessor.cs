/*
 * Defines, for each of several Scala syntax-tree node types, a matcher that tests a node against a
 * pattern built from one sub-matcher per child property. Each matcher first checks the node's
 * runtime type, then visits the node's properties in a fixed order. Match returns one combined
 * result and stops at the first failing property. MultiMatchCompound is a lazy iterator that
 * threads a binding set from property to property through nested loops and yields every way the
 * whole node can match. GenerateMatchinePattern writes the same property order back out as text,
 * so within each class every method it defines visits the properties in the same order.
 */
#pragma warning disable CS0168, CS0219, CS8618, CS8632, CS8600, CS8602, CS8604, CS8622, CS8618, CS8619, CS8620, CS8629, SA1005, SA1009, SA1011, SA1025, SA1107, SA1117, SA1127, SA1128, SA1129, SA1137, 8981
#nullable disable
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST
{
    namespace AMG
    {
        public abstract partial class MatcherProcessor : BaseMatcherProcessor
        {
            public partial class SclCaseClauseMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Enumerates every binding set under which a case clause matches: each Pattern
                /// result feeds the Guard step, each Guard result feeds the Block step, and every
                /// Block result is yielded. A node of any other type yields nothing. Because the
                /// method is an iterator, later alternatives are computed only when the caller asks
                /// for more.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    // bs carries the bindings forward. Each outer iteration resets it from its own
                    // candidate, so one Pattern alternative never continues from another
                    // alternative's bindings.
                    var bs = currBs;

                    if (compound is SclCaseClause appended0)
                    {
                        foreach (var bs0 in PatternPropMatcher.MultiMatchCompound(appended0.Pattern, bs, ctxt))
                        {
                            bs = bs0;
                            IEnumerable<IMatchResult> patternPropIter0;
                            // The Guard is optional on both sides, giving four cases. If it is
                            // present and specified, the guard matcher runs. If it is absent and
                            // unspecified, the current bindings pass through as a one-element
                            // sequence. Present but unspecified, or specified but absent, is a
                            // mismatch. The test does not depend on bs, so the first Pattern
                            // candidate already decides it, and break then leaves the outer loop
                            // with nothing yielded.
                            if (appended0.Guard.HasValue && GuardPropMatcher.Specified)
                                patternPropIter0 = GuardPropMatcher.Matcher.MultiMatchCompound(appended0.Guard.Value, bs, ctxt);
                            else if (!appended0.Guard.HasValue && !GuardPropMatcher.Specified)
                                patternPropIter0 = MatchResult.SingleElementSequence(bs);
                            else
                                break;

                            foreach (var bs1 in patternPropIter0)
                            {
                                bs = bs1;
                                IEnumerable<IMatchResult> patternPropIter1;
                                // The optional Block follows the same four-way rule. yield break
                                // ends the whole iterator. Since the test ignores bs, it fires on
                                // the first Guard candidate before anything is yielded. Example: a
                                // clause that has a Block, tested against a pattern that leaves
                                // Block unspecified, yields no results even when Pattern and Guard
                                // both matched.
                                if (appended0.Block.HasValue && BlockPropMatcher.Specified)
                                    patternPropIter1 = BlockPropMatcher.Matcher.MultiMatchCompound(appended0.Block.Value, bs, ctxt);
                                else if (!appended0.Block.HasValue && !BlockPropMatcher.Specified)
                                    patternPropIter1 = MatchResult.SingleElementSequence(bs);
                                else
                                    yield break;

                                // Each Block result is a complete match of the clause and is
                                // handed to the caller as soon as it is found.
                                foreach (var bs2 in patternPropIter1)
                                {
                                    bs = bs2;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
                /// <summary>
                /// Writes the clause pattern as text. It emits the type name with the placeholder
                /// _, then one parenthesised group of the form @`_.Prop` : followed by the
                /// sub-pattern for each property. The groups are joined with &amp; in the order
                /// Pattern, Guard, Block, and each sub-matcher appends its own text in place.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclCaseClause _");
                    builder.Append(": (");
                    
                    builder.Append("(");
                    builder.Append("@`_.Pattern` :");
                    PatternPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Guard` :");
                    GuardPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Block` :");
                    BlockPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    // Closes the property list opened by ": (" and then the group opened first.
                    // The result looks like (SclCaseClause _: ((@`_.Pattern` :P)&(@`_.Guard`
                    // :G)&(@`_.Block` :B))), where P, G and B are the sub-matchers' text.
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matches a case-clause list node by handing its only property, the CaseClauses list,
            /// to a sequence matcher over SclCaseClause elements.
            /// </summary>
            public class SclCaseClausesMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Sequence matcher for the whole CaseClauses list; it is set once by the
                /// constructor and used by all three methods.
                /// </summary>
                private ISeqMatcher<SclCaseClause> CaseClausesPropMatcher;
                public SclCaseClausesMatcher(
                    ISeqMatcher<SclCaseClause> CaseClausesPropMatcher)
                {
                    this.CaseClausesPropMatcher = CaseClausesPropMatcher;
                }
                /// <summary>
                /// Single-result test. It fails with MatchResult.Fail for any node that is not
                /// SclCaseClauses. Otherwise it calls the sequence matcher with 0 and the full
                /// list, returning a failure unchanged or a success combined with it.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is SclCaseClauses obj0)
                    {
                        // Starting from a plain success lets Combine merge each property's result
                        // in turn; with only one property there is a single combine step.
                        IMatchResult result = new MatchResult(true);
                        IMatchResult subresult;
                        subresult = CaseClausesPropMatcher.Match(0, obj0.CaseClauses);
                        if (!subresult.Success)
                            return subresult;
                        result = result.Combine(subresult);
                        return result;
                    }
                    
                    return MatchResult.Fail;
                }
                /// <summary>
                /// Yields each binding set the sequence matcher produces for the list, starting
                /// from currBs; a node of another type yields nothing.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;

                    if (compound is SclCaseClauses appended0)
                    {
                        foreach (var bs0 in CaseClausesPropMatcher.MultiMatch(0, appended0.CaseClauses, bs, ctxt))
                        {
                            bs = bs0;
                            yield return bs;
                        }
                    }
                }
                /// <summary>
                /// Produces (SclCaseClauses _: ((@`_.CaseClauses` :S))), where S is the text
                /// written by the sequence matcher.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclCaseClauses _");
                    builder.Append(": (");
                    
                    builder.Append("(");
                    builder.Append("@`_.CaseClauses` :");
                    CaseClausesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Same shape as the case-clause list matcher, applied to the Generators list of an
            /// SclEnumerators node.
            /// </summary>
            public class SclEnumeratorsMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Sequence matcher over the SclGenerator elements of the Generators list; it is
                /// assigned only in the constructor.
                /// </summary>
                private ISeqMatcher<SclGenerator> GeneratorsPropMatcher;
                public SclEnumeratorsMatcher(
                    ISeqMatcher<SclGenerator> GeneratorsPropMatcher)
                {
                    this.GeneratorsPropMatcher = GeneratorsPropMatcher;
                }
                /// <summary>
                /// Fails for other node types. For SclEnumerators, the Generators sequence matcher
                /// alone decides the outcome.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is SclEnumerators obj0)
                    {
                        IMatchResult result = new MatchResult(true);
                        IMatchResult subresult;
                        subresult = GeneratorsPropMatcher.Match(0, obj0.Generators);
                        // A failed subresult is returned as it is rather than replaced by
                        // MatchResult.Fail, so whatever the sequence matcher reported reaches the
                        // caller.
                        if (!subresult.Success)
                            return subresult;
                        result = result.Combine(subresult);
                        return result;
                    }
                    
                    return MatchResult.Fail;
                }
                /// <summary>
                /// Each binding set from the sequence matcher is a complete match of the node and
                /// is yielded directly.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;

                    if (compound is SclEnumerators appended0)
                    {
                        foreach (var bs0 in GeneratorsPropMatcher.MultiMatch(0, appended0.Generators, bs, ctxt))
                        {
                            bs = bs0;
                            yield return bs;
                        }
                    }
                }
                /// <summary>
                /// Produces (SclEnumerators _: ((@`_.Generators` :S))), where S is the sequence
                /// matcher's text.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclEnumerators _");
                    builder.Append(": (");
                    
                    builder.Append("(");
                    builder.Append("@`_.Generators` :");
                    GeneratorsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matches an expression-list node by its Exprs list, delegated to a sequence matcher
            /// over SclExpr elements.
            /// </summary>
            public class SclExprsMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Sequence matcher for the Exprs list, assigned once in the constructor.
                /// </summary>
                private ISeqMatcher<SclExpr> ExprsPropMatcher;
                public SclExprsMatcher(
                    ISeqMatcher<SclExpr> ExprsPropMatcher)
                {
                    this.ExprsPropMatcher = ExprsPropMatcher;
                }
                /// <summary>
                /// Fails for other node types; otherwise it returns the sequence matcher's failure
                /// unchanged, or a success combined with its result.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is SclExprs obj0)
                    {
                        IMatchResult result = new MatchResult(true);
                        IMatchResult subresult;
                        subresult = ExprsPropMatcher.Match(0, obj0.Exprs);
                        if (!subresult.Success)
                            return subresult;
                        result = result.Combine(subresult);
                        return result;
                    }
                    
                    return MatchResult.Fail;
                }
                /// <summary>
                /// Yields every binding set the Exprs sequence matcher finds, extending currBs; a
                /// non-SclExprs node yields nothing.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;

                    if (compound is SclExprs appended0)
                    {
                        foreach (var bs0 in ExprsPropMatcher.MultiMatch(0, appended0.Exprs, bs, ctxt))
                        {
                            bs = bs0;
                            yield return bs;
                        }
                    }
                }
                /// <summary>
                /// Produces (SclExprs _: ((@`_.Exprs` :S))), where S is the sequence matcher's
                /// text.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclExprs _");
                    builder.Append(": (");
                    
                    builder.Append("(");
                    builder.Append("@`_.Exprs` :");
                    ExprsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matches a generator node through three properties in a fixed order: Pattern1 and
            /// Expr with plain matchers, and the GeneratorClause list with a sequence matcher.
            /// </summary>
            public class SclGeneratorMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Matcher for the Pattern1 child node; this is the first property tested in every
                /// method.
                /// </summary>
                private IMatcher Pattern1PropMatcher;
                private IMatcher ExprPropMatcher;
                /// <summary>
                /// Sequence matcher over the SclGeneratorClause elements of the GeneratorClause
                /// list; this is the last property tested.
                /// </summary>
                private ISeqMatcher<SclGeneratorClause> GeneratorClausePropMatcher;
                public SclGeneratorMatcher(
                    IMatcher Pattern1PropMatcher,
                    IMatcher ExprPropMatcher,
                    ISeqMatcher<SclGeneratorClause> GeneratorClausePropMatcher)
                {
                    this.Pattern1PropMatcher = Pattern1PropMatcher;
                    this.ExprPropMatcher = ExprPropMatcher;
                    this.GeneratorClausePropMatcher = GeneratorClausePropMatcher;
                }
                /// <summary>
                /// Checks Pattern1, then Expr, then the GeneratorClause list, and returns at the
                /// first failure, so later properties are not examined. Example: if Pattern1 fails,
                /// its subresult is returned and Expr is never looked at. If all three succeed, the
                /// result is a success combined with the three subresults in that order.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is SclGenerator obj0)
                    {
                        IMatchResult result = new MatchResult(true);
                        IMatchResult subresult;
                        // Child nodes go through MatchCompound, while the list property goes
                        // through the sequence matcher's Match with 0 and the list.
                        subresult = Pattern1PropMatcher.MatchCompound(obj0.Pattern1);
                        if (!subresult.Success)
                            return subresult;
                        result = result.Combine(subresult);
                        subresult = ExprPropMatcher.MatchCompound(obj0.Expr);
                        if (!subresult.Success)
                            return subresult;
                        result = result.Combine(subresult);
                        subresult = GeneratorClausePropMatcher.Match(0, obj0.GeneratorClause);
                        if (!subresult.Success)
                            return subresult;
                        result = result.Combine(subresult);
                        return result;
                    }
                    
                    return MatchResult.Fail;
                }
                /// <summary>
                /// Three nested loops form a backtracking search: each Pattern1 binding is tried
                /// against Expr, and each of those against the GeneratorClause list. Example: if
                /// Pattern1 gives 2 results, each gives 1 Expr result, and each of those gives 3
                /// list results, the caller can draw up to 6 binding sets.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;

                    if (compound is SclGenerator appended0)
                    {
                        foreach (var bs0 in Pattern1PropMatcher.MultiMatchCompound(appended0.Pattern1, bs, ctxt))
                        {
                            // Setting bs before each deeper call means the next property is
                            // matched only under the bindings of the current alternative.
                            bs = bs0;
                            foreach (var bs1 in ExprPropMatcher.MultiMatchCompound(appended0.Expr, bs, ctxt))
                            {
                                bs = bs1;
                                foreach (var bs2 in GeneratorClausePropMatcher.MultiMatch(0, appended0.GeneratorClause, bs, ctxt))
                                {
                                    bs = bs2;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
                /// <summary>
                /// Produces (SclGenerator _: ((@`_.Pattern1` :A)&amp;(@`_.Expr`
                /// :B)&amp;(@`_.GeneratorClause` :C))), with each sub-matcher filling in its own
                /// part.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclGenerator _");
                    builder.Append(": (");
                    
                    builder.Append("(");
                    builder.Append("@`_.Pattern1` :");
                    Pattern1PropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Expr` :");
                    ExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.GeneratorClause` :");
                    GeneratorClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matches a guard node by its single PostfixExpr child.
            /// </summary>
            public class SclGuardMatcher : BaseTypeMatcher
            {
                private IMatcher PostfixExprPropMatcher;
                public SclGuardMatcher(
                    IMatcher PostfixExprPropMatcher)
                {
                    this.PostfixExprPropMatcher = PostfixExprPropMatcher;
                }
                /// <summary>
                /// Fails for other node types; otherwise the PostfixExpr matcher alone decides, and
                /// its failure is passed back unchanged.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is SclGuard obj0)
                    {
                        IMatchResult result = new MatchResult(true);
                        IMatchResult subresult;
                        subresult = PostfixExprPropMatcher.MatchCompound(obj0.PostfixExpr);
                        if (!subresult.Success)
                            return subresult;
                        result = result.Combine(subresult);
                        return result;
                    }
                    
                    return MatchResult.Fail;
                }
                /// <summary>
                /// Yields each binding set found for the PostfixExpr child, starting from currBs.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;

                    if (compound is SclGuard appended0)
                    {
                        foreach (var bs0 in PostfixExprPropMatcher.MultiMatchCompound(appended0.PostfixExpr, bs, ctxt))
                        {
                            bs = bs0;
                            yield return bs;
                        }
                    }
                }
                /// <summary>
                /// Produces (SclGuard _: ((@`_.PostfixExpr` :P))), where P is the child matcher's
                /// text.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclGuard _");
                    builder.Append(": (");
                    
                    builder.Append("(");
                    builder.Append("@`_.PostfixExpr` :");
                    PostfixExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matches a postfix expression made of a required InfixExpr child node and an optional
            /// Id value.
            /// </summary>
            public class SclPostfixExprMatcher : BaseTypeMatcher
            {
                private IMatcher InfixExprPropMatcher;
                /// <summary>
                /// Option-style matcher whose Specified flag says whether the pattern expects an
                /// Id. Its inner Matcher tests the Id as an atom, not as a compound.
                /// </summary>
                private OptionMatcher IdPropMatcher;
                public SclPostfixExprMatcher(
                    IMatcher InfixExprPropMatcher,
                    OptionMatcher IdPropMatcher)
                {
                    this.InfixExprPropMatcher = InfixExprPropMatcher;
                    this.IdPropMatcher = IdPropMatcher;
                }
                /// <summary>
                /// Tests InfixExpr first and returns its failure at once; only then is the optional
                /// Id considered.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is SclPostfixExpr obj0)
                    {
                        IMatchResult result = new MatchResult(true);
                        IMatchResult subresult;
                        subresult = InfixExprPropMatcher.MatchCompound(obj0.InfixExpr);
                        if (!subresult.Success)
                            return subresult;
                        result = result.Combine(subresult);
                        // Optional Id rule: present and specified runs the atom matcher; absent
                        // and unspecified counts as a success. Any disagreement between presence
                        // and specification fails the whole node immediately.
                        if (obj0.Id.HasValue && IdPropMatcher.Specified)
                            subresult = IdPropMatcher.Matcher.MatchAtom(obj0.Id.Value);
                        else if (!obj0.Id.HasValue && !IdPropMatcher.Specified)
                            subresult = new MatchResult(true);
                        else
                            return MatchResult.Fail;

                        // Reached only in the first two cases; here only a failing atom match can
                        // return early.
                        if (!subresult.Success)
                            return subresult;
                        result = result.Combine(subresult);
                        return result;
                    }
                    
                    return MatchResult.Fail;
                }
                /// <summary>
                /// Yields, for each InfixExpr binding set, every binding set the Id step produces
                /// from it.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;

                    if (compound is SclPostfixExpr appended0)
                    {
                        foreach (var bs0 in InfixExprPropMatcher.MultiMatchCompound(appended0.InfixExpr, bs, ctxt))
                        {
                            bs = bs0;
                            IEnumerable<IMatchResult> patternPropIter0;
                            // Same four-way rule as in Match. The test ignores bs, so a
                            // disagreement is found on the first InfixExpr candidate, and break
                            // ends the loop with nothing yielded, mirroring the Fail that Match
                            // returns.
                            if (appended0.Id.HasValue && IdPropMatcher.Specified)
                                patternPropIter0 = IdPropMatcher.Matcher.MultiMatchAtom(appended0.Id.Value, bs, ctxt);
                            else if (!appended0.Id.HasValue && !IdPropMatcher.Specified)
                                patternPropIter0 = MatchResult.SingleElementSequence(bs);
                            else
                                break;

                            // In the absent-and-unspecified case this loop runs once, passing the
                            // InfixExpr bindings through unchanged.
                            foreach (var bs1 in patternPropIter0)
                            {
                                bs = bs1;
                                yield return bs;
                            }
                        }
                    }
                }
                /// <summary>
                /// Produces (SclPostfixExpr _: ((@`_.InfixExpr` :I)&amp;(@`_.Id` :D))), where D is
                /// the option matcher's own text.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclPostfixExpr _");
                    builder.Append(": (");
                    
                    builder.Append("(");
                    builder.Append("@`_.InfixExpr` :");
                    InfixExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Id` :");
                    IdPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matches a dotted simple-expression node by its single Expr child.
            /// </summary>
            public class SclSimpleExprDotMatcher : BaseTypeMatcher
            {
                private IMatcher ExprPropMatcher;
                public SclSimpleExprDotMatcher(
                    IMatcher ExprPropMatcher)
                {
                    this.ExprPropMatcher = ExprPropMatcher;
                }
                /// <summary>
                /// Fails for other node types; otherwise the Expr matcher alone decides the result.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is SclSimpleExprDot obj0)
                    {
                        IMatchResult result = new MatchResult(true);
                        IMatchResult subresult;
                        subresult = ExprPropMatcher.MatchCompound(obj0.Expr);
                        if (!subresult.Success)
                            return subresult;
                        result = result.Combine(subresult);
                        return result;
                    }
                    
                    return MatchResult.Fail;
                }
                /// <summary>
                /// Yields each binding set found for the Expr child, starting from currBs.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;

                    if (compound is SclSimpleExprDot appended0)
                    {
                        foreach (var bs0 in ExprPropMatcher.MultiMatchCompound(appended0.Expr, bs, ctxt))
                        {
                            bs = bs0;
                            yield return bs;
                        }
                    }
                }
                /// <summary>
                /// Produces (SclSimpleExprDot _: ((@`_.Expr` :E))), where E is the child matcher's
                /// text.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclSimpleExprDot _");
                    builder.Append(": (");
                    
                    builder.Append("(");
                    builder.Append("@`_.Expr` :");
                    ExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matches a function-call expression: a CallFunction child node followed by a TailExpr
            /// list of SclTailExpr elements.
            /// </summary>
            public class SclCallFunctionExprMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Matcher for the CallFunction child; it is always tested before the tail list.
                /// </summary>
                private IMatcher CallFunctionPropMatcher;
                /// <summary>
                /// Sequence matcher for the TailExpr list.
                /// </summary>
                private ISeqMatcher<SclTailExpr> TailExprPropMatcher;
                public SclCallFunctionExprMatcher(
                    IMatcher CallFunctionPropMatcher,
                    ISeqMatcher<SclTailExpr> TailExprPropMatcher)
                {
                    this.CallFunctionPropMatcher = CallFunctionPropMatcher;
                    this.TailExprPropMatcher = TailExprPropMatcher;
                }
                /// <summary>
                /// Tests CallFunction, then the TailExpr list, returning the first failure; a
                /// failing CallFunction means the list is never examined.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is SclCallFunctionExpr obj0)
                    {
                        IMatchResult result = new MatchResult(true);
                        IMatchResult subresult;
                        subresult = CallFunctionPropMatcher.MatchCompound(obj0.CallFunction);
                        if (!subresult.Success)
                            return subresult;
                        result = result.Combine(subresult);
                        // The tail list is handed to the sequence matcher with 0 and the whole
                        // list.
                        subresult = TailExprPropMatcher.Match(0, obj0.TailExpr);
                        if (!subresult.Success)
                            return subresult;
                        result = result.Combine(subresult);
                        return result;
                    }
                    
                    return MatchResult.Fail;
                }
                /// <summary>
                /// For each CallFunction binding set, yields every binding set the TailExpr
                /// sequence matcher extends it to. Example: 2 CallFunction results, each giving 2
                /// list results, give the caller up to 4 matches.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;

                    if (compound is SclCallFunctionExpr appended0)
                    {
                        foreach (var bs0 in CallFunctionPropMatcher.MultiMatchCompound(appended0.CallFunction, bs, ctxt))
                        {
                            bs = bs0;
                            foreach (var bs1 in TailExprPropMatcher.MultiMatch(0, appended0.TailExpr, bs, ctxt))
                            {
                                bs = bs1;
                                yield return bs;
                            }
                        }
                    }
                }
                /// <summary>
                /// Produces (SclCallFunctionExpr _: ((@`_.CallFunction` :F)&amp;(@`_.TailExpr`
                /// :T))).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclCallFunctionExpr _");
                    builder.Append(": (");
                    
                    builder.Append("(");
                    builder.Append("@`_.CallFunction` :");
                    CallFunctionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.TailExpr` :");
                    TailExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            /// <summary>
            /// Matches a simple expression: a SingleExpr child node followed by a TailExpr list. It
            /// follows the same two-step order as the function-call matcher.
            /// </summary>
            public class SclSimpleExprMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Matcher for the SingleExpr child, tested first in every method.
                /// </summary>
                private IMatcher SingleExprPropMatcher;
                private ISeqMatcher<SclTailExpr> TailExprPropMatcher;
                public SclSimpleExprMatcher(
                    IMatcher SingleExprPropMatcher,
                    ISeqMatcher<SclTailExpr> TailExprPropMatcher)
                {
                    this.SingleExprPropMatcher = SingleExprPropMatcher;
                    this.TailExprPropMatcher = TailExprPropMatcher;
                }
                /// <summary>
                /// Checks SingleExpr, then the TailExpr list, and returns at the first failure. If
                /// both succeed, the two subresults are combined in that order onto a plain
                /// success.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is SclSimpleExpr obj0)
                    {
                        IMatchResult result = new MatchResult(true);
                        IMatchResult subresult;
                        subresult = SingleExprPropMatcher.MatchCompound(obj0.SingleExpr);
                        if (!subresult.Success)
                            return subresult;
                        result = result.Combine(subresult);
                        subresult = TailExprPropMatcher.Match(0, obj0.TailExpr);
                        if (!subresult.Success)
                            return subresult;
                        result = result.Combine(subresult);
                        return result;
                    }
                    
                    return MatchResult.Fail;
                }
                /// <summary>
                /// Nested loops try every SingleExpr binding set against every TailExpr list
                /// alternative and yield each combination that completes.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;

                    if (compound is SclSimpleExpr appended0)
                    {
                        foreach (var bs0 in SingleExprPropMatcher.MultiMatchCompound(appended0.SingleExpr, bs, ctxt))
                        {
                            bs = bs0;
                            // The list matcher receives the bindings of the current SingleExpr
                            // alternative, so variables bound there constrain the tail match.
                            foreach (var bs1 in TailExprPropMatcher.MultiMatch(0, appended0.TailExpr, bs, ctxt))
                            {
                                bs = bs1;
                                yield return bs;
                            }
                        }
                    }
                }
                /// <summary>
                /// Produces (SclSimpleExpr _: ((@`_.SingleExpr` :S)&amp;(@`_.TailExpr` :T))).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SclSimpleExpr _");
                    builder.Append(": (");
                    
                    builder.Append("(");
                    builder.Append("@`_.SingleExpr` :");
                    SingleExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.TailExpr` :");
                    TailExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    
                    builder.Append(")");
                    builder.Append(")");
                }
            }
            public partial class SclSingleExprBlockExprMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Matcher for the BlockExpr child of an SclSingleExprBlockExpr node, assigned once
                /// in the constructor.
                /// </summary>
                private IMatcher BlockExprPropMatcher;
                public SclSingleExprBlockExprMatcher(
                    IMatcher BlockExprPropMatcher)
                {
                    this.BlockExprPropMatcher = BlockExprPropMatcher;
                }
                /// <summary>
                /// Fails for any node that is not SclSingleExprBlockExpr. Otherwise it tests the
                /// BlockExpr child, returning a failure as is or a plain success combined with the
                /// child's result.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is SclSingleExprBlockExpr obj0)
                    {
                        IMatchResult result = new MatchResult(true);
                        IMatchResult subresult;
                        subresult = BlockExprPropMatcher.MatchCompound(obj0.BlockExpr);
                        if (!subresult.Success)
                            return subresult;
                        result = result.Combine(subresult);
                        return result;
                    }
                    
                    return MatchResult.Fail;
                }
            }
        }
    }
}
