/*
 * Matches Db2AttributeAccess nodes by testing the node type and handing the AttributeName atom to
 * one injected sub-matcher. Match gives a single yes/no result with bindings. MultiMatchCompound
 * lazily streams every binding set the sub-matcher can extend from the caller's bindings.
 * GenerateMatchinePattern writes the equivalent textual pattern.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    
    public abstract partial class MatcherProcessor :BaseMatcherProcessor
    {
        
        public class Db2AttributeAccessMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher applied to the AttributeName value; it is called through its atom entry
            /// points, not the compound ones.
            /// </summary>
            private IMatcher AttributeNamePropMatcher;
            
            public Db2AttributeAccessMatcher(IMatcher AttributeNamePropMatcher)
            {
                this.AttributeNamePropMatcher = AttributeNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                // The type test comes first; any other node kind fails at once without touching
                // the sub-matcher.
                if(compound is Db2AttributeAccess){
                     var typed = (Db2AttributeAccess)compound;
                     IMatchResult result = new MatchResult(true);
                     IMatchResult partialR;
                     // On failure the sub-matcher's own result is returned unchanged rather than
                     // MatchResult.Fail.
                     partialR = this.AttributeNamePropMatcher.MatchAtom(typed.AttributeName);
                     if(!partialR.Success)
                         return partialR;
                     result = result.Combine(partialR);
                     return result;
                }else
                    return MatchResult.Fail;
            }


            /// <summary>
            /// Yields one result per result of the sub-matcher, each seeded with currBs. If the
            /// sub-matcher yields nothing, or the node is another type, the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if(compound is Db2AttributeAccess){
                     var typed = (Db2AttributeAccess)compound;
                     IMatchResult alreadyBs = currBs;
                     foreach(var partialR1 in this.AttributeNamePropMatcher.MultiMatchAtom(typed.AttributeName,alreadyBs,ctxt))
                     {
                         alreadyBs = partialR1;
                         yield return alreadyBs;
                     }
                }else
                    yield break;
            }
            
            /// <summary>
            /// Output has the form "(Db2AttributeAccess _: ((@`_.AttributeName` :SUB)))", where SUB
            /// is whatever the sub-matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AttributeAccess _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.AttributeName` :");
                this.AttributeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
