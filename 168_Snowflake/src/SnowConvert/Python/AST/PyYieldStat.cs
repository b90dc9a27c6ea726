/*
 * Wraps a yield expression as a Python small statement: an immutable syntax-tree node with exactly
 * one required child. The validating constructors reject a null expression, while the serializer
 * and the error factory use constructors that bypass that check. GetSlot exposes the child at
 * index 0, and Copy and Replace create new nodes through PyEmit. The nested Builder either copies
 * an origin node with a possibly new expression or emits a fresh statement.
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
    public class PyYieldStat : PySmallStat
    {
        public readonly PyYieldExpr YieldExpr;
        public const string NodeName = "YieldStat";

        /// <summary>
        /// The statement takes its name from the wrapped yield expression.
        /// </summary>
        public override string GetName() => YieldExpr.GetName();

        #region Constructors

        #region AbstractNode
        /// <summary>
        /// The check runs inside the initializer; it throws on null or returns true, so yieldExpr
        /// is always passed on as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyYieldStat(PyYieldExpr yieldExpr) : this((MemberValidation(yieldExpr)
                ? yieldExpr
                : null), 0)
        { }

        /// <summary>
        /// With a single member, a failure always names "YieldExpr".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyYieldExpr yieldExpr)
        {
            String nullProp = null;
            if (yieldExpr == null)
                nullProp = "YieldExpr";
            if (nullProp != null)
                throw new ArgumentNullException(nullProp, "PyYieldStat must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the internal one-argument
        /// constructor; it stores the value unchecked, which the serializer relies on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyYieldStat(PyYieldExpr yieldExpr, int __filler)
            : base(0)
        {
            YieldExpr = yieldExpr;
        }
        #endregion

        #region ParseTreeNode
        /// <summary>
        /// Applies the same null check and also records the source location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyYieldStat(PyYieldExpr yieldExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(yieldExpr) ? yieldExpr: null)
        { }

        /// <summary>
        /// The false error flag marks a well-formed parse node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyYieldStat(ref LocationInfo locationInfo, PyYieldExpr yieldExpr)
            :base(ref locationInfo, false)
        {
            YieldExpr = yieldExpr;
        }
        [ExcludeFromCodeCoverage]
        protected PyYieldStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        #endregion ParseTreeNode
        #region ErrorNode
        /// <summary>
        /// Error-node constructors leave YieldExpr unset; Factory516 creates them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyYieldStat(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal PyYieldStat(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected PyYieldStat(PlainAtom node):base(node) { }
        #endregion ErrorNode
        #endregion Constructors

        #region Public interface

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.YieldStat; } }
        /// <summary>
        /// The only valid index is 0, matching the SlotCount of 1; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(YieldExpr);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static Factory516 factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<PyYieldStat, Builder> Factory
        {
            get {
                return factory ?? (factory = new Factory516());
            }
        }



        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        const long uniqueKey = 638309936253387320;

        /// <summary>
        /// A null argument keeps the current expression, so Copy() clones the node; TrackCopy links
        /// the result through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyYieldStat Copy(
            PyYieldExpr yieldExpr = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var res = PyEmit.Instance.CreateYieldStat(
                yieldExpr ?? YieldExpr
            );
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        #endregion

        #region ReplaceUtil
        /// <summary>
        /// Builds a new statement from the replacer's result for the single child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateYieldStat(
                ctx.Apply(YieldExpr)
           );
        }
        #endregion

        [ExcludeFromCodeCoverage]
        private class Factory516 : Factory<PyYieldStat, Builder>
        {
            protected override PyYieldStat CreateErrorNode(ref LocationInfo location)
            {
                return new PyYieldStat(ref location);
            }
            protected override PyYieldStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyYieldStat(text);
            }
            public override Builder CreateBuilder(PyYieldStat node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyYieldStat>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes exactly one child, which CreateObject reads back and casts to PyYieldExpr.
            /// </summary>
            protected override void WriteChildren(
                PyYieldStat node,
                SerializerContext ctx
            )
            {
                ctx.Write(node.YieldExpr);
            }
            /// <summary>
            /// Uses the filler constructor, so deserialization bypasses the null check.
            /// </summary>
            protected override PyYieldStat CreateObject(
                SerializerContext ctx
            )
            {
                return new PyYieldStat(
                    (PyYieldExpr)ctx.Read(),
                    0
                );
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<PyYieldStat>
        {
            Member<PyYieldExpr> yieldExpr;
            /// <summary>
            /// Seeding from the origin makes an untouched builder rebuild an equivalent statement.
            /// </summary>
            public Builder(PyYieldStat origin = null) : base(origin)
            {
                if (origin != null)
                {
                    yieldExpr.Value = origin.YieldExpr;
                }
            }

            public override int TypeId { get { return PyConstants.YieldStat; } }
            public PyYieldExpr YieldExpr
            {
                get {return yieldExpr.Value;}
                // Null is rejected because the statement cannot exist without its expression.
                set {
                    yieldExpr.SetValue(
                        value ?? throw new ArgumentNullException("value", "YieldExpr value can't be null."),
                        this
                    );
                }
            }
            public TBuilder GetYieldExprBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory
            )
                where TNode : PyYieldExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref yieldExpr);
            }
            public void SetYieldExprBuilder <TNode>(
                IAstBuilder<TNode> builder
            )
                where TNode : PyYieldExpr
            {
                yieldExpr.SetBuilder(builder, this);
            }
            public MemberProxy<PyYieldExpr> GetYieldExprSlot()
            {
                // The static ref-returning lambda binds the proxy to this builder's yieldExpr
                // field.
                return CreateMemberProxy(this, static builder => ref builder.yieldExpr);
            }
            /// <summary>
            /// Both paths read the member through GetValue. With an origin, the result is a tracked
            /// copy; otherwise PyEmit.YieldStat receives only the expression, and unlike the raise
            /// builder no Comments are passed.
            /// </summary>
            protected override PyYieldStat BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        yieldExpr.GetValue(),
                        CopyTrackerToken
                    );
                }
                try
                {
                    return PyEmit.Instance.YieldStat(
                        yieldExpr.GetValue()
                   );
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException, for example from an unset expression, becomes the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
