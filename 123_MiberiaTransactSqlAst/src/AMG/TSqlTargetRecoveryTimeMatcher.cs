/*
 * Matches TSqlTargetRecoveryTime nodes on a compound RecoveryTime and an optional atom Keyword.
 * The Keyword's OptionMatcher tells through Specified whether a keyword is expected, and the
 * node's Keyword.HasValue must agree with it before its matcher runs. Match tests RecoveryTime and
 * then Keyword, returning the first failure. MultiMatchCompound pairs every RecoveryTime result
 * with the Keyword results seeded from it. GenerateMatchinePattern joins both patterns with "&".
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
    public partial class TSqlTargetRecoveryTimeMatcher : BaseTypeMatcher
    {
        private IMatcher RecoveryTimePropMatcher;
        /// <summary>
        /// Specified states whether the pattern expects a Keyword, and its Matcher is only called
        /// when both the pattern and the node have one.
        /// </summary>
        private OptionMatcher KeywordPropMatcher;
        public TSqlTargetRecoveryTimeMatcher(IMatcher RecoveryTimePropMatcher, OptionMatcher KeywordPropMatcher)
        {
            this.RecoveryTimePropMatcher = RecoveryTimePropMatcher;
            this.KeywordPropMatcher = KeywordPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is TSqlTargetRecoveryTime concreteVariableRecoverytime)
            {
                result = new MatchResult(true);
                // RecoveryTime comes first, so its failure is returned unchanged and Keyword is
                // never examined.
                IMatchResult recoverytimeName = RecoveryTimePropMatcher.MatchCompound(concreteVariableRecoverytime. RecoveryTime);
                if (!recoverytimeName.Success)
                {
                    return recoverytimeName;
                }
                result = result.Combine(recoverytimeName);                
                IMatchResult keywordName;
                // A node without a Keyword matched by a Specified OptionMatcher fails, and so does
                // a node with a Keyword matched by an unspecified one. Only agreeing presence goes
                // on to succeed or to run the inner matcher.
                if (concreteVariableRecoverytime.Keyword.HasValue && KeywordPropMatcher.Specified)
                {
                    keywordName = KeywordPropMatcher.Matcher.MatchAtom(concreteVariableRecoverytime.Keyword.Value);
                }else if (!concreteVariableRecoverytime.Keyword.HasValue && !KeywordPropMatcher.Specified)
                {
                    keywordName = new MatchResult(true);
                }else{
                    keywordName = MatchResult.Fail;
                }
                if (!keywordName.Success)
                {
                    return keywordName;
                }
                result = result.Combine(keywordName);                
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
            if (compound is TSqlTargetRecoveryTime concreteVariableRecoverytime)
            {
                foreach (var resultSeqRecoverytime in RecoveryTimePropMatcher.MultiMatchCompound(concreteVariableRecoverytime.RecoveryTime, sSeqResult, ctxt))
                {
                    sSeqResult = resultSeqRecoverytime;
                    IEnumerable<IMatchResult>? keywordMatchResults_ = null;
                if (concreteVariableRecoverytime.Keyword.HasValue && KeywordPropMatcher.Specified)
                {
                    keywordMatchResults_ = KeywordPropMatcher.Matcher.MultiMatchAtom(concreteVariableRecoverytime.Keyword.Value, sSeqResult, ctxt);
                }
                else if (!concreteVariableRecoverytime.Keyword.HasValue && !KeywordPropMatcher.Specified)
                {
                    // An absent Keyword matched by an unspecified option adds nothing, so the
                    // RecoveryTime result is passed on through MatchResult.SingleElementSequence.
                    keywordMatchResults_ = MatchResult.SingleElementSequence(sSeqResult);
                }
                else
                {
                    // Presence does not change between RecoveryTime results, so a mismatch stops
                    // at the first pass reached and this break leaves the sequence empty.
                    break;
                }
                if (keywordMatchResults_ is not null)
                {
                    // Each Keyword result is yielded as it is, giving one output per
                    // RecoveryTime-Keyword pairing.
                    foreach (var resultSeqKeyword in keywordMatchResults_)
                    {
                        sSeqResult = resultSeqKeyword;
                        yield return sSeqResult;
                    }
                }
                }
            }
        }
        public override void GenerateMatchinePattern(StringBuilder builder) 
        {
            builder.Append("(");
            builder.Append("TSqlTargetRecoveryTime _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.RecoveryTime` :");
                RecoveryTimePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The two property patterns are joined by "&", giving "(TSqlTargetRecoveryTime _:
                // ((@`_.RecoveryTime` :<time>)&(@`_.Keyword` :<keyword>)))".
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            builder.Append(")");
            builder.Append(")");
        }


    }
}
