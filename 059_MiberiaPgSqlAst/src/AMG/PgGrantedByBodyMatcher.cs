/*
 * Matches PgGrantedByBody nodes by delegating their single RoleSpecification property, treated as
 * a compound, to the matcher given to the constructor. Match returns the delegate's result as soon
 * as it fails. MultiMatchCompound forwards every alternative result the delegate produces from the
 * running result. GenerateMatchinePattern embeds the delegate's pattern inside the node pattern.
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
        public class PgGrantedByBodyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// RoleSpecification has no presence check here, so both matching paths always pass it
            /// to this matcher.
            /// </summary>
            private IMatcher RoleSpecificationPropMatcher;

            public PgGrantedByBodyMatcher(IMatcher RoleSpecificationPropMatcher)
            {
                this.RoleSpecificationPropMatcher = RoleSpecificationPropMatcher;
            }

            /// <summary>
            /// Other compound types fail at once with MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgGrantedByBody derivedCompound)
                {
                    IMatchResult ret = new MatchResult(true);
                    IMatchResult tempMatch;
                    tempMatch = this.RoleSpecificationPropMatcher.MatchCompound(derivedCompound.RoleSpecification);
                    // The delegate's failing result is returned as it is rather than replaced by
                    // MatchResult.Fail. On success it is combined into a fresh success.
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
            /// Yields nothing for other compound types. For a PgGrantedByBody it yields one result
            /// per result from the delegate, in the delegate's order, each built on currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is PgGrantedByBody derivedCompound)
                {
                    foreach (var tempRes in this.RoleSpecificationPropMatcher.MultiMatchCompound(derivedCompound.RoleSpecification, ret, ctxt))
                    {
                        ret = tempRes;
                        yield return ret;
                    }
                    yield break;
                }

            }

            /// <summary>
            /// Example: with the delegate writing R, the output is (PgGrantedByBody _:
            /// ((@`_.RoleSpecification` :R))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append('(');
                builder.Append("PgGrantedByBody _");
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
