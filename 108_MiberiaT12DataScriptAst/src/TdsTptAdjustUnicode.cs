/*
 * Represents a script node made of an Adjust keyword followed by a Unicode keyword, and supplies
 * the plumbing to build, copy, rewrite and serialize it. The internal constructors reject null
 * children, while the protected ones skip that check and serve deserialization and error recovery.
 * Children follow the fixed order Adjust then Unicode in the slots, the serializer and
 * replacement, so these paths must stay in step. Copy, Replace and the Builder all create new
 * instances through TdsEmit.Instance.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsTptAdjustUnicode : TdsCompound, ITptAst, IAst, IVisitable<IAst>, ILocatable
	{
		public readonly TdsKeyword Adjust;

		public readonly TdsKeyword Unicode;

		public const string NodeName = "TptAdjustUnicode";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723739114305L;

		/// <summary>
		/// MemberValidation either throws or returns true, so the ternary always passes adjust
		/// through. It exists only to run the null check before the chained constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptAdjustUnicode(TdsKeyword adjust, TdsKeyword unicode)
			: this(MemberValidation(adjust, unicode) ? adjust : null, unicode, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword adjust, TdsKeyword unicode)
		{
			// Adjust is checked first, so when both children are null the exception names Adjust.
			string missing = adjust is null ? "Adjust" : unicode is null ? "Unicode" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdsTptAdjustUnicode must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused __filler argument only sets this overload apart from the validating internal
		/// one. It assigns the children unchecked, as the serializer's CreateObject does.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptAdjustUnicode(TdsKeyword adjust, TdsKeyword unicode, int __filler)
			: base(0)
		{
			Adjust = adjust;
			Unicode = unicode;
		}

		[ExcludeFromCodeCoverage]
		internal TdsTptAdjustUnicode(TdsKeyword adjust, TdsKeyword unicode, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(adjust, unicode) ? adjust : null, unicode)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptAdjustUnicode(ref LocationInfo locationInfo, TdsKeyword adjust, TdsKeyword unicode)
			: base(ref locationInfo, false)
		{
			Adjust = adjust;
			Unicode = unicode;
		}

		/// <summary>
		/// The error-node constructors leave Adjust and Unicode null, so code reading them must
		/// allow for that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptAdjustUnicode(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTptAdjustUnicode(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTptAdjustUnicode(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptAdjustUnicode(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.TptAdjustUnicode; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is Adjust and index 1 is Unicode, which must agree with SlotCount of 2. Any
			// other index throws.
			if (index == 0)
			{
				return slot.Fill(Adjust);
			}
			if (index == 1)
			{
				return slot.Fill(Unicode);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptAdjustUnicode, Builder> Factory
		{
			// The factory is created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public TdsTptAdjustUnicode Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsTptAdjustUnicode copy = TdsEmit.Instance.CreateTptAdjustUnicode(Adjust, Unicode);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context, and a fresh node is built from the
			// results, leaving this node's readonly fields unchanged.
			return TdsEmit.Instance.CreateTptAdjustUnicode(ctx.Apply<TdsKeyword>(Adjust), ctx.Apply<TdsKeyword>(Unicode));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptAdjustUnicode, Builder>
		{
			protected override TdsTptAdjustUnicode CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptAdjustUnicode(ref location);
			}

			protected override TdsTptAdjustUnicode CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptAdjustUnicode(text);
			}

			public override Builder CreateBuilder(TdsTptAdjustUnicode node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsTptAdjustUnicode>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TdsTptAdjustUnicode node, SerializerContext ctx)
			{
				ctx.Write<TdsKeyword>(node.Adjust);
				ctx.Write<TdsKeyword>(node.Unicode);
			}

			protected override TdsTptAdjustUnicode CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read yields Adjust and the
				// second Unicode, matching the write order in WriteChildren.
				return new TdsTptAdjustUnicode((TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptAdjustUnicode>
		{
			public Builder(TdsTptAdjustUnicode origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{
				get { return TdsConstants.TptAdjustUnicode; }
			}

			protected override TdsTptAdjustUnicode BuildImpl()
			{
				// With an origin, the builder returns a copy of it. The builder has no setters for
				// the two keywords.
				if (Origin is not null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.TptAdjustUnicode(Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from TdsEmit is rethrown as the exception built by
					// GetMissingMemberException.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
