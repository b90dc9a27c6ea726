using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Immutable node for a staging table definition with five child slots: an optional column name
    /// list, then FOR, the second table name, PROPAGATE and IMMEDIATE, in that fixed order.
    /// </summary>
    public class Db2StagingTableDefinition : SqlTableContentsSource, IDb2Ast
    {
        #region Members
        /// <summary>
        /// Gets the node at the associated AST member.
        /// </summary>
        public readonly Option<SqlColumnNameList> ColumnNameList;

        /// <summary>
        /// Gets the node at the associated AST member.
        /// </summary>
        public readonly SqlKeyword For;

        /// <summary>
        /// Gets the node at the associated AST member.
        /// </summary>
        public readonly SqlName TableName2;

        /// <summary>
        /// Gets the node at the associated AST member.
        /// </summary>
        public readonly Db2Keyword PROPAGATE;

        /// <summary>
        /// Gets the node at the associated AST member.
        /// </summary>
        public readonly SqlKeyword Immediate;
        #endregion

        /// <summary>A constant value that identifies the Db2StagingTableDefinition node type.</summary>
        public const string NodeName = "StagingTableDefinition";

        #region Private members
#pragma warning disable 414
        /// <summary>
        /// Causes initialization of type static members when necessary.
        /// </summary>
        private static readonly Nil InitToken = Db2LanguageServices.InitToken;
#pragma warning restore 414

        /// <summary>
        /// Used to cache a reference to factory object for node creation.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>A constant value that uniquely identifies Db2StagingTableDefinition.</summary>
        private const long uniqueKey = 639276723740242985;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor used to create immutable nodes from valid data (internal usage).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2StagingTableDefinition(Option<SqlColumnNameList> columnNameList, SqlKeyword @for, SqlName tableName2, Db2Keyword pROPAGATE, SqlKeyword immediate) : this(columnNameList, @for, tableName2, pROPAGATE, immediate, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2StagingTableDefinition(Option<SqlColumnNameList> columnNameList, SqlKeyword @for, SqlName tableName2, Db2Keyword pROPAGATE, SqlKeyword immediate, ref LocationInfo locationInfo) : this(ref locationInfo, columnNameList, @for, tableName2, pROPAGATE, immediate) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2StagingTableDefinition(
            Option<SqlColumnNameList> columnNameList,
            SqlKeyword @for,
            SqlName tableName2,
            Db2Keyword pROPAGATE,
            SqlKeyword immediate,
            int __filler)
            : base(0)
        {
            // Touching the static token forces the language services type to initialize before the
            // node is used; discarding it keeps the field read so the initialization is not
            // skipped.
            _ = InitToken;
            // This constructor performs no null checks, so deserialization and other internal
            // callers must pass the four required members already filled.
            this.ColumnNameList = columnNameList;
            this.For = @for;
            this.TableName2 = tableName2;
            this.PROPAGATE = pROPAGATE;
            this.Immediate = immediate;
        }

        /// <summary>
        /// Constructor used to create new immutable nodes (internal usage).
        /// </summary>
        /// <param name="locationInfo">Location information about this node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2StagingTableDefinition(ref LocationInfo locationInfo, Option<SqlColumnNameList> columnNameList, SqlKeyword @for, SqlName tableName2, Db2Keyword pROPAGATE, SqlKeyword immediate)
            : base(ref locationInfo, false)
        {
            // Same assignments as the filler constructor, but the base receives a location and a
            // non-error flag.
            _ = InitToken;
            this.ColumnNameList = columnNameList;
            this.For = @for;
            this.TableName2 = tableName2;
            this.PROPAGATE = pROPAGATE;
            this.Immediate = immediate;
        }

        /// <summary>
        /// Constructor used to create error nodes (internal usage).
        /// </summary>
        /// <param name="locationInfo">Location information about this node.</param>
        /// <param name="isError">Flag to ensure correct overload resolution.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2StagingTableDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Error nodes leave all members unset, so ColumnNameList holds its default and the
            // keyword and name members stay null.
            _ = InitToken;
        }

        /// <summary>
        /// Constructor used to create error nodes (internal usage).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2StagingTableDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Constructor for the default error node (internal usage).
        /// </summary>
        /// <param name="locationInfo">Location information about this node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2StagingTableDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Constructor for an special error node created from an atom (internal usage).
        /// </summary>
        /// <param name="node">Exising child node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2StagingTableDefinition(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region Validation
        /// <summary>
        /// Method used only in debug mode for validation of new members. Similar to data annotations but more flexible.
        /// </summary>
        /// <returns>If parameters are correct?</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlKeyword @for, SqlName tableName2, Db2Keyword pROPAGATE, SqlKeyword immediate)
        {
            // The first null member in declaration order is reported, so with both For and
            // Immediate null the exception names only "For"; ColumnNameList is not checked because
            // it is optional.
            String error =
                @for == null ? "For" :
                tableName2 == null ? "TableName2" :
                pROPAGATE == null ? "PROPAGATE" :
                immediate == null ? "Immediate" : null;
            // Throws rather than returning false, so callers never observe a false result.
            if (error != null)
                throw new ArgumentNullException(error, "Db2StagingTableDefinition must not contain null members.");
            return true;
        }
        #endregion

        #region AST
        /// <summary>
        /// An integer that identifies the node type. Useful when we work with trees of nodes of different types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return Db2Constants.StagingTableDefinition; } }

        /// <summary>
        /// Gets the child node (or null) at the specified index.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            // Slot indexes mirror the member order and SlotCount of 5; the serializer and Replace
            // use the same order, so reordering one requires reordering all.
            switch (index)
            {
                // The optional member fills the slot through Option, which lets an absent column
                // list occupy slot 0 without a child node.
                case 0: return this.ColumnNameList.Fill(ref slot);
                case 1: return slot.Fill(this.For);
                case 2: return slot.Fill(this.TableName2);
                case 3: return slot.Fill(this.PROPAGATE);
                case 4: return slot.Fill(this.Immediate);
                default:
                    // Any index outside 0 through 4 throws.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>Get the child node count.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override Int32 SlotCount { get { return 5; } }
        #endregion

        #region Factory
        /// <summary>Gets the AST factory object.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<Db2StagingTableDefinition, Builder> Factory
        {
            // Lazily creates the factory on first access; two threads racing here may each create
            // one, and the last assignment wins.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Override implementation for copy method of Db2StagingTableDefinition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2StagingTableDefinition Copy(
            Option<SqlColumnNameList>? columnNameList = null,
            SqlName tableName2 = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the column list and TableName2 can be replaced; the three keywords always come
            // from this node.
            Db2StagingTableDefinition r = Db2Emit.Instance.CreateStagingTableDefinition(
                columnNameList == null ? this.ColumnNameList : columnNameList.Value,
                this.For,
                tableName2 == null ? this.TableName2 : tableName2,
                this.PROPAGATE,
                this.Immediate);
            // Records the copy against the source node when a tracker token source is given.
            base.TrackCopy(r, trackerTokenSource);
            return r;
        }

        /// <summary>
        /// Node replacement implementation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Every child, including the optional list, passes through the replacer so a
            // substitution anywhere in the subtree yields a new node.
            return Db2Emit.Instance.CreateStagingTableDefinition(
                ctx.Apply<SqlColumnNameList>(this.ColumnNameList),
                ctx.Apply<SqlKeyword>(this.For),
                ctx.Apply<SqlName>(this.TableName2),
                ctx.Apply<Db2Keyword>(this.PROPAGATE),
                ctx.Apply<SqlKeyword>(this.Immediate));
        }
        #endregion

        #region Language services
        /// <summary>Gets the associated language services object.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
        #endregion

        #region Factory Class
        /// <summary>
        /// AST node factory class for Db2StagingTableDefinition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2StagingTableDefinition, Builder>
        {
            /// <summary>
            /// Factory method used by derived classes to create a new error instances with the specified parameters.
            /// </summary>
            /// <param name="location">Location for the new instance.</param>
            /// <returns>A new instance of an error node.</returns>
            protected override Db2StagingTableDefinition CreateErrorNode(ref LocationInfo location)
            {
                // Error node created from a location only, with no members set.
                return new Db2StagingTableDefinition(ref location);
            }

            /// <summary>
            /// Factory method used by derived classes to create a new error instances with the specified parameters.
            /// </summary>
            /// <param name="text">Transformed child node.</param>
            /// <returns>A new instance of an error node.</returns>
            protected override Db2StagingTableDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2StagingTableDefinition(text);
            }

            /// <summary>
            /// Factory method to create a builder object from an existing node.
            /// </summary>
            /// <param name="node">The origin node object.</param>
            /// <returns>A new instance of a builder.</returns>
            public override Builder CreateBuilder(Db2StagingTableDefinition node)
            {
                // The builder starts from the existing node, so Build produces a copy rather than
                // a fresh node.
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer
        /// <summary>
        /// Serializer delegate for Db2StagingTableDefinition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2StagingTableDefinition>
        {
            /// <summary>
            /// Gets a constant value that uniquely identifies a concrete serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Method that wirte the fields of a concrete node.
            /// </summary>
            protected override void WriteChildren(Db2StagingTableDefinition node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject exactly, since fields are
                // read back positionally.
                node.ColumnNameList.Serialize(ctx);
                ctx.Write(node.For);
                ctx.Write(node.TableName2);
                ctx.Write(node.PROPAGATE);
                ctx.Write(node.Immediate);
            }

            /// <summary>
            /// Method that creates a new instance of the node read from deserializerContext.
            /// </summary>
            protected override Db2StagingTableDefinition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The trailing 0 selects the unvalidated filler constructor; the node is rebuilt
                // from serialized data without null checks.
                return new Db2StagingTableDefinition(
                    Option<SqlColumnNameList>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (Db2Keyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }
        #endregion

        #region Builder class
        /// <summary>
        /// Node builder for Db2StagingTableDefinition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2StagingTableDefinition>
        {
            #region Constructors
            /// <summary>
            /// A null origin starts an empty builder that Build must fill through the emitter.
            /// </summary>
            public Builder(Db2StagingTableDefinition origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // An absent column list is left unset in the builder rather than stored as
                    // null.
                    if (origin.ColumnNameList.HasValue)
                        columnNameList.Value =  origin.ColumnNameList.Value;
                    // Only the two replaceable members are loaded; the keywords are not editable
                    // through the builder.
                    tableName2.Value =  origin.TableName2;
                }
            }
            #endregion

            /// <summary>
            /// An integer that identifies the node type. Useful when we work with trees of nodes of different types.
            /// </summary>
            public override int TypeId { get { return Db2Constants.StagingTableDefinition; } }

            #region ColumnNameList
            Member<SqlColumnNameList> columnNameList;

            /// <summary>Gets or sets the node at the associated AST member.</summary>
            public Miberia.AnsiSql.AST.SqlColumnNameList ColumnNameList
            {
                get { return columnNameList.Value; }
                set { columnNameList.SetValue(value, this); }
            }

            /// <summary>Gets the builder for the node at the associated AST member.</summary>
            public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlColumnNameList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref columnNameList);
            }

            /// <summary>Gets the builder for the node at the associated AST member.</summary>
            public Miberia.AnsiSql.AST.SqlColumnNameList.Builder GetColumnNameListBuilder()
            {
                return GetColumnNameListBuilder(Miberia.AnsiSql.AST.SqlColumnNameList.Factory);
            }

            /// <summary>Sets the specified builder for the associated AST member.</summary>
            /// <param name="builder">The builder that will produce the child node.</param>
            public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlColumnNameList
            {
                columnNameList.SetBuilder(builder, this);
            }

            /// <summary>Gets a proxy object that allows member replacement.</summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlColumnNameList> GetColumnNameListSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlColumnNameList>(this, builder => ref builder.columnNameList);
            }
            #endregion

            #region TableName2
            Member<SqlName> tableName2;

            /// <summary>Gets or sets the node at the associated AST member.</summary>
            public Miberia.AnsiSql.AST.SqlName TableName2
            {
                get { return tableName2.Value; }
                // Null is rejected immediately, unlike ColumnNameList, which accepts null because
                // the member is optional.
                set { tableName2.SetValue(value ?? throw new ArgumentNullException("value", "TableName2 value can't be null."), this); }
            }

            /// <summary>Gets the builder for the node at the associated AST member.</summary>
            public TBuilder GetTableName2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref tableName2);
            }

            /// <summary>Sets the specified builder for the associated AST member.</summary>
            /// <param name="builder">The builder that will produce the child node.</param>
            public void SetTableName2Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlName
            {
                tableName2.SetBuilder(builder, this);
            }

            /// <summary>Gets a proxy object that allows member replacement.</summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetTableName2Slot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.tableName2);
            }
            #endregion

            #region AST Methods
            /// <summary>
            /// Implementation of build method for Db2StagingTableDefinition.
            /// </summary>
            protected override Db2StagingTableDefinition BuildImpl()
            {
                // With an origin, building copies it and swaps in the builder's column list and
                // table name, keeping the origin's keywords.
                if (this.Origin != null)
                    return Origin.Copy(Option.New(
                        ((IBuilder<SqlColumnNameList>)columnNameList.Builder)?.Build() ?? columnNameList.Value),
                        tableName2.GetValue(), CopyTrackerToken);
                // Without an origin the emitter creates the node; a null required member surfaces
                // as ArgumentNullException and is converted below.
                try
                {
                    return Db2Emit.Instance.StagingTableDefinition(
                        tableName2.GetValue(),
((IBuilder<SqlColumnNameList>)columnNameList.Builder)?.Build() ?? columnNameList.Value,
Comments
);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts the null-argument failure into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
        #endregion
    }
}
