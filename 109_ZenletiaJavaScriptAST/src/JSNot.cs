/*
 * Represents the JavaScript logical-not unary expression as a tree node with an operator and one
 * operand expression. Instances are made by validating internal constructors, by JSEmit during
 * copy and replace, by the serializer from two stored children, or by the nested Builder. The
 * Builder holds just the operand and either copies an origin node or asks JSEmit for a new one.
 * The two children are exposed to generic walkers in a fixed slot order, operator then operand,
 * and the serializer keeps that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using JSConst = Zenletia.JavaScript.AST.JSConstants;

namespace Zenletia.JavaScript.AST
{
    public class JSNot : JSOperatorUnaryExpr
    {
        public const string NodeName = @"Not";

        /// <summary>
        /// Filled in lazily by the Factory property and reused after the first access.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serves as this node kind's serializer Key; it differs from the keys of the other node
        /// classes in these files.
        /// </summary>
        private const long uniqueKey = 635931956091665238L;

        /// <summary>
        /// Same value as the inherited Operator, under a name matching this node kind.
        /// </summary>
        public JSOperator Not
        {
            get { return Operator; }
        }

        /// <summary>
        /// Only an expression fits in a constructor initializer, so the null checks run inside the
        /// conditional. Because MemberValidation throws or returns true, the operator is always
        /// passed through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSNot(JSOperator @operator, JSExpr expr) : this(
        MemberValidation(@operator, expr) ? @operator : null, expr, 0)
        {}

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSOperator @operator, JSExpr expr)
        {
            // The operator is tested before the operand, so with both null the exception names
            // Operator.
            string source = @operator == null ? "Operator" : expr == null ? JSExpr.NodeName : null;
            if (source != null)
                throw new ArgumentNullException(source, @"JSNot must not contain null members.");
            return true;
        }

        /// <summary>
        /// Skips validation; the serializer and the checked overload both end here, and the unused
        /// int only separates this signature from the internal two-argument one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSNot(JSOperator @operator, JSExpr expr, int __filler) : base(@operator, expr, 0)
        {}

        /// <summary>
        /// Validates like the two-argument constructor, then hands the location to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSNot(JSOperator @operator, JSExpr expr, ref LocationInfo locationInfo) : this(
        ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr)
        {}

        [ExcludeFromCodeCoverage]
        protected JSNot(ref LocationInfo locationInfo, JSOperator @operator, JSExpr expr) : base(ref locationInfo, @operator, expr)
        {}

        /// <summary>
        /// For subclasses that need a located node with an explicit error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSNot(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal JSNot(Sequence<PlainAtom> text) : base(text)
        {}

        /// <summary>
        /// Located error node: the base always gets isError set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSNot(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected JSNot(PlainAtom node) : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return JSConst.Not; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill((Atom)Operator);
            if (index == 1)
                return slot.Fill((ICompound)Expr);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<JSNot, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override JSOperatorUnaryExpr CopyOperatorUnaryExpr(JSExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(expr, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public JSNot Copy(JSExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JSNot copy = JSEmit.Instance.CreateNot(Operator, expr ?? Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return JSEmit.Instance.CreateNot(ctx.Apply<JSOperator>(Operator), ctx.Apply<JSExpr>(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSNot, Builder>
        {
            protected override JSNot CreateErrorNode(ref LocationInfo location)
            {
                return new JSNot(ref location);
            }

            protected override JSNot CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSNot(text);
            }

            public override Builder CreateBuilder(JSNot node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSNot>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(JSNot node, SerializerContext ctx)
            {
                // Children are written operator first, then operand; CreateObject must read them
                // back in the same order.
                ctx.Write<JSOperator>(node.Operator);
                ctx.Write<JSExpr>(node.Expr);
            }

            protected override JSNot CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first Read is the operator and the
                // second the operand; this constructor does not call MemberValidation.
                JSNot node = new JSNot((JSOperator)ctx.Read(), (JSExpr)ctx.Read(), 0);
                return node;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSNot>
        {
            private BaseBuilder.Member<JSExpr> expr;

            /// <summary>
            /// Copies the origin's operand in directly, without the setter's null check.
            /// </summary>
            public Builder(JSNot origin = null) : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get { return JSConst.Not; }
            }

            public JSExpr Expr
            {
                get { return expr.Value; }
                // A null value throws, so the operand can't be unset through this property.
                set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Builds a nested operand builder from the given factory and stores it in the expr
                // member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<JSExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
            {
                expr.SetBuilder((IAstBuilder<JSExpr>)builder, this);
            }

            public MemberProxy<JSExpr> GetExprSlot()
            {
                // The proxy gets the field by reference, so its reads and writes go to this
                // builder's expr.
                return BaseBuilder.CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.expr);
            }

            protected override JSNot BuildImpl()
            {
                // An origin is copied with this builder's operand and copy-tracker token. Without
                // one, JSEmit builds the node with the collected comments, and an
                // ArgumentNullException from that call is turned into the missing-member
                // exception.
                if (Origin != null)
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                try
                {
                    return JSEmit.Instance.Not(expr.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
