/*
 * Represents a syntax-tree node pairing a required comma punctuator with a required
 * NoRangeOrUnknow child, a Choice between a TdNoRange node and a SqlKeyword. The validating
 * constructors reject a null comma or a Choice whose Value is null; the protected constructors
 * assign directly and serve deserialization and error nodes. GetSlot exposes the comma and then
 * the Choice, and the Serializer writes and reads them in that order. Copy and Replace emit new
 * nodes through TdEmit.Instance. The nested Builder holds the Choice either as a value or through
 * a lazily created ChoiceBuilder, and builds from the ChoiceBuilder when one exists.
 */
using System;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
#pragma warning disable 1591

	public class TdNoRangeUnknown : TdCompound {

		public readonly SqlPunctuator Comma;
		public readonly Choice<TdNoRange, SqlKeyword> NoRangeOrUnknow;

		public const string NodeName = "NoRangeUnknown";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723624147309L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdNoRangeUnknown(SqlPunctuator comma, Choice<TdNoRange, SqlKeyword> noRangeOrUnknow)
			: this(MemberValidation(comma, noRangeOrUnknow) ? comma : null, noRangeOrUnknow, 0)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator comma, Choice<TdNoRange, SqlKeyword> noRangeOrUnknow)
		{
			// The Choice is checked through its Value, so a Choice holding nothing counts as null.
			// Comma is tested first, so it is named when both are missing.
			var failedParam = comma == null ? "Comma" : noRangeOrUnknow.Value == null ? "NoRangeOrUnknow" : null;
			if (failedParam != null)
			{
				throw new ArgumentNullException(failedParam, "TdNoRangeUnknown must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns without validation. The int argument only selects this overload, and the
		/// Serializer passes 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdNoRangeUnknown(SqlPunctuator comma, Choice<TdNoRange, SqlKeyword> noRangeOrUnknow, int __filler)
			: base(0)
		{
			Comma = comma;
			NoRangeOrUnknow = noRangeOrUnknow;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdNoRangeUnknown(SqlPunctuator comma, Choice<TdNoRange, SqlKeyword> noRangeOrUnknow, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(comma, noRangeOrUnknow) ? comma : null, noRangeOrUnknow)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdNoRangeUnknown(ref LocationInfo locationInfo, SqlPunctuator comma, Choice<TdNoRange, SqlKeyword> noRangeOrUnknow)
			: base(ref locationInfo, false)
		{
			Comma = comma;
			NoRangeOrUnknow = noRangeOrUnknow;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdNoRangeUnknown(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdNoRangeUnknown(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Passes true as isError and sets no members; NodeFactory uses it for error nodes at a
		/// location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdNoRangeUnknown(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdNoRangeUnknown(PlainAtom node) : base(node) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.NoRangeUnknown; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
		case 0: return slot.Fill(Comma);
		// The Choice fills slot 1 itself, whichever alternative it holds.
		case 1: return NoRangeOrUnknow.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdNoRangeUnknown, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdNoRangeUnknown Copy(Choice<TdNoRange, SqlKeyword> noRangeOrUnknow = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A Choice whose Kind equals default, such as the parameter's default, keeps the
			// current child, and any other Choice replaces it. So Copy() keeps both Comma and
			// NoRangeOrUnknow, while Copy(someChoice) swaps only the second child.
			var copy = TdEmit.Instance.CreateNoRangeUnknown(Comma, noRangeOrUnknow.Kind == default ? NoRangeOrUnknow : noRangeOrUnknow);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children go through ctx.Apply, the Choice as a whole.
			return TdEmit.Instance.CreateNoRangeUnknown(ctx.Apply(Comma), ctx.Apply(NoRangeOrUnknow));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdNoRangeUnknown, Builder>
		{
			protected override TdNoRangeUnknown CreateErrorNode(ref LocationInfo location)
			{
				return new TdNoRangeUnknown(ref location);
			}
			protected override TdNoRangeUnknown CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdNoRangeUnknown(text);
			}
			public override Builder CreateBuilder(TdNoRangeUnknown node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
		internal class Serializer : CompoundSerializer<TdNoRangeUnknown>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdNoRangeUnknown node, SerializerContext ctx)
			{
				ctx.Write(node.Comma);
				// The Choice serializes itself after the comma, and CreateObject reads it with
				// Choice.Read in that same order.
				node.NoRangeOrUnknow.Serialize(ctx);
			}
			protected override TdNoRangeUnknown CreateObject(SerializerContext ctx)
			{
				return new TdNoRangeUnknown(
					(SqlPunctuator)ctx.Read(),
					Choice<TdNoRange, SqlKeyword>.Read(ctx),
					 0);
			}
		}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdNoRangeUnknown>
		{
			/// <summary>
			/// Plain value of the child; when BuildImpl finds a ChoiceBuilder, it replaces this
			/// value with the ChoiceBuilder's result.
			/// </summary>
			Choice<TdNoRange, SqlKeyword> noRangeOrUnknow;
			/// <summary>
			/// Created on the first read of NoRangeOrUnknowBuilder and cleared whenever
			/// NoRangeOrUnknow is set.
			/// </summary>
			ChoiceBuilder<TdNoRange, SqlKeyword> noRangeOrUnknowBuilder;
			public Builder(TdNoRangeUnknown origin = null) : base(origin)
			{
				if (origin != null)
				{
						// Copies the origin's Choice so the builder starts with that node's child.
						noRangeOrUnknow = origin.NoRangeOrUnknow;
				}
			}

			public override int TypeId { get { return TdConstants.NoRangeUnknown; } }

			public ChoiceBuilder<TdNoRange, SqlKeyword> NoRangeOrUnknowBuilder
			{
				get
				{
					// The ChoiceBuilder is seeded from the current Choice and reused until the
					// setter clears it.
					return noRangeOrUnknowBuilder ?? (noRangeOrUnknowBuilder = CreateChoiceBuilder(noRangeOrUnknow));
				}
			}

			public Choice<TdNoRange, SqlKeyword> NoRangeOrUnknow
			{
				get{ return noRangeOrUnknow;}
				set
				{
					// A null Value is refused only when the builder has no origin; with an origin
					// it is stored as given.
					if (Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "NoRangeOrUnknow value can't be null.");
					}
					noRangeOrUnknow = value;
					SetModified();
					// Dropping the ChoiceBuilder keeps an older one from overriding the value just
					// set when BuildImpl runs.
					noRangeOrUnknowBuilder = null;
				}
			}

			protected override TdNoRangeUnknown BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(noRangeOrUnknowBuilder == null ? noRangeOrUnknow : noRangeOrUnknow = noRangeOrUnknowBuilder.Build(), CopyTrackerToken);
				try
				{
					// Without an origin, only the Choice and Comments reach
					// TdEmit.Instance.NoRangeUnknown.
					return TdEmit.Instance.NoRangeUnknown(
						noRangeOrUnknowBuilder == null ? noRangeOrUnknow : noRangeOrUnknow = noRangeOrUnknowBuilder.Build(),
						Comments);
				}
				catch (ArgumentNullException e)
				{
					// A null-argument failure while emitting becomes the base builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
