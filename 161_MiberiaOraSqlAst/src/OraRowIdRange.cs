/*
 * Represents a syntax-tree node that pairs a Rowid keyword with a Range keyword, constructed the
 * same way as the other compound nodes. Internal constructors reject null members, the filler and
 * location overloads skip that check, and the error constructors leave both members null. GetSlot
 * and the Serializer both handle Rowid before Range. The Builder keeps no member state of its own,
 * so it can only reproduce its origin through Copy or call OraEmit with the builder's comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;


using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraRowIdRange : OraCompound
	{
		public readonly OraKeyword Rowid;
		public readonly SqlKeyword Range;
		public const string NodeName = "RowIdRange";

		[ExcludeFromCodeCoverage]
		internal OraRowIdRange(OraKeyword rowid, SqlKeyword range) 
			: this((MemberValidation(rowid, range) ? rowid : null), range, 0)
		{ 
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword rowid, SqlKeyword range)
		{
			// Rowid is checked first, so when both members are null the exception names "Rowid".
			var param = rowid == null ? "Rowid" : range == null ? "Range" : null;
			if (param != null)
			{
				throw new ArgumentNullException(param, $"{nameof(OraRowIdRange)} must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// __filler only distinguishes this unchecked overload, which the Serializer uses when
		/// recreating nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRowIdRange(OraKeyword rowid, SqlKeyword range, int __filler) 
			: base(0)
		{
			this.Rowid = rowid; ;
			this.Range = range; ;
		}

		[ExcludeFromCodeCoverage]
		internal OraRowIdRange(OraKeyword rowid, SqlKeyword range, ref LocationInfo locationInfo) 
			: this(ref locationInfo, (MemberValidation(rowid, range) ? rowid : null), range)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraRowIdRange(ref LocationInfo locationInfo, OraKeyword rowid, SqlKeyword range) 
			: base(ref locationInfo, false)
		{
			this.Rowid = rowid; ;
			this.Range = range; ;
		}

		[ExcludeFromCodeCoverage]
		protected OraRowIdRange(ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraRowIdRange(Sequence<PlainAtom> text) 
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraRowIdRange(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraRowIdRange(PlainAtom node) 
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType  { get { return OraConstants.RowIdRange; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Both members are cast to Atom to select that Fill overload. Slot 0 is Rowid and
				// slot 1 is Range, matching SlotCount 2, and any other index throws
				// ArgumentException.
				case 0: return slot.Fill((Atom)Rowid);
				case 1: return slot.Fill((Atom)Range);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		[ExcludeFromCodeCoverage]
		public new static Zenletia.Common.AST.Factory<OraRowIdRange, Builder> Factory 
		{ 
			get { return factory ?? (factory = new NodeFactory()); } 
		}

		/// <summary>
		/// Takes no member arguments, so the copy always has the same Rowid and Range; only the
		/// tracker link is new.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraRowIdRange Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateRowIdRange(this.Rowid, this.Range);
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the replacer context to both keywords and rebuilds the node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateRowIdRange(ctx.Apply(Rowid), ctx.Apply(Range));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraRowIdRange, Builder>
		{
			protected override OraRowIdRange CreateErrorNode(ref LocationInfo location)
			{
				return new OraRowIdRange(ref location);
			}

			protected override OraRowIdRange CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraRowIdRange(text);
			}

			public override Builder CreateBuilder(OraRowIdRange node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// This value is returned as this Serializer's Key.
		/// </summary>
		const long uniqueKey = 639276723780644692L;
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraRowIdRange>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraRowIdRange node, SerializerContext ctx)
			{
				// The members are written in the order CreateObject reads them back: Rowid, then
				// Range.
				ctx.Write(node.Rowid);
				ctx.Write(node.Range);
			}

			protected override OraRowIdRange CreateObject(SerializerContext ctx)
				=> new OraRowIdRange((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraRowIdRange>
		{
			/// <summary>
			/// The builder stores only the origin and has no properties for Rowid or Range.
			/// </summary>
			public Builder(OraRowIdRange origin = null) : base(origin)
			{
			}
				
			public override int TypeId => OraConstants.RowIdRange;
			protected override OraRowIdRange BuildImpl()
			{
				// With an origin, the result is an unchanged copy of it, linked through
				// CopyTrackerToken.
				if (base.Origin != null)
				{
					return base.Origin.Copy(
						CopyTrackerToken);
				}
				// Without an origin, only base.Comments is passed to OraEmit, and any
				// ArgumentNullException is rethrown as the builder's missing-member exception.
				try
				{
					return OraEmit.Instance.RowIdRange(
						base.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}

		}
	}
}
