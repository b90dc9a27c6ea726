/*
 * Checks that a node is an OraFetchHostCursor and matches its HostCursorVariable with one
 * sub-matcher. A node of another type gives MatchResult.Fail.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor
    {
        public partial class OraFetchHostCursorMatcher : BaseTypeMatcher 
        {
            private IMatcher HostCursorVariablePropMatcher;
            
            public OraFetchHostCursorMatcher(IMatcher HostCursorVariablePropMatcher)
            {
                this.HostCursorVariablePropMatcher = HostCursorVariablePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraFetchHostCursor)
                {
                    OraFetchHostCursor _ = (OraFetchHostCursor)compound;
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    propResult = this.HostCursorVariablePropMatcher.MatchCompound(_.HostCursorVariable);
                    // Returns the sub-matcher's own failure result unchanged. On success that
                    // result is folded into the starting success with Combine.
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        }
    }
}
