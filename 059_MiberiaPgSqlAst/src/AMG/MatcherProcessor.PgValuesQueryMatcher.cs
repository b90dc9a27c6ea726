/*
 * Matches a PgValuesQuery node on five properties: TableValueConstructor first, then the optional
 * OrderBy, Limit, ResultOffset and FetchFirstClause. Match stops at the first failing result and
 * otherwise returns all successes merged with Combine. MultiMatchCompound nests one loop per
 * property, in the same order, and passes each result on to the next matcher, yielding one result
 * per combination. GenerateMatchinePattern writes the five property patterns joined by "&".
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
    public partial class PgValuesQueryMatcher : BaseTypeMatcher
    {
        public override IMatchResult Match(ICompound compound)
        {
            if (!(compound is PgValuesQuery))
            {
                return MatchResult.Fail;
            }
            var o = (PgValuesQuery)compound;
            var r = new MatchResult(true);
            // TableValueConstructorPropMatcher is called through Match with 0 as its first
            // argument, and MultiMatch below passes the same 0.
            var mr = TableValueConstructorPropMatcher.Match(0, o.TableValueConstructor);
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            // The OrderBy check uses "||" in its second branch but follows the same rule as Limit.
            // Once the first branch is ruled out, HasValue || Specified is true exactly when one
            // side is present and the other is not, which fails. When both are absent, control
            // falls to the else and passes. Example: OrderBy absent with the option specified
            // gives Fail.
            if (o.OrderBy.HasValue && OrderByPropMatcher.Specified)
            {
                mr = OrderByPropMatcher.Matcher.MatchCompound(o.OrderBy.Value);
            }
            else if (o.OrderBy.HasValue || OrderByPropMatcher.Specified)
            {
                return MatchResult.Fail;
            }
            else
            {
                mr = new MatchResult(true);
            }
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            // Limit uses the positive form of the same rule: both absent passes, and any presence
            // mismatch fails.
            if (o.Limit.HasValue && LimitPropMatcher.Specified)
            {
                mr = LimitPropMatcher.Matcher.MatchCompound(o.Limit.Value);
            }
            else if (!o.Limit.HasValue && !LimitPropMatcher.Specified)
            {
                mr = new MatchResult(true);
            }
            else
            {
                return MatchResult.Fail;
            }
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            // ResultOffset uses the same "||" form as OrderBy, with the same outcome for each of
            // the four presence pairings.
            if (o.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
            {
                mr = ResultOffsetPropMatcher.Matcher.MatchCompound(o.ResultOffset.Value);
            }
            else if (o.ResultOffset.HasValue || ResultOffsetPropMatcher.Specified)
            {
                return MatchResult.Fail;
            }
            else
            {
                mr = new MatchResult(true);
            }
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            // FetchFirstClause is checked last, so a mismatch here discards the successes of all
            // four earlier properties.
            if (o.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified)
            {
                mr = FetchFirstClausePropMatcher.Matcher.MatchCompound(o.FetchFirstClause.Value);
            }
            else if (o.FetchFirstClause.HasValue || FetchFirstClausePropMatcher.Specified)
            {
                return MatchResult.Fail;
            }
            else
            {
                mr = new MatchResult(true);
            }
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            return r;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // currentCtxtResult is reset at the top of each loop body, so each property matcher
            // starts from the result of the property before it, not from a value left behind by a
            // deeper loop.
            var currentCtxtResult = currBs;
            if (!(compound is PgValuesQuery))
            {
                yield break;
            }
            var o = (PgValuesQuery)compound;
            // Nesting order is TableValueConstructor, OrderBy, Limit, ResultOffset and
            // FetchFirstClause. The deepest loop varies fastest in the yielded order.
            foreach (var nr in TableValueConstructorPropMatcher.MultiMatch(0, o.TableValueConstructor, currentCtxtResult, ctxt))
            {
                currentCtxtResult = nr;
                IEnumerable<IMatchResult> res1;
                if (o.OrderBy.HasValue && OrderByPropMatcher.Specified)
                {
                    res1 = OrderByPropMatcher.Matcher.MultiMatchCompound(o.OrderBy.Value, currentCtxtResult, ctxt);
                }
                else if (!o.OrderBy.HasValue && !OrderByPropMatcher.Specified)
                {
                    res1 = MatchResult.SingleElementSequence(currentCtxtResult);
                }
                else
                {
                    // yield break ends the entire sequence. The presence test does not depend on
                    // nr, so a mismatch ends it on the first pass with nothing yielded.
                    yield break;
                }
                foreach (var nr1 in res1)
                {
                    currentCtxtResult = nr1;
                    IEnumerable<IMatchResult> res2;
                    if (o.Limit.HasValue && LimitPropMatcher.Specified)
                    {
                        res2 = LimitPropMatcher.Matcher.MultiMatchCompound(o.Limit.Value, currentCtxtResult, ctxt);
                    }
                    else if (!o.Limit.HasValue && !LimitPropMatcher.Specified)
                    {
                        res2 = MatchResult.SingleElementSequence(currentCtxtResult);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var nr2 in res2)
                    {
                        currentCtxtResult = nr2;
                        IEnumerable<IMatchResult> res3;
                        if (o.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified)
                        {
                            res3 = ResultOffsetPropMatcher.Matcher.MultiMatchCompound(o.ResultOffset.Value, currentCtxtResult, ctxt);
                        }
                        else if (!o.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified)
                        {
                            res3 = MatchResult.SingleElementSequence(currentCtxtResult);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (var nr3 in res3)
                        {
                            currentCtxtResult = nr3;
                            IEnumerable<IMatchResult> res4;
                            if (o.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified)
                            {
                                res4 = FetchFirstClausePropMatcher.Matcher.MultiMatchCompound(o.FetchFirstClause.Value, currentCtxtResult, ctxt);
                            }
                            else if (!o.FetchFirstClause.HasValue && !FetchFirstClausePropMatcher.Specified)
                            {
                                res4 = MatchResult.SingleElementSequence(currentCtxtResult);
                            }
                            else
                            {
                                // This innermost break is reached only after the outer matchers
                                // have produced their first results, yet it still ends the
                                // sequence before any yield.
                                yield break;
                            }
                            foreach (var nr4 in res4)
                            {
                                currentCtxtResult = nr4;
                                // One yielded value per full combination: two OrderBy alternatives
                                // with one alternative elsewhere give two results.
                                yield return currentCtxtResult;
                            }
                        }
                    }
                }
            }
        }
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Writes "(PgValuesQuery _: ((@`_.TableValueConstructor` :…)&(@`_.OrderBy`
            // :…)&(@`_.Limit` :…)&(@`_.ResultOffset` :…)&(@`_.FetchFirstClause` :…)))", with each
            // … written by that property's matcher.
            builder.Append("(");
            builder.Append($"PgValuesQuery _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append($"@`_.TableValueConstructor` :");
            TableValueConstructorPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append($"@`_.OrderBy` :");
            OrderByPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append($"@`_.Limit` :");
            LimitPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append($"@`_.ResultOffset` :");
            ResultOffsetPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append($"@`_.FetchFirstClause` :");
            FetchFirstClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
