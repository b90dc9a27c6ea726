/*
 * Represents an explicit cast written with a double-colon operator between an expression and a
 * target data type, all three children fixed once constructed. Nodes come from the validating
 * internal constructors, the shared Factory, or the nested Builder. The Builder keeps Expr and
 * DataType in Member slots, each holding either a finished node or a nested builder, and on
 * BuildImpl either copies its origin through Copy or asks SqlEmit to emit a new cast. GetSlot
 * exposes the three children for traversal. The nested Serializer writes and reads them in the
 * same order. The double-colon operator is never replaced by Copy or the Builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST
{
    [ExcludeFromCodeCoverage]
    public class SqlExplicitCast
        : SqlCast
    {
        public readonly SqlExpr Expr;
        public readonly SqlOperator DoubleColon;
        public readonly SqlDataType DataType;

        public const string NodeName = "ExplicitCast";
        private static NodeFactory factory = null;
        private const long uniqueKey = 639276723485726848L;

        /// <summary>
        /// Atomic precedence treats the whole cast as a single operand when the surrounding
        /// expression is laid out.
        /// </summary>
        protected internal override Precedence Precedence
            => Precedence.Atomic;

        internal SqlExplicitCast(SqlExpr expr, SqlOperator doubleColon, SqlDataType dataType)
            : this(MemberValidation(expr, doubleColon, dataType) ? expr : null, doubleColon, dataType, 0) { }

        /// <summary>
        /// Reports the first null child in declaration order. For the expression it uses
        /// SqlExpr.NodeName as the parameter name rather than nameof(Expr), so the message for a
        /// null expression names the node kind.
        /// </summary>
        private static bool MemberValidation(SqlExpr expr, SqlOperator doubleColon, SqlDataType dataType)
        {
            var invalidMember = expr == null ? SqlExpr.NodeName : doubleColon == null ? nameof(DoubleColon) : dataType == null ? nameof(DataType) : null;
            if (invalidMember != null) throw new ArgumentNullException(invalidMember, nameof(SqlExplicitCast) + " must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int exists only to pick this unvalidated overload; the serializer calls it, so
        /// restored nodes skip MemberValidation.
        /// </summary>
        protected SqlExplicitCast(SqlExpr expr, SqlOperator doubleColon, SqlDataType dataType, int __filler)
            : base(0)
        {
            this.Expr = expr;
            this.DoubleColon = doubleColon;
            this.DataType = dataType;
        }

        internal SqlExplicitCast(SqlExpr expr, SqlOperator doubleColon, SqlDataType dataType, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(expr, doubleColon, dataType) ? expr : null, doubleColon, dataType)
        { }

        protected SqlExplicitCast(ref LocationInfo locationInfo, SqlExpr expr, SqlOperator doubleColon, SqlDataType dataType)
            : base(ref locationInfo, false)
        {
            this.Expr = expr;
            this.DoubleColon = doubleColon;
            this.DataType = dataType;
        }

        protected SqlExplicitCast(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        protected internal SqlExplicitCast(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node with only a location; Expr, DoubleColon and DataType all stay null.
        /// </summary>
        protected internal SqlExplicitCast(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        protected SqlExplicitCast(PlainAtom node)
            : base(node)
        { }

        protected override int AstType
        {
            get { return SqlConstants.ExplicitCast; }
        }

        /// <summary>
        /// Expr and DataType are filled as compounds and DoubleColon as an atom, matching what each
        /// child is; indexes run 0 to 2 in declaration order and must agree with SlotCount.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((ICompound)this.Expr);
                case 1: return slot.Fill((Atom)this.DoubleColon);
                case 2: return slot.Fill((ICompound)this.DataType);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get { return 3; }
        }

        public static Factory<SqlExplicitCast, SqlExplicitCast.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region Copy

        /// <summary>
        /// Null keeps the existing child, so Copy(dataType: t) keeps Expr and DoubleColon and swaps
        /// only the type. The object casts force reference comparison past any overloaded ==.
        /// TrackCopy links the result to this node through the optional token source.
        /// </summary>
        public SqlExplicitCast Copy(SqlExpr expr = null, SqlDataType dataType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlExplicitCast __result = SqlEmit.Instance.CreateExplicitCast((object)expr == null ? this.Expr : expr, this.DoubleColon, (object)dataType == null ? this.DataType : dataType);
            this.TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // All three children, the operator included, go through the replacer context, unlike
            // Copy.
            return SqlEmit.Instance.CreateExplicitCast(ctx.Apply(this.Expr), ctx.Apply(this.DoubleColon), ctx.Apply(this.DataType));
        }

        #endregion // Copy

        #region Factory

        private class NodeFactory : Factory<SqlExplicitCast, SqlExplicitCast.Builder>
        {
            protected override SqlExplicitCast CreateErrorNode(ref LocationInfo location)
            {
                return new SqlExplicitCast(ref location);
            }

            protected override SqlExplicitCast CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlExplicitCast(text);
            }

            public override SqlExplicitCast.Builder CreateBuilder(SqlExplicitCast node)
            {
                return new SqlExplicitCast.Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate for MEF discovery; Key identifies this node type in
        /// serialized data.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlExplicitCast>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlExplicitCast node, SerializerContext ctx)
            {
                ctx.Write(node.Expr);
                ctx.Write(node.DoubleColon);
                ctx.Write(node.DataType);
            }

            protected override SqlExplicitCast CreateObject(SerializerContext ctx)
            {
                // Reads Expr, DoubleColon and DataType in the order WriteChildren wrote them.
                return new SqlExplicitCast((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlDataType)ctx.Read(), 0);
            }
        }

        #endregion // Factory

        #region Builders

        public class Builder : CompoundBuilder<SqlExplicitCast>
        {
            /// <summary>
            /// Seeds both Member slots from the origin so that untouched members carry over when
            /// building.
            /// </summary>
            public Builder(SqlExplicitCast origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = (origin).Expr;
                    this.dataType.Value = (origin).DataType;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.ExplicitCast;
                }
            }

            public SqlExpr Expr
            {
                get { return expr.Value; }
                // Null is refused whether or not there is an origin, unlike the plain-field
                // members of other builders; SetValue also receives this builder.
                set { expr.SetValue((value ?? throw new ArgumentNullException("value", "Expr value can't be null.")), this); }
            }
            /// <summary>
            /// Obtains a nested builder for the expression slot from the given factory, working on
            /// the slot by reference so the builder is stored in it.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                // Puts a caller-made builder into the expression slot instead of a finished node.
                expr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the builder's expr
                // field.
                return CreateMemberProxy(this, (b => ref b.expr));
            }
            public SqlDataType DataType
            {
                get { return dataType.Value; }
                set { dataType.SetValue((value ?? throw new ArgumentNullException("value", "DataType value can't be null.")), this); }
            }
            /// <summary>
            /// Same pattern as GetExprBuilder, applied to the data type slot.
            /// </summary>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataType
            {
                dataType.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataType> GetDataTypeSlot()
            {
                return CreateMemberProxy(this, (b => ref b.dataType));
            }
            /// <summary>
            /// Each Member holds either a value or a nested builder, and GetValue is how BuildImpl
            /// reads it.
            /// </summary>
            private Member<SqlExpr> expr;
            private Member<SqlDataType> dataType;

            /// <summary>
            /// With an origin, both slot values go to Copy, which keeps the origin's DoubleColon.
            /// Without one, SqlEmit emits a fresh cast with Comments. An ArgumentNullException it
            /// raises becomes a missing-member exception.
            /// </summary>
            protected override SqlExplicitCast BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.expr.GetValue(), this.dataType.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.ExplicitCast(this.expr.GetValue(), this.dataType.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        #endregion // Builders
    }
}
