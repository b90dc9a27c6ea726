namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using SnowFlake.Common.Script.Ast;
    using System;
#pragma warning disable CS1591

/// <summary>
/// Syntax node for the FULLYEAR command. Its children, in slot, serialization and Replace order,
/// are the optional Point, the optional Set, the required Fullyear keyword and the optional
/// OnOrOff.
/// </summary>
[Category("BTEQ", true)]
[GrammarElement("FULLYEAR")]
public class TdsFullyear : TdsStatWithOnOrOFF
{
    /// <summary>
    /// This field sits between Set and OnOrOff, matching slot 2 in GetSlot and the serializer.
    /// </summary>
    [Compound.After("Set")]
    public TdsKeyword Fullyear;
    public const string NodeName = "Fullyear";
    private static NodeFactory factory;
    /// <summary>
    /// This key identifies this node type to the serializer. Changing it stops data already written
    /// under the old key from reaching this serializer.
    /// </summary>
    private const long uniqueKey = 639276723738592056L;

    /// <summary>
    /// Validation method for constructor parameters.
    /// </summary>
    private static bool MemberValidation(TdsKeyword fullyear)
    {var tmpString = (fullyear is null) ? NodeName : null;
        // The exception uses NodeName as the parameter name. BuildImpl turns this exception into
        // the builder's missing-member exception.
        if (tmpString != null) { throw new ArgumentNullException(tmpString, "TdsFullyear must not contain null members."); }

        return true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdsFullyear"/> class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsFullyear(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword fullyear, Option<TdsKeyword> onOrOff) : this(MemberValidation(fullyear) ? point : default, set, fullyear, onOrOff, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsFullyear(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword fullyear, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(fullyear) ? point : default, set, fullyear, onOrOff) { }

    protected TdsFullyear(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword fullyear, Option<TdsKeyword> onOrOff, int __filler)
        : base(point, set, onOrOff, 0)
    {
        // The unused int only separates this overload from the located one. Deserialization uses
        // this overload, and it assigns Fullyear without calling MemberValidation itself.
        this.Fullyear = fullyear;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdsFullyear"/> class.
    /// </summary>
    protected TdsFullyear(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword fullyear, Option<TdsKeyword> onOrOff)
        : base(ref locationInfo, point, set, onOrOff)
    {
        this.Fullyear = fullyear;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdsFullyear"/> class, that represents a syntax error.
    /// </summary>
    protected TdsFullyear(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdsFullyear"/> class, that represents unparsed content.
    /// </summary>
    protected internal TdsFullyear(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdsFullyear"/> class that represents a syntax error with only the location info.
    /// This should only be used internally by Mapper.
    /// </summary>
    protected internal TdsFullyear(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    protected TdsFullyear(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Gets the node type.
    /// </summary>
    protected override int AstType => TdsConstants.Fullyear;

    /// <summary>
    /// Gets the indicated child node.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => this.Point.Fill(ref slot),
            1 => this.Set.Fill(ref slot),
            2 => slot.Fill(this.Fullyear),
            3 => this.OnOrOff.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };

    /// <summary>
    /// Gets the maximum slot count of <see cref="TdsFullyear"/> nodes.
    /// </summary>
    protected override int SlotCount => 4;

    /// <summary>
    /// Gets the unique <see cref="TdsFullyear"/> factory.
    /// </summary>
    public static Factory<TdsFullyear, Builder> Factory
    {
        // The factory is created on first access and reused after that.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource)
    {
        // All three flags pass through. For each one, null keeps the child, true puts in a fresh
        // token and false drops it.
        return this.Copy(point, set, onOrOff, trackerTokenSource);
    }

    protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
    {
        // Null onOrOff keeps the current OnOrOff child.
        return this.Copy(point, set, null , trackerTokenSource);
    }

    protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
    {
        // Only Point can change here.
        return this.Copy(point, null , null , trackerTokenSource);
    }

    /// <summary>
    /// Creates an equivalent node with some children replaced.
    /// </summary>
    /// <param name="point">The replacement for the <see cref="Point"/> node.</param>
    /// <param name="set">The replacement for the <see cref="Set"/> node.</param>
    /// <param name="onOrOff">The replacement for the <see cref="OnOrOff"/> node.</param>
    /// <param name="trackerTokenSource">Specifies the <see cref="IVisitor"/> that is invoking this <see cref="Copy"/> request, or null to avoid tracking.</param>
    /// <returns>The equivalent node with the desired children replaced.</returns>
    public TdsFullyear Copy(bool? point = default , bool? set = default , bool? onOrOff = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {var result = TdsEmit.Instance.CreateFullyear(
            point == null ? Point : point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty,
            set == null ? Set : set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : Option.Empty,
            this.Fullyear,
            onOrOff == null ? this.OnOrOff : onOrOff.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.OnOrOff : Option.Empty

        );
        // The copy is linked to this node only when a tracker source is given.
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Every child goes through the context, including the required Fullyear keyword.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdsEmit.Instance.CreateFullyear(
            ctx.Apply(this.Point),
            ctx.Apply(this.Set),
            ctx.Apply(this.Fullyear),
            ctx.Apply(this.OnOrOff)
        );
    }

    private class NodeFactory : Factory<TdsFullyear, Builder>
    {
        protected override TdsFullyear CreateErrorNode(ref LocationInfo location)
        {
            return new TdsFullyear(ref location);
        }
        protected override TdsFullyear CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdsFullyear(text);
        }

        public override Builder CreateBuilder(TdsFullyear node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Serializes/deserializes instances of <see cref="TdsFullyear"/>.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdsFullyear>
    {
        /// <summary>
        /// Gets the unique key used for serialization and deserialization.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// Children are written in slot order. CreateObject reads them back in the same order, so
        /// any change must be made in both methods.
        /// </summary>
        protected override void WriteChildren(TdsFullyear node, SerializerContext ctx)
        {
            node.Point.Serialize(ctx);
            node.Set.Serialize(ctx);
            ctx.Write(node.Fullyear);
            node.OnOrOff.Serialize(ctx);
        }

        protected override TdsFullyear CreateObject(SerializerContext ctx)
        {
            var point = Option<TdsOperator>.Read(ctx);
            var set = Option<TdsKeyword>.Read(ctx);
            var fullyear = (TdsKeyword)ctx.Read();
            var onOrOff = Option<TdsKeyword>.Read(ctx);
            // The node is rebuilt through the filler overload, with the members exactly as read.
            return new TdsFullyear(point, set, fullyear, onOrOff, 0);
        }
    }

    /// <summary>
    /// Represents a builder that constructs instances of <see cref="TdsFullyear"/>.
    /// </summary>
    public class Builder : CompoundBuilder<TdsFullyear>
    {
        
        /// <summary>
        /// A null flag means "not specified". With an origin, Copy keeps that child. Without one,
        /// the emitter gets null.
        /// </summary>
        private bool? point;
        private bool? set;
        private bool? onOrOff;

        /// <summary>
        /// Initializes a new instance of the <see cref="Builder"/> class.
        /// </summary>
        public Builder(TdsFullyear origin = null)
            : base(origin)
        {
            // Only children present in the origin are recorded. For example, an origin with
            // OnOrOff and no Set gives onOrOff = true and set = null.
            if (origin == null) return;
            if (origin.Point.HasValue)
                this.point = origin.Point.HasValue;
            if (origin.Set.HasValue)
                this.set = origin.Set.HasValue;
            if (origin.OnOrOff.HasValue)
                this.onOrOff = origin.OnOrOff.HasValue;
        }

        public override int TypeId => TdsConstants.Fullyear;

        public bool? Point {
            get { return this.point; }
            set { this.point = value; this.SetModified(); }
        }
        public bool? Set {
            get { return this.set; }
            set { this.set = value; this.SetModified(); }
        }
        public bool? OnOrOff {
            get { return this.onOrOff; }
            set { this.onOrOff = value; this.SetModified(); }
        }
        protected override TdsFullyear BuildImpl()
        {
            if (Origin != null)
                return Origin.Copy(this.point, this.set, this.onOrOff, this.CopyTrackerToken);
            try
            { 
                return TdsEmit.Instance.Fullyear(this.point, this.set, this.onOrOff, this.Comments);
            }
            catch (ArgumentNullException exp)
            {
                // A missing required member is reported as the builder's missing-member exception
                // instead of a bare ArgumentNullException.
                throw GetMissingMemberException(exp);
            }
        }
    }
}
#pragma warning restore CS1591
}
