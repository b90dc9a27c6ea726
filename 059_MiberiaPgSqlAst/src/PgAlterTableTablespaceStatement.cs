/*
 * Represents one PostgreSQL ALTER TABLE statement as an immutable syntax node. It holds five
 * keyword tokens (Alter, Table, All, In, Tablespace), a comma-separated table-name sequence, an
 * optional owned-by clause and a sequence of alter-table actions. The internal constructors check
 * that every required member is non-null and then chain to protected constructors. Those protected
 * constructors give Alter, Table, TableName and AlterTableAction to the base class and keep the
 * rest in readonly fields. GetSlot, the nested Serializer and Replace all walk the eight children
 * in the same fixed order. The Builder, Copy and Replace produce changed nodes through
 * PgEmit.Instance rather than by changing this one.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Immutable node that adds the All, In and Tablespace keywords and an optional owned-by clause
    /// to the base ALTER TABLE statement.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1505")]
    public class PgAlterTableTablespaceStatement : SqlAlterTableStatement, IPgAst
    {
        /// <summary>Syntax Node Name</summary>
        public new const string NodeName = "AlterTableTablespaceStatement";

        /// <summary>
        /// Holds the value read from PgLanguageServices.InitToken; every instance constructor reads
        /// it and throws the value away.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Reading PgLanguageServices.InitToken here makes PgLanguageServices run its static
        /// initialization before this type is first used.
        /// </summary>
        static PgAlterTableTablespaceStatement()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        #region <Attributes>
    /// <summary>
    /// Orders All directly after the Table keyword. The AfterAttribute chain puts the members in
    /// the order Table, All, In, Tablespace, which matches the slot order in GetSlot.
    /// </summary>
    [AfterAttribute("Table")]
        public readonly SqlKeyword All;
    [AfterAttribute("All")]
        public readonly SqlKeyword In;
    [AfterAttribute("In")]
        public readonly SqlKeyword Tablespace;
    /// <summary>
    /// Places the optional owned-by clause after the table names, matching slot 6.
    /// </summary>
    [AfterAttribute("TableName")]
        public readonly Option<PgOwnedByName> Owned;
        #endregion

        /// <summary>
        /// Validating constructor. A constructor initializer cannot run statements, so
        /// MemberValidation is called inside the argument list. It either throws or returns true,
        /// so the conditional always passes alter on. The trailing 0 only selects the protected
        /// overload that takes __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterTableTablespaceStatement(
            SqlKeyword alter,
            SqlKeyword table,
            SqlKeyword all,
            SqlKeyword @in,
            SqlKeyword tablespace,
            Sequence<SqlName, SqlComma> tableName,
            Option<PgOwnedByName> owned,
            Sequence<SqlAlterTableAction> alterTableAction)
            : this(
                MemberValidation(alter, table, all, @in, tablespace, tableName, alterTableAction) ? alter : null,
                table,
                all,
                @in,
                tablespace,
                tableName,
                owned,
                alterTableAction,
                0)
        {}

        /// <summary>
        /// Checks the required members in declaration order and reports only the first null one.
        /// For example, if alter is set but table is null, it throws ArgumentNullException with
        /// parameter name "Table". Owned is not checked because the owned-by clause may be absent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword alter,
            SqlKeyword table,
            SqlKeyword all,
            SqlKeyword @in,
            SqlKeyword tablespace,
            Sequence<SqlName, SqlComma> tableName,
            Sequence<SqlAlterTableAction> alterTableAction)
        {
            // The nested conditional stops at the first null member, so sFail names exactly one
            // member, or is null when all seven are present.
            var sFail = alter == null ? 
                        "Alter" : table == null ? 
                        "Table" : all == null ? 
                        "All" : @in == null ? 
                        "In" : tablespace == null ? 
                        "Tablespace" : tableName == null ? 
                        "TableName" : alterTableAction == null ? 
                        "AlterTableAction" : null;
            if (sFail != null)
                throw new ArgumentNullException(sFail, "PgAlterTableTablespaceStatement must not contain null members.");

            return true;
        }

        /// <summary>
        /// Non-validating constructor. Serializer.CreateObject calls it directly, so deserialized
        /// nodes skip MemberValidation. The base class receives only the members it declares, and
        /// this class stores the remaining four.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableTablespaceStatement(
                SqlKeyword alter,
                SqlKeyword table,
                SqlKeyword all,
                SqlKeyword @in,
                SqlKeyword tablespace,
                Sequence<SqlName, SqlComma> tableName,
                Option<PgOwnedByName> owned,
                Sequence<SqlAlterTableAction> alterTableAction,
                int __filler)
                : base(
                    alter,
                    table,
                    tableName,
                    alterTableAction,
                    0)

        {
            // Reads the static field in every construction path. Any constructor added later
            // should do the same.
            _ = InitToken;
            unchecked
            {
                All = all;
                In = @in;
                Tablespace = tablespace;
                Owned = owned;
            }
        }

        /// <summary>
        /// Same validation as the other internal constructor, but also carries source location
        /// information through to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterTableTablespaceStatement(
            SqlKeyword alter,
            SqlKeyword table,
            SqlKeyword all,
            SqlKeyword @in,
            SqlKeyword tablespace,
            Sequence<SqlName, SqlComma> tableName,
            Option<PgOwnedByName> owned,
            Sequence<SqlAlterTableAction> alterTableAction,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(alter, table, all, @in, tablespace, tableName, alterTableAction) ? alter : null,
                table,
                all,
                @in,
                tablespace,
                tableName,
                owned,
                alterTableAction)
        {}

        /// <summary>
        /// Non-validating constructor for nodes with a source location. The internal location
        /// constructor calls it only after validation has passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableTablespaceStatement(
            ref LocationInfo locationInfo,
            SqlKeyword alter,
            SqlKeyword table,
            SqlKeyword all,
            SqlKeyword @in,
            SqlKeyword tablespace,
            Sequence<SqlName, SqlComma> tableName,
            Option<PgOwnedByName> owned,
            Sequence<SqlAlterTableAction> alterTableAction)
                : base(
                    ref locationInfo,
                    alter,
                    table,
                    tableName,
                    alterTableAction)
        {
            _ = InitToken;
            unchecked
            {
                All = all;
                In = @in;
                Tablespace = tablespace;
                Owned = owned;
            }
        }

        /// <summary>
        /// Builds a node marked as an error (or not) by the isError flag. All, In, Tablespace and
        /// Owned are left at their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableTablespaceStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-recovery constructor built from raw text atoms; NodeFactory.CreateErrorNode(text)
        /// calls it. Only the base class receives data, and the four fields declared here stay at
        /// their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableTablespaceStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only constructor that always passes isError true.
        /// NodeFactory.CreateErrorNode(location) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableTablespaceStatement(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds the node from a single plain atom. As with the other atom constructors, the four
        /// fields declared here are not set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterTableTablespaceStatement(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Type id of this node kind. It is the same constant as Builder.TypeId, so a built node
        /// and its builder report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.AlterTableTablespaceStatement; } }

        /// <summary>
        /// Maps child index 0 to 7 onto the members in source order. Keyword slots are filled
        /// straight from the token, while the sequence and option members fill the slot themselves
        /// through ref. An index outside 0 to 7 throws ArgumentException, and the cases must stay
        /// in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                /* Alter */ case  0: return slot.Fill(this.Alter);
                /* Table */ case  1: return slot.Fill(this.Table);
                /* All */ case  2: return slot.Fill(this.All);
                /* In */ case  3: return slot.Fill(this.In);
                /* Tablespace */ case  4: return slot.Fill(this.Tablespace);
                /* TableName */ case  5: return this.TableName.Fill(ref slot);
                /* Owned */ case  6: return this.Owned.Fill(ref slot);
                /* AlterTableAction */ case  7: return this.AlterTableAction.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot. Adding a member means raising this count and
        /// adding a case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 8; } }

        /// <summary>
        /// Creates error nodes and builders for this node kind; the static Factory property hands
        /// out one shared instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214")]
        private class NodeFactory : Factory<PgAlterTableTablespaceStatement, PgAlterTableTablespaceStatement.Builder>
        {
            /// <summary>
            /// Error node carrying only a location; it goes through the constructor that sets
            /// isError to true.
            /// </summary>
            protected override PgAlterTableTablespaceStatement CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterTableTablespaceStatement(ref location);
            }

            protected override PgAlterTableTablespaceStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterTableTablespaceStatement(text);
            }

            public override PgAlterTableTablespaceStatement.Builder CreateBuilder(PgAlterTableTablespaceStatement node)
            {
                return new PgAlterTableTablespaceStatement.Builder(node);
            }
        }

        /// <summary>
        /// Serializer picked up through the MEF export of ISerializerDelegate. It is matched to
        /// this node kind by the Key value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        /// <summary>Defines how PgAlterTableTablespaceStatement's are serialized and deserialized</summary>
        [SuppressMessage("Microsoft.Design", "CA1034")]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterTableTablespaceStatement>
        {
            public override long Key { get { return PgAlterTableTablespaceStatement.uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in exactly this
            /// order, so reordering one side alone would give, for example, the Table token to
            /// Alter.
            /// </summary>
            protected override void WriteChildren(PgAlterTableTablespaceStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Table);
                ctx.Write(node.All);
                ctx.Write(node.In);
                ctx.Write(node.Tablespace);
                node.TableName.Serialize(ctx);
                node.Owned.Serialize(ctx);
                node.AlterTableAction.Serialize(ctx);
            }

            /// <summary>
            /// Reads five keyword tokens and then the three composite members, in the order
            /// WriteChildren wrote them. The trailing 0 goes to the non-validating protected
            /// constructor, so a null member read from the stream is stored as it is.
            /// </summary>
            protected override PgAlterTableTablespaceStatement CreateObject(SerializerContext ctx)
            {
                return new PgAlterTableTablespaceStatement(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Sequence<SqlName, SqlComma>.Read(ctx),
                    Option<PgOwnedByName>.Read(ctx),
                    Sequence<SqlAlterTableAction>.Read(ctx),
                    0);
            }
        }
        #region <Builder>
        /// <summary>
        /// Mutable counterpart of the node. It exposes only TableName, Owned and AlterTableAction
        /// for editing; the keyword tokens are not held by the builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgAlterTableTablespaceStatement>
        {
            /// <summary>
            /// When it starts from an existing node, it copies that node's members. Owned is copied
            /// only when the origin actually has an owned-by clause, so an absent clause leaves the
            /// member empty.
            /// </summary>
            public Builder(PgAlterTableTablespaceStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.tableName = origin.TableName;
                    if (origin.Owned.HasValue)
                    {
                        this.owned.Value = origin.Owned.Value;
                    }
                    this.alterTableAction = origin.AlterTableAction;
                }
            }

            /// <summary>
            /// Same type id as the node's AstType.
            /// </summary>
            public override int TypeId { get { return PgConstants.AlterTableTablespaceStatement; } }

            /* <TableName. With Builder.> */
            private Sequence<SqlName, SqlComma> tableName;

            /// <summary>
            /// Created lazily. Once it exists, BuildImpl takes its built result instead of the
            /// tableName field.
            /// </summary>
            private SequenceBuilder<SqlName, SqlComma> tableNameBuilder;
            public SequenceBuilder<SqlName, SqlComma> TableNameBuilder
            {
                get
                {
                    // The first access seeds the sequence builder from the current tableName.
                    // Later accesses return the same builder, so edits made through it build up.
                    return this.tableNameBuilder ?? (this.tableNameBuilder = this.CreateSequenceBuilder(this.tableName));
                }
            }

            public Sequence<SqlName, SqlComma> TableName
            {
                get
                {
                    return this.tableName;
                }
                set
                {
                    // Assigning a new sequence discards any pending sequence builder. Without
                    // this, BuildImpl would prefer the stale builder and ignore the assigned
                    // value.
                    this.tableName = value;
                    this.SetModified();
                    this.tableNameBuilder = null;
                }
            }
            /* </TableName> */


            /* <Owned. With Builder.> */
            private Member<PgOwnedByName> owned;

            /// <summary>
            /// Reads or replaces the stored owned-by node. SetValue receives this builder as its
            /// owner.
            /// </summary>
            public PgOwnedByName Owned
            {
                get
                {
                    return this.owned.Value;
                }
                set
                {
                    this.owned.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the owned-by clause from the given factory. It works on
            /// the owned member by reference, so the result is stored in this builder.
            /// </summary>
            public TBuilder GetOwnedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgOwnedByName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.owned);
            }
            /// <summary>
            /// Shortcut that uses the default PgOwnedByName factory.
            /// </summary>
            public PgOwnedByName.Builder GetOwnedBuilder()
            {
                return GetOwnedBuilder(PgOwnedByName.Factory);
            }

            /// <summary>
            /// Attaches an existing builder for the owned-by clause. BuildImpl builds that nested
            /// builder in preference to the stored value.
            /// </summary>
            public void SetOwnedBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgOwnedByName
            {
                this.owned.SetBuilder(builder, this);
            }

            /// <summary>
            /// Proxy that reads and writes the owned member through a ref-returning lambda, so
            /// changes land in this builder's field rather than in a copy.
            /// </summary>
            public MemberProxy<PgOwnedByName> GetOwnedSlot()
            {
                    return CreateMemberProxy<PgAlterTableTablespaceStatement.Builder, PgOwnedByName>(this, (PgAlterTableTablespaceStatement.Builder self) => ref self.owned);
            }
            /* </Owned> */


            /* <AlterTableAction. With Builder.> */
            private Sequence<SqlAlterTableAction> alterTableAction;

            /// <summary>
            /// Lazy sequence builder for the actions; it works the same way as tableNameBuilder.
            /// </summary>
            private SequenceBuilder<SqlAlterTableAction> alterTableActionBuilder;
            public SequenceBuilder<SqlAlterTableAction> AlterTableActionBuilder
            {
                get
                {
                    // Seeded from the current alterTableAction on first access and cached after
                    // that.
                    return this.alterTableActionBuilder ?? (this.alterTableActionBuilder = this.CreateSequenceBuilder(this.alterTableAction));
                }
            }

            public Sequence<SqlAlterTableAction> AlterTableAction
            {
                get
                {
                    return this.alterTableAction;
                }
                set
                {
                    // Setting the sequence drops the pending action builder so that BuildImpl uses
                    // the new value.
                    this.alterTableAction = value;
                    this.SetModified();
                    this.alterTableActionBuilder = null;
                }
            }
            /* </AlterTableAction> */

            /// <summary>
            /// When overridden in a derived class, builds an instance of this node's type from this builder's state
            /// </summary>
            protected override PgAlterTableTablespaceStatement BuildImpl()
            {
                // With an origin, the result is a Copy of it, so the origin's keyword tokens are
                // kept. Owned is always wrapped in Option.New, so Copy's nullable parameter is
                // never null and the builder's owned value replaces the origin's instead of
                // falling back to it.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        tableName: this.tableNameBuilder != null ? this.tableNameBuilder.Build() : this.tableName,
                        owned: Option.New(this.owned.Builder != null ? this.owned.Builder.Build() : this.owned.Value),
                        alterTableAction: this.alterTableActionBuilder != null ? this.alterTableActionBuilder.Build() : this.alterTableAction,
                        trackerTokenSource: this.CopyTrackerToken);
                }

                // Without an origin, the node comes from PgEmit with only the editable members and
                // the builder's comments.
                try
                {
                    return PgEmit.Instance.AlterTableTablespaceStatement(
                        tableName: this.tableNameBuilder != null ? this.tableNameBuilder.Build() : this.tableName,
                        owned: this.owned.Builder != null ? this.owned.Builder.Build() : this.owned.Value,
                        alterTableAction: this.alterTableActionBuilder != null ? this.alterTableActionBuilder.Build() : this.alterTableAction,
                        comments: this.Comments);
                }
                catch (ArgumentNullException exc)
                {
                    // An ArgumentNullException during creation, such as one caused by a table name
                    // that was never set, is turned into the builder's missing-member exception.
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
        #endregion

        /// <summary>Represents the default factory for <see cref="PgAlterTableTablespaceStatement"/></summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PgAlterTableTablespaceStatement, PgAlterTableTablespaceStatement.Builder> Factory
        {
            // Creates the NodeFactory on first use and caches it in the static factory field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Copy the current <see cref="PgAlterTableTablespaceStatement"/> node.
        /// This instance is not altered.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The intent of this method is to produce a mutated
        /// copy of the current node. The need to do this is
        /// typically motivated by the inability to assign values to the
        /// properties in this AST, since they are read-only.
        /// </para>
        ///
        /// <para>
        /// By using expression initializers, you can get a very nice
        /// copy-on-write semantics with the following structure:
        /// </para>
        ///
        /// <code>
        /// // node is instance of PgAlterTableTablespaceStatement
        /// PgAlterTableTablespaceStatement product = node.Copy(tableName: ...,owned: ...,alterTableAction: ...);
        /// </code>
        /// </remarks>
        /// <param name="tableName">
        /// If set to <c>null</c>, 
        /// then it uses the value of the object's <see cref="TableName"/> property.
        /// </param>
        /// <param name="owned">
        /// If set to <c>null</c>, 
        /// then it uses the value of the object's <see cref="Owned"/> property.
        /// </param>
        /// <param name="alterTableAction">
        /// If set to <c>null</c>, 
        /// then it uses the value of the object's <see cref="AlterTableAction"/> property.
        /// </param>
        /// <returns>A new instance of PgAlterTableTablespaceStatement that is a copy of the current node.</returns>
        [ExcludeFromCodeCoverage]
        public PgAlterTableTablespaceStatement Copy(
            Sequence<SqlName, SqlComma> tableName = null,
            Option<PgOwnedByName>? owned = null,
            Sequence<SqlAlterTableAction> alterTableAction = null,
            /// <summary>
            /// Used to track the copy path of this instance through all copies.
            /// </summary>
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Reuses this node's five keyword tokens. Each null argument falls back to the current
            // member. For example, Copy(tableName: t) keeps Owned and AlterTableAction and swaps
            // only the table names.
            var result = PgEmit.Instance.CreateAlterTableTablespaceStatement(
                alter: this.Alter,
                table: this.Table,
                all: this.All,
                @in: this.In,
                tablespace: this.Tablespace,
                tableName: tableName ?? this.TableName,
                owned: owned ?? this.Owned,
                alterTableAction: alterTableAction ?? this.AlterTableAction);
            // Records the copy for trackerTokenSource so the copy path of this instance can be
            // followed.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, it passes every child, keywords included, through ctx.Apply and builds
            // a new node from the results.
            return PgEmit.Instance.CreateAlterTableTablespaceStatement(
                alter: ctx.Apply(this.Alter),
                table: ctx.Apply(this.Table),
                all: ctx.Apply(this.All),
                @in: ctx.Apply(this.In),
                tablespace: ctx.Apply(this.Tablespace),
                tableName: ctx.Apply(this.TableName),
                owned: ctx.Apply(this.Owned),
                alterTableAction: ctx.Apply(this.AlterTableAction));
        }

        /// <summary>
        /// Ties the node to the PostgreSQL language services.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }
        /// <summary>
        /// Cache for the Factory property; it stays null until Factory is first read.
        /// </summary>
        private static Pg.Sql.Ast.PgAlterTableTablespaceStatement.NodeFactory factory;
        /// <summary>
        /// Key returned by Serializer.Key to identify this node kind during serialization.
        /// </summary>
        private const long uniqueKey = 639276723731485829L;
    }
}
