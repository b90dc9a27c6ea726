using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Python node:
    /// <code>
    /// GroupYieldExpr:
    ///     Lpar,
    ///     YieldExpr,
    ///     Rpar
    /// </code>
    /// </summary>
    public class PyGroupYieldExpr : PyGroup
    {
        public readonly PyPunctuator Lpar;
        public readonly PyYieldExpr YieldExpr;
        public readonly PyPunctuator Rpar;

        public new const string NodeName = "GroupYieldExpr";

        [ExcludeFromCodeCoverage]
        internal PyGroupYieldExpr(PyPunctuator lpar, PyYieldExpr yieldExpr, PyPunctuator rpar)
            : this(MemberValidation(lpar, yieldExpr, rpar) ? lpar : null, yieldExpr, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyPunctuator lpar, PyYieldExpr yieldExpr, PyPunctuator rpar)
        {
            string paramName = lpar == null ? "Lpar" : yieldExpr == null ? "YieldExpr" : rpar == null ? "Rpar" : null;
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "PyGroupYieldExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// Constructor used by child-class NullLocation, PyEmit and Builder.Build() method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyGroupYieldExpr(PyPunctuator lpar, PyYieldExpr yieldExpr, PyPunctuator rpar, int __filler)
            : base(0)
        {
            Lpar = lpar;
            YieldExpr = yieldExpr;
            Rpar = rpar;
        }

        /// <summary>
        /// Constructor preserving location information in derived nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyGroupYieldExpr(PyPunctuator lpar, PyYieldExpr yieldExpr, PyPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, yieldExpr, rpar) ? lpar : null, yieldExpr, rpar)
        {
        }

        /// <summary>
        /// Constructor used by child-class CreateCopy methods. Preserving location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyGroupYieldExpr(ref LocationInfo locationInfo, PyPunctuator lpar, PyYieldExpr yieldExpr, PyPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Lpar = lpar;
            YieldExpr = yieldExpr;
            Rpar = rpar;
        }

        /// <summary>
        /// Constructor that takes the location information of the context and
        /// a bool flag to indicate if we are creating a missing node, an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyGroupYieldExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        // Constructor used to recover the compound node from an error sequence.
        [ExcludeFromCodeCoverage]
        protected internal PyGroupYieldExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        // Constructor used to create the null node.
        [ExcludeFromCodeCoverage]
        protected internal PyGroupYieldExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyGroupYieldExpr(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int AstType => PyConstants.GroupYieldExpr;

        [ExcludeFromCodeCoverage]
        protected sealed override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return slot.Fill(YieldExpr);
                case 2: return slot.Fill(Rpar);

                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int SlotCount => 3;


        static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static new Factory<PyGroupYieldExpr, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region Auto generated code. Do not edit.

        [ExcludeFromCodeCoverage]
        public PyGroupYieldExpr Copy(PyYieldExpr yieldExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = PyEmit.Instance.CreateGroupYieldExpr(Lpar, yieldExpr ?? this.YieldExpr, Rpar);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateGroupYieldExpr(ctx.Apply<PyPunctuator>(Lpar), ctx.Apply<PyYieldExpr>(YieldExpr), ctx.Apply<PyPunctuator>(Rpar));



        const long uniqueKey = 637788736185109028L;


        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyGroupYieldExpr, Builder>
        {
            protected override PyGroupYieldExpr CreateErrorNode(ref LocationInfo location)
                => new PyGroupYieldExpr(ref location);
            protected override PyGroupYieldExpr CreateErrorNode(Sequence<PlainAtom> text)
                => new PyGroupYieldExpr(text);

            public override Builder CreateBuilder(PyGroupYieldExpr node)
                => new Builder(node);
        }




        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyGroupYieldExpr>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyGroupYieldExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.YieldExpr);
                ctx.Write(node.Rpar);
            }

            protected override PyGroupYieldExpr CreateObject(SerializerContext ctx)
            {
                var ret = new PyGroupYieldExpr((PyPunctuator) ctx.Read(), (PyYieldExpr) ctx.Read(), (PyPunctuator) ctx.Read(), 0);
                return ret;
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyGroupYieldExpr>
        {
            Member<PyYieldExpr> yieldExpr;

            public Builder(PyGroupYieldExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    yieldExpr.Value = origin.YieldExpr;
                }
            }

            public override int TypeId => PyConstants.GroupYieldExpr;

            public PyYieldExpr YieldExpr
            {
                get { return yieldExpr.Value; }
                set { yieldExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "YieldExpr value can't be null."), this); }
            }
            public TBuilder GetYieldExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyYieldExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref yieldExpr);
            public void SetYieldExprBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PyYieldExpr
            => yieldExpr.SetBuilder(builder, this);
            public MemberProxy<PyYieldExpr> GetYieldExprSlot() => CreateMemberProxy(this, p => ref p.yieldExpr);

    

            protected override PyGroupYieldExpr BuildImpl()
            {
                if (Origin != null) return Origin.Copy(yieldExpr.GetValue(), CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.GroupYieldExpr(yieldExpr.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion // Auto generated code. Do not edit.
    }

}
