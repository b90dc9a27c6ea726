/*
 * Writes a layout statement as its layout compound, then count-prefixed field and error elements,
 * a flag and optional table element, and a count-prefixed list of Python statements. CreateObject
 * reads everything except the Python statements and merges fields, errors and table into one
 * element list, which the constructor sorts back by kind. Deserialize reads the trailing Python
 * statements into the created object. Sections carry only a count or a presence flag, so read
 * order must mirror write order exactly.
 */
using Zenletia.Common.Serialization;
using Miberia.Python.AST;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal sealed class LayoutStatementInformationSerializer
       : SerializerDelegate<LayoutStatementInformation>
    {
        public override long Key => 639210262530000008;

        protected override void Serialize(LayoutStatementInformation node, SerializerContext ctx)
        {
            ctx.Write(node.Layout);
            ctx.Write(node.Fields.Count);
            foreach (LayoutFieldElement field in node.Fields)
                ctx.Write(field);
            ctx.Write(node.ErrorElements.Count);
            foreach (LayoutErrorElement errorElement in node.ErrorElements)
                ctx.Write(errorElement);
            // The presence flag lets CreateObject know whether a table element follows; a null
            // table writes only false.
            ctx.Write(node.TableLayout != null);
            if (node.TableLayout != null)
                ctx.Write(node.TableLayout);
            ctx.Write(node.PythonStatements.Count);
            foreach (PyStat pyStat in node.PythonStatements)
                ctx.Write(pyStat);
        }

        protected override LayoutStatementInformation CreateObject(SerializerContext ctx)
        {
            TdsCompound layout = (TdsCompound)ctx.Read();
            List<LayoutElement> elements = new List<LayoutElement>();
            // For example, two fields, one error and a table become a four-element list that
            // CategorizeElements splits again into Fields, ErrorElements and TableLayout.
            int fieldCount = (int)ctx.Read();
            for (int index = 0; index < fieldCount; ++index)
                elements.Add((LayoutFieldElement)ctx.Read());
            int errorCount = (int)ctx.Read();
            for (int index = 0; index < errorCount; ++index)
                elements.Add((LayoutErrorElement)ctx.Read());
            bool hasTableLayout = (bool)ctx.Read();
            if (hasTableLayout)
                elements.Add((LayoutTableElement)ctx.Read());
            return new LayoutStatementInformation(layout, elements);
        }

        protected override void Deserialize(LayoutStatementInformation node, SerializerContext ctx)
        {
            // The statement count is the last section written, so this read relies on CreateObject
            // having already consumed every earlier section.
            int statementCount = (int)ctx.Read();
            List<PyStat> pyStatList = new List<PyStat>(statementCount);
            for (int index = 0; index < statementCount; ++index)
                pyStatList.Add((PyStat)ctx.Read());
            node.PythonStatements = pyStatList;
        }
    }
}
