/*
 * Recognises TdIsolatedLoadingInsert nodes by runtime type alone. There are no properties to
 * compare, so success is a fresh successful result and failure is MatchResult.Fail.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public class TdIsolatedLoadingInsertMatcher : BaseTypeMatcher
    {
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdIsolatedLoadingInsert)
            {
                var l = (TdIsolatedLoadingInsert)compound;
                return new MatchResult(true);
            }
            else
            {
                return MatchResult.Fail;
            }
        }
        /// <summary>
        /// Yields currBs exactly once for a TdIsolatedLoadingInsert and nothing for other nodes,
        /// leaving the caller's state untouched.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult ResultBs = currBs;
            if (compound is TdIsolatedLoadingInsert)
            {
                var l = (TdIsolatedLoadingInsert)compound;
                yield return ResultBs;
            }
        }
        /// <summary>
        /// The pattern has no property part: (TdIsolatedLoadingInsert _).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdIsolatedLoadingInsert _");
            builder.Append(")");
        }
    }
}
