/*
 * Matches PgForeignDataWrapperPrivileges nodes purely by type, without comparing any property.
 * Match gives a fresh success or MatchResult.Fail. MultiMatchCompound hands the running result
 * back unchanged.
 */
namespace Miberia.Pg.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using System.ComponentModel.Composition;
    using static Miberia.Pg.Sql.Ast.AMG.MatcherProcessor;

    public abstract partial class MatcherProcessor
    {
        public class PgForeignDataWrapperPrivilegesMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgForeignDataWrapperPrivileges derivedCompound)
                {
                    return new MatchResult(true);
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields currBs once when the compound is a PgForeignDataWrapperPrivileges and an
            /// empty sequence otherwise, so no bindings are added here.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is PgForeignDataWrapperPrivileges derivedCompound)
                {
                    yield return ret;
                    yield break;
                }

            }

            /// <summary>
            /// Emits the bare pattern (PgForeignDataWrapperPrivileges _), with no property clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("PgForeignDataWrapperPrivileges _");
                builder.Append(')');
            }
        }
    }
}
