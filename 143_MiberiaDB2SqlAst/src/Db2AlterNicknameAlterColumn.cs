/*
 * Models one ALTER [COLUMN] step of a DB2 ALTER NICKNAME statement as an immutable syntax-tree
 * node with five children: a required keyword, an optional keyword, a required column name, a
 * comma-separated list of column actions and an optional option clause. The validating
 * constructors check the three required members and then assign all five. Error constructors build
 * placeholder nodes that leave the members unset. GetSlot, the serializer and Replace all walk the
 * children in the same order 0 to 4. Copy and the nested Builder produce edited nodes through
 * Db2Emit and record the link to the source node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Node type registered under Db2Constants.AlterNicknameAlterColumn; its members are public
    /// readonly fields set only by constructors, so edits go through Copy, Replace or Builder.
    /// </summary>
    public class Db2AlterNicknameAlterColumn : Db2AlterNicknameRequiredStatements
    {
        public readonly SqlKeyword Alter;
        /// <summary>
        /// Optional COLUMN keyword; Copy and Builder reduce it to a bool that says whether the
        /// keyword is present.
        /// </summary>
        public readonly Option<SqlKeyword> Column;
        public readonly SqlName ColumnName;
        /// <summary>
        /// One or more column actions, with the separating commas kept as SqlComma atoms.
        /// </summary>
        public readonly Sequence<Db2AlterNicknameColumnActions, SqlComma> ColumnActions;
        /// <summary>
        /// Optional trailing option clause; it is not checked for null because it is an Option
        /// wrapper.
        /// </summary>
        public readonly Option<Db2AlterNicknameOptionClause> OptionActions;

        public const string NodeName = "AlterNicknameAlterColumn";

        /// <summary>
        /// The check has to run inside the argument list because C# allows no statements before a
        /// this(...) call. MemberValidation either throws or returns true, so alter is always
        /// passed on unchanged. The trailing 0 only picks the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterNicknameAlterColumn(
                    SqlKeyword alter,
                    Option<SqlKeyword> column,
                    SqlName columnName,
                    Sequence<Db2AlterNicknameColumnActions, SqlComma> columnActions,
                    Option<Db2AlterNicknameOptionClause> optionActions)
            : this(
                MemberValidation(alter, columnName, columnActions) ? alter : null,
                column,
                columnName,
                columnActions,
                optionActions,
                0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
                    SqlKeyword alter,
                    SqlName columnName,
                    Sequence<Db2AlterNicknameColumnActions, SqlComma> columnActions)
        {
            // Only the first null member is reported, in the order Alter, ColumnName,
            // ColumnActions; with both alter and columnName null the exception names "Alter".
            var paramName = alter == null ? "Alter"
                : columnName == null ? "ColumnName"
                : columnActions == null ? "ColumnActions"
                : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(
                    paramName, $"{nameof(Db2AlterNicknameAlterColumn)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns without validation; the serializer's CreateObject reaches this overload
        /// directly, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameAlterColumn(
                    SqlKeyword alter,
                    Option<SqlKeyword> column,
                    SqlName columnName,
                    Sequence<Db2AlterNicknameColumnActions, SqlComma> columnActions,
                    Option<Db2AlterNicknameOptionClause> optionActions,
                    int __filler)
            : base(0)
        {
            this.Alter = alter;
            this.Column = column;
            this.ColumnName = columnName;
            this.ColumnActions = columnActions;
            this.OptionActions = optionActions;
        }

        /// <summary>
        /// Same validation as the location-free constructor, then chains to the overload whose
        /// first parameter is the ref location, which keeps the two signatures distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterNicknameAlterColumn(
                    SqlKeyword alter,
                    Option<SqlKeyword> column,
                    SqlName columnName,
                    Sequence<Db2AlterNicknameColumnActions, SqlComma> columnActions,
                    Option<Db2AlterNicknameOptionClause> optionActions,
                    ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(alter, columnName, columnActions) ? alter : null,
                column,
                columnName,
                columnActions,
                optionActions)
        { }

        /// <summary>
        /// Passing false to the base marks the node as a normal, non-error node at the given source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameAlterColumn(
                    ref LocationInfo locationInfo,
                    SqlKeyword alter,
                    Option<SqlKeyword> column,
                    SqlName columnName,
                    Sequence<Db2AlterNicknameColumnActions, SqlComma> columnActions,
                    Option<Db2AlterNicknameOptionClause> optionActions)
            : base(ref locationInfo, false)
        {
            this.Alter = alter;
            this.Column = column;
            this.ColumnName = columnName;
            this.ColumnActions = columnActions;
            this.OptionActions = optionActions;
        }

        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameAlterColumn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal Db2AlterNicknameAlterColumn(Sequence<PlainAtom> text)
                : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal Db2AlterNicknameAlterColumn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected Db2AlterNicknameAlterColumn(PlainAtom node)
                : base(node)
        { }


        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.AlterNicknameAlterColumn;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Alter);
                case 1: return this.Column.Fill(ref slot);
                case 2: return slot.Fill(this.ColumnName);
                case 3: return this.ColumnActions.Fill(ref slot);
                case 4: return this.OptionActions.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2AlterNicknameAlterColumn, Db2AlterNicknameAlterColumn.Builder>
        {
            protected override Db2AlterNicknameAlterColumn CreateErrorNode(ref LocationInfo location)
            {
                return new Db2AlterNicknameAlterColumn(ref location);
            }

            protected override Db2AlterNicknameAlterColumn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterNicknameAlterColumn(text);
            }
            public override Builder CreateBuilder(Db2AlterNicknameAlterColumn node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276723740027256L;
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<Db2AlterNicknameAlterColumn, Builder> Factory => factory == null ? factory = new NodeFactory() : factory;


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2AlterNicknameAlterColumn>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(Db2AlterNicknameAlterColumn node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject; moving one line here
                // requires the same move there.
                ctx.Write(node.Alter);
                node.Column.Serialize(ctx);
                ctx.Write(node.ColumnName);
                node.ColumnActions.Serialize(ctx);
                node.OptionActions.Serialize(ctx);
            }
            protected override Db2AlterNicknameAlterColumn CreateObject(SerializerContext ctx)
            {
                // Reads in the same order WriteChildren wrote, and passes 0 to reach the
                // constructor that does not validate.
                return new Db2AlterNicknameAlterColumn(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    (SqlName)ctx.Read(),
                    Sequence<Db2AlterNicknameColumnActions, SqlComma>.Read(ctx),
                    Option<Db2AlterNicknameOptionClause>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Every null argument keeps the current value, and Alter cannot be changed. For column,
        /// true inserts the COLUMN keyword, false removes it and null keeps it; e.g. Copy(column:
        /// false) on a node with COLUMN returns the same node without it. To drop the option
        /// clause, pass an empty Option rather than null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2AlterNicknameAlterColumn Copy(
            bool? column= null,
            SqlName columnName = null,
            Sequence<Db2AlterNicknameColumnActions, SqlComma> columnActions = null,
            Option<Db2AlterNicknameOptionClause>? optionActions= null,

            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = Db2Emit.Instance.CreateAlterNicknameAlterColumn(
                this.Alter,
                column == null ? this.Column : column.Value ? (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Column : Option.Empty,
                columnName ?? this.ColumnName,
                columnActions ?? this.ColumnActions,
                optionActions != null ? optionActions.Value : this.OptionActions);
            // Records the new node as a copy of this one, using the optional token source.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over each child in slot order and rebuilds the node with the
            // results.
            return Db2Emit.Instance.CreateAlterNicknameAlterColumn(
                ctx.Apply(this.Alter),
                ctx.Apply(this.Column),
                ctx.Apply(this.ColumnName),
                ctx.Apply(this.ColumnActions),
                ctx.Apply(this.OptionActions));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2AlterNicknameAlterColumn>
        {
            private static MemberAccessor<SqlName, Builder> accessor;
            private static MemberAccessor<Db2AlterNicknameOptionClause, Builder> accessor2;

            /// <summary>
            /// When seeded from a node, column becomes true only if that node has the keyword;
            /// otherwise it stays null, which Copy reads as "keep the original".
            /// </summary>
            public Builder(Db2AlterNicknameAlterColumn origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Column.HasValue)
                    {
                        this.column = origin.Column.HasValue;
                    }
                    
                    this.columnName.Value = origin.ColumnName;
                        
                    // The sequence is stored as is; its builder is created only when
                    // ColumnActionsBuilder is first read.
                    this.columnActions = origin.ColumnActions;
                        
                    // An absent clause leaves the member empty, so OptionActions reads as its
                    // unset value.
                    if (origin.OptionActions.HasValue)
                    {
                        this.optionActions.Value = origin.OptionActions.Value;
                    }
                }
            }
            
            public override int TypeId => Db2Constants.AlterNicknameAlterColumn;

            private bool? column = null;
            public bool? Column
            {
                get { return this.column; }
                set { this.column = value; this.SetModified(); }
            }

            Member<SqlName> columnName;
            public SqlName ColumnName
            {
                get { return this.columnName.Value; }
                // A null value is rejected at once, since ColumnName is a required member.
                set
                { this.columnName.SetValue(value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this); }
            }
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlName
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref this.columnName); }

            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            { this.columnName.SetBuilder(builder, this); }

            /// <summary>
            /// The accessor is cached in a static field shared by all builders; its lambda returns
            /// a ref to the builder's own field.
            /// </summary>
            public MemberProxy<SqlName> GetColumnNameSlot()
            { return CreateMemberProxy(this, accessor ?? (accessor = new MemberAccessor<SqlName, Builder>(i => ref i.columnName))); }

            private Sequence<Db2AlterNicknameColumnActions, SqlComma> columnActions;
            private SequenceBuilder<Db2AlterNicknameColumnActions, SqlComma> columnActionsBuilder;
            public SequenceBuilder<Db2AlterNicknameColumnActions, SqlComma> ColumnActionsBuilder
            { get { return this.columnActionsBuilder ?? (this.columnActionsBuilder = this.CreateSequenceBuilder(this.columnActions)); } }

            public Sequence<Db2AlterNicknameColumnActions, SqlComma> ColumnActions
            {
                get { return this.columnActions; }
                // Dropping the cached sequence builder makes the newly assigned sequence win over
                // any edits already made through it.
                set { this.columnActions = value; this.SetModified(); this.columnActionsBuilder = null; }
            }

            Member<Db2AlterNicknameOptionClause> optionActions;
            public Db2AlterNicknameOptionClause OptionActions
            {
                get { return this.optionActions.Value; }
                // Unlike ColumnName, null is accepted here because the clause is optional.
                set
 { this.optionActions.SetValue(value,  this); }
            }
            public TBuilder GetOptionActionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : Db2AlterNicknameOptionClause
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder(factory, ref this.optionActions); }

            /// <summary>
            /// Shortcut that uses the option clause's own Factory, so callers need not pass one.
            /// </summary>
            public Db2AlterNicknameOptionClause.Builder GetOptionActionsBuilder()
            { return GetOptionActionsBuilder(Db2AlterNicknameOptionClause.Factory); }

            public void SetOptionActionsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Db2AlterNicknameOptionClause
            { this.optionActions.SetBuilder(builder, this); }

            public MemberProxy<Db2AlterNicknameOptionClause> GetOptionActionsSlot()
            { return CreateMemberProxy(this, accessor2 ?? (accessor2 = new MemberAccessor<Db2AlterNicknameOptionClause, Builder>(i => ref i.optionActions))); }
            /// <summary>
            /// A nested builder, when present, takes precedence over the stored value for both the
            /// column actions and the option clause.
            /// </summary>
            protected override Db2AlterNicknameAlterColumn BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, Copy keeps the origin's Alter keyword, and a null Column
                    // keeps the origin's keyword state.
                    return this.Origin.Copy(
                        this.Column,
                        this.columnName.GetValue(),
                        this.columnActionsBuilder?.Build() ?? this.ColumnActions,
                        Option.New(this.optionActions.Builder?.Build() ?? this.optionActions.Value),
                        this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin the node is created from scratch. Note that the column
                    // name comes before the Column flag in this call, unlike the field order.
                    return Db2Emit.Instance.AlterNicknameAlterColumn(
                        this.columnName.GetValue(),
                        this.Column,
                        this.columnActionsBuilder?.Build() ?? this.ColumnActions,
                        this.optionActions.Builder?.Build() ?? this.optionActions.Value,
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-argument failure from Db2Emit into the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
