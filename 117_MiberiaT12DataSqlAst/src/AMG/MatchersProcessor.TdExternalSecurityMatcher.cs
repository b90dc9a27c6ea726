/*
 * Matches TdExternalSecurity nodes on three properties checked in a fixed order: optional
 * Privilege, optional Trusted, then required Name. The optional ones go through OptionMatcher
 * fields, whose Specified flag must agree with whether the node has a value; Privilege is passed
 * on as a compound and Trusted as an atom. Match stops at the first failing property and returns
 * its result. MultiMatchCompound nests one loop per property, so each yielded result has passed
 * all three. The pattern writer emits the same three sub-patterns joined with &.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public class TdExternalSecurityMatcher : BaseTypeMatcher
    {
        private OptionMatcher PrivilegePropMatcher;
        private OptionMatcher TrustedPropMatcher;
        private IMatcher NamePropMatcher;
        public TdExternalSecurityMatcher(OptionMatcher PrivilegePropMatcher, OptionMatcher TrustedPropMatcher, IMatcher NamePropMatcher) { this.PrivilegePropMatcher = PrivilegePropMatcher; this.TrustedPropMatcher = TrustedPropMatcher; this.NamePropMatcher = NamePropMatcher; }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdExternalSecurity)
            {
                var l = (TdExternalSecurity)compound;
                IMatchResult Result = new MatchResult(true);
                IMatchResult CurrResult;
                // Privilege present with a specified option uses the inner matcher, and both
                // absent counts as success. A mismatch either way fails the whole match at the
                // next check.
                if (l.Privilege.HasValue && this.PrivilegePropMatcher.Specified) { CurrResult = this.PrivilegePropMatcher.Matcher.MatchCompound(l.Privilege.Value); }
                else if (!l.Privilege.HasValue && !this.PrivilegePropMatcher.Specified) { CurrResult = new MatchResult(true); }
                else { CurrResult = MatchResult.Fail; }
                if (!CurrResult.Success)
                    return CurrResult;
                Result = Result.Combine(CurrResult);
                // Trusted is matched with MatchAtom rather than MatchCompound, so its inner
                // matcher must handle atom values.
                if (l.Trusted.HasValue && this.TrustedPropMatcher.Specified) { CurrResult = this.TrustedPropMatcher.Matcher.MatchAtom(l.Trusted.Value); }
                else if (!l.Trusted.HasValue && !this.TrustedPropMatcher.Specified) { CurrResult = new MatchResult(true); }
                else { CurrResult = MatchResult.Fail; }
                if (!CurrResult.Success)
                    return CurrResult;
                Result = Result.Combine(CurrResult);
                // Name is required, so it is checked without any presence rule.
                CurrResult = NamePropMatcher.MatchCompound(l.Name);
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
            if (compound is TdExternalSecurity)
            {
                var l = (TdExternalSecurity)compound;
                IEnumerable<IMatchResult> AuxBs3;
                // An initial Privilege mismatch ends the whole enumeration with yield break before
                // any loop starts.
                if (l.Privilege.HasValue && this.PrivilegePropMatcher.Specified) { AuxBs3 = this.PrivilegePropMatcher.Matcher.MultiMatchCompound(l.Privilege.Value, ResultBs, ctxt); }
                else if (!l.Privilege.HasValue && !this.PrivilegePropMatcher.Specified) { AuxBs3 = MatchResult.SingleElementSequence(ResultBs); }
                else { yield break; }
                foreach (var AuxBs in AuxBs3)
                {
                    ResultBs = AuxBs;
                    IEnumerable<IMatchResult> AuxBs1;
                    // A Trusted mismatch does not depend on the current result. The break
                    // therefore fires on the first Privilege result and leaves the outer loop,
                    // yielding nothing.
                    if (l.Trusted.HasValue && this.TrustedPropMatcher.Specified) { AuxBs1 = this.TrustedPropMatcher.Matcher.MultiMatchAtom(l.Trusted.Value, ResultBs, ctxt); }
                    else if (!l.Trusted.HasValue && !this.TrustedPropMatcher.Specified) { AuxBs1 = MatchResult.SingleElementSequence(ResultBs); }
                    else { break; }
                    foreach (var AuxBs2 in AuxBs1)
                    {
                        ResultBs = AuxBs2;
                        // Only results that have passed Privilege, Trusted and Name reach the
                        // caller. For example, with two Privilege results and one result each
                        // after that, two results are yielded.
                        foreach (var AuxBs4 in NamePropMatcher.MultiMatchCompound(l.Name, ResultBs, ctxt))
                        {
                            ResultBs = AuxBs4;
                            yield return ResultBs;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Property order in the text follows the checking order: Privilege, Trusted, Name.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdExternalSecurity _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Privilege` :");
            this.PrivilegePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Trusted` :");
            this.TrustedPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            this.NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
