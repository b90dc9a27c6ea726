/*
 * Represents a syntax-tree node built from two required keyword tokens, No and Range, followed by
 * an optional OrUnknown part held in an Option. The validating constructors reject a null No or
 * Range but accept an empty OrUnknown; the protected ones assign directly and serve
 * deserialization and error nodes. GetSlot exposes the three children in order, and the nested
 * Serializer writes and reads them in that same order. Copy and Replace emit new nodes through
 * TdEmit.Instance. The nested Builder tracks only OrUnknown, either as a value or as a nested
 * builder, and at build time prefers the nested builder's result.
 */
using System;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
#pragma warning disable 1591

	public class TdNoRange : TdCompound {

		public readonly SqlKeyword No;
		public readonly SqlKeyword Range;
		/// <summary>
		/// Optional child: an Option without a value means the part is absent, and MemberValidation
		/// does not check it.
		/// </summary>
		public readonly Option<TdOrUnknownCommaUnknown> OrUnknown;

		public const string NodeName = "NoRange";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723624146257L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdNoRange(SqlKeyword no, SqlKeyword range, Option<TdOrUnknownCommaUnknown> orUnknown)
			: this(MemberValidation(no, range) ? no : null, range, orUnknown, 0)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword no, SqlKeyword range)
		{
			// No is tested before Range, so if both are null the exception names No.
			var failedParam = no == null ? "No" : range == null ? "Range" : null;
			if (failedParam != null)
			{
				throw new ArgumentNullException(failedParam, "TdNoRange must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// No validation here. The int argument only separates this overload, and the Serializer
		/// passes 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdNoRange(SqlKeyword no, SqlKeyword range, Option<TdOrUnknownCommaUnknown> orUnknown, int __filler)
			: base(0)
		{
			No = no;
			Range = range;
			OrUnknown = orUnknown;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdNoRange(SqlKeyword no, SqlKeyword range, Option<TdOrUnknownCommaUnknown> orUnknown, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(no, range) ? no : null, range, orUnknown)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdNoRange(ref LocationInfo locationInfo, SqlKeyword no, SqlKeyword range, Option<TdOrUnknownCommaUnknown> orUnknown)
			: base(ref locationInfo, false)
		{
			No = no;
			Range = range;
			OrUnknown = orUnknown;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdNoRange(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdNoRange(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Passes true as isError and sets no members; NodeFactory uses it for error nodes at a
		/// location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdNoRange(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdNoRange(PlainAtom node) : base(node) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.NoRange; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
		case 0: return slot.Fill(No);
		case 1: return slot.Fill(Range);
		// The Option fills slot 2 itself, so the node never unwraps the optional child here.
		case 2: return OrUnknown.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Three slots, matching cases 0 to 2 of GetSlot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdNoRange, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdNoRange Copy(Option<TdOrUnknownCommaUnknown>? orUnknown = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateNoRange(No, Range, orUnknown ?? OrUnknown);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// ctx.Apply runs over all three children, the optional one included.
			return TdEmit.Instance.CreateNoRange(ctx.Apply(No), ctx.Apply(Range), ctx.Apply(OrUnknown));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdNoRange, Builder>
		{
			protected override TdNoRange CreateErrorNode(ref LocationInfo location)
			{
				return new TdNoRange(ref location);
			}
			protected override TdNoRange CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdNoRange(text);
			}
			public override Builder CreateBuilder(TdNoRange node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
		internal class Serializer : CompoundSerializer<TdNoRange>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdNoRange node, SerializerContext ctx)
			{
				ctx.Write(node.No);
				ctx.Write(node.Range);
				// The Option writes itself third, and CreateObject reads it back with Option.Read
				// in the same position.
				node.OrUnknown.Serialize(ctx);
			}
			protected override TdNoRange CreateObject(SerializerContext ctx)
			{
				return new TdNoRange(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					Option<TdOrUnknownCommaUnknown>.Read(ctx),
					 0);
			}
		}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdNoRange>
		{
			/// <summary>
			/// Holds either a plain OrUnknown value or a nested builder for it; BuildImpl uses the
			/// builder's result when there is one.
			/// </summary>
			Member<TdOrUnknownCommaUnknown> orUnknown;
			public Builder(TdNoRange origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Only a present OrUnknown is copied in, so an origin without one leaves the
					// member unset.
					if (origin.OrUnknown.HasValue)
					{
					orUnknown.Value = origin.OrUnknown.Value;
					}
				}
			}

			public override int TypeId { get { return TdConstants.NoRange; } }

			public TdOrUnknownCommaUnknown OrUnknown
			{
				get{ return orUnknown.Value; }
				set
				{
					orUnknown.SetValue(value, this);
				}
			}

			public TBuilder GetOrUnknownBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdOrUnknownCommaUnknown where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The member is passed by ref, so GetBuilder works on this field and not on a copy
				// of it.
				return GetBuilder(factory, ref this.orUnknown);
			}

			public void SetOrUnknownBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdOrUnknownCommaUnknown
			{
				this.orUnknown.SetBuilder(builder, this);
			}

			public MemberProxy<TdOrUnknownCommaUnknown> GetOrUnknownSlot()
			{
				// The lambda returns the field by reference, giving the proxy access to the
				// builder's own member rather than a copy.
				return CreateMemberProxy<Builder, TdOrUnknownCommaUnknown>(this, (builder) => ref builder.orUnknown);
			}

			protected override TdNoRange BuildImpl()
			{
				// With an origin, the nested builder's result, or else the stored value, is
				// wrapped with Option.New and handed to Copy, so No and Range come from the
				// origin.
				if (Origin != null)
					return Origin.Copy(Option.New(orUnknown.Builder?.Build() ?? orUnknown.Value), CopyTrackerToken);
				try
				{
					// Without an origin, only OrUnknown and Comments are passed to
					// TdEmit.Instance.NoRange.
					return TdEmit.Instance.NoRange(
						orUnknown.Builder?.Build() ?? orUnknown.Value,
						Comments);
				}
				catch (ArgumentNullException e)
				{
					// A null-argument failure while emitting surfaces as the base builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
