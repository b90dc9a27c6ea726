/*
 * Matches PyKvpair nodes by requiring both the LExpr and RExpr children to satisfy their property
 * matchers, left first and then right. Match stops at the first child that fails.
 * MultiMatchCompound lists every combination by feeding each binding state from the LExpr matcher
 * into the RExpr matcher as its starting state. GenerateMatchinePattern renders both constraints
 * joined by &.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Diagnostics.CodeAnalysis;

    namespace AMG
    {
        public abstract partial class MatcherProcessor: BaseMatcherProcessor
        {
            public partial class PyKvpairMatcher: BaseTypeMatcher
            {
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult matchResult;
                    // A node of any other type fails at once without consulting either child
                    // matcher.
                    if ((compound is Snowflake.SnowConvert.Python.AST.PyKvpair)) {
                        IMatchResult curResult;
                        Snowflake.SnowConvert.Python.AST.PyKvpair castNode = ((Snowflake.SnowConvert.Python.AST.PyKvpair)(compound));
                        matchResult = new MatchResult(true);
                        // LExpr is checked first. If it fails, RExpr is never tried and the left
                        // child's failing result is returned as is.
                        curResult = LExprPropMatcher.MatchCompound(castNode.LExpr);
                        if ((curResult.Success == false)) {
                            return curResult;
                        }
                        matchResult = matchResult.Combine(curResult);
                        curResult = RExprPropMatcher.MatchCompound(castNode.RExpr);
                        if ((curResult.Success == false)) {
                            return curResult;
                        }
                        // The result is a success only when both children succeed, and it then
                        // carries the contributions of both.
                        matchResult = matchResult.Combine(curResult);
                    }
                    else {
                        matchResult = MatchResult.Fail;
                    }
                    return matchResult;
                }
                public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult bs = currBs;
                    // For a node of another type the iterator yields nothing.
                    if ((compound is Snowflake.SnowConvert.Python.AST.PyKvpair)) {
                        Snowflake.SnowConvert.Python.AST.PyKvpair castNode = ((Snowflake.SnowConvert.Python.AST.PyKvpair)(compound));
                        // The nested loops form an ordered cross product. RExpr is matched once
                        // for each LExpr result, starting from that result's state. So two left
                        // results, each followed by three right results, give six yields.
                        foreach (var result1 in LExprPropMatcher.MultiMatchCompound(castNode.LExpr, bs, ctxt)){
                            bs = result1;
                            foreach (var result2 in RExprPropMatcher.MultiMatchCompound(castNode.RExpr, bs, ctxt)){
                                bs = result2;
                                yield return bs;
                            }
                        }
                    }
                }
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("PyKvpair _");
                    // With children writing L and R, the text is (PyKvpair _: ((@`_.LExpr`
                    // :L)&(@`_.RExpr` :R))), where & joins the two property constraints.
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.LExpr` :");
                    LExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.RExpr` :");
                    RExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
