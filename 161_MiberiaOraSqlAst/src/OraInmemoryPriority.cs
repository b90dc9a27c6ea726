/*
 * Supplies the factory, builder, serializer, slot access, copying and rewriting for
 * OraInmemoryPriority, a node whose children are the Priority keyword and a Keyword of type
 * OraCriticalHighLowMediumNoneKeyword. The builder exposes only Keyword. With an origin it copies
 * that node, keeping its Priority and swapping in the builder's Keyword; without one it passes the
 * Keyword and Comments to OraEmit. The serializer writes Priority then Keyword and reads them back
 * in the same order, and GetSlot and Replace use that order too.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using SnowFlake.Common.Script.Ast;
using PlainAtom = Zenletia.Common.AST.PlainAtom;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// ast node tag for <c>OraInmemoryPriority</c> kind.
	/// </summary>
	public partial class OraInmemoryPriority : OraCompound
	{
		/// <summary>
		/// the node kind label.
		/// </summary>
		public const string NodeName = "InmemoryPriority";
		/// <summary>
		/// field storage, for the <see cref="Priority" /> property.
		/// </summary>
		public readonly OraKeyword Priority;
		/// <summary>
		/// field storage, for the <see cref="Keyword" /> property.
		/// </summary>
		public readonly OraCriticalHighLowMediumNoneKeyword Keyword;

		#region st: NodeFactory implementation
		/// <summary>
		/// get the <see cref="OraInmemoryPriority"/> factory instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraInmemoryPriority, OraInmemoryPriority.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
	
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraInmemoryPriority, OraInmemoryPriority.Builder>
		{
			protected override OraInmemoryPriority CreateErrorNode(ref LocationInfo location)
			{
				return new OraInmemoryPriority(ref location);
			}

			protected override OraInmemoryPriority CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraInmemoryPriority(text);
			}

			public override OraInmemoryPriority.Builder CreateBuilder(OraInmemoryPriority node)
			{
				return new OraInmemoryPriority.Builder(node);
			}
		}
	
		#endregion st: NodeFactory implementation
		#region st: NodeSerializer implementation
		/// <summary>
		/// A builder class for <see cref="OraInmemoryPriority"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraInmemoryPriority>
		{
			/// <summary>
			/// backing store for <see cref="Keyword"/> property.
			/// </summary>
			private OraCriticalHighLowMediumNoneKeyword keyword;

			public Builder(OraInmemoryPriority origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					// Priority has no builder field; on the origin path, Copy carries it over.
					keyword = origin.Keyword;
				}
			}
		
			public override int TypeId { get { return OraConstants.InmemoryPriority; } }
			public OraCriticalHighLowMediumNoneKeyword Keyword
			{
				get { return keyword; }
				set
				{
					// A null Keyword is rejected only when there is no origin. With an origin,
					// null is allowed and makes Copy keep the origin's Keyword.
					if (Origin == null && value == null)
						throw new System.ArgumentNullException("value", "Keyword value can't be null.");
					keyword = value;
					SetModified();
				}
			}
			
			protected override OraInmemoryPriority BuildImpl()
			{
				if (Origin != null)
				{
					// It's already created.
					var x =	Origin;
					// keyword is the origin's own Keyword unless the setter changed it, so an
					// untouched builder yields a copy with both children unchanged.
					return x.Copy(keyword
					, CopyTrackerToken);
				}
				try
				{
					// Priority is not among the arguments here. An ArgumentNullException from the
					// call is rethrown as the exception that GetMissingMemberException builds.
					return OraEmit.Instance.InmemoryPriority(keyword, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
			
		}
		
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraInmemoryPriority>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(OraInmemoryPriority node, SerializerContext ctx)
			{
				ctx.Write(node.Priority);
				ctx.Write(node.Keyword);
			}
			
			protected override OraInmemoryPriority CreateObject(SerializerContext ctx)
			{
				// The casts follow the order of WriteChildren, Priority then Keyword. The filler
				// constructor stores the values without the null checks.
				return new OraInmemoryPriority(
					(OraKeyword)ctx.Read()
					, (OraCriticalHighLowMediumNoneKeyword)ctx.Read()
					, 0);
			}
		}
		
		#endregion st: NodeSerializer implementation
		#region rt | cs | st: NodeConstructor implementation
		/// <summary>
		/// field storage for the <see cref="Factory" /> property.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer Key; changing it changes the key that Serializer reports.
		/// </summary>
		private const long uniqueKey = 639276723778753593L;
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.InmemoryPriority; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is Priority and index 1 is Keyword, in line with SlotCount of 2. Any other
			// index throws ArgumentException.
			switch (index)
			{
				case 0:
					return slot.Fill(Priority);
				case 1:
					return slot.Fill(Keyword);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
	
		#endregion rt | cs | st: NodeConstructor implementation
		#region rt | cs | st: Copy, Replace, GetSlot implementation
		/// <summary>
		/// Create a copy of the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraInmemoryPriority Copy(
		OraCriticalHighLowMediumNoneKeyword keyword = null
		, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The copy always keeps the current Priority, and Keyword is replaced only by a
			// non-null argument. So Copy() with no arguments duplicates the node with both
			// children as they are.
			var copy = OraEmit.Instance.CreateInmemoryPriority(
				Priority
				, keyword == null ? Keyword : keyword
				);

			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateInmemoryPriority(
				ctx.Apply(Priority)
				, ctx.Apply(Keyword)
				);
		}
	
		#endregion rt | cs | st: Copy, Replace, GetSlot implementation
	}
}
