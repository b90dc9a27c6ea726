/*
 * Immutable syntax node for a timestamp type that holds a keyword token and an optional precision,
 * exposes both as two traversal slots, and reports the precision as its size. Copy, Replace and
 * the nested Builder all produce nodes through the shared SfEmit emitter. The internal
 * constructors reject a null keyword before delegating to protected constructors that store the
 * fields; the error constructors store nothing. The nested serializer writes the keyword and then
 * the precision under a fixed key, and reads them back in that same order.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.SnowFlake.Sql.Ast;
using ValueType = Miberia.AnsiSql.AST.SqlType;
using ValueSize = Miberia.AnsiSql.AST.SqlDataTypeSize;

public class SfTimestampLTZ : SfTimestampTime
{
    public readonly SfKeyword Timestamp_LTZ;
    public readonly Option<ValueSize> Precision;
    public new const string NodeName = "TimestampLTZ";
    private static NodeFactory factory;
    private const long uniqueKey = 637795730219163524L;

    /// <summary>
    /// Returns the stored precision as the size, read straight from the option's Value.
    /// </summary>
    public override ValueSize GetSize()
    {
        return this.Precision.Value;
    }

    [ExcludeFromCodeCoverage]
    internal SfTimestampLTZ(SfKeyword timestamp_LTZ, Option<ValueSize> precision)
        : this(MemberValidation(timestamp_LTZ) ? timestamp_LTZ : null, precision, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SfKeyword timestamp_LTZ)
    {
        if (timestamp_LTZ is null)
            throw new ArgumentNullException("Timestamp_LTZ", "SfTimestampLTZ must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SfTimestampLTZ(SfKeyword timestamp_LTZ, Option<ValueSize> precision, int __filler) : base(0)
    {
        Timestamp_LTZ = timestamp_LTZ;
        Precision = precision;
    }

    [ExcludeFromCodeCoverage]
    internal SfTimestampLTZ(SfKeyword timestamp_LTZ, Option<ValueSize> precision, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(timestamp_LTZ) ? timestamp_LTZ : null, precision)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfTimestampLTZ(ref LocationInfo locationInfo, SfKeyword timestamp_LTZ, Option<ValueSize> precision)
        : base(ref locationInfo, false)
    {
        Timestamp_LTZ = timestamp_LTZ;
        Precision = precision;
    }

    /// <summary>
    /// Error constructors assign no fields, so on such nodes Timestamp_LTZ is null and Precision
    /// keeps its default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfTimestampLTZ(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SfTimestampLTZ(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SfTimestampLTZ(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfTimestampLTZ(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.TimestampLTZ;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the keyword and slot 1 is the precision. These indexes must agree with
        // SlotCount of 2.
        if (index == 0)
            return slot.Fill((Atom)Timestamp_LTZ);
        if (index == 1)
            return Precision.Fill(ref slot);
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<SfTimestampLTZ, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public SfTimestampLTZ Copy(Option<ValueSize>? precision = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current precision, and any Option that is passed replaces it,
        // even an empty one. The keyword is always carried over.
        SfTimestampLTZ copy = SfEmit.Instance.CreateTimestampLTZ(Timestamp_LTZ, precision.HasValue ? precision.Value : Precision);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Both children pass through the replacer context before the node is rebuilt, so
        // replacements reach the keyword and the precision.
        return SfEmit.Instance.CreateTimestampLTZ(ctx.Apply<SfKeyword>(Timestamp_LTZ), ctx.Apply<ValueSize>(Precision));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfTimestampLTZ, Builder>
    {
        protected override SfTimestampLTZ CreateErrorNode(ref LocationInfo location)
        {
            return new SfTimestampLTZ(ref location);
        }

        protected override SfTimestampLTZ CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfTimestampLTZ(text);
        }

        public override Builder CreateBuilder(SfTimestampLTZ node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SfTimestampLTZ>
    {
        /// <summary>
        /// This fixed key tags serialized records as this node type.
        /// </summary>
        public override long Key => SfTimestampLTZ.uniqueKey;

        protected override void WriteChildren(SfTimestampLTZ node, SerializerContext ctx)
        {
            ctx.Write<SfKeyword>(node.Timestamp_LTZ);
            node.Precision.Serialize(ctx);
        }

        protected override SfTimestampLTZ CreateObject(SerializerContext ctx)
        {
            // Reads children in the order WriteChildren wrote them, keyword then precision. It
            // uses the filler constructor, so no null check runs on deserialized data.
            return new SfTimestampLTZ((SfKeyword)(object)ctx.Read(), Option<ValueSize>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfTimestampLTZ>
    {
        private BaseBuilder.Member<ValueSize> precision;

        public Builder(SfTimestampLTZ origin = null) : base(origin)
        {
            // The builder's precision is seeded only when the origin has one; otherwise it stays
            // unset.
            if (origin is not null && origin.Precision.HasValue)
                precision.Value = origin.Precision.Value;
        }

        public override int TypeId => SfConstants.TimestampLTZ;

        public ValueSize Precision
        {
            get => precision.Value;
            set => precision.SetValue(value, (BaseBuilder)this);
        }

        public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : ValueSize
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ValueSize, TNode, TBuilder>(factory, ref precision);
        }

        public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : ValueSize
        {
            precision.SetBuilder((IAstBuilder<ValueSize>)builder, (BaseBuilder)this);
        }

        public MemberProxy<ValueSize> GetPrecisionSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, ValueSize>(this,
                new BaseBuilder.MemberAccessor<ValueSize, Builder>(builder => ref builder.precision));
        }

        protected override SfTimestampLTZ BuildImpl()
        {
            // With an origin, the result is a copy of that origin. If a precision child builder is
            // set, its built result is used instead of the plain precision value.
            if (Origin is not null)
                return Origin.Copy((Option<ValueSize>)(((IBuilder<ValueSize>)precision.Builder)?.Build() ?? precision.Value), CopyTrackerToken);

            try
            {
                // Without an origin, only the precision and the comments are passed, so the
                // emitter's TimestampLTZ supplies the keyword itself.
                return SfEmit.Instance.TimestampLTZ(((IBuilder<ValueSize>)precision.Builder)?.Build() ?? precision.Value, Comments);
            }
            catch (ArgumentNullException exception)
            {
                // A null member reported by the emitter is rethrown as the builder's
                // missing-member error.
                throw GetMissingMemberException(exception);
            }
        }
    }
}
