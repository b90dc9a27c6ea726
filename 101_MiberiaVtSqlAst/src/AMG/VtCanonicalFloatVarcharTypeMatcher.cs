/*
 * Matches VtCanonicalFloatVarcharType nodes by type alone. Match succeeds for any node of that
 * type, with no property checks and nothing to combine, and returns Fail for every other compound.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public partial class VtCanonicalFloatVarcharTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes no sub-matchers because the node type is the whole pattern.
            /// </summary>
            public VtCanonicalFloatVarcharTypeMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Bs;
                if (compound is VtCanonicalFloatVarcharType)
                {
                    VtCanonicalFloatVarcharType a = (VtCanonicalFloatVarcharType)compound;

                    Bs = new MatchResult(true);
                }
                else
                {
                    Bs = MatchResult.Fail;
                }
                return Bs;
            }

        }

    }
}
