/*
 * Matches PgAlterSystemPrivilege nodes on their type alone, because this matcher compares no
 * properties of the node. Match returns a fresh success or MatchResult.Fail. MultiMatchCompound
 * passes the incoming result through without change.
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
        public class PgAlterSystemPrivilegeMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAlterSystemPrivilege derivedCompound)
                {
                    return new MatchResult(true);
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields currBs exactly once for a PgAlterSystemPrivilege and nothing for any other
            /// compound, so this node adds no bindings of its own.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is PgAlterSystemPrivilege derivedCompound)
                {
                    yield return ret;
                    yield break;
                }

            }

            /// <summary>
            /// Writes the bare pattern (PgAlterSystemPrivilege _), with no property clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("PgAlterSystemPrivilege _");
                builder.Append(')');
            }
        }
    }
}
