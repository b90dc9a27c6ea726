/*
 * Models a clause made of a FOR keyword, an UPDATE keyword, an optional OF keyword and a
 * comma-separated column list as an immutable syntax node. The internal constructors check the
 * required members, then hand off to protected constructors that only assign fields. The error and
 * raw-text constructors leave those members unset. Children are exposed as four ordered slots and
 * serialized in that same order, and Copy and Replace both build new nodes through Db2Emit. The
 * nested Builder either copies an origin node or emits a fresh clause, and reports a missing
 * required member through its own exception.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2UpdateClause : SqlSelectBodyClause
    {
        public readonly SqlKeyword For;
        public readonly SqlKeyword Update;
        public readonly Option<SqlKeyword> Of;
        public readonly Sequence<SqlExpr, SqlComma> Columns;
        public const string NodeName = "UpdateClause";
        /// <summary>
        /// The static initializer reads Db2LanguageServices.InitToken, and every constructor reads
        /// this field, so that initialization has run before any instance exists.
        /// </summary>
        static readonly Nil InitToken = Db2LanguageServices.InitToken;

        /// <summary>
        /// Validation runs inside the argument list, so a null For, Update or Columns throws before
        /// any base constructor runs. Of is an Option and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2UpdateClause(SqlKeyword for_, SqlKeyword update, Option<SqlKeyword> of, Sequence<SqlExpr, SqlComma> columns) : this((MemberValidation(for_, update, columns) ? for_ : null), update, of, columns, 0) {}
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword for_, SqlKeyword update, Sequence<SqlExpr, SqlComma> columns)
        {
            // Only the first null member is reported, in the order For, Update, Columns. If both
            // Update and Columns are null, the exception names Update.
            var memberName = for_ is null ? nameof(For) : update is null ? nameof(Update) : columns is null ? nameof(Columns) : null;
            if (memberName != null) throw new ArgumentNullException(memberName, "Db2UpdateClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this non-validating overload from the validating
        /// one. The serializer calls it directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2UpdateClause(SqlKeyword for_, SqlKeyword update, Option<SqlKeyword> of, Sequence<SqlExpr, SqlComma> columns, int __filler) : base(0)
        {
            // Reading InitToken forces this type's static initialization, and with it
            // Db2LanguageServices.InitToken, before the fields are assigned.
            var _ = InitToken;
            this.For = for_;
            this.Update = update;
            this.Of = of;
            this.Columns = columns;
        }

        /// <summary>
        /// Applies the same member validation as the first constructor, but also passes source
        /// location to the base with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2UpdateClause(SqlKeyword for_, SqlKeyword update, Option<SqlKeyword> of, Sequence<SqlExpr, SqlComma> columns, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(for_, update, columns) ? for_ : null), update, of, columns) {}
        [ExcludeFromCodeCoverage]
        protected Db2UpdateClause(ref LocationInfo locationInfo, SqlKeyword for_, SqlKeyword update, Option<SqlKeyword> of, Sequence<SqlExpr, SqlComma> columns) : base(ref locationInfo, false)
        {
            var _ = InitToken;
            this.For = for_;
            this.Update = update;
            this.Of = of;
            this.Columns = columns;
        }

        /// <summary>
        /// The error-node constructors leave For, Update, Of and Columns unassigned, so code
        /// walking such a node cannot assume its members exist.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2UpdateClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {var _ = InitToken;}

        /// <summary>
        /// Builds an error node from raw text atoms. The factory uses this and the location-only
        /// constructor below for its two CreateErrorNode overloads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2UpdateClause(Sequence<PlainAtom> text) : base(text) {var _ = InitToken;}

        [ExcludeFromCodeCoverage]
        protected internal Db2UpdateClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {var _ = InitToken;}

        [ExcludeFromCodeCoverage]
        protected Db2UpdateClause(PlainAtom node) : base(node) {var _ = InitToken;}

        #region SyntaxNode Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.UpdateClause; } }

        /// <summary>
        /// The slot order For, Update, Of, Columns must agree with SlotCount and with the
        /// serializer's write order. Of and Columns fill the slot themselves because they are an
        /// option and a sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(For);
                case 1: return slot.Fill(Update);
                case 2: return Of.Fill(ref slot);
                case 3: return Columns.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        #endregion

        #region Factory

        /// <summary>
        /// The factory is created on first access and then cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2UpdateClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2UpdateClause, Builder>
        {
            #region Implementation

            protected override Db2UpdateClause CreateErrorNode(ref LocationInfo location) {return new Db2UpdateClause(ref location);}
            protected override Db2UpdateClause CreateErrorNode(Sequence<PlainAtom> text) {return new Db2UpdateClause(text);}

            #endregion

            public override Builder CreateBuilder(Db2UpdateClause node) {return new Builder(node);}
        }
        static NodeFactory factory = null;

        /// <summary>
        /// A null argument keeps the current value. For of, true sets the standard OF keyword and
        /// false removes it, so Copy(of: false) yields the same FOR, UPDATE and columns with no OF.
        /// For and Update are always reused as they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2UpdateClause Copy(bool? of = null, Sequence<SqlExpr, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateUpdateClause(For, Update, of is null ? Of : (bool)of ? (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Of : Option.Empty, columns??Columns);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the clause from each child after the replacer context has been applied to it,
        /// passing them in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx){return Db2Emit.Instance.CreateUpdateClause(ctx.Apply(this.For), ctx.Apply(this.Update), ctx.Apply(this.Of), ctx.Apply(this.Columns));}
        #endregion
        #region LanguageServices

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services {get {return Db2LanguageServices.Instance;}}

        #endregion
        #region Serialization

        /// <summary>
        /// The nested Serializer returns this constant as its Key, which identifies this node type
        /// in serialized data.
        /// </summary>
        const long uniqueKey = 639276723740746694L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so the serializer can be found by
        /// composition rather than registered by hand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        [method: ExcludeFromCodeCoverage]
        internal class Serializer() : CompoundSerializer<Db2UpdateClause>
        {
            public override long Key {get {return Db2UpdateClause.uniqueKey;}}

            /// <summary>
            /// Writes the children in slot order, and CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(Db2UpdateClause node, SerializerContext ctx)
            {
                ctx.Write(node.For);
                ctx.Write(node.Update);
                node.Of.Serialize(ctx);
                node.Columns.Serialize(ctx);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the four reads take For, Update, Of and
            /// Columns in the order they were written.
            /// </summary>
            protected override Db2UpdateClause CreateObject(SerializerContext ctx) {return new Db2UpdateClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), 0);}
        }

        #endregion

        [ExcludeFromCodeCoverage]
        [method: ExcludeFromCodeCoverage]
        public class Builder(Db2UpdateClause origin = null) : CompoundBuilder<Db2UpdateClause>(origin)
        {
            public override int TypeId { get { return Db2Constants.UpdateClause; } }

            public bool? Of
            {
                get {return of;}
                set
                {
                    of = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Starts as true when the origin has an OF keyword and as null otherwise, so an
            /// untouched builder leaves Of unchanged through Copy's null-means-keep rule.
            /// </summary>
            bool? of = origin != null && origin.Of.HasValue ? true : null;

            /// <summary>
            /// Created lazily from the current columns. Once it exists, BuildImpl uses its output
            /// in preference to the columns field.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ColumnsBuilder {get {return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns));}}
            SequenceBuilder<SqlExpr, SqlComma> columnsBuilder = null;
            public Sequence<SqlExpr, SqlComma> Columns
            {
                get {return columns;}
                set
                {
                    columns = value;
                    SetModified();
                    // Dropping the sequence builder makes the newly assigned sequence win at build
                    // time over any earlier builder edits.
                    columnsBuilder = null;
                }
            }
            Sequence<SqlExpr, SqlComma> columns = origin?.Columns;

            protected override Db2UpdateClause BuildImpl() 
            {
                // With an origin, the result is a Copy that carries this builder's copy tracker
                // token. Otherwise Db2Emit creates a new clause with the builder's comments, and a
                // null required member is turned into the builder's missing-member exception.
                if (Origin != null) return Origin.Copy(of, columnsBuilder?.Build()??columns, CopyTrackerToken);
                try {return Db2Emit.Instance.UpdateClause(of, columnsBuilder?.Build()??columns, Comments);}
                catch (ArgumentNullException ex) {throw GetMissingMemberException(ex);}
            }
        }
    }
}
