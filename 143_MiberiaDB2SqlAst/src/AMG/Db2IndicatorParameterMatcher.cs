/*
 * Matches Db2IndicatorParameter nodes by checking an optional Indicator atom first and then the
 * HostParameterName compound. The optional Indicator matches only when its presence in the node
 * agrees with whether its OptionMatcher is Specified. The first failure is returned as is, and
 * otherwise both partial results are merged with Combine.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    
    public abstract partial class MatcherProcessor :BaseMatcherProcessor
    {
        
        public partial class Db2IndicatorParameterMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Optional matcher for Indicator: Specified means the pattern expects a value, which
            /// its inner Matcher checks in atom mode.
            /// </summary>
            private OptionMatcher IndicatorPropMatcher;
            private IMatcher HostParameterNamePropMatcher;
            
            public Db2IndicatorParameterMatcher(OptionMatcher IndicatorPropMatcher, IMatcher HostParameterNamePropMatcher)
            {
                this.IndicatorPropMatcher = IndicatorPropMatcher;
                this.HostParameterNamePropMatcher = HostParameterNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is Db2IndicatorParameter){
                     var typed = (Db2IndicatorParameter)compound;
                     IMatchResult result = new MatchResult(true);
                     IMatchResult partialR;
                     // Both sides have an Indicator: the inner matcher decides. Neither has one:
                     // success with no bindings. Only one side: fail before HostParameterName is
                     // looked at.
                     if (typed.Indicator.HasValue && this.IndicatorPropMatcher.Specified)
        partialR = this.IndicatorPropMatcher.Matcher.MatchAtom(typed.Indicator.Value);
                     else if (!typed.Indicator.HasValue && !this.IndicatorPropMatcher.Specified)
        partialR = new MatchResult(true);
                     else
        partialR = MatchResult.Fail;
                     if(!partialR.Success)
                         return partialR;
                     result = result.Combine(partialR);
                     // Reached only once the Indicator step has succeeded; HostParameterName is a
                     // sub-node, so MatchCompound is used.
                     partialR = this.HostParameterNamePropMatcher.MatchCompound(typed.HostParameterName);
                     if(!partialR.Success)
                         return partialR;
                     result = result.Combine(partialR);
                     return result;
                }else
                    return MatchResult.Fail;
            }

        }
    }
}
