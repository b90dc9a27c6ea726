/*
 * Represents a syntax tree node holding an If keyword, an FExpr, an Else keyword and an
 * expression, in that order. It carries the same creation, traversal, copy, rewrite, serialization
 * and builder support as PyFExprIf. Validating constructors reject any null member, while the
 * protected storing constructor used by the serializer skips that check. GetSlot, the serializer
 * and Replace all visit the four members in the same order. The builder exposes only FExpr and
 * Expr: the keywords come from the origin when copying and are not passed to PyEmit when building
 * from scratch.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyIfFExprElse : PyCompound
    {
        /// <summary>
        /// Keyword atom in slot 0, set only by constructors and Replace and kept unchanged by Copy.
        /// </summary>
        public readonly PyKeyword If;
        public readonly PyFExpr FExpr;
        /// <summary>
        /// Keyword atom in slot 2, handled the same way as If.
        /// </summary>
        public readonly PyKeyword Else;
        public readonly PyExpr Expr;

        public const string NodeName = "IfFExprElse";
        private static NodeFactory factory;
        private const long uniqueKey = 638309936253229630L;

        /// <summary>
        /// Names the node after its FExpr child alone.
        /// </summary>
        public override string GetName() => FExpr.GetName();

        [ExcludeFromCodeCoverage]
        internal PyIfFExprElse(PyKeyword @if, PyFExpr fExpr, PyKeyword @else, PyExpr expr)
            : this(MemberValidation(@if, fExpr, @else, expr) ? @if : null, fExpr, @else, expr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword @if, PyFExpr fExpr, PyKeyword @else, PyExpr expr)
        {
            // Checks members in declaration order and reports only the first null one; with both
            // FExpr and Expr null, for example, the exception names FExpr.
            string missing = @if is null ? "If"
                : fExpr is null ? "FExpr"
                : @else is null ? "Else"
                : expr is null ? "Expr"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "PyIfFExprElse must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores all four members without validation, and the int parameter only separates this
        /// signature from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyIfFExprElse(PyKeyword @if, PyFExpr fExpr, PyKeyword @else, PyExpr expr, int __filler) : base(0)
        {
            If = @if;
            FExpr = fExpr;
            Else = @else;
            Expr = expr;
        }

        /// <summary>
        /// Runs the same four-member check, records the source location and passes false so the
        /// node is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyIfFExprElse(PyKeyword @if, PyFExpr fExpr, PyKeyword @else, PyExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@if, fExpr, @else, expr) ? @if : null, fExpr, @else, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyIfFExprElse(ref LocationInfo locationInfo, PyKeyword @if, PyFExpr fExpr, PyKeyword @else, PyExpr expr)
            : base(ref locationInfo, false)
        {
            If = @if;
            FExpr = fExpr;
            Else = @else;
            Expr = expr;
        }

        /// <summary>
        /// Error node constructor that leaves all four members at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyIfFExprElse(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyIfFExprElse(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyIfFExprElse(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyIfFExprElse(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.IfFExprElse;

        /// <summary>
        /// The keywords fill their slots as atoms and the two expressions as compounds: 0 is If, 1
        /// is FExpr, 2 is Else and 3 is Expr, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)If);
                case 1:
                    return slot.Fill((ICompound)FExpr);
                case 2:
                    return slot.Fill((Atom)Else);
                case 3:
                    return slot.Fill((ICompound)Expr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of indices GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<PyIfFExprElse, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only FExpr and Expr can be replaced, with a null argument keeping the current one, while
        /// If and Else are always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyIfFExprElse Copy(PyFExpr fExpr = null, PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyIfFExprElse copy = PyEmit.Instance.CreateIfFExprElse(If, fExpr ?? FExpr, Else, expr ?? Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, the context is applied to all four members, including both keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateIfFExprElse(ctx.Apply<PyKeyword>(If), ctx.Apply<PyFExpr>(FExpr), ctx.Apply<PyKeyword>(Else), ctx.Apply<PyExpr>(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyIfFExprElse, Builder>
        {
            protected override PyIfFExprElse CreateErrorNode(ref LocationInfo location)
            {
                return new PyIfFExprElse(ref location);
            }

            protected override PyIfFExprElse CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyIfFExprElse(text);
            }

            public override Builder CreateBuilder(PyIfFExprElse node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyIfFExprElse>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the four members in declaration order, and CreateObject reads them back in
            /// that same order.
            /// </summary>
            protected override void WriteChildren(PyIfFExprElse node, SerializerContext ctx)
            {
                ctx.Write<PyKeyword>(node.If);
                ctx.Write<PyFExpr>(node.FExpr);
                ctx.Write<PyKeyword>(node.Else);
                ctx.Write<PyExpr>(node.Expr);
            }

            protected override PyIfFExprElse CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating storing constructor, so deserialized nodes skip
                // MemberValidation.
                return new PyIfFExprElse((PyKeyword)ctx.Read(), (PyFExpr)ctx.Read(), (PyKeyword)ctx.Read(), (PyExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyIfFExprElse>
        {
            /// <summary>
            /// There are no members for the keywords, so this builder cannot change them.
            /// </summary>
            private BaseBuilder.Member<PyFExpr> fExpr;
            private BaseBuilder.Member<PyExpr> expr;

            /// <summary>
            /// Seeds both expression members from the origin, while its keywords are reached later
            /// through Origin.Copy.
            /// </summary>
            public Builder(PyIfFExprElse origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    fExpr.Value = origin.FExpr;
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId => PyConstants.IfFExprElse;

            public PyFExpr FExpr
            {
                get => fExpr.Value;
                // Null is rejected at assignment.
                set => fExpr.SetValue(value ?? throw new ArgumentNullException("value", "FExpr value can't be null."), this);
            }

            public TBuilder GetFExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyFExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyFExpr, TNode, TBuilder>(factory, ref fExpr);
            }

            public void SetFExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFExpr
            {
                fExpr.SetBuilder((IAstBuilder<PyFExpr>)builder, this);
            }

            public MemberProxy<PyFExpr> GetFExprSlot()
            {
                return CreateMemberProxy<Builder, PyFExpr>(this, (Builder b) => ref b.fExpr);
            }

            public PyExpr Expr
            {
                get => expr.Value;
                // Null is rejected at assignment, as for FExpr.
                set => expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
            {
                expr.SetBuilder((IAstBuilder<PyExpr>)builder, this);
            }

            public MemberProxy<PyExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, PyExpr>(this, (Builder b) => ref b.expr);
            }

            /// <summary>
            /// With an origin, the result is a Copy that keeps the origin's keywords and takes both
            /// member values. Without one, PyEmit.IfFExprElse receives the two expressions and the
            /// builder's Comments but no keywords. An ArgumentNullException from that call becomes
            /// the builder's missing member exception.
            /// </summary>
            protected override PyIfFExprElse BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(fExpr.GetValue(), expr.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.IfFExprElse(fExpr.GetValue(), expr.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
