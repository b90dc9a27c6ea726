/*
 * Recognises OraAdministerDatabaseTriggerGrant nodes by their runtime type alone, because the node
 * has no properties to compare. Match gives a plain yes or no, MultiMatchCompound passes the
 * caller's bindings through once on a hit, and GenerateMatchinePattern writes the matching pattern
 * text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor
{
    public class OraAdministerDatabaseTriggerGrantMatcher : BaseTypeMatcher
    {
        public OraAdministerDatabaseTriggerGrantMatcher()
        {
        }

        public override IMatchResult Match(ICompound compound)
        {
            // Starts as a failure, so a compound of any other type, or null, falls through and
            // returns Fail.
            var r = MatchResult.Fail;
            if (compound is OraAdministerDatabaseTriggerGrant a)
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
            if (compound is OraAdministerDatabaseTriggerGrant a)
            {
                // The incoming bindings are yielded unchanged, since a type-only match binds
                // nothing new.
                yield return r;
            }
            else
            {
                // A type miss ends the sequence with no results, which callers read as no match.
                yield break;
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Produces exactly "(OraAdministerDatabaseTriggerGrant _)", with no property clause
            // after the type.
            builder.Append("(");
            builder.Append("OraAdministerDatabaseTriggerGrant _");
            builder.Append(")");
        }
    }
}
