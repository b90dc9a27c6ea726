/*
 * An immutable syntax-tree node for a T-SQL ALTER COLUMN definition, holding five children in a
 * fixed order: the alter/modify keyword, an optional COLUMN keyword, the column name, the column
 * action and an optional WITH ONLINE clause. The internal constructors reject null required
 * members and then hand off to protected constructors that only assign fields; other constructors
 * build error nodes from a location or raw text. Copy and Replace never change a node in place;
 * they emit a new one through TSqlEmit. The nested Serializer writes and reads the children in
 * slot order, and the Builder gathers members before BuildImpl either copies its Origin or emits a
 * new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlAlterColumnDefinition : SqlAlterColumnDefinition
    {
        /// <summary>
        /// Empty when the statement has no online clause; the error-node and raw-text constructors
        /// never assign it, so it keeps its default there.
        /// </summary>
        public readonly Option<TSqlWithOnlineClause> Online;

        public new const string NodeName = "AlterColumnDefinition";

        /// <summary>
        /// Never read for its value; the constructors touch it with a discard.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723842049170L;

        /// <summary>
        /// Reading TSqlLanguageServices.InitToken here forces that class's static initialization
        /// before any node of this type can be built.
        /// </summary>
        static TSqlAlterColumnDefinition()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, before the chained
        /// constructor. It either returns true or throws, so the null branch of the conditional is
        /// never taken. The trailing 0 picks the overload that takes __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterColumnDefinition(SqlAlterModifyKeyword alterModify, Option<SqlKeyword> column, SqlName columnName, SqlAlterColumnAction alterColumnAction, Option<TSqlWithOnlineClause> online)
            : this(MemberValidation(alterModify, columnName, alterColumnAction) ? alterModify : null, column, columnName, alterColumnAction, online, 0)
        {
        }

        /// <summary>
        /// Checks the required members in a fixed order, and the first null one names the
        /// exception's parameter. For example, if columnName and alterColumnAction are both null,
        /// the exception names "ColumnName". Column and online are Option values and are not
        /// checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlAlterModifyKeyword alterModify, SqlName columnName, SqlAlterColumnAction alterColumnAction)
        {
            var exception = 
                alterModify == null ? "AlterModify" : 
                columnName == null ? "ColumnName" : 
                alterColumnAction == null ? "AlterColumnAction" : 
            null;
            if (exception != null) 
                throw new ArgumentNullException(exception, $"{nameof(TSqlAlterColumnDefinition)} must not contain null members.");
            
            return true;
        }

        /// <summary>
        /// The int parameter only sets this signature apart from the internal validating one, and
        /// it does no checks of its own. Serializer.CreateObject uses it, so deserialized nodes
        /// skip null validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterColumnDefinition(SqlAlterModifyKeyword alterModify, Option<SqlKeyword> column, SqlName columnName, SqlAlterColumnAction alterColumnAction, Option<TSqlWithOnlineClause> online, int __filler)
            : base(alterModify, column, columnName, alterColumnAction, 0)
        {
            _ = InitToken;
            Online = online;
        }

        /// <summary>
        /// The same validation as the first internal constructor, but it also passes source
        /// position information on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterColumnDefinition(SqlAlterModifyKeyword alterModify, Option<SqlKeyword> column, SqlName columnName, SqlAlterColumnAction alterColumnAction, Option<TSqlWithOnlineClause> online, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alterModify, columnName, alterColumnAction) ? alterModify : null, column, columnName, alterColumnAction, online)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterColumnDefinition(ref LocationInfo locationInfo, SqlAlterModifyKeyword alterModify, Option<SqlKeyword> column, SqlName columnName, SqlAlterColumnAction alterColumnAction, Option<TSqlWithOnlineClause> online)
            : base(ref locationInfo, alterModify, column, columnName, alterColumnAction)
        {
            _ = InitToken;
            Online = online;
        }

        /// <summary>
        /// Builds an error node with an explicit isError flag; none of the child members are set
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterColumnDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node made from raw atoms; NodeFactory.CreateErrorNode(Sequence) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterColumnDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// A location-only overload that always marks the node as an error;
        /// NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterColumnDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterColumnDefinition(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.AlterColumnDefinition;

        /// <summary>
        /// Indexes 0 to 4 follow the same order as SlotCount and as the serializer's write order.
        /// Optional members fill the slot through their Option, and any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(AlterModify),
                1 => Column.Fill(ref slot),
                2 => slot.Fill(ColumnName),
                3 => slot.Fill(AlterColumnAction),
                4 => Online.Fill(ref slot),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static Factory<TSqlAlterColumnDefinition, TSqlAlterColumnDefinition.Builder> _Factory;

        [ExcludeFromCodeCoverage]
        public new static Factory<TSqlAlterColumnDefinition, TSqlAlterColumnDefinition.Builder> Factory =>
            _Factory ?? (_Factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current value. Column is tri-state: null keeps the existing
        /// keyword, true sets Keyword.Column and false clears it to an empty Option. Online is a
        /// nullable Option, so passing an empty Option removes the clause, while passing null keeps
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterColumnDefinition Copy(
            SqlAlterModifyKeyword alterModify = null,
            bool? column = null, 
            SqlName columnName = null, 
            SqlAlterColumnAction alterColumnAction = null, 
            Option<TSqlWithOnlineClause>? online = null, 
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = TSqlEmit.Instance.CreateAlterColumnDefinition(
                alterModify: alterModify == null ? this.AlterModify : alterModify,
                column: column == null ? this.Column : column == true ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Column : (Option<SqlKeyword>)Option.Empty,
                columnName: columnName ?? this.ColumnName,
                alterColumnAction: alterColumnAction ?? this.AlterColumnAction,
                online: online == null ? this.Online : online.Value
            );
            // Links the new node to this one through the given token source before it is returned.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the context over each child in slot order and emits a fresh node from the results;
        /// this node is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateAlterColumnDefinition(
                alterModify: ctx.Apply(this.AlterModify),
                column: ctx.Apply(this.Column),
                columnName: ctx.Apply(this.ColumnName),
                alterColumnAction: ctx.Apply(this.AlterColumnAction),
                online: ctx.Apply(this.Online)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// Supplies error nodes, from a location or from text, and builders that start from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlAlterColumnDefinition, TSqlAlterColumnDefinition.Builder>
        {
            protected override TSqlAlterColumnDefinition CreateErrorNode(ref LocationInfo location)
                => new TSqlAlterColumnDefinition(ref location);

            protected override TSqlAlterColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
                => new TSqlAlterColumnDefinition(text);

            public override Builder CreateBuilder(TSqlAlterColumnDefinition node)
                => new Builder(node);
        }

        /// <summary>
        /// The MEF Export registers this class as an ISerializerDelegate so that composition can
        /// find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlAlterColumnDefinition>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// This write order must match the read order in CreateObject exactly; both follow the
            /// slot order.
            /// </summary>
            protected override void WriteChildren(TSqlAlterColumnDefinition node, SerializerContext ctx)
            {
                ctx.Write<SqlAlterModifyKeyword>(node.AlterModify);
                node.Column.Serialize(ctx);
                ctx.Write<SqlName>(node.ColumnName);
                ctx.Write<SqlAlterColumnAction>(node.AlterColumnAction);
                node.Online.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children back in write order and builds the node through the unvalidated
            /// protected constructor.
            /// </summary>
            protected override TSqlAlterColumnDefinition CreateObject(SerializerContext ctx)
            {
                return new TSqlAlterColumnDefinition(
                    (SqlAlterModifyKeyword)ctx.Read(), 
                    Option<SqlKeyword>.Read(ctx), 
                    (SqlName)ctx.Read(), 
                    (SqlAlterColumnAction)ctx.Read(), 
                    Option<TSqlWithOnlineClause>.Read(ctx),
                    0
                );
            }
        }

        /// <summary>
        /// A mutable accumulator for the node. When Origin is set, BuildImpl applies the edits onto
        /// a copy of Origin instead of building from scratch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlAlterColumnDefinition>
        {
            SqlAlterModifyKeyword alterModify;
            /// <summary>
            /// Null means not set, and true means the COLUMN keyword is present.
            /// </summary>
            bool? column;
            Member<SqlName> columnName;
            Member<SqlAlterColumnAction> alterColumnAction;
            Member<TSqlWithOnlineClause> online;

            public Builder(TSqlAlterColumnDefinition origin = null) 
                : base(origin)
            {
                if (origin != null)
                {
                    alterModify = origin.AlterModify;
                    // Only becomes true when Origin has the keyword; otherwise it stays null,
                    // which Copy treats as keeping Origin's empty value.
                    if (origin.Column.HasValue) this.column = origin.Column.HasValue;
                    columnName.Value = origin.ColumnName;
                    alterColumnAction.Value = origin.AlterColumnAction;
                    if (origin.Online.HasValue) online.Value = origin.Online.Value;
                }
            }

            public override int TypeId => TSqlConstants.AlterColumnDefinition;

            public SqlAlterModifyKeyword AlterModify
            {
                get => alterModify;
                set
                {
                    // Null is refused only when there is no Origin. With an Origin, null reaches
                    // Copy and means keep the original keyword.
                    if(Origin == null && value == null) throw new ArgumentNullException(nameof(value), $"{nameof(AlterModify)} value can't be null.");
                    alterModify = value;
                    SetModified();
                }
            }

            public bool? Column 
            {
                get => column;
                set
                {
                    column = value;
                    SetModified();
                }
            }

            public SqlName ColumnName
            { 
                get => columnName.Value; 
                // Unlike AlterModify, this rejects null even when the builder has an Origin.
                set => columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ColumnName)} value can't be null."), this); 
            }

            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref columnName);

            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => columnName.SetBuilder(builder, this); 

            public MemberProxy<SqlName> GetColumnNameSlot()
                => CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.columnName);

            public SqlAlterColumnAction AlterColumnAction
            { 
                get => alterColumnAction.Value;
                set => alterColumnAction.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(AlterColumnAction)} value can't be null."), this); 
            }

            public TBuilder GetAlterColumnActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAlterColumnAction where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref alterColumnAction);

            public void SetAlterColumnActionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAlterColumnAction
                => alterColumnAction.SetBuilder(builder, this); 

            public MemberProxy<SqlAlterColumnAction> GetAlterColumnActionSlot()
                => CreateMemberProxy<Builder, SqlAlterColumnAction>(this, builder => ref builder.alterColumnAction);

            public TSqlWithOnlineClause Online 
            { 
                get => online.Value;
                // Null is accepted because the online clause is optional.
                set => online.SetValue(value, this); 
            }

            public TBuilder GetOnlineBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlWithOnlineClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((IBaseBuilder)this).GetBuilder(factory, ref online);

            public void SetOnlineBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWithOnlineClause
                => online.SetBuilder(builder, this); 

            public MemberProxy<TSqlWithOnlineClause> GetOnlineSlot()
                => CreateMemberProxy<Builder, TSqlWithOnlineClause>(this, builder => ref builder.online);

            /// <summary>
            /// With an Origin, online is always passed as a non-null Option, so Copy never falls
            /// back to Origin.Online. The value comes from a child builder if one was set,
            /// otherwise from the stored member, which the constructor seeded from Origin. Without
            /// an Origin, the emitter builds the node along with Comments, and any
            /// ArgumentNullException it raises is turned into a missing-member exception.
            /// </summary>
            protected override TSqlAlterColumnDefinition BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        alterModify: alterModify,
                        column: this.column,
                        columnName: columnName.GetValue(),
                        alterColumnAction: alterColumnAction.GetValue(),
                        online: Option.New(((IBuilder<TSqlWithOnlineClause>)online.Builder)?.Build() ?? this.online.Value),
                        trackerTokenSource: base.CopyTrackerToken
                    );
                }

                try
                {
                    return TSqlEmit.Instance.AlterColumnDefinition(
                        alterModify: alterModify,
                        columnName: columnName.GetValue(),
                        alterColumnAction: alterColumnAction.GetValue(),
                        column: this.column,
                        online: ((IBuilder<TSqlWithOnlineClause>)online.Builder)?.Build() ?? this.online.Value,
                        comments: Comments
                    );
                }
                catch(ArgumentNullException argument)
                {
                    throw GetMissingMemberException(argument);
                }
            }
        }
    }
}
