/*
 * Immutable syntax node for a timestamp type that holds a keyword token and an optional precision.
 * It reports the ANSI Timestamp value type and uses the precision as its size. Copy, Replace and
 * the nested Builder create nodes through the shared SfEmit emitter. The internal constructors
 * reject a null keyword and then delegate to protected constructors that store the fields. The
 * nested serializer writes keyword then precision under a fixed key and reads them back in that
 * order.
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

public class SfTimestampNTZ : SfTimestampTime
{
    public readonly SfKeyword Timestamp_NTZ;
    public readonly Option<ValueSize> Precision;
    public new const string NodeName = "TimestampNTZ";
    private static NodeFactory factory;
    private const long uniqueKey = 637795730219168524L;

    /// <summary>
    /// Overrides the inherited value type so that this node reports the ANSI Timestamp type.
    /// </summary>
    public override ValueType Value => ValueType.Timestamp;

    public override ValueSize GetSize()
    {
        // Returns the stored precision as the size, read straight from the option's Value.
        return this.Precision.Value;
    }

    [ExcludeFromCodeCoverage]
    internal SfTimestampNTZ(SfKeyword timestamp_NTZ, Option<ValueSize> precision)
        : this(MemberValidation(timestamp_NTZ) ? timestamp_NTZ : null, precision, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SfKeyword timestamp_NTZ)
    {
        if (timestamp_NTZ is null)
            throw new ArgumentNullException("Timestamp_NTZ", "SfTimestampNTZ must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SfTimestampNTZ(SfKeyword timestamp_NTZ, Option<ValueSize> precision, int __filler) : base(0)
    {
        Timestamp_NTZ = timestamp_NTZ;
        Precision = precision;
    }

    [ExcludeFromCodeCoverage]
    internal SfTimestampNTZ(SfKeyword timestamp_NTZ, Option<ValueSize> precision, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(timestamp_NTZ) ? timestamp_NTZ : null, precision)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfTimestampNTZ(ref LocationInfo locationInfo, SfKeyword timestamp_NTZ, Option<ValueSize> precision)
        : base(ref locationInfo, false)
    {
        Timestamp_NTZ = timestamp_NTZ;
        Precision = precision;
    }

    /// <summary>
    /// Error constructors assign no fields, leaving Timestamp_NTZ null and Precision at its
    /// default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfTimestampNTZ(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SfTimestampNTZ(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SfTimestampNTZ(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfTimestampNTZ(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.TimestampNTZ;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the keyword and slot 1 is the precision. These indexes must agree with
        // SlotCount of 2.
        if (index == 0)
            return slot.Fill((Atom)Timestamp_NTZ);
        if (index == 1)
            return Precision.Fill(ref slot);
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<SfTimestampNTZ, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public SfTimestampNTZ Copy(Option<ValueSize>? precision = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current precision, while any Option that is passed replaces
        // it, including an empty one. The keyword is always reused.
        SfTimestampNTZ copy = SfEmit.Instance.CreateTimestampNTZ(Timestamp_NTZ, precision.HasValue ? precision.Value : Precision);
        // Links the original to its copy through the optional token source.
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Both children pass through the replacer context first, so replacements reach the keyword
        // and the precision of the rebuilt node.
        return SfEmit.Instance.CreateTimestampNTZ(ctx.Apply<SfKeyword>(Timestamp_NTZ), ctx.Apply<ValueSize>(Precision));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfTimestampNTZ, Builder>
    {
        protected override SfTimestampNTZ CreateErrorNode(ref LocationInfo location)
        {
            return new SfTimestampNTZ(ref location);
        }

        protected override SfTimestampNTZ CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfTimestampNTZ(text);
        }

        public override Builder CreateBuilder(SfTimestampNTZ node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SfTimestampNTZ>
    {
        /// <summary>
        /// This fixed key tags serialized records as this node type, and it differs from the LTZ
        /// node's key.
        /// </summary>
        public override long Key => SfTimestampNTZ.uniqueKey;

        protected override void WriteChildren(SfTimestampNTZ node, SerializerContext ctx)
        {
            ctx.Write<SfKeyword>(node.Timestamp_NTZ);
            node.Precision.Serialize(ctx);
        }

        protected override SfTimestampNTZ CreateObject(SerializerContext ctx)
        {
            // Reads back in the order written, keyword then precision, through the filler
            // constructor, so no null check runs here.
            return new SfTimestampNTZ((SfKeyword)(object)ctx.Read(), Option<ValueSize>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfTimestampNTZ>
    {
        private BaseBuilder.Member<ValueSize> precision;

        public Builder(SfTimestampNTZ origin = null) : base(origin)
        {
            // The precision is seeded from the origin only when the origin has one.
            if (origin is not null && origin.Precision.HasValue)
                precision.Value = origin.Precision.Value;
        }

        public override int TypeId => SfConstants.TimestampNTZ;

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

        protected override SfTimestampNTZ BuildImpl()
        {
            // With an origin, the result copies it. A set precision child builder is built and
            // takes priority over the plain precision value.
            if (Origin is not null)
                return Origin.Copy((Option<ValueSize>)(((IBuilder<ValueSize>)precision.Builder)?.Build() ?? precision.Value), CopyTrackerToken);

            try
            {
                // Only the precision and the comments are passed here, so the emitter's
                // TimestampNTZ supplies the keyword.
                return SfEmit.Instance.TimestampNTZ(((IBuilder<ValueSize>)precision.Builder)?.Build() ?? precision.Value, Comments);
            }
            catch (ArgumentNullException exception)
            {
                // A null member reported by the emitter surfaces as the builder's missing-member
                // error.
                throw GetMissingMemberException(exception);
            }
        }
    }
}
