/*
 * Represents a Python break statement as a syntax node whose single child is the break keyword.
 * Validating internal constructors reject a null keyword, and protected ones assign it directly or
 * create error nodes. The node exposes one slot to tree walkers, copies and replaces itself
 * through PyEmit, and its serializer writes and reads just the keyword. Its Builder holds no
 * members, so building only copies an origin or asks PyEmit for a new node.
 */
namespace Miberia.Python.AST
{
	using AST = Zenletia.Common.AST;
	using System;
	using System.ComponentModel.Composition;
	using Serialization = Zenletia.Common.Serialization;
	using Tools = Zenletia.Common.Tools;
	using System.Diagnostics.CodeAnalysis;
	
	public class PyBreak : PySmallStat
	{
		public readonly PyKeyword Break;
		
		public const string NodeName = "Break";
		
		private static PyBreak.NodeFactory factory;
		
		private const long uniqueKey = 636625024530189108;
		
		/// <summary>
		/// MemberValidation throws on a null keyword or returns true, so this conditional never
		/// yields null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyBreak(PyKeyword @break)
			: this(MemberValidation(@break) ? @break : null, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword @break)
		{
			// Reports NodeName as the parameter name; its value "Break" matches the member name.
			string memberName = @break == null ? NodeName : null;
			
			if (memberName != null)
				throw new ArgumentNullException(memberName, "PyBreak must not contain null members.");
			
			return true;
		}
		
		/// <summary>
		/// Unchecked assignment used by deserialization; the int only separates this overload from
		/// the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyBreak(PyKeyword @break, int __filler)
			: base(0)
		{
			this.Break = @break;
		}
		
		[ExcludeFromCodeCoverage]
		internal PyBreak(PyKeyword @break, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@break) ? @break : null)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyBreak(ref Zenletia.Common.AST.LocationInfo locationInfo, PyKeyword @break)
			: base(ref locationInfo, false)
		{
			this.Break = @break;
		}
		
		/// <summary>
		/// Error constructors leave Break null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyBreak(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyBreak(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyBreak(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyBreak(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.Break; }
		}
		
		/// <summary>
		/// Index 0 is the keyword; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Break);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}
		
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PyBreak,Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// The clone is created from this node's keyword; only the tracker link is added.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyBreak Copy(Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var clone = PyEmit.Instance.CreateBreak(this.Break);
			TrackCopy(clone, trackerTokenSource);
			
			return clone;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Tools.ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateBreak(
				ctx.Apply<PyKeyword>(this.Break));
		}
		
		/// Factory class for PyBreak nodes
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<PyBreak,Builder>
		{
			protected override PyBreak CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new PyBreak(ref location);
			}
			
			protected override PyBreak CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new PyBreak(text);
			}
			
			public override Builder CreateBuilder(PyBreak node)
			{
				return new Builder(node);
			}
		}
		
		[Export(typeof(Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyBreak>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			
			/// <summary>
			/// Writes only the keyword, and CreateObject reads exactly one value back.
			/// </summary>
			protected override void WriteChildren(PyBreak node, Serialization.SerializerContext ctx)
			{
				ctx.Write<PyKeyword>(node.Break);
			}
			
			protected override PyBreak CreateObject(Serialization.SerializerContext ctx)
			{
				PyBreak result = new PyBreak(
					(PyKeyword)ctx.Read(),
					0);
				
				return result;
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<PyBreak>
		{
			public Builder(PyBreak origin = null)
				: base(origin)
			{
				// Nothing is copied from the origin, because building takes the keyword from the
				// origin directly.
				if (origin != null)
				{
				}
			}
			
			public override int TypeId
			{
				get { return PyConstants.Break; }
			}
			
			/// <summary>
			/// With an origin, building returns a tracked copy of it; otherwise PyEmit creates a
			/// new break carrying the builder's comments, and an ArgumentNullException is rethrown
			/// through GetMissingMemberException.
			/// </summary>
			protected override PyBreak BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(this.CopyTrackerToken);
				
				try
				{
					return PyEmit.Instance.Break(this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
