/*
 * Represents a T-SQL DROP COLUMN clause as a syntax tree node with four children: an optional
 * COLUMN keyword, an optional if-exists part, a comma-separated list of column names and an
 * optional drop behavior. The slot order 0 to 3 is shared by GetSlot, Replace and the Serializer,
 * so changing it in one place requires changing it in all of them. Every constructor reads
 * InitToken so the language services start up before any node exists. The nested Builder holds
 * editable copies of the children. Its BuildImpl either copies an origin node through Copy or
 * emits a new node through TSqlEmit.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlDropColumnDefinition : SqlDropColumnDefinition
    {
        public const string NodeName = "DropColumnDefinition";

        /// <summary>
        /// Assigned from TSqlLanguageServices.InitToken in the static constructor; reading it
        /// forces that class's static initialization.
        /// </summary>
        static readonly Nil InitToken;
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory = null;
        
        /// <summary>
        /// Returned as the Serializer's Key to tag this node type in serialized output.
        /// </summary>
        const Int64 uniqueKey = 639276723842065262;

        static TSqlDropColumnDefinition()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        #region Constructors

        #pragma warning disable CS0612
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<SqlName, SqlComma> columnName)
        {
            // Only ColumnName is checked here, because the other members are Option values that
            // cannot be null.
            if(columnName == null) throw new ArgumentNullException("ColumnName", $"{nameof(TSqlDropColumnDefinition)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The conditional runs MemberValidation before chaining, and it passes column through
        /// unchanged because validation either returns true or throws; the trailing 0 selects the
        /// __filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropColumnDefinition(Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> columnName, Option<SqlDropBehavior> dropBehavior) : this(MemberValidation(columnName) ? column : default, ifExists, columnName, dropBehavior, 0) { }

        [ExcludeFromCodeCoverage]
        internal TSqlDropColumnDefinition(Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> columnName, Option<SqlDropBehavior> dropBehavior, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnName) ? column : default, ifExists, columnName, dropBehavior) { }

        /// <summary>
        /// The unused __filler parameter only makes this signature distinct; this overload skips
        /// validation and gives the base a default location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDropColumnDefinition(Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> columnName, Option<SqlDropBehavior> dropBehavior, Int32 __filler) : base(column, ifExists, columnName, dropBehavior, default)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDropColumnDefinition(ref LocationInfo locationInfo, Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> columnName, Option<SqlDropBehavior> dropBehavior) : base(ref locationInfo, column, ifExists, columnName, dropBehavior)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node flagged as an error, or not, at the given location without any children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDropColumnDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from raw text, which NodeFactory uses for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDropColumnDefinition(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses this overload for CreateErrorNode
        /// with a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDropColumnDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDropColumnDefinition(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region Comparing, Copying, and Replacing

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return TSqlConstants.DropColumnDefinition; } }

        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            // The indices follow the clause order, so index 2 is always the column name list.
            switch(index) 
            {
                case 0: return Column.Fill(ref slot);
                case 1: return IfExists.Fill(ref slot);
                case 2: return ColumnName.Fill(ref slot);
                case 3: return DropBehavior.Fill(ref slot);
                // SlotCount is 4, so any index outside 0 to 3 is rejected.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        public static new Zenletia.Common.AST.Factory<TSqlDropColumnDefinition, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        public new TSqlDropColumnDefinition Copy(bool? column = null, Option<SqlIfNotExists>? ifExists = null, Sequence<SqlName, SqlComma> columnName = null, Option<SqlDropBehavior>? dropBehavior = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child. For column, true produces the COLUMN
            // keyword and false produces an empty option, so Copy(column: false) drops the keyword
            // but keeps every other child.
            var newNode = TSqlEmit.Instance.CreateDropColumnDefinition(column == null ? Column : column.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Column : Option.Empty, ifExists != null ? ifExists.Value : IfExists, columnName ?? ColumnName, dropBehavior != null ? dropBehavior.Value : DropBehavior);
            // Links the new node to this one through the optional tracker token source.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through ctx.Apply in slot order and a new node is emitted from
            // the results.
            var newNode = TSqlEmit.Instance.CreateDropColumnDefinition(ctx.Apply(Column), ctx.Apply(IfExists), ctx.Apply(ColumnName), ctx.Apply(DropBehavior));
            return newNode;
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

        #region Factory

        [ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<TSqlDropColumnDefinition, Builder>
        {
            protected override TSqlDropColumnDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDropColumnDefinition(ref location);
            }

            protected override TSqlDropColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDropColumnDefinition(text);
            }

            public override Builder CreateBuilder(TSqlDropColumnDefinition node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serializer

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlDropColumnDefinition>
        {
            public override Int64 Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlDropColumnDefinition node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, since the reader
                // consumes values sequentially.
                node.Column.Serialize(ctx);
                node.IfExists.Serialize(ctx);
                node.ColumnName.Serialize(ctx);
                node.DropBehavior.Serialize(ctx);
            }

            protected override TSqlDropColumnDefinition CreateObject(SerializerContext ctx)
            {
                // Uses the __filler constructor, so deserialized nodes bypass MemberValidation.
                return new TSqlDropColumnDefinition(Option<SqlKeyword>.Read(ctx), Option<SqlIfNotExists>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), Option<SqlDropBehavior>.Read(ctx), default(Int32));
            }
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlDropColumnDefinition>
        {
            /// <summary>
            /// These accessors are static and created lazily, so every Builder instance shares
            /// them.
            /// </summary>
            static BaseBuilder.MemberAccessor<SqlIfNotExists, Builder> ifExistsAccessor;
            static BaseBuilder.MemberAccessor<SqlDropBehavior, Builder> dropBehaviorAccessor;

            /// <summary>
            /// True means the COLUMN keyword is present, false means it is absent, and null means
            /// no choice has been made, which Copy treats as keeping the origin's value.
            /// </summary>
            bool? column;
            BaseBuilder.Member<SqlIfNotExists> ifExists;
            Sequence<SqlName, SqlComma> columnName = null;
            /// <summary>
            /// Created lazily by ColumnNameBuilder; once it exists, its built sequence takes
            /// precedence over columnName in BuildImpl.
            /// </summary>
            SequenceBuilder<SqlName, SqlComma> columnNameBuilder = null;
            BaseBuilder.Member<SqlDropBehavior> dropBehavior;

            public Builder(TSqlDropColumnDefinition origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Set only when the origin has the keyword, so an origin without it leaves
                    // column null rather than false.
                    if (origin.Column.HasValue) this.column = origin.Column.HasValue;
                    if (origin.IfExists.HasValue) this.ifExists.Value = origin.IfExists.Value;
                    // Copied unconditionally because the name list is required, unlike the
                    // optional members.
                    this.columnName = origin.ColumnName;
                    if (origin.DropBehavior.HasValue) this.dropBehavior.Value = origin.DropBehavior.Value;
                }
            }

            public override Int32 TypeId { get { return TSqlConstants.DropColumnDefinition; } }

            new public bool? Column 
            { 
                get { return this.column; }
                set { this.column = value; SetModified(); }
            }

            #region IfExists Operations

            new public SqlIfNotExists IfExists
            { 
                get { return ifExists.Value; }
                set { this.ifExists.SetValue(value, this); }
            }

            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Passes the member by reference so a child builder can be attached to it, and
                // that builder's output is then used at build time.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifExists);
            }

            public void SetIfExistsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                this.ifExists.SetBuilder((Zenletia.Common.AST.IAstBuilder<SqlIfNotExists>)builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                // The proxy reads and writes the ifExists member of this builder through the
                // shared accessor.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, ifExistsAccessor ?? (ifExistsAccessor = new BaseBuilder.MemberAccessor<SqlIfNotExists, Builder>(builder => ref builder.ifExists)));
            }

            #endregion

            public Zenletia.Common.AST.SequenceBuilder<SqlName, SqlComma> ColumnNameBuilder 
            { 
                // Seeds the sequence builder from the current columnName the first time it is
                // read.
                get { return columnNameBuilder ?? (columnNameBuilder = CreateSequenceBuilder<SqlName, SqlComma>(this.columnName)); }
            }

            new public Sequence<SqlName, SqlComma> ColumnName 
            { 
                get { return this.columnName; }
                set
                {
                    this.columnName = value;
                    SetModified();
                    // Dropping the sequence builder stops BuildImpl from overriding this newly set
                    // list with stale builder output.
                    columnNameBuilder = null;
                }
            }

            #region DropBehavior Operations

            new public SqlDropBehavior DropBehavior
            { 
                get { return dropBehavior.Value; }
                set { this.dropBehavior.SetValue(value, this); }
            }

            public TBuilder GetDropBehaviorBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDropBehavior
                where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Works like GetIfExistsBuilder, but for the drop behavior member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDropBehavior, TNode, TBuilder>(factory, ref dropBehavior);
            }

            public void SetDropBehaviorBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlDropBehavior
            {
                this.dropBehavior.SetBuilder((Zenletia.Common.AST.IAstBuilder<SqlDropBehavior>)builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlDropBehavior> GetDropBehaviorSlot()
            {
                // The accessor is created once and shared, as for ifExists.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, dropBehaviorAccessor ?? (dropBehaviorAccessor = new BaseBuilder.MemberAccessor<SqlDropBehavior, Builder>(builder => ref builder.dropBehavior)));
            }

            #endregion

            protected override TSqlDropColumnDefinition BuildImpl()
            {
                // With an origin, the build is a Copy. For each member, the output of an attached
                // child builder is used before the stored value, and the builder's
                // CopyTrackerToken links the copy to the origin.
                if (Origin != null) return Origin.Copy(column, Option.New(((Zenletia.Common.AST.IBuilder<SqlIfNotExists>)ifExists.Builder)?.Build() ?? ifExists.Value), columnNameBuilder?.Build() ?? columnName, Option.New(((Zenletia.Common.AST.IBuilder<SqlDropBehavior>)dropBehavior.Builder)?.Build() ?? dropBehavior.Value), CopyTrackerToken);
                try
                {
                    // Without an origin, a fresh node is emitted that also carries the builder's
                    // Comments. A null required member makes the emit call throw
                    // ArgumentNullException.
                    return TSqlEmit.Instance.DropColumnDefinition(column, ((Zenletia.Common.AST.IBuilder<SqlIfNotExists>)ifExists.Builder)?.Build() ?? ifExists.Value, columnNameBuilder?.Build() ?? columnName, ((Zenletia.Common.AST.IBuilder<SqlDropBehavior>)dropBehavior.Builder)?.Build() ?? dropBehavior.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Converts the ArgumentNullException into the builder's missing-member
                    // exception, so callers learn which required member was not set.
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion
    }
}
