/*
 * Checks whether an AST node is an OraPlCollectionMethodIndex and, if so, hands its Name child to
 * a single sub-matcher given at construction. Match returns one result, made by combining the
 * sub-matcher's result onto an initial success. MultiMatchCompound streams every way the child can
 * match, starting from the incoming bindings. GenerateMatchinePattern writes a text form of the
 * pattern into a shared StringBuilder, and the sub-matcher writes its part in the middle.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class OraPlCollectionMethodIndexMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the node's Name; Name is matched as a compound, so MatchCompound and
            /// MultiMatchCompound are used.
            /// </summary>
            private IMatcher NamePropMatcher;

            public OraPlCollectionMethodIndexMatcher(IMatcher NamePropMatcher)
             {
                this.NamePropMatcher = NamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                // Other node types fail, and so does a null compound, because "is" is false for
                // null.
                if(compound is OraPlCollectionMethodIndex)
                {
                    OraPlCollectionMethodIndex typedNode = (OraPlCollectionMethodIndex)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult subres;
                    subres = NamePropMatcher.MatchCompound(typedNode.Name);
                    // On failure the sub-matcher's own result is returned as it is, so no Combine
                    // takes place.
                    if(!subres.Success) { return subres; }
                    result = result.Combine(subres);
                    return result;
                }else
                {
                    return MatchResult.Fail;
                }

            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currB = currBs;
                if(compound is OraPlCollectionMethodIndex)
                {
                    OraPlCollectionMethodIndex typedNode = (OraPlCollectionMethodIndex)compound;
                    // Sub-results pass straight through. A node of another type yields nothing at
                    // all.
                    foreach(IMatchResult nameSubResult in NamePropMatcher.MultiMatchCompound(typedNode.Name, currB, ctxt))
                    {
                        currB = nameSubResult;
                        yield return currB;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // If the sub-matcher writes X, the output is "(OraPlCollectionMethodIndex _:
                // ((@`_.Name` :X)))".
                builder.Append("(");
                builder.Append("OraPlCollectionMethodIndex _");
                builder.Append(": (");
            	builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

    }
}
