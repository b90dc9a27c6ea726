/*
 * Supplies the factory, builder, serializer, slot access, copying and rewriting for the
 * OraInmemoryNoMemcompress node, whose two children are the No keyword and the Memcompress
 * keyword. The factory hands out error nodes and builders. A builder with an origin copies that
 * origin; without one it asks OraEmit for a fresh node. The serializer writes No then Memcompress
 * and reads them back in that same order, so the two methods must change together. GetSlot,
 * SlotCount, Copy and Replace all walk the children in the order No, Memcompress.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using PlainAtom = Zenletia.Common.AST.PlainAtom;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// ast node tag for <c>OraInmemoryNoMemcompress</c> kind.
	/// </summary>
	public partial class OraInmemoryNoMemcompress : OraCompound
	{
		/// <summary>
		/// the node kind label.
		/// </summary>
		public const string NodeName = "InmemoryNoMemcompress";
		/// <summary>
		/// field storage, for the <see cref="No" /> property.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword No;
		/// <summary>
		/// field storage, for the <see cref="Memcompress" /> property.
		/// </summary>
		public readonly OraKeyword Memcompress;

		#region st: NodeFactory implementation
		/// <summary>
		/// get the <see cref="OraInmemoryNoMemcompress"/> factory instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraInmemoryNoMemcompress, OraInmemoryNoMemcompress.Builder> Factory
		{
			// The NodeFactory is created on first access, and the same instance is returned
			// afterward.
			get { return factory ?? (factory = new NodeFactory()); }
		}
	
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraInmemoryNoMemcompress, OraInmemoryNoMemcompress.Builder>
		{
			protected override OraInmemoryNoMemcompress CreateErrorNode(ref LocationInfo location)
			{
				return new OraInmemoryNoMemcompress(ref location);
			}

			protected override OraInmemoryNoMemcompress CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraInmemoryNoMemcompress(text);
			}

			public override OraInmemoryNoMemcompress.Builder CreateBuilder(OraInmemoryNoMemcompress node)
			{
				return new OraInmemoryNoMemcompress.Builder(node);
			}
		}
	
		#endregion st: NodeFactory implementation
		#region st: NodeSerializer implementation
		/// <summary>
		/// A builder class for <see cref="OraInmemoryNoMemcompress"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraInmemoryNoMemcompress>
		{
			public Builder(OraInmemoryNoMemcompress origin = null)
			: base(origin)
			{
			}
		
			public override int TypeId { get { return OraConstants.InmemoryNoMemcompress; } }
			
			protected override OraInmemoryNoMemcompress BuildImpl()
			{
				if (Origin != null)
				{
					// It's already created.
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					// Only Comments is passed, because this builder holds no child values of its
					// own. An ArgumentNullException from the call is rethrown as the exception
					// that GetMissingMemberException builds from it.
					return OraEmit.Instance.InmemoryNoMemcompress(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
			
		}
		
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraInmemoryNoMemcompress>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(OraInmemoryNoMemcompress node, SerializerContext ctx)
			{
				ctx.Write(node.No);
				ctx.Write(node.Memcompress);
			}
			
			protected override OraInmemoryNoMemcompress CreateObject(SerializerContext ctx)
			{
				// Uses the constructor with the int filler, which stores the values as read and
				// skips the null checks of the validating constructors. The two casts must follow
				// the order used in WriteChildren.
				return new OraInmemoryNoMemcompress(
					(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read()
					, (OraKeyword)ctx.Read()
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
		/// Returned as this node's serializer Key; changing it changes the key that Serializer
		/// reports.
		/// </summary>
		private const long uniqueKey = 639276723778750601L;
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.InmemoryNoMemcompress; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is No and index 1 is Memcompress, which matches SlotCount of 2. Any other
			// index, such as 2 or -1, throws ArgumentException.
			switch (index)
			{
				case 0:
					return slot.Fill(No);
				case 1:
					return slot.Fill(Memcompress);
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
		public OraInmemoryNoMemcompress Copy(
		ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The copy takes the current No and Memcompress unchanged. TrackCopy then links it to
			// the token source, which defaults to null.
			var copy = OraEmit.Instance.CreateInmemoryNoMemcompress(
				No
				, Memcompress
				);

			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply in slot order before a new node is built from the
			// results.
			return OraEmit.Instance.CreateInmemoryNoMemcompress(
				ctx.Apply(No)
				, ctx.Apply(Memcompress)
				);
		}
	
		#endregion rt | cs | st: Copy, Replace, GetSlot implementation
	}
}
