/*
 * Holds the property matchers for PyLambdaParamMaybeDefault nodes: a plain matcher for Name and
 * option matchers for Default and Comma, all set once by the constructor.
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
            public partial class PyLambdaParamMaybeDefaultMatcher: BaseTypeMatcher
            {
                private IMatcher NamePropMatcher;
                /// <summary>
                /// Default and Comma are OptionMatchers, so a pattern can state whether each value
                /// is expected to be present at all.
                /// </summary>
                private OptionMatcher DefaultPropMatcher;
                private OptionMatcher CommaPropMatcher;
                public PyLambdaParamMaybeDefaultMatcher(IMatcher NamePropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher CommaPropMatcher)
                {
                    this.NamePropMatcher = NamePropMatcher;
                    this.DefaultPropMatcher = DefaultPropMatcher;
                    this.CommaPropMatcher = CommaPropMatcher;
                }
            }
        }
    }
}
