/*
 * An AST node type, derived from PyDelTarget, that holds exactly one PyTPrimaryBracedSlices child
 * and exposes it as its only slot. Well-formed nodes come from the validating internal
 * constructors, from Builder.BuildImpl through PyEmit, or from Serializer.CreateObject, while
 * NodeFactory makes error nodes and builders. Copy and Replace never change the node itself; both
 * build a new one through PyEmit.Instance from a copied or replaced child.
 */
namespace Miberia.Python.AST
{
	public class PyDelTPrimaryBracedSlices : PyDelTarget
	{
		public readonly PyTPrimaryBracedSlices TPrimaryBSlices;
		public const string NodeName = "DelTPrimaryBracedSlices";
		
		private static NodeFactory factory;
		
		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null child throws before
		/// any base constructor runs. The ternary never takes its null branch, because validation
		/// returns true or throws.
		/// </summary>
		internal PyDelTPrimaryBracedSlices(PyTPrimaryBracedSlices tPrimaryBSlices)
			: this(MemberValidation(tPrimaryBSlices) ? tPrimaryBSlices : null, 0)
		{
		}
		
		/// <summary>
		/// Returns true or throws an ArgumentNullException whose parameter name is
		/// "TPrimaryBSlices"; it never returns false.
		/// </summary>
		private static bool MemberValidation(PyTPrimaryBracedSlices tPrimaryBSlices)
		{
			string emptyMember = tPrimaryBSlices == null ? "TPrimaryBSlices" : null;
			if (emptyMember != null) throw new System.ArgumentNullException(emptyMember, "PyDelTPrimaryBracedSlices must not contain null members.");

			return true;
		}

		/// <summary>
		/// Stores the child without checking it. The int argument only tells this overload apart
		/// from the validating one, and Serializer.CreateObject calls it.
		/// </summary>
		protected PyDelTPrimaryBracedSlices(PyTPrimaryBracedSlices tPrimaryBSlices, int __filler)
			: base(0)
		{
			TPrimaryBSlices = tPrimaryBSlices;
		}
		
		/// <summary>
		/// Validates the child like the location-free overload, but the node also keeps the given
		/// source location.
		/// </summary>
		internal PyDelTPrimaryBracedSlices(PyTPrimaryBracedSlices tPrimaryBSlices, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(tPrimaryBSlices) ? tPrimaryBSlices : null)
		{
		}
		
		/// <summary>
		/// Passes false as the error flag, so this path is for well-formed nodes that carry a
		/// location.
		/// </summary>
		protected PyDelTPrimaryBracedSlices(ref Zenletia.Common.AST.LocationInfo locationInfo, PyTPrimaryBracedSlices tPrimaryBSlices)
			: base(ref locationInfo, false)
		{
			TPrimaryBSlices = tPrimaryBSlices;
		}
		
		/// <summary>
		/// This constructor and the ones after it set no child, so TPrimaryBSlices stays null on
		/// the nodes they create. The location-only overload always passes true as the error flag.
		/// </summary>
		protected PyDelTPrimaryBracedSlices(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		protected internal PyDelTPrimaryBracedSlices(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text) { }
		
		protected internal PyDelTPrimaryBracedSlices(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		protected PyDelTPrimaryBracedSlices(Zenletia.Common.AST.PlainAtom node)
			: base(node) { }
			
		protected override int AstType
		{
			get
			{
				return PyConstants.DelTPrimaryBracedSlices;
			}
		}
		
		/// <summary>
		/// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			if (index == 0) return slot.Fill(TPrimaryBSlices);
			else throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}
		
		/// <summary>
		/// Creates the NodeFactory on first access and returns that same instance on later calls.
		/// </summary>
		public static Zenletia.Common.AST.Factory<PyDelTPrimaryBracedSlices, PyDelTPrimaryBracedSlices.Builder> Factory
		{
			get
			{
				if (factory == null)
				{
					factory = new NodeFactory();
				}
				return factory;
			}
		}
		
		/// <summary>
		/// Hands tPrimary and bracedSlices to the child's own Copy, wraps the result in a new node
		/// through PyEmit, and then registers the clone with TrackCopy using the given token
		/// source.
		/// </summary>
		public PyDelTPrimaryBracedSlices Copy(PyTPrimary tPrimary = null, PyBracedSlices bracedSlices = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var clone = Miberia.Python.AST.PyEmit.Instance.CreateDelTPrimaryBracedSlices(TPrimaryBSlices.Copy(tPrimary, bracedSlices, trackerTokenSource));
			TrackCopy(clone, trackerTokenSource);
			return clone;
		}

		/// <summary>
		/// Builds a new node from whatever ctx.Apply returns for the single child.
		/// </summary>
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
			=> Miberia.Python.AST.PyEmit.Instance.CreateDelTPrimaryBracedSlices(
				ctx.Apply(TPrimaryBSlices)
			);
		
		/// <summary>
		/// Makes error nodes from a location or from raw text, and makes builders seeded from an
		/// existing node.
		/// </summary>
		private class NodeFactory : Zenletia.Common.AST.Factory<PyDelTPrimaryBracedSlices, PyDelTPrimaryBracedSlices.Builder>
		{
			protected override PyDelTPrimaryBracedSlices CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new PyDelTPrimaryBracedSlices(ref location);
			}
			
			protected override PyDelTPrimaryBracedSlices CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new PyDelTPrimaryBracedSlices(text);
			}

			public override PyDelTPrimaryBracedSlices.Builder CreateBuilder(PyDelTPrimaryBracedSlices node)
			{
				return new PyDelTPrimaryBracedSlices.Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate. WriteChildren writes the one child, and
		/// CreateObject must read it back in the same position.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyDelTPrimaryBracedSlices>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			
			protected override void WriteChildren(PyDelTPrimaryBracedSlices node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.TPrimaryBSlices);
			}
			
			/// <summary>
			/// Rebuilds the node through the int-filler constructor, which skips MemberValidation.
			/// </summary>
			protected override PyDelTPrimaryBracedSlices CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				var obj = new PyDelTPrimaryBracedSlices((PyTPrimaryBracedSlices)ctx.Read(), 0);
				return obj;
			}
		}
		
		private const long uniqueKey = 637818994579541119L;
		
		public class Builder : Zenletia.Common.AST.CompoundBuilder<PyDelTPrimaryBracedSlices>
		{
			/// <summary>
			/// When an origin node is given, the builder starts out holding that node's child.
			/// </summary>
			public Builder(PyDelTPrimaryBracedSlices origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					tPrimaryBSlices.Value = origin.TPrimaryBSlices;
				}
			}
			
			public override int TypeId
			{
				get
				{
					return PyConstants.DelTPrimaryBracedSlices;
				}
			}
			
			private Zenletia.Common.AST.BaseBuilder.Member<PyTPrimaryBracedSlices> tPrimaryBSlices;
			public PyTPrimaryBracedSlices TPrimaryBSlices
			{
				get
				{
					return tPrimaryBSlices.Value;
				}
				set
				{
					// Rejects null before storing, and passes the builder itself to SetValue.
					tPrimaryBSlices.SetValue(value ?? throw new System.ArgumentNullException("value", "TPrimaryBSlices value can't be null."), this);
				}
			}
			
			/// <summary>
			/// Resolves the child builder through IBaseBuilder.GetBuilder, working on the member
			/// field by reference. The parameterless overload below supplies
			/// PyTPrimaryBracedSlices.Factory.
			/// </summary>
			public TBuilder GetTPrimaryBSlicesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyTPrimaryBracedSlices
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.tPrimaryBSlices);
			}
			public PyTPrimaryBracedSlices.Builder GetTPrimaryBSlicesBuilder()
			{
				return GetTPrimaryBSlicesBuilder(PyTPrimaryBracedSlices.Factory);
			}

			public void SetTPrimaryBSlicesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyTPrimaryBracedSlices
			{
				tPrimaryBSlices.SetBuilder(builder, this);
			} 
			
			/// <summary>
			/// The ref-returning lambda lets the proxy reach this builder's own member field rather
			/// than a copy of it.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<PyTPrimaryBracedSlices> GetTPrimaryBSlicesSlot()
			{
				return CreateMemberProxy(this, (PyDelTPrimaryBracedSlices.Builder builder) => ref builder.tPrimaryBSlices);
			}
			/// <summary>
			/// Any ArgumentNullException raised while building is rethrown as the exception
			/// GetMissingMemberException makes from it.
			/// </summary>
			protected override PyDelTPrimaryBracedSlices BuildImpl()
			{
				try
				{
					return Miberia.Python.AST.PyEmit.Instance.DelTPrimaryBracedSlices(tPrimaryBSlices.GetValue());
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
