/*
 * Matches TSqlSetKeywordOnOff nodes on two properties, each with its own sub-matcher: KeywordValue
 * matched as a compound and OnOff matched as an atom. Match checks them in that order and stops at
 * the first failure. MultiMatchCompound nests the two so that each KeywordValue result seeds the
 * OnOff matching. GenerateMatchinePattern joins their patterns with "&".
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
    public partial class TSqlSetKeywordOnOffMatcher : BaseTypeMatcher
    {
        private IMatcher KeywordValuePropMatcher;
        private IMatcher OnOffPropMatcher;
        public TSqlSetKeywordOnOffMatcher(IMatcher KeywordValuePropMatcher, IMatcher OnOffPropMatcher)
        {
            this.KeywordValuePropMatcher = KeywordValuePropMatcher;
            this.OnOffPropMatcher = OnOffPropMatcher;
        }
        /// <summary>
        /// Other node types fail outright. KeywordValue is tested first, so when it fails its
        /// result is returned and OnOff is never looked at.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is TSqlSetKeywordOnOff concreteVariableKeyword)
            {
                result = new MatchResult(true);
                IMatchResult keywordname = KeywordValuePropMatcher.MatchCompound(concreteVariableKeyword. KeywordValue);
                if (!keywordname.Success)
                {
                    return keywordname;
                }
                result = result.Combine(keywordname);                
                IMatchResult onoffname = OnOffPropMatcher.MatchAtom(concreteVariableKeyword. OnOff);
                if (!onoffname.Success)
                {
                    return onoffname;
                }
                result = result.Combine(onoffname);                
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
            if (compound is TSqlSetKeywordOnOff concreteVariableKeyword)
            {
                // Yields one result per pairing: for each KeywordValue result, every OnOff result
                // seeded from it. For example, 1 keyword result with 2 OnOff results gives 2
                // outputs, and 0 keyword results give none.
                foreach (var resultSeqKeyword in KeywordValuePropMatcher.MultiMatchCompound(concreteVariableKeyword.KeywordValue, sSeqResult, ctxt))
                {
                    // Reset on each outer pass because the inner loop overwrites it, so the OnOff
                    // matching always starts from the current keyword result.
                    sSeqResult = resultSeqKeyword;
                    foreach (var resultSeqOnoff in OnOffPropMatcher.MultiMatchAtom(concreteVariableKeyword.OnOff, sSeqResult, ctxt))
                    {
                        sSeqResult = resultSeqOnoff;
                        yield return sSeqResult;
                    }
                }
            }
        }
        public override void GenerateMatchinePattern(StringBuilder builder) 
        {
            builder.Append("(");
            builder.Append("TSqlSetKeywordOnOff _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.KeywordValue` :");
                KeywordValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The two property patterns are joined by "&", giving "(TSqlSetKeywordOnOff _:
                // ((@`_.KeywordValue` :<keyword>)&(@`_.OnOff` :<onoff>)))".
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            builder.Append(")");
            builder.Append(")");
        }


    }
}
