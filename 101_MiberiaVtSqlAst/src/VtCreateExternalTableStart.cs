/*
 * Models the start of a CREATE EXTERNAL TABLE statement that may carry a MANAGED keyword, on top
 * of the ANSI node that holds the CREATE, OR REPLACE, EXTERNAL, table scope, TABLE and IF NOT
 * EXISTS parts. Child access goes through GetSlot in source order, with Managed placed right after
 * Create. Copy and Replace rebuild nodes through VtEmit rather than by direct construction. The
 * nested Serializer writes children and reads them back in the same order, and the nested Builder
 * edits a node's optional parts and turns them back into a node through Copy or VtEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Vt.Sql.Ast
{
    /// <summary>
	/// CREATE EXTERNAL TABLE start node with an optional MANAGED clause.
	/// </summary>
    public class VtCreateExternalTableStart : SqlCreateExternalTableStart
    {
        /// <summary>
		/// MANAGED keyword.
		/// </summary>
        [After("Create")]
        public readonly Option<VtKeyword> Managed;

        public const string NodeName = "CreateExternalTableStart";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this serializer.
        /// </summary>
        private const long uniqueKey = 639276723730604028L;

        [ExcludeFromCodeCoverage]
        internal VtCreateExternalTableStart(SqlKeyword create, Option<VtKeyword> managed, Option<SqlOrReplace> orReplace, SqlKeyword external, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists) : this(MemberValidation(create, external, table) ? create : default(SqlKeyword), managed, orReplace, external, tableScope, table, ifNotExists, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword external, SqlKeyword table) { string member = create == null ? "Create" : external == null ? "External" : table == null ? "Table" : null; if (member != null) throw new ArgumentNullException(member, "VtCreateExternalTableStart must not contain null members."); return true; }
        [ExcludeFromCodeCoverage]
        protected VtCreateExternalTableStart(SqlKeyword create, Option<VtKeyword> managed, Option<SqlOrReplace> orReplace, SqlKeyword external, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, int __filler) : base(create, orReplace, external, tableScope, table, ifNotExists, 0) { _ = InitToken; this.Managed = managed; }
        [ExcludeFromCodeCoverage]
        internal VtCreateExternalTableStart(SqlKeyword create, Option<VtKeyword> managed, Option<SqlOrReplace> orReplace, SqlKeyword external, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, external, table) ? create : default(SqlKeyword), managed, orReplace, external, tableScope, table, ifNotExists) { }
        [ExcludeFromCodeCoverage]
        protected VtCreateExternalTableStart(ref LocationInfo locationInfo, SqlKeyword create, Option<VtKeyword> managed, Option<SqlOrReplace> orReplace, SqlKeyword external, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists) : base(ref locationInfo, create, orReplace, external, tableScope, table, ifNotExists) { _ = InitToken; this.Managed = managed; }
        [ExcludeFromCodeCoverage]
        protected VtCreateExternalTableStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal VtCreateExternalTableStart(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal VtCreateExternalTableStart(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected VtCreateExternalTableStart(PlainAtom node) : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.CreateExternalTableStart;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((Atom)Create);
                case 1: return Managed.Fill(ref slot);
                case 2: { var member = OrReplace; return member.Fill(ref slot); }
                case 3: return slot.Fill((Atom)External);
                case 4: { var member = TableScope; return member.Fill(ref slot); }
                case 5: return slot.Fill((Atom)Table);
                case 6: { var member = IfNotExists; return member.Fill(ref slot); }
                // Any index outside 0 to 6 throws ArgumentException.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;
        [ExcludeFromCodeCoverage]
        public static new Factory<VtCreateExternalTableStart, Builder> Factory
        {
            get
            {
                // The factory is created on first access and cached in the static field for later
                // calls.
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        protected override SqlCreateTableStart CopyCreateTableStart(Option<SqlOrReplace>? orReplace, Option<SqlTableScope>? tableScope, Option<SqlIfNotExists>? ifNotExists, ICopyTrackerTokenSource trackerTokenSource) { Option<SqlOrReplace>? __orReplace = orReplace; Option<SqlTableScope>? __tableScope = tableScope; Option<SqlIfNotExists>? __ifNotExists = ifNotExists; ICopyTrackerTokenSource __trackerTokenSource = trackerTokenSource; return Copy(default(bool?), __orReplace, __tableScope, __ifNotExists, __trackerTokenSource); }
        [ExcludeFromCodeCoverage]
        protected override SqlCreateTableStartBase CopyCreateTableStartBase(Option<SqlOrReplace>? orReplace, Option<SqlTableScope>? tableScope, Option<SqlIfNotExists>? ifNotExists, ICopyTrackerTokenSource trackerTokenSource) { Option<SqlOrReplace>? __orReplace = orReplace; Option<SqlTableScope>? __tableScope = tableScope; Option<SqlIfNotExists>? __ifNotExists = ifNotExists; ICopyTrackerTokenSource __trackerTokenSource = trackerTokenSource; return Copy(default(bool?), __orReplace, __tableScope, __ifNotExists, __trackerTokenSource); }

        [ExcludeFromCodeCoverage]
        public VtCreateExternalTableStart Copy(bool? managed = default(bool?), Option<SqlOrReplace>? orReplace = default(Option<SqlOrReplace>?), Option<SqlTableScope>? tableScope = default(Option<SqlTableScope>?), Option<SqlIfNotExists>? ifNotExists = default(Option<SqlIfNotExists>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Managed is three-state. Null keeps the current Managed, true sets the MANAGED
            // keyword and false leaves it empty. Each optional argument replaces the current value
            // only when HasValue is set, while Create, External and Table are always carried over.
            // For example, Copy(managed: false) returns a node like this one with no MANAGED.
            var result = VtEmit.Instance.CreateCreateExternalTableStart(Create, managed.HasValue ? managed.Value ? (Option<VtKeyword>)(VtKeyword)Keyword.Managed : (Option<VtKeyword>)Option.Empty : Managed, orReplace.HasValue ? orReplace.Value : OrReplace, External, tableScope.HasValue ? tableScope.Value : TableScope, Table, ifNotExists.HasValue ? ifNotExists.Value : IfNotExists);
			// Records the new node against the tracker token source before returning it.
			TrackCopy(result, trackerTokenSource);
			return result;
		}
        /// <summary>
        /// Applies the replacer context to every member, in the same order as the slots, and emits
        /// a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => VtEmit.Instance.CreateCreateExternalTableStart(ctx.Apply(Create), ctx.Apply(Managed), ctx.Apply(OrReplace), ctx.Apply(External), ctx.Apply(TableScope), ctx.Apply(Table), ctx.Apply(IfNotExists));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => VtLanguageServices.Instance;

        static VtCreateExternalTableStart()
        {
            // Instance constructors read InitToken through the discard, which refers to the value
            // assigned here.
            InitToken = VtLanguageServices.InitToken;
        }

        #region Factory & Serializer

        /// <summary>
        /// Factory class for VtCreateExternalTableStart nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtCreateExternalTableStart, Builder>
        {
            /// <summary>
            /// Creates a located error node through the constructor that forces isError to true.
            /// </summary>
            protected override VtCreateExternalTableStart CreateErrorNode(ref LocationInfo location) { return new VtCreateExternalTableStart(ref location); }
            protected override VtCreateExternalTableStart CreateErrorNode(Sequence<PlainAtom> text) { return new VtCreateExternalTableStart(text); }
            public override Builder CreateBuilder(VtCreateExternalTableStart node) { return new Builder(node); }
        }
        /// <summary>
        /// Serializer class for VtCreateExternalTableStart nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtCreateExternalTableStart>
        {
            /// <summary>
            /// Identifies this serializer by the fixed key constant.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(VtCreateExternalTableStart node, SerializerContext ctx)
            {
                // Written in the order CreateObject reads them back.
                ctx.Write(node.Create);
                node.Managed.Serialize(ctx);
                node.OrReplace.Serialize(ctx);
                ctx.Write(node.External);
                node.TableScope.Serialize(ctx);
                ctx.Write(node.Table);
                node.IfNotExists.Serialize(ctx);
            }
            /// <summary>
            /// Reads the children back in exactly the order WriteChildren wrote them and builds the
            /// node through the non-validating protected constructor.
            /// </summary>
            protected override VtCreateExternalTableStart CreateObject(SerializerContext ctx) { return new VtCreateExternalTableStart((SqlKeyword)ctx.Read(), Option<VtKeyword>.Read(ctx), Option<SqlOrReplace>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlTableScope>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), 0); }
        }
        /// <summary>
        /// Builder class for VtCreateExternalTableStart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<VtCreateExternalTableStart>
        {
            public override int TypeId => VtConstants.CreateExternalTableStart;

            /// <summary>
            /// With an origin, Managed becomes true or false from whether the origin has the
            /// keyword, and each optional part is copied only if present. Without an origin,
            /// managed stays null and the members stay unset.
            /// </summary>
            public Builder(VtCreateExternalTableStart origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Stored as a bool, so the builder keeps only whether MANAGED is present, not
                    // the keyword node itself.
                    managed = origin.Managed.HasValue;
                    if (origin.OrReplace.HasValue)
                    {
                        orReplace.Value = origin.OrReplace.Value;
                    }
                    if (origin.TableScope.HasValue)
                    {
                        tableScope.Value = origin.TableScope.Value;
                    }
                    if (origin.IfNotExists.HasValue)
                    {
                        ifNotExists.Value = origin.IfNotExists.Value;
                    }
                }
            }
            private bool? managed;
            public bool? Managed
            {
                get { return managed; }
                // Marks the builder modified after every assignment, including one to null.
                set { this.managed = value; this.SetModified(); }
            }
            private BaseBuilder.Member<SqlOrReplace> orReplace;
            public SqlOrReplace OrReplace
            {
                get => orReplace.Value;
                set => orReplace.SetValue(value, this);
            }
            /// <summary>
            /// Returns a nested builder for OrReplace created by the given factory. When BuildImpl
            /// runs, that builder's Build result takes precedence over OrReplace.Value.
            /// </summary>
            public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrReplace where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlOrReplace, TNode, TBuilder>(factory, ref orReplace);
            public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrReplace => orReplace.SetBuilder((IAstBuilder<SqlOrReplace>)builder, this);
            /// <summary>
            /// Exposes the orReplace member by reference through a proxy, so callers can edit the
            /// builder's field in place.
            /// </summary>
            public MemberProxy<SqlOrReplace> GetOrReplaceSlot() => CreateMemberProxy(this, static builder => ref builder.orReplace);

            private BaseBuilder.Member<SqlTableScope> tableScope;
            public SqlTableScope TableScope
            {
                get => tableScope.Value;
                set => tableScope.SetValue(value, this);
            }
            public TBuilder GetTableScopeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTableScope where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlTableScope, TNode, TBuilder>(factory, ref tableScope);
            public void SetTableScopeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableScope => tableScope.SetBuilder((IAstBuilder<SqlTableScope>)builder, this);
            /// <summary>
            /// Exposes the tableScope member by reference through a proxy, in the same way as
            /// GetOrReplaceSlot.
            /// </summary>
            public MemberProxy<SqlTableScope> GetTableScopeSlot() => CreateMemberProxy(this, static builder => ref builder.tableScope);

            private BaseBuilder.Member<SqlIfNotExists> ifNotExists;
            public SqlIfNotExists IfNotExists
            {
                get => ifNotExists.Value;
                set => ifNotExists.SetValue(value, this);
            }
            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifNotExists);
            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists => ifNotExists.SetBuilder((IAstBuilder<SqlIfNotExists>)builder, this);
            /// <summary>
            /// Exposes the ifNotExists member by reference through a proxy, in the same way as
            /// GetOrReplaceSlot.
            /// </summary>
            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot() => CreateMemberProxy(this, static builder => ref builder.ifNotExists);

            #region Build
            protected override VtCreateExternalTableStart BuildImpl()
            {
                // Each optional is wrapped with Option.New, so the nullable arguments always have
                // a value. Copy therefore takes all three parts from builder state, with a nested
                // builder's result winning over a stored value. Managed is passed through, so null
                // here keeps the origin's keyword.
                if (Origin != null)
                    return Origin.Copy(managed, orReplace: Option.New(orReplace.Builder?.Build() ?? orReplace.Value), tableScope: Option.New(tableScope.Builder?.Build() ?? tableScope.Value), ifNotExists: Option.New(ifNotExists.Builder?.Build() ?? ifNotExists.Value), trackerTokenSource: CopyTrackerToken);

                try
                {
                    // With no origin, the node is emitted from builder state and carries the
                    // builder's Comments. Create, External and Table are not supplied here.
                    return VtEmit.Instance.CreateExternalTableStart(managed, orReplace.Builder?.Build() ?? orReplace.Value, tableScope.Builder?.Build() ?? tableScope.Value, ifNotExists.Builder?.Build() ?? ifNotExists.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-argument failure from emission into the base builder's
                    // missing-member exception, so the caller learns which required member was
                    // absent.
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
    }
}
