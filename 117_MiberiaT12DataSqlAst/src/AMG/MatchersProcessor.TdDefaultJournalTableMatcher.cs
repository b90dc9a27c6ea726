/*
 * Matches TdDefaultJournalTable nodes whose Name satisfies a nested matcher supplied at
 * construction. Match does a single check and returns either the name matcher's failure as is or
 * the combined success. MultiMatchCompound threads the caller's result through the name matcher
 * and yields every result it produces. GenerateMatchinePattern writes the type tag followed by the
 * name sub-pattern.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public class TdDefaultJournalTableMatcher : BaseTypeMatcher
    {
        private IMatcher NamePropMatcher;
        public TdDefaultJournalTableMatcher(IMatcher NamePropMatcher) { this.NamePropMatcher = NamePropMatcher; }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TdDefaultJournalTable)
            {
                var l = (TdDefaultJournalTable)compound;
                IMatchResult Result = new MatchResult(true);
                var CurrResult = NamePropMatcher.MatchCompound(l.Name);
                // A failed name check ends the match at once with the name matcher's own result.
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
            if (compound is TdDefaultJournalTable)
            {
                var l = (TdDefaultJournalTable)compound;
                // Each result the name matcher yields already builds on currBs, so it is passed on
                // unchanged; a node of another type yields nothing.
                foreach (var AuxBs in NamePropMatcher.MultiMatchCompound(l.Name, ResultBs, ctxt))
                {
                    ResultBs = AuxBs;
                    yield return ResultBs;
                }
            }
        }
        /// <summary>
        /// For a name sub-pattern P the text is (TdDefaultJournalTable _: ((@`_.Name` :P))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TdDefaultJournalTable _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            this.NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
