/*
 * Represents one aggregate expression as an immutable syntax-tree node with eight children in a
 * fixed order: an aggregate function, the Keep, Lpar, Dense_Rank, Keyword, OrderBy and Rpar
 * children, and an optional OVER partition clause. That order is shared by GetSlot, the
 * serializer's write and read sequence, and Replace, so the three must change together. The
 * public-facing constructors run MemberValidation, which rejects null in any of the seven required
 * children, while the deserialization and error-node constructors assign without checking. New
 * nodes come from OraEmit, either through Copy or through the nested Builder, which delegates to
 * Copy when it was started from an existing node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Ora.Sql.Ast
{
    public class OraFirstOrLastFunction : SqlExpr, IOraAst
    {
        #region Constants
        public const string NodeName = "FirstOrLastFunction";
        #endregion

        #region Members
        /// <summary>
        /// After a validating constructor these seven fields are all non-null; error nodes built by
        /// the short constructors leave them null.
        /// </summary>
        public readonly SqlGeneralSetFunction AggregateGeneralFunction;
        public readonly SqlKeyword Keep;
        public readonly SqlPunctuator Lpar;
        public readonly SqlKeyword Dense_Rank;
        public readonly OraFirstOrLastKeyword Keyword;
        public readonly SqlOrderBy OrderBy;
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// The only optional child; an empty Option means no OVER clause and is not checked by
        /// MemberValidation.
        /// </summary>
        public readonly Option<OraOverWindowPartitionClause> OverPartitionClause;
        #endregion


        #region Init
        /// <summary>
        /// Validation has to sit inside the chained this(...) call because it must run before the
        /// delegated constructor. MemberValidation either throws or returns true, so the
        /// conditional always passes aggregateGeneralFunction through. The trailing 0 only selects
        /// the protected overload that takes __filler.
        /// </summary>
        [SuppressMessage("Major Code Smell", "S107:Methods should not have too many parameters", Justification = "Constructor must match with ASTGen expected specification")]
        [ExcludeFromCodeCoverage]
        internal OraFirstOrLastFunction(SqlGeneralSetFunction aggregateGeneralFunction, SqlKeyword keep, SqlPunctuator lpar, SqlKeyword dense_Rank, OraFirstOrLastKeyword keyword, SqlOrderBy orderBy, 
                       SqlPunctuator rpar, Option<OraOverWindowPartitionClause> overPartitionClause)
            : this(MemberValidation(aggregateGeneralFunction, keep, lpar, dense_Rank, keyword, orderBy, 
                       rpar)
                   ? aggregateGeneralFunction : null,
                   keep, lpar, dense_Rank, keyword, orderBy, 
                       rpar, overPartitionClause, 0)  {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlGeneralSetFunction aggregateGeneralFunction, SqlKeyword keep, SqlPunctuator lpar, SqlKeyword dense_Rank, OraFirstOrLastKeyword keyword, SqlOrderBy orderBy, 
                       SqlPunctuator rpar)
        {
            // Checks follow declaration order, so only the first null is reported: with keep and
            // orderBy both null, argName becomes "Keep".
            var argName = aggregateGeneralFunction == null? "AggregateGeneralFunction"
                          : keep == null? "Keep"
                          : lpar == null? "Lpar"
                          : dense_Rank == null? "Dense_Rank"
                          : keyword == null? "Keyword"
                          : orderBy == null? "OrderBy"
                          : rpar == null? "Rpar"
                          : null;
            // The parameter name in the exception is the member name, for example "Lpar", not the
            // constructor's lowercase parameter name.
            if (argName != null) throw new ArgumentNullException(argName, "OraFirstOrLastFunction must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without null checks, so the serializer's CreateObject, which calls this overload
        /// with 0, can rebuild nodes without re-running MemberValidation.
        /// </summary>
        [SuppressMessage("Major Code Smell", "S107:Methods should not have too many parameters", Justification = "Constructor must match with ASTGen expected specification")]
        [ExcludeFromCodeCoverage]
        protected OraFirstOrLastFunction(SqlGeneralSetFunction aggregateGeneralFunction, SqlKeyword keep, SqlPunctuator lpar, SqlKeyword dense_Rank, OraFirstOrLastKeyword keyword, SqlOrderBy orderBy, 
                       SqlPunctuator rpar, Option<OraOverWindowPartitionClause> overPartitionClause,
                       int __filler)
            : base(0)
        {
            // Reads and discards the static token, which the static constructor copies from
            // OraLanguageServices.InitToken; every constructor repeats this read.
            _ = InitToken;
            this.AggregateGeneralFunction = aggregateGeneralFunction;
            this.Keep = keep;
            this.Lpar = lpar;
            this.Dense_Rank = dense_Rank;
            this.Keyword = keyword;
            this.OrderBy = orderBy;
            this.Rpar = rpar;
            this.OverPartitionClause = overPartitionClause;
        }
        #endregion

        #region Operation support
        #region Precedence
        /// <summary>
        /// The node ends in its own closing Rpar, or in the OVER clause, so it reports Primary
        /// precedence.
        /// </summary>
        protected override Precedence Precedence => Precedence.Primary;
        #endregion
        #region Operators

        #endregion
        #endregion

        #region Error support

        /// <summary>
        /// Same validation as the other internal constructor, but it also carries a source
        /// location. Putting ref locationInfo first selects the protected overload below.
        /// </summary>
        [SuppressMessage("Major Code Smell", "S107:Methods should not have too many parameters", Justification = "Constructor must match with ASTGen expected specification")]
        [ExcludeFromCodeCoverage]
        internal OraFirstOrLastFunction(SqlGeneralSetFunction aggregateGeneralFunction, SqlKeyword keep, SqlPunctuator lpar, SqlKeyword dense_Rank, OraFirstOrLastKeyword keyword, SqlOrderBy orderBy, 
                       SqlPunctuator rpar, Option<OraOverWindowPartitionClause> overPartitionClause,
                       ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(aggregateGeneralFunction, keep, lpar, dense_Rank, keyword, orderBy, 
                       rpar)
                    ? aggregateGeneralFunction : null,
                    keep, lpar, dense_Rank, keyword, orderBy, 
                       rpar, overPartitionClause) {}

        /// <summary>
        /// Passes false to the base as the error flag, unlike the location-only constructor further
        /// down, which passes true.
        /// </summary>
        [SuppressMessage("Major Code Smell", "S107:Methods should not have too many parameters", Justification = "Constructor must match with ASTGen expected specification")]
        [ExcludeFromCodeCoverage]
        protected OraFirstOrLastFunction(ref LocationInfo locationInfo, SqlGeneralSetFunction aggregateGeneralFunction, SqlKeyword keep, SqlPunctuator lpar, SqlKeyword dense_Rank, OraFirstOrLastKeyword keyword, SqlOrderBy orderBy, 
                       SqlPunctuator rpar, Option<OraOverWindowPartitionClause> overPartitionClause) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.AggregateGeneralFunction = aggregateGeneralFunction;
            this.Keep = keep;
            this.Lpar = lpar;
            this.Dense_Rank = dense_Rank;
            this.Keyword = keyword;
            this.OrderBy = orderBy;
            this.Rpar = rpar;
            this.OverPartitionClause = overPartitionClause;
        }
        /// <summary>
        /// Lets derived types choose the error flag themselves; no children are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFirstOrLastFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        /// <summary>
        /// Error node built from raw text, used by NodeFactory; all children stay null and
        /// OverPartitionClause stays default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFirstOrLastFunction(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        /// <summary>
        /// Always creates an error node (flag true) at the given location, for
        /// NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFirstOrLastFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected OraFirstOrLastFunction(PlainAtom node) : base(node) { _ = InitToken; }

        /// <summary>
        /// Must equal the number of cases GetSlot handles (0 through 7).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 8;
        #endregion

        #region Properties 
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.FirstOrLastFunction;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow the written order of the construct and match the serializer's
            // write order.
            switch(index)
            {
                case 0: return slot.Fill(AggregateGeneralFunction);
                case 1: return slot.Fill(Keep);
                case 2: return slot.Fill(Lpar);
                case 3: return slot.Fill(Dense_Rank);
                case 4: return slot.Fill(Keyword);
                case 5: return slot.Fill(OrderBy);
                case 6: return slot.Fill(Rpar);
                // The Option fills the slot itself, so an absent clause is handled by the Option
                // rather than by a null child.
                case 7: return OverPartitionClause.Fill(ref slot);
                // Any index outside 0..7, including a negative one, throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        #endregion

        #region Factories
        /// <summary>
        /// The factory is created on first access and cached in the private static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraFirstOrLastFunction, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        private static NodeFactory factory = null;
        #endregion
        #region Copy
        /// <summary>
        /// A null argument keeps this node's current child. For overPartitionClause the outer
        /// nullable decides, so passing an empty Option explicitly replaces a present clause with
        /// an empty one. Keep, Lpar, Dense_Rank and Rpar cannot be overridden and are always taken
        /// from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFirstOrLastFunction Copy(SqlGeneralSetFunction aggregateGeneralFunction = null, OraFirstOrLastKeyword keyword = null, SqlOrderBy orderBy = null, Option<OraOverWindowPartitionClause>? overPartitionClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateFirstOrLastFunction(aggregateGeneralFunction ?? AggregateGeneralFunction, (Keep), (Lpar), (Dense_Rank), keyword ?? this.Keyword, orderBy ?? OrderBy, 
                       (Rpar), overPartitionClause.HasValue ? overPartitionClause.Value : OverPartitionClause);
            // Records the link between this node and its copy, using the optional tracker token
            // source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }


        #endregion
        #region Replacing
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, token children included, goes through ctx.Apply in slot order before
            // OraEmit rebuilds the node.
            return OraEmit.Instance.CreateFirstOrLastFunction(ctx.Apply(AggregateGeneralFunction), ctx.Apply(Keep), ctx.Apply(Lpar), ctx.Apply(Dense_Rank), ctx.Apply(Keyword), ctx.Apply(OrderBy), 
                       ctx.Apply(Rpar), ctx.Apply(OverPartitionClause));
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
        /// <summary>
        /// Fills InitToken once per type before any instance exists; the instance constructors read
        /// it afterwards.
        /// </summary>
        static OraFirstOrLastFunction() { OraFirstOrLastFunction.InitToken = OraLanguageServices.InitToken; }
        static readonly Nil InitToken;


        #region Node factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraFirstOrLastFunction, Builder> 
        {
            /// <summary>
            /// Location-based error nodes come from the constructor that passes true as the error
            /// flag.
            /// </summary>
            protected override OraFirstOrLastFunction CreateErrorNode(ref LocationInfo location) { return new OraFirstOrLastFunction(ref location); }

            protected override OraFirstOrLastFunction CreateErrorNode(Sequence<PlainAtom> text) { return new OraFirstOrLastFunction(text); }

            /// <summary>
            /// The returned builder starts from the given node, so BuildImpl will go through that
            /// node's Copy.
            /// </summary>
            public override Builder CreateBuilder(OraFirstOrLastFunction node) { return new Builder(node); }
        }
        #endregion
        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraFirstOrLastFunction>
        {
            /// <summary>
            /// Identifies this node type for serialization; the value must stay the same as in
            /// already written data for it to be read back.
            /// </summary>
            public override long Key => OraFirstOrLastFunction.uniqueKey;
            /// <summary>
            /// The write order here is exactly the read order in CreateObject; reordering either
            /// one breaks round-tripping.
            /// </summary>
            protected override void WriteChildren(OraFirstOrLastFunction node, SerializerContext ctx)
            {
                ctx.Write<SqlGeneralSetFunction>(node.AggregateGeneralFunction);
                ctx.Write<SqlKeyword>(node.Keep);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlKeyword>(node.Dense_Rank);
                ctx.Write<OraFirstOrLastKeyword>(node.Keyword);
                ctx.Write<SqlOrderBy>(node.OrderBy);
                ctx.Write<SqlPunctuator>(node.Rpar);
                // The optional clause is written last and serializes itself, which lets an empty
                // Option round-trip.
                node.OverPartitionClause.Serialize(ctx);
            }

            protected override OraFirstOrLastFunction CreateObject(SerializerContext ctx)
            {
                // The arguments are evaluated left to right, so each ctx.Read() takes the next
                // child in written order; a mismatched stream fails on the cast. The trailing 0
                // picks the constructor that skips null validation.
                return new OraFirstOrLastFunction((SqlGeneralSetFunction) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), (SqlKeyword) ctx.Read(), (OraFirstOrLastKeyword) ctx.Read(), (SqlOrderBy) ctx.Read(), 
                       (SqlPunctuator) ctx.Read(), Option<OraOverWindowPartitionClause>.Read(ctx), 0);
            }
        }
        private const long uniqueKey = 639276723779806913;
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFirstOrLastFunction>
        {
            #region Constructors

            /// <summary>
            /// Only the four editable members are loaded from origin; the token children reach the
            /// result later through origin.Copy in BuildImpl.
            /// </summary>
            public Builder(OraFirstOrLastFunction origin = null) : base(origin)
            {
                if (origin != null)
                {
                    aggregateGeneralFunction.Value = origin.AggregateGeneralFunction;
                    keyword = origin.Keyword;
                    orderBy.Value = origin.OrderBy;
                    // The builder member is set only when origin has a clause, so an origin
                    // without OVER leaves it unset.
                    if (origin.OverPartitionClause.HasValue) overPartitionClause.Value = origin.OverPartitionClause.Value;
                }
            }

            #endregion

            #region Properties
            public override int TypeId => OraConstants.FirstOrLastFunction;
            #region Members
            #region AggregateGeneralFunction
            
            /// <summary>
            /// Member holds either a finished node or a nested builder for this child; the setters
            /// and builder methods below all work through it.
            /// </summary>
            private Member<SqlGeneralSetFunction> aggregateGeneralFunction;
            public SqlGeneralSetFunction AggregateGeneralFunction 
            { 
                get { return aggregateGeneralFunction.Value; }
                
                // Null is rejected here, so a required child cannot be cleared through the
                // property.
                set { aggregateGeneralFunction.SetValue(value ?? throw new ArgumentNullException("value", "AggregateGeneralFunction value can't be null."), this);  }
            }
            
            public TBuilder GetAggregateGeneralFunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlGeneralSetFunction where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref aggregateGeneralFunction);
            } 
            
            public void SetAggregateGeneralFunctionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlGeneralSetFunction
            {
                aggregateGeneralFunction.SetBuilder(builder, this);
            }

            public MemberProxy<SqlGeneralSetFunction> GetAggregateGeneralFunctionSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the builder's own storage rather than a copy.
                return CreateMemberProxy(this, static builder => ref builder.aggregateGeneralFunction);
            }

            #endregion
            #region Keyword
            
            /// <summary>
            /// Keyword is stored as a plain field rather than a Member, so it has no nested builder
            /// and its setter marks the builder modified itself.
            /// </summary>
            private OraFirstOrLastKeyword keyword;
            public OraFirstOrLastKeyword Keyword 
            { 
                get { return keyword; }
                
                // Null is allowed once an origin exists, because BuildImpl then passes it to Copy,
                // where keyword ?? this.Keyword keeps the origin's keyword. With no origin, null
                // is refused.
                set { if (Origin == null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null."); keyword = value; SetModified();  }
            }
            #endregion
            #region OrderBy
            
            private Member<SqlOrderBy> orderBy;
            public SqlOrderBy OrderBy 
            { 
                get { return orderBy.Value; }
                
                set { orderBy.SetValue(value ?? throw new ArgumentNullException("value", "OrderBy value can't be null."), this);  }
            }
            
            public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrderBy where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref orderBy);
            } 
            
            /// <summary>
            /// Shortcut that uses SqlOrderBy's own factory for the nested builder.
            /// </summary>
            public SqlOrderBy.Builder GetOrderByBuilder()
            {
                return GetOrderByBuilder(SqlOrderBy.Factory);
            } 
            
            public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrderBy
            {
                orderBy.SetBuilder(builder, this);
            }

            public MemberProxy<SqlOrderBy> GetOrderBySlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.orderBy);
            }

            #endregion
            #region OverPartitionClause
            
            private Member<OraOverWindowPartitionClause> overPartitionClause;
            public OraOverWindowPartitionClause OverPartitionClause 
            { 
                get { return overPartitionClause.Value; }
                
                // No null check, because the clause is optional.
                set { overPartitionClause.SetValue(value, this);  }
            }
            
            public TBuilder GetOverPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraOverWindowPartitionClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref overPartitionClause);
            } 
            
            public void SetOverPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraOverWindowPartitionClause
            {
                overPartitionClause.SetBuilder(builder, this);
            }

            public MemberProxy<OraOverWindowPartitionClause> GetOverPartitionClauseSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.overPartitionClause);
            }

            #endregion
            #endregion
            #endregion

            #region Methods
            #region Errors

            #endregion
            #region Build
            /// <summary>
            /// Values still null in the builder are passed on as they are; the branch taken decides
            /// what they mean.
            /// </summary>
            protected override OraFirstOrLastFunction BuildImpl() 
            {
                // With an origin, Copy keeps the origin's child for every null value, so only the
                // changed members need setting.
                if (Origin != null) return Origin.Copy(aggregateGeneralFunction.GetValue(), Keyword, orderBy.GetValue(), overPartitionClause.GetValue(), CopyTrackerToken);
                // Without an origin, only the four editable members and Comments go to the
                // emitter. A null required member raises ArgumentNullException, which is turned
                // into the builder's missing-member exception.
                try { return OraEmit.Instance.FirstOrLastFunction(aggregateGeneralFunction.GetValue(), Keyword, orderBy.GetValue(), overPartitionClause.GetValue(), Comments);  }
                catch (ArgumentNullException exception){ throw GetMissingMemberException(exception); }
            }
            #endregion
            #endregion
        }
        #endregion
    }
}
