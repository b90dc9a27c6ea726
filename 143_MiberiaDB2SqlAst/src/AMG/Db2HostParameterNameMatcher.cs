/*
 * Matches Db2HostParameterName nodes against a compound matcher for Identifier and an optional
 * compound matcher for IndicatorParameter, in that order. The optional part matches only when its
 * presence in the node agrees with whether its OptionMatcher is Specified. Match returns the first
 * failing partial result or the combination of both. MultiMatchCompound feeds each Identifier
 * binding set into the IndicatorParameter step, and GenerateMatchinePattern joins both property
 * patterns with "&".
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    
    public abstract partial class MatcherProcessor :BaseMatcherProcessor
    {
        
        public class Db2HostParameterNameMatcher: BaseTypeMatcher
        {
            private IMatcher IdentifierPropMatcher;
            /// <summary>
            /// Optional matcher whose inner Matcher is used in compound mode, because
            /// IndicatorParameter is passed to MatchCompound.
            /// </summary>
            private OptionMatcher IndicatorParameterPropMatcher;
            
            public Db2HostParameterNameMatcher(IMatcher IdentifierPropMatcher, OptionMatcher IndicatorParameterPropMatcher)
            {
                this.IdentifierPropMatcher = IdentifierPropMatcher;
                this.IndicatorParameterPropMatcher = IndicatorParameterPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is Db2HostParameterName){
                     var typed = (Db2HostParameterName)compound;
                     IMatchResult result = new MatchResult(true);
                     IMatchResult partialR;
                     // Identifier is checked before IndicatorParameter, and its failure is
                     // returned without looking at the optional part.
                     partialR = this.IdentifierPropMatcher.MatchCompound(typed.Identifier);
                     if(!partialR.Success)
                         return partialR;
                     result = result.Combine(partialR);
                     // Node has IndicatorParameter and pattern specifies it: the inner matcher
                     // decides. Neither has it: success with no bindings. Only one side has it:
                     // fail.
                     if (typed.IndicatorParameter.HasValue && this.IndicatorParameterPropMatcher.Specified)
        partialR = this.IndicatorParameterPropMatcher.Matcher.MatchCompound(typed.IndicatorParameter.Value);
                     else if (!typed.IndicatorParameter.HasValue && !this.IndicatorParameterPropMatcher.Specified)
        partialR = new MatchResult(true);
                     else
        partialR = MatchResult.Fail;
                     if(!partialR.Success)
                         return partialR;
                     result = result.Combine(partialR);
                     return result;
                }else
                    return MatchResult.Fail;
            }


            /// <summary>
            /// Yields, for each Identifier result, every IndicatorParameter result. With 3
            /// Identifier results and IndicatorParameter absent on both sides, each set passes
            /// through once, giving 3 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if(compound is Db2HostParameterName){
                     var typed = (Db2HostParameterName)compound;
                     IMatchResult alreadyBs = currBs;
                     foreach (var partialR1 in this.IdentifierPropMatcher.MultiMatchCompound(typed.Identifier,alreadyBs,ctxt))
                     {
                     alreadyBs = partialR1;
                     IEnumerable<IMatchResult> partialR2;
                     // A mismatch in presence reaches break, leaving the outer loop so no result
                     // at all is yielded.
                     if (typed.IndicatorParameter.HasValue && this.IndicatorParameterPropMatcher.Specified)
        partialR2 = this.IndicatorParameterPropMatcher.Matcher.MultiMatchCompound(typed.IndicatorParameter.Value,alreadyBs,ctxt);
                     else if (!typed.IndicatorParameter.HasValue && !this.IndicatorParameterPropMatcher.Specified)
        partialR2 = MatchResult.SingleElementSequence(alreadyBs);
                     else 
        break;
                     foreach(var partialR2Actual in partialR2)
                     {
                         alreadyBs = partialR2Actual;
                         yield return alreadyBs;
                     }
                     }
                }else
                    yield break;
            }
            
            /// <summary>
            /// Output has the form "(Db2HostParameterName _: ((@`_.Identifier`
            /// :A)&amp;(@`_.IndicatorParameter` :B)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2HostParameterName _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Identifier` :");
                this.IdentifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.IndicatorParameter` :");
                this.IndicatorParameterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
