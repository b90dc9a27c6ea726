/*
 * Matches a TSqlNotForReplicationOption node by its type alone, since the node has no property
 * tests and the constructor takes no matchers. Match returns a plain success for that type and
 * MatchResult.Fail for any other. MultiMatchCompound yields the caller's state once, unchanged,
 * for that type and nothing otherwise.
 */
#pragma warning disable
using System.Text;
using System.Collections.Generic;
using System.Collections.Immutable;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Sql.Ast.AMG;




namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
    public class TSqlNotForReplicationOptionMatcher: BaseTypeMatcher
    {

        // Constructors

        public TSqlNotForReplicationOptionMatcher(

        )
        {

        }

        // Match

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            if (compound is TSqlNotForReplicationOption)
            {

                var d = (TSqlNotForReplicationOption)compound;

                // No bindings are added, so the success carries nothing to combine with a caller's
                // result.
                res = new MatchResult(true);

                

            }
            else
            {
                res = MatchResult.Fail;
            }

            return res;
        }

        // Multi match

        public override IEnumerable<IMatchResult> MultiMatchCompound(
              ICompound compound,
              IMatchResult currBs,
              IMatchContext ctxt
        )
        {
            IMatchResult resBacktrack = currBs;

            if (compound is TSqlNotForReplicationOption)
            {

                var d = (TSqlNotForReplicationOption)compound;

            
                {
                yield return resBacktrack;

                }

                
            }
        }

        // Pattern generation

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Without properties the pattern has no ': (...)' part; the output is just
            // (TSqlNotForReplicationOption _).
            builder.Append("(");
            builder.Append("TSqlNotForReplicationOption _");

            builder.Append(")");
        }
    }

    }
}
