/*
 * Matches TSqlSuspendForSnapshot nodes on an atom Keyword and an optional compound Mode. The
 * OptionMatcher for Mode says through Specified whether a Mode is expected, and carries the
 * matcher to use when it is. A match requires the node's Mode presence to agree with Specified.
 * Match stops at the first failure, MultiMatchCompound chains Keyword results into Mode matching,
 * and GenerateMatchinePattern joins the two property patterns with "&".
 */
#nullable enable
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class TSqlSuspendForSnapshotMatcher : BaseTypeMatcher
    {
        private IMatcher KeywordPropMatcher;
        private OptionMatcher ModePropMatcher;
        public TSqlSuspendForSnapshotMatcher(IMatcher KeywordPropMatcher, OptionMatcher ModePropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
            this.ModePropMatcher = ModePropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is TSqlSuspendForSnapshot concreteVariableKeyword)
            {
                result = new MatchResult(true);
                IMatchResult keyword = KeywordPropMatcher.MatchAtom(concreteVariableKeyword. Keyword);
                if (!keyword.Success)
                {
                    return keyword;
                }
                result = result.Combine(keyword);                
                IMatchResult mode;
                // There are four cases. Mode present and Specified runs the inner matcher on
                // Mode.Value. Mode absent and not Specified succeeds with no further test. Mode
                // present but not Specified, or absent but Specified, fails.
                if (concreteVariableKeyword.Mode.HasValue && ModePropMatcher.Specified)
                {
                    mode = ModePropMatcher.Matcher.MatchCompound(concreteVariableKeyword.Mode.Value);
                }else if (!concreteVariableKeyword.Mode.HasValue && !ModePropMatcher.Specified)
                {
                    mode = new MatchResult(true);
                }else{
                    mode = MatchResult.Fail;
                }
                if (!mode.Success)
                {
                    return mode;
                }
                result = result.Combine(mode);                
            }
            else
            {
                result = MatchResult.Fail;
            }
            return result;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult sSeqResult = currBs;
            if (compound is TSqlSuspendForSnapshot concreteVariableKeyword)
            {
                // Each Keyword result seeds the Mode step and every Mode result is yielded, so the
                // output is all Keyword-Mode pairings.
                foreach (var resultSeqKeyword in KeywordPropMatcher.MultiMatchAtom(concreteVariableKeyword.Keyword, sSeqResult, ctxt))
                {
                    sSeqResult = resultSeqKeyword;
                    IEnumerable<IMatchResult>? modeMatchResults_ = null;
                if (concreteVariableKeyword.Mode.HasValue && ModePropMatcher.Specified)
                {
                    modeMatchResults_ = ModePropMatcher.Matcher.MultiMatchCompound(concreteVariableKeyword.Mode.Value, sSeqResult, ctxt);
                }
                else if (!concreteVariableKeyword.Mode.HasValue && !ModePropMatcher.Specified)
                {
                    // With no Mode on either side there is nothing to match, so the Keyword result
                    // is handed on through MatchResult.SingleElementSequence as the one result of
                    // this step.
                    modeMatchResults_ = MatchResult.SingleElementSequence(sSeqResult);
                }
                else
                {
                    // A presence mismatch leaves the loop and ends the sequence. Presence does not
                    // change between Keyword results, so the mismatch is met on the first pass
                    // reached and nothing is yielded.
                    break;
                }
                if (modeMatchResults_ is not null)
                {
                    foreach (var resultSeqMode in modeMatchResults_)
                    {
                        sSeqResult = resultSeqMode;
                        yield return sSeqResult;
                    }
                }
                }
            }
        }
        public override void GenerateMatchinePattern(StringBuilder builder) 
        {
            builder.Append("(");
            builder.Append("TSqlSuspendForSnapshot _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Pattern is "(TSqlSuspendForSnapshot _: ((@`_.Keyword` :<keyword>)&(@`_.Mode`
                // :<mode>)))", where the OptionMatcher writes its own text for the Mode part.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Mode` :");
                ModePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            builder.Append(")");
            builder.Append(")");
        }


    }
}
