/*
 * Represents an approximate count-distinct aggregation in a Druid SQL syntax tree. It carries a
 * mandatory output-name expression and an optional field expression. Construction goes through
 * constructors that null-check the output name, through DrEmit, or through the nested Builder. The
 * two children are exposed in a fixed slot order, which the MEF-exported serializer also uses.
 * Copy, CopyAggregation and Replace hand back nodes made by DrEmit, and Copy also records the
 * result with TrackCopy.
 */
namespace Miberia.Druid.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using static DrConstants;
    [ExcludeFromCodeCoverage]
    public class DrApproxCountDistinctAggregation : DrAggregation
    {
    public const string NodeName = "ApproxCountDistinctAggregation";
    #region Constructors

    /// <summary>
    /// The null check on outputName sits in the chained call's argument, so it runs before any
    /// base-class construction. fieldName goes through unchecked, and an empty Option is allowed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal DrApproxCountDistinctAggregation(SqlExpr outputName, Option<SqlExpr> fieldName)
        :this(MemberValidation(outputName) ? outputName : null,
fieldName,
0)
    {
    }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr outputName)
    {
        // The result is "OutputName" when the output name is null, otherwise null. That value
        // becomes the ArgumentNullException's parameter name.
        var errorMember =
            (outputName == null) ? "OutputName" :
            null;
        if(errorMember != null)
        {
            throw new System.ArgumentNullException(errorMember, "DrApproxCountDistinctAggregation must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Hands both members to the base class without validation; the trailing int only makes this
    /// overload distinct. CreateObject in the serializer uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DrApproxCountDistinctAggregation(SqlExpr outputName, Option<SqlExpr> fieldName, int __filler)
        : base(outputName, fieldName,0)
    { }

    /// <summary>
    /// Validates the output name like the two-argument overload does, then forwards the location to
    /// the location-aware base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal DrApproxCountDistinctAggregation(SqlExpr outputName, Option<SqlExpr> fieldName, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(outputName) ? outputName : null, fieldName)
    { }

    [ExcludeFromCodeCoverage]
    protected DrApproxCountDistinctAggregation(ref LocationInfo locationInfo, SqlExpr outputName, Option<SqlExpr> fieldName)
        : base(ref locationInfo, outputName, fieldName)
    { }

    [ExcludeFromCodeCoverage]
    protected DrApproxCountDistinctAggregation(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    { }

    [ExcludeFromCodeCoverage]
    protected internal DrApproxCountDistinctAggregation(Sequence<PlainAtom> text)
        : base(text)
    { }

    /// <summary>
    /// Builds a location-only node flagged as an error. NodeFactory uses it when it has to create
    /// an error node from a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DrApproxCountDistinctAggregation(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    { }
[ExcludeFromCodeCoverage]
    protected DrApproxCountDistinctAggregation(PlainAtom node)
        : base(node)
    { }
    #endregion

    #region Atom members

    [ExcludeFromCodeCoverage]
    protected override int AstType => DrConstants.ApproxCountDistinctAggregation;

    #endregion

    #region Compound members

    /// <summary>
    /// Index 0 returns OutputName and index 1 returns FieldName, whose Option fills the slot
    /// itself. Other indices throw an ArgumentException, so this mapping and SlotCount must change
    /// together.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if(index == 0)
            return slot.Fill(OutputName); 
        if(index == 1)
            return FieldName.Fill(ref slot); 
        throw new System.ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    #endregion

    #region Factory

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<DrApproxCountDistinctAggregation, Builder>
    {
        protected override DrApproxCountDistinctAggregation CreateErrorNode(ref LocationInfo location)
        {
            return new DrApproxCountDistinctAggregation(ref location);
        }

        protected override DrApproxCountDistinctAggregation CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new DrApproxCountDistinctAggregation(text);
        }

    public override Builder CreateBuilder(DrApproxCountDistinctAggregation node)
    {
        return new Builder(node);
    }
    }

    /// <summary>
    /// The first access creates the NodeFactory and stores it in the static field. Every later
    /// access reuses that stored instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<DrApproxCountDistinctAggregation, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    private static NodeFactory factory;

    #endregion

    #region Serializer definition

    /// <summary>
    /// MEF discovers this class as an ISerializerDelegate through the Export attribute.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<DrApproxCountDistinctAggregation>
    {
        const long uniqueKey = 639276723716726055L;
        public override long Key => uniqueKey;

        /// <summary>
        /// The field is written through its Option's own Serialize, so an absent field is handled
        /// by the Option type.
        /// </summary>
        protected override void WriteChildren(DrApproxCountDistinctAggregation node, SerializerContext ctx)
        {
            ctx.Write(node.OutputName);
            node.FieldName.Serialize(ctx);
        }

        /// <summary>
        /// Reads the output name, then the Option, matching the write order. It goes through the
        /// unchecked constructor, so MemberValidation is not run here.
        /// </summary>
        protected override DrApproxCountDistinctAggregation CreateObject(SerializerContext ctx)
        {
            return new DrApproxCountDistinctAggregation((SqlExpr)ctx.Read(), Option<SqlExpr>.Read(ctx), 0);
        }
    }

    #endregion
    #region AST class builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<DrApproxCountDistinctAggregation>
    {
        #region Constructors

        /// <summary>
        /// Copies the origin's output name, and copies the field only when the origin actually has
        /// one.
        /// </summary>
        public Builder(DrApproxCountDistinctAggregation origin = null)
            : base(origin)
        {
            if(origin != null)
            {
                this.outputName.Value = origin.OutputName;
                if(origin.FieldName.HasValue)
                {
                    this.fieldName.Value = origin.FieldName.Value;
                }
            }
        }
        #endregion

        public override int TypeId => DrConstants.ApproxCountDistinctAggregation;

        public SqlExpr OutputName
        {
            get { return this.outputName.Value; }
            // The throw expression rejects null as soon as it is assigned.
            set { this.outputName.SetValue(value ?? throw new System.ArgumentNullException("value", "OutputName value can't be null."), this); }
        }

        public TBuilder GetOutputNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
           where TNode : SqlExpr
           where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.outputName);
        }

        public void SetOutputNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            this.outputName.SetBuilder(builder, this);
        }
        public MemberProxy<SqlExpr> GetOutputNameSlot() { return CreateMemberProxy(this, (builder) => ref builder.outputName); }

        public SqlExpr FieldName
        {
            get { return this.fieldName.Value; }
            // Null is accepted here because the field is optional.
            set { this.fieldName.SetValue(value, this); }
        }

        public TBuilder GetFieldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
           where TNode : SqlExpr
           where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.fieldName);
        }

        public void SetFieldNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            this.fieldName.SetBuilder(builder, this);
        }
        public MemberProxy<SqlExpr> GetFieldNameSlot() { return CreateMemberProxy(this, (builder) => ref builder.fieldName); }

        /// <summary>
        /// When the builder came from an existing node, the result is that node's Copy, so the
        /// tracker token is carried over. A field builder, if one is set, wins over the stored
        /// field value. With no origin, DrEmit creates the node. A resulting ArgumentNullException
        /// is rethrown through GetMissingMemberException, and only this branch has that catch.
        /// </summary>
        protected override DrApproxCountDistinctAggregation BuildImpl()
        {
            if(this.Origin != null)
            {
                return this.Origin.Copy(
                    outputName.GetValue(), 
                   Zenletia.Common.AST.Option.New<SqlExpr>(this.fieldName.Builder?.Build() ?? this.fieldName.Value), 
                    CopyTrackerToken);
            }
            try
            {
                return DrEmit.Instance.ApproxCountDistinctAggregation(
                    outputName: outputName.GetValue(), 
                   fieldName: this.fieldName.Builder?.Build() ?? this.fieldName.Value);
            }
            catch(System.ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }

        #region Members

        Member<SqlExpr> outputName;

        Member<SqlExpr> fieldName;
        #endregion
    }

    #endregion

    #region Other members

        /// <summary>
        /// Routes the base-class copy hook to the typed Copy, so the copy keeps this class's type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override DrAggregation CopyAggregation(SqlExpr outputName, Option<SqlExpr>? fieldName, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(outputName, fieldName, trackerTokenSource);
        }

    /// <summary>
    /// Copies the DrApproxCountDistinctAggregation replacing non-null members by the respective parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public DrApproxCountDistinctAggregation Copy(SqlExpr outputName = null, Option<SqlExpr>? fieldName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Null parameters fall back to the current members. For example, passing only a new output
        // name keeps the existing FieldName, while passing an Option without a value removes it.
        var copy = DrEmit.Instance.CreateApproxCountDistinctAggregation(outputName ?? OutputName, fieldName ?? FieldName);
        // Registers the new node with the given tracker token source, which may be null by
        // default.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from the ctx-applied OutputName and FieldName.
            return DrEmit.Instance.CreateApproxCountDistinctAggregation(
outputName: ctx.Apply(this.OutputName), 
fieldName: ctx.Apply(this.FieldName));
        }

    #endregion
    }
}
