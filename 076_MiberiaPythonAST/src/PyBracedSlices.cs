/*
 * Represents a bracketed slice list as an immutable syntax node with three children: an opening
 * punctuator, a PySlices child and a closing punctuator. Normal creation goes through the
 * validating constructors. Deserialization uses the unvalidated filler constructor, and error
 * nodes come from the NodeFactory. GetSlot and SlotCount expose the three children in source order
 * for generic traversal, and the Serializer writes and reads them in that same order. Edits go
 * through the Builder, which only lets Slices change and rebuilds either by copying the origin or
 * by calling PyEmit.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public class PyBracedSlices : PyCompound
    {
    
        public readonly PyPunctuator Lbracket;
    
        public readonly PySlices Slices;
    
        public readonly PyPunctuator Rbracket;
    
        public const string NodeName = "BracedSlices";
        private static NodeFactory factory;
        private const long uniqueKey = 637818994579661062L;
    
        /// <summary>
        /// MemberValidation runs inside the argument list and either throws or returns true, so
        /// lbracket passes through unchanged to the filler constructor only after all three members
        /// are checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyBracedSlices(PyPunctuator lbracket, PySlices slices, PyPunctuator rbracket) 
            :this(MemberValidation(lbracket, slices, rbracket)?lbracket:null,slices, rbracket,0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lbracket, PySlices slices, PyPunctuator rbracket) 
        {
            // Only the first null member in declaration order is reported; for example, if both
            // slices and rbracket are null, the exception's parameter name is "Slices".
            var memberError = null == lbracket ? "Lbracket" : null == slices ? "Slices" : null == rbracket ? "Rbracket" : null;
            if (null != memberError)
                throw new ArgumentNullException(memberError, "PyBracedSlices must not contain null members.");
            return true;
        }
    
        /// <summary>
        /// Assigns the fields without any null check; the extra int parameter only selects this
        /// overload, so the deserializer and already-validated callers skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyBracedSlices(PyPunctuator lbracket, PySlices slices, PyPunctuator rbracket, int __filler) :

                    base(0)
		{
            this.Lbracket = lbracket;
            this.Slices = slices;
            this.Rbracket = rbracket;
		}
    
        [ExcludeFromCodeCoverage]
        internal PyBracedSlices(PyPunctuator lbracket, PySlices slices, PyPunctuator rbracket, ref LocationInfo locationInfo) 
            :this(ref locationInfo, MemberValidation(lbracket, slices, rbracket)?lbracket:null,slices, rbracket)
        {
        }
    
        /// <summary>
        /// Same as the filler constructor but also records the source location, and passes false as
        /// the error flag, unlike the error-node constructors below that pass true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyBracedSlices(ref LocationInfo locationInfo, PyPunctuator lbracket, PySlices slices, PyPunctuator rbracket) : 
                base(ref locationInfo, false)
        {
            this.Lbracket = lbracket;
            this.Slices = slices;
            this.Rbracket = rbracket;
        }
    
        [ExcludeFromCodeCoverage]
        protected PyBracedSlices(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
    
        /// <summary>
        /// The error-node constructors never assign Lbracket, Slices or Rbracket, so all three stay
        /// null and code reading the children of an error node must allow for that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyBracedSlices(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PyBracedSlices(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected PyBracedSlices(PlainAtom node) : base(node) {}
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.BracedSlices; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow source order: 0 is Lbracket, 1 is Slices and 2 is Rbracket. Any
            // other index throws, and SlotCount must stay at 3 to match.
            switch (index)
            {
            case 0:
                return slot.Fill(Lbracket);
            case 1:
                return slot.Fill(Slices);
            case 2:
                return slot.Fill(Rbracket);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
    
        [ExcludeFromCodeCoverage]
        public new static Factory<PyBracedSlices,Builder> Factory { get
        {
            // The factory is created on first access and then cached in the static field.
            return factory ?? (factory = new NodeFactory());
        }}
        [ExcludeFromCodeCoverage]
        public PyBracedSlices Copy(PySlices slices = null, ICopyTrackerTokenSource trackerTokenSource = null) 
        {
            // Both brackets are always taken from this node; a null slices argument falls back to
            // the current Slices, so Copy() with no arguments yields a node with the same
            // children.
            var newNode = PyEmit.Instance.CreateBracedSlices(Lbracket,slices?? Slices,Rbracket);
            TrackCopy(newNode,trackerTokenSource);
            return newNode;
        }
    
        /// <summary>
        /// Each child is passed through the replacer context before PyEmit builds a new node, so
        /// replacement produces a fresh node instead of changing this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateBracedSlices(ctx.Apply(Lbracket), ctx.Apply(Slices), ctx.Apply(Rbracket));
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyBracedSlices,Builder> 
		{
	
			protected override PyBracedSlices CreateErrorNode(ref LocationInfo location) => new PyBracedSlices(ref location);
			protected override PyBracedSlices CreateErrorNode(Sequence<PlainAtom> text) => new PyBracedSlices(text);
            public override Builder CreateBuilder(PyBracedSlices node) => new Builder(node);
		}
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyBracedSlices>
        {
	
            /// <summary>
            /// Tags serialized data for this node type with the fixed uniqueKey constant.
            /// </summary>
            public override long Key { get { return PyBracedSlices.uniqueKey; } }
	
            protected override void WriteChildren(PyBracedSlices node,SerializerContext ctx)
            {
                ctx.Write(node.Lbracket);
                ctx.Write(node.Slices);
                ctx.Write(node.Rbracket);
            }
	
            protected override PyBracedSlices CreateObject(SerializerContext ctx) 
            {
                // C# evaluates arguments left to right, so the three Read calls consume Lbracket,
                // Slices and Rbracket in the order WriteChildren wrote them; the filler
                // constructor then skips null validation.
                var node = new PyBracedSlices((PyPunctuator)ctx.Read(),(PySlices)ctx.Read(),(PyPunctuator)ctx.Read(),0);
                return node;
            }
        }
		[ExcludeFromCodeCoverage]
		public new class Builder: CompoundBuilder<PyBracedSlices>
		{
			/// <summary>
			/// Only Slices is held in the builder; the brackets are never stored here and come from
			/// the origin when one exists.
			/// </summary>
			private BaseBuilder.Member<PySlices> slices;
	
			public Builder(PyBracedSlices origin = null) : base(origin)
			{
		        if(null!=origin)
                {
                // Seeding the member from the origin lets an unmodified builder reproduce the
                // origin's Slices.
                slices.Value = origin.Slices;
                }
			}
	
			public override int TypeId => PyConstants.BracedSlices;
	        /// <summary>
	        /// The setter rejects null immediately, so Slices can be unset only by never being
	        /// assigned, not by being cleared.
	        /// </summary>
	        public new PySlices Slices { get => slices.Value; set => slices.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Slices value can't be null."), this); }
			/// <summary>
			/// Retrieve an <see cref="IAstBuilder"/> mirroring the current state of the <see cref="Slices"/> node.
			/// The resulting builder can be modified and then assigned to the Builder using <see cref="SetSlicesBuilder"/>.
			/// If the member is modified in any way, this node will be regarded as modified.
			/// This operation can be used with optionals and lists to alter, add, or remove elements.
			///</summary>
			public TBuilder GetSlicesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode :PySlices
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
				return GetBuilder<PySlices, TNode, TBuilder>(factory, ref slices);
            }
	
			/// <summary>
			///  Assigns a builder for the <see cref="Slices"/> member. 
			///</summary>
		    public void SetSlicesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PySlices
            {
                slices.SetBuilder(builder, this);
            }
	
			/// <summary>
			/// Retrieve a proxy for the  <see cref="Slices"/> member. 
			/// </summary>
    		public MemberProxy<PySlices> GetSlicesSlot() => CreateMemberProxy(this, static builder => ref builder.slices);
			protected override PyBracedSlices BuildImpl()
			{
                // With an origin, only Slices is replaced and the origin's brackets are kept; if
                // the member yields null, Copy falls back to the origin's own Slices.
                if (Origin != null) return Origin.Copy(slices.GetValue(),CopyTrackerToken);

				try 
				{
					// Without an origin, the node is emitted from Slices and the builder's
					// Comments; an ArgumentNullException from this call is rethrown as the
					// builder's missing-member exception.
					return PyEmit.Instance.BracedSlices(slices.GetValue(), Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
    }
}
