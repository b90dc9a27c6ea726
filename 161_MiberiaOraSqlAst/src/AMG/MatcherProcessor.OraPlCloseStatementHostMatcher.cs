/*
 * Checks whether an AST node is an OraPlCloseStatementHost and, if so, hands its HostCursor child
 * to a single sub-matcher given at construction. Match returns one result, made by combining the
 * sub-matcher's result onto an initial success. MultiMatchCompound instead streams every way the
 * child can match, starting from the incoming bindings. GenerateMatchinePattern writes a text form
 * of the same pattern into a shared StringBuilder, and the sub-matcher writes its own part in the
 * middle.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class OraPlCloseStatementHostMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the node's HostCursor; it is the only check after the type test, so
            /// its result decides the whole match.
            /// </summary>
            private IMatcher HostCursorPropMatcher;

            public OraPlCloseStatementHostMatcher(IMatcher HostCursorPropMatcher)
             {
                this.HostCursorPropMatcher = HostCursorPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                // Any other node type fails, and so does a null compound, because "is" is false
                // for null.
                if(compound is OraPlCloseStatementHost)
                {
                    OraPlCloseStatementHost typedNode = (OraPlCloseStatementHost)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult subres;
                    subres = HostCursorPropMatcher.MatchCompound(typedNode.HostCursor);
                    // A failing child result is returned as it is rather than replaced by
                    // MatchResult.Fail, so the caller sees the sub-matcher's own failure.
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
                if(compound is OraPlCloseStatementHost)
                {
                    OraPlCloseStatementHost typedNode = (OraPlCloseStatementHost)compound;
                    // Each sub-result is yielded unchanged. A node of another type yields an empty
                    // sequence, not a failure result.
                    foreach(IMatchResult hostCursorSubResult in HostCursorPropMatcher.MultiMatchCompound(typedNode.HostCursor, currB, ctxt))
                    {
                        currB = hostCursorSubResult;
                        yield return currB;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // If the sub-matcher writes X, the output is "(OraPlCloseStatementHost _:
                // ((@`_.HostCursor` :X)))".
                builder.Append("(");
                builder.Append("OraPlCloseStatementHost _");
                builder.Append(": (");
            	builder.Append("(");
                builder.Append("@`_.HostCursor` :");
                HostCursorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

    }
}
