/*
 * Matches a SqlAddSystemVersioningClause node by its type alone, because this matcher holds no
 * property matchers. Match succeeds for that type, MultiMatchCompound passes the incoming bindings
 * through once, and GenerateMatchinePattern writes only the type name.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG
{
    
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public class SqlAddSystemVersioningClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Success depends only on the type test. Any other compound, including null, gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is SqlAddSystemVersioningClause))
                {
                    SqlAddSystemVersioningClause parsedObject = ((SqlAddSystemVersioningClause)(compound));
                    IMatchResult result = new MatchResult(true);
                    return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// For the right type, yields currBs unchanged exactly once. For any other type, the
            /// sequence is empty.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBSubset = currBs;
                if ((compound is SqlAddSystemVersioningClause))
                {
                    SqlAddSystemVersioningClause parsedObject = ((SqlAddSystemVersioningClause)(compound));
                    yield return currBSubset;
                }
            }
            
            /// <summary>
            /// Writes "(SqlAddSystemVersioningClause _)" with no property section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAddSystemVersioningClause _");
                builder.Append(")");
            }
        }
    }
}
