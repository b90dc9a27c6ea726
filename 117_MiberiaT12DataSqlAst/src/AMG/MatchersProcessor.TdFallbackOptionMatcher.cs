/*
 * Matches TdFallbackOption nodes whose two optional atom properties, No and Protection, agree with
 * a pair of OptionMatcher settings. For each property, the node's value and the option's Specified
 * flag must both be present, in which case the inner matcher decides via MatchAtom, or both
 * absent, which succeeds outright. Match returns at the first failing property. MultiMatchCompound
 * chains the two checks so each Protection result starts from a No result. The pattern writer
 * lists both sub-patterns joined with &.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public class TdFallbackOptionMatcher : BaseTypeMatcher
    {
        private OptionMatcher NoPropMatcher;
        private OptionMatcher ProtectionPropMatcher;
        public TdFallbackOptionMatcher(OptionMatcher NoPropMatcher, OptionMatcher ProtectionPropMatcher) { this.NoPropMatcher = NoPropMatcher; this.ProtectionPropMatcher = ProtectionPropMatcher; }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdFallbackOption)
            {
                var l = (TdFallbackOption)compound;
                IMatchResult Result = new MatchResult(true);
                IMatchResult CurrResult;
                // Example: with No holding a value and NoPropMatcher not specified, the else
                // branch sets Fail and the match returns it immediately.
                if (l.No.HasValue && this.NoPropMatcher.Specified) { CurrResult = this.NoPropMatcher.Matcher.MatchAtom(l.No.Value); }
                else if (!l.No.HasValue && !this.NoPropMatcher.Specified) { CurrResult = new MatchResult(true); }
                else { CurrResult = MatchResult.Fail; }
                if (!CurrResult.Success)
                    return CurrResult;
                Result = Result.Combine(CurrResult);
                // Protection is reached only when No passed, and its result is folded into the
                // running result the same way.
                if (l.Protection.HasValue && this.ProtectionPropMatcher.Specified) { CurrResult = this.ProtectionPropMatcher.Matcher.MatchAtom(l.Protection.Value); }
                else if (!l.Protection.HasValue && !this.ProtectionPropMatcher.Specified) { CurrResult = new MatchResult(true); }
                else { CurrResult = MatchResult.Fail; }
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
            if (compound is TdFallbackOption)
            {
                var l = (TdFallbackOption)compound;
                IEnumerable<IMatchResult> AuxBs3;
                // When the No presence check fails there is nothing to enumerate, so the method
                // ends at once.
                if (l.No.HasValue && this.NoPropMatcher.Specified) { AuxBs3 = this.NoPropMatcher.Matcher.MultiMatchAtom(l.No.Value, ResultBs, ctxt); }
                else if (!l.No.HasValue && !this.NoPropMatcher.Specified) { AuxBs3 = MatchResult.SingleElementSequence(ResultBs); }
                else { yield break; }
                foreach (var AuxBs in AuxBs3)
                {
                    ResultBs = AuxBs;
                    IEnumerable<IMatchResult> AuxBs1;
                    // The Protection presence check sees the same node and option on every pass. A
                    // mismatch therefore breaks out on the first No result and yields nothing.
                    if (l.Protection.HasValue && this.ProtectionPropMatcher.Specified) { AuxBs1 = this.ProtectionPropMatcher.Matcher.MultiMatchAtom(l.Protection.Value, ResultBs, ctxt); }
                    else if (!l.Protection.HasValue && !this.ProtectionPropMatcher.Specified) { AuxBs1 = MatchResult.SingleElementSequence(ResultBs); }
                    else { break; }
                    // Each Protection result is yielded as soon as it is produced, so a caller can
                    // stop early without computing the rest.
                    foreach (var AuxBs2 in AuxBs1)
                    {
                        ResultBs = AuxBs2;
                        yield return ResultBs;
                    }
                }
            }
        }
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdFallbackOption _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.No` :");
            this.NoPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Protection` :");
            this.ProtectionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
