/*
 * Matches OraAdministerKeyManagementGrant nodes on type only. The single-result Match and the
 * enumerating MultiMatchCompound agree: a node of this type succeeds without touching any
 * property, and anything else fails. GenerateMatchinePattern emits the bare type pattern.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class OraAdministerKeyManagementGrantMatcher : BaseTypeMatcher
        {
            public OraAdministerKeyManagementGrantMatcher(
            )
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                // Fail is the default, so only the type test below can turn the result into a
                // success.
                var r = MatchResult.Fail;
                if (compound is OraAdministerKeyManagementGrant a)
                {
                    r = new MatchResult(true);
                }
                else
                {
                }

                return r;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var r = currBs;
                if (compound is OraAdministerKeyManagementGrant a)
                {
                    // One result, holding the caller's bindings as they came in; nothing is added
                    // because no property is inspected.
                    yield return r;
                }
                else
                {
                    // An empty sequence signals that this node cannot match.
                    yield break;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The three appends give "(OraAdministerKeyManagementGrant _)".
                builder.Append("(");
                builder.Append("OraAdministerKeyManagementGrant _");
                builder.Append(")");
            }
        }

    }
}
