/*
 * Matches OraOnlyTableReference nodes by checking the TableExpression compound and then the
 * Options sequence from index 0. It returns the first failing result, or the two results combined,
 * and fails any other compound type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public partial class OraOnlyTableReferenceMatcher : BaseTypeMatcher
        {
            // str: Constructors
            public OraOnlyTableReferenceMatcher(IMatcher TableExpressionPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.TableExpressionPropMatcher = TableExpressionPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            private IMatcher TableExpressionPropMatcher;
            private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;
            // str: Methods
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currBs;

                // The type pattern both tests and casts, so temp is in scope only when the node is
                // an OraOnlyTableReference.
                if (compound is OraOnlyTableReference temp)
                {
                    currBs = new MatchResult(true);
                    var res = TableExpressionPropMatcher.MatchCompound(temp.TableExpression);
                    if (!res.Success)
                    {
                        return res;
                    }

                    currBs = currBs.Combine(res);
                    // Options is checked only after TableExpression has succeeded, starting at the
                    // first option.
                    res = OptionsPropMatcher.Match(0, temp.Options);
                    if (!res.Success)
                    {
                        return res;
                    }

                    currBs = currBs.Combine(res);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }

                return currBs;
            }
        }
    }
}
