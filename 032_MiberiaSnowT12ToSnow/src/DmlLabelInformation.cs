/*
 * Pairs the label node of a labelled DML block with the statements under it, and serializes that
 * pair for lists of ISqlTopLevelStatement. The serializer writes the label, then the statement
 * count, then each statement; CreateObject reads them back in that same order, so both methods
 * must change together.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.T12Data.Script.Ast;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

public class DmlLabelInformation<T>
{

    public DmlLabelInformation(TdsStatWithPoint label, IList<T> statements)
    {
        TdsLabel = label;
        Statements = statements;
    }

    public TdsStatWithPoint TdsLabel { get; set; }
    public IList<T> Statements { get; set; }

    /// <summary>
    /// Only the two DML label kinds carry a name; any other label type yields an empty string.
    /// </summary>
    public string GetLabelName()
    {
        switch (TdsLabel)
        {
            case TdsTPumpDmlLabel:
                return ((TdsTPumpDmlLabel)TdsLabel).LabelName.Text;
            case TdsMLDmlLabel:
                return ((TdsMLDmlLabel)TdsLabel).LabelName.Text;
            default:
                return string.Empty;
        }
    }
}

#region Serializer

[Export(typeof(ISerializerDelegate))]
[ExcludeFromCodeCoverage]
internal sealed class DmlLabelInformationSerializer : SerializerDelegate<DmlLabelInformation<ISqlTopLevelStatement>>
{
    public override long Key => 639210262530000007L;
    protected override void Serialize(DmlLabelInformation<ISqlTopLevelStatement> node, SerializerContext ctx)
    {
        ctx.Write(node.TdsLabel);
        ctx.Write(node.Statements.Count);
        foreach (var st in node.Statements)
        {
            ctx.Write(st);
        }
    }
    protected override DmlLabelInformation<ISqlTopLevelStatement> CreateObject(SerializerContext ctx)
    {
        TdsStatWithPoint tdsLabel = (TdsStatWithPoint)ctx.Read();
        // The count written by Serialize sizes the list and bounds the loop; a zero count gives an
        // empty list.
        int sz = (int)ctx.Read();
        var list = new List<ISqlTopLevelStatement>(sz);
        for (int i = 0; i < sz; i++)
        {
            list.Add((ISqlTopLevelStatement)ctx.Read());
        }
        return new DmlLabelInformation<ISqlTopLevelStatement>(tdsLabel, list);
    }
}
#endregion
