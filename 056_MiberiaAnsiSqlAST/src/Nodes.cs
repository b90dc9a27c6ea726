/*
 * Defines two unary expression nodes, a bitwise NOT and an EXISTS test, with identical structure:
 * an operator token plus one operand, exposed as two indexed slots. The internal constructors
 * validate their arguments and throw ArgumentNullException when a member is missing, while the
 * protected, text and location constructors skip the check and are used for deserialised and error
 * nodes. Each class has a lazily created factory for error nodes and builders, and an exported
 * serializer that writes the operator and then the operand. Each class also has a mutable Builder,
 * which either copies an origin node with a new operand or asks SqlEmit.Instance for a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST 
{
    [Category("Operator", true, false)]
    [GrammarElement("~", true, false)]
    public class SqlBitwiseNot: SqlUnaryExpr
    {
        public const string NodeName = "BitwiseNot";
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        const long uniqueKey = 639276723486100471L;
        
        /// <summary>
        /// Exposes the inherited Operator under this node's own name.
        /// </summary>
        public SqlOperator BitwiseNot
        { 
            get { return this.Operator; }
        }

        [ExcludeFromCodeCoverage]
        internal SqlBitwiseNot(SqlOperator @operator, SqlExpr expr)
            : this(MemberValidation(@operator, expr) ? @operator : null, expr, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlOperator @operator, SqlExpr expr)
        {
            // The operator is checked before the expression, so when both are null the exception
            // names "Operator". The first argument becomes ParamName and the second becomes the
            // message.
            var argumentNullExceptionMessage = @operator is null ? "Operator" : expr is null ? SqlExpr.NodeName : null;
            if (argumentNullExceptionMessage != null) 
            {
                throw new ArgumentNullException(argumentNullExceptionMessage, "SqlBitwiseNot must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor used by the validating overload and by the serializer; the int
        /// only selects this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBitwiseNot(SqlOperator @operator, SqlExpr expr, int __filler)
            : base(@operator, expr, 0)
        {}
        
        /// <summary>
        /// Applies the same validation as the overload without a location, then records the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlBitwiseNot(SqlOperator @operator, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlBitwiseNot(ref LocationInfo locationInfo, SqlOperator @operator, SqlExpr expr)
            : base(ref locationInfo, @operator, expr)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlBitwiseNot(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal SqlBitwiseNot(Sequence<PlainAtom> text)
            : base(text)
        {}

        /// <summary>
        /// Always makes an error node (isError true); NodeFactory.CreateErrorNode builds
        /// location-only errors through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlBitwiseNot(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}
        
        [ExcludeFromCodeCoverage]
        protected SqlBitwiseNot(PlainAtom node)
            : base(node)
        {}
    
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.BitwiseNot; }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the operator and slot 1 is the operand, which matches SlotCount of 2. Any
            // other index throws ArgumentException.
            if (index == 0) return slot.Fill(Operator);
            if (index == 1) return slot.Fill(Expr);
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static new Factory<SqlBitwiseNot, SqlBitwiseNot.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override SqlUnaryExpr CopyUnaryExpr(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Satisfies the SqlUnaryExpr copy hook through the typed Copy, so copying through the
            // base type still yields an SqlBitwiseNot.
            return this.Copy(expr, trackerTokenSource);
        }
        
        /// <summary>
        /// Copies BitwiseNot node
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlBitwiseNot Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null expr keeps the current operand, while the current operator token is always
            // reused. For example, Copy() rebuilds the node over the same Expr, and Copy(y) builds
            // the same operator over y.
            var node = SqlEmit.Instance.CreateBitwiseNot(Operator, expr ?? Expr);
            // Records the copy relation through the tracker source before the node is returned.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to the operator and the operand separately, and the results
            // are passed to SqlEmit, so a replacement of either member is reflected in the new
            // node.
            return SqlEmit.Instance.CreateBitwiseNot(ctx.Apply<SqlOperator>(Operator), ctx.Apply<SqlExpr>(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SqlBitwiseNot, SqlBitwiseNot.Builder>
        {
            protected override SqlBitwiseNot CreateErrorNode(ref LocationInfo location)
            {
                return new SqlBitwiseNot(ref location);
            }
            protected override SqlBitwiseNot CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlBitwiseNot(text);
            }
            public override SqlBitwiseNot.Builder CreateBuilder(SqlBitwiseNot node)
            {
                return new SqlBitwiseNot.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<SqlBitwiseNot>
        {
            public override long Key { get { return SqlBitwiseNot.uniqueKey; } }
            protected override void WriteChildren(SqlBitwiseNot node, SerializerContext ctx)
            {
                // The write order, operator then operand, must match the read order in
                // CreateObject.
                ctx.Write<SqlOperator>(node.Operator);
                ctx.Write<SqlExpr>(node.Expr);
            }
            protected override SqlBitwiseNot CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read returns the operator and
                // the second returns the operand. The filler overload skips validation.
                return new SqlBitwiseNot((SqlOperator) ctx.Read(), (SqlExpr) ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<SqlBitwiseNot>
        {
            /// <summary>
            /// Only the operand is a builder member. The operator is taken from the origin through
            /// Copy or supplied by SqlEmit.Instance.BitwiseNot.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> expr;

            public Builder(SqlBitwiseNot origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    // Seeding the operand from the origin means that building without changes
                    // reproduces the origin's operand.
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.BitwiseNot; }
            }

            /// <summary>
            /// The value slot of the class
            /// </summary>
            public SqlExpr Expr
            {
                get { return expr.Value; }
                // Null is rejected with ArgumentNullException; SetExprBuilder supplies the operand
                // as a builder instead.
                set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            /// <summary>
            /// Get the Builder instance of this Expr member
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a builder for the operand through the base builder's GetBuilder, passing
                // the expr member by reference.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
            }

            /// <summary>
            /// set a builder the Expr member
            /// </summary>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                expr.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            /// <summary>
            /// Get the MemberProxy instance of Expr
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot() 
            {
                // The lambda returns the expr field by reference, so edits made through the proxy
                // change this builder's member.
                return CreateMemberProxy<SqlBitwiseNot.Builder, SqlExpr>(this, b => ref b.expr);
            }

            protected override SqlBitwiseNot BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, which keeps its operator and
                // tracks the copy with CopyTrackerToken; without one, a new node is emitted that
                // carries the builder's Comments.
                if (Origin is not null)
                {
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                }
                try 
                {
                    return SqlEmit.Instance.BitwiseNot(expr.GetValue(), Comments);
                }
                catch (ArgumentNullException anex)
                {
                    // An ArgumentNullException raised while emitting is rethrown as the exception
                    // built by GetMissingMemberException from it.
                    throw GetMissingMemberException(anex);
                }
            }
        }
    }

    /// <summary>
    /// EXISTS node with the same shape and rules as SqlBitwiseNot: operator in slot 0, operand in
    /// slot 1, and validation in the internal constructors.
    /// </summary>
    public class SqlExists: SqlUnaryExpr
    {
        public const string NodeName = "Exists";
        private static NodeFactory factory;
        const long uniqueKey = 639276723486101615L;
        
        /// <summary>
        /// Exposes the inherited Operator under this node's own name.
        /// </summary>
        public SqlOperator Exists
        { 
            get { return this.Operator; }
        }

        [ExcludeFromCodeCoverage]
        internal SqlExists(SqlOperator @operator, SqlExpr expr)
            : this(MemberValidation(@operator, expr) ? @operator : null, expr, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlOperator @operator, SqlExpr expr)
        {
            // The operator is checked before the expression, so when both are null "Operator" is
            // reported. Otherwise SqlExpr.NodeName becomes the parameter name.
            var argumentNullExceptionMessage = @operator is null ? "Operator" : expr is null ? SqlExpr.NodeName : null;
            if (argumentNullExceptionMessage != null) 
            {
                throw new ArgumentNullException(argumentNullExceptionMessage, "SqlExists must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlExists(SqlOperator @operator, SqlExpr expr, int __filler)
            : base(@operator, expr, 0)
        {}
        
        [ExcludeFromCodeCoverage]
        internal SqlExists(SqlOperator @operator, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlExists(ref LocationInfo locationInfo, SqlOperator @operator, SqlExpr expr)
            : base(ref locationInfo, @operator, expr)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlExists(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal SqlExists(Sequence<PlainAtom> text)
            : base(text)
        {}

        [ExcludeFromCodeCoverage]
        protected internal SqlExists(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}
        
        [ExcludeFromCodeCoverage]
        protected SqlExists(PlainAtom node)
            : base(node)
        {}
    
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.Exists; }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the operator and slot 1 is the operand; any index outside 0 and 1 throws.
            if (index == 0) return slot.Fill(Operator);
            if (index == 1) return slot.Fill(Expr);
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static new Factory<SqlExists, SqlExists.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override SqlUnaryExpr CopyUnaryExpr(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(expr, trackerTokenSource);
        }
        
        /// <summary>
        /// Copies Exists node
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlExists Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null expr keeps the current operand, and the operator token is reused as is.
            var node = SqlEmit.Instance.CreateExists(Operator, expr ?? Expr);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member passes through the replacer before the node is rebuilt by SqlEmit.
            return SqlEmit.Instance.CreateExists(ctx.Apply<SqlOperator>(Operator), ctx.Apply<SqlExpr>(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SqlExists, SqlExists.Builder>
        {
            protected override SqlExists CreateErrorNode(ref LocationInfo location)
            {
                return new SqlExists(ref location);
            }
            protected override SqlExists CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlExists(text);
            }
            public override SqlExists.Builder CreateBuilder(SqlExists node)
            {
                return new SqlExists.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<SqlExists>
        {
            public override long Key { get { return SqlExists.uniqueKey; } }
            protected override void WriteChildren(SqlExists node, SerializerContext ctx)
            {
                // Operator first, then operand; CreateObject reads in the same order.
                ctx.Write<SqlOperator>(node.Operator);
                ctx.Write<SqlExpr>(node.Expr);
            }
            protected override SqlExists CreateObject(SerializerContext ctx)
            {
                // The arguments are read left to right, so the order mirrors WriteChildren, and
                // this overload skips null validation.
                return new SqlExists((SqlOperator) ctx.Read(), (SqlExpr) ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<SqlExists>
        {
            private BaseBuilder.Member<SqlExpr> expr;

            public Builder(SqlExists origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    // Starts from the origin's operand so an unchanged build reproduces it.
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.Exists; }
            }

            /// <summary>
            /// The value slot of the class
            /// </summary>
            public SqlExpr Expr
            {
                get { return expr.Value; }
                // Null throws ArgumentNullException; SetExprBuilder supplies the operand as a
                // builder instead.
                set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            /// <summary>
            /// Get the Builder instance of this Expr member
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
            }

            /// <summary>
            /// set a builder the Expr member
            /// </summary>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                expr.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            /// <summary>
            /// Get the MemberProxy instance of Expr
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot() 
            {
                return CreateMemberProxy<SqlExists.Builder, SqlExpr>(this, b => ref b.expr);
            }

            protected override SqlExists BuildImpl()
            {
                if (Origin is not null)
                {
                    // Rebuilds from the origin, keeping its operator and tracking the copy; the
                    // branch below is taken only when there is no origin.
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                }
                try 
                {
                    return SqlEmit.Instance.Exists(expr.GetValue(), Comments);
                }
                catch (ArgumentNullException anex)
                {
                    // An ArgumentNullException from SqlEmit.Instance.Exists is rethrown through
                    // GetMissingMemberException.
                    throw GetMissingMemberException(anex);
                }
            }
        }
    }
}
