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
    /// AtomEllipsis:
    ///     Ellipsis,
    /// </code>
    /// </summary>
    public class PyAtomEllipsis : PyAtomElem
    {
        public readonly PyPunctuator Ellipsis;

        public new const string NodeName = "AtomEllipsis";

        [ExcludeFromCodeCoverage]
        internal PyAtomEllipsis(PyPunctuator ellipsis)
            : this(MemberValidation(ellipsis) ? ellipsis : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyPunctuator ellipsis)
        {
            string paramName = ellipsis == null ? "Ellipsis" : null;
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "PyAtomEllipsis must not contain null members.");
            return true;
        }

        /// <summary>
        /// Constructor used by child-class NullLocation, PyEmit and Builder.Build() method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomEllipsis(PyPunctuator ellipsis, int __filler)
            : base(0)
        {
            Ellipsis = ellipsis;
        }

        /// <summary>
        /// Constructor preserving location information in derived nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAtomEllipsis(PyPunctuator ellipsis, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(ellipsis) ? ellipsis : null)
        {
        }

        /// <summary>
        /// Constructor used by child-class CreateCopy methods. Preserving location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomEllipsis(ref LocationInfo locationInfo, PyPunctuator ellipsis)
            : base(ref locationInfo, false)
        {
            Ellipsis = ellipsis;
        }

        /// <summary>
        /// Constructor that takes the location information of the context and
        /// a bool flag to indicate if we are creating a missing node, an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomEllipsis(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        // Constructor used to recover the compound node from an error sequence.
        [ExcludeFromCodeCoverage]
        protected internal PyAtomEllipsis(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        // Constructor used to create the null node.
        [ExcludeFromCodeCoverage]
        protected internal PyAtomEllipsis(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyAtomEllipsis(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int AstType => PyConstants.AtomEllipsis;

        [ExcludeFromCodeCoverage]
        protected sealed override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Ellipsis);

                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected sealed override int SlotCount => 1;


        static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static new Factory<PyAtomEllipsis, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region Auto generated code. Do not edit.

        [ExcludeFromCodeCoverage]
        public PyAtomEllipsis Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = PyEmit.Instance.CreateAtomEllipsis(Ellipsis);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateAtomEllipsis(ctx.Apply<PyPunctuator>(Ellipsis));



        const long uniqueKey = 637788114681312616L;


        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyAtomEllipsis, Builder>
        {
            protected override PyAtomEllipsis CreateErrorNode(ref LocationInfo location)
                => new PyAtomEllipsis(ref location);
            protected override PyAtomEllipsis CreateErrorNode(Sequence<PlainAtom> text)
                => new PyAtomEllipsis(text);

            public override Builder CreateBuilder(PyAtomEllipsis node)
                => new Builder(node);
        }




        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyAtomEllipsis>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyAtomEllipsis node, SerializerContext ctx)
            {
                ctx.Write(node.Ellipsis);
            }

            protected override PyAtomEllipsis CreateObject(SerializerContext ctx)
            {
                var ret = new PyAtomEllipsis((PyPunctuator) ctx.Read(), 0);
                return ret;
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyAtomEllipsis>
        {
            public Builder(PyAtomEllipsis origin = null) : base(origin)
            {
                if (origin != null)
                {
                }
            }

            public override int TypeId => PyConstants.AtomEllipsis;



            protected override PyAtomEllipsis BuildImpl()
            {
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.AtomEllipsis(Comments);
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
