/*
 * Matches a PgBetweenPredicatePart2 node against a pattern made of four property matchers, for
 * Not, Symmetric, Expr and Expr2. Match checks them in that order and stops at the first failure,
 * returning that failing result; otherwise it folds each success into one result with Combine.
 * MultiMatchCompound walks the same properties lazily as nested loops, passing each property's
 * result into the next matcher, so it yields one result for each combination of alternatives.
 * GenerateMatchinePattern writes the pattern as text, with the four property patterns joined by
 * "&".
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
    public partial class PgBetweenPredicatePart2Matcher : BaseTypeMatcher
    {
        /// <summary>
        /// NotPropMatcher and SymmetricPropMatcher handle the node's optional Not and Symmetric
        /// values: Specified says whether the pattern expects a value, and Matcher then checks that
        /// value.
        /// </summary>
        OptionMatcher NotPropMatcher;
        OptionMatcher SymmetricPropMatcher;
        /// <summary>
        /// ExprPropMatcher and Expr2PropMatcher run on every call that gets past the type check, on
        /// the Expr and Expr2 children.
        /// </summary>
        IMatcher ExprPropMatcher;
        IMatcher Expr2PropMatcher;
        public PgBetweenPredicatePart2Matcher(OptionMatcher NotPropMatcher, OptionMatcher SymmetricPropMatcher, IMatcher ExprPropMatcher, IMatcher Expr2PropMatcher)
        {
            this.NotPropMatcher = NotPropMatcher;
            this.SymmetricPropMatcher = SymmetricPropMatcher;
            this.ExprPropMatcher = ExprPropMatcher;
            this.Expr2PropMatcher = Expr2PropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            // Any other node type fails at once, before any property matcher runs.
            if (!(compound is PgBetweenPredicatePart2))
            {
                return MatchResult.Fail;
            }
            var o = (PgBetweenPredicatePart2)compound;
            var r = new MatchResult(true);
            IMatchResult mr;
            // An optional property passes only when the node and the pattern agree. A present
            // value with a specified option goes to the inner matcher. An absent value with an
            // unspecified option passes as an empty success. Any other pairing fails the whole
            // match, for example Not absent while the pattern specifies it.
            if (o.Not.HasValue && NotPropMatcher.Specified)
            {
                // Not is matched as a compound here, while Symmetric below is matched as an atom.
                mr = NotPropMatcher.Matcher.MatchCompound(o.Not.Value);
            }
            else if (!o.Not.HasValue && !NotPropMatcher.Specified)
            {
                mr = new MatchResult(true);
            }
            else
            {
                return MatchResult.Fail;
            }
            // The first failing result is returned unchanged, so later properties are not tried
            // and the successes gathered so far in r are dropped.
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            if (o.Symmetric.HasValue && SymmetricPropMatcher.Specified)
            {
                mr = SymmetricPropMatcher.Matcher.MatchAtom(o.Symmetric.Value);
            }
            else if (!o.Symmetric.HasValue && !SymmetricPropMatcher.Specified)
            {
                mr = new MatchResult(true);
            }
            else
            {
                return MatchResult.Fail;
            }
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            mr = ExprPropMatcher.MatchCompound(o.Expr);
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            mr = Expr2PropMatcher.MatchCompound(o.Expr2);
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            return r;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // currentCtxtResult carries the match state down the nested loops. Each loop body sets
            // it from its own item before starting the next matcher, so every property matcher
            // starts from the result of the property before it.
            var currentCtxtResult = currBs;
            if (!(compound is PgBetweenPredicatePart2))
            {
                yield break;
            }
            var o = (PgBetweenPredicatePart2)compound;
            IEnumerable<IMatchResult> res20;
            if (o.Not.HasValue && NotPropMatcher.Specified)
            {
                res20 = NotPropMatcher.Matcher.MultiMatchCompound(o.Not.Value, currentCtxtResult, ctxt);
            }
            else if (!o.Not.HasValue && !NotPropMatcher.Specified)
            {
                // An absent value with an unspecified option adds exactly one result: the incoming
                // one, unchanged.
                res20 = MatchResult.SingleElementSequence(currentCtxtResult);
            }
            else
            {
                yield break;
            }
            foreach (var nr20 in res20)
            {
                currentCtxtResult = nr20;
                IEnumerable<IMatchResult> res21;
                if (o.Symmetric.HasValue && SymmetricPropMatcher.Specified)
                {
                    res21 = SymmetricPropMatcher.Matcher.MultiMatchAtom(o.Symmetric.Value, currentCtxtResult, ctxt);
                }
                else if (!o.Symmetric.HasValue && !SymmetricPropMatcher.Specified)
                {
                    res21 = MatchResult.SingleElementSequence(currentCtxtResult);
                }
                else
                {
                    // yield break ends the whole sequence, not just this iteration. The check does
                    // not depend on nr20, so it fires on the first pass, before anything has been
                    // yielded.
                    yield break;
                }
                foreach (var nr21 in res21)
                {
                    currentCtxtResult = nr21;
                    foreach (var nr22 in ExprPropMatcher.MultiMatchCompound(o.Expr, currentCtxtResult, ctxt))
                    {
                        currentCtxtResult = nr22;
                        // Results come out depth first: each Expr alternative is followed through
                        // all of its Expr2 alternatives before the next Expr alternative is tried.
                        // With two of each, four results are yielded.
                        foreach (var nr23 in Expr2PropMatcher.MultiMatchCompound(o.Expr2, currentCtxtResult, ctxt))
                        {
                            currentCtxtResult = nr23;
                            yield return currentCtxtResult;
                        }
                    }
                }
            }
        }
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Writes "(PgBetweenPredicatePart2 _: ((@`_.Not` :…)&(@`_.Symmetric` :…)&(@`_.Expr`
            // :…)&(@`_.Expr2` :…)))". Each … is the text written by that property's matcher, in
            // the same order that Match checks the properties.
            builder.Append("(");
            builder.Append($"PgBetweenPredicatePart2 _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append($"@`_.Not` :");
            NotPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append($"@`_.Symmetric` :");
            SymmetricPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append($"@`_.Expr` :");
            ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append($"@`_.Expr2` :");
            Expr2PropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
