/*
 * Matches Db2FormatJsonBson nodes by checking the node type and passing the Keyword atom to one
 * injected sub-matcher. Match returns a single combined result, MultiMatchCompound streams every
 * binding set the sub-matcher can derive from the caller's bindings, and GenerateMatchinePattern
 * writes the textual pattern with the Keyword sub-pattern nested inside.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    
    public abstract partial class MatcherProcessor :BaseMatcherProcessor
    {
        
        public class Db2FormatJsonBsonMatcher: BaseTypeMatcher
        {
            private IMatcher KeywordPropMatcher;
            
            public Db2FormatJsonBsonMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                // Any node that is not Db2FormatJsonBson fails without consulting the sub-matcher.
                if(compound is Db2FormatJsonBson){
                     var typed = (Db2FormatJsonBson)compound;
                     IMatchResult result = new MatchResult(true);
                     IMatchResult partialR;
                     // Keyword is matched as an atom; the sub-matcher's failed result is returned
                     // directly.
                     partialR = this.KeywordPropMatcher.MatchAtom(typed.Keyword);
                     if(!partialR.Success)
                         return partialR;
                     result = result.Combine(partialR);
                     return result;
                }else
                    return MatchResult.Fail;
            }


            /// <summary>
            /// Yields exactly as many results as the Keyword sub-matcher yields, each extending
            /// currBs; another node type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if(compound is Db2FormatJsonBson){
                     var typed = (Db2FormatJsonBson)compound;
                     IMatchResult alreadyBs = currBs;
                     foreach(var partialR1 in this.KeywordPropMatcher.MultiMatchAtom(typed.Keyword,alreadyBs,ctxt))
                     {
                         alreadyBs = partialR1;
                         yield return alreadyBs;
                     }
                }else
                    yield break;
            }
            
            /// <summary>
            /// Output has the form "(Db2FormatJsonBson _: ((@`_.Keyword` :SUB)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2FormatJsonBson _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
