/*
 * Represents the SET LOCATION action of an ALTER TABLE statement as an immutable syntax node with
 * two children: the SET keyword and the location clause. The internal constructors reject null
 * children, but the protected ones used by serialization and error recovery do not. GetSlot and
 * the nested Serializer both use the order Set, then Location. The nested Builder edits only the
 * location and takes the keyword from the origin node or from SparkEmit.
 */
namespace Miberia.Spark.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql;
using Miberia.Hv.Sql.Ast;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class SparkSetLocation : global::Miberia.AnsiSql.AST.SqlAlterTableAction, ISparkAst, IHvAst
{
    public readonly global::Miberia.AnsiSql.AST.SqlKeyword Set;

    public readonly HvLocation Location;

    public const string NodeName = "SetLocation";

    private static readonly Nil InitToken;

    static SparkSetLocation()
    {
        InitToken = SparkLanguageServices.InitToken;
    }

    internal SparkSetLocation(global::Miberia.AnsiSql.AST.SqlKeyword @set, HvLocation location) : this(
            MemberValidation(set, location) ? set : default,
            location,
            default(int)) { }
    /// <summary>
    /// Set is checked first, so when both arguments are null the exception names "Set".
    /// </summary>
    private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword @set, HvLocation location)
    {
        string paramName = @set is null ? "Set" :
            location is null ? "Location" :
            null;
        if (paramName != null) {
            throw new ArgumentNullException(paramName, "SparkSetLocation must not contain null members.");
        }
        return true;
    }
    /// <summary>
    /// Unvalidated path used by the serializer's CreateObject. The int argument only picks this
    /// overload, which passes default(int) to the base.
    /// </summary>
    protected SparkSetLocation(global::Miberia.AnsiSql.AST.SqlKeyword @set, HvLocation location, int __filler)
        : base(default(int))
    {
        _ = InitToken;
        Set = @set;
        Location = location;
    }

    /// <summary>
    /// Validates like the other internal constructor, but also records the given source location
    /// and passes false as the base's error flag.
    /// </summary>
    internal SparkSetLocation(global::Miberia.AnsiSql.AST.SqlKeyword @set, HvLocation location, ref LocationInfo locationInfo) : this(
            ref locationInfo,
            MemberValidation(set, location) ? set : default,
            location) { }
    protected SparkSetLocation(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword @set, HvLocation location) : base(ref locationInfo, false)
    {
        _ = InitToken;
        Set = @set;
        Location = location;
    }

    /// <summary>
    /// The constructors from here down assign no children, so Set and Location stay null.
    /// </summary>
    protected SparkSetLocation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
    protected internal SparkSetLocation(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
    protected internal SparkSetLocation(ref LocationInfo locationInfo) : base(
            ref locationInfo,
            true) { _ = InitToken; }
    protected SparkSetLocation(PlainAtom node) : base(node) { _ = InitToken; }
    protected override int AstType
    {
        get { return SparkConstants.SetLocation; }
    }
    /// <summary>
    /// Index 0 is Set and 1 is Location, matching a SlotCount of 2. Any other index falls out of
    /// the switch and throws ArgumentException.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index) {
            case 0:
                return slot.Fill(Set);
            case 1:
                return slot.Fill(Location);
        }
        throw new System.ArgumentException("Index out of bounds");
    }
    protected override int SlotCount
    {
        get { return 2; }
    }
    private static Factory<SparkSetLocation, Builder> factory;
    public static Factory<SparkSetLocation, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }
    /// <summary>
    /// Only the location can be replaced. A null argument keeps the current one, and Set is carried
    /// over from this node.
    /// </summary>
    public SparkSetLocation Copy(HvLocation location = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        SparkSetLocation copy = SparkEmit.Instance.CreateSetLocation(Set, location ?? Location);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    /// <summary>
    /// Unlike Copy, passes both children through ctx.Apply, the keyword included.
    /// </summary>
    protected override global::Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
    {
        return SparkEmit.Instance.CreateSetLocation(ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(Set), ctx.Apply<HvLocation>(Location));
    }
    public override LanguageServices Services
    {
        get { return SparkLanguageServices.Instance; }
    }
    private class NodeFactory : Factory<SparkSetLocation, Builder>
    {
        protected override SparkSetLocation CreateErrorNode(ref LocationInfo location)
        {
            return new SparkSetLocation(ref location);
        }

        protected override SparkSetLocation CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SparkSetLocation(text);
        }

        public override Builder CreateBuilder(SparkSetLocation node)
        {
            return new Builder(node);
        }

    }
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SparkSetLocation>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }
        const long uniqueKey = 639276723765207207L;
        /// <summary>
        /// The order Set, then Location, must match the reads and casts in CreateObject below.
        /// </summary>
        protected override void WriteChildren(SparkSetLocation node, SerializerContext ctx)
        {
            ctx.Write(node.Set);
            ctx.Write(node.Location);
        }
        protected override SparkSetLocation CreateObject(SerializerContext ctx)
        {
            return new SparkSetLocation((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (HvLocation)ctx.Read(), default(int));
        }
    }
    /// <summary>
    /// Holds only the location member, so Set cannot be edited through a builder.
    /// </summary>
    public class Builder : CompoundBuilder<SparkSetLocation>
    {
        #region Members and properties
        private Member<HvLocation> location;
        public HvLocation Location
        {
            get { return location.Value; }
            set
            {
                // Rejects null at assignment, so an unset location can only come from never
                // assigning it.
                location.SetValue(value ?? throw new ArgumentNullException("value", "Location value can't be null."), this);
                return;
            }
        }
        public TBuilder GetLocationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : HvLocation where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<HvLocation, TNode, TBuilder>(factory, ref location);
        }

        public void SetLocationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvLocation
        {
            location.SetBuilder(builder, this);
            return;
        }
        public MemberProxy<HvLocation> GetLocationSlot()
        {
            return CreateMemberProxy<SparkSetLocation.Builder, HvLocation>(this, static (SparkSetLocation.Builder builder) => ref builder.location);
        }

        #endregion
        /// <summary>
        /// Seeding from the origin lets BuildImpl copy it and keep its Set keyword.
        /// </summary>
        public Builder(SparkSetLocation origin = null)
            : base(origin)
        {
            if (origin is not null) {
                location.Value = origin.Location;
            }
        }
        public override int TypeId
        {
            get { return SparkConstants.SetLocation; }
        }
        /// <summary>
        /// location.GetValue() supplies the member on both paths. With an origin, Copy keeps the
        /// origin's Set keyword. Without one, SparkEmit.SetLocation creates the node with the
        /// builder's Comments, and an ArgumentNullException becomes the builder's missing-member
        /// exception.
        /// </summary>
        protected override SparkSetLocation BuildImpl()
        {
            if (this.Origin is not null) {
                return Origin.Copy(location.GetValue(), this.CopyTrackerToken);
            }
            try {
                return SparkEmit.Instance.SetLocation(location.GetValue(), Comments);
            }
            catch (ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }
}
