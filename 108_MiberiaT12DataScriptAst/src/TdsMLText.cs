/*
 * Defines the syntax-tree node that pairs a required keyword with a required literal, along with
 * its lazily created factory, a serializer and a builder. Public construction goes through
 * validating internal constructors, while the serializer and error paths use protected
 * constructors that skip the null checks. Children are exposed to generic tree code as two ordered
 * slots. Copy and Replace build new nodes through TdsEmit rather than changing this one, and the
 * Builder either copies an origin node or emits a fresh one from its stored literal.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsMLText : TdsCompound
		, IMLoadAst
	{
		public readonly TdsKeyword Text;

		public readonly TdsLiteral Value;

		public const string NodeName = "MLText";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723739064200L;

		/// <summary>
		/// Public-facing entry: the validation runs inside the chained constructor's argument list,
		/// so a null member throws before any base construction happens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsMLText(TdsKeyword text, TdsLiteral value)
			: this(MemberValidation(text, value) ? text : null, value, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword text, TdsLiteral value)
		{
			// Text is checked before Value, so when both are null the exception names "Text".
			string text2 = ((text == null) ? "Text" : ((value == null) ? "Value" : null));
			if (text2 != null)
			{
				throw new ArgumentNullException(text2, "TdsMLText must not contain null members.");
			}
			// Returns true only so the call can sit inside a conditional expression in a
			// constructor initializer.
			return true;
		}

		/// <summary>
		/// The unused int only makes this signature distinct; it assigns members without validation
		/// and is the path the serializer takes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLText(TdsKeyword text, TdsLiteral value, int __filler)
			: base(0)
		{
			Text = text;
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		internal TdsMLText(TdsKeyword text, TdsLiteral value, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(text, value) ? text : null, value)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLText(ref LocationInfo locationInfo, TdsKeyword text, TdsLiteral value)
			: base(ref locationInfo, false)
		{
			Text = text;
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLText(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsMLText(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds a node flagged as an error that has no Text or Value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsMLText(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsMLText(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.MLText;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order must match the field order used by WriteChildren and SlotCount; any index
			// other than 0 or 1 throws.
			return index switch
			{
				0 => slot.Fill(Text),
				1 => slot.Fill(Value),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// The factory is created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsMLText, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public TdsMLText Copy(TdsLiteral value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null value keeps this node's Value, and Text is always carried over; for example,
			// Copy() with no arguments emits a node with the same Text and Value.
			TdsMLText tdsMLText = TdsEmit.Instance.CreateMLText(Text, ((value == null) ? null : value) ?? Value);
			TrackCopy(tdsMLText, trackerTokenSource);
			return tdsMLText;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Lets the replacer context substitute each child, then emits a new node from the
			// results.
			return TdsEmit.Instance.CreateMLText(ctx.Apply(Text), ctx.Apply(Value));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsMLText, Builder>
		{
			protected override TdsMLText CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLText(ref location);
			}

			protected override TdsMLText CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLText(text);
			}

			public override Builder CreateBuilder(TdsMLText node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate; Key tells this node kind apart in
		/// serialized data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsMLText>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsMLText node, SerializerContext ctx)
			{
				ctx.Write(node.Text);
				ctx.Write(node.Value);
			}

			protected override TdsMLText CreateObject(SerializerContext ctx)
			{
				// Reads in the same order WriteChildren wrote, Text then Value, through the
				// non-validating constructor.
				return new TdsMLText((TdsKeyword)ctx.Read(), (TdsLiteral)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMLText>
		{
			private TdsLiteral value;

			/// <summary>
			/// Only the literal is held; Text is not settable here and comes from the origin when
			/// one is given.
			/// </summary>
			public Builder(TdsMLText origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					value = origin.Value;
				}
			}

			public override int TypeId => TdsConstants.MLText;

			public TdsLiteral Value
			{
				get
				{
					return value;
				}
				set
				{
					// Null is refused only without an origin, because with an origin a null value
					// makes Copy keep the origin's Value.
					if (base.Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "Value value can't be null.");
					}
					this.value = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin the result is a copy, otherwise a fresh node; a missing literal
			/// surfaces as the ArgumentNullException caught below.
			/// </summary>
			protected override TdsMLText BuildImpl()
			{
				if (base.Origin != null)
				{
					return base.Origin.Copy(value, CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.MLText(value, base.Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Rewraps the null-argument error as the base builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
