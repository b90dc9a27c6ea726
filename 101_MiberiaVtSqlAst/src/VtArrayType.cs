/*
 * Represents an ARRAY data type node in the SQL syntax tree, with three child slots: the ARRAY
 * keyword, the element type definition and an optional size. Nodes are made by validating
 * constructors, rebuilt from a Builder or by Copy and Replace, and read back by the nested
 * Serializer, whose write and read order follows the slot order. The nested NodeFactory supplies
 * error nodes and builders. Every constructor reads InitToken, so the language's shared static
 * setup has run before any node exists.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast;

public class VtArrayType : SqlDataType
{
    public const string NodeName = "ArrayType";
    /// <summary>
    /// This initializer reads VtLanguageServices.InitToken, so each constructor's read of this
    /// field makes sure VtLanguageServices has been touched before the node is built.
    /// </summary>
    private static readonly Nil InitToken = VtLanguageServices.InitToken;

    public readonly SqlKeyword Array;
    public readonly VtComplexTypeDefinition ArrayDefinition;
    public readonly Option<SqlDataTypeSize> Size;

    public override ITypeSize GetSize() => Size.Value;

    /// <summary>
    /// The name is fixed whatever the format, so neither the element type nor the size ever appears
    /// in it.
    /// </summary>
    public override string GetName(NameFormat format) => "ARRAY";

    [ExcludeFromCodeCoverage]
    internal VtArrayType(SqlKeyword array, VtComplexTypeDefinition arrayDefinition, Option<SqlDataTypeSize> size)
        : this(MemberValidation(array, arrayDefinition) ? array : null, arrayDefinition, size, 0)
    { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword array, VtComplexTypeDefinition arrayDefinition)
    {
        var nullParameter =
            array == null ? nameof(Array) :
            arrayDefinition == null ? nameof(ArrayDefinition) :
            null;
        if (nullParameter != null)
        {
            throw new ArgumentNullException(nullParameter, "VtArrayType must not contain null members.");
        }

        return true;
    }

    [ExcludeFromCodeCoverage]
    protected VtArrayType(SqlKeyword array, VtComplexTypeDefinition arrayDefinition, Option<SqlDataTypeSize> size, int __filler)
        : base(0)
    {
        _ = InitToken;

        this.Array = array;
        this.ArrayDefinition = arrayDefinition;
        this.Size = size;
    }

    [ExcludeFromCodeCoverage]
    internal VtArrayType(SqlKeyword array, VtComplexTypeDefinition arrayDefinition, Option<SqlDataTypeSize> size, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(array, arrayDefinition) ? array : null, arrayDefinition, size)
    { }

    [ExcludeFromCodeCoverage]
    protected VtArrayType(ref LocationInfo locationInfo, SqlKeyword array, VtComplexTypeDefinition arrayDefinition, Option<SqlDataTypeSize> size)
        : base(ref locationInfo, false)
    {
        _ = InitToken;

        this.Array = array;
        this.ArrayDefinition = arrayDefinition;
        this.Size = size;
    }

    [ExcludeFromCodeCoverage]
    protected VtArrayType(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal VtArrayType(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal VtArrayType(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected VtArrayType(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => VtConstants.ArrayType;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Array);
            case 1: return slot.Fill(ArrayDefinition);
            case 2: return Size.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    private sealed class NodeFactory : Factory<VtArrayType, VtArrayType.Builder>
    {
        protected override VtArrayType CreateErrorNode(ref LocationInfo location)
        {
            return new VtArrayType(ref location);
        }
        protected override VtArrayType CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new VtArrayType(text);
        }

        public override VtArrayType.Builder CreateBuilder(VtArrayType node)
        {
            return new VtArrayType.Builder(node);
        }
    }

    private static Factory<VtArrayType, VtArrayType.Builder> factory;

    [ExcludeFromCodeCoverage]
    public static Factory<VtArrayType, VtArrayType.Builder> Factory
    {
        get
        {
            // The factory is created on first access and then reused.
            return VtArrayType.factory ?? (VtArrayType.factory = new NodeFactory());
        }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal sealed class Serializer : Compound.CompoundSerializer<VtArrayType>
    {
        public override long Key => VtArrayType.uniqueKey;

        protected override void WriteChildren(VtArrayType node, SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject: Array, then
            // ArrayDefinition, then Size.
            ctx.Write(node.Array);
            ctx.Write(node.ArrayDefinition);
            node.Size.Serialize(ctx);
        }

        protected override VtArrayType CreateObject(SerializerContext ctx)
        {
            // Uses the unvalidated protected constructor, so deserializing does not rerun the null
            // checks. The trailing 0 only selects that overload.
            return new VtArrayType(
                        (SqlKeyword)ctx.Read()
                        ,(VtComplexTypeDefinition)ctx.Read()
                        ,Option<SqlDataTypeSize>.Read(ctx)
                        ,0
            );
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<VtArrayType>
    {
        private BaseBuilder.Member<VtComplexTypeDefinition> arrayDefinition;
        private BaseBuilder.Member<SqlDataTypeSize> size;

        public Builder(VtArrayType? origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                this.arrayDefinition.Value = origin.ArrayDefinition;
                // Size is copied only when present, so a node without a size leaves this member
                // empty.
                if (origin.Size.HasValue)
                {
                    this.size.Value = origin.Size.Value;
                }
            }
        }

        public override int TypeId => VtConstants.ArrayType;

        public VtComplexTypeDefinition ArrayDefinition
        {
            get => this.arrayDefinition.Value;
            // ArrayDefinition is required, so null is rejected here. The Size setter below accepts
            // null because the size is optional.
            set => this.arrayDefinition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ArrayDefinition value can't be null."), this);
        }

        public TBuilder GetArrayDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : VtComplexTypeDefinition
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Stores the nested builder in the member so BuildImpl builds it later instead of
            // using a plain value.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<VtComplexTypeDefinition, TNode, TBuilder>(factory, ref this.arrayDefinition);
        }

        public void SetArrayDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : VtComplexTypeDefinition
        {
            this.arrayDefinition.SetBuilder((IAstBuilder<VtComplexTypeDefinition>)builder, this);
        }

        public MemberProxy<VtComplexTypeDefinition> GetArrayDefinitionSlot()
        {
            // The lambda returns the field by ref, so writes through the proxy land in this
            // builder's arrayDefinition member.
            return BaseBuilder.CreateMemberProxy<VtArrayType.Builder, VtComplexTypeDefinition>(this, builder => ref builder.arrayDefinition);
        }

        public SqlDataTypeSize Size
        {
            get => this.size.Value;
            set => this.size.SetValue(value, this);
        }

        public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlDataTypeSize
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataTypeSize, TNode, TBuilder>(factory, ref this.size);
        }

        public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlDataTypeSize
        {
            this.size.SetBuilder((IAstBuilder<SqlDataTypeSize>)builder, this);
        }

        public MemberProxy<SqlDataTypeSize> GetSizeSlot()
        {
            return BaseBuilder.CreateMemberProxy<VtArrayType.Builder, SqlDataTypeSize>(this, builder => ref builder.size);
        }

        protected override VtArrayType BuildImpl()
        {
            if (this.Origin != null)
            {
                // With an origin, the node is copied rather than emitted, so it keeps its ARRAY
                // keyword. A pending size builder takes precedence over a plain size value, and
                // because an Option is always passed, Copy uses it instead of the origin's size.
                return this.Origin.Copy(
                    this.arrayDefinition.GetValue(),
                    Option.New<SqlDataTypeSize>(this.size.Builder?.Build() ?? this.size.Value),
                    this.CopyTrackerToken);
            }

            try
            {
                // Without an origin, a fresh node is emitted with the collected comments. A
                // missing required member surfaces as ArgumentNullException and is rethrown as the
                // builder's missing-member exception.
                return VtEmit.Instance.ArrayType(
                    this.arrayDefinition.GetValue(),
                    this.size.Builder?.Build() ?? this.size.Value,
                    this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }

    private const long uniqueKey = 639276723730640440;
    [ExcludeFromCodeCoverage]
    public VtArrayType Copy(VtComplexTypeDefinition? arrayDefinition = null, Option<SqlDataTypeSize>? size = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var result = VtEmit.Instance.CreateArrayType(
                    this.Array,
                    arrayDefinition ?? this.ArrayDefinition,
                    size.HasValue ? size.Value : this.Size);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node with the replacer applied to each child, the optional size included.
        return VtEmit.Instance.CreateArrayType(
				ctx.Apply(this.Array),
				ctx.Apply(this.ArrayDefinition),
				ctx.Apply<SqlDataTypeSize>(this.Size));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => VtLanguageServices.Instance;
}
