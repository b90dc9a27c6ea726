/*
 * Holds the Python statements produced for layout and DML label statements, plus a
 * string-to-string map of label and layout names. A caller pops statements for a node: the node's
 * type picks lookup by layout name or by label name, and the matching entry is removed, so each
 * entry is handed out at most once. GetLayoutFieldNames searches only layouts still stored, so a
 * popped layout's field names are no longer found.
 */
using Miberia.Python.AST;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public class PatternTransformationState
    {
        public List<LayoutStatementInformation> LayoutStatements { get; set; } = new List<LayoutStatementInformation>();
        public List<DmlLabelInformation<PyStat>> DmlLabelStatements { get; set; } = new List<DmlLabelInformation<PyStat>>();
        public Dictionary<string, string> LabelLayoutRelations { get; set; } = new Dictionary<string, string>();

        public HashSet<string> GetLayoutFieldNames(string layoutName)
        {
            foreach (LayoutStatementInformation statementInformation in LayoutStatements)
            {
                // The first layout whose name matches exactly, case-sensitively, wins; an
                // unmatched name yields an empty set.
                if (GetLayoutName(statementInformation.Layout).Equals(layoutName))
                    return statementInformation.GetFieldNames();
            }
            return new HashSet<string>();
        }

        public bool PopPythonStatementsForNode(TdsCompound node, out IList<PyStat> statements)
        {
            statements = null;
            // Only the two layout kinds and the two DML label kinds are handled; any other
            // compound returns false with statements left null.
            switch (node)
            {
                case TdsTPumpLayout tpumpLayout:
                    return this.PopForLayout(tpumpLayout, out statements);
                case TdsMLLayout mlLayout:
                    return this.PopForLayout(mlLayout, out statements);
                case TdsMLDmlLabel mlDmlLabel:
                    return this.PopForDmlLabel(mlDmlLabel, out statements);
                case TdsTPumpDmlLabel tpumpDmlLabel:
                    return this.PopForDmlLabel(tpumpDmlLabel, out statements);
                default:
                    return false;
            }
        }

        private bool PopForDmlLabel(TdsCompound label, out IList<PyStat> statements)
        {
            string labelName = label is TdsTPumpDmlLabel tpump
                ? tpump.LabelName.Text
                : ((TdsMLDmlLabel)label).LabelName.Text;

            // string.Equals is ordinal and case-sensitive; only the first match is removed, so a
            // duplicate label stays for a later call.
            var labelInfo = DmlLabelStatements.FirstOrDefault(s => s.GetLabelName().Equals(labelName));
            if (labelInfo != null)
            {
                statements = labelInfo.Statements;
                DmlLabelStatements.Remove(labelInfo);
                return true;
            }

            statements = null;
            return false;
        }

        private bool PopForLayout(TdsCompound layout, out IList<PyStat> statements)
        {
            var layoutName = GetLayoutName(layout);
            // As with labels, only the first layout with an exactly equal name is returned and
            // removed.
            var info = LayoutStatements.FirstOrDefault(s => GetLayoutName(s.Layout).Equals(layoutName));
            if (info != null)
            {
                statements = info.PythonStatements;
                LayoutStatements.Remove(info);
                return true;
            }
            statements = null;
            return false;
        }

        private string GetLayoutName(TdsCompound layout)
        {
            // Only the two layout kinds carry a name; any other compound falls to the default arm.
            return layout switch
            {
                TdsTPumpLayout tpump => tpump.Layoutname.Text,
                TdsMLLayout ml => ml.Layoutname.Text,
                _ => string.Empty
            };
        }
    }
}
