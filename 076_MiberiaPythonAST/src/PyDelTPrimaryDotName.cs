/*
 * An AST node type, derived from PyDelTarget, that wraps exactly one PyTPrimaryDotName child as
 * slot 0. Validating internal constructors reject a null child, while the int-filler constructor
 * used by Serializer stores it without checks. Builder gathers the child and builds through
 * PyEmit.Instance. Copy and Replace each produce a new node through PyEmit rather than changing
 * this one, and NodeFactory supplies error nodes and builders.
 */
namespace Miberia.Python.AST
{
	public class PyDelTPrimaryDotName : PyDelTarget
	{
		public readonly PyTPrimaryDotName TPrimaryDotName;
		public const string NodeName = "DelTPrimaryDotName";
		
		private static NodeFactory factory;
		
		/// <summary>
		/// Validation sits in the initializer argument, so it throws on null before the chained
		/// constructor runs. The null branch of the ternary is unreachable.
		/// </summary>
		internal PyDelTPrimaryDotName(PyTPrimaryDotName tPrimaryDotName)
			: this(MemberValidation(tPrimaryDotName) ? tPrimaryDotName : null, 0)
		{
		}
		
		/// <summary>
		/// Either throws ArgumentNullException naming "TPrimaryDotName" or returns true.
		/// </summary>
		private static bool MemberValidation(PyTPrimaryDotName tPrimaryDotName)
		{
			string emptyMember = tPrimaryDotName == null ? "TPrimaryDotName" : null;
			if (emptyMember != null) throw new System.ArgumentNullException(emptyMember, "PyDelTPrimaryDotName must not contain null members.");

			return true;
		}

		/// <summary>
		/// Stores the child unchecked; the int argument only separates this overload from the
		/// validating one.
		/// </summary>
		protected PyDelTPrimaryDotName(PyTPrimaryDotName tPrimaryDotName, int __filler)
			: base(0)
		{
			TPrimaryDotName = tPrimaryDotName;
		}
		
		/// <summary>
		/// Adds a source location to the validated construction path.
		/// </summary>
		internal PyDelTPrimaryDotName(PyTPrimaryDotName tPrimaryDotName, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(tPrimaryDotName) ? tPrimaryDotName : null)
		{
		}
		
		/// <summary>
		/// Passes false as the error flag, so nodes made here are not error nodes.
		/// </summary>
		protected PyDelTPrimaryDotName(ref Zenletia.Common.AST.LocationInfo locationInfo, PyTPrimaryDotName tPrimaryDotName)
			: base(ref locationInfo, false)
		{
			TPrimaryDotName = tPrimaryDotName;
		}
		
		/// <summary>
		/// None of these remaining constructors sets TPrimaryDotName, so it is null on the nodes
		/// they create. The location-only overload always marks the node as an error.
		/// </summary>
		protected PyDelTPrimaryDotName(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		protected internal PyDelTPrimaryDotName(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text) { }
		
		protected internal PyDelTPrimaryDotName(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		protected PyDelTPrimaryDotName(Zenletia.Common.AST.PlainAtom node)
			: base(node) { }
			
		protected override int AstType
		{
			get
			{
				return PyConstants.DelTPrimaryDotName;
			}
		}
		
		/// <summary>
		/// Only index 0 is accepted, in line with SlotCount returning 1; any other index throws
		/// ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			if (index == 0) return slot.Fill(TPrimaryDotName);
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
		/// Lazily creates a single NodeFactory and hands back that same instance on every later
		/// call.
		/// </summary>
		public static Zenletia.Common.AST.Factory<PyDelTPrimaryDotName, PyDelTPrimaryDotName.Builder> Factory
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
		/// Forwards tPrimary and dotName to the child's Copy, wraps the result through PyEmit, and
		/// records the clone with TrackCopy.
		/// </summary>
		public PyDelTPrimaryDotName Copy(PyTPrimary tPrimary = null, PyDotName dotName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var clone = Miberia.Python.AST.PyEmit.Instance.CreateDelTPrimaryDotName(TPrimaryDotName.Copy(tPrimary, dotName, trackerTokenSource));
			TrackCopy(clone, trackerTokenSource);
			return clone;
		}

		/// <summary>
		/// Produces a new node from ctx.Apply on the only child.
		/// </summary>
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
			=> Miberia.Python.AST.PyEmit.Instance.CreateDelTPrimaryDotName(
				ctx.Apply(TPrimaryDotName)
			);
		
		private class NodeFactory : Zenletia.Common.AST.Factory<PyDelTPrimaryDotName, PyDelTPrimaryDotName.Builder>
		{
			protected override PyDelTPrimaryDotName CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new PyDelTPrimaryDotName(ref location);
			}
			
			protected override PyDelTPrimaryDotName CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new PyDelTPrimaryDotName(text);
			}

			public override PyDelTPrimaryDotName.Builder CreateBuilder(PyDelTPrimaryDotName node)
			{
				return new PyDelTPrimaryDotName.Builder(node);
			}
		}

		/// <summary>
		/// Registered through MEF as an ISerializerDelegate, with Key returning uniqueKey. The
		/// single child is written and read at the same position.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyDelTPrimaryDotName>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			
			protected override void WriteChildren(PyDelTPrimaryDotName node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.TPrimaryDotName);
			}
			
			/// <summary>
			/// Goes through the int-filler constructor, so MemberValidation does not run on
			/// deserialized children.
			/// </summary>
			protected override PyDelTPrimaryDotName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				var obj = new PyDelTPrimaryDotName((PyTPrimaryDotName)ctx.Read(), 0);
				return obj;
			}
		}
		
		private const long uniqueKey = 637818994579551116L;
		
		public class Builder : Zenletia.Common.AST.CompoundBuilder<PyDelTPrimaryDotName>
		{
			/// <summary>
			/// Seeds the member from origin when one is given, and leaves it unset otherwise.
			/// </summary>
			public Builder(PyDelTPrimaryDotName origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					tPrimaryDotName.Value = origin.TPrimaryDotName;
				}
			}
			
			public override int TypeId
			{
				get
				{
					return PyConstants.DelTPrimaryDotName;
				}
			}
			
			private Zenletia.Common.AST.BaseBuilder.Member<PyTPrimaryDotName> tPrimaryDotName;
			public PyTPrimaryDotName TPrimaryDotName
			{
				get
				{
					return tPrimaryDotName.Value;
				}
				set
				{
					// A null value throws at once instead of being stored.
					tPrimaryDotName.SetValue(value ?? throw new System.ArgumentNullException("value", "TPrimaryDotName value can't be null."), this);
				}
			}
			
			/// <summary>
			/// Passes the member field by reference to IBaseBuilder.GetBuilder. The parameterless
			/// overload below uses PyTPrimaryDotName.Factory as the factory.
			/// </summary>
			public TBuilder GetTPrimaryDotNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyTPrimaryDotName
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.tPrimaryDotName);
			}
			public PyTPrimaryDotName.Builder GetTPrimaryDotNameBuilder()
			{
				return GetTPrimaryDotNameBuilder(PyTPrimaryDotName.Factory);
			}

			public void SetTPrimaryDotNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyTPrimaryDotName
			{
				tPrimaryDotName.SetBuilder(builder, this);
			} 
			
			/// <summary>
			/// The lambda returns the field by reference, so reads and writes through the proxy hit
			/// this builder's own member.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<PyTPrimaryDotName> GetTPrimaryDotNameSlot()
			{
				return CreateMemberProxy(this, (PyDelTPrimaryDotName.Builder builder) => ref builder.tPrimaryDotName);
			}
			/// <summary>
			/// Turns an ArgumentNullException raised while building into the exception from
			/// GetMissingMemberException.
			/// </summary>
			protected override PyDelTPrimaryDotName BuildImpl()
			{
				try
				{
					return Miberia.Python.AST.PyEmit.Instance.DelTPrimaryDotName(tPrimaryDotName.GetValue());
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
