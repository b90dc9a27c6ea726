/*
 * Models a Db2 MERGE update specification: the UPDATE keyword, SET keyword and comma-separated
 * set-clause list from the ANSI base node, plus an optional Db2 period clause after UPDATE.
 * Internal constructors validate the required members, then chain to protected constructors that
 * pass them to the base and store the period clause. The serializer skips that validation by using
 * the int-filler overload. The four children keep one fixed order (Update, PeriodClause, Set,
 * SetClauseList), which GetSlot, the serializer, Copy and Replace all follow. The nested Builder
 * gathers changes and either copies an origin node or emits a new one through Db2Emit.
 */
namespace Miberia.DB2.Sql.Ast
{
    using Sql = Miberia.AnsiSql.AST;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    
    
    /// <remarks>
    /// Class that represents the MergeUpdateSpecification production from the Db2's grammar.
    /// </remarks>
    public class Db2MergeUpdateSpecification : Sql::SqlMergeUpdateSpecification, IDb2Ast
    {
        /// <summary>
        /// Optional Db2 period clause, the only member this class adds. It is handled second
        /// everywhere: between the UPDATE keyword and the SET keyword inherited from the base.
        /// </summary>
        [After("Update")]
        public readonly Option<global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause> PeriodClause;

        /// <summary>
        /// Name of this node.
        /// </summary>
        public const string NodeName = "MergeUpdateSpecification";

        /// <summary>
        /// Reading this static field from every constructor makes sure its initializer, and with it
        /// Db2LanguageServices' static initialization, has run before any node exists.
        /// </summary>
        static readonly Nil InitToken = Db2LanguageServices.InitToken;
        /// <summary>
        /// The ternary exists only so that validation runs before the chained constructor.
        /// MemberValidation either throws or returns true, so update is always the value passed on.
        /// For example, if set is null, ArgumentNullException with parameter name "Set" is thrown
        /// before any state is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2MergeUpdateSpecification(
            Sql::SqlKeyword update, 
            Option<global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause> periodClause, 
            Sql::SqlKeyword set, 
            Sequence<Sql::SqlExpr, Sql::SqlComma> setClauseList)
            : this(
                  MemberValidation(update, set, setClauseList) ? update : default(Sql::SqlKeyword), 
                  periodClause, 
                  set, 
                  setClauseList, 
                  0)
        {
        }

        /// <summary>
        /// Checks members in the order Update, Set, SetClauseList and reports only the first one
        /// that equals its default. If both set and setClauseList are missing, the exception names
        /// "Set". The optional period clause is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Sql::SqlKeyword update, 
            Sql::SqlKeyword set, 
            Sequence<Sql::SqlExpr, Sql::SqlComma> setClauseList)
        {
            string faultyMember =
                update == default(Sql::SqlKeyword) ? "Update" :
                set == default(Sql::SqlKeyword) ? "Set" :
                setClauseList == default(Sequence<Sql::SqlExpr, Sql::SqlComma>) ? "SetClauseList" :
                null;

            if (faultyMember != null)
            {
                throw new ArgumentNullException(faultyMember, "Db2MergeUpdateSpecification must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores members without validation; the trailing int only selects this overload. The
        /// serializer uses it when rebuilding a node from a stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2MergeUpdateSpecification(
            Sql::SqlKeyword update, 
            Option<global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause> periodClause, 
            Sql::SqlKeyword set, 
            Sequence<Sql::SqlExpr, Sql::SqlComma> setClauseList, int __filler)
            : base(update, set, setClauseList, 0)
         {
             _ = InitToken;
             this.PeriodClause = periodClause;
         }
        
        /// <remarks>The locationInfo object is not copied, neither stored directly inside the node: instead, its values are copied.</remarks>
        [ExcludeFromCodeCoverage]
        internal Db2MergeUpdateSpecification(
            Sql::SqlKeyword update, 
            Option<global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause> periodClause, 
            Sql::SqlKeyword set, 
            Sequence<Sql::SqlExpr, Sql::SqlComma> setClauseList, 
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(update, set, setClauseList) ? update : default(Sql::SqlKeyword), periodClause, set, setClauseList)
        {
        }

        /// <remarks>The locationInfo object is not copied, neither stored directly inside the node: instead, its values are copied.</remarks>
        [ExcludeFromCodeCoverage]
        protected Db2MergeUpdateSpecification(
            ref LocationInfo locationInfo, 
            Sql::SqlKeyword update, 
            Option<global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause> periodClause, 
            Sql::SqlKeyword set, 
            Sequence<Sql::SqlExpr, Sql::SqlComma> setClauseList)
            : base(ref locationInfo, update, set, setClauseList)
         {
             _ = InitToken;
             this.PeriodClause = periodClause;
         }

        /// <remarks>The locationInfo object is not copied, neither stored directly inside the node: instead, its values are copied.</remarks>
        [ExcludeFromCodeCoverage]
        protected Db2MergeUpdateSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) => _ = InitToken;
        
        // <summary>
        // Initializes a new instance of the Db2MergeUpdateSpecification class.
        // </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2MergeUpdateSpecification(Sequence<PlainAtom> text) : base(text) => _ = InitToken;
        
        // <summary>
        // Initializes a new instance of the Db2MergeUpdateSpecification class.
        // </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2MergeUpdateSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) => _ = InitToken;
        
        /// <summary>
        /// Initializes a new instance of the Db2MergeUpdateSpecification class.
        /// </summary>
        [ExcludeFromCodeCoverage]        
        protected Db2MergeUpdateSpecification(PlainAtom node) : base(node) => _ = InitToken;

        /// <summary>
        /// Type identifier shared with the Builder's TypeId, so nodes and builders of this
        /// production report the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.MergeUpdateSpecification; } 
        }

        /// <summary>
        /// Exposes children by position in the same order the serializer writes them. Any index
        /// outside 0 to 3 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Update);
                // The Option fills the slot itself, so an absent period clause still occupies
                // index 1 and later indices do not shift.
                case 1: return this.PeriodClause.Fill(ref slot);
                case 2: return slot.Fill(this.Set);
                case 3: return this.SetClauseList.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; } 
        }
        
        /// <summary>
        /// Error nodes come from the location-only and raw-text constructors, which build the node
        /// without normal members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2MergeUpdateSpecification, Db2MergeUpdateSpecification.Builder>
        {
            protected override Db2MergeUpdateSpecification CreateErrorNode(ref LocationInfo location) => new Db2MergeUpdateSpecification(ref location);
            protected override Db2MergeUpdateSpecification CreateErrorNode(Sequence<PlainAtom> text) => new Db2MergeUpdateSpecification(text);
            public override Db2MergeUpdateSpecification.Builder CreateBuilder(Db2MergeUpdateSpecification node) => new Db2MergeUpdateSpecification.Builder(node);
        }

        
        private static NodeFactory factory;

        /// <summary>
        /// Created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2MergeUpdateSpecification, Db2MergeUpdateSpecification.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Unique identifier of this node object.
        /// </summary>
        private const long uniqueKey = 639276723740425808;
        
        /// <summary>
        /// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<Db2MergeUpdateSpecification>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject exactly, otherwise values
            /// would be cast to the wrong member types.
            /// </summary>
            protected override void WriteChildren(Db2MergeUpdateSpecification node, SerializerContext ctx)
            {
                ctx.Write(node.Update);
                node.PeriodClause.Serialize(ctx);
                ctx.Write(node.Set);
                node.SetClauseList.Serialize(ctx);
            }

            /// <summary>
            /// Rebuilds through the filler constructor, so null members read from the stream are
            /// not rejected here.
            /// </summary>
            protected override Db2MergeUpdateSpecification CreateObject(SerializerContext ctx)
            {
                return new Db2MergeUpdateSpecification(
                    (Sql::SqlKeyword)ctx.Read(), 
                    Option<global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause>.Read(ctx), 
                    (Sql::SqlKeyword)ctx.Read(), 
                    Sequence<Sql::SqlExpr, Sql::SqlComma>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// A null periodClause keeps the current clause, because only null triggers the fallback.
        /// To drop the clause, pass an Option with no value. A default setClauseList likewise keeps
        /// the current list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2MergeUpdateSpecification Copy(
            Option<global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause>? periodClause = null, 
            Sequence<Sql::SqlExpr, Sql::SqlComma> setClauseList = default(Sequence<Sql::SqlExpr, Sql::SqlComma>), 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Update and Set cannot be changed by Copy and are always taken from this node.
            var newAst = Db2Emit.Instance.CreateMergeUpdateSpecification(
                this.Update, 
                periodClause ?? this.PeriodClause, 
                this.Set, 
                setClauseList != default(Sequence<Sql::SqlExpr, Sql::SqlComma>) ? setClauseList : this.SetClauseList);

            // Records the link from this node to the new one, using the given token source.
            this.TrackCopy(newAst, trackerTokenSource);
            return newAst;
        }

        /// <summary>
        /// Builds a new node from each child after the replacer context has been applied to it, in
        /// slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateMergeUpdateSpecification(
                ctx.Apply<Sql::SqlKeyword>((this.Update)), 
                ctx.Apply<Db2ForPeriodClause>((this.PeriodClause)), 
                ctx.Apply<Sql::SqlKeyword>((this.Set)), 
                ctx.Apply<Sql::SqlExpr, Sql::SqlComma>((this.SetClauseList)));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

        /// <stereotype>builder</stereotype>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2MergeUpdateSpecification>
        {
            /// <summary>
            /// Only the period clause and the set-clause list are editable. Update and Set come
            /// from the origin in BuildImpl through Copy.
            /// </summary>
            private Member<global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause> periodClause;
            private Sequence<Sql::SqlExpr, Sql::SqlComma> setClauseList;
            /// <summary>
            /// Lazily created editor for the list. When it is present it takes precedence over
            /// setClauseList at build time.
            /// </summary>
            private SequenceBuilder<Sql::SqlExpr, Sql::SqlComma> setClauseListBuilder;

            public Builder(Db2MergeUpdateSpecification origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // The period clause is copied only when the origin has one, so the member
                    // stays unset otherwise.
                    if (origin.PeriodClause.HasValue) this.periodClause.Value = origin.PeriodClause.Value;
                    this.setClauseList = origin.SetClauseList;
                }
            }

            public override int TypeId
            {
                get { return Db2Constants.MergeUpdateSpecification; }
            }

            public global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause PeriodClause
            {
                get { return this.periodClause.Value; }
                set { this.periodClause.SetValue(value, this); }
            }

            public TBuilder GetPeriodClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.periodClause);
            }

            public void SetPeriodClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause
            {
                this.periodClause.SetBuilder((IAstBuilder<global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause>)builder, this);
            }

            public MemberProxy<global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause> GetPeriodClauseSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, global::Miberia.DB2.Sql.Ast.Db2ForPeriodClause>(this, b => ref b.periodClause);
            }

            public SequenceBuilder<Sql::SqlExpr, Sql::SqlComma> SetClauseListBuilder
            {
                // Created on first request from the current list. Later edits go through this
                // builder rather than the stored sequence.
                get { return this.setClauseListBuilder ?? (this.setClauseListBuilder = this.CreateSequenceBuilder(this.setClauseList)); }
            }

            public Sequence<Sql::SqlExpr, Sql::SqlComma> SetClauseList
            {
                get { return this.setClauseList; }
                // Clears the cached list builder so the assigned sequence is not overridden by
                // stale edits at build time.
                set { this.setClauseList = value; this.SetModified(); this.setClauseListBuilder = null; }
            }

            /// <summary>
            /// For each member, a nested builder wins over a directly set value, so later edits
            /// through GetPeriodClauseBuilder or SetClauseListBuilder are what get built.
            /// </summary>
            protected override Db2MergeUpdateSpecification BuildImpl()
            {
                var builder = this;
                
                if (builder.Origin != null)
                {
                    // With an origin, the result is a tracked copy that keeps the origin's Update
                    // and Set keywords.
                    return builder.Origin.Copy(
                        periodClause: Option.New(builder.periodClause.Builder?.Build() ?? builder.periodClause.Value), 
                        setClauseList: this.setClauseListBuilder?.Build() ?? builder.setClauseList, 
                        trackerTokenSource: this.CopyTrackerToken);
                }
                // Without an origin, Db2Emit creates the node from the collected parts and the
                // builder's comments.
                try{
                    return Db2Emit.Instance.MergeUpdateSpecification(
                        builder.periodClause.Builder?.Build() ?? builder.periodClause.Value, 
                        this.setClauseListBuilder?.Build() ?? builder.setClauseList, 
                        this.Comments);
                }
                catch(ArgumentNullException ex)
                {
                    // Converts a null-member failure into the builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
