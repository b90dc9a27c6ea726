/*
 * Matches Db2CurrentServerExpr nodes on their type alone, since the matcher has no property
 * sub-matchers. Match returns a fresh success with no bindings, MultiMatchCompound passes the
 * caller's bindings through exactly once, and the pattern is just the type name bound to `_`.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    
    public abstract partial class MatcherProcessor :BaseMatcherProcessor
    {
        
        public class Db2CurrentServerExprMatcher: BaseTypeMatcher
        {
            
            public Db2CurrentServerExprMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is Db2CurrentServerExpr){
                     var typed = (Db2CurrentServerExpr)compound;
                     IMatchResult result = new MatchResult(true);
                     return result;
                }else
                    return MatchResult.Fail;
            }


            /// <summary>
            /// Yields currBs unchanged once for a matching node and nothing for any other node
            /// type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if(compound is Db2CurrentServerExpr){
                     var typed = (Db2CurrentServerExpr)compound;
                     IMatchResult alreadyBs = currBs;
                     yield return alreadyBs;
                }else
                    yield break;
            }
            
            /// <summary>
            /// Produces "(Db2CurrentServerExpr _)" with no property section, unlike the matchers
            /// that carry properties.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2CurrentServerExpr _");
                builder.Append(")");
            }
        }
    }
}
