/*
 * Represents the ALTER COLUMN action of an ALTER TABLE statement as an immutable syntax-tree node.
 * The node holds a required alter/modify keyword, an optional COLUMN keyword, a required column
 * name and a required column action. Internal constructors validate that the three required
 * members are non-null. Protected constructors, used by serialization and error recovery, store
 * values as given. Builder keeps the name and action in member holders that can contain either a
 * finished node or a nested builder. It builds by calling Copy when it has an origin and SqlEmit
 * when it does not.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;


    /// <summary>
    /// Unlike the ADD action node, this node always reports one fixed grammar label, given by this
    /// attribute.
    /// </summary>
    [Category("DDL Content", true)]
    [GrammarElement("ALTER TABLE ALTER COLUMN")]
    public class SqlAlterColumnDefinition : SqlAlterTableAction
    {
        public readonly SqlAlterModifyKeyword AlterModify;
        public readonly Option<SqlKeyword> Column;
        public readonly SqlName ColumnName;
        public readonly SqlAlterColumnAction AlterColumnAction;

        public const string NodeName = "AlterColumnDefinition";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485118209L;

        [ExcludeFromCodeCoverage]
        internal SqlAlterColumnDefinition(SqlAlterModifyKeyword alterModify, Option<SqlKeyword> column, SqlName columnName, SqlAlterColumnAction alterColumnAction)
            : this(MemberValidation(alterModify, columnName, alterColumnAction) ? alterModify : null, column, columnName, alterColumnAction, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlAlterModifyKeyword alterModify, SqlName columnName, SqlAlterColumnAction alterColumnAction)
        {
            // Members are checked in declaration order, and only the first null one is named. For
            // example, if both the column name and the action are null, the exception names
            // "ColumnName".
            string missingMember = alterModify == null ? "AlterModify" : columnName == null ? "ColumnName" : alterColumnAction == null ? "AlterColumnAction" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlAlterColumnDefinition must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterColumnDefinition(SqlAlterModifyKeyword alterModify, Option<SqlKeyword> column, SqlName columnName, SqlAlterColumnAction alterColumnAction, int __filler)
            : base(0)
        {
            AlterModify = alterModify;
            Column = column;
            ColumnName = columnName;
            AlterColumnAction = alterColumnAction;
        }

        [ExcludeFromCodeCoverage]
        internal SqlAlterColumnDefinition(SqlAlterModifyKeyword alterModify, Option<SqlKeyword> column, SqlName columnName, SqlAlterColumnAction alterColumnAction, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alterModify, columnName, alterColumnAction) ? alterModify : null, column, columnName, alterColumnAction)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterColumnDefinition(ref LocationInfo locationInfo, SqlAlterModifyKeyword alterModify, Option<SqlKeyword> column, SqlName columnName, SqlAlterColumnAction alterColumnAction)
            : base(ref locationInfo, false)
        {
            AlterModify = alterModify;
            Column = column;
            ColumnName = columnName;
            AlterColumnAction = alterColumnAction;
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterColumnDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlAlterColumnDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlAlterColumnDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterColumnDefinition(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.AlterColumnDefinition; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is AlterModify, Column, ColumnName, AlterColumnAction. The keyword fills
            // as an Atom and the two compound children fill as ICompound.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)AlterModify);
                case 1:
                    return Column.Fill(ref slot);
                case 2:
                    return slot.Fill((ICompound)ColumnName);
                case 3:
                    return slot.Fill((ICompound)AlterColumnAction);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must stay equal to the number of accepted indexes in GetSlot.
            get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlAlterColumnDefinition, Builder> Factory
        {
            // Created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SqlAlterColumnDefinition Copy(SqlAlterModifyKeyword alterModify = null, bool? column = null, SqlName columnName = null, SqlAlterColumnAction alterColumnAction = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the existing member. For column, true inserts a new
            // Keyword.Column token and false removes it. For example, Copy(column: false) turns
            // ALTER COLUMN c ... into ALTER c ... and keeps the same name and action nodes.
            SqlAlterColumnDefinition copy = SqlEmit.Instance.CreateAlterColumnDefinition(
                alterModify == null ? AlterModify : alterModify,
                column.HasValue ? column.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Column : (Option<SqlKeyword>)Option.Empty : Column,
                columnName ?? ColumnName,
                alterColumnAction ?? AlterColumnAction);
            // Links the copy to this node through the optional tracker token source before it is
            // returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including an absent COLUMN keyword, goes through the replacer context
            // before the node is rebuilt.
            return SqlEmit.Instance.CreateAlterColumnDefinition(ctx.Apply<SqlAlterModifyKeyword>(AlterModify), ctx.Apply<SqlKeyword>(Column), ctx.Apply<SqlName>(ColumnName), ctx.Apply<SqlAlterColumnAction>(AlterColumnAction));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAlterColumnDefinition, Builder>
        {
            protected override SqlAlterColumnDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAlterColumnDefinition(ref location);
            }

            protected override SqlAlterColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAlterColumnDefinition(text);
            }

            public override Builder CreateBuilder(SqlAlterColumnDefinition node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlAlterColumnDefinition>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlAlterColumnDefinition node, SerializerContext ctx)
            {
                ctx.Write<SqlAlterModifyKeyword>(node.AlterModify);
                node.Column.Serialize(ctx);
                ctx.Write<SqlName>(node.ColumnName);
                // The order here must match the reads in CreateObject.
                ctx.Write<SqlAlterColumnAction>(node.AlterColumnAction);
            }

            protected override SqlAlterColumnDefinition CreateObject(SerializerContext ctx)
            {
                // The filler overload means deserialized nodes skip the required-member
                // validation.
                return new SqlAlterColumnDefinition((SqlAlterModifyKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), (SqlAlterColumnAction)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAlterColumnDefinition>
        {
            private SqlAlterModifyKeyword alterModify;
            private bool? column;
            /// <summary>
            /// Member holders can carry either a node value or a nested builder. BuildImpl reads
            /// them through GetValue.
            /// </summary>
            private BaseBuilder.Member<SqlName> columnName;
            private BaseBuilder.Member<SqlAlterColumnAction> alterColumnAction;

            public Builder(SqlAlterColumnDefinition origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The keyword is copied from the origin directly. Column is set only when
                    // present, so an absent keyword leaves the flag null.
                    alterModify = origin.AlterModify;
                    if (origin.Column.HasValue)
                    {
                        column = origin.Column.HasValue;
                    }

                    columnName.Value = origin.ColumnName;
                    alterColumnAction.Value = origin.AlterColumnAction;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.AlterColumnDefinition; }
            }

            public SqlAlterModifyKeyword AlterModify
            {
                get { return alterModify; }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null
                    // keyword is passed to Copy, which then keeps the origin's keyword.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "AlterModify value can't be null.");
                    }

                    alterModify = value;
                    SetModified();
                }
            }

            public bool? Column
            {
                get { return column; }
                set
                {
                    column = value;
                    SetModified();
                }
            }

            public SqlName ColumnName
            {
                get { return columnName.Value; }
                // Null is always rejected, even with an origin. SetValue also receives this
                // builder so the holder can record the change on it.
                set { columnName.SetValue(value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this); }
            }

            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets a child builder for the column name from the given factory, working on the
                // member holder by reference.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref columnName);
            }

            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                // Attaches an existing builder as the source of the column name. The cast narrows
                // the builder from the specific node type to SqlName.
                columnName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                // The proxy reaches the holder through a ref-returning accessor, so changes made
                // through it act on this builder's own field.
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.columnName);
            }

            public SqlAlterColumnAction AlterColumnAction
            {
                get { return alterColumnAction.Value; }
                set { alterColumnAction.SetValue(value ?? throw new ArgumentNullException("value", "AlterColumnAction value can't be null."), this); }
            }

            public TBuilder GetAlterColumnActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAlterColumnAction
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets a child builder for the column action from the given factory, working on
                // the holder by reference.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlAlterColumnAction, TNode, TBuilder>(factory, ref alterColumnAction);
            }

            public void SetAlterColumnActionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAlterColumnAction
            {
                alterColumnAction.SetBuilder((IAstBuilder<SqlAlterColumnAction>)builder, this);
            }

            public MemberProxy<SqlAlterColumnAction> GetAlterColumnActionSlot()
            {
                // Returns a proxy over the action holder through a ref accessor, in the same way
                // as GetColumnNameSlot.
                return BaseBuilder.CreateMemberProxy<Builder, SqlAlterColumnAction>(this, builder => ref builder.alterColumnAction);
            }

            protected override SqlAlterColumnDefinition BuildImpl()
            {
                if (Origin != null)
                {
                    // Values are passed straight to Copy, where null means keep the origin's
                    // member. An origin that had COLUMN leaves column true, so Copy inserts a new
                    // Keyword.Column token.
                    return Origin.Copy(alterModify, column, columnName.GetValue(), alterColumnAction.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // SqlEmit takes the arguments in a different order from the fields, with
                    // column after the action. A missing required member's ArgumentNullException
                    // is converted into the builder's missing-member exception.
                    return SqlEmit.Instance.AlterColumnDefinition(alterModify, columnName.GetValue(), alterColumnAction.GetValue(), column, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
