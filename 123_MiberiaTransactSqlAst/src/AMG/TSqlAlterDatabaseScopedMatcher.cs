/*
 * Matches TSqlAlterDatabaseScoped nodes by handing their Body property to a single sub-matcher
 * given at construction.
 */
#nullable enable
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class TSqlAlterDatabaseScopedMatcher : BaseTypeMatcher
    {
        private IMatcher BodyPropMatcher;
        public TSqlAlterDatabaseScopedMatcher(IMatcher BodyPropMatcher)
        {
            this.BodyPropMatcher = BodyPropMatcher;
        }
        /// <summary>
        /// A node of another type yields MatchResult.Fail. For a matching type, a failed Body match
        /// is returned as it is and a success is combined into a new successful result, so the
        /// outcome depends only on Body.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is TSqlAlterDatabaseScoped concreteVariableBody)
            {
                result = new MatchResult(true);
                IMatchResult bodyName = BodyPropMatcher.MatchCompound(concreteVariableBody. Body);
                if (!bodyName.Success)
                {
                    return bodyName;
                }
                result = result.Combine(bodyName);                
            }else
            {
                result = MatchResult.Fail;
            }
            return result;
        }
    }
}
