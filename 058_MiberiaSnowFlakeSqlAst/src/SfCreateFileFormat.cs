/*
 * Defines an immutable syntax node for a Snowflake CREATE FILE FORMAT statement. It holds eight
 * children in a fixed order: the CREATE keyword, optional OR REPLACE, optional TEMP/TEMPORARY,
 * FILE, FORMAT, optional IF NOT EXISTS, the name and the option list. Internal constructors check
 * required members and then delegate to protected constructors that only assign fields. GetSlot
 * exposes the children by index, and the nested Serializer writes and reads them in that same
 * order. The nested Builder gathers changes and produces either a copy of its origin through Copy
 * or a new node through SfEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfCreateFileFormat : SqlDataDefinitionLanguage, ISfAst
{
    public readonly SqlKeyword Create;
    public readonly Option<SqlOrReplace> OrReplace;
    public readonly Option<SqlTempOrTemporaryKeyword> Temporary;
    public readonly SfKeyword FileUpperCase;
    public readonly SqlKeyword Format;
    public readonly Option<SqlIfNotExists> IfNotExist;
    public readonly SqlName Name;
    public readonly Sequence<SqlNameExprValue> Options;

    public const string NodeName = "CreateFileFormat";
    /// <summary>
    /// Set once by the static constructor from SfLanguageServices.InitToken; each constructor reads
    /// it, so that value is in place before any node exists.
    /// </summary>
    private static readonly global::Zenletia.Common.Nil InitToken;
    /// <summary>
    /// Created lazily on the first read of the Factory property.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the Serializer's Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276724022701694L;
    
    [ExcludeFromCodeCoverage]
    internal SfCreateFileFormat(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlTempOrTemporaryKeyword> temporary, SfKeyword fileUpperCase, SqlKeyword format, Option<SqlIfNotExists> ifNotExist, SqlName name, Sequence<SqlNameExprValue> options) : this(MemberValidation(create, fileUpperCase, format, name, options) ? create : null, orReplace, temporary, fileUpperCase, format, ifNotExist, name, options, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword create, SfKeyword fileUpperCase, SqlKeyword format, SqlName name, Sequence<SqlNameExprValue> options)
    {
        string param;
        if (create == null)
            param = "Create";
        else if (fileUpperCase == null)
            param = "FileUpperCase";
        else if (format == null)
            param = "Format";
        else if (name == null)
            param = "Name";
        else
            param = options == null ? "Options" : null;
        if (param != null)
            throw new ArgumentNullException(param, "SfCreateFileFormat must not contain null members.");
        return true;
    }

    /// <summary>
    /// Assigns members without validation; the serializer's CreateObject reaches it directly.
    /// __filler exists only to separate this overload from the internal one with the same member
    /// parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfCreateFileFormat(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlTempOrTemporaryKeyword> temporary, SfKeyword fileUpperCase, SqlKeyword format, Option<SqlIfNotExists> ifNotExist, SqlName name, Sequence<SqlNameExprValue> options, int __filler) : base(0)
    {
        _ = InitToken;
        Create = create;
        OrReplace = orReplace;
        Temporary = temporary;
        FileUpperCase = fileUpperCase;
        Format = format;
        IfNotExist = ifNotExist;
        Name = name;
        Options = options;
    }

    /// <summary>
    /// Same validation-then-assign pattern as the first internal constructor, but it also records
    /// source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfCreateFileFormat(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlTempOrTemporaryKeyword> temporary, SfKeyword fileUpperCase, SqlKeyword format, Option<SqlIfNotExists> ifNotExist, SqlName name, Sequence<SqlNameExprValue> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, fileUpperCase, format, name, options) ? create : null, orReplace, temporary, fileUpperCase, format, ifNotExist, name, options) { }
    [ExcludeFromCodeCoverage]
    protected SfCreateFileFormat(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlTempOrTemporaryKeyword> temporary, SfKeyword fileUpperCase, SqlKeyword format, Option<SqlIfNotExists> ifNotExist, SqlName name, Sequence<SqlNameExprValue> options) : base(ref locationInfo, false)
    {
        _ = InitToken;
        Create = create;
        OrReplace = orReplace;
        Temporary = temporary;
        FileUpperCase = fileUpperCase;
        Format = format;
        IfNotExist = ifNotExist;
        Name = name;
        Options = options;
    }
    /// <summary>
    /// Leaves every member unset; isError is handed straight to the base class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfCreateFileFormat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
    /// <summary>
    /// Builds a node from raw text atoms with every member left unset; NodeFactory uses it for
    /// error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfCreateFileFormat(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
    /// <summary>
    /// Location-only form that always passes true as the error flag to the base class, with every
    /// member unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfCreateFileFormat(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
    [ExcludeFromCodeCoverage]
    protected SfCreateFileFormat(PlainAtom node): base(node) { _ = InitToken; }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.CreateFileFormat;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
    switch (index)
    {
    case 0:
        return slot.Fill((Atom)Create);
    case 1:
        return OrReplace.Fill(ref slot);
    case 2:
        return Temporary.Fill(ref slot);
    case 3:
        return slot.Fill((Atom)FileUpperCase);
    case 4:
        return slot.Fill((Atom)Format);
    case 5:
        return IfNotExist.Fill(ref slot);
    case 6:
        return slot.Fill((ICompound)Name);
    case 7:
        return Options.Fill(ref slot);
    }
    throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 8;

    [ExcludeFromCodeCoverage]
    public static Factory<SfCreateFileFormat, Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    public SfCreateFileFormat Copy(Option<SqlOrReplace>? orReplace = default(Option<SqlOrReplace>?), bool? temporary = default(bool?), Option<SqlIfNotExists>? ifNotExist = default(Option<SqlIfNotExists>?), SqlName name = null, Sequence<SqlNameExprValue> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
    var result = SfEmit.Instance.CreateCreateFileFormat(Create, orReplace.HasValue ? orReplace.Value : OrReplace, temporary.HasValue ? temporary.Value ? (SqlTempOrTemporaryKeyword)TempOrTemporaryKeyword.Temporary : (Option<SqlTempOrTemporaryKeyword>)Option.Empty : Temporary, FileUpperCase, Format, ifNotExist.HasValue ? ifNotExist.Value : IfNotExist, name ?? Name, options ?? Options);
    // Links the copy to this node through the tracker token source that was given, if any.
    TrackCopy(result, trackerTokenSource);
    return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
    return SfEmit.Instance.CreateCreateFileFormat(ctx.Apply<SqlKeyword>(Create), ctx.Apply(OrReplace), ctx.Apply(Temporary), ctx.Apply<SfKeyword>(FileUpperCase), ctx.Apply<SqlKeyword>(Format), ctx.Apply(IfNotExist), ctx.Apply(Name), ctx.Apply(Options));
    }

    [ExcludeFromCodeCoverage]
    public override global::Zenletia.Common.AST.LanguageServices Services => SfLanguageServices.Instance;

    /// <summary>
    /// Runs before the first instance is created or any static member is accessed, so InitToken is
    /// set before any constructor reads it.
    /// </summary>
    static SfCreateFileFormat()
    {
        InitToken = SfLanguageServices.InitToken;
    }
    
[ExcludeFromCodeCoverage]
private class NodeFactory: Factory<SfCreateFileFormat, Builder>
{
    protected override SfCreateFileFormat CreateErrorNode(ref LocationInfo location) => new SfCreateFileFormat(ref location);
    protected override SfCreateFileFormat CreateErrorNode(Sequence<PlainAtom> text) => new SfCreateFileFormat(text);
    public override Builder CreateBuilder(SfCreateFileFormat node) => new Builder(node);
}

[ExcludeFromCodeCoverage]
[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
internal class Serializer: CompoundSerializer<SfCreateFileFormat>
{
    public override long Key => uniqueKey;
    protected override void WriteChildren(SfCreateFileFormat node, SerializerContext ctx)
    {
    ctx.Write<SqlKeyword>(node.Create);
    node.OrReplace.Serialize(ctx);
    node.Temporary.Serialize(ctx);
    ctx.Write<SfKeyword>(node.FileUpperCase);
    ctx.Write<SqlKeyword>(node.Format);
    node.IfNotExist.Serialize(ctx);
    ctx.Write<SqlName>(node.Name);
    node.Options.Serialize(ctx);
    }

    protected override SfCreateFileFormat CreateObject(SerializerContext ctx)
    {
    // Passes 0, which selects the protected constructor, so deserialized members are assigned
    // without null checks.
    return new SfCreateFileFormat((SqlKeyword)ctx.Read(), Option<SqlOrReplace>.Read(ctx), Option<SqlTempOrTemporaryKeyword>.Read(ctx), (SfKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName)ctx.Read(), Sequence<SqlNameExprValue>.Read(ctx), 0);
    }
}



[ExcludeFromCodeCoverage]
public new class Builder: CompoundBuilder<SfCreateFileFormat>
{
    /// <summary>
    /// Copies the origin's editable members. A present Temporary becomes true because its HasValue
    /// is true, so the exact keyword spelling is not kept here. The fixed keywords are not stored
    /// because BuildImpl takes them from Origin.Copy or leaves them to the emitter.
    /// </summary>
    public Builder(SfCreateFileFormat origin = null) : base(origin) 
    {
        if (origin is object)
        {
            if (origin.OrReplace is { HasValue: true} _OrReplace)
                orReplace.Value = _OrReplace.Value;
            if (origin.Temporary is { HasValue: true} _Temporary)
                this.temporary = new bool?(_Temporary.HasValue);
            if (origin.IfNotExist is { HasValue: true} _IfNotExist)
                ifNotExist.Value = _IfNotExist.Value;
            name.Value = origin.Name;
            options = origin.Options;
        }
    }

    public override int TypeId => SfConstants.CreateFileFormat;

    private Member<SqlOrReplace> orReplace;
    public SqlOrReplace OrReplace { get => orReplace.Value; set => orReplace.SetValue(value, this); }
    public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrReplace where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref orReplace);
    public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrReplace => orReplace.SetBuilder(builder, this);
    public MemberProxy<SqlOrReplace> GetOrReplaceSlot() => CreateMemberProxy<Builder, SqlOrReplace>(this, static builder => ref builder.orReplace);
    /// <summary>
    /// Null means unspecified: with an origin it keeps the origin's keyword, and true or false
    /// forces it on or off.
    /// </summary>
    private bool? temporary;
    public bool? Temporary { get => temporary; set { temporary = value;SetModified();} }
    private Member<SqlIfNotExists> ifNotExist;
    public SqlIfNotExists IfNotExist { get => ifNotExist.Value; set => ifNotExist.SetValue(value, this); }
    public TBuilder GetIfNotExistBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref ifNotExist);
    public void SetIfNotExistBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists => ifNotExist.SetBuilder(builder, this);
    public MemberProxy<SqlIfNotExists> GetIfNotExistSlot() => CreateMemberProxy<Builder, SqlIfNotExists>(this, static builder => ref builder.ifNotExist);
    private  Member<SqlName> name;
    /// <summary>
    /// Rejects null at once, since Name is required.
    /// </summary>
    public SqlName Name { get => name.Value; set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
    public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref name);
    public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => name.SetBuilder(builder, this);
    public MemberProxy<SqlName> GetNameSlot() => CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);
    private  Sequence<SqlNameExprValue> options;
    private SequenceBuilder<SqlNameExprValue> optionsBuilder;
    /// <summary>
    /// Created on demand from the current options; assigning Options discards it, so the next build
    /// uses the new sequence.
    /// </summary>
    public SequenceBuilder<SqlNameExprValue> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));
    public Sequence<SqlNameExprValue> Options { get => options; set { options = value;SetModified(); optionsBuilder = null; } }
        
    protected override SfCreateFileFormat BuildImpl()
    {
    if (Origin is object)
        return Origin.Copy(
            orReplace: orReplace.Builder?.Build() ?? orReplace.Value
            , temporary: temporary
            , ifNotExist: ifNotExist.Builder?.Build() ?? ifNotExist.Value
            , name: name.GetValue()
            , options: optionsBuilder?.Build() ?? options
            , CopyTrackerToken
            );
    try
    {
        // With no origin, the emitter supplies the keywords. An ArgumentNullException, such as a
        // missing name, is rethrown as a missing-member exception through
        // GetMissingMemberException.
        return SfEmit.Instance.CreateFileFormat(name.GetValue(), orReplace.Builder?.Build() ?? orReplace.Value, temporary, ifNotExist.Builder?.Build() ?? ifNotExist.Value, optionsBuilder?.Build() ?? options, Comments);
    }
    catch(ArgumentNullException x) 
    {
        throw GetMissingMemberException(x);
    }
    }
    
}
}
