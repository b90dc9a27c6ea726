/*
 * Defines a syntax-tree node made of two required keyword children, Keyword followed by
 * UpdateOrDelete, together with its serializer and builder. The validating constructors reject a
 * null child. The serializer rebuilds nodes through a constructor that does no check. GetSlot,
 * Replace, Copy and serialization all handle the two children in the same order. The builder
 * rejects null members only when it starts without an origin; when it edits an existing node, a
 * null member means the original child is kept through Copy.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;

	/// <summary>
	/// Represents the 'TdsTptDmlMissingExtra' AST node.
	/// </summary>
	public class TdsTptDmlMissingExtra : TdsCompound, ITptAst
	{
		/// <summary>
		/// The node name in the AST built-in dump format.
		/// </summary>
		public const string NodeName = "TptDmlMissingExtra";
		private static NodeFactory factory = null;
		/// <summary>
		/// Returned as Serializer.Key, which ties serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723739180451L;
		public readonly TdsMissingExtraKeyword Keyword;
		public readonly TdsUpdateDeleteKeyword UpdateOrDelete;

		/// <summary>
		/// Validation runs inside the argument list before chaining. It returns true or throws, so
		/// keyword always passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptDmlMissingExtra(TdsMissingExtraKeyword keyword, TdsUpdateDeleteKeyword updateOrDelete)
			: this(MemberValidation(keyword, updateOrDelete) ? keyword : null, updateOrDelete, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsMissingExtraKeyword keyword, TdsUpdateDeleteKeyword updateOrDelete)
		{
			// Each local holds the parameter name to report, or null when that child is present.
			var __keyword = keyword == null? "Keyword": null;
			var __updateOrDelete = updateOrDelete == null? "UpdateOrDelete": null;

			if (__keyword != null || __updateOrDelete != null)
			{
				// Reports only the first null child. If both children are null, the name given is
				// "Keyword".
				throw new ArgumentNullException(__keyword ?? __updateOrDelete, $"{nameof(TdsTptDmlMissingExtra)} must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The int parameter only sets this overload apart; it stores both children without a null
		/// check and is used by deserialization.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptDmlMissingExtra(TdsMissingExtraKeyword keyword, TdsUpdateDeleteKeyword updateOrDelete, int __filler)
			: base(0)
		{
			this.Keyword = keyword;
			this.UpdateOrDelete = updateOrDelete;
		}

		/// <summary>
		/// Validates first, then stores the children with the source location as a non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptDmlMissingExtra(TdsMissingExtraKeyword keyword, TdsUpdateDeleteKeyword updateOrDelete, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keyword, updateOrDelete) ? keyword : null, updateOrDelete)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptDmlMissingExtra(ref LocationInfo locationInfo, TdsMissingExtraKeyword keyword, TdsUpdateDeleteKeyword updateOrDelete)
			: base(ref locationInfo, false)
		{
			this.Keyword = keyword;
			this.UpdateOrDelete = updateOrDelete;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptDmlMissingExtra(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTptDmlMissingExtra(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsTptDmlMissingExtra(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptDmlMissingExtra(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.TptDmlMissingExtra;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Both children are plain nodes, so slot.Fill is called directly rather than through
			// an Option. Index 0 is Keyword, index 1 is UpdateOrDelete, and anything else throws.
			switch (index)
			{
			case 0:
				return slot.Fill(this.Keyword);
			case 1:
				return slot.Fill(this.UpdateOrDelete);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptDmlMissingExtra, TdsTptDmlMissingExtra.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Creates a new 'TdsTptDmlMissingExtra' node.
		/// </summary>
		///
		/// <param name="keyword">A 'TdsMissingExtraKeyword' node.</param>
		/// <param name="updateOrDelete">A 'TdsUpdateDeleteKeyword' node.</param>
		[ExcludeFromCodeCoverage]
		public TdsTptDmlMissingExtra Copy(TdsMissingExtraKeyword keyword = null, TdsUpdateDeleteKeyword updateOrDelete = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The ?? operators keep the current child for each null argument, so Copy can replace
			// a child but never clear it, which keeps both members required.
			var copy = TdsEmit.Instance.CreateTptDmlMissingExtra(keyword ?? this.Keyword, updateOrDelete ?? this.UpdateOrDelete);

			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override TdsCompound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from both children after ctx.Apply, in slot order.
			return TdsEmit.Instance.CreateTptDmlMissingExtra(ctx.Apply(this.Keyword), ctx.Apply(UpdateOrDelete));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptDmlMissingExtra, TdsTptDmlMissingExtra.Builder>
		{
			protected override TdsTptDmlMissingExtra CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptDmlMissingExtra(ref location);
			}

			protected override TdsTptDmlMissingExtra CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptDmlMissingExtra(text);
			}

			public override Builder CreateBuilder(TdsTptDmlMissingExtra node) => new Builder(node);
		}

		/// <summary>
		/// Responsible for serializing/deserializing 'TdsTptDmlMissingExtra' nodes.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdsTptDmlMissingExtra>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsTptDmlMissingExtra node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Keyword);
				ctx.Write(node.UpdateOrDelete);
			}

			protected override TdsTptDmlMissingExtra CreateObject(SerializerContext ctx)
			{
				// The casts throw InvalidCastException if the stream holds a different node type
				// at that position.
				var _keyword = (TdsMissingExtraKeyword)ctx.Read();
				var _updateOrDelete = (TdsUpdateDeleteKeyword)ctx.Read();

				// Uses the filler constructor, so deserialized nodes skip MemberValidation.
				return new TdsTptDmlMissingExtra(_keyword, _updateOrDelete, 0);
			}
		}

		/// <summary>
		/// Responsible for building 'TdsTptDmlMissingExtra' nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptDmlMissingExtra>
		{
			private TdsMissingExtraKeyword keyword;
			private TdsUpdateDeleteKeyword updateOrDelete;

			public Builder(TdsTptDmlMissingExtra origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.keyword = origin.Keyword;
					this.updateOrDelete = origin.UpdateOrDelete;
				}
			}

			public override int TypeId => TdsConstants.TptDmlMissingExtra;

			public TdsMissingExtraKeyword Keyword
			{
				get => this.keyword;
				set
				{
					// A null value is rejected only when there is no origin. With an origin, null
					// is accepted and BuildImpl's Copy keeps the origin's keyword. For example,
					// setting Keyword to null on a builder made from an existing node still yields
					// that node's keyword.
					if (Origin == null && value == null)
					{
						throw new ArgumentNullException(nameof(value), $"{nameof(Keyword)} value can't be null.");
					}

					this.keyword = value;
					this.SetModified();
				}
			}
			public TdsUpdateDeleteKeyword UpdateOrDelete
			{
				get => this.updateOrDelete;
				set
				{
					if (Origin == null && value == null)
					{
						throw new ArgumentNullException(nameof(value), $"{nameof(UpdateOrDelete)} value can't be null.");
					}

					this.updateOrDelete = value;
					this.SetModified();
				}
			}

			protected override TdsTptDmlMissingExtra BuildImpl()
			{
				if (this.Origin != null)
				{
					// Null fields fall back to the origin's children inside Copy, so this path
					// never fails on a missing member.
					return this.Origin.Copy(this.keyword, updateOrDelete, this.CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.TptDmlMissingExtra(this.keyword, updateOrDelete);
				}
				catch (ArgumentNullException _e)
				{
					// A child left unset on a builder without an origin surfaces here as a
					// missing-member exception instead of a raw ArgumentNullException.
					throw this.GetMissingMemberException(_e);
				}
			}
		}
	}
}
