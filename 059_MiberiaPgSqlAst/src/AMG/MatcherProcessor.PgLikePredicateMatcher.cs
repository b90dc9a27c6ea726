/*
 * Matches a PgLikePredicate node property by property: LeftExpr, the optional Not, LikeOperator,
 * RightExpr and the optional EscapeSpecifier, in that order. Match returns the first failing
 * result or the combination of all successes. MultiMatchCompound nests one loop per property and
 * threads the current result through them, so every combination of alternatives becomes one
 * yielded result. For the two optional properties, value presence must agree with whether the
 * pattern specifies the option. GenerateMatchinePattern prints the same five property patterns
 * joined by "&".
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Ast.AMG;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Pg.Sql.Ast.AMG;
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class PgLikePredicateMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// LeftExprPropMatcher, LikeOperatorPropMatcher and RightExprPropMatcher run on every node
        /// that passes the type check. NotPropMatcher and EscapeSpecifierPropMatcher are options,
        /// consulted only when the node's value and the option's Specified flag agree.
        /// </summary>
        IMatcher LeftExprPropMatcher;
        OptionMatcher NotPropMatcher;
        IMatcher LikeOperatorPropMatcher;
        IMatcher RightExprPropMatcher;
        OptionMatcher EscapeSpecifierPropMatcher;
        public PgLikePredicateMatcher(IMatcher LeftExprPropMatcher, OptionMatcher NotPropMatcher, IMatcher LikeOperatorPropMatcher, IMatcher RightExprPropMatcher, OptionMatcher EscapeSpecifierPropMatcher)
        {
            this.LeftExprPropMatcher = LeftExprPropMatcher;
            this.NotPropMatcher = NotPropMatcher;
            this.LikeOperatorPropMatcher = LikeOperatorPropMatcher;
            this.RightExprPropMatcher = RightExprPropMatcher;
            this.EscapeSpecifierPropMatcher = EscapeSpecifierPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (!(compound is PgLikePredicate))
            {
                return MatchResult.Fail;
            }
            var o = (PgLikePredicate)compound;
            var r = new MatchResult(true);
            // LeftExpr is checked first, so a failing left side stops the match before Not, the
            // operator or the right side are looked at.
            var mr = LeftExprPropMatcher.MatchCompound(o.LeftExpr);
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            // If Not is present but the option is unspecified, or the reverse, the match fails. If
            // both are absent, the step succeeds without matching anything.
            if (o.Not.HasValue && NotPropMatcher.Specified)
            {
                mr = NotPropMatcher.Matcher.MatchAtom(o.Not.Value);
            }
            else if (!o.Not.HasValue && !NotPropMatcher.Specified)
            {
                mr = new MatchResult(true);
            }
            else
            {
                return MatchResult.Fail;
            }
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            // LikeOperator is matched as an atom, while the two expressions are matched as
            // compounds.
            mr = LikeOperatorPropMatcher.MatchAtom(o.LikeOperator);
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            mr = RightExprPropMatcher.MatchCompound(o.RightExpr);
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            // EscapeSpecifier is the last check. A presence mismatch here discards everything
            // matched so far and returns Fail.
            if (o.EscapeSpecifier.HasValue && EscapeSpecifierPropMatcher.Specified)
            {
                mr = EscapeSpecifierPropMatcher.Matcher.MatchCompound(o.EscapeSpecifier.Value);
            }
            else if (!o.EscapeSpecifier.HasValue && !EscapeSpecifierPropMatcher.Specified)
            {
                mr = new MatchResult(true);
            }
            else
            {
                return MatchResult.Fail;
            }
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            return r;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var currentCtxtResult = currBs;
            if (!(compound is PgLikePredicate))
            {
                yield break;
            }
            var o = (PgLikePredicate)compound;
            // The loop order matches Match: LeftExpr outermost, then Not, LikeOperator, RightExpr
            // and EscapeSpecifier. Each inner matcher starts from the result yielded by the loop
            // around it.
            foreach (var nr in LeftExprPropMatcher.MultiMatchCompound(o.LeftExpr, currentCtxtResult, ctxt))
            {
                currentCtxtResult = nr;
                IEnumerable<IMatchResult> res19;
                if (o.Not.HasValue && NotPropMatcher.Specified)
                {
                    res19 = NotPropMatcher.Matcher.MultiMatchAtom(o.Not.Value, currentCtxtResult, ctxt);
                }
                else if (!o.Not.HasValue && !NotPropMatcher.Specified)
                {
                    res19 = MatchResult.SingleElementSequence(currentCtxtResult);
                }
                else
                {
                    // The condition does not depend on the LeftExpr result, so on a Not mismatch
                    // the whole sequence ends on the first pass and yields nothing.
                    yield break;
                }
                foreach (var nr19 in res19)
                {
                    currentCtxtResult = nr19;
                    foreach (var nr20 in LikeOperatorPropMatcher.MultiMatchAtom(o.LikeOperator, currentCtxtResult, ctxt))
                    {
                        currentCtxtResult = nr20;
                        foreach (var nr21 in RightExprPropMatcher.MultiMatchCompound(o.RightExpr, currentCtxtResult, ctxt))
                        {
                            currentCtxtResult = nr21;
                            IEnumerable<IMatchResult> res22;
                            if (o.EscapeSpecifier.HasValue && EscapeSpecifierPropMatcher.Specified)
                            {
                                res22 = EscapeSpecifierPropMatcher.Matcher.MultiMatchCompound(o.EscapeSpecifier.Value, currentCtxtResult, ctxt);
                            }
                            else if (!o.EscapeSpecifier.HasValue && !EscapeSpecifierPropMatcher.Specified)
                            {
                                res22 = MatchResult.SingleElementSequence(currentCtxtResult);
                            }
                            else
                            {
                                // This break is reached only after the outer matchers have
                                // produced a first result. Since the check depends on none of
                                // them, it still ends the sequence before anything is yielded.
                                yield break;
                            }
                            foreach (var nr22 in res22)
                            {
                                currentCtxtResult = nr22;
                                // Each yielded value is one full combination of alternatives for
                                // all five properties.
                                yield return currentCtxtResult;
                            }
                        }
                    }
                }
            }
        }
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Writes "(PgLikePredicate _: ((@`_.LeftExpr` :…)&(@`_.Not` :…)&(@`_.LikeOperator`
            // :…)&(@`_.RightExpr` :…)&(@`_.EscapeSpecifier` :…)))", with each property's pattern
            // text filled in by its matcher.
            builder.Append("(");
            builder.Append($"PgLikePredicate _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append($"@`_.LeftExpr` :");
            LeftExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append($"@`_.Not` :");
            NotPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append($"@`_.LikeOperator` :");
            LikeOperatorPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append($"@`_.RightExpr` :");
            RightExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append($"@`_.EscapeSpecifier` :");
            EscapeSpecifierPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
