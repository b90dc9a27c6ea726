/*
 * Tests whether a compound is an OraAdministerSqlManagementObjectGrant and nothing more. Match
 * returns a fresh success or Fail. MultiMatchCompound yields the given bindings once for a hit and
 * nothing for a miss. GenerateMatchinePattern writes the type-only pattern.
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
        public class OraAdministerSqlManagementObjectGrantMatcher : BaseTypeMatcher
        {
            public OraAdministerSqlManagementObjectGrantMatcher(
            )
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                // Defaulting to Fail means non-matching types, null included, need no extra
                // handling in the empty else branch.
                var r = MatchResult.Fail;
                if (compound is OraAdministerSqlManagementObjectGrant a)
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
                if (compound is OraAdministerSqlManagementObjectGrant a)
                {
                    // Exactly one result on a hit, equal to currBs, so enclosing matchers continue
                    // with the same bindings.
                    yield return r;
                }
                else
                {
                    // No result at all when the type differs.
                    yield break;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Output is "(OraAdministerSqlManagementObjectGrant _)"; the open and close
                // appends must stay paired.
                builder.Append("(");
                builder.Append("OraAdministerSqlManagementObjectGrant _");
                builder.Append(")");
            }
        }

    }
}
