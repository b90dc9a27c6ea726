/*
 * Matches TdCursorToClientDestination nodes by type alone, since this matcher has no property
 * matchers to consult. Match succeeds only for that type, MultiMatchCompound yields the incoming
 * bag exactly once for that type and nothing otherwise, and GenerateMatchinePattern writes only
 * the type name.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// "Pattern matching tools for TdCreate.TdCursorToClientDestination"
        /// </summary>
        public class TdCursorToClientDestinationMatcher : BaseTypeMatcher
        {
            // Create a new TdCursorToClientDestination matcher tool.
            public TdCursorToClientDestinationMatcher()
            {
            }

            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                var toRet = MatchResult.Fail;

                // The type test is the whole check; null and any other node type fall through to
                // the failing else branch.
                if (compound is TdCursorToClientDestination)
                {
                    // SystemTypeMatcher
                    toRet = new MatchResult(true);
                }
                else
                {
                    toRet = MatchResult.Fail;
                }

                return toRet;
            }

            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt)
            {
                var currBag = currBs;
                if (compound is TdCursorToClientDestination)
                {
                    // With no properties to check, the bag comes back unchanged as the single
                    // result.
                    yield return currBag;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The text is (TdCursorToClientDestination _), with no property list after the
                // bound name.
                builder.Append("(");
                // for node *
                builder.Append("TdCursorToClientDestination _");
                builder.Append(")");
            }
        }
    }
}
