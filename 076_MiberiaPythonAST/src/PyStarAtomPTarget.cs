/*
 * Defines an immutable syntax node made of an opening punctuator, a target-with-star-atom child
 * and a closing punctuator, plus the parts that create, copy, serialize and build it.
 * Public-facing constructors reject null members and then chain into protected constructors that
 * only assign fields. GetSlot exposes the three children in a fixed order, and the serializer
 * writes them in that same order and reads them back in it. The nested Builder keeps only the
 * middle child; the punctuators come either from the origin node through Copy or from PyEmit when
 * there is no origin.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.Python.AST;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Its three children are Lpar, TargetWithStarAtom and Rpar, and they are fixed once the node
    /// is built.
    /// </summary>
    public class PyStarAtomPTarget : PyStarAtom
    {
        #region Class members

        /// <summary>
        /// This is slot 0; Rpar is slot 2, and the serializer uses the same positions.
        /// </summary>
        public readonly PyPunctuator Lpar;
        public readonly PyTargetWithStarAtom TargetWithStarAtom;
        public readonly PyPunctuator Rpar;

        /// <summary>
        /// The check runs inside the argument list of the chained call, so a null member throws
        /// before any base constructor runs. MemberValidation either throws or returns true, so the
        /// conditional always passes lpar on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarAtomPTarget(PyPunctuator lpar , PyTargetWithStarAtom targetWithStarAtom , PyPunctuator rpar)
            : this(MemberValidation(lpar , targetWithStarAtom , rpar) ? lpar : null , targetWithStarAtom , rpar , 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lpar , PyTargetWithStarAtom targetWithStarAtom , PyPunctuator rpar)
        {
            // The chained conditional reports only the first null, checked in the order Lpar,
            // TargetWithStarAtom, Rpar; for example, a valid lpar with a null target and a null
            // rpar reports "TargetWithStarAtom".
            string nullMember = lpar == null ? "Lpar" :targetWithStarAtom == null ? "TargetWithStarAtom" :rpar == null ? "Rpar" : null;
            if (nullMember != null) throw new ArgumentNullException(nullMember , "PyStarAtomPTarget must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the checked one
        /// with the same three parameters. The serializer's CreateObject also calls it, so
        /// deserialized members are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarAtomPTarget(PyPunctuator lpar , PyTargetWithStarAtom targetWithStarAtom , PyPunctuator rpar , int __filler)
            :base(0)
        {
                this.Lpar = lpar;
                this.TargetWithStarAtom = targetWithStarAtom;
                this.Rpar = rpar;
        }

        /// <summary>
        /// This is the checked path for a node that carries location information; it validates
        /// first and then assigns through the protected constructor, which passes false as the
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarAtomPTarget(PyPunctuator lpar , PyTargetWithStarAtom targetWithStarAtom , PyPunctuator rpar , ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar , targetWithStarAtom , rpar) ? lpar : null , targetWithStarAtom , rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarAtomPTarget(ref LocationInfo locationInfo, PyPunctuator lpar , PyTargetWithStarAtom targetWithStarAtom , PyPunctuator rpar)
            :base(ref locationInfo, false)
        {
                this.Lpar = lpar;
                this.TargetWithStarAtom = targetWithStarAtom;
                this.Rpar = rpar;
        }

        /// <summary>
        /// The error flag is passed through unchanged and no members are set, so all three fields
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarAtomPTarget(ref LocationInfo locationInfo, bool isError)
            :base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text; it has no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarAtomPTarget(Sequence<PlainAtom> text)
            :base(text)
        {
        }

        /// <summary>
        /// It always marks the node as an error by passing true; NodeFactory uses it for error
        /// nodes built from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarAtomPTarget(ref LocationInfo locationInfo)
            :base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarAtomPTarget(PlainAtom node)
            :base(node)
        {
        }
        #endregion

        #region Node implementation
        public const string NodeName = "StarAtomPTarget";

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.StarAtomPTarget; } }

        /// <summary>
        /// The indexes follow SlotCount (3) and the serializer's order. For example, index 1 yields
        /// TargetWithStarAtom, and index 3 or any negative index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lpar);

                case 1:
                    return slot.Fill(TargetWithStarAtom);

                case 2:
                    return slot.Fill(Rpar);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion

        #region Factory
        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyStarAtomPTarget,Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyStarAtomPTarget,Builder>
        {
            protected override PyStarAtomPTarget CreateErrorNode(ref LocationInfo location)
            {
                return new PyStarAtomPTarget(ref location);
            }

            protected override PyStarAtomPTarget CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyStarAtomPTarget(text);
            }

            public override Builder CreateBuilder(PyStarAtomPTarget node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Only the middle child can be replaced, and Lpar and Rpar always come from this node. A
        /// null argument keeps the current target, so Copy() rebuilds an equivalent node, and
        /// TrackCopy then records the copy against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarAtomPTarget Copy(PyTargetWithStarAtom targetWithStarAtom = null , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateStarAtomPTarget(this.Lpar , targetWithStarAtom ?? this.TargetWithStarAtom , this.Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child is passed through the replacer context in slot order, and a new node is built
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateStarAtomPTarget(ctx.Apply(Lpar) , ctx.Apply(TargetWithStarAtom) , ctx.Apply(Rpar));
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyStarAtomPTarget>
        {
            public const long uniqueKey = 637824385712305305;

            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match CreateObject. C# evaluates arguments left to right, so
            /// its three Read calls return Lpar, then the target, then Rpar, and a mismatched
            /// stream fails on the casts.
            /// </summary>
            protected override void WriteChildren(PyStarAtomPTarget node , SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.TargetWithStarAtom);
                ctx.Write(node.Rpar);
            }
            protected override PyStarAtomPTarget CreateObject(SerializerContext ctx)
            {
                var result = new PyStarAtomPTarget((PyPunctuator)ctx.Read() , (PyTargetWithStarAtom)ctx.Read() , (PyPunctuator)ctx.Read() , 0);
                return result;
            }
        }
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<PyStarAtomPTarget>
        {
            #region Member

	    /// <summary>
	    /// Only the middle child is tracked here; the builder has no fields for the parentheses.
	    /// </summary>
	    private Member<PyTargetWithStarAtom> targetWithStarAtom;

            #endregion

            #region Constructors

            /// <summary>
            /// When an origin is given, its target is preloaded, so building without changes passes
            /// that same target back into Copy.
            /// </summary>
            public Builder(PyStarAtomPTarget origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.targetWithStarAtom.Value = origin.TargetWithStarAtom;
                }   
            }
            #endregion

            #region Children

            public override int TypeId { get { return PyConstants.StarAtomPTarget; } }

            public PyTargetWithStarAtom TargetWithStarAtom
            {
                get { return this.targetWithStarAtom.Value; }
                set
                {
                    // A null value is rejected before SetValue runs, which means the setter can
                    // never clear the member.
                    this.targetWithStarAtom.SetValue(value ?? throw new ArgumentNullException("value" , "TargetWithStarAtom value can't be null.") , this);
                }
            }  
            /// <summary>
            /// The member is passed by reference so that the shared GetBuilder can read and update
            /// this builder's own field.
            /// </summary>
            public TBuilder GetTargetWithStarAtomBuilder<TNode,TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory)
 where TNode : PyTargetWithStarAtom
where TBuilder : BaseBuilder, IAstBuilder<TNode>
             => ((IBaseBuilder)this).GetBuilder<PyTargetWithStarAtom, TNode, TBuilder>(factory, ref targetWithStarAtom);

            public void SetTargetWithStarAtomBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyTargetWithStarAtom
                => targetWithStarAtom.SetBuilder(builder, this);

            /// <summary>
            /// The lambda returns the field by reference, so the proxy works on this builder's
            /// member and not on a copy of it.
            /// </summary>
            public MemberProxy<PyTargetWithStarAtom> GetTargetWithStarAtomSlot()
    => CreateMemberProxy<Builder, PyTargetWithStarAtom>(this, x => ref x.targetWithStarAtom);
            #endregion

            /// <summary>
            /// With an origin, the result is a copy of that origin with only its target swapped in.
            /// Without one, PyEmit receives the target and the builder's Comments. An
            /// ArgumentNullException there, which comes from a missing member, is turned into the
            /// exception from GetMissingMemberException.
            /// </summary>
            protected override PyStarAtomPTarget BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.targetWithStarAtom.GetValue() , this.CopyTrackerToken);
        
                try
                {
                    return PyEmit.Instance.StarAtomPTarget(this.targetWithStarAtom.GetValue() , this.Comments);
                }
                catch (ArgumentNullException anex)
                {
                    throw GetMissingMemberException(anex);
                }
            }
        }
        #endregion
    }
}
