/*
 * Represents a cast target that wraps a single TdDataTypeAttribute child, laid out like
 * TdDataAttributeCastTarget but without declaring IT12DataAst. Validated internal constructors
 * refuse a null attribute, while the factory's error nodes carry a location or raw text and no
 * attribute. Slot access, serialization, Copy and Replace all work through that one child, and
 * Copy and Replace produce new nodes through TdEmit. The nested Builder collects the attribute, or
 * a builder for it, and builds either a copy of its origin or a fresh node.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast;

public class TdDataAttributeFormatTarget : SqlCastTarget
{
    /// <summary>
    /// Both error forms it creates leave DataAttribute null, since neither error constructor
    /// assigns it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdDataAttributeFormatTarget, Builder>
    {
        protected override TdDataAttributeFormatTarget CreateErrorNode(ref LocationInfo location)
        {
            return new TdDataAttributeFormatTarget(ref location);
        }

        protected override TdDataAttributeFormatTarget CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdDataAttributeFormatTarget(text);
        }

        public override Builder CreateBuilder(TdDataAttributeFormatTarget node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The sole child, assigned once at construction; it fills slot 0, is written by the serializer
    /// and is the fallback value in Copy.
    /// </summary>
    public readonly TdDataTypeAttribute DataAttribute;

    public new const string NodeName = "DataAttributeFormatTarget";

    /// <summary>
    /// Assigned from TdLanguageServices.InitToken in the static constructor so that class is
    /// initialized before this one is used; the instance constructors only read and discard it.
    /// </summary>
    private static readonly Nil InitToken;

    static TdDataAttributeFormatTarget()
    {
        InitToken = TdLanguageServices.InitToken;
    }

    /// <summary>
    /// Gets the data type.
    /// </summary>
    /// <returns>
    /// The inferring data type.
    /// </returns>
    public override SqlType? GetDataType()
    {
        // This target infers no type; the result is null in every case.
        return null;
    }

    /// <summary>
    /// Chains to the filler constructor after validation. The check is an expression in the
    /// argument list because a chained constructor call must come first.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdDataAttributeFormatTarget(
        TdDataTypeAttribute dataAttribute) : this(
        MemberValidation(dataAttribute) ? dataAttribute : null,
        0) {}

    /// <summary>
    /// A null attribute raises ArgumentNullException with parameter name DataAttribute; otherwise
    /// the result is true, so callers' conditionals always pick the attribute itself.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        TdDataTypeAttribute dataAttribute
    )
    {
        var argumentName =
            dataAttribute == null ? "DataAttribute" : null;
        if (argumentName != null)
            throw new ArgumentNullException(
                argumentName,
                "TdDataAttributeFormatTarget must not contain null members."
            );

        return true;
    }

    /// <summary>
    /// Sets the attribute without validation; the filler argument 0 only separates this signature
    /// from the internal one. It is the constructor the serializer uses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdDataAttributeFormatTarget(
        TdDataTypeAttribute dataAttribute,
        int __filler
    ) : base(0)
    {
        _ = InitToken;
        DataAttribute = dataAttribute;
    }

    /// <summary>
    /// Same validation as the plain internal constructor, but it also records a location and chains
    /// to the non-error protected constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdDataAttributeFormatTarget(
        TdDataTypeAttribute dataAttribute,
        ref LocationInfo locationInfo
    ) : this(
            ref locationInfo,
            MemberValidation(dataAttribute)
                ? dataAttribute : null) {}

    [ExcludeFromCodeCoverage]
    protected TdDataAttributeFormatTarget(
        ref LocationInfo locationInfo,
        TdDataTypeAttribute dataAttribute
    ) :
        base(ref locationInfo, false)
    {
        _ = InitToken;
        DataAttribute = dataAttribute;
    }
    /// <summary>
    /// The caller decides the error flag; DataAttribute stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdDataAttributeFormatTarget(
        ref LocationInfo locationInfo,
        bool isError
    ) :
        base(ref locationInfo, isError)
    {
        _ = InitToken;
    }
    /// <summary>
    /// Text-only error node, reached through NodeFactory.CreateErrorNode(text).
    /// </summary>
    [ExcludeFromCodeCoverage]

    protected internal TdDataAttributeFormatTarget(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }
    /// <summary>
    /// Location-only error node with isError set to true, reached through
    /// NodeFactory.CreateErrorNode(location).
    /// </summary>
    [ExcludeFromCodeCoverage]

    protected internal TdDataAttributeFormatTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }
    [ExcludeFromCodeCoverage]

    protected TdDataAttributeFormatTarget(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    { get { return TdConstants.DataAttributeFormatTarget;} }

    /// <summary>
    /// Index 0 returns the attribute, and every other index throws, which keeps this consistent
    /// with SlotCount returning 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
            return slot.Fill(DataAttribute);

        throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]

    protected override int SlotCount
    { get { return 1; } }

    /// <summary>
    /// Left null until Factory is first read, then kept for later reads.
    /// </summary>
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static new Factory<TdDataAttributeFormatTarget, Builder> Factory
    { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// Reported as Serializer.Key; it is distinct from the cast target's constant, so the two
    /// serializers do not share a key.
    /// </summary>
    private const long uniqueKey = 639276723623425078L;

    /// <summary>
    /// Exported through MEF under ISerializerDelegate. One child is written and one is read back,
    /// so WriteChildren and CreateObject have to change together.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdDataAttributeFormatTarget>
    {
        public override long Key
        { get { return uniqueKey; } }

        protected override void WriteChildren(
            TdDataAttributeFormatTarget node,
            Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.DataAttribute);
        }

        protected override TdDataAttributeFormatTarget CreateObject(
            Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Reading back anything other than a TdDataTypeAttribute fails at this cast with
            // InvalidCastException.
            return new TdDataAttributeFormatTarget(
                (TdDataTypeAttribute) ctx.Read(),
                0);
        }

    }

    /// <summary>
    /// Passing null for dataAttribute keeps this node's attribute, so a copy always has one if the
    /// source did. The copy is built by TdEmit and then handed to TrackCopy with the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdDataAttributeFormatTarget Copy(
        TdDataTypeAttribute dataAttribute = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = TdEmit.Instance.CreateDataAttributeFormatTarget(
            dataAttribute ?? this.DataAttribute);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Applies the context to the attribute and emits a new node around whatever comes back.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(
        Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return TdEmit.Instance.CreateDataAttributeFormatTarget(
            ctx.Apply<TdDataTypeAttribute>(this.DataAttribute));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    { get { return TdLanguageServices.Instance; } }

    /// <summary>
    /// Editable form of the node: it is seeded from an origin when given, and BuildImpl chooses
    /// between copying that origin and emitting a new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdDataAttributeFormatTarget>
    {
        private BaseBuilder.Member<TdDataTypeAttribute> dataAttribute;

        public Builder(TdDataAttributeFormatTarget origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.dataAttribute.Value = origin.DataAttribute;
            }
        }

        /// <summary>
        /// Gets the Node class type identifier.
        /// </summary>
        public override int TypeId
        { get { return TdConstants.DataAttributeFormatTarget; } }

        public TdDataTypeAttribute DataAttribute
        {
            get { return dataAttribute.Value; }
            // Assigning null throws at once; an attribute that was never assigned is caught later,
            // in BuildImpl.
            set { this.dataAttribute.SetValue(value ?? throw new ArgumentNullException("value", "DataAttribute value can't be null."), this); }

        }

        /// <summary>
        /// Gets a builder for the child from the given factory, operating on the member field by
        /// reference.
        /// </summary>
        public TBuilder GetDataAttributeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdDataTypeAttribute
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdDataTypeAttribute, TNode, TBuilder>(factory, ref this.dataAttribute);
        }

        /// <summary>
        /// Keeps a builder for the child rather than a finished attribute.
        /// </summary>
        public void SetDataAttributeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdDataTypeAttribute
        {
            this.dataAttribute.SetBuilder(builder, this);
        }

        public MemberProxy<TdDataTypeAttribute> GetDataAttributeSlot()
        {
            // Because the lambda returns the field by reference, the proxy reads and writes this
            // builder's member directly.
            return CreateMemberProxy<Builder, TdDataTypeAttribute>(this,
                (Builder builder) => ref builder.dataAttribute);
        }

        protected override TdDataAttributeFormatTarget BuildImpl()
        {
            // When an origin exists, Copy receives the member value and substitutes the origin's
            // attribute if that value is null.
            if (Origin != null)
            {
                return Origin.Copy(
                    dataAttribute: dataAttribute.GetValue(),
                    trackerTokenSource: CopyTrackerToken);
            }
            // With no origin, an ArgumentNullException for an unset member is rethrown as the
            // builder's missing-member exception.
            try
            {
                return TdEmit.Instance.DataAttributeFormatTarget(
                dataAttribute: dataAttribute.GetValue());
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
