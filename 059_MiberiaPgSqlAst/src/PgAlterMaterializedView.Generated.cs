/*
 * Represents a PostgreSQL ALTER MATERIALIZED VIEW statement as an immutable syntax-tree node,
 * declared across several partial blocks. Nodes come from constructors that reject null required
 * members, or from the nested Builder. The Builder either copies an existing node with some
 * members replaced or asks PgEmit for a new node. The six children are exposed in a fixed order
 * through GetSlot, and the nested Serializer writes and reads them in that same order, so both
 * must change together when a member is added. The static constructor copies
 * PgLanguageServices.InitToken, and constructors read it, so creating a node first runs that
 * type's static initialization.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Diagnostics = System.Diagnostics;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Ast
{
    public partial class PgAlterMaterializedView : SqlAlterStatement, ISqlCodeUnit, IPgAst
    {
        /// <summary>
        /// The three keyword members must be non-null on any node built through the validating
        /// constructors, which check them before they are stored.
        /// </summary>
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Materialized;
        public readonly SqlKeyword View;
        /// <summary>
        /// This is the only member that MemberValidation does not check; Copy takes it as a
        /// nullable Option, which shows that Option is a value type and cannot itself be null.
        /// </summary>
        public readonly Option<SqlIfNotExists> IfExists;
        public readonly SqlName Name;
        /// <summary>
        /// The field must hold a non-null sequence reference on validated nodes; the shown code
        /// puts no rule on how many actions it contains.
        /// </summary>
        public readonly Sequence<ISqlAlterStatementAction> AlterStatementAction;
    }
}
namespace Miberia.Pg.Sql.Ast
{
    partial class PgAlterMaterializedView
    {
        public const string NodeName = "AlterMaterializedView";
    }
}
namespace Miberia.Pg.Sql.Ast
{
    partial class PgAlterMaterializedView
    {
        /// <summary>
        /// The value is never used; constructors read it only to force the static constructor below
        /// to run.
        /// </summary>
        static readonly Nil InitToken;

        static PgAlterMaterializedView()
        {
            // Reading PgLanguageServices.InitToken here makes that class finish its static setup
            // before any instance of this node exists.
            InitToken = PgLanguageServices.InitToken;
        }
    }
}
namespace Miberia.Pg.Sql.Ast
{
    partial class PgAlterMaterializedView
    {
        /// <summary>
        /// The field stays null until the Factory property is first read, and that property then
        /// caches it here.
        /// </summary>
        private static NodeFactory factory;

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgAlterMaterializedView, Builder>
        {
            /// <summary>
            /// Error nodes built from a location go through the constructor that passes isError
            /// true and leave every member unset.
            /// </summary>
            protected override PgAlterMaterializedView CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterMaterializedView(ref location);
            }

            /// <summary>
            /// Error nodes built from raw text atoms leave every member null as well.
            /// </summary>
            protected override PgAlterMaterializedView CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterMaterializedView(text);
            }

            public override Builder CreateBuilder(PgAlterMaterializedView node)
            {
                return new Builder(node);
            }
        }
    }
}
namespace Miberia.Pg.Sql.Ast
{
    partial class PgAlterMaterializedView
    {
        /// <summary>
        /// Serialized data is matched back to this node type by this key, so it must stay the same
        /// and must not collide with another node's key.
        /// </summary>
        private const long uniqueKey = 639276723731390669L;

        /// <summary>
        /// The Export attribute lets MEF composition find this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<PgAlterMaterializedView>
        {
            public override long Key
            {
                get
                {
                    return PgAlterMaterializedView.uniqueKey;
                }
            }

            /// <summary>
            /// The write order here is the exact order CreateObject reads back; reordering either
            /// side breaks deserialization of stored trees.
            /// </summary>
            protected override void WriteChildren(PgAlterMaterializedView node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Materialized);
                ctx.Write(node.View);
                node.IfExists.Serialize(ctx);
                ctx.Write(node.Name);
                node.AlterStatementAction.Serialize(ctx);
            }

            protected override PgAlterMaterializedView CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads happen in the written order.
                // The trailing 0 selects the filler constructor, which skips MemberValidation.
                return new PgAlterMaterializedView((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName)ctx.Read(), Sequence<ISqlAlterStatementAction>.Read(ctx), 0);
            }
        }
    }
}
namespace Miberia.Pg.Sql.Ast
{
    partial class PgAlterMaterializedView
    {
        public override ElementKind GetElementKind()
        {
            return ElementKind.AlterMaterializedView;
        }

        /// <summary>
        /// The category is a fixed label and does not depend on the node's contents.
        /// </summary>
        public string CodeUnitCategory
        {
            get
            {
                return "MATERIALIZED VIEW";
            }
        }
    }
}
namespace Miberia.Pg.Sql.Ast
{
    partial class PgAlterMaterializedView
    {
        #region Constructors

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes alter
        /// along. It exists so validation runs inside the constructor initializer before chaining.
        /// </summary>
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgAlterMaterializedView(SqlKeyword alter, SqlKeyword materialized, SqlKeyword view, Option<SqlIfNotExists> ifExists, SqlName name, Sequence<ISqlAlterStatementAction> alterStatementAction)
            : this(MemberValidation(alter, materialized, view, name, alterStatementAction) ? alter : null, materialized, view, ifExists, name, alterStatementAction, 0)
        { }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword materialized, SqlKeyword view, SqlName name, Sequence<ISqlAlterStatementAction> alterStatementAction)
        {
            // Members are tested in declaration order and only the first null is reported. For
            // example, with both View and Name null, the exception names View. The object casts
            // force reference comparison, so no overloaded == operator is used.
            var argName =
                (object)alter == null ? "Alter" :
                (object)materialized == null ? "Materialized" :
                (object)view == null ? "View" :
                (object)name == null ? "Name" :
                (object)alterStatementAction == null ? "AlterStatementAction" : null;
            if (argName != null)
                throw new ArgumentNullException(argName, "PgAlterMaterializedView must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter gives this unvalidated constructor a signature distinct from
        /// the validating one; deserialization uses it.
        /// </summary>
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterMaterializedView(SqlKeyword alter, SqlKeyword materialized, SqlKeyword view, Option<SqlIfNotExists> ifExists, SqlName name, Sequence<ISqlAlterStatementAction> alterStatementAction, int __filler)
            : base(__filler)
        {
            unchecked { _ = InitToken; }
            this.Alter = alter;
            this.Materialized = materialized;
            this.View = view;
            this.IfExists = ifExists;
            this.Name = name;
            this.AlterStatementAction = alterStatementAction;
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgAlterMaterializedView(SqlKeyword alter, SqlKeyword materialized, SqlKeyword view, Option<SqlIfNotExists> ifExists, SqlName name, Sequence<ISqlAlterStatementAction> alterStatementAction, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, materialized, view, name, alterStatementAction) ? alter : null, materialized, view, ifExists, name, alterStatementAction)
        { }

        /// <summary>
        /// Takes already-validated members and records a location; the node is marked as not an
        /// error.
        /// </summary>
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterMaterializedView(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword materialized, SqlKeyword view, Option<SqlIfNotExists> ifExists, SqlName name, Sequence<ISqlAlterStatementAction> alterStatementAction)
            : base(ref locationInfo, isError: false)
        {
            unchecked { _ = InitToken; }
            this.Alter = alter;
            this.Materialized = materialized;
            this.View = view;
            this.IfExists = ifExists;
            this.Name = name;
            this.AlterStatementAction = alterStatementAction;
        }

        /// <summary>
        /// The caller chooses the error flag, but no members are assigned, so they all stay null.
        /// </summary>
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterMaterializedView(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            unchecked { _ = InitToken; }
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgAlterMaterializedView(Sequence<PlainAtom> text)
            : base(text)
        {
            unchecked { _ = InitToken; }
        }

        /// <summary>
        /// Always creates an error node with null members; NodeFactory uses it to create error
        /// nodes.
        /// </summary>
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgAlterMaterializedView(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            unchecked { _ = InitToken; }
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgAlterMaterializedView(PlainAtom node)
            : base(node)
        {
            unchecked { _ = InitToken; }
        }

        #endregion Constructors

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Uses the same constant as Builder.TypeId, which ties the builder to this node type.
            get { return PgConstants.AlterMaterializedView; }
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 5 follow the field order and must agree with SlotCount below.
            switch (index)
            {
                case 0: return slot.Fill(this.Alter);
                case 1: return slot.Fill(this.Materialized);
                case 2: return slot.Fill(this.View);
                // Option and Sequence fill the slot themselves, because they may hold nothing or
                // several items rather than a single node.
                case 3: return this.IfExists.Fill(ref slot);
                case 4: return slot.Fill(this.Name);
                case 5: return this.AlterStatementAction.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PgAlterMaterializedView, Builder> Factory
        {
            // The first read creates the factory; later reads return the cached instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument means keep the current value. For ifExists, passing an Option value,
        /// even an empty one, replaces the current one. The three keywords are always taken from
        /// this node.
        /// </summary>
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgAlterMaterializedView Copy(Option<SqlIfNotExists>? ifExists = null, SqlName name = null, Sequence<ISqlAlterStatementAction> alterStatementAction = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyAlterMaterializedView(ifExists, name, alterStatementAction, trackerTokenSource);
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected virtual PgAlterMaterializedView CopyAlterMaterializedView(Option<SqlIfNotExists>? ifExists, SqlName name, Sequence<ISqlAlterStatementAction> alterStatementAction, ICopyTrackerTokenSource trackerTokenSource)
        {
            // For example, Copy(name: n) builds a node with this node's keywords, IfExists and
            // actions, plus the new name n; TrackCopy then records the copy using the tracker
            // token source.
            PgAlterMaterializedView result = PgEmit.Instance.CreateAlterMaterializedView(Alter, Materialized, View, ifExists.HasValue ? ifExists.Value : IfExists, name ?? Name, alterStatementAction ?? AlterStatementAction);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace passes every child through the context, keywords included, so
            // any member may be substituted.
            return PgEmit.Instance.CreateAlterMaterializedView(ctx.Apply(this.Alter), ctx.Apply(this.Materialized), ctx.Apply(this.View), ctx.Apply(this.IfExists), ctx.Apply(this.Name), ctx.Apply(this.AlterStatementAction));
        }

        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return PgLanguageServices.Instance; }
        }
    }
}
namespace Miberia.Pg.Sql.Ast
{
    partial class PgAlterMaterializedView
    {
        [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterMaterializedView>
        {
            /// <summary>
            /// Each Member field holds either a plain value or a child builder; building prefers
            /// the child builder's result when one is set.
            /// </summary>
            private Member<SqlIfNotExists> ifExists;
            private Member<SqlName> name;
            private Sequence<ISqlAlterStatementAction> alterStatementAction;

            public Builder(PgAlterMaterializedView origin = null)
                : base(origin)
            {
                // Only the replaceable members are seeded from origin; the keywords stay on Origin
                // and come back through Copy in BuildImpl.
                if ((object)origin != null)
                {
                    // An absent origin value leaves the member unset rather than storing null.
                    if (origin.IfExists.HasValue)
                        this.ifExists.Value = origin.IfExists.Value;
                    this.name.Value = origin.Name;
                    this.alterStatementAction = origin.AlterStatementAction;
                }
            }

            public override int TypeId
            {
                get { return PgConstants.AlterMaterializedView; }
            }

            public SqlIfNotExists IfExists
            {
                get { return this.ifExists.Value; }
                set { this.ifExists.SetValue(value, this); }
            }

            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExists);
            }

            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                this.ifExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.ifExists);
            }

            public SqlName Name
            {
                get { return this.name.Value; }
                // The throw expression rejects null before the member is marked as changed,
                // matching the node's rule that Name is required.
                set { this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.name);
            }

            /// <summary>
            /// The field is created lazily from the current sequence the first time
            /// AlterStatementActionBuilder is read.
            /// </summary>
            private SequenceBuilder<ISqlAlterStatementAction> alterStatementActionBuilder;
            public SequenceBuilder<ISqlAlterStatementAction> AlterStatementActionBuilder
            {
                get
                {
                    return alterStatementActionBuilder
                            ?? (alterStatementActionBuilder = CreateSequenceBuilder(this.alterStatementAction));
                }
            }

            public Sequence<ISqlAlterStatementAction> AlterStatementAction
            {
                get { return alterStatementAction; }
                // Dropping the cached sequence builder makes the next build use the newly assigned
                // sequence instead of edits to the old one.
                set { this.alterStatementAction = value; this.SetModified(); this.alterStatementActionBuilder = null; }
            }

            protected override PgAlterMaterializedView BuildImpl()
            {
                // With an origin, the result is a copy that reuses the origin's keywords. Only the
                // fresh-node path below passes Comments.
                if (Origin != null)
                    return Origin.Copy(
                        ifExists: Option.New(this.ifExists.Builder?.Build() ?? this.ifExists.Value),
                        name: this.name.GetValue(),
                        alterStatementAction: (this.alterStatementActionBuilder?.Build() ?? this.alterStatementAction),
                        trackerTokenSource: CopyTrackerToken);
                else try
                {
                    return PgEmit.Instance.AlterMaterializedView(
                        name: this.name.GetValue(),
                        ifExists: (this.ifExists.Builder?.Build() ?? this.ifExists.Value),
                        alterStatementAction: (this.alterStatementActionBuilder?.Build() ?? this.alterStatementAction),
                        comments: Comments
                    );
                }
                catch (ArgumentNullException ane)
                {
                    // An ArgumentNullException from a missing required member, such as an unset
                    // Name, is rethrown in the form that GetMissingMemberException builds from it.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
