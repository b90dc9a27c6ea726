/*
 * Matches PgGroupRoleName nodes by passing their RoleName property, as a compound, to the matcher
 * supplied at construction. Match returns the delegate's failure directly or folds its success
 * into a new result. MultiMatchCompound yields whatever alternatives the delegate finds from the
 * running result. GenerateMatchinePattern wraps the delegate's pattern in the node pattern.
 */
namespace Miberia.Pg.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using static Miberia.Pg.Sql.Ast.AMG.MatcherProcessor;

    public abstract partial class MatcherProcessor
    {
        public class PgGroupRoleNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// RoleName has no presence check, so it is always handed to this matcher, through
            /// MatchCompound or MultiMatchCompound.
            /// </summary>
            private IMatcher RoleNamePropMatcher;

            public PgGroupRoleNameMatcher(IMatcher RoleNamePropMatcher)
            {
                this.RoleNamePropMatcher = RoleNamePropMatcher;
            }

            /// <summary>
            /// Any compound that is not a PgGroupRoleName fails without the delegate being called.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgGroupRoleName derivedCompound)
                {
                    IMatchResult ret = new MatchResult(true);
                    IMatchResult tempMatch;
                    // A failure from the delegate is passed back unchanged and skips the Combine
                    // step.
                    tempMatch = this.RoleNamePropMatcher.MatchCompound(derivedCompound.RoleName);
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    ret = ret.Combine(tempMatch);
                    return ret;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// An empty sequence for other types. Otherwise one result for each result the delegate
            /// produces from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is PgGroupRoleName derivedCompound)
                {
                    foreach (var tempRes in this.RoleNamePropMatcher.MultiMatchCompound(derivedCompound.RoleName, ret, ctxt))
                    {
                        ret = tempRes;
                        yield return ret;
                    }
                    yield break;
                }

            }

            /// <summary>
            /// Example: if the delegate writes N, the output is (PgGroupRoleName _: ((@`_.RoleName`
            /// :N))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("PgGroupRoleName _");
                builder.Append(": (");
                builder.Append('(');
                builder.Append("@`_.RoleName` :");
                this.RoleNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append(')');
                builder.Append(')');
            }
        }
    }
}
