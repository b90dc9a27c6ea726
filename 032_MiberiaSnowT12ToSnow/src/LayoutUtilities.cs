/*
 * Defines field and table layout elements and a holder that splits a layout's mixed element list
 * by kind. LayoutStatementInformation keeps the layout compound, its fields, its error elements,
 * at most one table element and the Python statements generated for it. The constructor fills
 * these slots once from the given elements.
 */
using Miberia.Python.AST;
using Miberia.T12Data.Script.Ast;
using System.Collections.Frozen;


namespace Miberia.Snow.T12ToSnow
{
    public sealed record LayoutFieldElement(
    TdsLiteral Name,
    TdsDataType Type,
    TdsStartPosition StartPos,
    bool IsFiller,
    TdsExpr? NullCondition,
    TdsFieldDrop? DropFieldClause,
    ITdsScriptTopLevelStatement OriginalNode)
    : LayoutElement(OriginalNode);

    public class LayoutStatementInformation
    {
        public TdsCompound Layout { get; }
        /// <summary>
        /// Stays null when no LayoutTableElement was supplied.
        /// </summary>
        public LayoutTableElement TableLayout { get; set; }
        public List<LayoutFieldElement> Fields { get; } = new List<LayoutFieldElement>();
        public List<LayoutErrorElement> ErrorElements { get; } = new List<LayoutErrorElement>();
        public List<PyStat> PythonStatements { get; set; } = new List<PyStat>();

        public LayoutStatementInformation(TdsCompound layout, IEnumerable<LayoutElement> elements)
        {
            this.Layout = layout;
            CategorizeElements(elements);
        }

        /// <summary>
        /// Names compare case-insensitively, so "Amount" and "AMOUNT" collapse into a single entry.
        /// </summary>
        public HashSet<string> GetFieldNames()
        {
            return new HashSet<string>(
            Fields.Select(f => f.Name.Text),
            StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Fields and errors keep their input order; elements of any other LayoutElement kind are
        /// ignored, and if several table elements arrive the last one is kept.
        /// </summary>
        private void CategorizeElements(IEnumerable<LayoutElement> elements)
        {
            foreach (var element in elements)
            {
                switch (element)
                {
                    case LayoutFieldElement field:
                        Fields.Add(field);
                        break;

                    case LayoutErrorElement error:
                        ErrorElements.Add(error);
                        break;

                    case LayoutTableElement table:
                        TableLayout = table;
                        break;
                }
            }
        }
    }

    public record LayoutTableElement(ITdsScriptTopLevelStatement OriginalNode) : LayoutElement(OriginalNode);
}
