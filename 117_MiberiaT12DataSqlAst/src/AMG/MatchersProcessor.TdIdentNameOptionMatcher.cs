/*
 * Matches TdIdentNameOption nodes by checking their IdentName against a nested matcher given to
 * the constructor. The one-shot Match combines the nested result into a starting success, and the
 * enumerating form yields each IdentName result in turn. The pattern writer wraps the nested text
 * in the type tag and property label.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public class TdIdentNameOptionMatcher : BaseTypeMatcher
    {
        private IMatcher IdentNamePropMatcher;
        public TdIdentNameOptionMatcher(IMatcher IdentNamePropMatcher) { this.IdentNamePropMatcher = IdentNamePropMatcher; }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdIdentNameOption)
            {
                var l = (TdIdentNameOption)compound;
                IMatchResult Result = new MatchResult(true);
                var CurrResult = IdentNamePropMatcher.MatchCompound(l.IdentName);
                // A failed IdentName check is returned as is, so the caller sees the nested
                // matcher's own result.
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
            if (compound is TdIdentNameOption)
            {
                var l = (TdIdentNameOption)compound;
                // The caller's state goes into the nested matcher, which builds on it; node types
                // that do not match leave the sequence empty.
                foreach (var AuxBs in IdentNamePropMatcher.MultiMatchCompound(l.IdentName, ResultBs, ctxt))
                {
                    ResultBs = AuxBs;
                    yield return ResultBs;
                }
            }
        }
        /// <summary>
        /// With a nested pattern P the output is (TdIdentNameOption _: ((@`_.IdentName` :P))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdIdentNameOption _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.IdentName` :");
            this.IdentNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
