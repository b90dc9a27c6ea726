/*
 * Matches TdDefaultMap nodes on two properties: a required Name checked by a plain matcher, and an
 * optional OverrideOnError checked through an OptionMatcher. Both the single match and the
 * enumerating match take Name first and stop at the first failure. The optional property follows a
 * presence rule: the node value and the option's Specified flag must agree, and the inner matcher
 * is consulted only when both are present. The generated pattern joins the two property
 * sub-patterns with &.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public class TdDefaultMapMatcher : BaseTypeMatcher
    {
        private IMatcher NamePropMatcher;
        private OptionMatcher OverrideOnErrorPropMatcher;
        public TdDefaultMapMatcher(IMatcher NamePropMatcher, OptionMatcher OverrideOnErrorPropMatcher) { this.NamePropMatcher = NamePropMatcher; this.OverrideOnErrorPropMatcher = OverrideOnErrorPropMatcher; }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdDefaultMap)
            {
                var l = (TdDefaultMap)compound;
                IMatchResult Result = new MatchResult(true);
                var CurrResult = NamePropMatcher.MatchCompound(l.Name);
                if (!CurrResult.Success)
                    return CurrResult;
                Result = Result.Combine(CurrResult);
                // Presence table: a present value with a specified option runs the inner matcher,
                // and both absent succeeds. One without the other fails, so a node whose
                // OverrideOnError is null fails against a specified option.
                if (l.OverrideOnError.HasValue && this.OverrideOnErrorPropMatcher.Specified) { CurrResult = this.OverrideOnErrorPropMatcher.Matcher.MatchCompound(l.OverrideOnError.Value); }
                else if (!l.OverrideOnError.HasValue && !this.OverrideOnErrorPropMatcher.Specified) { CurrResult = new MatchResult(true); }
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
            if (compound is TdDefaultMap)
            {
                var l = (TdDefaultMap)compound;
                // Nested enumeration: every Name result becomes the start state for the
                // OverrideOnError step, and each result that step yields is produced in turn.
                foreach (var AuxBs in NamePropMatcher.MultiMatchCompound(l.Name, ResultBs, ctxt))
                {
                    ResultBs = AuxBs;
                    IEnumerable<IMatchResult> AuxBs1;
                    // The presence check depends only on the node and the option, not on the Name
                    // result. A mismatch therefore stops the outer loop on its first pass, and
                    // nothing is yielded.
                    if (l.OverrideOnError.HasValue && this.OverrideOnErrorPropMatcher.Specified) { AuxBs1 = this.OverrideOnErrorPropMatcher.Matcher.MultiMatchCompound(l.OverrideOnError.Value, ResultBs, ctxt); }
                    else if (!l.OverrideOnError.HasValue && !this.OverrideOnErrorPropMatcher.Specified) { AuxBs1 = MatchResult.SingleElementSequence(ResultBs); }
                    else { break; }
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
            builder.Append("TdDefaultMap _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            this.NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.OverrideOnError` :");
            this.OverrideOnErrorPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
