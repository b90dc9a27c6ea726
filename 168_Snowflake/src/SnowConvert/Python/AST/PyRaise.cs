/*
 * Represents a Python raise statement as an immutable syntax-tree node holding the raise keyword
 * and an optional raise expression wrapped in Option. The validating constructors check only the
 * keyword; the expression may be absent. Slot filling, serialization and copying all go through
 * Option operations to handle that case. The nested Builder holds the expression, accepts null for
 * it, and when building prefers a pending child builder over a stored value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyRaise : PySmallStat
    {
        public readonly PyKeyword Raise;
        public readonly Option<PyRaiseExpr> Expr;
        public const string NodeName = "Raise";

        /// <summary>
        /// The null-conditional access makes a null expression value give a null name instead of
        /// throwing.
        /// </summary>
        public override string GetName() => Expr.Value?.GetName();

        #region Constructors

        #region AbstractNode
        /// <summary>
        /// Validation runs inside the initializer before chaining to the storing constructor; only
        /// raise can make it throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyRaise(PyKeyword raise, Option<PyRaiseExpr> expr) : this((MemberValidation(raise)
                ? raise
                : null), expr, 0)
        { }

        /// <summary>
        /// The exception names the member through NodeName, whose value "Raise" matches the keyword
        /// member; Expr is not checked because it is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword raise)
        {
            String nullProp = null;
            if (raise == null)
                nullProp = NodeName;
            if (nullProp != null)
                throw new ArgumentNullException(nullProp, "PyRaise must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter exists only to separate this overload from the internal one; the
        /// serializer calls it with 0 and skips validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyRaise(PyKeyword raise, Option<PyRaiseExpr> expr, int __filler)
            : base(0)
        {
            Raise = raise;
            Expr = expr;
        }
        #endregion

        #region ParseTreeNode
        /// <summary>
        /// Validates the keyword like the abstract-node constructor, then records the location
        /// passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyRaise(PyKeyword raise, Option<PyRaiseExpr> expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(raise) ? raise: null, expr)
        { }

        [ExcludeFromCodeCoverage]
        protected PyRaise(ref LocationInfo locationInfo, PyKeyword raise, Option<PyRaiseExpr> expr)
            :base(ref locationInfo, false)
        {
            Raise = raise;
            Expr = expr;
        }
        [ExcludeFromCodeCoverage]
        protected PyRaise(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        #endregion ParseTreeNode
        #region ErrorNode
        /// <summary>
        /// Error nodes leave both Raise and Expr at their defaults; they are built through
        /// Factory518.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyRaise(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal PyRaise(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected PyRaise(PlainAtom node):base(node) { }
        #endregion ErrorNode
        #endregion Constructors

        #region Public interface

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Raise; } }
        /// <summary>
        /// Index 1 delegates to Option.Fill, so the option itself decides how an absent expression
        /// fills the slot; SlotCount stays 2 either way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Raise);
            if (index == 1)
                return Expr.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created on the first read of Factory and cached for later reads.
        /// </summary>
        static Factory518 factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<PyRaise, Builder> Factory
        {
            get {
                return factory ?? (factory = new Factory518());
            }
        }



        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        const long uniqueKey = 638309936253389320;

        /// <summary>
        /// The parameter is nullable so that leaving it out keeps the current Expr, while any
        /// supplied option, including an empty one, replaces it; the Raise keyword is always kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyRaise Copy(
            Option<PyRaiseExpr>? expr = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var res = PyEmit.Instance.CreateRaise(
                Raise,
                expr.HasValue ? expr.Value : Expr
            );
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        #endregion

        #region ReplaceUtil
        /// <summary>
        /// Applies the replacer context to the keyword and to the optional expression, then emits a
        /// new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateRaise(
                ctx.Apply(Raise),
                ctx.Apply(Expr)
           );
        }
        #endregion

        [ExcludeFromCodeCoverage]
        private class Factory518 : Factory<PyRaise, Builder>
        {
            protected override PyRaise CreateErrorNode(ref LocationInfo location)
            {
                return new PyRaise(ref location);
            }
            protected override PyRaise CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyRaise(text);
            }
            public override Builder CreateBuilder(PyRaise node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyRaise>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The keyword is written directly and the expression through the option's own
            /// Serialize; CreateObject reads them in the same order with Option.Read.
            /// </summary>
            protected override void WriteChildren(
                PyRaise node,
                SerializerContext ctx
            )
            {
                ctx.Write(node.Raise);
                node.Expr.Serialize(ctx);
            }
            protected override PyRaise CreateObject(
                SerializerContext ctx
            )
            {
                return new PyRaise(
                    (PyKeyword)ctx.Read(),
                    Option<PyRaiseExpr>.Read(ctx),
                    0
                );
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<PyRaise>
        {
            Member<PyRaiseExpr> expr;
            /// <summary>
            /// The member is seeded only when the origin has an expression, so a raise without one
            /// leaves it empty.
            /// </summary>
            public Builder(PyRaise origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Expr.HasValue) { expr.Value = origin.Expr.Value; }
                }
            }

            public override int TypeId { get { return PyConstants.Raise; } }
            public PyRaiseExpr Expr
            {
                get {return expr.Value;}
                // Unlike the required members of sibling builders, null is accepted here to mean
                // no expression.
                set {
                    expr.SetValue(
                        value,
                        this
                    );
                }
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory
            )
                where TNode : PyRaiseExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expr);
            }
            public void SetExprBuilder <TNode>(
                IAstBuilder<TNode> builder
            )
                where TNode : PyRaiseExpr
            {
                expr.SetBuilder(builder, this);
            }
            public MemberProxy<PyRaiseExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.expr);
            }
            /// <summary>
            /// expr.Builder?.Build() ?? expr.Value gives a child builder set by SetExprBuilder or
            /// GetExprBuilder precedence over the stored value, which may be null. With an origin,
            /// the result is a tracked copy; otherwise a fresh node is emitted with Comments.
            /// </summary>
            protected override PyRaise BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        expr.Builder?.Build() ?? expr.Value,
                        CopyTrackerToken
                    );
                }
                try
                {
                    return PyEmit.Instance.Raise(
                        expr.Builder?.Build() ?? expr.Value, Comments
                   );
                }
                catch (ArgumentNullException ex)
                {
                    // Missing-member failures from emitting are reported through the builder's own
                    // exception type.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
