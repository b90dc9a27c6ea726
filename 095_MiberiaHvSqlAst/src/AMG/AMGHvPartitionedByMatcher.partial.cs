/*
 * Matches an HvPartitionedBy node by handing its Columns list of SqlColumnDefinition items to one
 * sequence matcher. Match returns the sequence result combined with an initial success, or the
 * sequence's own failure. MultiMatchCompound yields each alternative the sequence matcher produces
 * for the columns, starting from currBs. GenerateMatchinePattern describes the single Columns
 * check as text.
 */
using System.Runtime.CompilerServices;

namespace Miberia.Hv.Sql.Ast.AMG;

using System.Text;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public class HvPartitionedByMatcher : BaseTypeMatcher
    {
        private ISeqMatcher<SqlColumnDefinition> ColumnsPropMatcher;

        public HvPartitionedByMatcher(ISeqMatcher<SqlColumnDefinition> ColumnsPropMatcher)
        {
            this.ColumnsPropMatcher = ColumnsPropMatcher;
        }

        #region Match structure.
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;
            if (compound is HvPartitionedBy)
            {
                var c = (HvPartitionedBy)compound;
                IMatchResult m;
                res = new MatchResult(true);
                // The whole column list is matched as one sequence, so any per-column or length
                // rules belong to the sequence matcher.
                m = ColumnsPropMatcher.Match(0, c.Columns);
                if (!m.Success) return m;
                res = res.Combine(m);
            }
            else
            {
                res = MatchResult.Fail;
            }
            return res;
        }

        #endregion

        #region MultiMatch structure.
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var res = currBs;
            if (compound is HvPartitionedBy)
            {
                var c = (HvPartitionedBy)compound;
                // Each sequence alternative is yielded directly. A node of another type yields
                // nothing.
                foreach (var item1 in ColumnsPropMatcher.MultiMatch(0, c.Columns, res, ctxt))
                {
                    res = item1;
                    yield return res;
                }
            }
        }
        #endregion
        #region PatternMatch structure
        /// <summary>
        /// Writes "(HvPartitionedBy _: ((@`_.Columns` :" followed by the sequence pattern and then
        /// ")))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("HvPartitionedBy _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Columns` :");
            ColumnsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
        #endregion
    }
}
