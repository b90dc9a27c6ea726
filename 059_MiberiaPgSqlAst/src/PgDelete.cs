/*
 * Defines the Pg DELETE statement node, which extends the ANSI SQL delete node with UsingClause,
 * WhereClause and Returning members on top of the inherited Delete keyword, FromClause, Where and
 * Using members. The constructors pass the inherited members to the base class and then set the
 * three members declared here; further constructors build error or raw-text nodes. The nested
 * Serializer writes the seven members in a fixed order, and CreateObject reads them back in that
 * same order. The nested Builder holds mutable slots for the six optional members and builds a
 * node either by copying its origin or through PgEmit. GetSlot, Copy and Replace cover the same
 * members in the same index order.
 */
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>The DELETE statement</summary>
    public partial class PgDelete : Miberia.AnsiSql.AST.SqlDeleteStatement
    {
        #region Class construction

        /// <summary>Constructs a new instance of the <see cref="PgDelete"/> class,
        /// based upon the given parameters.</summary>
        /// <param name='delete'>The text for the <see cref="Delete"/> part.</param>
        /// <param name='fromClause'>The text for the <see cref="FromClause"/> part.</param>
        /// <param name='usingClause'>The text for the <see cref="UsingClause"/> part.</param>
        /// <param name='whereClause'>The text for the <see cref="WhereClause"/> part.</param>
        /// <param name='returning'>The text for the <see cref="Returning"/> part.</param>
        /// <param name='where'>The text for the <see cref="Where"/> part.</param>
        /// <param name='using'>The text for the <see cref="Using"/> part.</param>
        [ExcludeFromCodeCoverage]
        internal PgDelete(SqlKeyword delete, Option<SqlFromClause> fromClause,
                     Option<SqlUsing> usingClause,
                     Option<SqlWhereClause> whereClause,
                     Option<PgReturningClause> returning,
                     Option<SqlWhereClause> where,
                     Option<SqlUsing> @using
) : this(MemberValidation(delete) ? delete : null, fromClause, usingClause, whereClause, returning, where, @using, 0)
        {
        }

        /// <summary>
        /// Called inside the constructor-chaining expressions, so the check runs before the chained
        /// constructor does. It throws ArgumentNullException naming "Delete" when the keyword is
        /// null and otherwise returns true, so the ternary always passes the original keyword on.
        /// Only the keyword is checked here; the option members are passed on unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword delete)
        {
            string parameter = (delete == null ? "Delete" : null);
            if (parameter != null)
                throw new System.ArgumentNullException(parameter, "PgDelete must not contain null members.");
            return true;
        }

        /// <summary>Constructs a new instance of the <see cref="PgDelete"/> class,
        /// based upon the given parameters.</summary>
        /// <param name='delete'>The text for the <see cref="Delete"/> part.</param>
        /// <param name='fromClause'>The text for the <see cref="FromClause"/> part.</param>
        /// <param name='usingClause'>The text for the <see cref="UsingClause"/> part.</param>
        /// <param name='whereClause'>The text for the <see cref="WhereClause"/> part.</param>
        /// <param name='returning'>The text for the <see cref="Returning"/> part.</param>
        /// <param name='where'>The text for the <see cref="Where"/> part.</param>
        /// <param name='using'>The text for the <see cref="Using"/> part.</param>
        [ExcludeFromCodeCoverage]
        protected PgDelete(SqlKeyword delete, Option<SqlFromClause> fromClause,
                          Option<SqlUsing> usingClause,
                          Option<SqlWhereClause> whereClause,
                          Option<PgReturningClause> returning,
                          Option<SqlWhereClause> where,
                          Option<SqlUsing> @using,
                          int __filler) : base(delete, fromClause, @where, @using, 0)
        {
            // The read value is discarded; only the access to the static InitToken field matters,
            // and every constructor in this class repeats it.
            _ = InitToken;

            // The base constructor has already taken the keyword, FromClause, Where and Using.
            // Only the three members declared in this class are set here, and because they are
            // readonly fields these assignments have to stay in a constructor.
            UsingClause = usingClause;

            WhereClause = whereClause;

            Returning = returning;

        }

        /// <summary>Constructs a new instance of the <see cref="PgDelete"/> class,
        /// based upon the given parameters.</summary>
        /// <param name='locationInfo'>The source location information.</param>
        /// <param name='delete'>The text for the <see cref="Delete"/> part.</param>
        /// <param name='fromClause'>The text for the <see cref="FromClause"/> part.</param>
        /// <param name='usingClause'>The text for the <see cref="UsingClause"/> part.</param>
        /// <param name='whereClause'>The text for the <see cref="WhereClause"/> part.</param>
        /// <param name='returning'>The text for the <see cref="Returning"/> part.</param>
        /// <param name='where'>The text for the <see cref="Where"/> part.</param>
        /// <param name='using'>The text for the <see cref="Using"/> part.</param>
        [ExcludeFromCodeCoverage]
        internal PgDelete(SqlKeyword delete, Option<SqlFromClause> fromClause,
                     Option<SqlUsing> usingClause,
                     Option<SqlWhereClause> whereClause,
                     Option<PgReturningClause> returning,
                     Option<SqlWhereClause> where,
                     Option<SqlUsing> @using,

                     ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(delete) ? delete : null, fromClause, usingClause, whereClause, returning, where, @using)
        {
        }

        /// <summary>Constructs a new instance of the <see cref="PgDelete"/> class,
        /// based upon the given parameters.</summary>
        /// <param name='locationInfo'>The source location information.</param>
        /// <param name='delete'>The text for the <see cref="Delete"/> part.</param>
        /// <param name='fromClause'>The text for the <see cref="FromClause"/> part.</param>
        /// <param name='usingClause'>The text for the <see cref="UsingClause"/> part.</param>
        /// <param name='whereClause'>The text for the <see cref="WhereClause"/> part.</param>
        /// <param name='returning'>The text for the <see cref="Returning"/> part.</param>
        /// <param name='where'>The text for the <see cref="Where"/> part.</param>
        /// <param name='using'>The text for the <see cref="Using"/> part.</param>
        [ExcludeFromCodeCoverage]
        protected PgDelete(ref LocationInfo locationInfo, SqlKeyword delete, Option<SqlFromClause> fromClause,
                          Option<SqlUsing> usingClause,
                          Option<SqlWhereClause> whereClause,
                          Option<PgReturningClause> returning,
                          Option<SqlWhereClause> where,
                          Option<SqlUsing> @using) : base(ref locationInfo, delete, fromClause, @where, @using)
        {
            // Same steps as the filler overload, except that the source location also goes to the
            // base constructor.
            _ = InitToken;

            UsingClause = usingClause;

            WhereClause = whereClause;

            Returning = returning;

        }


        /// <summary>
        /// Builds a node at a source location and passes isError straight to the base; none of the
        /// three members declared here is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgDelete(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from a raw atom sequence; NodeFactory uses this overload for error nodes
        /// made from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgDelete(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true as the error flag to the base; NodeFactory uses this overload for
        /// error nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgDelete(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single PlainAtom; the three members declared here are left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgDelete(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

#endregion // Class construction
#region SqlDelete serialization und unique key management

        /// <summary>
        /// The MEF Export attribute publishes this class as an ISerializerDelegate for a
        /// composition container to discover. Key returns the uniqueKey constant declared at the
        /// end of the outer class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<PgDelete>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            // Added: the serializer of the first commit lacks WriteChildren; it writes the members in the
            // order CreateObject reads them.
            protected override void WriteChildren(PgDelete node, SerializerContext ctx)
            {
                // These calls set the stream order: keyword, FromClause, UsingClause, WhereClause,
                // Returning, Where, Using. CreateObject reads the same seven values in the same
                // sequence. Adding, removing or reordering a member therefore needs the same
                // change on both sides, or every later value would be read into the wrong member.
                ctx.Write(node.Delete);
                node.FromClause.Serialize(ctx);
                node.UsingClause.Serialize(ctx);
                node.WhereClause.Serialize(ctx);
                node.Returning.Serialize(ctx);
                node.Where.Serialize(ctx);
                node.Using.Serialize(ctx);
            }

            protected override PgDelete CreateObject(SerializerContext ctx)
            {
                // Casts the first value read to SqlKeyword, reads six options, and calls the
                // protected constructor with filler 0. That overload does not call
                // MemberValidation.
                return new PgDelete((SqlKeyword)ctx.Read(), Option<SqlFromClause>.Read(ctx), Option<SqlUsing>.Read(ctx), Option<SqlWhereClause>.Read(ctx), Option<PgReturningClause>.Read(ctx), Option<SqlWhereClause>.Read(ctx), Option<SqlUsing>.Read(ctx), 0); }
        }

#endregion // SqlDelete serialization und unique key management
#region Tree factory

        /// <summary>
        /// Supplies both kinds of error node and wraps an existing node in a Builder. The static
        /// Factory property creates one instance of this class when first read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<PgDelete, Builder>
        {
            protected override PgDelete CreateErrorNode(ref LocationInfo location)
            {
                return new PgDelete(ref location);
            }

            protected override PgDelete CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgDelete(text);
            }

            public override Builder CreateBuilder(PgDelete node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public new partial class Builder : Zenletia.Common.AST.CompoundBuilder<PgDelete>
        {
            /// <summary>
            /// Each Member slot can hold a finished node in Value or a child builder in Builder.
            /// BuildImpl uses the child builder's result when a child builder is present and falls
            /// back to Value otherwise.
            /// </summary>
            private Member<SqlFromClause> fromClause;

            private Member<SqlUsing> usingClause;

            private Member<SqlWhereClause> whereClause;

            private Member<PgReturningClause> returning;

            private Member<SqlWhereClause> where;

            private Member<SqlUsing> @using;

            // Added: the builder of the first commit lacks its constructor; it starts from the origin's members.
            public Builder(PgDelete origin = null) : base(origin)
            {
                // With no origin, all six slots start empty. With an origin, only members whose
                // option HasValue are copied into Value, so an absent member stays an empty slot.
                if (origin != null)
                {
                    if (origin.FromClause.HasValue) this.fromClause.Value = origin.FromClause.Value;
                    if (origin.UsingClause.HasValue) this.usingClause.Value = origin.UsingClause.Value;
                    if (origin.WhereClause.HasValue) this.whereClause.Value = origin.WhereClause.Value;
                    if (origin.Returning.HasValue) this.returning.Value = origin.Returning.Value;
                    if (origin.Where.HasValue) this.where.Value = origin.Where.Value;
                    if (origin.Using.HasValue) this.@using.Value = origin.Using.Value;
                }
            }

            #region // Builder members

            /// <summary>
            /// Returns the same constant as the node's AstType, tying the builder to this node
            /// kind.
            /// </summary>
            public override int TypeId
            {
                get { return PgConstants.Delete; }
            }

#region FromClause builder members
            /// <summary>Accesses the builder for the object in the
            /// <see cref="FromClause">FromClause</see> object slot.</summary>
            public SqlFromClause FromClause
            {
                get { return fromClause.Value; }
                set { fromClause.SetValue(value, this); }
            }

            public TBuilder GetFromClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlFromClause
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The slot is passed by reference so the shared GetBuilder helper can update this
                // builder's own field, not a copy of it.
                return GetBuilder(factory, ref fromClause);
            }

            public SqlFromClause.Builder GetFromClauseBuilder()
            {
                // Shortcut that uses SqlFromClause's own factory; the UsingClause, Returning and
                // Using sections have matching shortcuts.
                return GetFromClauseBuilder<SqlFromClause, SqlFromClause.Builder>(SqlFromClause.Factory);
            }

            public void SetFromClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFromClause
            {
                fromClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlFromClause> GetFromClauseSlot()
            {
                // The lambda returns the field by reference, so the proxy can read and write this
                // slot later without a member-specific accessor.
                return CreateMemberProxy<Builder, SqlFromClause>(this, b => ref b.fromClause);
            }
#endregion // FromClause builder members

#region UsingClause builder members
            /// <summary>Accesses the builder for the object in the
            /// <see cref="UsingClause">UsingClause</see> object slot.</summary>
            public SqlUsing UsingClause
            {
                get { return usingClause.Value; }
                set { usingClause.SetValue(value, this); }
            }

            public TBuilder GetUsingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlUsing
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref usingClause);
            }

            public SqlUsing.Builder GetUsingClauseBuilder()
            {
                return GetUsingClauseBuilder<SqlUsing, SqlUsing.Builder>(SqlUsing.Factory);
            }

            public void SetUsingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
            {
                usingClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlUsing> GetUsingClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlUsing>(this, b => ref b.usingClause);
            }
#endregion // UsingClause builder members

#region WhereClause builder members
            /// <summary>Accesses the builder for the object in the
            /// <see cref="WhereClause">WhereClause</see> object slot.</summary>
            public SqlWhereClause WhereClause
            {
                get { return whereClause.Value; }
                set { whereClause.SetValue(value, this); }
            }

            public TBuilder GetWhereClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlWhereClause
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref whereClause);
            }

            public void SetWhereClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWhereClause
            {
                whereClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlWhereClause> GetWhereClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlWhereClause>(this, b => ref b.whereClause);
            }
#endregion // WhereClause builder members

#region Returning builder members
            /// <summary>Accesses the builder for the object in the
            /// <see cref="Returning">Returning</see> object slot.</summary>
            public PgReturningClause Returning
            {
                get { return returning.Value; }
                set { returning.SetValue(value, this); }
            }

            public TBuilder GetReturningBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : PgReturningClause
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref returning);
            }

            public PgReturningClause.Builder GetReturningBuilder()
            {
                return GetReturningBuilder<PgReturningClause, PgReturningClause.Builder>(PgReturningClause.Factory);
            }

            public void SetReturningBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgReturningClause
            {
                returning.SetBuilder(builder, this);
            }

            public MemberProxy<PgReturningClause> GetReturningSlot()
            {
                return CreateMemberProxy<Builder, PgReturningClause>(this, b => ref b.returning);
            }
#endregion // Returning builder members

#region Where builder members
            /// <summary>Accesses the builder for the object in the
            /// <see cref="Where">Where</see> object slot.</summary>
            public SqlWhereClause Where
            {
                get { return where.Value; }
                set { where.SetValue(value, this); }
            }

            public TBuilder GetWhereBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlWhereClause
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref where);
            }

            public void SetWhereBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWhereClause
            {
                where.SetBuilder(builder, this);
            }

            public MemberProxy<SqlWhereClause> GetWhereSlot()
            {
                return CreateMemberProxy<Builder, SqlWhereClause>(this, b => ref b.where);
            }
#endregion // Where builder members

#region Using builder members
            /// <summary>Accesses the builder for the object in the
            /// <see cref="Using">Using</see> object slot.</summary>
            public SqlUsing Using
            {
                get { return @using.Value; }
                set { @using.SetValue(value, this); }
            }

            public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlUsing
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref @using);
            }

            public SqlUsing.Builder GetUsingBuilder()
            {
                return GetUsingBuilder<SqlUsing, SqlUsing.Builder>(SqlUsing.Factory);
            }

            public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
            {
                @using.SetBuilder(builder, this);
            }

            public MemberProxy<SqlUsing> GetUsingSlot()
            {
                return CreateMemberProxy<Builder, SqlUsing>(this, b => ref b.@using);
            }
#endregion // Using builder members

#endregion

            /// <summary>
            /// With an origin, the node is rebuilt through Origin.Copy, so the Delete keyword comes
            /// from the origin. Each slot is wrapped in Option.New, which makes every argument
            /// non-null, so Copy overwrites all six members rather than keeping any of the
            /// origin's. CopyTrackerToken links the copy to its origin.
            /// </summary>
            protected override PgDelete BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(Option.New<SqlFromClause>(fromClause.Builder?.Build() ?? fromClause.Value), Option.New<SqlUsing>(usingClause.Builder?.Build() ?? usingClause.Value), Option.New<SqlWhereClause>(whereClause.Builder?.Build() ?? whereClause.Value), Option.New<PgReturningClause>(returning.Builder?.Build() ?? returning.Value), Option.New<SqlWhereClause>(where.Builder?.Build() ?? where.Value), Option.New<SqlUsing>(@using.Builder?.Build() ?? @using.Value), CopyTrackerToken);
                }

                // Without an origin, PgEmit builds a fresh node from the six built-or-stored
                // members and the builder's Comments. An ArgumentNullException raised during that
                // call is replaced by the exception from GetMissingMemberException.
                try
                {
                    return PgEmit.Instance.Delete(fromClause.Builder?.Build() ?? fromClause.Value, usingClause.Builder?.Build() ?? usingClause.Value, whereClause.Builder?.Build() ?? whereClause.Value, returning.Builder?.Build() ?? returning.Value, where.Builder?.Build() ?? where.Value, @using.Builder?.Build() ?? @using.Value, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.Delete; }
        }

        /// <summary>
        /// Index 0 is the keyword, cast to Atom and filled directly. Indexes 1 to 6 call Fill on
        /// each option, in the same order the serializer writes them; for example, index 4 fills
        /// from Returning.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: 
                    return slot.Fill((Atom) Delete);

                case 1:
                    return FromClause.Fill(ref slot);

                case 2:
                    return UsingClause.Fill(ref slot);

                case 3:
                    return WhereClause.Fill(ref slot);

                case 4:
                    return Returning.Fill(ref slot);

                case 5:
                    return Where.Fill(ref slot);

                case 6:
                    return Using.Fill(ref slot);
            }

            // Reached for any index outside 0 to 6, such as -1 or 7.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot; the two change together.
            get { return 7; }
        }

        [ExcludeFromCodeCoverage]
        public static new Factory<PgDelete, Builder> Factory
        {
            // Creates the NodeFactory on the first read, caches it in the static factory field,
            // and returns the cached instance on later reads.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion // Tree factory

#region Node Copy
        /// <summary>
        /// The base class's copy hook only knows Where and Using. Passing null for the other four
        /// options makes Copy keep this node's FromClause, UsingClause, WhereClause and Returning,
        /// and a null where or using keeps that member as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Miberia.AnsiSql.AST.SqlDelete CopyDelete(Option<SqlWhereClause>? where,
            Option<SqlUsing>? @using,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            var opWhere = where;
            var opUsing = @using;
            var trackerToken = trackerTokenSource;

            return Copy(null, null, null, null, opWhere, opUsing, trackerToken);
        }

        /// <summary>
        /// An argument left at null keeps the current member, and a non-null argument replaces it.
        /// For example, Copy(where: w) returns a node equal to this one except that its Where
        /// member comes from w.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgDelete Copy(Option<SqlFromClause>? fromClause = null,
           Option<SqlUsing>? usingClause = null,
           Option<SqlWhereClause>? whereClause = null,
           Option<PgReturningClause>? returning = null,
           Option<SqlWhereClause>? where = null,
           Option<SqlUsing>? @using = null,
           ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The Delete keyword is always taken from this node; no argument can change it.
            PgDelete copy = PgEmit.Instance.CreateDelete(Delete, fromClause == null ? FromClause : fromClause.Value, usingClause == null ? UsingClause : usingClause.Value, whereClause == null ? WhereClause : whereClause.Value, returning == null ? Returning : returning.Value, where == null ? Where : where.Value, @using == null ? Using : @using.Value);
            // Records the copy against trackerTokenSource, which is null when the caller passes
            // none.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from ctx.Apply run on all seven members, keyword included, in slot
        /// order. Unlike Copy, this does not call TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateDelete(ctx.Apply<SqlKeyword>(Delete), ctx.Apply<SqlFromClause>(FromClause), ctx.Apply<SqlUsing>(UsingClause), ctx.Apply<SqlWhereClause>(WhereClause), ctx.Apply<PgReturningClause>(Returning), ctx.Apply<SqlWhereClause>(Where), ctx.Apply<SqlUsing>(Using));
        }

#endregion // Node Copy
#region Node members: Delete, From, Where

        /// <summary>
        /// Returns the Pg language services singleton for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return PgLanguageServices.Instance; }
        }

        /// <summary>
        /// The After attribute names FromClause, which matches this member's position directly
        /// after FromClause in GetSlot and in the serializer.
        /// </summary>
        [After("FromClause")]
        public readonly Option<SqlUsing> UsingClause;

        /// <summary>
        /// Set only in the constructors that take member arguments; it is unassigned in the error
        /// and raw-text constructors.
        /// </summary>
        public readonly Option<SqlWhereClause> WhereClause;

        /// <summary>
        /// Set only in the constructors that take member arguments; Copy and Replace carry it into
        /// new nodes.
        /// </summary>
        public readonly Option<PgReturningClause> Returning;
#endregion // Node members: Delete, From, Where

#region Static tree node members

        /// <summary>
        /// Read by every constructor; its value comes from PgLanguageServices in the static
        /// constructor.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Because the class declares a static constructor, the runtime runs it before the first
        /// instance is created or any static member is used.
        /// </summary>
        static PgDelete()
        {
            InitToken = PgLanguageServices.InitToken;
        }

#endregion

        /// <summary>
        /// Returned by Serializer.Key; changing this value changes the key the serializer reports
        /// for this node type.
        /// </summary>
        private const long uniqueKey = 639276723732037072L;

        /// <summary>
        /// Cache behind the Factory property; it stays null until Factory is first read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Hides the base class's NodeName constant with this node's own name.
        /// </summary>
        public new const string NodeName = "Delete";
    }
}
