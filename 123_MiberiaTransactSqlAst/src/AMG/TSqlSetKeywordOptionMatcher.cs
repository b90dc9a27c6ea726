/*
 * Matches TSqlSetKeywordOption nodes through one sub-matcher applied to their KeywordValue
 * property as a compound. Match returns a single result, MultiMatchCompound streams the
 * sub-matcher's results using the caller's current result and context, and GenerateMatchinePattern
 * renders the pattern as text.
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
    public partial class TSqlSetKeywordOptionMatcher : BaseTypeMatcher
    {
        private IMatcher KeywordValuePropMatcher;
        public TSqlSetKeywordOptionMatcher(IMatcher KeywordValuePropMatcher)
        {
            this.KeywordValuePropMatcher = KeywordValuePropMatcher;
        }
        /// <summary>
        /// A node of another type gives MatchResult.Fail. Otherwise a failing KeywordValue match is
        /// returned as it stands, and a success is combined into a new successful result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is TSqlSetKeywordOption concreteVariableKeyword)
            {
                result = new MatchResult(true);
                IMatchResult names = KeywordValuePropMatcher.MatchCompound(concreteVariableKeyword. KeywordValue);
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
            if (compound is TSqlSetKeywordOption concreteVariableKeyword)
            {
                // Forwards each KeywordValue result unchanged, and for any other node type the
                // sequence is empty.
                foreach (var resultSeqName in KeywordValuePropMatcher.MultiMatchCompound(concreteVariableKeyword.KeywordValue, sSeqResult, ctxt))
                {
                    sSeqResult = resultSeqName;
                    yield return sSeqResult;
                }
            }
        }
        /// <summary>
        /// Writes "(TSqlSetKeywordOption _: ((@`_.KeywordValue` :", then the sub-matcher's pattern,
        /// then ")))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) 
        {
            builder.Append("(");
            builder.Append("TSqlSetKeywordOption _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.KeywordValue` :");
                KeywordValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            builder.Append(")");
            builder.Append(")");
        }


    }
}
