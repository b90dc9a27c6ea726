/*
 * Defines an immutable syntax-tree node with a required storage keyword, a required format keyword
 * and two optional keywords, plus the factory, copy, serializer and builder support around it. The
 * internal constructors check the two required members through MemberValidation and then chain to
 * protected constructors that only assign fields. The error-node constructors set no members.
 * GetSlot and SlotCount expose the four members by index, in the same order that Serializer writes
 * and reads them. New versions of a node come from Copy, Replace or the nested Builder, and each
 * of these produces its result through TdEmit.Instance.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
/// <summary>
/// Represents a <see cref="TdStorageFormat"/> node.
/// </summary>
public class TdStorageFormat : TdCompound
{
/// <summary>
/// The <see cref="Zenletia.Common.AST.Element"/> id for this <see cref="Zenletia.Common.AST.IAst"/>.
/// </summary>
public const string NodeName = "StorageFormat";

#region Members
/// <summary>
/// Member with index <see cref="TdConstants.StorageFormatStorage"/>.
/// </summary>
public readonly TdKeyword Storage;

/// <summary>
/// Member with index <see cref="TdConstants.StorageFormatFormat"/>.
/// </summary>
public readonly SqlKeyword Format;

/// <summary>
/// Member with index <see cref="TdConstants.StorageFormatBinaryOption"/>.
/// </summary>
public readonly Option<TdBinaryJsonKeyword> BinaryOption;

/// <summary>
/// Member with index <see cref="TdConstants.StorageFormatDatasetStorageFormat"/>.
/// </summary>
public readonly Option<TdDatasetStorageFormatKeyword> DatasetStorageFormat;
#endregion

#region Constructor members
/// <summary>
/// Creates a new <see cref="TdStorageFormat"/>.
/// </summary>
/// <param name="storage">The <see cref="TdStorageFormat"/> <see cref="Storage"/> member.</param>
/// <param name="format">The <see cref="TdStorageFormat"/> <see cref="Format"/> member.</param>
/// <param name="binaryOption">The <see cref="TdStorageFormat"/> <see cref="BinaryOption"/> member.</param>
/// <param name="datasetStorageFormat">The <see cref="TdStorageFormat"/> <see cref="DatasetStorageFormat"/> member.</param>
/// <exception cref="System.ArgumentNullException">
/// Some of the members is null.
/// </exception>
[ExcludeFromCodeCoverage]
internal TdStorageFormat(
    TdKeyword storage,
    SqlKeyword format,
    Option<TdBinaryJsonKeyword> binaryOption,
    Option<TdDatasetStorageFormatKeyword> datasetStorageFormat)
    : this(
        MemberValidation(storage, format) ? storage : null,
        format,
        binaryOption,
        datasetStorageFormat,
        0) { }

/// <summary>
/// Perform validation for constructor members.
/// </summary>
/// <param name="storage">Parameter <see cref="Storage"/>.</param>
/// <param name="format">Parameter <see cref="Format"/>.</param>
/// <exception cref="System.ArgumentNullException">Thrown when some validation fail.</exception>
[ExcludeFromCodeCoverage]
private static bool MemberValidation(TdKeyword storage, SqlKeyword format)
{
    // Picks the name of the first null required member, checking Storage before Format, so when
    // both are null the exception names Storage. The optional members are not checked here.
    var nullMember =
        storage == null ? "Storage" : 
        format == null ? "Format" : 
        null;
    if (nullMember != null)
        throw new System.ArgumentNullException(nullMember, "TdStorageFormat must not contain null members.");
    // Returning true lets constructor initializers call this inside a conditional expression. The
    // check then runs before chaining, and the conditional always yields storage.
    return true;
}

/// <summary>
/// Assigns the members without validation; the int parameter only separates this signature from the
/// internal one with the same member types. Serializer.CreateObject calls this constructor
/// directly, so deserialized members are not null-checked.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdStorageFormat(
    TdKeyword storage,
    SqlKeyword format,
    Option<TdBinaryJsonKeyword> binaryOption,
    Option<TdDatasetStorageFormatKeyword> datasetStorageFormat,
    int __filler)
    : base(0)
{
    this.Storage = storage;
    this.Format = format;
    this.BinaryOption = binaryOption;
    this.DatasetStorageFormat = datasetStorageFormat;
}

/// <summary>
/// Runs the same validation as the first constructor but records the source location, passing false
/// as the base error flag.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdStorageFormat(
    TdKeyword storage,
    SqlKeyword format,
    Option<TdBinaryJsonKeyword> binaryOption,
    Option<TdDatasetStorageFormatKeyword> datasetStorageFormat,
    ref LocationInfo locationInfo)
    : this(
        ref locationInfo,
        MemberValidation(storage, format) ? storage : null,
        format,
        binaryOption,
        datasetStorageFormat) { }

[ExcludeFromCodeCoverage]
protected TdStorageFormat(
    ref LocationInfo locationInfo,
    TdKeyword storage,
    SqlKeyword format,
    Option<TdBinaryJsonKeyword> binaryOption,
    Option<TdDatasetStorageFormatKeyword> datasetStorageFormat)
    : base(ref locationInfo, false)
{
    this.Storage = storage;
    this.Format = format;
    this.BinaryOption = binaryOption;
    this.DatasetStorageFormat = datasetStorageFormat;
}

/// <summary>
/// The error-node constructors set no members, so Storage and Format remain null on nodes built
/// this way.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdStorageFormat(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
{}

[ExcludeFromCodeCoverage]
protected internal TdStorageFormat(Sequence<PlainAtom> text)
    : base(text)
{ }

/// <summary>
/// Passes true as the error flag; NodeFactory.CreateErrorNode uses this constructor for
/// location-based error nodes.
/// </summary>
[ExcludeFromCodeCoverage]
protected internal TdStorageFormat(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
{ }

#endregion

#region Constructors
[ExcludeFromCodeCoverage]
protected TdStorageFormat(PlainAtom node)
    : base(node)
{ }
#endregion

[ExcludeFromCodeCoverage]
protected override int AstType { get { return TdConstants.StorageFormat; } }

/// <summary>
/// Maps slot indexes to members in declaration order: 0 is Storage, 1 is Format, 2 is BinaryOption
/// and 3 is DatasetStorageFormat. The optional members fill the slot themselves, and any index
/// outside 0 to 3 throws ArgumentException.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot)
{
    switch (index)
    {
        case 0: return slot.Fill(this.Storage);
        case 1: return slot.Fill(this.Format);
        case 2: return this.BinaryOption.Fill(ref slot);
        case 3: return this.DatasetStorageFormat.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
    }
}

/// <summary>
/// Must equal the number of indexes GetSlot accepts.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 4; } }

#region Factory Registration
private static NodeFactory? factory;

/// <summary>
/// Factory for <see cref="TdStorageFormat"/>.
/// </summary>
[ExcludeFromCodeCoverage]
public static Factory<TdStorageFormat, Builder> Factory { get {
    // Creates the factory on first access and returns the cached instance after that.
    return factory ?? (factory = new NodeFactory());
} }

[ExcludeFromCodeCoverage]
private sealed class NodeFactory : Factory<TdStorageFormat, Builder>
{
    [ExcludeFromCodeCoverage]
    protected override TdStorageFormat CreateErrorNode(ref LocationInfo location)
    {
        return new TdStorageFormat(ref location);
    }

    [ExcludeFromCodeCoverage]
    protected override TdStorageFormat CreateErrorNode(Sequence<PlainAtom> text)
    {
        return new TdStorageFormat(text);
    }

    [ExcludeFromCodeCoverage]
    public override TdStorageFormat.Builder CreateBuilder(TdStorageFormat node)
    {
        return new TdStorageFormat.Builder(node);
    }
}
#endregion

#region Copy
/// <summary>
/// Storage and Format are always carried over, and a null argument keeps the current optional
/// member. A supplied datasetStorageFormat is cast to TdDatasetStorageFormatKeyword and wrapped as
/// an Option. For example, Copy() with no arguments rebuilds a node whose four members equal this
/// one's. The new node goes through TrackCopy before it is returned.
/// </summary>
[ExcludeFromCodeCoverage]
public TdStorageFormat Copy(
    Option<TdBinaryJsonKeyword>? binaryOption = null,
    DatasetStorageFormatKeyword? datasetStorageFormat = null,
    ICopyTrackerTokenSource? trackerTokenSource = null)
{
    var newNode = TdEmit.Instance.CreateStorageFormat(
        this.Storage,
        this.Format,
        binaryOption.HasValue ? binaryOption.Value : this.BinaryOption,
        datasetStorageFormat.HasValue ? (Option<TdDatasetStorageFormatKeyword>)(TdDatasetStorageFormatKeyword)datasetStorageFormat.Value : this.DatasetStorageFormat);
    this.TrackCopy(newNode, trackerTokenSource);
    return newNode;
}

/// <summary>
/// Rebuilds the node after passing each of the four members through ctx.Apply, keeping slot order.
/// </summary>
[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
{
    return TdEmit.Instance.CreateStorageFormat(
        ctx.Apply<TdKeyword>(this.Storage),
        ctx.Apply<SqlKeyword>(this.Format),
        ctx.Apply<TdBinaryJsonKeyword>(this.BinaryOption),
        ctx.Apply<TdDatasetStorageFormatKeyword>(this.DatasetStorageFormat));
}
#endregion


#region Serializer
[ExcludeFromCodeCoverage]
[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
internal class Serializer : Compound.CompoundSerializer<TdStorageFormat>
{
    [ExcludeFromCodeCoverage]
    public override long Key { get { return uniqueKey; } }

    [ExcludeFromCodeCoverage]
    protected override void WriteChildren(TdStorageFormat node, SerializerContext ctx)
    {
        // Writes the two required members and then each optional member, in slot order.
        // CreateObject must read them back in exactly this order.
        ctx.Write(node.Storage);
        ctx.Write(node.Format);
        node.BinaryOption.Serialize(ctx);
        node.DatasetStorageFormat.Serialize(ctx);
    }

    [ExcludeFromCodeCoverage]
    protected override TdStorageFormat CreateObject(SerializerContext ctx)
    {
        var storage = (TdKeyword)ctx.Read();
        var format = (SqlKeyword)ctx.Read();
        var binaryOption = Option<TdBinaryJsonKeyword>.Read(ctx);
        var datasetStorageFormat = Option<TdDatasetStorageFormatKeyword>.Read(ctx);
        return new TdStorageFormat(
            storage,
            format,
            binaryOption,
            datasetStorageFormat,
            0);
    }
}
#endregion

/// <summary>
/// Value reported by Serializer.Key.
/// </summary>
private const long uniqueKey = 639276723624296129;

#region Builder

/// <summary>
/// Used for creating and modifying <see cref="TdStorageFormat"/> instances.
/// </summary>
[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<TdStorageFormat>
{
/// <summary>
/// Builder state covers only the two optional members; Storage and Format are not held here.
/// </summary>
private TdBinaryJsonKeyword binaryOption;
private System.Nullable<DatasetStorageFormatKeyword> datasetStorageFormat;

public Builder(TdStorageFormat? origin = null) : base(origin)
{
    // Seeds the builder from an existing node so that BuildImpl can copy it. Only optional members
    // that are present are loaded, and the fields keep their defaults otherwise. The dataset
    // format is stored as the keyword's Kind cast to DatasetStorageFormatKeyword.
    if (origin != null)
    {
        if (origin.BinaryOption.HasValue) { this.binaryOption = origin.BinaryOption.Value; }
        if (origin.DatasetStorageFormat.HasValue) { this.datasetStorageFormat = (DatasetStorageFormatKeyword)origin.DatasetStorageFormat.Value.Kind; }
    }
}

public override int TypeId { get { return TdConstants.StorageFormat; } }

public TdBinaryJsonKeyword BinaryOption
{
    get { return this.binaryOption; }
    // Both setters mark the builder as modified after storing the value.
    set { this.binaryOption = value; SetModified(); }
}

public System.Nullable<DatasetStorageFormatKeyword> DatasetStorageFormat
{
    get { return this.datasetStorageFormat; }
    set { this.datasetStorageFormat = value; SetModified(); }
}

protected override TdStorageFormat BuildImpl()
{
    // With an origin node, the build copies that node with the builder's optional values, so
    // Storage and Format come from the origin. Without one, the emitter builds the node from the
    // optional values and Comments. An ArgumentNullException from the emitter is turned into the
    // builder's missing-member exception by GetMissingMemberException.
    if (this.Origin != null) return this.Origin.Copy(this.binaryOption, this.datasetStorageFormat, this.CopyTrackerToken);
    try
    {
        return TdEmit.Instance.StorageFormat(
            this.binaryOption,
            this.datasetStorageFormat,
            this.Comments);
    }
    catch(System.ArgumentNullException e)
    {
        throw GetMissingMemberException(e);
    }
}
}
#endregion

}


}
