/*
 * Models a TOP value given as a host parameter, as a node whose one child is an
 * SqlHostParameterName. The internal constructors reject a null name. The serializer and
 * error-node paths use protected constructors that skip that check. GetSlot, Replace, Copy and the
 * serializer all work on that single child. A Builder holds the name, directly or through a nested
 * builder, and always emits a new node through TdEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Top set value is a host parameter
/// </summary>
/// <parameter name="Value">
/// A host parameter name .
/// </parameter>
[Category("Expression")]
public class TdTopSetValueHostParameter : TdTopSetValue
{
    /// <summary>
    /// Exposed as slot 0, the node's only child.
    /// </summary>
    public readonly SqlHostParameterName Value;
    public const string NodeName = "TopSetValueHostParameter";
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key; it differs from the key used by TdTopSetQuantifier.
    /// </summary>
    private const long uniqueKey = 639276723624319216L;

    /// <summary>
    /// MemberValidation runs inside the chained argument, so a null value throws an
    /// ArgumentNullException named "Value" before the base constructor runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdTopSetValueHostParameter(SqlHostParameterName value) : this(MemberValidation(value) ? value : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlHostParameterName value)
    {
        string missing = value is null ? "Value" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "TdTopSetValueHostParameter must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Performs no null check and ignores __filler; Serializer rebuilds nodes through this
    /// constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdTopSetValueHostParameter(SqlHostParameterName value, int __filler) : base(0)
    {
        Value = value;
    }

    /// <summary>
    /// Validates like the first internal constructor, then also keeps the source location and
    /// passes false as the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdTopSetValueHostParameter(SqlHostParameterName value, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(value) ? value : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdTopSetValueHostParameter(ref LocationInfo locationInfo, SqlHostParameterName value) : base(ref locationInfo, false)
    {
        Value = value;
    }

    /// <summary>
    /// This and the following constructors leave Value null; NodeFactory uses the text and location
    /// forms to make error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdTopSetValueHostParameter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdTopSetValueHostParameter(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdTopSetValueHostParameter(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdTopSetValueHostParameter(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.TopSetValueHostParameter;

    /// <summary>
    /// Only index 0 is valid, matching SlotCount of 1; any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
        {
            return slot.Fill((ICompound)Value);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// Built on first access and then reused from the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdTopSetValueHostParameter, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Value is always passed through its own Copy with identifier and the token source, even when
    /// both are null. The new node wraps that result instead of the original Value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdTopSetValueHostParameter Copy(SqlExpr identifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        TdTopSetValueHostParameter copy = TdEmit.Instance.CreateTopSetValueHostParameter(Value.Copy(identifier, trackerTokenSource));
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Applies the replacer to the single child and wraps the result in a new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdEmit.Instance.CreateTopSetValueHostParameter(ctx.Apply<SqlHostParameterName>(Value));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdTopSetValueHostParameter, Builder>
    {
        protected override TdTopSetValueHostParameter CreateErrorNode(ref LocationInfo location)
        {
            return new TdTopSetValueHostParameter(ref location);
        }

        protected override TdTopSetValueHostParameter CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdTopSetValueHostParameter(text);
        }

        public override Builder CreateBuilder(TdTopSetValueHostParameter node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Exported as an ISerializerDelegate for MEF composition.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdTopSetValueHostParameter>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Writes only the name; CreateObject reads it back from that single position and uses the
        /// unvalidated constructor.
        /// </summary>
        protected override void WriteChildren(TdTopSetValueHostParameter node, SerializerContext ctx)
        {
            ctx.Write<SqlHostParameterName>(node.Value);
        }

        protected override TdTopSetValueHostParameter CreateObject(SerializerContext ctx)
        {
            return new TdTopSetValueHostParameter((SqlHostParameterName)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Mutable counterpart that holds the name either as a node or as a nested builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdTopSetValueHostParameter>
    {
        private BaseBuilder.Member<SqlHostParameterName> value;

        /// <summary>
        /// An origin only seeds the name; unlike the TdTopSetQuantifier builder, BuildImpl does not
        /// use the origin again.
        /// </summary>
        public Builder(TdTopSetValueHostParameter origin = null) : base(origin)
        {
            if (origin is not null)
            {
                value.Value = origin.Value;
            }
        }

        public override int TypeId => TdConstants.TopSetValueHostParameter;

        public SqlHostParameterName Value
        {
            get => value.Value;
            // Null is refused here; a name that was never set shows up instead when BuildImpl
            // runs.
            set => this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
        }

        /// <summary>
        /// Passes the name member by reference, together with factory, to the base GetBuilder, so
        /// the returned nested builder is tied to this field.
        /// </summary>
        public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlHostParameterName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlHostParameterName, TNode, TBuilder>(factory, ref value);
        }

        public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlHostParameterName
        {
            value.SetBuilder((IAstBuilder<SqlHostParameterName>)builder, this);
        }

        /// <summary>
        /// The ref-returning lambda lets the proxy read and write this builder's name field in
        /// place.
        /// </summary>
        public MemberProxy<SqlHostParameterName> GetValueSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlHostParameterName>(this, (Builder builder) => ref builder.value);
        }

        /// <summary>
        /// Always builds a new node from the current name through TdEmit, whether or not there is
        /// an origin. A missing name's ArgumentNullException is rethrown as the builder's
        /// missing-member exception.
        /// </summary>
        protected override TdTopSetValueHostParameter BuildImpl()
        {
            try
            {
                return TdEmit.Instance.TopSetValueHostParameter(value.GetValue());
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
