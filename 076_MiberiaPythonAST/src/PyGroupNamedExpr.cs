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
    /// GroupNamedExpr:
    ///     Lpar,
    ///     NamedExpr,
    ///     Rpar
    /// </code>
    /// </summary>
    public class PyGroupNamedExpr : PyGroup
    {
        public readonly PyPunctuator Lpar;
        public readonly PyNamedExpr NamedExpr;
        public readonly PyPunctuator Rpar;

        public new const string NodeName = "GroupNamedExpr";

        [ExcludeFromCodeCoverage]
        internal PyGroupNamedExpr(PyPunctuator lpar, PyNamedExpr namedExpr, PyPunctuator rpar)
            : this(MemberValidation(lpar, namedExpr, rpar) ? lpar : null, namedExpr, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyPunctuator lpar, PyNamedExpr namedExpr, PyPunctuator rpar)
        {
            string paramName = lpar == null ? "Lpar" : namedExpr == null ? "NamedExpr" : rpar == null ? "Rpar" : null;
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "PyGroupNamedExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// Constructor used by child-class NullLocation, PyEmit and Builder.Build() method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyGroupNamedExpr(PyPunctuator lpar, PyNamedExpr namedExpr, PyPunctuator rpar, int __filler)
            : base(0)
        {
            Lpar = lpar;
            NamedExpr = namedExpr;
            Rpar = rpar;
        }

        /// <summary>
        /// Constructor preserving location information in derived nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyGroupNamedExpr(PyPunctuator lpar, PyNamedExpr namedExpr, PyPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, namedExpr, rpar) ? lpar : null, namedExpr, rpar)
        {
        }

        /// <summary>
        /// Constructor used by child-class CreateCopy methods. Preserving location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyGroupNamedExpr(ref LocationInfo locationInfo, PyPunctuator lpar, PyNamedExpr namedExpr, PyPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Lpar = lpar;
            NamedExpr = namedExpr;
            Rpar = rpar;
        }

        /// <summary>
        /// Constructor that takes the location information of the context and
        /// a bool flag to indicate if we are creating a missing node, an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyGroupNamedExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        // Constructor used to recover the compound node from an error sequence.
        [ExcludeFromCodeCoverage]
        protected internal PyGroupNamedExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        // Constructor used to create the null node.
        [ExcludeFromCodeCoverage]
        protected internal PyGroupNamedExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyGroupNamedExpr(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int AstType => PyConstants.GroupNamedExpr;

        [ExcludeFromCodeCoverage]
        protected sealed override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return slot.Fill(NamedExpr);
                case 2: return slot.Fill(Rpar);

                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int SlotCount => 3;


        static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static new Factory<PyGroupNamedExpr, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region Auto generated code. Do not edit.

        [ExcludeFromCodeCoverage]
        public PyGroupNamedExpr Copy(PyNamedExpr namedExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = PyEmit.Instance.CreateGroupNamedExpr(Lpar, namedExpr ?? this.NamedExpr, Rpar);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateGroupNamedExpr(ctx.Apply<PyPunctuator>(Lpar), ctx.Apply<PyNamedExpr>(NamedExpr), ctx.Apply<PyPunctuator>(Rpar));



        const long uniqueKey = 637788736185099031L;


        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyGroupNamedExpr, Builder>
        {
            protected override PyGroupNamedExpr CreateErrorNode(ref LocationInfo location)
                => new PyGroupNamedExpr(ref location);
            protected override PyGroupNamedExpr CreateErrorNode(Sequence<PlainAtom> text)
                => new PyGroupNamedExpr(text);

            public override Builder CreateBuilder(PyGroupNamedExpr node)
                => new Builder(node);
        }




        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyGroupNamedExpr>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyGroupNamedExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.NamedExpr);
                ctx.Write(node.Rpar);
            }

            protected override PyGroupNamedExpr CreateObject(SerializerContext ctx)
            {
                var ret = new PyGroupNamedExpr((PyPunctuator) ctx.Read(), (PyNamedExpr) ctx.Read(), (PyPunctuator) ctx.Read(), 0);
                return ret;
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyGroupNamedExpr>
        {
            Member<PyNamedExpr> namedExpr;

            public Builder(PyGroupNamedExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    namedExpr.Value = origin.NamedExpr;
                }
            }

            public override int TypeId => PyConstants.GroupNamedExpr;

            public PyNamedExpr NamedExpr
            {
                get { return namedExpr.Value; }
                set { namedExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "NamedExpr value can't be null."), this); }
            }
            public TBuilder GetNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyNamedExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref namedExpr);
            public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PyNamedExpr
            => namedExpr.SetBuilder(builder, this);
            public MemberProxy<PyNamedExpr> GetNamedExprSlot() => CreateMemberProxy(this, p => ref p.namedExpr);

    

            protected override PyGroupNamedExpr BuildImpl()
            {
                if (Origin != null) return Origin.Copy(namedExpr.GetValue(), CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.GroupNamedExpr(namedExpr.GetValue(), Comments);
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
