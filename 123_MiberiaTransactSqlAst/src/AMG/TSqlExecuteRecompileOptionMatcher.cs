/*
 * Matches TSqlExecuteRecompileOption nodes purely by type, since the matcher holds no property
 * matchers; all three methods reflect this.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class TSqlExecuteRecompileOptionMatcher : BaseTypeMatcher
        {
            
            public TSqlExecuteRecompileOptionMatcher()
            {
            
            }
              
              
              
              /// <summary>
              /// Any TSqlExecuteRecompileOption gets a fresh successful result, and every other
              /// node gets MatchResult.Fail.
              /// </summary>
              public override IMatchResult Match(ICompound compound)
              {
                if(compound is TSqlExecuteRecompileOption c)
                {
                var res = new MatchResult(true);
                return res;
            }
                return MatchResult.Fail;
              }
              
              
		/// <summary>
		/// Yields the incoming currBs once, unchanged, for the matching type, and nothing
		/// otherwise.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var res = currBs;
			if(compound is TSqlExecuteRecompileOption c)
			{
				yield return res;
			}
		}
              /// <summary>
              /// The pattern is just the type name with the _ binder, wrapped in parentheses.
              /// </summary>
              public override void GenerateMatchinePattern(StringBuilder builder)
              {
                builder.Append("(");
                builder.Append("TSqlExecuteRecompileOption _");
                builder.Append(")");
              }
        }
        
  }
}
