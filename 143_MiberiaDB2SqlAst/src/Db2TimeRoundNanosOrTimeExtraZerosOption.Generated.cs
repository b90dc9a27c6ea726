/*
 * Defines the syntax-tree node for a DB2 importing option that pairs a time-rounding or
 * extra-zeros keyword with an on/off mode keyword. The validating constructors reject null
 * members, while the serializer uses an overload without that check. The serializer writes and
 * reads the two children in the same order that GetSlot exposes them. Copy and Replace rebuild the
 * node through Db2Emit. The nested Builder keeps the keyword node but stores the mode as a plain
 * OnOffModeKeyword value taken from the node's Kind. When it builds from an origin it calls Copy,
 * which turns that value back into a mode node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2TimeRoundNanosOrTimeExtraZerosOption : Db2ImportingOption
	{
		public readonly Db2TimeRoundNanosTimeExtraZerosKeyword Keyword;

		public readonly Db2OnOffModeKeyword Mode;

		public const string NodeName = "TimeRoundNanosOrTimeExtraZerosOption";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723740495794L;

		[ExcludeFromCodeCoverage]
		internal Db2TimeRoundNanosOrTimeExtraZerosOption(Db2TimeRoundNanosTimeExtraZerosKeyword keyword, Db2OnOffModeKeyword mode)
			: this(MemberValidation(keyword, mode) ? keyword : null, mode, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2TimeRoundNanosTimeExtraZerosKeyword keyword, Db2OnOffModeKeyword mode)
		{
			// If both members are null, only Keyword is named in the exception.
			string paramName = keyword == null ? "Keyword" : mode == null ? "Mode" : null;
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "Db2TimeRoundNanosOrTimeExtraZerosOption must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected Db2TimeRoundNanosOrTimeExtraZerosOption(Db2TimeRoundNanosTimeExtraZerosKeyword keyword, Db2OnOffModeKeyword mode, int __filler)
			: base(0)
		{
			Keyword = keyword;
			Mode = mode;
		}

		[ExcludeFromCodeCoverage]
		internal Db2TimeRoundNanosOrTimeExtraZerosOption(Db2TimeRoundNanosTimeExtraZerosKeyword keyword, Db2OnOffModeKeyword mode, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keyword, mode) ? keyword : null, mode)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2TimeRoundNanosOrTimeExtraZerosOption(ref LocationInfo locationInfo, Db2TimeRoundNanosTimeExtraZerosKeyword keyword, Db2OnOffModeKeyword mode)
			: base(ref locationInfo, isError: false)
		{
			Keyword = keyword;
			Mode = mode;
		}

		[ExcludeFromCodeCoverage]
		protected Db2TimeRoundNanosOrTimeExtraZerosOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2TimeRoundNanosOrTimeExtraZerosOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error nodes built through this constructor leave Keyword and Mode null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2TimeRoundNanosOrTimeExtraZerosOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2TimeRoundNanosOrTimeExtraZerosOption(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.TimeRoundNanosOrTimeExtraZerosOption;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The order here, 0 for Keyword and 1 for Mode, must agree with SlotCount and with the
			// serializer.
			if (index == 0)
			{
				return slot.Fill(Keyword);
			}

			if (index == 1)
			{
				return slot.Fill(Mode);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2TimeRoundNanosOrTimeExtraZerosOption, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public Db2TimeRoundNanosOrTimeExtraZerosOption Copy(Db2TimeRoundNanosTimeExtraZerosKeyword keyword = null, System.Nullable<OnOffModeKeyword> mode = default(System.Nullable<OnOffModeKeyword>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The mode argument is a nullable enum. Without a value, the existing Mode node is
			// reused; with one, a new Db2OnOffModeKeyword is built from it with default comments.
			// For example, Copy(mode: m) keeps Keyword and replaces only Mode. A null keyword also
			// falls back to the current Keyword.
			Db2TimeRoundNanosOrTimeExtraZerosOption db2TimeRoundNanosOrTimeExtraZerosOption = Db2Emit.Instance.CreateTimeRoundNanosOrTimeExtraZerosOption(keyword ?? Keyword, !mode.HasValue ? Mode : Db2Emit.Instance.OnOffModeKeyword(mode.Value, default(Comments)));
			TrackCopy(db2TimeRoundNanosOrTimeExtraZerosOption, trackerTokenSource);
			return db2TimeRoundNanosOrTimeExtraZerosOption;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children go through the replacer context, and a new node is built from whatever
			// the context returns for each one.
			return Db2Emit.Instance.CreateTimeRoundNanosOrTimeExtraZerosOption(ctx.Apply(Keyword), ctx.Apply(Mode));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2TimeRoundNanosOrTimeExtraZerosOption, Builder>
		{
			protected override Db2TimeRoundNanosOrTimeExtraZerosOption CreateErrorNode(ref LocationInfo location)
			{
				return new Db2TimeRoundNanosOrTimeExtraZerosOption(ref location);
			}

			protected override Db2TimeRoundNanosOrTimeExtraZerosOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2TimeRoundNanosOrTimeExtraZerosOption(text);
			}

			public override Builder CreateBuilder(Db2TimeRoundNanosOrTimeExtraZerosOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2TimeRoundNanosOrTimeExtraZerosOption>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2TimeRoundNanosOrTimeExtraZerosOption node, SerializerContext ctx)
			{
				// Children are read back by position, so this order must match the casts in
				// CreateObject.
				ctx.Write(node.Keyword);
				ctx.Write(node.Mode);
			}

			protected override Db2TimeRoundNanosOrTimeExtraZerosOption CreateObject(SerializerContext ctx)
			{
				return new Db2TimeRoundNanosOrTimeExtraZerosOption((Db2TimeRoundNanosTimeExtraZerosKeyword)ctx.Read(), (Db2OnOffModeKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2TimeRoundNanosOrTimeExtraZerosOption>
		{
			private Db2TimeRoundNanosTimeExtraZerosKeyword keyword;

			/// <summary>
			/// The mode is stored as a value-type enum rather than a node, so it can never be null.
			/// A builder with no origin starts at the enum's default value.
			/// </summary>
			private OnOffModeKeyword mode;

			public override int TypeId => Db2Constants.TimeRoundNanosOrTimeExtraZerosOption;

			public Db2TimeRoundNanosTimeExtraZerosKeyword Keyword
			{
				get
				{
					return keyword;
				}
				set
				{
					// Null is rejected only when there is no origin. With an origin, a null
					// keyword reaches Copy, where keyword ?? Keyword falls back to the origin's
					// keyword. For example, a builder made from node N with Keyword set to null
					// builds a copy that carries N.Keyword.
					if (base.Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "Keyword value can't be null.");
					}

					keyword = value;
					SetModified();
				}
			}

			public OnOffModeKeyword Mode
			{
				get
				{
					return mode;
				}
				set
				{
					_ = base.Origin;
					mode = value;
					SetModified();
				}
			}

			public Builder(Db2TimeRoundNanosOrTimeExtraZerosOption origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					keyword = origin.Keyword;
					// The origin's mode node is reduced to its Kind cast to the enum, so the Mode
					// node itself, and anything attached to it, is not kept in the builder.
					mode = (OnOffModeKeyword)origin.Mode.Kind;
				}
			}

			protected override Db2TimeRoundNanosOrTimeExtraZerosOption BuildImpl()
			{
				if (base.Origin != null)
				{
					// The mode converts to a nullable that always has a value. Copy therefore
					// always builds a fresh mode node with default comments instead of reusing the
					// origin's Mode node, even when Mode was never changed.
					return base.Origin.Copy(keyword, mode, base.CopyTrackerToken);
				}

				try
				{
					return Db2Emit.Instance.TimeRoundNanosOrTimeExtraZerosOption(keyword, mode, base.Comments);
				}
				catch (ArgumentNullException innerException)
				{
					// An ArgumentNullException from Db2Emit is rethrown as the builder's
					// missing-member exception, with the original kept as the inner exception.
					throw GetMissingMemberException(innerException);
				}
			}
		}
	}
}
