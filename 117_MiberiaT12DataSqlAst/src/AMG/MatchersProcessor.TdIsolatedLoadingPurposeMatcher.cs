/*
 * Matches TdIsolatedLoadingPurpose nodes by passing their Value property to a nested matcher
 * supplied at construction. Match gives back either the nested failure directly or a success
 * combined with the nested result. MultiMatchCompound yields each result the nested matcher builds
 * from the caller's state. GenerateMatchinePattern nests the Value sub-pattern under the type tag.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public class TdIsolatedLoadingPurposeMatcher : BaseTypeMatcher
    {
        private IMatcher ValuePropMatcher;
        public TdIsolatedLoadingPurposeMatcher(IMatcher ValuePropMatcher) { this.ValuePropMatcher = ValuePropMatcher; }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdIsolatedLoadingPurpose)
            {
                var l = (TdIsolatedLoadingPurpose)compound;
                IMatchResult Result = new MatchResult(true);
                // Value is handed over with MatchCompound, so the nested matcher receives it as a
                // compound node.
                var CurrResult = ValuePropMatcher.MatchCompound(l.Value);
                if (!CurrResult.Success)
                    return CurrResult;
                Result = Result.Combine(CurrResult);
                return Result;
            }
            else
            {
                return MatchResult.Fail;
            }
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult ResultBs = currBs;
            if (compound is TdIsolatedLoadingPurpose)
            {
                var l = (TdIsolatedLoadingPurpose)compound;
                // For a node of another type the loop is never reached and the sequence is empty.
                foreach (var AuxBs in ValuePropMatcher.MultiMatchCompound(l.Value, ResultBs, ctxt))
                {
                    ResultBs = AuxBs;
                    yield return ResultBs;
                }
            }
        }
        /// <summary>
        /// For nested text P this writes (TdIsolatedLoadingPurpose _: ((@`_.Value` :P))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdIsolatedLoadingPurpose _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Value` :");
            this.ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
