/*
 * Models a cast target that holds a single TdDataTypeAttribute child, as an AST node with a nested
 * factory, serializer and builder. The internal constructors reject a null attribute, while error
 * nodes come from the factory's location or text forms and carry no attribute. The node exposes
 * its child through one slot and rebuilds itself through TdEmit in Copy and Replace. The Builder
 * either edits a copy of an existing node or assembles a new one from its member value.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast;

public class TdDataAttributeCastTarget : SqlCastTarget, IT12DataAst
{
    /// <summary>
    /// Error nodes made here leave DataAttribute at null, because neither error constructor assigns
    /// it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdDataAttributeCastTarget, Builder>
    {
        protected override TdDataAttributeCastTarget CreateErrorNode(ref LocationInfo location)
        {
            return new TdDataAttributeCastTarget(ref location);
        }

        protected override TdDataAttributeCastTarget CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdDataAttributeCastTarget(text);
        }

        public override Builder CreateBuilder(TdDataAttributeCastTarget node)
        {
            return new Builder(node);
        }
    }
    /// <summary>
    /// The only child: set once in a constructor, then returned for slot 0, written by the
    /// serializer and carried into copies.
    /// </summary>
    public readonly TdDataTypeAttribute DataAttribute;

    public new const string NodeName = "DataAttributeCastTarget";

    /// <summary>
    /// The static constructor reads TdLanguageServices.InitToken into this field, so that class
    /// initializes first; instance constructors read the field again and discard the value.
    /// </summary>
    private static readonly Nil InitToken;

    static TdDataAttributeCastTarget()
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
        // No type is inferred for this target, so callers receive null.
        return null;
    }

    /// <summary>
    /// Validates the attribute, then chains to the protected constructor with filler 0. The check
    /// sits in the argument list because no statement may run before a chained constructor call.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdDataAttributeCastTarget(
        TdDataTypeAttribute dataAttribute) : this(
        MemberValidation(dataAttribute) ? dataAttribute : null,
        0) {}

    /// <summary>
    /// Throws ArgumentNullException naming DataAttribute when the value is null, otherwise returns
    /// true, so the conditional at each call site passes the attribute through unchanged.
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
                "TdDataAttributeCastTarget must not contain null members."
            );

        return true;
    }

    /// <summary>
    /// Assigns the attribute without calling MemberValidation; the int parameter only gives this
    /// constructor a signature distinct from the internal one. Serializer.CreateObject calls it
    /// directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdDataAttributeCastTarget(
        TdDataTypeAttribute dataAttribute,
        int __filler
    ) : base(0)
    {
        _ = InitToken;
        DataAttribute = dataAttribute;
    }

    /// <summary>
    /// Location-bearing form: validates the attribute, then chains to the protected constructor
    /// that passes isError as false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdDataAttributeCastTarget(
        TdDataTypeAttribute dataAttribute,
        ref LocationInfo locationInfo
    ) : this(
            ref locationInfo,
            MemberValidation(dataAttribute)
                ? dataAttribute : null) {}

    [ExcludeFromCodeCoverage]
    protected TdDataAttributeCastTarget(
        ref LocationInfo locationInfo,
        TdDataTypeAttribute dataAttribute
    ) :
        base(ref locationInfo, false)
    {
        _ = InitToken;
        DataAttribute = dataAttribute;
    }
    /// <summary>
    /// Passes isError straight to the base and leaves DataAttribute null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdDataAttributeCastTarget(
        ref LocationInfo locationInfo,
        bool isError
    ) :
        base(ref locationInfo, isError)
    {
        _ = InitToken;
    }
    /// <summary>
    /// Error node built from raw text; NodeFactory uses it for CreateErrorNode(text).
    /// </summary>
    [ExcludeFromCodeCoverage]

    protected internal TdDataAttributeCastTarget(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }
    /// <summary>
    /// Error node that carries only a location, with isError forced to true; NodeFactory uses it
    /// for CreateErrorNode(location).
    /// </summary>
    [ExcludeFromCodeCoverage]

    protected internal TdDataAttributeCastTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }
    [ExcludeFromCodeCoverage]

    protected TdDataAttributeCastTarget(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    { get { return TdConstants.DataAttributeCastTarget;} }

    /// <summary>
    /// Slot 0 is the attribute and any other index throws, which matches a SlotCount of 1.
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
    /// Created on the first read of Factory and reused on later reads.
    /// </summary>
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static new Factory<TdDataAttributeCastTarget, Builder> Factory
    { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// Returned as Serializer.Key; TdDataAttributeFormatTarget reports a different constant, so
    /// each node type's serializer has its own key.
    /// </summary>
    private const long uniqueKey = 639276723623424110L;

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate. WriteChildren writes one value and
    /// CreateObject reads one, so the two must stay in step.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdDataAttributeCastTarget>
    {
        public override long Key
        { get { return uniqueKey; } }

        protected override void WriteChildren(
            TdDataAttributeCastTarget node,
            Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.DataAttribute);
        }

        protected override TdDataAttributeCastTarget CreateObject(
            Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // The cast throws InvalidCastException if the value read is not a TdDataTypeAttribute.
            return new TdDataAttributeCastTarget(
                (TdDataTypeAttribute) ctx.Read(),
                0);
        }

    }

    /// <summary>
    /// A null dataAttribute argument means keep the current one, so Copy cannot clear the child.
    /// The new node comes from TdEmit and is passed to TrackCopy together with the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdDataAttributeCastTarget Copy(
        TdDataTypeAttribute dataAttribute = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = TdEmit.Instance.CreateDataAttributeCastTarget(
            dataAttribute ?? this.DataAttribute);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Runs the replacer context over the child and builds a fresh node from the result through
    /// TdEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(
        Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return TdEmit.Instance.CreateDataAttributeCastTarget(
            ctx.Apply<TdDataTypeAttribute>(this.DataAttribute));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    { get { return TdLanguageServices.Instance; } }

    /// <summary>
    /// Mutable counterpart of the node: it starts from an origin's attribute when one is given, and
    /// BuildImpl either copies that origin or creates a new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdDataAttributeCastTarget>
    {
        private BaseBuilder.Member<TdDataTypeAttribute> dataAttribute;

        public Builder(TdDataAttributeCastTarget origin = null) : base(origin)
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
        { get { return TdConstants.DataAttributeCastTarget; } }

        public TdDataTypeAttribute DataAttribute
        {
            get { return dataAttribute.Value; }
            // Null is rejected here; a member that was never set is reported at build time
            // instead.
            set { this.dataAttribute.SetValue(value ?? throw new ArgumentNullException("value", "DataAttribute value can't be null."), this); }

        }

        /// <summary>
        /// Returns a builder for the child obtained through the given factory, working on the
        /// member field by reference.
        /// </summary>
        public TBuilder GetDataAttributeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdDataTypeAttribute
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdDataTypeAttribute, TNode, TBuilder>(factory, ref this.dataAttribute);
        }

        /// <summary>
        /// Stores a builder for the child in place of a finished value.
        /// </summary>
        public void SetDataAttributeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdDataTypeAttribute
        {
            this.dataAttribute.SetBuilder(builder, this);
        }

        public MemberProxy<TdDataTypeAttribute> GetDataAttributeSlot()
        {
            // The ref-returning lambda lets the proxy read and write the builder's own field
            // rather than a copy of it.
            return CreateMemberProxy<Builder, TdDataTypeAttribute>(this,
                (Builder builder) => ref builder.dataAttribute);
        }

        protected override TdDataAttributeCastTarget BuildImpl()
        {
            // With an origin, the current member value goes to Copy, which falls back to the
            // origin's attribute when that value is null.
            if (Origin != null)
            {
                return Origin.Copy(
                    dataAttribute: dataAttribute.GetValue(),
                    trackerTokenSource: CopyTrackerToken);
            }
            // Without an origin, a missing member surfaces as ArgumentNullException, which is
            // converted into the builder's missing-member exception.
            try
            {
                return TdEmit.Instance.DataAttributeCastTarget(
                dataAttribute: dataAttribute.GetValue());
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
