/*
 * Checks whether an AST node is an OraPlJavaDeclaration and, if so, matches its String value
 * against a single atom sub-matcher given at construction. Match returns one combined result.
 * MultiMatchCompound streams every way the atom can match, starting from the incoming bindings.
 * GenerateMatchinePattern writes a text form of the pattern into a shared StringBuilder, and the
 * sub-matcher writes its part in the middle.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class OraPlJavaDeclarationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the node's String. String is an atom, so MatchAtom and
            /// MultiMatchAtom are used instead of the compound methods.
            /// </summary>
            private IMatcher StringPropMatcher;

            public OraPlJavaDeclarationMatcher(IMatcher StringPropMatcher)
             {
                this.StringPropMatcher = StringPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                // Other node types fail, and so does a null compound, because "is" is false for
                // null.
                if(compound is OraPlJavaDeclaration)
                {
                    OraPlJavaDeclaration typedNode = (OraPlJavaDeclaration)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult subres;
                    subres = StringPropMatcher.MatchAtom(typedNode.String);
                    // On failure the sub-matcher's own result is returned unchanged, so it is not
                    // combined.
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
                if(compound is OraPlJavaDeclaration)
                {
                    OraPlJavaDeclaration typedNode = (OraPlJavaDeclaration)compound;
                    // Each atom sub-result is yielded unchanged. A node of another type yields an
                    // empty sequence.
                    foreach(IMatchResult stringSubResult in StringPropMatcher.MultiMatchAtom(typedNode.String, currB, ctxt))
                    {
                        currB = stringSubResult;
                        yield return currB;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // If the sub-matcher writes X, the output is "(OraPlJavaDeclaration _:
                // ((@`_.String` :X)))".
                builder.Append("(");
                builder.Append("OraPlJavaDeclaration _");
                builder.Append(": (");
            	builder.Append("(");
                builder.Append("@`_.String` :");
                StringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

    }
}
