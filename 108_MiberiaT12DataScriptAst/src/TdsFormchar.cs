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
/// Syntax node for the FORMCHAR command. Its children, in slot, serialization and Replace order,
/// are the optional Point, the optional Set, the required Formchar keyword and the optional Value.
/// </summary>
[Category("BTEQ", true)]
[GrammarElement("FORMCHAR")]
public class TdsFormchar : TdsStatWithSet, IBteqAst
{
    /// <summary>
    /// Formchar is the only required member. MemberValidation rejects null for it, while the other
    /// members are Options that may be empty.
    /// </summary>
    public readonly TdsKeyword Formchar;
    public readonly Option<TdsKeywordOrNumber> Value;
    public const string NodeName = "Formchar";
    private static NodeFactory factory;
    /// <summary>
    /// This key identifies this node type to the serializer. Changing it stops data already written
    /// under the old key from reaching this serializer.
    /// </summary>
    private const long uniqueKey = 639276723738589075L;

    /// <summary>
    /// Validation method for constructor parameters.
    /// </summary>
    private static bool MemberValidation(TdsKeyword formchar)
    {var tmpString = (formchar is null) ? NodeName : null;
        // The exception uses NodeName as the parameter name, not "formchar". BuildImpl turns this
        // exception into the builder's missing-member exception.
        if (tmpString != null) { throw new ArgumentNullException(tmpString, "TdsFormchar must not contain null members."); }

        return true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdsFormchar"/> class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsFormchar(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword formchar, Option<TdsKeywordOrNumber> value) : this(MemberValidation(formchar) ? point : default, set, formchar, value, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsFormchar(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword formchar, Option<TdsKeywordOrNumber> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(formchar) ? point : default, set, formchar, value) { }

    protected TdsFormchar(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword formchar, Option<TdsKeywordOrNumber> value, int __filler)
        : base(point, set, 0)
    {
        // The unused int only separates this overload from the located one. Deserialization uses
        // this overload, and it assigns the members without calling MemberValidation itself.
        this.Formchar = formchar;
        this.Value = value;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdsFormchar"/> class.
    /// </summary>
    protected TdsFormchar(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword formchar, Option<TdsKeywordOrNumber> value)
        : base(ref locationInfo, point, set)
    {
        this.Formchar = formchar;
        this.Value = value;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdsFormchar"/> class, that represents a syntax error.
    /// </summary>
    protected TdsFormchar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdsFormchar"/> class, that represents unparsed content.
    /// </summary>
    protected internal TdsFormchar(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TdsFormchar"/> class that represents a syntax error with only the location info.
    /// This should only be used internally by Mapper.
    /// </summary>
    protected internal TdsFormchar(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    protected TdsFormchar(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Gets the node type.
    /// </summary>
    protected override int AstType => TdsConstants.Formchar;

    /// <summary>
    /// Gets the indicated child node.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => this.Point.Fill(ref slot),
            1 => this.Set.Fill(ref slot),
            2 => slot.Fill(this.Formchar),
            3 => this.Value.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };

    /// <summary>
    /// Gets the maximum slot count of <see cref="TdsFormchar"/> nodes.
    /// </summary>
    protected override int SlotCount => 4;

    /// <summary>
    /// Gets the unique <see cref="TdsFormchar"/> factory.
    /// </summary>
    public static Factory<TdsFormchar, Builder> Factory
    {
        // The factory is created on first access and reused after that.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
    {
        // Passing null to Copy keeps the current child. For point and set, true puts in a fresh
        // token and false drops the child. Null for value keeps Value as it is.
        return this.Copy(point, set, null , trackerTokenSource);
    }

    protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
    {
        // Only Point can change here, because null set and value keep those children.
        return this.Copy(point, null , null , trackerTokenSource);
    }

    /// <summary>
    /// Creates an equivalent node with some children replaced.
    /// </summary>
    /// <param name="point">The replacement for the <see cref="Point"/> node.</param>
    /// <param name="set">The replacement for the <see cref="Set"/> node.</param>
    /// <param name="value">The replacement for the <see cref="Value"/> node.</param>
    /// <param name="trackerTokenSource">Specifies the <see cref="IVisitor"/> that is invoking this <see cref="Copy"/> request, or null to avoid tracking.</param>
    /// <returns>The equivalent node with the desired children replaced.</returns>
    public TdsFormchar Copy(bool? point = default , bool? set = default , Option<TdsKeywordOrNumber>? value = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {var result = TdsEmit.Instance.CreateFormchar(
            point == null ? Point : point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty,
            set == null ? Set : set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : Option.Empty,
            this.Formchar,
            value == null ? this.Value : value.Value

        );
        // The copy is linked to this node only when a tracker source is given. Passing null skips
        // tracking.
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Every child goes through the context, Formchar included, so a replacement can substitute the
    /// required keyword as well.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdsEmit.Instance.CreateFormchar(
            ctx.Apply(this.Point),
            ctx.Apply(this.Set),
            ctx.Apply(this.Formchar),
            ctx.Apply(this.Value)
        );
    }

    /// <summary>
    /// Error nodes come from the location-only or unparsed-text constructors and carry no members.
    /// </summary>
    private class NodeFactory : Factory<TdsFormchar, Builder>
    {
        protected override TdsFormchar CreateErrorNode(ref LocationInfo location)
        {
            return new TdsFormchar(ref location);
        }
        protected override TdsFormchar CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdsFormchar(text);
        }

        public override Builder CreateBuilder(TdsFormchar node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Serializes/deserializes instances of <see cref="TdsFormchar"/>.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdsFormchar>
    {
        /// <summary>
        /// Gets the unique key used for serialization and deserialization.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// Children are written in slot order. CreateObject reads them back in the same order, so
        /// any change must be made in both methods.
        /// </summary>
        protected override void WriteChildren(TdsFormchar node, SerializerContext ctx)
        {
            node.Point.Serialize(ctx);
            node.Set.Serialize(ctx);
            ctx.Write(node.Formchar);
            node.Value.Serialize(ctx);
        }

        protected override TdsFormchar CreateObject(SerializerContext ctx)
        {
            var point = Option<TdsOperator>.Read(ctx);
            var set = Option<TdsKeyword>.Read(ctx);
            var formchar = (TdsKeyword)ctx.Read();
            var value = Option<TdsKeywordOrNumber>.Read(ctx);
            // The node is rebuilt through the filler overload, with the members exactly as read.
            return new TdsFormchar(point, set, formchar, value, 0);
        }
    }

    /// <summary>
    /// Represents a builder that constructs instances of <see cref="TdsFormchar"/>.
    /// </summary>
    public class Builder : CompoundBuilder<TdsFormchar>
    {
        
        /// <summary>
        /// A null flag means "not specified". With an origin, Copy keeps that child. Without one,
        /// the emitter gets null.
        /// </summary>
        private bool? point;
        private bool? set;
        private BaseBuilder.Member<TdsKeywordOrNumber> value;

        /// <summary>
        /// Initializes a new instance of the <see cref="Builder"/> class.
        /// </summary>
        public Builder(TdsFormchar origin = null)
            : base(origin)
        {
            // Only children present in the origin are recorded. For example, an origin with Set
            // and no Point gives set = true and point = null.
            if (origin == null) return;
            if (origin.Point.HasValue)
                this.point = origin.Point.HasValue;
            if (origin.Set.HasValue)
                this.set = origin.Set.HasValue;
            if (origin.Value.HasValue)
                this.value.Value = origin.Value.Value;
        }

        public override int TypeId => TdsConstants.Formchar;

        public bool? Point {
            get { return this.point; }
            set { this.point = value; this.SetModified(); }
        }
        public bool? Set {
            get { return this.set; }
            set { this.set = value; this.SetModified(); }
        }
        public TdsKeywordOrNumber Value {
            get { return this.value.Value; }
            set { this.value.SetValue(value, this); }
        }
        public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdsKeywordOrNumber where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // A nested builder stored in this member takes precedence over the plain Value when
            // building.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsKeywordOrNumber, TNode, TBuilder>(factory, ref this.value);
        }
        public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsKeywordOrNumber
        {
            this.value.SetBuilder(builder, this);
        }
        /// <summary>
        /// This gives slot-style access to the value member through a ref, not a copy.
        /// </summary>
        public MemberProxy<TdsKeywordOrNumber> GetValueSlot()
        {
            return CreateMemberProxy(this, m => ref m.value);
        }
        protected override TdsFormchar BuildImpl()
        {
            if (Origin != null)
                return Origin.Copy(this.point, this.set, Option.New<TdsKeywordOrNumber>(this.value.Builder?.Build() ?? this.value.Value), this.CopyTrackerToken);
            try
            { 
                return TdsEmit.Instance.Formchar(this.point, this.set, this.value.Builder?.Build() ?? this.value.Value, this.Comments);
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
