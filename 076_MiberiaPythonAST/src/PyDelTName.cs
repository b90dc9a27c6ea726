/*
 * Represents a delete target that is a single name, as a syntax node with one required PyName
 * child. The validating constructors reject a null name. The filler constructor used by
 * deserialization assigns the name directly, and the error-node constructors leave it null.
 * GetSlot, Replace and the Serializer each handle only that one child. The Builder keeps the name
 * in a plain field instead of a tracked member and rebuilds either by copying the origin or by
 * calling PyEmit.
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
    public  class PyDelTName : PyDelTAtom
    {
    
        public readonly PyName Name;
    
        public const string NodeName = "DelTName";
        private static NodeFactory factory;
        private const long uniqueKey = 637818994579591090L;
    
        /// <summary>
        /// MemberValidation either throws ArgumentNullException naming "Name" or returns true, so
        /// the name reaches the filler constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDelTName(PyName name) 
            :this(MemberValidation(name)?name:null,0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyName name) 
        {
            var memberError = null == name ? "Name" : null;
            if (null != memberError)
                throw new ArgumentNullException(memberError, "PyDelTName must not contain null members.");
            return true;
        }
    
        /// <summary>
        /// The int parameter only distinguishes this unvalidated overload, which the serializer's
        /// CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDelTName(PyName name, int __filler) :

                    base(0)
		{
            this.Name = name;
		}
    
        [ExcludeFromCodeCoverage]
        internal PyDelTName(PyName name, ref LocationInfo locationInfo) 
            :this(ref locationInfo, MemberValidation(name)?name:null)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected PyDelTName(ref LocationInfo locationInfo, PyName name) : 
                base(ref locationInfo, false)
        {
            this.Name = name;
        }
    
        [ExcludeFromCodeCoverage]
        protected PyDelTName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal PyDelTName(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PyDelTName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected PyDelTName(PlainAtom node) : base(node) {}
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.DelTName; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only slot, matching a SlotCount of 1; any other index throws.
            if (index == 0)
                return slot.Fill(Name);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
    
        [ExcludeFromCodeCoverage]
        public new static Factory<PyDelTName,Builder> Factory { get
        {
            return factory ?? (factory = new NodeFactory());
        }}
        [ExcludeFromCodeCoverage]
        public PyDelTName Copy(PyName name = null, ICopyTrackerTokenSource trackerTokenSource = null) 
        {
            // A null argument keeps the current Name, so Copy() with no arguments clones the node
            // with the same child.
            var newNode = PyEmit.Instance.CreateDelTName((name?? Name));
            TrackCopy(newNode,trackerTokenSource);
            return newNode;
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateDelTName(ctx.Apply(Name));
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyDelTName,Builder> 
		{
	
			protected override PyDelTName CreateErrorNode(ref LocationInfo location) => new PyDelTName(ref location);
			protected override PyDelTName CreateErrorNode(Sequence<PlainAtom> text) => new PyDelTName(text);
            public override Builder CreateBuilder(PyDelTName node) => new Builder(node);
		}
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyDelTName>
        {
	
            public override long Key { get { return PyDelTName.uniqueKey; } }
	
            protected override void WriteChildren(PyDelTName node,SerializerContext ctx)
            {
                ctx.Write(node.Name);
            }
	
            protected override PyDelTName CreateObject(SerializerContext ctx) 
            {
                // The single child is read back and the node is built without validation.
                var node = new PyDelTName((PyName)ctx.Read(),0);
                return node;
            }
        }
		[ExcludeFromCodeCoverage]
		public new class Builder: CompoundBuilder<PyDelTName>
		{
	
			/// <summary>
			/// The name is held in a plain field rather than a builder member, so the setter calls
			/// SetModified itself to mark the builder as changed.
			/// </summary>
			private PyName name;
	
			public Builder(PyDelTName origin = null) : base(origin)
			{
		        if(null!=origin)
                {
                _ = name = origin.Name;
                }
			}
	
			public override int TypeId => PyConstants.DelTName;
	        public new PyName Name { get => name; set
			{
				// Null is rejected only when the builder has no origin. With an origin, null is
				// allowed and means "keep the origin's name", because the Copy in BuildImpl falls
				// back to it.
				if(Origin==null && null==value)
					throw new ArgumentNullException(nameof(value), "Name value can't be null.");
                name = value; 
				SetModified();
			}}
			protected override PyDelTName BuildImpl()
			{
                // For example, setting Name to null on a builder made from a node named x builds a
                // copy still named x, since Copy replaces a null argument with the origin's Name.
                if (Origin != null) return Origin.Copy(name,CopyTrackerToken);

				try 
				{
					// Without an origin, the stored name goes to PyEmit as is; an
					// ArgumentNullException from that call is turned into the builder's
					// missing-member exception.
					return PyEmit.Instance.DelTName(name);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
    }
}
