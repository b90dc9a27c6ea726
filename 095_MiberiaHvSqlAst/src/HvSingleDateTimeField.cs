/*
 * Represents a single date-time field as an immutable node with a required keyword and an optional
 * interval precision. The internal constructors check the keyword before chaining to the protected
 * ones, and the serializer uses the filler-argument constructor, which skips that check. GetSlot
 * exposes the keyword and the optional precision as two slots, and GetText renders the keyword in
 * upper case. Copy keeps every member it is not given. The Builder holds editable values, or a
 * child builder for the precision, until BuildImpl produces a node through HvEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	public class HvSingleDateTimeField : SqlSingleDateTimeField
	{
		public const string NodeName = "SingleDateTimeField";

		public override string GetText()
		{
			// Upper-casing with the invariant culture gives the same result whatever the current
			// culture is; keyword text of year renders as YEAR.
			return Keyword.Text.ToUpperInvariant();
		}

		#region Constructors

		/// <summary>
		/// The extra int only separates this signature from the validating internal constructor,
		/// and the serializer passes 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvSingleDateTimeField(
			HvSingleDateTimeFieldKeyword keyword,
			Option<SqlDataTypeSize> intervalPrecision, int __filler)
			: base(0)
		{
			_ = InitToken;
			Keyword = keyword;
			IntervalPrecision = intervalPrecision;
		}

		/// <summary>
		/// Only the keyword is checked, so an Option without a precision value is accepted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvSingleDateTimeField(
			HvSingleDateTimeFieldKeyword keyword,
			Option<SqlDataTypeSize> intervalPrecision) : this(MemberValidation(keyword) ? keyword : null, intervalPrecision, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(HvSingleDateTimeFieldKeyword keyword)
		{
			var aux = keyword == null ? "Keyword" : null;
			if(aux != null)
				throw new ArgumentNullException(aux, "HvSingleDateTimeField must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected HvSingleDateTimeField(
			ref LocationInfo locationInfo,
			HvSingleDateTimeFieldKeyword keyword,
			Option<SqlDataTypeSize> intervalPrecision) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Keyword = keyword;
			IntervalPrecision = intervalPrecision;
		}

		[ExcludeFromCodeCoverage]
		internal HvSingleDateTimeField(
			HvSingleDateTimeFieldKeyword keyword,
			Option<SqlDataTypeSize> intervalPrecision,
			ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null, intervalPrecision)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvSingleDateTimeField(
			ref LocationInfo locationInfo,
			bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		#endregion

		#region Error Constructors

		[ExcludeFromCodeCoverage]
		protected internal HvSingleDateTimeField(
			Sequence<PlainAtom> text) :
			base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal HvSingleDateTimeField(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		#endregion

		[ExcludeFromCodeCoverage]
		protected HvSingleDateTimeField(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return HvConstants.SingleDateTimeField; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
				return slot.Fill(Keyword);
			// Slot 1 is filled by the Option's own Fill method rather than by slot.Fill.
			if(index == 1)
				return IntervalPrecision.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<HvSingleDateTimeField, HvSingleDateTimeField.Builder> Factory
		{
			get { return factory ?? (factory = new Factory878()); }
		}

		#region Copy

		[ExcludeFromCodeCoverage]
		public HvSingleDateTimeField Copy(
			HvSingleDateTimeFieldKeyword keyword = default(HvSingleDateTimeFieldKeyword),
			Option<SqlDataTypeSize>? intervalPrecision = default,
			ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// A null argument means keep the current value. Because the precision parameter is a
			// nullable Option, omitting it keeps the existing precision, while passing an Option
			// with no value replaces the precision with none.
			var result = HvEmit.Instance.CreateSingleDateTimeField(
				keyword == null ? Keyword : keyword, 
				intervalPrecision ?? IntervalPrecision);

			TrackCopy(result, trackerTokenSource);
			
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The keyword and the optional precision both pass through the replacer context before
			// a new node is emitted.
			return HvEmit.Instance.CreateSingleDateTimeField(ctx.Apply(Keyword), ctx.Apply(IntervalPrecision));
		}

		#endregion

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return HvLanguageServices.Instance; } }

		static HvSingleDateTimeField()
		{
			InitToken = HvLanguageServices.InitToken;
		}

		public readonly HvSingleDateTimeFieldKeyword Keyword;
		public readonly Option<SqlDataTypeSize> IntervalPrecision;
		private static readonly Nil InitToken;

		private static Factory878 factory;
		private const long uniqueKey = 637975521168114829L;

		[ExcludeFromCodeCoverage]
		private class Factory878 : Factory<HvSingleDateTimeField, HvSingleDateTimeField.Builder>
		{
			protected override HvSingleDateTimeField CreateErrorNode(ref LocationInfo location)
			{
				return new HvSingleDateTimeField(ref location);
			}

			protected override HvSingleDateTimeField CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvSingleDateTimeField(text);
			}

			public override HvSingleDateTimeField.Builder CreateBuilder(HvSingleDateTimeField node)
			{
				return new HvSingleDateTimeField.Builder(node);
			}
		}

		#region Serializer

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<HvSingleDateTimeField>
		{
			public override long Key { get { return HvSingleDateTimeField.uniqueKey; } }

			protected override void WriteChildren(HvSingleDateTimeField node, SerializerContext ctx)
			{
				// The Option serializes itself after the keyword, and CreateObject reads it back
				// with Option.Read in the same position, so the order must match.
				ctx.Write<HvSingleDateTimeFieldKeyword>(node.Keyword);
				node.IntervalPrecision.Serialize(ctx);
			}

			protected override HvSingleDateTimeField CreateObject(SerializerContext ctx)
			{
				return new HvSingleDateTimeField(
					(HvSingleDateTimeFieldKeyword)ctx.Read(),
					Option<SqlDataTypeSize>.Read(ctx), 0);
			}

		}

		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		new public class Builder : CompoundBuilder<HvSingleDateTimeField>
		{
			private HvSingleDateTimeFieldKeyword keyword;
			private BaseBuilder.Member<SqlDataTypeSize> intervalPrecision;

			public Builder(HvSingleDateTimeField origin = default) : base(origin)
			{
				// Without an origin the fields keep their defaults; an origin with no precision
				// leaves intervalPrecision unset.
				if(origin != null)
				{
					keyword = origin.Keyword;
					if(origin.IntervalPrecision.HasValue)
						intervalPrecision.Value = origin.IntervalPrecision.Value;
				}
			}

			public override int TypeId { get { return HvConstants.SingleDateTimeField; } }

			public HvSingleDateTimeFieldKeyword Keyword
			{
				get { return keyword; }
				set
				{
					// A null keyword is refused only when there is no origin; with an origin,
					// BuildImpl passes null to Copy, which then keeps the origin's keyword.
					if(Origin == null && value == null)
						throw new ArgumentNullException("value", "Keyword value can't be null.");
					keyword = value;
					SetModified();
				}
			}

			#region Members for 'IntervalPrecision'

			public SqlDataTypeSize IntervalPrecision
			{
				get { return intervalPrecision.Value; }
				set { intervalPrecision.SetValue(value, this); }
			}

			public TBuilder GetIntervalPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataTypeSize
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref intervalPrecision);
			}

			public void SetIntervalPrecisionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlDataTypeSize
			{
				intervalPrecision.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<SqlDataTypeSize> GetIntervalPrecisionSlot()
			{
				// The ref-returning lambda lets the proxy read and write the builder's own
				// intervalPrecision field rather than a copy of it.
				return CreateMemberProxy<Builder, SqlDataTypeSize>(this, (Builder o) => ref o.intervalPrecision);
			}

			#endregion

			protected override HvSingleDateTimeField BuildImpl()
			{
				// A child builder for the precision takes priority over a directly set value. With
				// an origin the node is copied with these values; otherwise a new node is emitted,
				// and an ArgumentNullException from HvEmit is rethrown through
				// GetMissingMemberException.
				if(Origin != null)
					return Origin.Copy(keyword, intervalPrecision: intervalPrecision.Builder?.Build() ?? intervalPrecision.Value, trackerTokenSource: CopyTrackerToken);
				try 
				{
					return HvEmit.Instance.SingleDateTimeField(
						keyword, 
						intervalPrecision.Builder?.Build() ?? intervalPrecision.Value);
				}
				catch(ArgumentNullException e) 
				{
					throw GetMissingMemberException(e);
				}
			}
		}

		#endregion
	}
}
