/*
 * Defines a syntax-tree node whose only child is a Header keyword, used as an external-table
 * format option. The public constructors reject a null keyword. The single slot, Replace and the
 * Serializer all use that child. Copy and the Builder have no editable members, so a rebuild
 * either duplicates an origin or asks GPEmit for a new node carrying the builder's comments.
 */
#nullable disable
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.GP.Sql.Ast
{
	public class GPFormatHeader : GPExternalTableFormatOption
    {
        public readonly GPKeyword Header;

		public const string NodeName = "FormatHeader";
		private static NodeFactory factory;

		/// <summary>
		/// The validated constructor throws ArgumentNullException naming "Header" when the keyword
		/// is null. Otherwise it forwards the keyword to the storing constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPFormatHeader(GPKeyword header) : this(MemberValidation(header) ? header : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(GPKeyword header)
		{
			var memberName = header == null ? "Header" : null;
			if (memberName != null)
				throw new ArgumentNullException(memberName, "GPFormatHeader must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated storing constructor. The Serializer relies on it to rebuild nodes exactly as
		/// they were written.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPFormatHeader(GPKeyword header, int __filler) : base(0)
		{
			Header = header;
		}

		[ExcludeFromCodeCoverage]
		internal GPFormatHeader(GPKeyword header, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(header) ? header : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected GPFormatHeader(ref LocationInfo locationInfo, GPKeyword header) : base(ref locationInfo, false)
		{
			Header = header;
		}

		/// <summary>
		/// The error-node constructors below leave Header null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPFormatHeader(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal GPFormatHeader(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal GPFormatHeader(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected GPFormatHeader(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return GPConstants.FormatHeader; } }

		/// <summary>
		/// Index 0 returns Header and any other index throws, which matches a SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Header);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		public static Factory<GPFormatHeader, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Takes no member arguments because Header is the only child, so the copy always reuses
		/// the same keyword and differs from the source only in being a new tracked node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public GPFormatHeader Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = GPEmit.Instance.CreateFormatHeader(
                    Header);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Unlike Copy, this lets the replacer substitute the Header keyword itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return GPEmit.Instance.CreateFormatHeader(
                    ctx.Apply(Header));
		}

		[ExcludeFromCodeCoverage]
		private sealed class NodeFactory : Factory<GPFormatHeader, Builder>
		{
			protected override GPFormatHeader CreateErrorNode(ref LocationInfo location)
			{
				return new GPFormatHeader(ref location);
			}

			protected override GPFormatHeader CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPFormatHeader(text);
			}

			public override Builder CreateBuilder(GPFormatHeader node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPFormatHeader>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(GPFormatHeader node, SerializerContext ctx)
			{
				ctx.Write(node.Header);
			}

			/// <summary>
			/// Reads back the one child written by WriteChildren and skips the null check.
			/// </summary>
			protected override GPFormatHeader CreateObject(SerializerContext ctx)
			{
				return new GPFormatHeader((GPKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<GPFormatHeader>
		{
			/// <summary>
			/// No members are seeded from the origin, since none can be edited. The origin only
			/// decides how BuildImpl builds the node.
			/// </summary>
			public Builder(GPFormatHeader origin = null) : base(origin) 
			{ 
			}

			public override int TypeId { get { return GPConstants.FormatHeader; } }

			/// <summary>
			/// With an origin, the result is a tracked copy of it. Without one, GPEmit supplies the
			/// node and only the builder's Comments are passed in. Any ArgumentNullException from
			/// GPEmit is turned into a missing-member error.
			/// </summary>
			protected override GPFormatHeader BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
                        CopyTrackerToken);
				}
				try
				{
					return GPEmit.Instance.FormatHeader(
                        Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

        private const long uniqueKey = 639276723827938372L;
	}
}
