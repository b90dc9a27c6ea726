/*
 * Accepts any AST node of type OraReuseSettings, with no property checks, and renders the check as
 * the text pattern "(OraReuseSettings _)".
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class OraReuseSettingsMatcher : BaseTypeMatcher
        {
            public
            OraReuseSettingsMatcher()
            {
            }

            /// <summary>
            /// Succeeds for every OraReuseSettings node and fails for every other type, so this
            /// matcher tests only the node's type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraReuseSettings)
                {
                    OraReuseSettings _ = (OraReuseSettings)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields the incoming binding state unchanged exactly once for an OraReuseSettings
            /// node, and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsCopy = currBs;
                if (compound is OraReuseSettings)
                {
                    OraReuseSettings _ = (OraReuseSettings)compound;
                    yield return currBsCopy;
                }
            }

            /// <summary>
            /// No property groups follow the binder name, because this matcher has no property
            /// matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraReuseSettings");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(")");
            }
        }
    }
}
