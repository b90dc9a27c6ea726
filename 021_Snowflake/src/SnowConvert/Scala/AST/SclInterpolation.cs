/*
 * Expression node for an interpolation: a leading literal in IPString followed by a sequence of
 * SclInterpolationItem parts. GetExpression rebuilds the text by appending each item's literal
 * expression, in sequence order, to the leading literal's text. The internal constructors validate
 * both members, the filler constructor serves deserialization, and the error constructors leave
 * both null. Copy, Replace and the Builder produce new nodes through SclEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Scala.AST
{
	[ExcludeFromCodeCoverage]
	public class SclInterpolation : SclSingleExpr
	{
		public readonly SclLiteralValue IPString;

		public readonly Sequence<SclInterpolationItem> InterpolationItems;

		internal SclInterpolation(SclLiteralValue iPString, Sequence<SclInterpolationItem> interpolationItems)
#pragma warning disable IDE0009
			: this(MemberValidation(iPString, interpolationItems) ? iPString : null, interpolationItems, default(int))
#pragma warning restore
		{
		}
		private static bool MemberValidation(SclLiteralValue iPString, Sequence<SclInterpolationItem> interpolationItems)
		{
			// IPString is checked first, so when both members are null the exception names
			// IPString.
			var nullObject = iPString == null ? "IPString" : interpolationItems == null ? "InterpolationItems" : null;
			if(nullObject != null)
			{
				throw new ArgumentNullException(nullObject, "SclInterpolation must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Skips validation; Serializer.CreateObject builds nodes through this overload.
		/// </summary>
		protected SclInterpolation(SclLiteralValue iPString, Sequence<SclInterpolationItem> interpolationItems, int __filler) : base(default(int))
		{
			this.IPString = iPString;
			this.InterpolationItems = interpolationItems;
		}
		internal SclInterpolation(SclLiteralValue iPString, Sequence<SclInterpolationItem> interpolationItems, ref LocationInfo locationInfo)
#pragma warning disable IDE0009
			: this(ref locationInfo, MemberValidation(iPString, interpolationItems) ? iPString : null, interpolationItems)
#pragma warning restore
		{
		}
		protected SclInterpolation(ref LocationInfo locationInfo, SclLiteralValue iPString, Sequence<SclInterpolationItem> interpolationItems) : base(ref locationInfo, false)
		{
			this.IPString = iPString;
			this.InterpolationItems = interpolationItems;
		}
		/// <summary>
		/// This constructor and the three after it leave both members null. The factory uses the
		/// location and text forms for error nodes.
		/// </summary>
		protected SclInterpolation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		protected internal SclInterpolation(Sequence<PlainAtom> text) : base(text)
		{
		}
		protected internal SclInterpolation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		protected SclInterpolation(PlainAtom node) : base(node)
		{
		}
		protected override int AstType
		{
			get { return SclConstants.Interpolation; }
		}
		/// <summary>
		/// Slot 0 is the leading literal. Slot 1 is filled from the whole item sequence through the
		/// sequence's own Fill.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(this.IPString);
			case 1: return this.InterpolationItems.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}
		protected override int SlotCount
		{
			get { return 2; }
		}
		/// <summary>
		/// Example: leading text "x" with items rendering "y" and "z" gives "xyz"; an empty item
		/// sequence gives just the leading text.
		/// </summary>
		public string GetExpression()
		{
			return IPString.Text + GetItemsExprs();
		}

		private string GetItemsExprs()
		{
			return string.Concat(InterpolationItems.Select(x => x.GetLiteralExpression()));
		}

		private static Factory<SclInterpolation, Builder> factory;
		public static Factory<SclInterpolation, Builder> Factory
		{
			// Created on first access and then cached in the static field.
			get { return factory ?? (factory = new Factory186()); }
		}
		private class Factory186 : Factory<SclInterpolation, Builder>
		{
			protected override SclInterpolation CreateErrorNode(ref LocationInfo location)
			{
				return new SclInterpolation(ref location);
			}
			protected override SclInterpolation CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SclInterpolation(text);
			}
			public override Builder CreateBuilder(SclInterpolation node)
			{
				return new Builder(node);

			}
		}
		public SclInterpolation Copy(SclLiteralValue iPString = null, Sequence<SclInterpolationItem> interpolationItems = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Null for either argument keeps the current member. The as-cast on the items changes
			// nothing and only feeds the null-coalescing fallback.
			var result = SclEmit.Instance.CreateInterpolation(iPString == null ? this.IPString : iPString, (interpolationItems as Sequence<SclInterpolationItem>) ?? this.InterpolationItems);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The context is applied to the literal and to the item sequence separately, and the
			// node is rebuilt from both results.
			return SclEmit.Instance.CreateInterpolation((SclLiteralValue)ctx.Apply(this.IPString), ctx.Apply(this.InterpolationItems));
		}

		private const long uniqueKey = 637904582956615803L;

		public const string NodeName = "Interpolation";

		[ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SclInterpolation>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			/// <summary>
			/// The literal is written first and then the sequence. CreateObject reads them back in
			/// that order, so both sides must stay in step.
			/// </summary>
			protected override void WriteChildren(SclInterpolation node, SerializerContext ctx)
			{
				ctx.Write(node.IPString);
				SequenceExt.Serialize(node.InterpolationItems, ctx);
			}
			protected override SclInterpolation CreateObject(SerializerContext ctx)
			{
				return new SclInterpolation((SclLiteralValue)ctx.Read(), Sequence<SclInterpolationItem>.Read(ctx), default(int));
			}
		}
		public class Builder : CompoundBuilder<SclInterpolation>
		{
			public Builder(SclInterpolation origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.iPString = origin.IPString;
					this.interpolationItems = origin.InterpolationItems;
				}
			}
			public override int TypeId
			{
				get { return SclConstants.Interpolation; }
			}
			private SclLiteralValue iPString;
			public SclLiteralValue IPString
			{
				get { return this.iPString; }
				set { 
					// Null is refused only when there is no Origin. With one, null makes Copy keep
					// the origin's leading literal.
					if(Origin == null && value == null) { throw new ArgumentNullException("value", "IPString value can't be null."); }
					this.iPString = value; 
					SetModified();
				}
			}
			private Sequence<SclInterpolationItem> interpolationItems;
			private SequenceBuilder<SclInterpolationItem> interpolationItemsBuilder;
			public SequenceBuilder<SclInterpolationItem> InterpolationItemsBuilder
			{
				// Seeded from the current items on first access. Once it exists, BuildImpl takes
				// its result in place of the stored sequence.
				get 
				{
					if(this.interpolationItemsBuilder == null)
					{
						this.interpolationItemsBuilder = this.CreateSequenceBuilder(this.interpolationItems); 
					}
					return this.interpolationItemsBuilder; 
				}
			}
			public Sequence<SclInterpolationItem> InterpolationItems
			{
				get { return this.interpolationItems; }
				// Unlike IPString, this setter has no null check. Assigning a whole sequence drops
				// any item builder, so the assigned value wins over earlier edits made through
				// InterpolationItemsBuilder.
				set { 
					this.interpolationItems = value; 
					SetModified(); this.interpolationItemsBuilder = null;
				}
			}
			/// <summary>
			/// The item builder's result is used when one was requested, and the stored sequence
			/// otherwise. With an Origin the values go to Copy. Without one they go to SclEmit, and
			/// any ArgumentNullException is rethrown through GetMissingMemberException.
			/// </summary>
			protected override SclInterpolation BuildImpl()
			{
				if(this.Origin != null)
				{
					return this.Origin.Copy(iPString, interpolationItemsBuilder?.Build() ?? interpolationItems, CopyTrackerToken);
				}
				try
				{
					return SclEmit.Instance.Interpolation(iPString, interpolationItemsBuilder?.Build() ?? interpolationItems);
				}
#pragma warning disable 168
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
#pragma warning restore
			}
		}
	}
}
