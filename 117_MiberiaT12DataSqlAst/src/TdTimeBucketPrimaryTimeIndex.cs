/*
 * Models the TIMEBUCKET option of a PRIMARY TIME INDEX as an immutable syntax node with two
 * children: the hours keyword and a precision size. Because it implements
 * ITdOptionPrimaryTimeIndex, it can sit in the option sequence of TdPrimaryTimeIndex. GetSlot, the
 * Serializer, Copy and Replace all handle the children in the order Hours, then Precision. The
 * nested Builder exposes only Precision, so Hours is never changed through Copy or the Builder; it
 * is either kept from the origin or supplied by TdEmit.Instance.TimeBucketPrimaryTimeIndex.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast;


/// <summary>
/// Represents TIMEBUCKET option in PRIMARY TIME INDEX definition.
/// Matches grammar: TIMEBUCKET (hours PRECISION)
/// This is specified within the options of a PRIMARY TIME INDEX constraint.
/// </summary>
public class TdTimeBucketPrimaryTimeIndex : TdCompound, ITdOptionPrimaryTimeIndex
{
    /// <summary>
    /// The keyword read as the hours part of TIMEBUCKET (hours PRECISION).
    /// </summary>
    public readonly TdKeyword Hours;
    /// <summary>
    /// The size node that holds the precision value.
    /// </summary>
    public readonly SqlDataTypeSize Precision;

    public const string NodeName = "TimeBucketPrimaryTimeIndex";

    /// <summary>
    /// Both children are checked inside the this(...) argument list before assignment; if both are
    /// null, the exception names "Hours" because it is tested first.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdTimeBucketPrimaryTimeIndex(TdKeyword hours, SqlDataTypeSize precision) : this(
       hours == null || precision == null ? throw new ArgumentNullException(
                     hours == null ? "Hours" : precision == null ? "Precision" : null, "TdTimeBucketPrimaryTimeIndex must not contain null members.") : hours,
                     precision,
                     0)
    {
        
    }

    /// <summary>
    /// The int parameter only selects this non-validating overload, which Serializer.CreateObject
    /// calls with 0.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdTimeBucketPrimaryTimeIndex(TdKeyword hours, SqlDataTypeSize precision, int __filler):
            base(0)
    {
        Hours = hours;
        Precision = precision;
    }

    /// <summary>
    /// Same null check as the two-argument constructor, with the location forwarded to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdTimeBucketPrimaryTimeIndex(TdKeyword hours, SqlDataTypeSize precision, ref LocationInfo locationInfo) : this(
        ref locationInfo,
         hours == null || precision == null ? throw new System.ArgumentNullException(hours == null ? "Hours" : precision == null ? "Precision" : null, "TdTimeBucketPrimaryTimeIndex must not contain null members.") : hours, precision)
    {
    }

    /// <summary>
    /// Passes false as the error flag, in contrast to the error constructor below.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdTimeBucketPrimaryTimeIndex(
        ref LocationInfo locationInfo,
        TdKeyword hours, SqlDataTypeSize precision)
        : base(ref locationInfo, false)
    {
        Hours = hours;
        Precision = precision;
    }

    /// <summary>
    /// Leaves Hours and Precision null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdTimeBucketPrimaryTimeIndex(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        
    }

    /// <summary>
    /// Error node from raw text; both children stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdTimeBucketPrimaryTimeIndex(Sequence<PlainAtom> text):
        base(text)
    {
    }

    /// <summary>
    /// Error node at a location; NodeFactory creates error nodes through this constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdTimeBucketPrimaryTimeIndex(ref LocationInfo locationInfo) :
        base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Built from a PlainAtom, with no child fields assigned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdTimeBucketPrimaryTimeIndex(PlainAtom node)
        : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.TimeBucketPrimaryTimeIndex;

    /// <summary>
    /// Slot 0 is Hours and slot 1 is Precision; any other index throws, which keeps GetSlot
    /// consistent with SlotCount.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(this.Hours);
            case 1:
                return slot.Fill(this.Precision);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases in GetSlot.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdTimeBucketPrimaryTimeIndex, Builder>
    {
        /// <summary>
        /// Error nodes carry no children, only a location or text.
        /// </summary>
        protected override TdTimeBucketPrimaryTimeIndex CreateErrorNode(ref LocationInfo location)
        {
            return new TdTimeBucketPrimaryTimeIndex(ref location);
        }

        protected override TdTimeBucketPrimaryTimeIndex CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdTimeBucketPrimaryTimeIndex(text);
        }

        public override Builder CreateBuilder(TdTimeBucketPrimaryTimeIndex node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Created on first access to Factory and then reused.
    /// </summary>
    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdTimeBucketPrimaryTimeIndex, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Hours is always taken from this node; a null precision keeps the current one. TrackCopy
    /// links the copy to the optional tracker source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdTimeBucketPrimaryTimeIndex Copy(SqlDataTypeSize precision = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        TdTimeBucketPrimaryTimeIndex copy = TdEmit.Instance.CreateTimeBucketPrimaryTimeIndex(this.Hours, precision ?? this.Precision);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Both children pass through the replacer context before the node is rebuilt.
        return TdEmit.Instance.CreateTimeBucketPrimaryTimeIndex(ctx.Apply(this.Hours), ctx.Apply(this.Precision));
    }

    /// <summary>
    /// Serializer class for deserialization of the node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdTimeBucketPrimaryTimeIndex>
    {
        public override long Key
        {
            get { return TdTimeBucketPrimaryTimeIndex.uniqueKey; }
        }

        /// <summary>
        /// Writes Hours and then Precision, which is the same order CreateObject reads them in.
        /// </summary>
        protected override void WriteChildren(TdTimeBucketPrimaryTimeIndex node, SerializerContext ctx)
        {
            ctx.Write(node.Hours);
            ctx.Write(node.Precision);
        }

        protected override TdTimeBucketPrimaryTimeIndex CreateObject(SerializerContext ctx)
        {
            // Arguments are evaluated left to right, so the first Read yields Hours and the second
            // Precision; the trailing 0 skips the null check.
            return new TdTimeBucketPrimaryTimeIndex((TdKeyword)ctx.Read(), (SqlDataTypeSize)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// The value that Serializer.Key returns for this node type.
    /// </summary>
    private const long uniqueKey = 639276723624083335L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdTimeBucketPrimaryTimeIndex>
    {
        /// <summary>
        /// Holds either a plain precision value or a nested builder; BuildImpl prefers the
        /// builder's result.
        /// </summary>
        BaseBuilder.Member<SqlDataTypeSize> precision;

        public Builder(TdTimeBucketPrimaryTimeIndex origin = null) :
            base(origin)
        {
            if (origin != null)
            {
                // The builder copies only Precision from the origin, because Hours has no builder
                // member.
                this.precision.Value = origin.Precision;
            }
        }

        public override int TypeId { get { return TdConstants.TimeBucketPrimaryTimeIndex; } }

        public SqlDataTypeSize Precision
        {
            get { return precision.Value; }
            // Unlike the optional name in the index builder, precision is required, so a null
            // assignment throws right away instead of failing later at build time.
            set { precision.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Precision value can't be null."), this); }
        }

        /// <summary>
        /// Gets a builder associated with the Precision property.
        /// </summary>
        /// <typeparam name="TNode">Type of the node for which to get the builder.</typeparam>
        /// <typeparam name="TBuilder">Type of the builder.</typeparam>
        /// <param name="factory">Builder factory.</param>
        /// <returns>A builder.</returns>
        public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlDataTypeSize where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder<SqlDataTypeSize, TNode, TBuilder>(factory, ref this.precision);
        }

        /// <summary>
        /// Sets a builder for the Precision member.
        /// </summary>
        /// <typeparam name="TNode">Type of the node for which the builder is being set.</typeparam>
        /// <param name="builder">A builder.</param>
        public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlDataTypeSize
        {
            this.precision.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a proxy object for the slot associated with the Precision member.
        /// </summary>
        /// <returns>A <see cref="MemberProxy"/> instance.</returns>
        public MemberProxy<SqlDataTypeSize> GetPrecisionSlot()
        {
            // The ref-returning lambda lets the proxy act on this builder's own precision member.
            return CreateMemberProxy<Builder, SqlDataTypeSize>(this, (Builder builder) => ref builder.precision);
        }

        protected override TdTimeBucketPrimaryTimeIndex BuildImpl()
        {
            if (Origin != null)
            {
                // With an origin, Copy keeps the origin's Hours and uses the built or stored
                // precision.
                return Origin.Copy(precision.Builder?.Build() ?? precision.Value, this.CopyTrackerToken);
            }
            try
            {
                // Without an origin, only precision and comments are passed, so the hours keyword
                // comes from TdEmit.Instance.TimeBucketPrimaryTimeIndex. If precision was never
                // set, null is passed here.
                return TdEmit.Instance.TimeBucketPrimaryTimeIndex(precision.Builder?.Build() ?? precision.Value, this.Comments);
            }
            catch (ArgumentNullException e)
            {
                // An ArgumentNullException from construction is turned into the builder's
                // missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
}
