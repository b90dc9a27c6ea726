/*
 * Defines two immutable syntax-tree nodes for an Oracle SQL dialect. The first is an aggregate
 * routine body that holds one aggregate clause. The second is a FETCH action with a required
 * bulk-collect-into clause, an optional LIMIT keyword and an optional numeric expression. Each
 * node checks its required child in its internal constructors and exposes its children through
 * numbered slots. It is rebuilt through OraEmit when copied or replaced. A nested Serializer
 * writes the children in slot order and reads them back in that same order, a Factory makes error
 * nodes and builders, and a mutable Builder gathers member values or child builders and turns them
 * into a node in BuildImpl.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Grammar: AggregateClause
    /// </summary>
    public class OraAggregateBody : SqlRoutineBody, IOraAst
    {
        /// <summary>
        /// The body's only child. The validating internal constructors reject null, but the
        /// protected filler and location constructors assign it as given.
        /// </summary>
        public readonly OraAggregateClause OraAggregateClause;
        public const string NodeName = "AggregateBody";
        /// <summary>
        /// Each constructor reads this field, which makes sure this class's static initializer has
        /// run before any instance exists, and through it the read of
        /// OraLanguageServices.InitToken.
        /// </summary>
        private static readonly Nil InitToken = OraLanguageServices.InitToken;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes the
        /// argument through unchanged to the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAggregateBody(OraAggregateClause oraAggregateClause)
            : this(MemberValidation(oraAggregateClause) ? oraAggregateClause : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            OraAggregateClause oraAggregateClause) {
            // nameof yields "OraAggregateClause", so that name becomes the exception's ParamName.
            var nullMember = oraAggregateClause == null ? nameof(OraAggregateClause) : null;
            if (nullMember != null)
                throw new System.ArgumentNullException(
                    nullMember,
                    "OraAggregateBody must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraAggregateBody(OraAggregateClause oraAggregateClause, int __filler) : base(0) {
            _ = InitToken;
            this.OraAggregateClause = oraAggregateClause;
        }

        /// <summary>
        /// Same validation as the first constructor, but the source location is handed by ref to
        /// the location-aware base constructor with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAggregateBody(OraAggregateClause oraAggregateClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(oraAggregateClause) ? oraAggregateClause : null) { }

        [ExcludeFromCodeCoverage]
        protected OraAggregateBody(ref LocationInfo locationInfo, OraAggregateClause oraAggregateClause) : base(ref locationInfo, false) {
            _ = InitToken;
            this.OraAggregateClause = oraAggregateClause;
        }

        [ExcludeFromCodeCoverage]
        protected OraAggregateBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        /// <summary>
        /// Used to create an instance of an error node
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAggregateBody(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        /// <summary>
        /// Used to create an instance of an error node from an existing error node
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAggregateBody(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        /// <summary>
        /// Used to create an instance of a parser failure node
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAggregateBody(PlainAtom node) : base(node) { _ = InitToken; }

        /// <summary>
        /// The numeric kind constant for this node; the Builder's TypeId returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType =>
            OraConstants.AggregateBody;

        /// <summary>
        /// Index 0 is the clause, and any other index throws ArgumentException; SlotCount below
        /// gives 1 as the bound.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(OraAggregateClause);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// The error nodes it creates come from the protected internal constructors, so their
        /// clause field is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraAggregateBody, Builder> {
            protected override OraAggregateBody CreateErrorNode(ref LocationInfo location) {
                return new OraAggregateBody(ref location);
            }

            protected override OraAggregateBody CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraAggregateBody(text);
            }

            public override Builder CreateBuilder(OraAggregateBody node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraAggregateBody, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723780267137L;

        /// <summary>
        /// The MEF Export attribute publishes this serializer under the ISerializerDelegate
        /// contract.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraAggregateBody> {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the single child; CreateObject must read it back in the same position.
            /// </summary>
            protected override void WriteChildren(OraAggregateBody node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write<OraAggregateClause>(node.OraAggregateClause);
            }

            protected override OraAggregateBody CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                // Uses the filler constructor, so a null read from the stream is not checked here.
                return new OraAggregateBody((OraAggregateClause)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Copies the clause by calling its Copy with the same arguments, wraps the result in a new
        /// body through OraEmit, and then records the original-to-copy link with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAggregateBody Copy(SqlName implementationType = null,Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var ret = OraEmit.Instance.CreateAggregateBody(OraAggregateClause.Copy(implementationType,trackerTokenSource));
            this.TrackCopy(ret,trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return OraEmit.Instance.CreateAggregateBody(
                ctx.Apply(OraAggregateClause));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAggregateBody> {
            /// <summary>
            /// Holds either a plain clause value or a child builder for it.
            /// </summary>
            BaseBuilder.Member<OraAggregateClause> oraAggregateClause;

            public Builder(OraAggregateBody origin = null) : base(origin) {
                if (origin != null) {
                    this.oraAggregateClause.Value = origin.OraAggregateClause;
                }
            }

            public override int TypeId =>
                OraConstants.AggregateBody;

            public OraAggregateClause OraAggregateClause {
                get { return oraAggregateClause.Value; }
                set {
                    // Null is rejected at once; SetValue also receives this builder.
                    oraAggregateClause.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "OraAggregateClause value can't be null."), this);
                }
            }

            /// <summary>
            /// Hands the member by ref so that GetBuilder can create or reuse a child builder
            /// stored in this field.
            /// </summary>
            public TBuilder GetOraAggregateClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraAggregateClause where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref oraAggregateClause);

            public void SetOraAggregateClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraAggregateClause => oraAggregateClause.SetBuilder(builder, this);

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's own field.
            /// </summary>
            public MemberProxy<OraAggregateClause> GetOraAggregateClauseSlot() => CreateMemberProxy(this, member => ref member.oraAggregateClause);

            protected override OraAggregateBody BuildImpl() {
                try {
                    // GetValue supplies the member; an ArgumentNullException raised for a missing
                    // clause is converted by GetMissingMemberException.
                    return OraEmit.Instance.AggregateBody(oraAggregateClause.GetValue());
                } catch (System.ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    /// <summary>
    /// Grammar: PlFetchStatementAction
    /// </summary>
    public class OraFetchBulkCollect : SqlFetchStatementAction
    {
        /// <summary>
        /// Required child; only this member is checked by MemberValidation.
        /// </summary>
        public readonly OraPlBulkCollectIntoClause BulkCollect;
        /// <summary>
        /// Option is a value type, since Copy uses Option&lt;SqlExpr&gt;? and HasValue; the code
        /// does not tie Limit and NumericExpr together.
        /// </summary>
        public readonly Option<SqlKeyword> Limit;
        public readonly Option<SqlExpr> NumericExpr;
        public const string NodeName = "FetchBulkCollect";
        private static readonly Nil InitToken = OraLanguageServices.InitToken;

        /// <summary>
        /// The two Option arguments are values and need no null check, so only bulkCollect is
        /// validated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFetchBulkCollect(OraPlBulkCollectIntoClause bulkCollect, Option<SqlKeyword> limit, Option<SqlExpr> numericExpr)
            : this(MemberValidation(bulkCollect) ? bulkCollect : null, limit, numericExpr, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            OraPlBulkCollectIntoClause bulkCollect) {
            // nameof yields "BulkCollect" for the exception's ParamName.
            var nullMember = bulkCollect == null ? nameof(BulkCollect) : null;
            if (nullMember != null)
                throw new System.ArgumentNullException(
                    nullMember,
                    "OraFetchBulkCollect must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraFetchBulkCollect(OraPlBulkCollectIntoClause bulkCollect, Option<SqlKeyword> limit, Option<SqlExpr> numericExpr, int __filler) : base(0) {
            _ = InitToken;
            this.BulkCollect = bulkCollect;
            this.Limit = limit;
            this.NumericExpr = numericExpr;
        }

        [ExcludeFromCodeCoverage]
        internal OraFetchBulkCollect(OraPlBulkCollectIntoClause bulkCollect, Option<SqlKeyword> limit, Option<SqlExpr> numericExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(bulkCollect) ? bulkCollect : null, limit, numericExpr) { }

        [ExcludeFromCodeCoverage]
        protected OraFetchBulkCollect(ref LocationInfo locationInfo, OraPlBulkCollectIntoClause bulkCollect, Option<SqlKeyword> limit, Option<SqlExpr> numericExpr) : base(ref locationInfo, false) {
            _ = InitToken;
            this.BulkCollect = bulkCollect;
            this.Limit = limit;
            this.NumericExpr = numericExpr;
        }

        [ExcludeFromCodeCoverage]
        protected OraFetchBulkCollect(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        /// <summary>
        /// Used to create an instance of an error node
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFetchBulkCollect(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        /// <summary>
        /// Used to create an instance of an error node from an existing error node
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFetchBulkCollect(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        /// <summary>
        /// Used to create an instance of a parser failure node
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFetchBulkCollect(PlainAtom node) : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType =>
            OraConstants.FetchBulkCollect;

        /// <summary>
        /// Slot 0 is the clause, and slots 1 and 2 are filled by the options themselves; any other
        /// index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(BulkCollect);
                case 1: return Limit.Fill(ref slot);
                case 2: return NumericExpr.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Three slots, matching the cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraFetchBulkCollect, Builder> {
            protected override OraFetchBulkCollect CreateErrorNode(ref LocationInfo location) {
                return new OraFetchBulkCollect(ref location);
            }

            protected override OraFetchBulkCollect CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraFetchBulkCollect(text);
            }

            public override Builder CreateBuilder(OraFetchBulkCollect node) {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraFetchBulkCollect, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returned as this node's Serializer Key.
        /// </summary>
        const long uniqueKey = 639276723780269879L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraFetchBulkCollect> {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraFetchBulkCollect node, Zenletia.Common.Serialization.SerializerContext ctx) {
                // Order is BulkCollect, Limit, NumericExpr; CreateObject reads them in that order,
                // so the two must change together.
                ctx.Write<OraPlBulkCollectIntoClause>(node.BulkCollect);node.Limit.Serialize(ctx);node.NumericExpr.Serialize(ctx);
            }

            protected override OraFetchBulkCollect CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new OraFetchBulkCollect((OraPlBulkCollectIntoClause)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// A null argument keeps the current value. For limit, null keeps Limit, true makes an
        /// Option holding the LIMIT keyword, and false makes an empty Option. For example,
        /// Copy(limit: false) on a node with LIMIT gives a node without the keyword that keeps its
        /// NumericExpr. Unlike OraAggregateBody.Copy, children here are reused and not copied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFetchBulkCollect Copy(OraPlBulkCollectIntoClause bulkCollect = null, bool? limit = null, Option<SqlExpr>? numericExpr = null,Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var ret = OraEmit.Instance.CreateFetchBulkCollect(bulkCollect ?? BulkCollect, limit.HasValue ? (limit.Value ? (Option<SqlKeyword>)(global::Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Limit : (Option<SqlKeyword>)Option.Empty) : Limit, numericExpr ?? NumericExpr);
            this.TrackCopy(ret,trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Each child, including both options, is mapped through the replacer before the node
            // is re-emitted.
            return OraEmit.Instance.CreateFetchBulkCollect(
                ctx.Apply(BulkCollect), ctx.Apply(Limit), ctx.Apply(NumericExpr));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFetchBulkCollect> {
            BaseBuilder.Member<OraPlBulkCollectIntoClause> bulkCollect;
            /// <summary>
            /// Null means not set; when BuildImpl has an origin, null makes Copy keep the origin's
            /// Limit.
            /// </summary>
            bool? limit;
            BaseBuilder.Member<SqlExpr> numericExpr;

            public Builder(OraFetchBulkCollect origin = null) : base(origin) {
                if (origin != null) {
                    this.bulkCollect.Value = origin.BulkCollect;
                    // Only true is ever stored from an origin. An origin without LIMIT leaves
                    // null, which keeps its empty Limit on rebuild.
                    if (origin.Limit.HasValue) {
                        this.limit = origin.Limit.HasValue;
                    }
                    if (origin.NumericExpr.HasValue) {
                        this.numericExpr.Value = origin.NumericExpr.Value;
                    }
                }
            }

            public override int TypeId =>
                OraConstants.FetchBulkCollect;

            public OraPlBulkCollectIntoClause BulkCollect {
                get { return bulkCollect.Value; }
                set {
                    bulkCollect.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "BulkCollect value can't be null."), this);
                }
            }

            public TBuilder GetBulkCollectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlBulkCollectIntoClause where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref bulkCollect);

            public OraPlBulkCollectIntoClause.Builder GetBulkCollectBuilder() => GetBulkCollectBuilder(OraPlBulkCollectIntoClause.Factory);

            public void SetBulkCollectBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlBulkCollectIntoClause => bulkCollect.SetBuilder(builder, this);

            public MemberProxy<OraPlBulkCollectIntoClause> GetBulkCollectSlot() => CreateMemberProxy(this, member => ref member.bulkCollect);

            /// <summary>
            /// This is a plain field rather than a Member, so the setter calls SetModified itself
            /// to flag the change.
            /// </summary>
            public bool? Limit {
                get { return limit; }
                set {
                    limit = value;
                    SetModified();
                }
            }

            public SqlExpr NumericExpr {
                get { return numericExpr.Value; }
                // Unlike BulkCollect, null is accepted because the member is optional.
                set { numericExpr.SetValue(value, this); }
            }

            public TBuilder GetNumericExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref numericExpr);

            public void SetNumericExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => numericExpr.SetBuilder(builder, this);

            public MemberProxy<SqlExpr> GetNumericExprSlot() => CreateMemberProxy(this, member => ref member.numericExpr);

            protected override OraFetchBulkCollect BuildImpl() {
                // With an origin, the node is rebuilt through Copy, and a child builder's result
                // takes precedence over a stored value. Limit follows the null-keeps rule, while
                // NumericExpr is always passed as a new Option and so replaces the origin's value.
                // CopyTrackerToken links the result to the origin.
                if(Origin != null) return Origin.Copy(bulkCollect.Builder?.Build() ?? bulkCollect.Value, limit, Option.New(numericExpr.Builder?.Build() ?? numericExpr.Value),CopyTrackerToken);
                try {
                    // Without an origin, the raw bool? limit and the builder's Comments go to
                    // OraEmit, and a missing BulkCollect comes back as an ArgumentNullException
                    // that is converted into the missing-member exception.
                    return OraEmit.Instance.FetchBulkCollect(bulkCollect.Builder?.Build() ?? bulkCollect.Value, limit, numericExpr.Builder?.Build() ?? numericExpr.Value, Comments);
                } catch (System.ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
