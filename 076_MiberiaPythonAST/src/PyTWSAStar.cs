/*
 * Defines a node that wraps exactly one PyStarAtom child under the PyTargetWithStarAtom hierarchy.
 * The internal constructors validate the child, and the protected filler constructor lets the
 * serializer skip that check. The location, text and PlainAtom constructors leave the child null
 * for error nodes. The nested Builder either copies its origin node or emits a fresh node through
 * PyEmit, and Replace runs the replacer over the child.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Linq;
/* Ast class generated from 'TWSAStar' rule*/

namespace Miberia.Python.AST
{
    using System.ComponentModel.Composition;

    public class PyTWSAStar : PyTargetWithStarAtom
    {

        /// <summary>
        /// Null only on error nodes, since those constructors never assign it.
        /// </summary>
        public readonly PyStarAtom StarAtom;

        public const string NodeName = "TWSAStar";

        /// <summary>
        /// MemberValidation returns true or throws, so null is never really forwarded; the default
        /// int selects the non-validating overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTWSAStar(PyStarAtom starAtom)
            :
            this(MemberValidation(starAtom) ? starAtom : null, default(int))
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyStarAtom starAtom)
        {
            // With one member, a null child makes the exception name "StarAtom".
            string p = null
                    ?? (starAtom == null ? "StarAtom" : null);
            if (p != null)
                throw new ArgumentNullException(p, "PyTWSAStar must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int separates this overload from the internal one, letting
        /// Serializer.CreateObject bypass validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTWSAStar(PyStarAtom starAtom, int __filler)
        : base(0)
        {
            StarAtom = starAtom;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyTWSAStar(PyStarAtom starAtom, ref LocationInfo locationInfo)
            :
            this(ref locationInfo, MemberValidation(starAtom) ? starAtom : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTWSAStar(ref LocationInfo locationInfo, PyStarAtom starAtom)
        : base(ref locationInfo, false)
        {
            StarAtom = starAtom;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTWSAStar(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyTWSAStar(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag and leaves StarAtom null; NodeFactory builds error nodes
        /// this way.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyTWSAStar(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTWSAStar(PlainAtom node)
        : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.TWSAStar; } }

        /// <summary>
        /// Slot 0 is the only valid index, matching SlotCount of 1; anything else throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(StarAtom);
            else throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyTWSAStar, Builder>
        {
            protected override PyTWSAStar CreateErrorNode(ref LocationInfo location)
            {
                return new PyTWSAStar(ref location);
            }

            protected override PyTWSAStar CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTWSAStar(text);
            }

            public override Builder CreateBuilder(PyTWSAStar node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory without locking, so concurrent first reads may each
        /// create an instance.
        /// </summary>
        private static PyTWSAStar.NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyTWSAStar, PyTWSAStar.Builder> Factory { get { return factory ?? (factory = new PyTWSAStar.NodeFactory()); } }

        /// <summary>
        /// A null starAtom keeps this node's child, so Copy() with no arguments rebuilds from the
        /// current child; the result is then recorded against this node through TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyTWSAStar Copy(PyStarAtom starAtom = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyTWSAStar result = PyEmit.Instance.CreateTWSAStar(starAtom ?? StarAtom);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateTWSAStar(ctx.Apply<PyStarAtom>(StarAtom));
        }

        /// <summary>
        /// Serializer.Key returns this constant, and the Export attribute lets MEF discover the
        /// serializer as an ISerializerDelegate.
        /// </summary>
        private const long uniqueKey = 637822474474480742L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyTWSAStar>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PyTWSAStar node, SerializerContext ctx)
            {
                ctx.Write(node.StarAtom);
            }

            protected override PyTWSAStar CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a null read from the stream is stored without
                // the null check.
                PyTWSAStar result = new PyTWSAStar((PyStarAtom)ctx.Read(), default(int));
                return result;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTWSAStar>
        {
            private BaseBuilder.Member<PyStarAtom> starAtom;
            public Builder(PyTWSAStar origin = null)
            : base(origin)
            {
                // Seeds the member by assigning Value directly, not through SetValue as the
                // property setter does.
                if (origin != null)
                {
                    starAtom.Value = origin.StarAtom;
                }
            }

            public override int TypeId { get { return PyConstants.TWSAStar; } }

            public PyStarAtom StarAtom
            {
                get
                {
                    return starAtom.Value;
                }
                set
                {
                    // Null is rejected here, so this property cannot clear the child.
                    starAtom.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StarAtom value can't be null."), this);
                }
            }

            public TBuilder GetStarAtomBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyStarAtom
            where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder<PyStarAtom, TNode, TBuilder>(factory, ref starAtom);

            public void SetStarAtomBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PyStarAtom =>
                starAtom.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a ref to the builder's field, so the proxy edits the
            /// member in place without capturing state.
            /// </summary>
            public MemberProxy<PyStarAtom> GetStarAtomSlot() => CreateMemberProxy<PyTWSAStar.Builder, PyStarAtom>(this, static builder => ref builder.starAtom);

            /// <summary>
            /// With an origin, the builder copies it using the current child; a null result from
            /// GetValue falls back to the origin's child inside Copy. Without an origin, it emits a
            /// new node and rethrows ArgumentNullException as the missing-member exception.
            /// </summary>
            protected override PyTWSAStar BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(starAtom.GetValue(), CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.TWSAStar(starAtom.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
