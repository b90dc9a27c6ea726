/*
 * Builds and carries an immutable syntax-tree node for a Hive DROP TABLE statement, adding an
 * optional PURGE keyword to the ANSI drop-table node it extends. The constructors that take parts
 * from callers first check that DROP, TABLE and the table-name list are present. They then hand
 * the shared children to the base node and keep Purge here. GetSlot and SlotCount expose six
 * children in a fixed order, and the serializer writes and reads them in that same order. Edits go
 * through Copy, Replace or the nested Builder, which rebuilds through Copy when it started from an
 * existing node and emits a fresh node otherwise.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// Represents a drop table statement.
    /// </summary>
    public partial class HvDropTableStatement : SqlDropTableStatement
    {
        /// <summary>
        /// The optional PURGE keyword (Hive-specific syntax).
        /// </summary>
        public readonly Option<SqlKeyword> Purge;

        /// <summary>
        /// The unique node name for the <see cref="HvDropTableStatement"/> type.
        /// </summary>
        public new const string NodeName = "DropTableStatement";

        /// <summary>
        /// Creates a new <see cref="HvDropTableStatement"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvDropTableStatement(SqlKeyword drop, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, Sequence<SqlName, SqlComma> tableNames, Option<SqlDropBehavior> dropBehavior, Option<SqlKeyword> purge)
            : this(MemberValidation(drop, table, tableNames) ? drop : null, table, ifNotExists, tableNames, dropBehavior, purge, 0)
        {
        }

        /// <summary>
        /// Throws for the first missing member in the order Drop, Table, TableNames, so a call
        /// where both Drop and Table are null reports "Drop". It returns true or throws and never
        /// returns false, so callers can run it inside a constructor-chaining expression and still
        /// pass drop through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword table, Sequence<SqlName, SqlComma> tableNames)
        {
            var parameterName =
                drop == null ? "Drop" :
                table == null ? "Table" :
                tableNames == null ? "TableNames" :
                null;

            if (parameterName != null)
            {
                throw new ArgumentNullException(parameterName, "HvDropTableStatement must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Skips MemberValidation, which the serializer relies on when rebuilding from stored data.
        /// The trailing int is passed as 0 and only selects this overload apart from the validating
        /// one; the same 0 picks the matching base overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvDropTableStatement(SqlKeyword drop, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, Sequence<SqlName, SqlComma> tableNames, Option<SqlDropBehavior> dropBehavior, Option<SqlKeyword> purge, int __filler)
            : base(drop, table, ifNotExists, tableNames, dropBehavior, 0)
        {
            // The value read here is discarded. The read only ties construction to this type's
            // static initializer, which copies the init token from HvLanguageServices.
            _ = InitToken;
            Purge = purge;
        }

        /// <summary>
        /// Same validation as the plain constructor, but it routes to the overload that also
        /// records source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvDropTableStatement(SqlKeyword drop, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, Sequence<SqlName, SqlComma> tableNames, Option<SqlDropBehavior> dropBehavior, Option<SqlKeyword> purge, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, table, tableNames) ? drop : null, table, ifNotExists, tableNames, dropBehavior, purge)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvDropTableStatement(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, Sequence<SqlName, SqlComma> tableNames, Option<SqlDropBehavior> dropBehavior, Option<SqlKeyword> purge)
                        : base(ref locationInfo, drop, table, ifNotExists, tableNames, dropBehavior)
        {
            _ = InitToken;
            Purge = purge;
        }

        /// <summary>
        /// Error-node constructor; Purge is not assigned on this path, nor on the other error and
        /// raw-text paths below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvDropTableStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by Factory876 to wrap unparsed text atoms as an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected HvDropTableStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error by passing isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected HvDropTableStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected HvDropTableStatement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Returns the same id as Builder.TypeId, which ties nodes and builders of this type
            // together.
            get { return HvConstants.DropTableStatement; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is Drop, Table, IfNotExists, TableNames, DropBehavior, Purge. It has to
            // match SlotCount and the serializer's write and read order, and any index outside 0
            // to 5 throws.
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Table);
                case 2: var ifNotExists = IfNotExists; return ifNotExists.Fill(ref slot);
                case 3: return TableNames.Fill(ref slot);
                case 4: var dropBehavior = DropBehavior; return dropBehavior.Fill(ref slot);
                case 5: return Purge.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 6; }
        }

        [ExcludeFromCodeCoverage]
        public static new Factory<HvDropTableStatement, Builder> Factory
        {
            // Created on first access and cached in the static field; the `new` modifier hides the
            // base type's factory so callers get this subclass's error nodes and builders.
            get { return factory ?? (factory = new Factory876()); }
        }

        [ExcludeFromCodeCoverage]
        new private class Factory876 : Factory<HvDropTableStatement, Builder>
        {
            protected override HvDropTableStatement CreateErrorNode(ref LocationInfo location)
            {
                return new HvDropTableStatement(ref location);
            }

            protected override HvDropTableStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvDropTableStatement(text);
            }

            public override Builder CreateBuilder(HvDropTableStatement node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Returns a new <see cref="HvDropTableStatement"/> from the current one but changing any of its components
        /// and tracking the copy for left-behind comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvDropTableStatement Copy(Option<SqlIfNotExists>? ifNotExists = default, Sequence<SqlName, SqlComma> tableNames = default, Option<SqlDropBehavior>? dropBehavior = default, bool? purge = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Null arguments keep the current values, and Drop and Table always come from this
            // node. For purge, null keeps the existing Purge, true inserts Keyword.Purge and false
            // clears it, so Copy(purge: false) on a node written with PURGE yields one without it,
            // with every other child unchanged.
            var node = HvEmit.Instance.CreateDropTableStatement(Drop, Table, ifNotExists ?? IfNotExists, tableNames ?? TableNames, dropBehavior ?? DropBehavior, purge.HasValue ? purge.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Purge : (Option<SqlKeyword>)Option.Empty : Purge);
            // Registers the new node against this one so comments left behind can be followed to
            // the copy.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, this passes every child, including the DROP and TABLE keywords, through
            // the replacer, and it does not track the copy.
            return HvEmit.Instance.CreateDropTableStatement(ctx.Apply(Drop), ctx.Apply(Table), ctx.Apply(IfNotExists), ctx.Apply(TableNames), ctx.Apply(DropBehavior), ctx.Apply(Purge));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return HvLanguageServices.Instance; } }

        /// <summary>
        /// The <see cref="HvDropTableStatement"/> builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<HvDropTableStatement>
        {
            [ExcludeFromCodeCoverage]
            public Builder(HvDropTableStatement origin = null)
                : base(origin)
            {
                // Only members the origin actually has are loaded. Drop and Table are not held by
                // the builder at all; with an origin, BuildImpl reuses them from it through Copy.
                if (origin != null)
                {
                    if (origin.IfNotExists.HasValue)
                        ifNotExists.Value = origin.IfNotExists.Value;
                    tableNames = origin.TableNames;
                    if (origin.DropBehavior.HasValue)
                        dropBehavior.Value = origin.DropBehavior.Value;
                    // The builder's purge stays null when the origin has no PURGE, which Copy
                    // reads as keep the origin's value. Otherwise it becomes true.
                    if (origin.Purge.HasValue)
                        this.purge = origin.Purge.HasValue;
                }
            }

            /// <inheritdoc/>
            public override int TypeId { get { return HvConstants.DropTableStatement; } }

            private BaseBuilder.Member<SqlIfNotExists> ifNotExists;

            /// <inheritdoc cref="SqlDropTableStatement.IfNotExists"/>
            [ExcludeFromCodeCoverage]
            public SqlIfNotExists IfNotExists
            {
                get { return ifNotExists.Value; }
                set { ifNotExists.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a new or existing builder for the node contained in <see cref="IfNotExists"/>.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifNotExists);
            }

            /// <summary>
            /// Sets the provided builder for the node that is contained in <see cref="IfNotExists"/>.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                ifNotExists.SetBuilder((IAstBuilder<SqlIfNotExists>)builder, this);
            }

            /// <summary>
            /// Provides a proxy for the builder for the node contained in <see cref="IfNotExists"/>.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
            {
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifNotExists);
            }

            /// <summary>
            /// Three states: null leaves Purge as it is, true adds the keyword and false removes it
            /// when the node is built.
            /// </summary>
            private bool? purge;

            [ExcludeFromCodeCoverage]
            public bool? Purge
            {
                get { return purge; }
                set { purge = value; SetModified(); }
            }

            private Sequence<SqlName, SqlComma> tableNames;

            /// <summary>
            /// Created lazily over tableNames; once it exists BuildImpl prefers its Build result
            /// over the raw tableNames field.
            /// </summary>
            private SequenceBuilder<SqlName, SqlComma> tableNamesBuilder;

            /// <returns>A <see cref="SequenceBuilder{SqlName, SqlComma}"/> that works on top of <see cref="TableNames"/>.</returns>
            public SequenceBuilder<SqlName, SqlComma> TableNamesBuilder
            {
                get
                {
                    // The first access wraps whatever sequence tableNames holds at that moment, so
                    // later edits made through the builder are not seen in tableNames itself.
                    if (tableNamesBuilder == null)
                        tableNamesBuilder = CreateSequenceBuilder<SqlName, SqlComma>(tableNames);
                    return tableNamesBuilder;
                }
            }

            /// <inheritdoc cref="SqlDropTableStatement.TableNames"/>
            [ExcludeFromCodeCoverage]
            public Sequence<SqlName, SqlComma> TableNames
            {
                get { return tableNames; }
                // Drops any sequence builder so that a list assigned directly is not overridden at
                // build time by edits made to the old one.
                set { tableNames = value; SetModified(); tableNamesBuilder = null; }
            }

            private BaseBuilder.Member<SqlDropBehavior> dropBehavior;

            /// <inheritdoc cref="SqlDropTableStatement.DropBehavior"/>
            [ExcludeFromCodeCoverage]
            public SqlDropBehavior DropBehavior
            {
                get { return dropBehavior.Value; }
                set { dropBehavior.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a new or existing builder for the node contained in <see cref="DropBehavior"/>.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetDropBehaviorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDropBehavior where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDropBehavior, TNode, TBuilder>(factory, ref dropBehavior);
            }

            /// <summary>
            /// Sets the provided builder for the node that is contained in <see cref="DropBehavior"/>.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetDropBehaviorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDropBehavior
            {
                dropBehavior.SetBuilder((IAstBuilder<SqlDropBehavior>)builder, this);
            }

            /// <summary>
            /// Provides a proxy for the builder for the node contained in <see cref="DropBehavior"/>.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlDropBehavior> GetDropBehaviorSlot()
            {
                // The ref-returning lambda lets the proxy read and replace the builder's own field
                // rather than a copy of it.
                return CreateMemberProxy<Builder, SqlDropBehavior>(this, builder => ref builder.dropBehavior);
            }

            /// <summary>
            /// Builds a new immutable <see cref="HvDropTableStatement"/> with the same textual content
            /// if this builder contains changes, otherwise returns the original node.
            /// </summary>
            protected override HvDropTableStatement BuildImpl()
            {
                // With an origin, each member prefers a nested builder's output, then a stored
                // value. An unset member is null, which Copy reads as keep the origin's child, and
                // the copy is tracked with this builder's token.
                if (Origin != null)
                    return Origin.Copy(
                        (Option<SqlIfNotExists>)(((IBuilder<SqlIfNotExists>)ifNotExists.Builder)?.Build() ?? ifNotExists.Value),
                        ((BaseBuilder<Sequence<SqlName, SqlComma>>)tableNamesBuilder)?.Build() ?? tableNames,
                        (Option<SqlDropBehavior>)(((IBuilder<SqlDropBehavior>)dropBehavior.Builder)?.Build() ?? dropBehavior.Value),
                        purge,
                        trackerTokenSource: CopyTrackerToken);
                // Without an origin the node is emitted from scratch, carrying the builder's
                // comments.
                try
                {
                    return HvEmit.Instance.DropTableStatement(((IBuilder<SqlIfNotExists>)ifNotExists.Builder)?.Build() ?? ifNotExists.Value, ((BaseBuilder<Sequence<SqlName, SqlComma>>)tableNamesBuilder)?.Build() ?? tableNames, ((IBuilder<SqlDropBehavior>)dropBehavior.Builder)?.Build() ?? dropBehavior.Value, purge, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while building is rethrown as the exception
                    // GetMissingMemberException produces from it.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Runs once before the first instance is created or any static member is used, so every
        /// constructor's InitToken read sees the captured token.
        /// </summary>
        static HvDropTableStatement()
        {
            InitToken = HvLanguageServices.InitToken;
        }

        private static readonly Nil InitToken;

        private static Factory876 factory;

        /// <summary>
        /// Returned as the serializer's Key to identify data written for this node type.
        /// </summary>
        private const long uniqueKey = 638428967689401630;

        /// <summary>
        /// The Export attribute publishes this serializer as an ISerializerDelegate for
        /// composition-based discovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvDropTableStatement>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(HvDropTableStatement node, SerializerContext ctx)
            {
                // The write order must mirror the reads in CreateObject: the two keywords first,
                // then the four optional or sequence children in slot order.
                ctx.Write(node.Drop);
                ctx.Write(node.Table);
                node.IfNotExists.Serialize(ctx);
                node.TableNames.Serialize(ctx);
                node.DropBehavior.Serialize(ctx);
                node.Purge.Serialize(ctx);
            }

            protected override HvDropTableStatement CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so each ctx.Read consumes the next value
                // in the same order WriteChildren wrote it. The trailing 0 selects the
                // non-validating constructor.
                return new HvDropTableStatement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), Option<SqlDropBehavior>.Read(ctx), Option<SqlKeyword>.Read(ctx), 0);
            }
        }
    }
}
