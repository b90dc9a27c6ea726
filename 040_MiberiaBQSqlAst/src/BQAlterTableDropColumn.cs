/*
 * A syntax-tree node for the DROP COLUMN action of a BigQuery ALTER TABLE statement, holding two
 * keywords, an optional SqlIfNotExists clause and the column name. The internal constructors run
 * MemberValidation first and then chain to protected constructors that only store the fields,
 * while other constructors build error nodes from a location or from raw text. Tree walkers read
 * the children through GetSlot in a fixed order, and the nested Serializer writes and reads them
 * in that same order. Copy and Replace rebuild the node through BQEmit, and Builder gathers
 * changed members and then builds either a copy of its origin or a fresh node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
    /// <summary>
    /// Represents the DROP COLUMN action of an ALTER TABLE statement for BigQuery.
    /// </summary>
    [GrammarElement("DROP COLUMN")]
    [Category("DDL Content")]
    public class BQAlterTableDropColumn : SqlAlterTableAction, IBQAst
    {
        /// <summary>
        /// Copy passes Drop and Column through unchanged, and only Replace can substitute them.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Column;
        /// <summary>
        /// This is optional, so it is stored as an Option rather than null-checked, and it is
        /// filled into slot 2 even when empty.
        /// </summary>
        public readonly Option<SqlIfNotExists> IfNotExists;
        public readonly SqlName ColumnName;

        public const string NodeName = "AlterTableDropColumn";

        /// <summary>
        /// This is assigned once from BQLanguageServices.InitToken in the static constructor, and
        /// each instance constructor reads it into a local.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// This is created lazily the first time Factory is read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// The Serializer returns this as its Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723729932997L;

        /// <summary>
        /// The conditional only runs validation inside the constructor initializer.
        /// MemberValidation returns true or throws, so drop always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQAlterTableDropColumn(SqlKeyword drop, SqlKeyword column, Option<SqlIfNotExists> ifNotExists, SqlName columnName)
            : this(MemberValidation(drop, column, columnName) ? drop : null, column, ifNotExists, columnName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword drop, SqlKeyword column, SqlName columnName)
        {
            // The first null member found, checked in the order Drop, Column, ColumnName, names
            // the exception. For example, if both column and columnName are null, the parameter
            // name reported is "Column".
            var info
                = drop == null ? "Drop"
                : column == null ? "Column"
                : columnName == null ? "ColumnName"
                : null;
            if (info != null)
            {
                throw new System.ArgumentNullException(info, "BQAlterTableDropColumn must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler argument only separates this signature from the validating
        /// four-member constructor. Serializer.CreateObject calls it, so nodes it creates skip the
        /// null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableDropColumn(SqlKeyword drop, SqlKeyword column, Option<SqlIfNotExists> ifNotExists, SqlName columnName, int __filler)
            : base(0)
        {
            var initToken = InitToken;
            this.Drop = drop;
            this.Column = column;
            this.IfNotExists = ifNotExists;
            this.ColumnName = columnName;
        }

        /// <summary>
        /// This applies the same null checks as the first constructor but also records a source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQAlterTableDropColumn(SqlKeyword drop, SqlKeyword column, Option<SqlIfNotExists> ifNotExists, SqlName columnName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, column, columnName) ? drop : null, column, ifNotExists, columnName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQAlterTableDropColumn(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword column, Option<SqlIfNotExists> ifNotExists, SqlName columnName) : base(ref locationInfo, false)
        {
            var initToken = InitToken;
            this.Drop = drop;
            this.Column = column;
            this.IfNotExists = ifNotExists;
            this.ColumnName = columnName;
        }

        /// <summary>
        /// This passes the error flag to the base class and leaves every member unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableDropColumn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var initToken = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this to make an error node from raw text, and the members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQAlterTableDropColumn(Sequence<PlainAtom> text) : base(text)
        {
            var initToken = InitToken;
        }

        /// <summary>
        /// This builds an error node at a location, with isError fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQAlterTableDropColumn(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected BQAlterTableDropColumn(PlainAtom node) : base(node)
        {
            var initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return BQConstants.AlterTableDropColumn; } }
        /// <summary>
        /// The indices follow the declared member order, and SlotCount must equal the number of
        /// cases. Slot 2 lets the Option fill itself, so an absent clause still holds index 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Drop);
                case 1:
                    return slot.Fill(Column);
                case 2:
                    return IfNotExists.Fill(ref slot);
                case 3:
                    return slot.Fill(ColumnName);
                default:
                    // Any index outside 0 to 3 throws.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        public static Factory<BQAlterTableDropColumn, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only IfNotExists and ColumnName can be overridden, and null means keep the current
        /// value. Because the Option is wrapped as nullable, passing any Option, even an empty one,
        /// replaces IfNotExists.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQAlterTableDropColumn Copy(Option<SqlIfNotExists>? ifNotExists = null, SqlName columnName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = BQEmit.Instance.CreateAlterTableDropColumn(Drop, Column, ifNotExists.HasValue ? ifNotExists.Value : IfNotExists, columnName != null ? columnName : ColumnName);
            // This links the new node to this one through the given token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply, so a replacement at any child is picked up, and
            // the arguments keep constructor order.
            return BQEmit.Instance.CreateAlterTableDropColumn(ctx.Apply(Drop), ctx.Apply(Column), ctx.Apply(IfNotExists), ctx.Apply(ColumnName));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => BQLanguageServices.Instance;

        static BQAlterTableDropColumn()
        {
            InitToken = BQLanguageServices.InitToken;
        }

        /// <summary>
        /// This supplies error nodes to the shared factory logic and makes Builders that start from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<BQAlterTableDropColumn, Builder>
        {
            protected override BQAlterTableDropColumn CreateErrorNode(ref LocationInfo location)
            {
                return new BQAlterTableDropColumn(ref location);
            }

            protected override BQAlterTableDropColumn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQAlterTableDropColumn(text);
            }

            public override Builder CreateBuilder(BQAlterTableDropColumn node)
            {
                return new Builder(node);
            }
        }

        #region Serializer

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQAlterTableDropColumn>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject, or children would be read
            /// into the wrong members.
            /// </summary>
            protected override void WriteChildren(BQAlterTableDropColumn node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Column);
                node.IfNotExists.Serialize(ctx);
                ctx.Write(node.ColumnName);
            }

            protected override BQAlterTableDropColumn CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads go Drop, Column, IfNotExists, ColumnName, through the non-validating
                // constructor.
                return new BQAlterTableDropColumn((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), (SqlName)ctx.Read(), 0);
            }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQAlterTableDropColumn>
        {
            /// <summary>
            /// Only the two members Copy can change are tracked, and the keywords come from the
            /// origin or from BQEmit.
            /// </summary>
            private BaseBuilder.Member<SqlIfNotExists> ifNotExists;
            private BaseBuilder.Member<SqlName> columnName;

            public Builder(BQAlterTableDropColumn origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // An absent IfNotExists leaves the member unset instead of storing null.
                    if (origin.IfNotExists.HasValue) this.ifNotExists.Value = origin.IfNotExists.Value;
                    this.columnName.Value = origin.ColumnName;
                }
            }

            public override int TypeId => BQConstants.AlterTableDropColumn;
            public SqlIfNotExists IfNotExists
            {
                get { return ifNotExists.Value; }
                set { ifNotExists.SetValue(value, this); }
            }
            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref ifNotExists);
            }

            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                ifNotExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
            {
                return CreateMemberProxy(this, b => ref b.ifNotExists);
            }
            public SqlName ColumnName
            {
                get { return columnName.Value; }
                set
                {
                    // Null is rejected here because ColumnName is required, while the IfNotExists
                    // setter has no such check.
                    if (value == null) throw new System.ArgumentNullException("value", "ColumnName value can't be null.");
                    columnName.SetValue(value, this);
                }
            }
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref columnName);
            }

            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                columnName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                return CreateMemberProxy(this, b => ref b.columnName);
            }
            /// <summary>
            /// With an origin, this builds through Copy so the keywords and copy tracking are kept,
            /// and a pending IfNotExists builder takes precedence over the stored value. Without an
            /// origin, BQEmit creates the node with the builder's Comments.
            /// </summary>
            protected override BQAlterTableDropColumn BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(Option.New<SqlIfNotExists>((ifNotExists.Builder as IBuilder<SqlIfNotExists>)?.Build() ?? this.ifNotExists.Value), columnName.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return BQEmit.Instance.AlterTableDropColumn(columnName.GetValue(), (ifNotExists.Builder as IBuilder<SqlIfNotExists>)?.Build() ?? this.ifNotExists.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from BQEmit, such as one caused by a ColumnName
                    // that was never set, is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
