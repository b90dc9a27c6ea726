/*
 * Matches TSqlSetEncryptionOption nodes by testing their Keyword property with one sub-matcher.
 * Keyword is an atom rather than a compound, so Match and MultiMatchCompound call the atom entry
 * points MatchAtom and MultiMatchAtom. GenerateMatchinePattern writes the same check as pattern
 * text.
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
    public partial class TSqlSetEncryptionOptionMatcher : BaseTypeMatcher
    {
        private IMatcher KeywordPropMatcher;
        public TSqlSetEncryptionOptionMatcher(IMatcher KeywordPropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
        }
        /// <summary>
        /// Returns MatchResult.Fail for any other node type. Otherwise a failed Keyword match comes
        /// back unchanged, and a successful one is combined into a new successful result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is TSqlSetEncryptionOption concreteVariableValue)
            {
                result = new MatchResult(true);
                IMatchResult names = KeywordPropMatcher.MatchAtom(concreteVariableValue. Keyword);
                if (!names.Success)
                {
                    return names;
                }
                result = result.Combine(names);                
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
            if (compound is TSqlSetEncryptionOption concreteVariableValue)
            {
                // Every Keyword result is yielded with the caller's current result as its seed,
                // and other node types give an empty sequence.
                foreach (var resultSeqName in KeywordPropMatcher.MultiMatchAtom(concreteVariableValue.Keyword, sSeqResult, ctxt))
                {
                    sSeqResult = resultSeqName;
                    yield return sSeqResult;
                }
            }
        }
        /// <summary>
        /// Output is "(TSqlSetEncryptionOption _: ((@`_.Keyword` :", followed by the sub-matcher's
        /// pattern and ")))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) 
        {
            builder.Append("(");
            builder.Append("TSqlSetEncryptionOption _");
            builder.Append(": (");
            {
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
