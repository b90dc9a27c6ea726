/*
 * Matches PgLargeObjectPrivileges nodes by type alone, with no property comparison. Match yields a
 * fresh success or MatchResult.Fail. MultiMatchCompound passes the running result through
 * unchanged.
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
        public class PgLargeObjectPrivilegesMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgLargeObjectPrivileges derivedCompound)
                {
                    return new MatchResult(true);
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields currBs a single time for a PgLargeObjectPrivileges and nothing otherwise, so
            /// no bindings are added.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is PgLargeObjectPrivileges derivedCompound)
                {
                    yield return ret;
                    yield break;
                }

            }

            /// <summary>
            /// Produces (PgLargeObjectPrivileges _), a pattern with no property clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("PgLargeObjectPrivileges _");
                builder.Append(')');
            }
        }
    }
}
