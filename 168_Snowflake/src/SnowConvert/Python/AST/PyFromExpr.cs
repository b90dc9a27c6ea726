/*
 * Represents a Python from-clause expression as an immutable syntax-tree node with two children: a
 * From keyword and the expression that follows it. The validating constructors reject a null child
 * before delegating to a protected constructor that stores the members, while the serializer and
 * the error factory use constructors that skip that check. GetSlot and SlotCount expose both
 * children by index for generic tree walks. Copy and Replace produce new nodes through PyEmit, and
 * the nested Builder lets callers change the expression, then build either a copy of an origin
 * node or a fresh node.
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
    public class PyFromExpr : PyCompound
    {
        public readonly PyKeyword From;
        public readonly PyExpr Expr;
        public const string NodeName = "FromExpr";

        /// <summary>
        /// The name comes from the wrapped expression, not from the keyword.
        /// </summary>
        public override string GetName() => Expr.GetName();

        #region Constructors

        #region AbstractNode
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so the null check happens
        /// before any base constructor runs; it either throws or returns true, so the ternary
        /// always passes from through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyFromExpr(PyKeyword from, PyExpr expr) : this((MemberValidation(from, expr)
                ? from
                : null), expr, 0)
        { }

        /// <summary>
        /// Only the first null member is reported, with From checked before Expr; for example, if
        /// both are null the exception names "From".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword from, PyExpr expr)
        {
            String nullProp = null;
            if (from == null)
                nullProp = "From";
            else if (expr == null)
                nullProp = "Expr";
            if (nullProp != null)
                throw new ArgumentNullException(nullProp, "PyFromExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this overload a signature distinct from the internal
        /// two-argument constructor, and callers pass 0; it stores members without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyFromExpr(PyKeyword from, PyExpr expr, int __filler)
            : base(0)
        {
            From = from;
            Expr = expr;
        }
        #endregion

        #region ParseTreeNode
        /// <summary>
        /// Applies the same validation as the abstract-node constructor and also records the source
        /// location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyFromExpr(PyKeyword from, PyExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(from, expr) ? from: null, expr)
        { }

        /// <summary>
        /// Passing false as the error flag marks this as a well-formed parse node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyFromExpr(ref LocationInfo locationInfo, PyKeyword from, PyExpr expr)
            :base(ref locationInfo, false)
        {
            From = from;
            Expr = expr;
        }
        [ExcludeFromCodeCoverage]
        protected PyFromExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        #endregion ParseTreeNode
        #region ErrorNode
        /// <summary>
        /// The error-node constructors leave From and Expr unset; the factory's CreateErrorNode
        /// overloads reach them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyFromExpr(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal PyFromExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected PyFromExpr(PlainAtom node):base(node) { }
        #endregion ErrorNode
        #endregion Constructors

        #region Public interface

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.FromExpr; } }
        /// <summary>
        /// Index 0 is the keyword and index 1 the expression; this mapping and the SlotCount of 2
        /// must stay in step, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(From);
            if (index == 1)
                return slot.Fill(Expr);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created on the first read of Factory and reused for every later read.
        /// </summary>
        static Factory517 factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<PyFromExpr, Builder> Factory
        {
            get {
                return factory ?? (factory = new Factory517());
            }
        }



        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        const long uniqueKey = 638309936253388360;

        /// <summary>
        /// Keeps the current From keyword and replaces the expression only when expr is non-null,
        /// so Copy() with no arguments clones the node; TrackCopy then links the result to this
        /// node through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyFromExpr Copy(
            PyExpr expr = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var res = PyEmit.Instance.CreateFromExpr(
                From,
                expr ?? Expr
            );
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        #endregion

        #region ReplaceUtil
        /// <summary>
        /// Passes both children, including the keyword, through the replacer context and builds a
        /// new node from the results, leaving this node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateFromExpr(
                ctx.Apply(From),
                ctx.Apply(Expr)
           );
        }
        #endregion

        [ExcludeFromCodeCoverage]
        private class Factory517 : Factory<PyFromExpr, Builder>
        {
            protected override PyFromExpr CreateErrorNode(ref LocationInfo location)
            {
                return new PyFromExpr(ref location);
            }
            protected override PyFromExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyFromExpr(text);
            }
            public override Builder CreateBuilder(PyFromExpr node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyFromExpr>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes From, then Expr; CreateObject must read them back in this same order.
            /// </summary>
            protected override void WriteChildren(
                PyFromExpr node,
                SerializerContext ctx
            )
            {
                ctx.Write(node.From);
                ctx.Write(node.Expr);
            }
            /// <summary>
            /// Uses the unvalidated filler constructor, so a node is restored exactly as read.
            /// </summary>
            protected override PyFromExpr CreateObject(
                SerializerContext ctx
            )
            {
                return new PyFromExpr(
                    (PyKeyword)ctx.Read(),
                    (PyExpr)ctx.Read(),
                    0
                );
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<PyFromExpr>
        {
            /// <summary>
            /// The builder holds only the expression. The From keyword comes from Origin when
            /// copying, and a fresh build passes PyEmit only the expression and Comments.
            /// </summary>
            Member<PyExpr> expr;
            /// <summary>
            /// When an origin is given, its expression seeds the member, so an unchanged builder
            /// rebuilds an equivalent node.
            /// </summary>
            public Builder(PyFromExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId { get { return PyConstants.FromExpr; } }
            public PyExpr Expr
            {
                get {return expr.Value;}
                // Null is rejected here because the node requires an expression.
                set {
                    expr.SetValue(
                        value ?? throw new ArgumentNullException("value", "Expr value can't be null."),
                        this
                    );
                }
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory
            )
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expr);
            }
            public void SetExprBuilder <TNode>(
                IAstBuilder<TNode> builder
            )
                where TNode : PyExpr
            {
                expr.SetBuilder(builder, this);
            }
            public MemberProxy<PyExpr> GetExprSlot()
            {
                // The static lambda returns the expr field by reference, so the proxy reads and
                // writes the builder's own member.
                return CreateMemberProxy(this, static builder => ref builder.expr);
            }
            /// <summary>
            /// With an origin, the result comes from Origin.Copy, which reuses the origin's keyword
            /// and tracks the copy with CopyTrackerToken; without one, a fresh node is emitted with
            /// the builder's Comments.
            /// </summary>
            protected override PyFromExpr BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        expr.GetValue(),
                        CopyTrackerToken
                    );
                }
                try
                {
                    return PyEmit.Instance.FromExpr(
                        expr.GetValue(), Comments
                   );
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from emitting, for example when the expression was
                    // never set, is turned into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
