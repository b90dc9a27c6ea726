/*
 * Represents a count aggregation node with a required output name and an optional field name, both
 * stored in the DrAggregation base. The field name is carried as an Option, so every copy, slot,
 * serializer and builder path treats an absent field name separately from a present one. The
 * internal constructors validate only the output name. CopyAggregation lets code that holds the
 * base type copy this node and still get a DrCountAggregation back. The nested serializer and
 * Builder follow the same write, read and build order as the node itself.
 */
namespace Miberia.Druid.Sql.Ast;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

[ExcludeFromCodeCoverage]
public class DrCountAggregation : DrAggregation
{
    public const string NodeName = "CountAggregation";
    /// <summary>
    /// Only outputName is validated; fieldName is an Option that may be empty, so it passes through
    /// unchecked.
    /// </summary>
    internal DrCountAggregation(Miberia.AnsiSql.AST.SqlExpr outputName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> fieldName)
        : this(MemberValidation(outputName) ? outputName : default, fieldName, 0)
    {
    }
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr outputName)
    {
        if (outputName is null) throw new System.ArgumentNullException(nameof(OutputName), "DrCountAggregation must not contain null members.");
        return true;
    }
    /// <summary>
    /// The filler must be 0 per the assert, and this overload skips MemberValidation; the
    /// serializer uses it directly.
    /// </summary>
    protected DrCountAggregation(Miberia.AnsiSql.AST.SqlExpr outputName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> fieldName, int __filler)
        : base(outputName, fieldName, 0)
    {
        System.Diagnostics.Debug.Assert(((__filler == 0) && (outputName != null)));
    }
    internal DrCountAggregation(Miberia.AnsiSql.AST.SqlExpr outputName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> fieldName, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(outputName) ? outputName : default, fieldName)
    {
    }
    /// <summary>
    /// The trailing true in the assert stands for the optional field name, which needs no check.
    /// </summary>
    protected DrCountAggregation(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr outputName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr> fieldName)
        : base(ref locationInfo, outputName, fieldName)
    {
        System.Diagnostics.Debug.Assert(((true && (outputName != null)) && true));
    }
    /// <summary>
    /// Builds an error node with no members; isError is passed through to the base.
    /// </summary>
    protected DrCountAggregation(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }
    protected internal DrCountAggregation(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {
    }
    /// <summary>
    /// Builds an error node from a location alone, always flagged as an error.
    /// </summary>
    protected internal DrCountAggregation(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }
    protected DrCountAggregation(Zenletia.Common.AST.PlainAtom node)
        : base(node)
    {
    }
    protected override int AstType => DrConstants.CountAggregation;
    /// <summary>
    /// Slot 0 is OutputName, and slot 1 is filled by the Option itself, which decides how an absent
    /// field name appears.
    /// </summary>
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        if (index == 0)
        {
            return slot.Fill(OutputName);
        }
        if (index == 1)
        {
            return FieldName.Fill(ref slot);
        }
        throw new System.ArgumentException("Index out of bounds");
    }
    protected override int SlotCount => 2;
    private static NodeFactory factory;
    /// <summary>
    /// The factory is created on first read and cached; new hides the base member of the same name.
    /// </summary>
    public static new Zenletia.Common.AST.Factory<DrCountAggregation, DrCountAggregation.Builder> Factory => factory ?? (factory = new NodeFactory());
    /// <summary>
    /// Forwards to Copy so that base-level copying returns this concrete type.
    /// </summary>
    protected override DrAggregation CopyAggregation(Miberia.AnsiSql.AST.SqlExpr outputName, System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr>> fieldName, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(outputName, fieldName, trackerTokenSource);
    }
    /// <summary>
    /// fieldName is a nullable Option so that "not given" differs from "given but empty": omitting
    /// it keeps FieldName, while passing an Option without a value clears it and still keeps
    /// OutputName.
    /// </summary>
    public DrCountAggregation Copy(Miberia.AnsiSql.AST.SqlExpr outputName = null, System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr>> fieldName = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        DrCountAggregation result = DrEmit.Instance.CreateCountAggregation(outputName ?? OutputName, fieldName.HasValue ? fieldName.Value : FieldName);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // The replacer is applied to the Option as a whole rather than to its inner expression.
        return DrEmit.Instance.CreateCountAggregation(ctx.Apply(OutputName), ctx.Apply(FieldName));
    }
    /// <summary>
    /// Returned as the serializer Key to identify this node type.
    /// </summary>
    private const long uniqueKey = 639276723716732028L;
    private class NodeFactory : Zenletia.Common.AST.Factory<DrCountAggregation, DrCountAggregation.Builder>
    {
        protected override DrCountAggregation CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new DrCountAggregation(ref location);
        }
        protected override DrCountAggregation CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new DrCountAggregation(text);
        }
        public override DrCountAggregation.Builder CreateBuilder(DrCountAggregation node)
        {
            return new DrCountAggregation.Builder(node);
        }
    }
    /// <summary>
    /// Exported for composition so that the serialization framework can find it as an
    /// ISerializerDelegate.
    /// </summary>
    [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DrCountAggregation>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(DrCountAggregation node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // OutputName is written first as a plain node, then the Option serializes itself;
            // CreateObject reads them back in the same order.
            ctx.Write(node.OutputName);
            node.FieldName.Serialize(ctx);
        }
        protected override DrCountAggregation CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Left-to-right argument evaluation reads outputName before the Option, matching
            // WriteChildren.
            return new DrCountAggregation((Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr>.Read(ctx), 0);
        }
    }
    public class Builder : Zenletia.Common.AST.CompoundBuilder<DrCountAggregation>
    {
        /// <summary>
        /// FieldName is copied only when the origin's Option holds a value, so an absent field name
        /// leaves the member unset.
        /// </summary>
        public Builder(DrCountAggregation origin = null) : base(origin)
        {
            if (origin is not null)
            {
                outputName.Value = origin.OutputName;
                if (origin.FieldName.HasValue)
                {
                    fieldName.Value = origin.FieldName.Value;
                }
            }
        }
        public override int TypeId => DrConstants.CountAggregation;
        private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> outputName;
        public Miberia.AnsiSql.AST.SqlExpr OutputName
        {
            get
            {
                return outputName.Value;
            }
            set
            {
                // Null is rejected, because the output name is required.
                outputName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "OutputName value can't be null."), this);
            }
        }
        /// <summary>
        /// Gets a nested builder for the output name from factory, bound to the member by ref.
        /// </summary>
        public TBuilder GetOutputNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref outputName);
        }
        public void SetOutputNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
        {
            outputName.SetBuilder(builder, this);
        }
        public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetOutputNameSlot()
        {
            return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, b => ref b.outputName);
        }
        private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> fieldName;
        public Miberia.AnsiSql.AST.SqlExpr FieldName
        {
            get
            {
                return fieldName.Value;
            }
            set
            {
                // There is no null check, because the field name is optional.
                fieldName.SetValue(value, this);
            }
        }
        public TBuilder GetFieldNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            // Gets a nested builder for the field name, bound to the member by ref like the output
            // name.
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref fieldName);
        }
        public void SetFieldNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
        {
            fieldName.SetBuilder(builder, this);
        }
        public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetFieldNameSlot()
        {
            // The ref-returning lambda gives the proxy direct access to the fieldName member.
            return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, b => ref b.fieldName);
        }
        protected override DrCountAggregation BuildImpl()
        {
            if (Origin is not null)
            {
                // The field name comes from its nested builder if one is set, else from the stored
                // value; Option.New always supplies a value to Copy's nullable parameter, so Copy
                // never falls back to the origin's FieldName here.
                return Origin.Copy(outputName.GetValue(), Zenletia.Common.AST.Option.New(fieldName.Builder?.Build() ?? fieldName.Value), CopyTrackerToken);
            }
            try
            {
                // With no origin, the same builder-first choice applies, and a missing output name
                // surfaces as the missing-member exception.
                return DrEmit.Instance.CountAggregation(outputName.GetValue(), fieldName.Builder?.Build() ?? fieldName.Value);
            }
            catch (System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
