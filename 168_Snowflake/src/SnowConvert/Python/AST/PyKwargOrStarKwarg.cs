/*
 * Defines a Python syntax tree node that wraps exactly one PyKwarg child, as the keyword-argument
 * variant of PyKwargOrStar. The internal constructors throw on a null child before chaining to
 * protected constructors that store it, and the factory builds error nodes whose child stays null.
 * Traversal sees the child as slot 0, the exported serializer writes and reads only that child,
 * and Copy and Replace build new nodes through PyEmit. The nested Builder holds the child in a
 * mutable Member and creates the node in BuildImpl.
 */
using System;


using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyKwargOrStarKwarg: PyKwargOrStar 
    {
        #region common code
        

        /// <summary>
        /// Set only by the constructors that receive a child; left null on error nodes.
        /// </summary>
        public readonly PyKwarg Kwarg;

        public const string NodeName = "KwargOrStarKwarg";

        public override string GetName()
        {
            // Takes the name from Kwarg; error nodes have no Kwarg and return null.
            return Kwarg?.GetName();
        }

        /// <summary>
        /// The ternary always yields kwarg, since MemberValidation throws or returns true; that way
        /// the null check runs in the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargOrStarKwarg(PyKwarg kwarg)
            : this(MemberValidation(kwarg) ? kwarg : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKwarg kwarg)
        {
            // The exception's parameter name is the field name Kwarg, which points the message at
            // the missing member.
            _ = kwarg ?? throw new ArgumentNullException(nameof(Kwarg), $"{nameof(PyKwargOrStarKwarg)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int argument is ignored and only distinguishes this overload from the internal
        /// one-argument constructor; it does no null check, and the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargOrStarKwarg(PyKwarg kwarg,int __filler) : base(0)
        {
            Kwarg = kwarg;

        }

        /// <summary>
        /// Adds a location to the validated path; the reordered arguments select the protected (ref
        /// location, child) overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargOrStarKwarg(PyKwarg kwarg, [NotNull] ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(kwarg) ? kwarg : null)
        {
        }


        /// <summary>
        /// Marks the node well-formed by passing false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargOrStarKwarg(ref LocationInfo locationInfo, PyKwarg kwarg) : base(ref locationInfo, false)
        {
            Kwarg = kwarg;
            
        }

        /// <summary>
        /// Subclass hook that sets the error flag explicitly and stores no child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargOrStarKwarg(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node from raw text; Kwarg is not set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyKwargOrStarKwarg(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with true as the error flag and no Kwarg.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyKwargOrStarKwarg(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected PyKwargOrStarKwarg(PlainAtom node) : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.KwargOrStarKwarg;
        
        /// <summary>
        /// Slot 0 is the sole child, consistent with SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Kwarg);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        /// <summary>
        /// Cache behind the Factory property, created on first read.
        /// </summary>
        private static KwargOrStarKwargFactory factory;
        //@@ <summary>
        /// Factory for creating KwargOrStarKwarg nodes.
        /// </summary>
        //@@ </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyKwargOrStarKwarg, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new KwargOrStarKwargFactory());
                
            }
        }
        
        /// <summary>
        /// Forwards backSlash, name, expr and the tracker source to the child's Copy, wraps the
        /// copied child through PyEmit, and then records the new node with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargOrStarKwarg Copy(bool? backSlash = null, PyName name = null, PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyKwargOrStarKwarg result = PyEmit.Instance.CreateKwargOrStarKwarg(Kwarg.Copy(backSlash, name, expr, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Whatever the context returns for Kwarg becomes the child of a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateKwargOrStarKwarg(ctx.Apply(Kwarg));
        }

        

        // KwargOrStarKwarg factory
        [ExcludeFromCodeCoverage]
        private class KwargOrStarKwargFactory : Factory<PyKwargOrStarKwarg, Builder>
        {
            /// <summary>
            /// Both overloads yield error nodes with a null Kwarg.
            /// </summary>
            protected override PyKwargOrStarKwarg CreateErrorNode([NotNull] ref LocationInfo location)
            {
                return new PyKwargOrStarKwarg(ref location);
            }

            protected override PyKwargOrStarKwarg CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyKwargOrStarKwarg(text);
            }

            public override Builder CreateBuilder(PyKwargOrStarKwarg node)
            {
                return new Builder(node);
            }
        }

        // KwargOrStarKwarg serializer
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyKwargOrStarKwarg>
        {
            /// <summary>
            /// Returns uniqueKey, which marks this node type in serialized data.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// One child out; CreateObject reads one child back in the same order.
            /// </summary>
            protected override void WriteChildren(PyKwargOrStarKwarg node, SerializerContext ctx)
            {
                ctx.Write(node.Kwarg);
            }

            /// <summary>
            /// Stores the value read through the filler constructor without validation; a
            /// non-PyKwarg value makes the cast throw InvalidCastException.
            /// </summary>
            protected override PyKwargOrStarKwarg CreateObject(SerializerContext ctx)
            {
                return new PyKwargOrStarKwarg((PyKwarg)ctx.Read(), 0);
            }

        }
        private const long uniqueKey = 638309936253113130L;
        #endregion
    
        #region builder        
        // KwargOrStarKwarg builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyKwargOrStarKwarg>
        {
        
            /// <summary>
            /// Holds the child while building and stays unset without an origin.
            /// </summary>
            Member<PyKwarg> kwarg;

            /// <summary>
            /// Copies the origin's child into the slot when an origin is given, so an existing node
            /// can be edited rather than rebuilt from scratch.
            /// </summary>
            public Builder(PyKwargOrStarKwarg origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.kwarg.Value = origin.Kwarg;
                }
            }

            public override int TypeId => PyConstants.KwargOrStarKwarg;

            public PyKwarg Kwarg
            {
                get
                {
                    return this.kwarg.Value;
                }
                set
                {
                    // Throws on null before SetValue, which receives this builder as owner.
                    this.kwarg.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Kwarg value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets a child builder through the factory, bound to the kwarg slot.
            /// </summary>
            public TBuilder GetKwargBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyKwarg
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyKwarg, TNode, TBuilder>(factory, ref this.kwarg);
            }
            /// <summary>
            /// Places a child builder, rather than a built node, into the slot.
            /// </summary>
            public void SetKwargBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyKwarg
            {
                this.kwarg.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy reaches the kwarg field by reference, so writes through it change this
            /// builder's slot.
            /// </summary>
            public MemberProxy<PyKwarg> GetKwargSlot()
            {
                return CreateMemberProxy(this, p => ref p.kwarg);
            }

            /// <summary>
            /// An ArgumentNullException thrown while reading the slot or creating the node is
            /// replaced by the exception from GetMissingMemberException, so an unset Kwarg is
            /// reported as a missing member.
            /// </summary>
            protected override PyKwargOrStarKwarg BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.KwargOrStarKwarg(this.kwarg.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
                
    }
}
