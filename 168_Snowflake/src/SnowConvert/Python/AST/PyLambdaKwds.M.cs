/*
 * Matches PyLambdaKwds nodes against a pattern on their one LambdaParamNoDefault child, using the
 * matcher given to the constructor. Match returns a single result: success or failure.
 * MultiMatchCompound lazily lists every binding state the child matcher yields.
 * GenerateMatchinePattern writes the equivalent textual pattern.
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
            public partial class PyLambdaKwdsMatcher: BaseTypeMatcher
            {
                /// <summary>
                /// Matcher for the LambdaParamNoDefault child. It is set only by the constructor
                /// and read by all three methods.
                /// </summary>
                private IMatcher LambdaParamNoDefaultPropMatcher;
                public PyLambdaKwdsMatcher(IMatcher LambdaParamNoDefaultPropMatcher)
                {
                    this.LambdaParamNoDefaultPropMatcher = LambdaParamNoDefaultPropMatcher;
                }
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult matchResult;
                    // A node of any other type fails immediately with MatchResult.Fail.
                    if ((compound is Snowflake.SnowConvert.Python.AST.PyLambdaKwds)) {
                        IMatchResult curResult;
                        Snowflake.SnowConvert.Python.AST.PyLambdaKwds castNode = ((Snowflake.SnowConvert.Python.AST.PyLambdaKwds)(compound));
                        matchResult = new MatchResult(true);
                        curResult = LambdaParamNoDefaultPropMatcher.MatchCompound(castNode.LambdaParamNoDefault);
                        // The child's failing result is passed back unchanged instead of a generic
                        // failure.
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
                    // Any other node type produces an empty sequence, which means no match.
                    if ((compound is Snowflake.SnowConvert.Python.AST.PyLambdaKwds)) {
                        Snowflake.SnowConvert.Python.AST.PyLambdaKwds castNode = ((Snowflake.SnowConvert.Python.AST.PyLambdaKwds)(compound));
                        // Each state the child matcher produces is yielded in turn. The
                        // enumeration is lazy, so the child matcher runs only as the caller
                        // iterates.
                        foreach (var result1 in LambdaParamNoDefaultPropMatcher.MultiMatchCompound(castNode.LambdaParamNoDefault, bs, ctxt)){
                            bs = result1;
                            yield return bs;
                        }
                    }
                }
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    // If the child writes P, the output is (PyLambdaKwds _:
                    // ((@`_.LambdaParamNoDefault` :P))).
                    builder.Append("(");
                    builder.Append("PyLambdaKwds _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.LambdaParamNoDefault` :");
                    LambdaParamNoDefaultPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
