/*
 * Defines a syntax-tree node that carries one keyword for the dimension form of a cell unique
 * mode, together with its factory, serializer and builder. The validating constructors reject a
 * null keyword before chaining to the protected constructors that store it; error-node
 * constructors keep only a location or raw text. The keyword is the node's only slot, and Copy,
 * Replace and the Serializer each pass that one child through OraEmit or the serializer context.
 * The Builder has no members of its own: it either copies its origin or asks OraEmit for a node
 * using only the comments.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class OraCellUniqueDimension : OraCompound, IOraCellUniqueMode
	{
		/// <summary>
		/// The only child; it is null only on nodes built by the location, text or atom
		/// constructors.
		/// </summary>
		public readonly OraKeyword Dimension;
		
		public const string NodeName = "CellUniqueDimension";
		
		private const long uniqueKey = 639276723780656720L;
		
		/// <summary>
		/// The validation runs in the initializer, so a null dimension throws ArgumentNullException
		/// naming Dimension before any base constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCellUniqueDimension(OraKeyword dimension)
			: this(MemberValidation(dimension) ? dimension : null, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword dimension)
		{
			string __missingMember = null;
			__missingMember = dimension == null ? "Dimension" : __missingMember;
			if (__missingMember != null)
				throw new ArgumentNullException(__missingMember, "OraCellUniqueDimension must not contain null members.");
			return true;
		}
		
		#pragma warning disable 169,1591
		/// <summary>
		/// Overload that does not validate; the int only keeps its signature apart from the
		/// validating constructor, and the serializer passes 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCellUniqueDimension(OraKeyword dimension, int __filler)
			: base(0)
		{
			Dimension = dimension;
		}
		#pragma warning restore 169,1591
		
		[ExcludeFromCodeCoverage]
		internal OraCellUniqueDimension(OraKeyword dimension, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(dimension) ? dimension : null)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraCellUniqueDimension(ref LocationInfo locationInfo, OraKeyword dimension)
			: base(ref locationInfo, false)
		{
			Dimension = dimension;
		}
		
		/// <summary>
		/// isError lets a subclass record a location and choose the error flag; Dimension is not
		/// set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCellUniqueDimension(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}
		
		[ExcludeFromCodeCoverage]
		protected internal OraCellUniqueDimension(Sequence<PlainAtom> text)
			: base(text) { }
		
		[ExcludeFromCodeCoverage]
		protected internal OraCellUniqueDimension(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}
		
		[ExcludeFromCodeCoverage]
		protected OraCellUniqueDimension(PlainAtom node)
			: base(node) { }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.CellUniqueDimension; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the only slot, which matches SlotCount of 1; any other index throws.
			if (index == 0)
				return slot.Fill(Dimension);
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		
		static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static new Factory<OraCellUniqueDimension, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraCellUniqueDimension, Builder>
		{
			protected override OraCellUniqueDimension CreateErrorNode(ref LocationInfo location)
			{
				return new OraCellUniqueDimension(ref location);
			}
			
			protected override OraCellUniqueDimension CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCellUniqueDimension(text);
			}
			
			public override Builder CreateBuilder(OraCellUniqueDimension node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Copy takes no member arguments, so the result always carries this node's Dimension
		/// keyword; the new node is then handed to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCellUniqueDimension Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var r_ = OraEmit.Instance.CreateCellUniqueDimension(this.Dimension);
			TrackCopy(r_, trackerTokenSource);
			return r_;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Applies the replacer context to the keyword and rebuilds the node from the result.
			return OraEmit.Instance.CreateCellUniqueDimension(ctx.Apply(Dimension));
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCellUniqueDimension>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// Writes one child, and CreateObject reads it back and casts it to OraKeyword.
			/// </summary>
			protected override void WriteChildren(OraCellUniqueDimension node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Dimension);
			}
			
			protected override OraCellUniqueDimension CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraCellUniqueDimension((OraKeyword) ctx.Read(), 0);
			}
		}
				
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraCellUniqueDimension>
		{
			/// <summary>
			/// The builder copies nothing from the origin, because it has no settable members.
			/// </summary>
			public Builder(OraCellUniqueDimension origin = null)
				: base(origin)
			{
			}
			public override int TypeId { get { return OraConstants.CellUniqueDimension; } }
		
			/// <summary>
			/// With an origin, the origin is copied with the builder's tracker token; otherwise
			/// OraEmit is called with only the Comments, and an ArgumentNullException becomes a
			/// missing-member exception.
			/// </summary>
			protected override OraCellUniqueDimension BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.CellUniqueDimension(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
			
		}
	}
}
