/*
 * Holds the matchers for a TSqlTableOptionDistribution node and its single-result Match, which
 * checks in order a required Value compound, an optional Lpar token, the DistributionColumnName
 * list of names and an optional Rpar token. The optional tokens succeed only when the node's value
 * and the OptionMatcher's Specified flag are both present or both absent, and the first failing
 * step ends the match.
 */
#nullable disable

#pragma warning disable CheckNamespace
#pragma warning disable CS0659
#pragma warning disable CS0693 
#pragma warning disable CS1591

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;

using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor {
        public partial class TSqlTableOptionDistributionMatcher : BaseTypeMatcher {
            private IMatcher ValuePropMatcher;
            private OptionMatcher LparPropMatcher;
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlName> DistributionColumnNamePropMatcher;
            private OptionMatcher RparPropMatcher;

            /// <summary>
            /// Stores the four matchers in the order Match uses them.
            /// </summary>
            public TSqlTableOptionDistributionMatcher(IMatcher ValuePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlName> DistributionColumnNamePropMatcher, OptionMatcher RparPropMatcher) {
                this.ValuePropMatcher = ValuePropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.DistributionColumnNamePropMatcher = DistributionColumnNamePropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for null or any other node type. Otherwise it starts from
            /// success and combines each step's result in turn; for example, if Value matches but
            /// Lpar is present on the node while LparPropMatcher is not Specified, the Lpar step
            /// gives MatchResult.Fail and that is returned without matching the column names.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult ret;
                if(compound is TSqlTableOptionDistribution) {
                    IMatchResult ret1;
                    TSqlTableOptionDistribution node = (TSqlTableOptionDistribution)compound;
                    ret = new MatchResult(true);
                    ret1 = ValuePropMatcher.MatchCompound(node.Value);
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    if (node.Lpar.HasValue && LparPropMatcher.Specified) {
                        ret1 = LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value); 
                    } else if( !node.Lpar.HasValue && !LparPropMatcher.Specified) {
                        ret1 = new MatchResult(true);                                 
                    } else {
                        ret1 = MatchResult.Fail;
                    }
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    // The column name list is handed whole to the sequence matcher, with 0 as its
                    // first argument, and its result decides this step.
                    ret1 = DistributionColumnNamePropMatcher.Match(0, node.DistributionColumnName);
                    if (!ret1.Success) {
                        return ret1;
                    }
                    ret = ret.Combine(ret1);
                    if (node.Rpar.HasValue && RparPropMatcher.Specified) {
                        ret1 = RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value); 
                    } else if( !node.Rpar.HasValue && !RparPropMatcher.Specified) {
                        ret1 = new MatchResult(true);                                 
                    } else {
                        ret1 = MatchResult.Fail;
                    }
                    if (!ret1.Success) {
                        return ret1;
                    }
                    // Reaching this point means all four steps succeeded and ret holds their
                    // combined result.
                    ret = ret.Combine(ret1);
                } else {
                    ret = MatchResult.Fail;
                }
                return ret;
            }
        }
    }
}
