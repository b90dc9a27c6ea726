/*
 * Defines a star-target node that wraps a single target-with-star-atom child, with its
 * constructors, slot access, copying, serialization and builder. The checked constructors throw
 * when the child is null and then delegate to protected constructors that only store the field.
 * The node has one slot, and the serializer writes and reads exactly that child. The Builder holds
 * the same single member and builds either by copying an origin node or by asking PyEmit for a
 * fresh node.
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
    /// This is one concrete form of PyStarTarget, and it has exactly one child.
    /// </summary>
    public class PyStarTargetWithStarAtom : PyStarTarget
    {
        #region Class members

        public readonly PyTargetWithStarAtom TargetWithStarAtom;

        /// <summary>
        /// Validation happens in the argument of the chained call, so a null child throws before
        /// the base constructor runs. Because MemberValidation returns true or throws, the child is
        /// always passed through as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetWithStarAtom(PyTargetWithStarAtom targetWithStarAtom)
            : this(MemberValidation(targetWithStarAtom) ? targetWithStarAtom : null , 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyTargetWithStarAtom targetWithStarAtom)
        {
            // Only one member exists, so the reported name is either "TargetWithStarAtom" or null,
            // meaning nothing is missing.
            string nullMember = targetWithStarAtom == null ? "TargetWithStarAtom" : null;
            if (nullMember != null) throw new ArgumentNullException(nullMember , "PyStarTargetWithStarAtom must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int filler only separates this unchecked overload from the checked one; CreateObject
        /// in the serializer uses it, so a deserialized child is stored without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarTargetWithStarAtom(PyTargetWithStarAtom targetWithStarAtom , int __filler)
            :base(0)
        {
                this.TargetWithStarAtom = targetWithStarAtom;
        }

        /// <summary>
        /// This checked constructor is for location-aware nodes, and it always passes false as the
        /// error flag through the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetWithStarAtom(PyTargetWithStarAtom targetWithStarAtom , ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(targetWithStarAtom) ? targetWithStarAtom : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetWithStarAtom(ref LocationInfo locationInfo, PyTargetWithStarAtom targetWithStarAtom)
            :base(ref locationInfo, false)
        {
                this.TargetWithStarAtom = targetWithStarAtom;
        }

        /// <summary>
        /// The error flag is forwarded unchanged, and the child field is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarTargetWithStarAtom(ref LocationInfo locationInfo, bool isError)
            :base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// This builds the error-node form from raw text, as NodeFactory does, and leaves the child
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetWithStarAtom(Sequence<PlainAtom> text)
            :base(text)
        {
        }

        /// <summary>
        /// This location-only form always passes true, so the node is marked as an error with no
        /// child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetWithStarAtom(ref LocationInfo locationInfo)
            :base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetWithStarAtom(PlainAtom node)
            :base(node)
        {
        }
        #endregion

        #region Node implementation
        public const string NodeName = "StarTargetWithStarAtom";

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.StarTargetWithStarAtom; } }

        /// <summary>
        /// Index 0 is the only valid slot, which matches SlotCount of 1; any other index, including
        /// negative ones, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(TargetWithStarAtom);
            else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion

        #region Factory
        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on the first read and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyStarTargetWithStarAtom,Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyStarTargetWithStarAtom,Builder>
        {
            protected override PyStarTargetWithStarAtom CreateErrorNode(ref LocationInfo location)
            {
                return new PyStarTargetWithStarAtom(ref location);
            }

            protected override PyStarTargetWithStarAtom CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyStarTargetWithStarAtom(text);
            }

            public override Builder CreateBuilder(PyStarTargetWithStarAtom node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Passing null keeps the current child, so Copy() with no arguments rebuilds an equivalent
        /// node; TrackCopy links the result to the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetWithStarAtom Copy(PyTargetWithStarAtom targetWithStarAtom = null , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateStarTargetWithStarAtom(targetWithStarAtom ?? this.TargetWithStarAtom);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// The single child goes through the replacer context, and a new node is built around
        /// whatever it returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateStarTargetWithStarAtom(ctx.Apply(TargetWithStarAtom));
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyStarTargetWithStarAtom>
        {
            public const long uniqueKey = 637823244444743001;

            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Exactly one child is written, and CreateObject reads exactly one back, so the two
            /// must stay in step if a child is ever added.
            /// </summary>
            protected override void WriteChildren(PyStarTargetWithStarAtom node , SerializerContext ctx)
            {
                ctx.Write(node.TargetWithStarAtom);
            }
            protected override PyStarTargetWithStarAtom CreateObject(SerializerContext ctx)
            {
                var result = new PyStarTargetWithStarAtom((PyTargetWithStarAtom)ctx.Read() , 0);
                return result;
            }
        }
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<PyStarTargetWithStarAtom>
        {
            #region Member

	    /// <summary>
	    /// The builder's only member mirrors the node's only child.
	    /// </summary>
	    private Member<PyTargetWithStarAtom> targetWithStarAtom;

            #endregion

            #region Constructors

            /// <summary>
            /// When an origin is given, its child is preloaded, so an unchanged builder rebuilds
            /// from the same child.
            /// </summary>
            public Builder(PyStarTargetWithStarAtom origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.targetWithStarAtom.Value = origin.TargetWithStarAtom;
                }   
            }
            #endregion

            #region Children

            public override int TypeId { get { return PyConstants.StarTargetWithStarAtom; } }

            public PyTargetWithStarAtom TargetWithStarAtom
            {
                get { return this.targetWithStarAtom.Value; }
                set
                {
                    // A null value throws before SetValue runs, so once the member is set, this
                    // property cannot clear it.
                    this.targetWithStarAtom.SetValue(value ?? throw new ArgumentNullException("value" , "TargetWithStarAtom value can't be null.") , this);
                }
            }  
            /// <summary>
            /// The member is passed by reference so that the shared GetBuilder can read and update
            /// this builder's field directly.
            /// </summary>
            public TBuilder GetTargetWithStarAtomBuilder<TNode,TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory)
 where TNode : PyTargetWithStarAtom
where TBuilder : BaseBuilder, IAstBuilder<TNode>
             => ((IBaseBuilder)this).GetBuilder<PyTargetWithStarAtom, TNode, TBuilder>(factory, ref targetWithStarAtom);

            public void SetTargetWithStarAtomBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyTargetWithStarAtom
                => targetWithStarAtom.SetBuilder(builder, this);

            /// <summary>
            /// The ref-returning lambda gives the proxy access to the builder's own member field.
            /// </summary>
            public MemberProxy<PyTargetWithStarAtom> GetTargetWithStarAtomSlot()
    => CreateMemberProxy<Builder, PyTargetWithStarAtom>(this, x => ref x.targetWithStarAtom);
            #endregion

            /// <summary>
            /// With an origin, the result is a copy of it that uses the builder's current child.
            /// Otherwise PyEmit builds the node from the child alone, and unlike the other builders
            /// in this document, no Comments are passed. A missing child surfaces as
            /// ArgumentNullException, which is turned into the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override PyStarTargetWithStarAtom BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.targetWithStarAtom.GetValue() , this.CopyTrackerToken);
        
                try
                {
                    return PyEmit.Instance.StarTargetWithStarAtom(this.targetWithStarAtom.GetValue());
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
