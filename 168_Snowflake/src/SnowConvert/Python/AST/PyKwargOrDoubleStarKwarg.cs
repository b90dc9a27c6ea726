/*
 * Defines a Python syntax tree node that wraps exactly one PyKwarg child, as one concrete variant
 * of PyKwargOrDoubleStar. The internal constructors reject a null child and then chain to
 * protected constructors that store it, while the factory's error constructors leave it null. The
 * child is slot 0 for traversal, the only value the exported serializer writes, and the input
 * PyEmit receives when Copy or Replace rebuild the node. The nested Builder keeps the child in a
 * mutable Member and turns it into a node in BuildImpl.
 */
using System;


using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyKwargOrDoubleStarKwarg: PyKwargOrDoubleStar 
    {
        #region common code
        

        /// <summary>
        /// Readonly and set only by the constructors that take a child; error nodes keep it null.
        /// </summary>
        public readonly PyKwarg Kwarg;

        public const string NodeName = "KwargOrDoubleStarKwarg";

        /// <summary>
        /// The node has no name of its own and reports the keyword argument's name.
        /// </summary>
        public override string GetName()
        {
            return Kwarg.GetName();
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes kwarg
        /// through; the trick lets the null check run inside the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargOrDoubleStarKwarg(PyKwarg kwarg)
            : this(MemberValidation(kwarg) ? kwarg : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKwarg kwarg)
        {
            // Uses the field name Kwarg as the exception's parameter name, so the message
            // identifies the missing member.
            _ = kwarg ?? throw new ArgumentNullException(nameof(Kwarg), $"{nameof(PyKwargOrDoubleStarKwarg)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The ignored int only separates this signature from the internal one-argument
        /// constructor; it skips validation and is the overload the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargOrDoubleStarKwarg(PyKwarg kwarg,int __filler) : base(0)
        {
            Kwarg = kwarg;

        }

        /// <summary>
        /// Validates like the one-argument form and adds a location; the swapped argument order
        /// selects the protected (ref location, child) overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargOrDoubleStarKwarg(PyKwarg kwarg, [NotNull] ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(kwarg) ? kwarg : null)
        {
        }


        /// <summary>
        /// False as the error flag marks a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargOrDoubleStarKwarg(ref LocationInfo locationInfo, PyKwarg kwarg) : base(ref locationInfo, false)
        {
            Kwarg = kwarg;
            
        }

        /// <summary>
        /// For subclasses that set the error flag themselves and supply no child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargOrDoubleStarKwarg(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node from source text, with no Kwarg.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyKwargOrDoubleStarKwarg(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, flagged with true; Kwarg stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyKwargOrDoubleStarKwarg(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected PyKwargOrDoubleStarKwarg(PlainAtom node) : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.KwargOrDoubleStarKwarg;
        
        /// <summary>
        /// Only index 0 is valid, in line with SlotCount of 1; any other index throws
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
        /// Lazily filled by the Factory getter on first access and reused afterwards.
        /// </summary>
        private static KwargOrDoubleStarKwargFactory factory;
        //@@ <summary>
        /// Factory for creating KwargOrDoubleStarKwarg nodes.
        /// </summary>
        //@@ </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyKwargOrDoubleStarKwarg, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new KwargOrDoubleStarKwargFactory());
                
            }
        }
        
        /// <summary>
        /// backSlash, name and expr are forwarded to the child's Copy together with the tracker
        /// source; the copied child is wrapped through PyEmit, and the new node is passed to
        /// TrackCopy with the same source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargOrDoubleStarKwarg Copy(bool? backSlash = null, PyName name = null, PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyKwargOrDoubleStarKwarg result = PyEmit.Instance.CreateKwargOrDoubleStarKwarg(Kwarg.Copy(backSlash, name, expr, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Applies the replacer context to the child and builds a new parent from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateKwargOrDoubleStarKwarg(ctx.Apply(Kwarg));
        }

        

        // KwargOrDoubleStarKwarg factory
        [ExcludeFromCodeCoverage]
        private class KwargOrDoubleStarKwargFactory : Factory<PyKwargOrDoubleStarKwarg, Builder>
        {
            /// <summary>
            /// Both factory overloads return error nodes without a child.
            /// </summary>
            protected override PyKwargOrDoubleStarKwarg CreateErrorNode([NotNull] ref LocationInfo location)
            {
                return new PyKwargOrDoubleStarKwarg(ref location);
            }

            protected override PyKwargOrDoubleStarKwarg CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyKwargOrDoubleStarKwarg(text);
            }

            public override Builder CreateBuilder(PyKwargOrDoubleStarKwarg node)
            {
                return new Builder(node);
            }
        }

        // KwargOrDoubleStarKwarg serializer
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyKwargOrDoubleStarKwarg>
        {
            /// <summary>
            /// Returns uniqueKey, the tag under which this node type is serialized.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Exactly one child is written, matching the single read in CreateObject.
            /// </summary>
            protected override void WriteChildren(PyKwargOrDoubleStarKwarg node, SerializerContext ctx)
            {
                ctx.Write(node.Kwarg);
            }

            protected override PyKwargOrDoubleStarKwarg CreateObject(SerializerContext ctx)
            {
                // The filler constructor stores what was read without a null check; a value that
                // is not a PyKwarg makes the cast throw InvalidCastException.
                return new PyKwargOrDoubleStarKwarg((PyKwarg)ctx.Read(), 0);
            }

        }
        private const long uniqueKey = 638309936253111970L;
        #endregion
    
        #region builder        
        // KwargOrDoubleStarKwarg builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyKwargOrDoubleStarKwarg>
        {
        
            /// <summary>
            /// Mutable slot for the child during building; it is unset unless an origin supplied
            /// it.
            /// </summary>
            Member<PyKwarg> kwarg;

            /// <summary>
            /// Seeds the slot from the origin's child when one is given, so an existing node can be
            /// edited member by member.
            /// </summary>
            public Builder(PyKwargOrDoubleStarKwarg origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.kwarg.Value = origin.Kwarg;
                }
            }

            public override int TypeId => PyConstants.KwargOrDoubleStarKwarg;

            public PyKwarg Kwarg
            {
                get
                {
                    return this.kwarg.Value;
                }
                set
                {
                    // A null assignment throws before SetValue runs; the builder passes itself as
                    // owner.
                    this.kwarg.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Kwarg value can't be null."), this);
                }
            }
            /// <summary>
            /// Creates or fetches a child builder through the factory, bound to the kwarg slot.
            /// </summary>
            public TBuilder GetKwargBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyKwarg
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyKwarg, TNode, TBuilder>(factory, ref this.kwarg);
            }
            /// <summary>
            /// Puts a pending child builder into the slot in place of a finished node.
            /// </summary>
            public void SetKwargBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyKwarg
            {
                this.kwarg.SetBuilder(builder, this);
            }
            /// <summary>
            /// The ref lambda gives the proxy direct access to this builder's kwarg slot.
            /// </summary>
            public MemberProxy<PyKwarg> GetKwargSlot()
            {
                return CreateMemberProxy(this, p => ref p.kwarg);
            }

            /// <summary>
            /// An ArgumentNullException from reading the slot or creating the node is turned into
            /// the exception from GetMissingMemberException, so an unset Kwarg is reported as a
            /// missing member.
            /// </summary>
            protected override PyKwargOrDoubleStarKwarg BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.KwargOrDoubleStarKwarg(this.kwarg.GetValue());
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
