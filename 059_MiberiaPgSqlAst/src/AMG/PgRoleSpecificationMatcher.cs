/*
 * Matches PgRoleSpecification nodes by delegating their RoleSpecification property, treated as an
 * atom, to the matcher given to the constructor. Match stops with the delegate's result when it
 * fails. MultiMatchCompound forwards each alternative the delegate produces via MultiMatchAtom.
 * GenerateMatchinePattern nests the delegate's pattern inside the node pattern.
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
        public class PgRoleSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Unlike the compound RoleSpecification of PgGrantedByBody, this property is matched
            /// with MatchAtom and MultiMatchAtom, and it is always handed over without a presence
            /// check.
            /// </summary>
            private IMatcher RoleSpecificationPropMatcher;

            public PgRoleSpecificationMatcher(IMatcher RoleSpecificationPropMatcher)
            {
                this.RoleSpecificationPropMatcher = RoleSpecificationPropMatcher;
            }

            /// <summary>
            /// Other compound types fail at once. A failing delegate result is returned as it is,
            /// and a success is combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgRoleSpecification derivedCompound)
                {
                    IMatchResult ret = new MatchResult(true);
                    IMatchResult tempMatch;
                    tempMatch = this.RoleSpecificationPropMatcher.MatchAtom(derivedCompound.RoleSpecification);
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
            /// Yields nothing for other types. For a PgRoleSpecification it yields each result the
            /// delegate produces from currBs, in the delegate's order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is PgRoleSpecification derivedCompound)
                {
                    foreach (var tempRes in this.RoleSpecificationPropMatcher.MultiMatchAtom(derivedCompound.RoleSpecification, ret, ctxt))
                    {
                        ret = tempRes;
                        yield return ret;
                    }
                    yield break;
                }

            }

            /// <summary>
            /// Example: with the delegate writing S, the output is (PgRoleSpecification _:
            /// ((@`_.RoleSpecification` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("PgRoleSpecification _");
                builder.Append(": (");
                builder.Append('(');
                builder.Append("@`_.RoleSpecification` :");
                this.RoleSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(')');
                builder.Append(')');
                builder.Append(')');
            }
        }
    }
}
