/*
 * Matches an OraFetchBulkCollect node against one required sub-matcher for BulkCollect and two
 * optional ones, for Limit and NumericExpr. An optional part passes only when the node's value
 * being present agrees with the OptionMatcher being Specified. Both present means the inner
 * matcher decides, both absent means success, and any mismatch fails. Match checks the three parts
 * in order and stops at the first failure. MultiMatchCompound nests one loop per part, so each
 * state from one part is the start for the next. GenerateMatchinePattern prints the three part
 * patterns joined with "&".
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor
    {
        public class OraFetchBulkCollectMatcher : BaseTypeMatcher 
        {
            /// <summary>
            /// Required part: BulkCollect is always passed to this matcher, with no presence check.
            /// </summary>
            private IMatcher BulkCollectPropMatcher;
            /// <summary>
            /// Optional part. Specified says whether the pattern expects a Limit, and Matcher is
            /// used only when both sides have one. Limit is matched as an atom, not a compound.
            /// </summary>
            private OptionMatcher LimitPropMatcher;
            /// <summary>
            /// Optional part for NumericExpr, matched as a compound with the same presence rule as
            /// Limit.
            /// </summary>
            private OptionMatcher NumericExprPropMatcher;
            
            public OraFetchBulkCollectMatcher(IMatcher BulkCollectPropMatcher, OptionMatcher LimitPropMatcher, OptionMatcher NumericExprPropMatcher)
            {
                this.BulkCollectPropMatcher = BulkCollectPropMatcher;
                this.LimitPropMatcher = LimitPropMatcher;
                this.NumericExprPropMatcher = NumericExprPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraFetchBulkCollect)
                {
                    OraFetchBulkCollect _ = (OraFetchBulkCollect)compound;
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    propResult = this.BulkCollectPropMatcher.MatchCompound(_.BulkCollect);
                    // Returning here skips the Limit and NumericExpr checks entirely, so a later
                    // part is never examined after an earlier one fails.
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    // Presence must agree. For example, a node with a Limit against a matcher
                    // whose Specified is false reaches the else branch and fails, and so does a
                    // node without a Limit against a Specified matcher.
                    if (_.Limit.HasValue && this.LimitPropMatcher.Specified)
                    {
                        propResult = this.LimitPropMatcher.Matcher.MatchAtom(_.Limit.Value);
                    }
                    else if (!_.Limit.HasValue && !this.LimitPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    // Both absent gives a fresh success, which still goes through Combine so that
                    // result keeps the same shape in every branch.
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    if (_.NumericExpr.HasValue && this.NumericExprPropMatcher.Specified)
                    {
                        propResult = this.NumericExprPropMatcher.Matcher.MatchCompound(_.NumericExpr.Value);
                    }
                    else if (!_.NumericExpr.HasValue && !this.NumericExprPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraFetchBulkCollect)
                {
                    OraFetchBulkCollect _ = (OraFetchBulkCollect)compound;
                    // Each state from the BulkCollect matcher becomes bs, the starting state for
                    // the Limit and NumericExpr checks below.
                    foreach (IMatchResult item in this.BulkCollectPropMatcher.MultiMatchCompound(_.BulkCollect, bs, ctxt))
                    {
                        bs = item;
                        // The presence tests do not depend on bs, but they are checked again for
                        // every state. If Limit presence disagrees, neither branch runs and that
                        // state produces nothing.
                        if (_.Limit.HasValue && this.LimitPropMatcher.Specified)
                        {
                            foreach (IMatchResult limitItem in this.LimitPropMatcher.Matcher.MultiMatchAtom(_.Limit.Value, bs, ctxt))
                            {
                                bs = limitItem;
                                // With a Limit on both sides, each Limit state is extended by
                                // NumericExpr. If NumericExpr presence disagrees, this Limit state
                                // is dropped silently.
                                if (_.NumericExpr.HasValue && this.NumericExprPropMatcher.Specified)
                                {
                                    foreach (IMatchResult numericItem in this.NumericExprPropMatcher.Matcher.MultiMatchCompound(_.NumericExpr.Value, bs, ctxt))
                                    {
                                        bs = numericItem;
                                        yield return bs;
                                    }
                                }
                                else if (!_.NumericExpr.HasValue && !this.NumericExprPropMatcher.Specified)
                                {
                                    yield return bs;
                                }
                            }
                        }
                        else if (!_.Limit.HasValue && !this.LimitPropMatcher.Specified)
                        {
                            if (_.NumericExpr.HasValue && this.NumericExprPropMatcher.Specified)
                            {
                                foreach (IMatchResult numericItem in this.NumericExprPropMatcher.Matcher.MultiMatchCompound(_.NumericExpr.Value, bs, ctxt))
                                {
                                    bs = numericItem;
                                    yield return bs;
                                }
                            }
                            else if (!_.NumericExpr.HasValue && !this.NumericExprPropMatcher.Specified)
                            {
                                yield return bs;
                            }
                        }
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With part patterns B, L and N this writes (OraFetchBulkCollect _:
                // ((@`_.BulkCollect` :B)&(@`_.Limit` :L)&(@`_.NumericExpr` :N))). The
                // OptionMatcher fields write their own text, whether or not they are Specified.
                builder.Append("(");
                builder.Append("OraFetchBulkCollect _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BulkCollect` :");
                BulkCollectPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Limit` :");
                LimitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NumericExpr` :");
                NumericExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
