/*
 * Matches PyExprLambDef nodes against a pattern that constrains only their LambDef child, handing
 * that child to the matcher given to the constructor. Match returns a single result: success or
 * failure. MultiMatchCompound lazily lists every binding state the child matcher allows from a
 * starting state. GenerateMatchinePattern writes the same pattern out as text.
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
            public partial class PyExprLambDefMatcher: BaseTypeMatcher
            {
                /// <summary>
                /// Child matcher for the LambDef property. All three methods use it, and only the
                /// constructor sets it.
                /// </summary>
                private IMatcher LambDefPropMatcher;
                public PyExprLambDefMatcher(IMatcher LambDefPropMatcher)
                {
                    this.LambDefPropMatcher = LambDefPropMatcher;
                }
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult matchResult;
                    // A node of any other type fails at once with MatchResult.Fail and never
                    // reaches the child matcher.
                    if ((compound is Snowflake.SnowConvert.Python.AST.PyExprLambDef)) {
                        IMatchResult curResult;
                        Snowflake.SnowConvert.Python.AST.PyExprLambDef castNode = ((Snowflake.SnowConvert.Python.AST.PyExprLambDef)(compound));
                        matchResult = new MatchResult(true);
                        curResult = LambDefPropMatcher.MatchCompound(castNode.LambDef);
                        // On failure the child's own result is returned, not MatchResult.Fail, so
                        // whatever that result carries reaches the caller unchanged.
                        if ((curResult.Success == false)) {
                            return curResult;
                        }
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
                    // For a node of another type the iterator yields nothing, which callers see as
                    // no match.
                    if ((compound is Snowflake.SnowConvert.Python.AST.PyExprLambDef)) {
                        Snowflake.SnowConvert.Python.AST.PyExprLambDef castNode = ((Snowflake.SnowConvert.Python.AST.PyExprLambDef)(compound));
                        // Each child result becomes the current state and is yielded. A child that
                        // yields three states gives three results here. Nothing runs until the
                        // caller iterates.
                        foreach (var result1 in LambDefPropMatcher.MultiMatchCompound(castNode.LambDef, bs, ctxt)){
                            bs = result1;
                            yield return bs;
                        }
                    }
                }
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    // If the child writes X, the output is (PyExprLambDef _: ((@`_.LambDef` :X))).
                    // Each of the three opening parentheses has a matching close below.
                    builder.Append("(");
                    builder.Append("PyExprLambDef _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.LambDef` :");
                    LambDefPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
