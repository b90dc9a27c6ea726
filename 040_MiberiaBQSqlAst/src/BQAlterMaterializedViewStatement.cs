/*
 * An AST node for an ALTER MATERIALIZED VIEW statement. It reuses the alter-view base node and
 * adds one keyword, Materialized, which sits right after ALTER. The internal constructors reject
 * null members and then hand off to protected constructors, which call the base and store
 * Materialized. The six children are exposed in one fixed order, and GetSlot, Replace, the nested
 * Serializer and the Builder all follow that order. Copies and rebuilt nodes are made through
 * BQEmit, and the Builder either copies its origin node or emits a new one.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.BQ.Sql.Ast
{
    [CategoryAttribute("DDL", true, false)]
    [GrammarElementAttribute("ALTER MATERIALIZED VIEW", true, false)]
    public class BQAlterMaterializedViewStatement : SqlAlterViewStatement
    {
        /// <summary>
        /// The After attribute places this keyword right after Alter in member order, and GetSlot
        /// and the Serializer also use that position (index 1).
        /// </summary>
        [After(nameof(Alter))]
        public readonly SqlKeyword Materialized;

        public const string NodeName = "AlterMaterializedViewStatement";

        public override string CodeUnitCategory => "MATERIALIZED VIEW";

        /// <summary>
        /// The validation call runs inside the this(...) argument list, so null members are
        /// rejected before any base constructor runs. MemberValidation either throws or returns
        /// true, so alter passes through unchanged. The trailing 0 selects the protected overload
        /// that has the __filler parameter; without it the call would have the same signature as
        /// this constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal BQAlterMaterializedViewStatement
        (
            SqlKeyword alter
            , SqlKeyword materialized
            , SqlKeyword view
            , Option<SqlIfNotExists> ifExists
            , SqlName viewName
            , ISqlAlterViewOption alterViewOption
        ) : this(MemberValidation(alter, materialized, view, viewName, alterViewOption) ? alter : null,
            materialized, view, ifExists, viewName, alterViewOption, 0)
        { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation
        (
            SqlKeyword alter
            , SqlKeyword materialized
            , SqlKeyword view
            , SqlName viewName
            , ISqlAlterViewOption alterViewOption
        )
        {
            // Members are checked in declaration order and the first null one is reported. For
            // example, a non-null alter with a null materialized throws ArgumentNullException with
            // the parameter name "Materialized". ifExists is not checked, because it is an
            // optional member that may be empty.
            var nullMember = alter is null ? nameof(Alter)
            : materialized is null ? nameof(Materialized)
            : view is null ? nameof(View)
            : viewName is null ? nameof(ViewName)
            : alterViewOption is null ? nameof(AlterViewOption)
            : null;

            if (nullMember is not null)
                throw new ArgumentNullException(nullMember, $"{nameof(BQAlterMaterializedViewStatement)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// Does no null checks of its own. Serializer.CreateObject and the validating internal
        /// constructor both reach the base through this overload, passing the 0 filler on to the
        /// matching base overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQAlterMaterializedViewStatement
        (
            SqlKeyword alter
            , SqlKeyword materialized
            , SqlKeyword view
            , Option<SqlIfNotExists> ifExists
            , SqlName viewName
            , ISqlAlterViewOption alterViewOption
            , int __filler
        ) : base(alter, view, ifExists, viewName, alterViewOption, 0)
        {
            // The discarded read ties every instance construction to the static field that the
            // static constructor sets.
            _ = InitToken;
            this.Materialized = materialized;
        }

        static private readonly global::Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Copies BQLanguageServices.InitToken once, when the type is first used.
        /// </summary>
        static BQAlterMaterializedViewStatement()
            => InitToken = BQLanguageServices.InitToken;

        /// <summary>
        /// Same validation-first pattern as the other internal constructor, but it carries source
        /// location information by ref to the protected location overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal BQAlterMaterializedViewStatement
        (
            SqlKeyword alter
            , SqlKeyword materialized
            , SqlKeyword view
            , Option<SqlIfNotExists> ifExists
            , SqlName viewName
            , ISqlAlterViewOption alterViewOption
            , ref global::Zenletia.Common.AST.LocationInfo locationInfo
        ) : this(ref locationInfo,
            MemberValidation(alter, materialized, view, viewName, alterViewOption) ? alter : null,
            materialized, view, ifExists, viewName, alterViewOption)
        { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQAlterMaterializedViewStatement
        (
            ref global::Zenletia.Common.AST.LocationInfo locationInfo
            , SqlKeyword alter
            , SqlKeyword materialized
            , SqlKeyword view
            , Option<SqlIfNotExists> ifExists
            , SqlName viewName
            , ISqlAlterViewOption alterViewOption
        ) : base(ref locationInfo, alter, view, ifExists, viewName, alterViewOption)
        {
            _ = InitToken;
            this.Materialized = materialized;
        }

        /// <summary>
        /// Builds an error node from a location only; Materialized is left unset.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQAlterMaterializedViewStatement
        (
            ref global::Zenletia.Common.AST.LocationInfo locationInfo
            , bool isError
        ) : base(ref locationInfo, isError)
            => _ = InitToken;

        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory uses this for text-based error
        /// nodes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal BQAlterMaterializedViewStatement(Sequence<PlainAtom> text) : base(text)
            => _ = InitToken;

        /// <summary>
        /// Location-only error constructor; it always passes isError as true to the base.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal BQAlterMaterializedViewStatement
        (
            ref global::Zenletia.Common.AST.LocationInfo locationInfo
        ) : base(ref locationInfo, true)
            => _ = InitToken;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQAlterMaterializedViewStatement(PlainAtom node) : base(node)
            => _ = InitToken;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.AlterMaterializedViewStatement;

        /// <summary>
        /// Index order must stay in line with Replace and Serializer.WriteChildren. Slot 3 hands
        /// filling to the option itself, so an empty IfExists is handled there. Any index outside
        /// 0–5, such as 6, throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Alter);
                case 1: return slot.Fill(this.Materialized);
                case 2: return slot.Fill(this.View);
                case 3: return this.IfExists.Fill(ref slot);
                case 4: return slot.Fill(this.ViewName);
                case 5: return slot.Fill(this.AlterViewOption);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot (0 through 5).
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// Created on first access to Factory and reused after that.
        /// </summary>
        static private Factory<BQAlterMaterializedViewStatement, Builder> factory;
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<BQAlterMaterializedViewStatement, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current value. The Alter, Materialized and View keywords are
        /// always taken from this node. For ifExists, passing null keeps the existing option, while
        /// passing an empty option (non-null) replaces it with the empty one. The new node is
        /// created through BQEmit and then recorded with TrackCopy, using the given tracker source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public BQAlterMaterializedViewStatement Copy
        (
            Option<SqlIfNotExists>? ifExists = null,
            SqlName viewName = null,
            ISqlAlterViewOption alterViewOption = null,
            global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = BQEmit.Instance.CreateAlterMaterializedViewStatement
            (
                this.Alter
                , this.Materialized
                , this.View
                , (ifExists ?? this.IfExists)
                , viewName ?? this.ViewName
                , alterViewOption ?? this.AlterViewOption
            );
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to every child in slot order and builds a fresh node from
        /// the results, so the keywords can be replaced too, unlike in Copy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return BQEmit.Instance.CreateAlterMaterializedViewStatement
            (
                ctx.Apply(this.Alter)
                , ctx.Apply(this.Materialized)
                , ctx.Apply(this.View)
                , ctx.Apply(this.IfExists)
                , ctx.Apply(this.ViewName)
                , ctx.Apply(this.AlterViewOption)
            );
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override global::Zenletia.Common.AST.LanguageServices Services => BQLanguageServices.Instance;

        /// <summary>
        /// Supplies the two error-node constructors and creates a Builder that starts from an
        /// existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQAlterMaterializedViewStatement, Builder>
        {
            protected override BQAlterMaterializedViewStatement CreateErrorNode
            (
                ref global::Zenletia.Common.AST.LocationInfo location
            )
                => new BQAlterMaterializedViewStatement(ref location);
            protected override BQAlterMaterializedViewStatement CreateErrorNode(Sequence<PlainAtom> text)
                => new BQAlterMaterializedViewStatement(text);

            public override Builder CreateBuilder(BQAlterMaterializedViewStatement node)
                => new Builder(node);
        }


        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key identifies this node type to the
        /// serialization framework.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQAlterMaterializedViewStatement>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly; IfExists
            /// writes itself so its empty state is kept.
            /// </summary>
            protected override void WriteChildren(BQAlterMaterializedViewStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Materialized);
                ctx.Write(node.View);
                node.IfExists.Serialize(ctx);
                ctx.Write(node.ViewName);
                ctx.Write(node.AlterViewOption);
            }

            /// <summary>
            /// Reads the children back in the order they were written and uses the filler
            /// constructor, so no null validation happens here. A stream value of the wrong type
            /// fails at the cast.
            /// </summary>
            protected override BQAlterMaterializedViewStatement CreateObject(SerializerContext ctx)
                => new BQAlterMaterializedViewStatement(
                    (SqlKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , Option<SqlIfNotExists>.Read(ctx)
                    , (SqlName)ctx.Read()
                    , (ISqlAlterViewOption)ctx.Read(),
                    0);
        }

        /// <summary>
        /// Constant returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723730193626L;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQAlterMaterializedViewStatement>
        {
            /// <summary>
            /// Copies only the three editable members from the origin. IfExists is copied only when
            /// it has a value, so an empty option leaves the builder member unset.
            /// </summary>
            public Builder(BQAlterMaterializedViewStatement origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if(origin.IfExists is var originIfExists && originIfExists.HasValue)
                        this.ifExists.Value = originIfExists.Value;
                    this.viewName.Value = origin.ViewName;
                    this.alterViewOption.Value = origin.AlterViewOption;
                }
            }

            public override int TypeId => BQConstants.AlterMaterializedViewStatement;

            private BaseBuilder.Member<SqlIfNotExists> ifExists;
            public SqlIfNotExists IfExists
            {
                get => this.ifExists.Value;
                // Unlike the other two setters, this one has no null guard, because IfExists is
                // optional.
                set => this.ifExists.SetValue(value, this);
            }

            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.ifExists);
            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
                => this.ifExists.SetBuilder(builder, this);
            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
                => CreateMemberProxy(this, static (builder) => ref builder.ifExists);

            private BaseBuilder.Member<SqlName> viewName;
            public SqlName ViewName
            {
                get => this.viewName.Value;
                // Null is rejected here, so a required member can't be cleared through the
                // property.
                set => this.viewName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ViewName)} value can't be null."), this);
            }

            public TBuilder GetViewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.viewName);
            public void SetViewNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => this.viewName.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetViewNameSlot()
                => CreateMemberProxy(this, static (builder) => ref builder.viewName);

            private BaseBuilder.Member<ISqlAlterViewOption> alterViewOption;
            public ISqlAlterViewOption AlterViewOption
            {
                get => this.alterViewOption.Value;
                // Rejects null for the same reason as ViewName: AlterViewOption is required by the
                // node's validation.
                set => this.alterViewOption.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(AlterViewOption)} value can't be null."), this);
            }

            public TBuilder GetAlterViewOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlAlterViewOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.alterViewOption);
            public void SetAlterViewOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlAlterViewOption
                => this.alterViewOption.SetBuilder(builder, this);
            public MemberProxy<ISqlAlterViewOption> GetAlterViewOptionSlot()
                => CreateMemberProxy(this, static (builder) => ref builder.alterViewOption);

            /// <summary>
            /// With an origin, the node is rebuilt through Copy, so the origin's keywords are kept.
            /// For IfExists, a child builder, if one is set, takes precedence over the stored
            /// value. Without an origin, a new node is emitted from the members. An
            /// ArgumentNullException raised for a missing member is turned into the builder's
            /// missing-member exception.
            /// </summary>
            protected override BQAlterMaterializedViewStatement BuildImpl()
            {
                // The result is wrapped with Option.New so that Copy receives a non-null option
                // and replaces IfExists instead of keeping the origin's value.
                if (this.Origin is not null)
                    return this.Origin.Copy(ifExists: Option.New(((IBuilder<SqlIfNotExists>)this.ifExists.Builder)?.Build() ?? this.ifExists.Value), this.viewName.GetValue(), this.alterViewOption.GetValue(), this.CopyTrackerToken);
                try
                {
                    return BQEmit.Instance.AlterMaterializedViewStatement
                    (
                        this.viewName.GetValue()
                        , this.alterViewOption.GetValue()
                        , ((IBuilder<SqlIfNotExists>)this.ifExists.Builder)?.Build() ?? this.ifExists.Value
                        , this.Comments
                    );
                }
                catch(ArgumentNullException exc) { throw this.GetMissingMemberException(exc); }
            }
        }

    }
}
