/*
 * Provides the type-only Match for OraAlterAnyTableGrant nodes.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor
{
    public partial class OraAlterAnyTableGrantMatcher : BaseTypeMatcher
    {
        public OraAlterAnyTableGrantMatcher()
        {
        }

        public override IMatchResult Match(ICompound compound)
        {
            var r = MatchResult.Fail;
            // A compound of this type gives a fresh success; every other compound, or null, keeps
            // Fail.
            if (compound is OraAlterAnyTableGrant a)
            {
                r = new MatchResult(true);
            }
            else
            {
            }

            return r;
        }
    }
}
