/*
 * Represents a filter node that holds two required expression children, a dimension and a value,
 * as an immutable tree node. The internal constructors reject a null child up front through
 * MemberValidation. The constructors used for error nodes carry only a location or raw text, and
 * the nested NodeFactory uses them. The node exposes its children to the tree framework through
 * numbered slots and copies or rewrites itself through DrEmit. It round-trips through a serializer
 * identified by a fixed key and offers a mutable Builder that either edits an existing node or
 * assembles a new one.
 */
namespace Miberia.Druid.Sql.Ast;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

[ExcludeFromCodeCoverage]
public class DrContainsFilter : DrFilter
{
    public const string NodeName = "ContainsFilter";
    public readonly Miberia.AnsiSql.AST.SqlExpr Dimension;
    public readonly Miberia.AnsiSql.AST.SqlExpr Value;
    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null argument throws
    /// ArgumentNullException before any base constructor runs; the ternary always yields dimension,
    /// because validation either returns true or throws.
    /// </summary>
    internal DrContainsFilter(Miberia.AnsiSql.AST.SqlExpr dimension, Miberia.AnsiSql.AST.SqlExpr value)
        : this(MemberValidation(dimension, value) ? dimension : default, value, 0)
    {
    }
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr dimension, Miberia.AnsiSql.AST.SqlExpr value)
    {
        // nameof on the fields reports the parameter as Dimension or Value, not the lowercase
        // argument names.
        if (dimension is null) throw new System.ArgumentNullException(nameof(Dimension), "DrContainsFilter must not contain null members.");
        if (value is null) throw new System.ArgumentNullException(nameof(Value), "DrContainsFilter must not contain null members.");
        return true;
    }
    /// <summary>
    /// The int parameter only separates this overload from the two-argument one, and callers pass
    /// 0, which the debug assert checks along with non-null children; this path skips
    /// MemberValidation, and the serializer calls it directly.
    /// </summary>
    protected DrContainsFilter(Miberia.AnsiSql.AST.SqlExpr dimension, Miberia.AnsiSql.AST.SqlExpr value, int __filler)
        : base(0)
    {
        System.Diagnostics.Debug.Assert(((__filler == 0) && (dimension != null)) && (value != null));
        Dimension = dimension;
        Value = value;
    }
    internal DrContainsFilter(Miberia.AnsiSql.AST.SqlExpr dimension, Miberia.AnsiSql.AST.SqlExpr value, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(dimension, value) ? dimension : default, value)
    {
    }
    /// <summary>
    /// The base is told the node is not an error, and the children are expected to have been
    /// validated already by the internal overload above.
    /// </summary>
    protected DrContainsFilter(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr dimension, Miberia.AnsiSql.AST.SqlExpr value)
        : base(ref locationInfo, false)
    {
        System.Diagnostics.Debug.Assert(((true && (dimension != null)) && (value != null)));
        Dimension = dimension;
        Value = value;
    }
    /// <summary>
    /// Builds an error node with no children; isError is passed through to the base unchanged.
    /// </summary>
    protected DrContainsFilter(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }
    /// <summary>
    /// Builds an error node that keeps raw source text instead of parsed children; the factory uses
    /// it for text-based recovery.
    /// </summary>
    protected internal DrContainsFilter(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {
    }
    /// <summary>
    /// Builds an error node from a location alone, always flagged as an error, leaving Dimension
    /// and Value null.
    /// </summary>
    protected internal DrContainsFilter(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }
    protected DrContainsFilter(Zenletia.Common.AST.PlainAtom node)
        : base(node)
    {
    }
    protected override int AstType => DrConstants.ContainsFilter;
    /// <summary>
    /// Slot 0 maps to Dimension and slot 1 to Value; any other index throws, so SlotCount must stay
    /// at 2 to match.
    /// </summary>
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        if (index == 0)
        {
            return slot.Fill(Dimension);
        }
        if (index == 1)
        {
            return slot.Fill(Value);
        }
        throw new System.ArgumentException("Index out of bounds");
    }
    protected override int SlotCount => 2;
    private static NodeFactory factory;
    /// <summary>
    /// The factory is created on first read and cached in the static field; new hides the base
    /// member of the same name.
    /// </summary>
    public static new Zenletia.Common.AST.Factory<DrContainsFilter, DrContainsFilter.Builder> Factory => factory ?? (factory = new NodeFactory());
    /// <summary>
    /// A null argument keeps the current child, so Copy(value: v) gives a node with this Dimension
    /// and v; the result is linked to this node through TrackCopy before it is returned.
    /// </summary>
    public DrContainsFilter Copy(Miberia.AnsiSql.AST.SqlExpr dimension = default, Miberia.AnsiSql.AST.SqlExpr value = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
    {
        DrContainsFilter result = DrEmit.Instance.CreateContainsFilter(dimension ?? Dimension, value ?? Value);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Each child passes through the replacer context and a fresh node is emitted, so this
        // node's readonly fields stay as they were.
        return DrEmit.Instance.CreateContainsFilter(ctx.Apply(Dimension), ctx.Apply(Value));
    }
    /// <summary>
    /// Returned as the serializer Key to identify this node type.
    /// </summary>
    private const long uniqueKey = 639276723716729421L;
    private class NodeFactory : Zenletia.Common.AST.Factory<DrContainsFilter, DrContainsFilter.Builder>
    {
        protected override DrContainsFilter CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new DrContainsFilter(ref location);
        }
        protected override DrContainsFilter CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new DrContainsFilter(text);
        }
        public override DrContainsFilter.Builder CreateBuilder(DrContainsFilter node)
        {
            return new DrContainsFilter.Builder(node);
        }
    }
    /// <summary>
    /// Exported for composition so that the serialization framework can find it as an
    /// ISerializerDelegate.
    /// </summary>
    [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DrContainsFilter>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(DrContainsFilter node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject: Dimension first, then
            // Value.
            ctx.Write(node.Dimension);
            ctx.Write(node.Value);
        }
        protected override DrContainsFilter CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the first Read becomes dimension; the
            // filler overload bypasses MemberValidation.
            return new DrContainsFilter((Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
        }
    }
    public class Builder : Zenletia.Common.AST.CompoundBuilder<DrContainsFilter>
    {
        /// <summary>
        /// Seeding both members from origin lets BuildImpl return an edited copy; with no origin
        /// both start unset.
        /// </summary>
        public Builder(DrContainsFilter origin = null) : base(origin)
        {
            if (origin is not null)
            {
                dimension.Value = origin.Dimension;
                value.Value = origin.Value;
            }
        }
        public override int TypeId => DrConstants.ContainsFilter;
        private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> dimension;
        public Miberia.AnsiSql.AST.SqlExpr Dimension
        {
            get
            {
                return dimension.Value;
            }
            set
            {
                // Null is rejected here, so this required child cannot be cleared through the
                // property.
                dimension.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Dimension value can't be null."), this);
            }
        }
        /// <summary>
        /// Gets a nested builder for the dimension member from factory, bound to the member by ref
        /// so edits go through this builder.
        /// </summary>
        public TBuilder GetDimensionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref dimension);
        }
        public void SetDimensionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
        {
            dimension.SetBuilder(builder, this);
        }
        public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetDimensionSlot()
        {
            // The ref-returning lambda lets the proxy read and write this builder's dimension
            // member directly.
            return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, b => ref b.dimension);
        }
        private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> value;
        public Miberia.AnsiSql.AST.SqlExpr Value
        {
            get
            {
                return value.Value;
            }
            set
            {
                this.value.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Value value can't be null."), this);
            }
        }
        /// <summary>
        /// Same as GetDimensionBuilder, bound to the value member instead.
        /// </summary>
        public TBuilder GetValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref value);
        }
        public void SetValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
        {
            value.SetBuilder(builder, this);
        }
        public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetValueSlot()
        {
            return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, b => ref b.value);
        }
        protected override DrContainsFilter BuildImpl()
        {
            // With an origin, Copy keeps the origin's child for any member that yields null, and
            // the result is tracked through CopyTrackerToken.
            if (Origin is not null)
            {
                return Origin.Copy(dimension.GetValue(), value.GetValue(), CopyTrackerToken);
            }
            // With no origin, an ArgumentNullException from emitting the node is rethrown as the
            // framework's missing-member exception.
            try
            {
                return DrEmit.Instance.ContainsFilter(dimension.GetValue(), value.GetValue());
            }
            catch (System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
