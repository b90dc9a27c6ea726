/*
 * Splits a statement list at its named labels, where a named label is a semicolon-wrapped TdLabel
 * whose TdDotCommandSection.NameOf is non-null. The statements before the first named label come
 * back through the out parameter. Each named label is grouped with the statements that follow it,
 * up to the next named label, into a LabelValue. If no statement is a named label, all statements
 * come back through the out parameter and the return value is null, not an empty list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Script.Parser;
namespace Miberia.Snow.T12ToSnow
{

    [Export(typeof(ILabelHandler))]
    public class LabelHandler : ILabelHandler
    {
        public IList<LabelValue> GetLabelsWithStats(IEnumerable<ITdsScriptStatement> stats, out IEnumerable<ITdsScriptStatement> statsBeforeLabel)
        {
            var scriptStatsList    = stats.ToList();
            var labelValuesList    = new List<LabelValue>();
            var statsBeforeLabels  = new List<ITdsScriptStatement>();
            // A value of -1 means no named label has been found yet. It stays -1 if the scan ends
            // without a match.
            int firstNamedLabelIdx = -1;

            // Output:
            // 1) Index of first named label
            for (int i = 0; i < scriptStatsList.Count; i++)
            {
                if (IsNamedLabel(scriptStatsList[i]))
                {
                    firstNamedLabelIdx = i;
                    break;
                }
            }

            // Callers must handle a null return here. The out value is then the whole list built
            // by ToList, with nothing removed.
            if (firstNamedLabelIdx == -1)
            {
                statsBeforeLabel = scriptStatsList;
                return null;
            }

            // 2) Statments before the first label
            for (int i = 0; i < firstNamedLabelIdx; i++)
            {
                statsBeforeLabels.Add(scriptStatsList[i]);
            }

            statsBeforeLabel = statsBeforeLabels;

            // 3) Grouping LabelValue
            int idx = firstNamedLabelIdx;
            while (idx < scriptStatsList.Count)
            {
                if (scriptStatsList[idx] is TdsStatementSColon semicolon &&
                    semicolon.Statement is TdsLabel labelNode &&
                    TdsDotCommandSection.NameOf(labelNode) != null)
                {
                    var labelStats = new List<ITdsScriptStatement>();
                    idx++;

                    // The inner loop stops only at the next named label or at the end, so unnamed
                    // labels stay in the body of the preceding label. Example: [A, L1, B, C, L2,
                    // D] gives before=[A], L1→[B, C] and L2→[D].
                    while (idx < scriptStatsList.Count && !IsNamedLabel(scriptStatsList[idx]))
                    {
                        labelStats.Add(scriptStatsList[idx]);
                        idx++;
                    }

                    var labelValue = CreateLabelValue(labelNode, labelStats);
                    labelValuesList.Add(labelValue);
                }
                else
                {
                    idx++;
                }
            }

            return labelValuesList;
        }

        /// <summary>
        /// This is the same test the grouping loop applies inline. Both must agree, or a label
        /// could be grouped differently from how it is detected.
        /// </summary>
        private static bool IsNamedLabel(ITdsScriptStatement stat)
        {
            return stat is TdsStatementSColon semicolon
                && semicolon.Statement is TdsLabel label
                && TdsDotCommandSection.NameOf(label) != null;
        }

        private LabelValue CreateLabelValue(TdsLabel labelNode, IEnumerable<ITdsScriptStatement> labelStats)
        {
            // The statements are copied into a new list, so the LabelValue holds its own list,
            // separate from the one the caller built.
            return new LabelValue(labelNode, new List<ITdsScriptStatement>(labelStats));
        }
    }

    public class LabelValue
    {
        public LabelValue(TdsLabel labelNode, IList<ITdsScriptStatement> labelStats)
        {
            LabelNode = labelNode;
            LabelStats = labelStats;
        }

        public TdsLabel LabelNode {get;set;}

        public IList<ITdsScriptStatement> LabelStats {get; }
    }
}
