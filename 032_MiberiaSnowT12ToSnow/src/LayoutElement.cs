/*
 * Defines the layout element records, each keeping the script statement it came from, and the
 * serializers for the field, error and table elements. Each serializer writes its values in a
 * fixed order. CreateObject reads them back in that order and casts each one, so the write order
 * and the read order must always match. The error and table elements store only the original
 * statement.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Base of the layout element records; OriginalNode ties each element back to the statement it was
/// built from.
/// </summary>
public abstract record LayoutElement(ITdsScriptTopLevelStatement OriginalNode);

/// <summary>
/// Stands for a layout statement that could not be turned into a field or table element.
/// </summary>
public sealed record LayoutErrorElement(ITdsScriptTopLevelStatement OriginalNode) : LayoutElement(OriginalNode);

#region Serializer

[Export(typeof(ISerializerDelegate))]
[ExcludeFromCodeCoverage]
sealed class LayoutFieldElementSerializer : SerializerDelegate<LayoutFieldElement>
{
    public override long Key => 639210262530000009L;
    /// <summary>
    /// Seven values are written here: name, type, start position, filler flag, null condition, drop
    /// clause, then the original node.
    /// </summary>
    protected override void Serialize(
        LayoutFieldElement node, SerializerContext ctx)
    {
        ctx.Write(node.Name);
        ctx.Write(node.Type);
        ctx.Write(node.StartPos);
        ctx.Write(node.IsFiller);
        ctx.Write(node.NullCondition);
        ctx.Write(node.DropFieldClause);
        ctx.Write(node.OriginalNode);
    }
    /// <summary>
    /// The reads mirror Serialize one for one. A cast fails if any value has been added, dropped or
    /// moved on only one side.
    /// </summary>
    protected override LayoutFieldElement CreateObject(
        SerializerContext ctx)
    {
        TdsLiteral name = (TdsLiteral)ctx.Read();
        TdsDataType type = (TdsDataType)ctx.Read();
        TdsStartPosition startPos = (TdsStartPosition)ctx.Read();
        bool isFiller = (bool)ctx.Read();
        TdsExpr nullCondition = (TdsExpr)ctx.Read();
        TdsFieldDrop dropFieldClause = (TdsFieldDrop)ctx.Read();
        ITdsScriptTopLevelStatement originalNode = (ITdsScriptTopLevelStatement)ctx.Read();
        return new LayoutFieldElement(name, type, startPos, isFiller, nullCondition, dropFieldClause, originalNode);
    }
}

[Export(typeof(ISerializerDelegate))]
[ExcludeFromCodeCoverage]
sealed class LayoutErrorElementSerializer : SerializerDelegate<LayoutErrorElement>
{
    public override long Key => 639210262530000010L;
    protected override void Serialize(
        LayoutErrorElement node, SerializerContext ctx)
    {
        ctx.Write(node.OriginalNode);
    }
    protected override LayoutErrorElement CreateObject(
        SerializerContext ctx)
    {
        ITdsScriptTopLevelStatement originalNode = (ITdsScriptTopLevelStatement)ctx.Read();
        return new LayoutErrorElement(originalNode);
    }
}

[Export(typeof(ISerializerDelegate))]
[ExcludeFromCodeCoverage]
sealed class LayoutTableElementSerializer : SerializerDelegate<LayoutTableElement>
{
    public override long Key => 639210262530000011L;
    protected override void Serialize(
        LayoutTableElement node, SerializerContext ctx)
    {
        ctx.Write(node.OriginalNode);
    }
    protected override LayoutTableElement CreateObject(SerializerContext ctx)
    {
        ITdsScriptTopLevelStatement originalNode = (ITdsScriptTopLevelStatement)ctx.Read();
        return new LayoutTableElement(originalNode);
    }
}

#endregion
