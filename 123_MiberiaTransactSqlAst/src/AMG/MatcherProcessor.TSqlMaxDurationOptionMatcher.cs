/*
 * Matches a TSqlMaxDurationOption node by testing its Time property and its optional Minutes
 * value. Time goes to an ordinary matcher; Minutes goes to an OptionMatcher, whose Specified flag
 * says whether the pattern expects a value at all and whose Matcher tests the value when there is
 * one. Presence must agree: a value with Specified set is tested as an atom, no value without
 * Specified counts as success, and any mismatch fails. Match applies this once; MultiMatchCompound
 * applies it inside each Time alternative and yields every resulting state.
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
    public class TSqlMaxDurationOptionMatcher: BaseTypeMatcher
    {

        IMatcher TimePropMatcher;

        OptionMatcher MinutesPropMatcher;

        // Constructors

        public TSqlMaxDurationOptionMatcher(
            IMatcher TimePropMatcher, 
            OptionMatcher MinutesPropMatcher

        )
        {

            this.TimePropMatcher = TimePropMatcher;



            this.MinutesPropMatcher = MinutesPropMatcher;

        }

        // Match

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;

            if (compound is TSqlMaxDurationOption)
            {

                var d = (TSqlMaxDurationOption)compound;

                res = new MatchResult(true);

               
                IMatchResult matchTime_r;

                matchTime_r = this.TimePropMatcher.MatchCompound(
                    d.Time);
                if (!matchTime_r.Success)
                {
                    return matchTime_r;
                }
                res = res.Combine(matchTime_r);

                
                IMatchResult matchMinutes_r;

                // Example: Minutes 30 with Specified set tests 30 through MatchAtom; Minutes null
                // with Specified clear succeeds with nothing to bind; Minutes 30 with Specified
                // clear, or null with it set, fails.
                if (d.Minutes.HasValue && this.MinutesPropMatcher.Specified)
                {
                    matchMinutes_r = MinutesPropMatcher.Matcher.MatchAtom(
                        d.Minutes.Value);
                }
                else if (!d.Minutes.HasValue && !this.MinutesPropMatcher.Specified)
                {
                    // An absent value and an absent pattern agree, so this is a bare success with
                    // no bindings.
                    matchMinutes_r = new MatchResult(true);
                }
                else
                {
                    matchMinutes_r = MatchResult.Fail;
                    }
                if (!matchMinutes_r.Success)
                {
                    return matchMinutes_r;
                }
                res = res.Combine(matchMinutes_r);

                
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

            if (compound is TSqlMaxDurationOption)
            {

                var d = (TSqlMaxDurationOption)compound;

            
                {
                    foreach (var resBacktrack_matchTime_r in
                        this.TimePropMatcher.MultiMatchCompound(
                        d.Time, resBacktrack, ctxt))
                    {
                        resBacktrack = resBacktrack_matchTime_r;
                        {

                        // Holds the Minutes alternatives for the current Time state, so both
                        // presence cases can feed the same foreach below.
                        IEnumerable<IMatchResult> pseudo_matchMinutes;
                        if (
                            d.Minutes.HasValue &&
                            this.MinutesPropMatcher.Specified)
                        {
                            pseudo_matchMinutes =
                                MinutesPropMatcher.Matcher.MultiMatchAtom(
                                d.Minutes.Value,
                                resBacktrack, ctxt);
                        }
                        else if (
                            !d.Minutes.HasValue && !this.MinutesPropMatcher.Specified)
                        {
                            // With no value and no pattern, the state from Time passes through
                            // unchanged as the single result.
                            pseudo_matchMinutes =
                                MatchResult.SingleElementSequence(
                                    resBacktrack);
                        }
                        else
                        {
                             // This break leaves the foreach over Time results, not just this
                             // block, so a presence mismatch ends the whole enumeration with no
                             // results; the test does not depend on the Time alternative, so no
                             // later alternative could pass it.
                             break;
                        }


                        foreach (var resBacktrack_matchMinutes_r in
                            pseudo_matchMinutes)
                        {
                            resBacktrack = resBacktrack_matchMinutes_r;
                            yield return resBacktrack;

                        }
                        }

                    }
                }

                
            }
        }

        // Pattern generation

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Writes (TSqlMaxDurationOption _: ((@`_.Time` :A)&(@`_.Minutes` :B))), where B is
            // whatever the OptionMatcher writes.
            builder.Append("(");
            builder.Append("TSqlMaxDurationOption _");
            builder.Append(": (");

    builder.Append("(");
    builder.Append("@`_.Time` :");
    this.TimePropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");

    builder.Append("&");
    builder.Append("(");
    builder.Append("@`_.Minutes` :");
    this.MinutesPropMatcher.GenerateMatchinePattern(builder);
    builder.Append(")");

                
            builder.Append(")");
            builder.Append(")");
        }
    }

    }
}
