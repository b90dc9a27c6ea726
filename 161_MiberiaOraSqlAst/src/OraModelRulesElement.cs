/*
 * Defines an immutable syntax-tree node made of five children in a fixed order: an optional
 * update/upsert part, a required cell assignment, an optional ORDER BY, a required operator and a
 * required expression. Public constructors check the required children, and GetSlot, the
 * serializer and Replace all walk the children in the same 0–4 order. The nested Builder holds
 * mutable copies of the children. Its BuildImpl either copies an origin node or asks OraEmit for a
 * fresh one. Instances come from the lazily created Factory, the Serializer (on read) and
 * Copy/Replace.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast
{
    public class OraModelRulesElement : OraCompound
    {
        #region Constructors
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraCellAssignment  cellAssignment, SqlOperator  assign, SqlExpr  expr)
        {
            // Picks the first null argument in the order cellAssignment, assign, expr. If both
            // Assign and Expr are null, the exception names "Assign". The string default is null,
            // so with no nulls the check below passes.
            var argName =
               cellAssignment == null ? "CellAssignment" :
                 assign == null ? "Assign" :
                 expr == null ? "Expr" :
               default;
            if (argName != default)
                throw new ArgumentNullException(argName, "OraModelRulesElement must not contain null members.");
                    // It returns true instead of void so the call can sit inside the
                    // constructor-initializer expressions below, where it runs before any base
                    // constructor.
                    return true;
        }
        [ExcludeFromCodeCoverage]
        internal OraModelRulesElement(Option<OraUpdateUpsertAll>  updateUpsert, OraCellAssignment  cellAssignment, Option<SqlOrderBy>  orderByClause, SqlOperator  assign, SqlExpr  expr) : this(MemberValidation(cellAssignment, assign, expr) ? updateUpsert : default, cellAssignment, orderByClause, assign, expr, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraModelRulesElement(Option<OraUpdateUpsertAll>  updateUpsert, OraCellAssignment  cellAssignment, Option<SqlOrderBy>  orderByClause, SqlOperator  assign, SqlExpr  expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cellAssignment, assign, expr) ? updateUpsert : default, cellAssignment, orderByClause, assign, expr) { }

        [ExcludeFromCodeCoverage]
        protected OraModelRulesElement(Option<OraUpdateUpsertAll>  updateUpsert, OraCellAssignment  cellAssignment, Option<SqlOrderBy>  orderByClause, SqlOperator  assign, SqlExpr  expr, int __filler) : base(0)
        {
            this.UpdateUpsert = updateUpsert;
            this.CellAssignment = cellAssignment;
            this.OrderByClause = orderByClause;
            this.Assign = assign;
            this.Expr = expr;
        }
        [ExcludeFromCodeCoverage]
        protected OraModelRulesElement(ref LocationInfo locationInfo, Option<OraUpdateUpsertAll>  updateUpsert, OraCellAssignment  cellAssignment, Option<SqlOrderBy>  orderByClause, SqlOperator  assign, SqlExpr  expr) : base(ref locationInfo, false )
        {
            this.UpdateUpsert = updateUpsert;
            this.CellAssignment = cellAssignment;
            this.OrderByClause = orderByClause;
            this.Assign = assign;
            this.Expr = expr;
        }
        [ExcludeFromCodeCoverage]
        protected OraModelRulesElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {

        }
        [ExcludeFromCodeCoverage]
        protected internal OraModelRulesElement(Sequence<PlainAtom> text) : base(text)
        {

        }
        [ExcludeFromCodeCoverage]
        protected internal OraModelRulesElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {

        }
        [ExcludeFromCodeCoverage]
        protected OraModelRulesElement(PlainAtom node) : base(node)
        {

        }
        #endregion Constructors
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ModelRulesElement;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0–4 follow declaration order and must stay in step with SlotCount,
            // WriteChildren and Replace. Optional children fill the slot through their Option
            // wrapper, and required ones fill it directly.
            switch (index)
            {
                case 0:
                    return this.UpdateUpsert.Fill(ref slot);
                case 1:
                    return slot.Fill(this.CellAssignment);
                case 2:
                    return this.OrderByClause.Fill(ref slot);
                case 3:
                    return slot.Fill(this.Assign);
                case 4:
                    return slot.Fill(this.Expr);
                default:
                    // Any index outside 0–4, including negative ones, lands here.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        [ExcludeFromCodeCoverage]
        public static Factory<OraModelRulesElement, Builder> Factory { get => factory ?? (factory = new NodeFactory()); }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraModelRulesElement, Builder>
        {
            /// <summary>
            /// Both error-node overloads bypass MemberValidation, so the resulting nodes may hold
            /// null children.
            /// </summary>
            protected override OraModelRulesElement CreateErrorNode(ref LocationInfo location)
            {
                return new OraModelRulesElement(ref location);
            }
            protected override OraModelRulesElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraModelRulesElement(text);
            }
            public override OraModelRulesElement.Builder CreateBuilder(OraModelRulesElement node)
            { return new Builder(node); }
        }
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<OraModelRulesElement>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(OraModelRulesElement node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject exactly, because the
                // reads are positional and cast each value to the expected type.
                node.UpdateUpsert.Serialize(ctx);
                ctx.Write(node.CellAssignment);
                node.OrderByClause.Serialize(ctx);
                ctx.Write(node.Assign);
                ctx.Write(node.Expr);
            }
            protected override OraModelRulesElement CreateObject(SerializerContext ctx)
            {
                // Reads the children back through the unchecked constructor, so a stream holding
                // nulls for required members is not rejected here.
                return new OraModelRulesElement(Option<OraUpdateUpsertAll>.Read(ctx), (OraCellAssignment)ctx.Read(), Option<SqlOrderBy>.Read(ctx), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public OraModelRulesElement Copy(Option<OraUpdateUpsertAll>? updateUpsert = null, OraCellAssignment  cellAssignment = null, Option<SqlOrderBy>? orderByClause = null, SqlExpr  expr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            OraModelRulesElement replacement = OraEmit.Instance.CreateModelRulesElement(updateUpsert != null ? updateUpsert.Value : this.UpdateUpsert, cellAssignment ?? this.CellAssignment, orderByClause != null ? orderByClause.Value : this.OrderByClause, this.Assign, expr ?? this.Expr);
            // Records the relationship between this node and its replacement using the given token
            // source.
            base.TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs the replacer context over all five children in slot order and builds a new node
            // from the results.
            return OraEmit.Instance.CreateModelRulesElement(ctx.Apply(UpdateUpsert), ctx.Apply(CellAssignment), ctx.Apply(OrderByClause), ctx.Apply(Assign), ctx.Apply(Expr));
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraModelRulesElement>
        {
            #region Constructors
            public Builder(OraModelRulesElement  origin = null) : base(origin)
            {
                // Optional children are copied only when the origin actually holds a value, which
                // leaves the builder's member empty otherwise. Cell assignment and expression are
                // copied as-is.
                if (origin != null)
                {
                    if (origin.UpdateUpsert.HasValue)
                        this.updateUpsert.Value = origin.UpdateUpsert.Value;
                    this.cellAssignment.Value = origin.CellAssignment;
                    if (origin.OrderByClause.HasValue)
                        this.orderByClause.Value = origin.OrderByClause.Value;
                    this.expr.Value = origin.Expr;
                }
            }
            [ExcludeFromCodeCoverage]

            public override int TypeId => OraConstants.ModelRulesElement;
            #endregion Constructors
            private Member<OraUpdateUpsertAll> updateUpsert;
            [ExcludeFromCodeCoverage]
            public OraUpdateUpsertAll UpdateUpsert
            {
                get => updateUpsert.Value;
                set
                {
                    // Null is accepted because this child is optional. Passing the builder lets
                    // the member know its owner.
                    updateUpsert.SetValue(value, this);
                }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetUpdateUpsertBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder>  factory) where TNode : OraUpdateUpsertAll where  TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Obtains or creates a child builder for this member slot through the given
                // factory, so later edits can go through that builder instead of a finished node.
                return ((IBaseBuilder)this).GetBuilder<OraUpdateUpsertAll, TNode, TBuilder>(factory, ref updateUpsert);
            }
            [ExcludeFromCodeCoverage]
            public void SetUpdateUpsertBuilder<TNode>(IAstBuilder<TNode>  builder) where TNode : OraUpdateUpsertAll
            {
                updateUpsert.SetBuilder((IAstBuilder<OraUpdateUpsertAll>)builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<OraUpdateUpsertAll> GetUpdateUpsertSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's own member
                // field in place instead of a copy.
                return CreateMemberProxy<Builder, OraUpdateUpsertAll>(this, member => ref member.updateUpsert);
            }
            private Member<OraCellAssignment> cellAssignment;
            [ExcludeFromCodeCoverage]
            public OraCellAssignment CellAssignment
            {
                get => cellAssignment.Value;
                set
                {
                    // A required child, so null is rejected at set time rather than at build time.
                    cellAssignment.SetValue(value ?? throw new ArgumentNullException("value", "CellAssignment value can't be null."), this);
                }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetCellAssignmentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder>  factory) where TNode : OraCellAssignment where  TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<OraCellAssignment, TNode, TBuilder>(factory, ref cellAssignment);
            }
            [ExcludeFromCodeCoverage]
            public OraCellAssignment.Builder GetCellAssignmentBuilder()
            {
                // Convenience overload that uses the cell-assignment node's own factory and
                // builder type.
                return GetCellAssignmentBuilder<OraCellAssignment, OraCellAssignment.Builder>(OraCellAssignment.Factory);
            }
            [ExcludeFromCodeCoverage]
            public void SetCellAssignmentBuilder<TNode>(IAstBuilder<TNode>  builder) where TNode : OraCellAssignment
            {
                cellAssignment.SetBuilder((IAstBuilder<OraCellAssignment>)builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<OraCellAssignment> GetCellAssignmentSlot()
            {
                return CreateMemberProxy<Builder, OraCellAssignment>(this, member => ref member.cellAssignment);
            }
            private Member<SqlOrderBy> orderByClause;
            [ExcludeFromCodeCoverage]
            public SqlOrderBy OrderByClause
            {
                get => orderByClause.Value;
                set
                {
                    // Null is accepted because the ORDER BY child is optional.
                    orderByClause.SetValue(value, this);
                }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetOrderByClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder>  factory) where TNode : SqlOrderBy where  TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlOrderBy, TNode, TBuilder>(factory, ref orderByClause);
            }
            [ExcludeFromCodeCoverage]
            public SqlOrderBy.Builder GetOrderByClauseBuilder()
            {
                return GetOrderByClauseBuilder<SqlOrderBy, SqlOrderBy.Builder>(SqlOrderBy.Factory);
            }
            [ExcludeFromCodeCoverage]
            public void SetOrderByClauseBuilder<TNode>(IAstBuilder<TNode>  builder) where TNode : SqlOrderBy
            {
                orderByClause.SetBuilder((IAstBuilder<SqlOrderBy>)builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlOrderBy> GetOrderByClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlOrderBy>(this, member => ref member.orderByClause);
            }
            private Member<SqlExpr> expr;
            [ExcludeFromCodeCoverage]
            public SqlExpr Expr
            {
                get => expr.Value;
                set
                {
                    // A required child, so null is rejected here just as it is for CellAssignment.
                    expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder>  factory) where TNode : SqlExpr where  TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
            }
            [ExcludeFromCodeCoverage]
            public void SetExprBuilder<TNode>(IAstBuilder<TNode>  builder) where TNode : SqlExpr
            {
                expr.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, member => ref member.expr);
            }
            [ExcludeFromCodeCoverage]
            protected override OraModelRulesElement BuildImpl()
            {
                // When the builder started from an existing node, the result is a copy of that
                // node. For each optional child, a pending child builder takes precedence over the
                // stored value. Wrapping the result in Option.New makes Copy replace the child
                // rather than keep the origin's.
                if (Origin != null)
                {
                    return Origin.Copy(updateUpsert: Option.New<OraUpdateUpsertAll>(this.updateUpsert.Builder?.Build() ?? this.updateUpsert.Value), cellAssignment: this.cellAssignment.GetValue(), orderByClause: Option.New<SqlOrderBy>(this.orderByClause.Builder?.Build() ?? this.orderByClause.Value), expr: this.expr.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a new node is created from the required children, with
                    // the optional ones passed by name. Each one again prefers its pending
                    // builder's output.
                    return OraEmit.Instance.ModelRulesElement(this.cellAssignment.GetValue(),this.expr.GetValue(), updateUpsert: this.updateUpsert.Builder?.Build() ?? this.updateUpsert.Value, orderByClause: this.orderByClause.Builder?.Build() ?? this.orderByClause.Value, comments: Comments);
                }
                catch (ArgumentNullException ane)
                {
                    // Converts a null required child into the builder's missing-member exception
                    // instead of letting the raw argument error escape.
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
        /// <summary>
        /// The two Option fields may be empty. The other three are non-null when built through the
        /// validating constructors, but may be null in error nodes.
        /// </summary>
        public readonly Option<OraUpdateUpsertAll> UpdateUpsert;
        public readonly OraCellAssignment  CellAssignment;
        public readonly Option<SqlOrderBy> OrderByClause;
        public readonly SqlOperator  Assign;
 public readonly SqlExpr  Expr;
        public const string NodeName = "ModelRulesElement";
        /// <summary>
        /// Returned as the serializer Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780672228L;
    }
}
