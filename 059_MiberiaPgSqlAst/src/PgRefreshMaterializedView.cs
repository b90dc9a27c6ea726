/*
 * Represents a parsed PostgreSQL REFRESH MATERIALIZED VIEW statement as an immutable syntax node
 * with three required keywords, a required name and three optional parts. Some constructors check
 * the required members before chaining, while others build error nodes from a location or raw
 * text. GetSlot, the serializer, Replace and Copy all walk the same seven members in one fixed
 * order. The nested Builder holds edits as mutable fields, and BuildImpl either copies the origin
 * node through Copy or emits a fresh node through PgEmit. The serializer is exported for MEF
 * composition and identified by a constant key.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using static Zenletia.Common.AST.BaseBuilder;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// PostgreSQL REFRESH MATERIALIZED VIEW [ CONCURRENTLY ] name [ WITH [ NO ] DATA ]
/// </summary>
[Category("DDL", true)]
[GrammarElement("REFRESH MATERIALIZED VIEW", true)]
public class PgRefreshMaterializedView : SqlDataDefinitionLanguage, ISqlCodeUnit, IScriptTopLevelElement
{
    public readonly SqlKeyword Refresh;
    public readonly SqlKeyword Materialized;
    public readonly SqlKeyword View;
    /// <summary>
    /// An empty option means the statement has no CONCURRENTLY keyword.
    /// </summary>
    public readonly Option<PgKeyword> Concurrently;
    public readonly SqlName Name;
    /// <summary>
    /// Optional WITH DATA or WITH NO DATA clause, empty when the statement omits it.
    /// </summary>
    public readonly Option<SqlWithOrWithoutData> WithData;
    /// <summary>
    /// Optional trailing CASCADE or RESTRICT keyword, empty when absent.
    /// </summary>
    public readonly Option<SqlCascadeRestrictKeyword> CascadeOrRestrict;

    /// <summary>
    /// Holds PgLanguageServices.InitToken, so reading it in every constructor makes sure the Pg
    /// language services' static setup has run before any node exists.
    /// </summary>
    private static readonly Nil InitToken = PgLanguageServices.InitToken;

    /// <summary>
    /// Identifies this node type to the serializer through Serializer.Key, so it has to stay
    /// distinct from the other serializers' keys.
    /// </summary>
    private const long uniqueKey = 639276723732114170L;

    /// <summary>
    /// Validates inside the argument list because a chained constructor call cannot run statements
    /// first. MemberValidation either throws or returns true, so the ternary always passes refresh
    /// on and null! is never used.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgRefreshMaterializedView(
        SqlKeyword refresh,
        SqlKeyword materialized,
        SqlKeyword view,
        Option<PgKeyword> concurrently,
        SqlName name,
        Option<SqlWithOrWithoutData> withData,
        Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
        : this(
            MemberValidation(refresh, materialized, view, name) ? refresh : null!,
            materialized,
            view,
            concurrently,
            name,
            withData,
            cascadeOrRestrict,
            0)
    { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        SqlKeyword refresh, SqlKeyword materialized, SqlKeyword view, SqlName name)
    {
        // Reports the first null member in declaration order; for example, with both View and Name
        // null, the exception names View.
        var arg = refresh is null ? nameof(Refresh)
            : materialized is null ? nameof(Materialized)
            : view is null ? nameof(View)
            : name is null ? nameof(Name)
            : null;

        if (arg is not null)
            throw new ArgumentNullException(arg, "PgRefreshMaterializedView must not contain null members.");

        return true;
    }

    /// <summary>
    /// Assigns the members without any null check; the trailing int only separates this signature
    /// from the validating one and is ignored. The serializer calls this overload directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgRefreshMaterializedView(
        SqlKeyword refresh,
        SqlKeyword materialized,
        SqlKeyword view,
        Option<PgKeyword> concurrently,
        SqlName name,
        Option<SqlWithOrWithoutData> withData,
        Option<SqlCascadeRestrictKeyword> cascadeOrRestrict,
        int __filler)
        : base(0)
    {
        _ = InitToken;
        Refresh = refresh;
        Materialized = materialized;
        View = view;
        Concurrently = concurrently;
        Name = name;
        WithData = withData;
        CascadeOrRestrict = cascadeOrRestrict;
    }

    /// <summary>
    /// Same validation trick as the other internal constructor, but it also records the source
    /// location and chains to the non-error location overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgRefreshMaterializedView(
        SqlKeyword refresh,
        SqlKeyword materialized,
        SqlKeyword view,
        Option<PgKeyword> concurrently,
        SqlName name,
        Option<SqlWithOrWithoutData> withData,
        Option<SqlCascadeRestrictKeyword> cascadeOrRestrict,
        ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(refresh, materialized, view, name) ? refresh : null!,
            materialized,
            view,
            concurrently,
            name,
            withData,
            cascadeOrRestrict)
    { }

    [ExcludeFromCodeCoverage]
    protected PgRefreshMaterializedView(
        ref LocationInfo locationInfo,
        SqlKeyword refresh,
        SqlKeyword materialized,
        SqlKeyword view,
        Option<PgKeyword> concurrently,
        SqlName name,
        Option<SqlWithOrWithoutData> withData,
        Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        Refresh = refresh;
        Materialized = materialized;
        View = view;
        Concurrently = concurrently;
        Name = name;
        WithData = withData;
        CascadeOrRestrict = cascadeOrRestrict;
    }

    /// <summary>
    /// Leaves every member unset; the base is told explicitly whether the node is an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgRefreshMaterializedView(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Error-node constructors: the text form wraps raw atoms, and the location form passes true so
    /// the base marks the node as an error. NodeFactory uses both.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgRefreshMaterializedView(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
    [ExcludeFromCodeCoverage]
    protected internal PgRefreshMaterializedView(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

    [ExcludeFromCodeCoverage]
    protected PgRefreshMaterializedView(PlainAtom node) : base(node) { _ = InitToken; }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.RefreshMaterializedView;

    /// <summary>
    /// Slot order 0 to 6 must match SlotCount, WriteChildren, CreateObject and Replace; optional
    /// members fill the slot through their Option so an empty one still occupies its index.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) => index switch
    {
        0 => slot.Fill(Refresh),
        1 => slot.Fill(Materialized),
        2 => slot.Fill(View),
        3 => Concurrently.Fill(ref slot),
        4 => slot.Fill(Name),
        5 => WithData.Fill(ref slot),
        6 => CascadeOrRestrict.Fill(ref slot),
        _ => throw new ArgumentException("Index out of bounds"),
    };

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 7;

    public string CodeUnitCategory => "MATERIALIZED VIEW";

    public ISqlName GetName() => Name;

    public const string NodeName = "RefreshMaterializedView";


    public virtual ElementKind GetElementKind() => ElementKind.RefreshMaterializedView;

    private static NodeFactory factory;

    /// <summary>
    /// Created on first access and then cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new Factory<PgRefreshMaterializedView, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgRefreshMaterializedView, Builder>
    {
        protected override PgRefreshMaterializedView CreateErrorNode(ref LocationInfo location)
            => new PgRefreshMaterializedView(ref location);

        protected override PgRefreshMaterializedView CreateErrorNode(Sequence<PlainAtom> text)
            => new PgRefreshMaterializedView(text);

        public override Builder CreateBuilder(PgRefreshMaterializedView node)
            => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgRefreshMaterializedView>
    {
        /// <summary>
        /// Ties this serializer to the node type through the shared constant.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// Children are written in slot order, and optionals are written through their own
        /// Serialize so an empty option still takes a place in the stream.
        /// </summary>
        protected override void WriteChildren(PgRefreshMaterializedView node, SerializerContext ctx)
        {
            ctx.Write(node.Refresh);
            ctx.Write(node.Materialized);
            ctx.Write(node.View);
            node.Concurrently.Serialize(ctx);
            ctx.Write(node.Name);
            node.WithData.Serialize(ctx);
            node.CascadeOrRestrict.Serialize(ctx);
        }

        /// <summary>
        /// Reads back in exactly the order WriteChildren wrote; changing one side without the other
        /// makes every later cast read the wrong child.
        /// </summary>
        protected override PgRefreshMaterializedView CreateObject(SerializerContext ctx)
            => new PgRefreshMaterializedView(
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                Option<PgKeyword>.Read(ctx),
                (SqlName)ctx.Read(),
                Option<SqlWithOrWithoutData>.Read(ctx),
                Option<SqlCascadeRestrictKeyword>.Read(ctx),
                0);//Unused
    }

    // Builder

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PgRefreshMaterializedView>
    {
        /// <summary>
        /// Seeds the builder from an existing node. Builder fields left null mean keep the origin's
        /// value when BuildImpl goes through Copy.
        /// </summary>
        public Builder(PgRefreshMaterializedView origin = null) : base(origin)
        {
            if (origin != null)
            {
                // Sets true only when the origin has CONCURRENTLY; when absent the field stays
                // null rather than false.
                if (origin.Concurrently.HasValue)
                    concurrently = origin.Concurrently.HasValue;
                name.Value = origin.Name;
                if (origin.WithData.HasValue)
                    withData.Value = origin.WithData.Value;
                if (origin.CascadeOrRestrict.HasValue)
                    cascadeOrRestrict = (Miberia.AnsiSql.AST.CascadeRestrictKeyword?)origin.CascadeOrRestrict.Value.Kind;
            }
        }

        public override int TypeId => PgConstants.RefreshMaterializedView;

        private bool? concurrently;
        public bool? Concurrently
        {
            get => concurrently;
            set { concurrently = value; SetModified(); }
        }

        private Member<SqlName> name;
        public SqlName Name
        {
            get => name.Value;
            // Name is required, so a null assignment throws at once instead of failing at build
            // time.
            set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
        }
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref name);
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            => name.SetBuilder(builder, this);
        public MemberProxy<SqlName> GetNameSlot()
            => CreateMemberProxy(this, static (PgRefreshMaterializedView.Builder builder) => ref builder.name);

        private Member<SqlWithOrWithoutData> withData;
        public SqlWithOrWithoutData WithData
        {
            get => withData.Value;
            // Unlike Name, WithData accepts null, which leaves the clause out when building
            // without an origin.
            set => withData.SetValue(value, this);
        }
        public TBuilder GetWithDataBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlWithOrWithoutData
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref withData);
        public void SetWithDataBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWithOrWithoutData
            => withData.SetBuilder(builder, this);
        public MemberProxy<SqlWithOrWithoutData> GetWithDataSlot()
            => CreateMemberProxy(this, static (PgRefreshMaterializedView.Builder builder) => ref builder.withData);

        private CascadeRestrictKeyword? cascadeOrRestrict;
        public CascadeRestrictKeyword? CascadeOrRestrict
        {
            get => cascadeOrRestrict;
            set { cascadeOrRestrict = value; SetModified(); }
        }

        protected override PgRefreshMaterializedView BuildImpl()
        {
            if (Origin is not null)
            {
                // Copy keeps CASCADE/RESTRICT when given null, so a cleared clause is emitted directly.
                if (cascadeOrRestrict == null && Origin.CascadeOrRestrict.HasValue)
                {
                    // Copy fills in every other change against the origin, then its parts are
                    // passed to CreateRefreshMaterializedView with an empty CASCADE/RESTRICT
                    // option. The new node is tracked against the original with the builder's
                    // token.
                    var c = Origin.Copy(concurrently: concurrently, name: name.GetValue(), withData: Option.New(withData.Builder?.Build() ?? withData.Value));
                    var res = PgEmit.Instance.CreateRefreshMaterializedView(c.Refresh, c.Materialized, c.View, c.Concurrently, c.Name, c.WithData, Option.Empty);
                    Origin.TrackCopy(res, CopyTrackerToken);
                    return res;
                }
                // A nested WithData builder, if any, wins over a stored value. Option.New then
                // wraps the result, so Copy replaces the origin's WITH clause.
                return Origin.Copy(
                    concurrently: concurrently,
                    name: name.GetValue(),
                    withData: Option.New(withData.Builder?.Build() ?? withData.Value),
                    cascadeOrRestrict: cascadeOrRestrict,
                    trackerTokenSource: CopyTrackerToken);
            }

            // With no origin, the node is emitted from scratch along with the builder's comments.
            try
            {
                return PgEmit.Instance.RefreshMaterializedView(
                    name.GetValue(),
                    concurrently,
                    withData.Builder?.Build() ?? withData.Value,
                    cascadeOrRestrict,
                    Comments);
            }
            catch (System.ArgumentNullException e)
            {
                // An ArgumentNullException raised while emitting is turned into the builder's
                // missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }

    /// <summary>
    /// Null arguments keep the current member. For concurrently, true adds the CONCURRENTLY keyword
    /// and false removes it. For withData, any given Option, empty or not, replaces the clause. For
    /// cascadeOrRestrict, a value sets the keyword, but null cannot clear it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgRefreshMaterializedView Copy(
        bool? concurrently = null,
        SqlName? name = null,
        Option<SqlWithOrWithoutData>? withData = null,
        CascadeRestrictKeyword? cascadeOrRestrict = null,
        ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var result = PgEmit.Instance.CreateRefreshMaterializedView(
            this.Refresh,
            this.Materialized,
            this.View,
            concurrently.HasValue ? concurrently.Value ? (Option<PgKeyword>)(PgKeyword)Keyword.Concurrently : Option.Empty : Concurrently,
            name ?? Name,
            withData.HasValue ? withData.Value : WithData,
            cascadeOrRestrict.HasValue ? (SqlCascadeRestrictKeyword)cascadeOrRestrict.Value : CascadeOrRestrict
        );

        // Records the copy relation using the supplied token source, which defaults to null when
        // none is given.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => PgEmit.Instance.CreateRefreshMaterializedView(
        ctx.Apply(Refresh),
        ctx.Apply(Materialized),
        ctx.Apply(View),
        ctx.Apply(Concurrently),
        ctx.Apply(Name),
        ctx.Apply(WithData),
        ctx.Apply(CascadeOrRestrict)
    );

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => PgLanguageServices.Instance;
}
