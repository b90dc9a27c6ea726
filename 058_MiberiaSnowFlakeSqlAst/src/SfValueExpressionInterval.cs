/*
 * SfValueExpressionInterval is a syntax-tree node made of a value expression, an interval keyword
 * and an interval qualifier. The expression and qualifier are stored by the base
 * SqlValueExpressionInterval, and only the Interval keyword field lives here. Validating
 * constructors reject any null child, while the error constructors leave children unset. Slots,
 * serialization and Replace all walk the children in the order ValueExpressionPrimary, Interval,
 * IntervalQualifier. Builder tracks only the expression and qualifier, so a built node takes its
 * keyword from the origin node or from whatever SfEmit supplies.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using BaseBuilder = Zenletia.Common.AST.BaseBuilder;
namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfValueExpressionInterval : SqlValueExpressionInterval, ISfAst
	{
		[ExcludeFromCodeCoverage]
		internal SfValueExpressionInterval(global::Miberia.AnsiSql.AST.SqlExpr valueExpressionPrimary, global::Miberia.AnsiSql.AST.SqlKeyword interval, global::Miberia.AnsiSql.AST.SqlIntervalQualifier intervalQualifier)
			: this(MemberValidation(valueExpressionPrimary, interval, intervalQualifier) ? valueExpressionPrimary : default, interval, intervalQualifier, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlExpr valueExpressionPrimary, global::Miberia.AnsiSql.AST.SqlKeyword interval, global::Miberia.AnsiSql.AST.SqlIntervalQualifier intervalQualifier)
		{
			// Children are checked in slot order and only the first null is reported: with
			// interval and intervalQualifier both null, the message names "Interval".
			String memberName = valueExpressionPrimary == null ? "ValueExpressionPrimary" : (interval == null ? "Interval" : (intervalQualifier == null ? "IntervalQualifier" : null));
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, $"{nameof(SfValueExpressionInterval)} must not contain null members.");
			}
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected SfValueExpressionInterval(global::Miberia.AnsiSql.AST.SqlExpr valueExpressionPrimary, global::Miberia.AnsiSql.AST.SqlKeyword interval, global::Miberia.AnsiSql.AST.SqlIntervalQualifier intervalQualifier, Int32 __filler)
			: base(valueExpressionPrimary, intervalQualifier, 0)
		{
			// The InitToken read is discarded; the static constructor has already copied
			// SfLanguageServices.InitToken by this point.
			_ = InitToken;
			Interval = interval;
		}
			/// <summary>
			/// Interval is placed after ValueExpressionPrimary, which agrees with its slot index 1
			/// and its place in the serializer.
			/// </summary>
			[AfterAttribute("ValueExpressionPrimary")]		public readonly global::Miberia.AnsiSql.AST.SqlKeyword Interval;

		[ExcludeFromCodeCoverage]
		internal SfValueExpressionInterval(global::Miberia.AnsiSql.AST.SqlExpr valueExpressionPrimary, global::Miberia.AnsiSql.AST.SqlKeyword interval, global::Miberia.AnsiSql.AST.SqlIntervalQualifier intervalQualifier, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(valueExpressionPrimary, interval, intervalQualifier) ? valueExpressionPrimary : default, interval, intervalQualifier)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SfValueExpressionInterval(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlExpr valueExpressionPrimary, global::Miberia.AnsiSql.AST.SqlKeyword interval, global::Miberia.AnsiSql.AST.SqlIntervalQualifier intervalQualifier)
			: base(ref locationInfo, valueExpressionPrimary, intervalQualifier)
		{
			_ = InitToken;
			Interval = interval;
		}
		[ExcludeFromCodeCoverage]
		protected SfValueExpressionInterval(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal SfValueExpressionInterval(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal SfValueExpressionInterval(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected SfValueExpressionInterval(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		public const String NodeName = "ValueExpressionInterval";
		/// <summary>
		/// Returned as Serializer.Key to identify this node type among serializer delegates.
		/// </summary>
		private const long uniqueKey = 639276724022914304L;
		[ExcludeFromCodeCoverage]
		protected override Int32 AstType => SfConstants.ValueExpressionInterval;

		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			// Slots 0, 1 and 2 hold the expression, the keyword and the qualifier, matching
			// SlotCount = 3; index 3 or above throws.
			switch (index)
			{
				case 0: return slot.Fill(ValueExpressionPrimary);
				case 1: return slot.Fill(Interval);
				case 2: return slot.Fill(IntervalQualifier);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount => 3;

		private static readonly Zenletia.Common.Nil InitToken;
		static SfValueExpressionInterval()
		{
			// Reading SfLanguageServices.InitToken means SfLanguageServices is initialized before
			// any instance of this class is created.
			InitToken = SfLanguageServices.InitToken;
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfValueExpressionInterval, Builder>
		{
			protected override SfValueExpressionInterval CreateErrorNode(ref LocationInfo location)
			{
				return new SfValueExpressionInterval(ref location);
			}
			protected override SfValueExpressionInterval CreateErrorNode(global::Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new SfValueExpressionInterval(text);
			}
			public override Builder CreateBuilder(SfValueExpressionInterval node)
			{
				return new Builder(node);
			}
		}
		private static SfValueExpressionInterval.NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<SfValueExpressionInterval, Builder> Factory => factory ?? (factory = new SfValueExpressionInterval.NodeFactory());

		[ExcludeFromCodeCoverage]
		public SfValueExpressionInterval Copy(global::Miberia.AnsiSql.AST.SqlExpr valueExpressionPrimary = default, global::Miberia.AnsiSql.AST.SqlIntervalQualifier intervalQualifier = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// Interval always comes from this node, so Copy cannot change the keyword. A null
			// argument keeps the current child, for example Copy(intervalQualifier: q) keeps
			// ValueExpressionPrimary and Interval. The cast assumes SfEmit returns this concrete
			// type.
			var newNode = (SfValueExpressionInterval)SfEmit.Instance.CreateValueExpressionInterval(valueExpressionPrimary ?? ValueExpressionPrimary, Interval, intervalQualifier ?? IntervalQualifier);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, Replace passes all three children, the keyword included, through the
			// context before emitting the new node.
			return SfEmit.Instance.CreateValueExpressionInterval(ctx.Apply<global::Miberia.AnsiSql.AST.SqlExpr>(ValueExpressionPrimary), ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(Interval), ctx.Apply<global::Miberia.AnsiSql.AST.SqlIntervalQualifier>(IntervalQualifier));
		}


		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return SfLanguageServices.Instance;
			}
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SfValueExpressionInterval>
		{
			public override long Key
			{
				get
				{
					return SfValueExpressionInterval.uniqueKey;
				}
			}
			protected override void WriteChildren(SfValueExpressionInterval node, SerializerContext ctx)
			{
				// These three writes set the order CreateObject must read back in.
				ctx.Write(node.ValueExpressionPrimary);
				ctx.Write(node.Interval);
				ctx.Write(node.IntervalQualifier);
			}
			protected override SfValueExpressionInterval CreateObject(SerializerContext ctx)
			{
				// The arguments are evaluated left to right, so the three Read calls take the
				// children in the order they were written.
				return new SfValueExpressionInterval((global::Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlIntervalQualifier)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfValueExpressionInterval>
		{
			public Builder(SfValueExpressionInterval origin = null)
				: base(origin)
			{
				// Only the expression and qualifier are seeded; the origin's Interval reaches the
				// result later through Origin.Copy in BuildImpl.
				if (origin != null)
				{
					this.valueExpressionPrimary.Value = origin.ValueExpressionPrimary;
					this.intervalQualifier.Value = origin.IntervalQualifier;
				}
			}
			public override int TypeId
			{
				get
				{
					return SfConstants.ValueExpressionInterval;
				}
			}
			private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> valueExpressionPrimary;
			public global::Miberia.AnsiSql.AST.SqlExpr ValueExpressionPrimary
			{
				get
				{
					return this.valueExpressionPrimary.Value;
				}
				set
				{
					// The setter refuses null, so an explicit assignment can never clear the
					// member.
					this.valueExpressionPrimary.SetValue(value ?? throw new System.ArgumentNullException("value", "ValueExpressionPrimary value can't be null."), this);
				}
			}
			public TBuilder GetValueExpressionPrimaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// This returns a nested builder for the expression and links it to the member
				// through the ref field.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.valueExpressionPrimary);
			}
			public void SetValueExpressionPrimaryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
			{
				this.valueExpressionPrimary.SetBuilder(builder, this);
			}
			public MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetValueExpressionPrimarySlot()
			{
				// The static lambda hands back a reference to the field, so the proxy reads and
				// writes this builder's member directly.
				return CreateMemberProxy(this, static builder => ref builder.valueExpressionPrimary);
			}
			private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlIntervalQualifier> intervalQualifier;
			public global::Miberia.AnsiSql.AST.SqlIntervalQualifier IntervalQualifier
			{
				get
				{
					return this.intervalQualifier.Value;
				}
				set
				{
					// The qualifier setter throws on null, the same way as the expression setter.
					this.intervalQualifier.SetValue(value ?? throw new System.ArgumentNullException("value", "IntervalQualifier value can't be null."), this);
				}
			}
			public TBuilder GetIntervalQualifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlIntervalQualifier where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The nested builder obtained here is what BuildImpl builds when it is present.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Miberia.AnsiSql.AST.SqlIntervalQualifier, TNode, TBuilder>(factory, ref this.intervalQualifier);
			}
			public void SetIntervalQualifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlIntervalQualifier
			{
				this.intervalQualifier.SetBuilder(builder, this);
			}
			public MemberProxy<global::Miberia.AnsiSql.AST.SqlIntervalQualifier> GetIntervalQualifierSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.intervalQualifier);
			}
			protected override SfValueExpressionInterval BuildImpl()
			{
				if (this.Origin != null)
				{
					// The qualifier comes from its nested builder if one was set, and otherwise
					// from the stored value. The expression uses GetValue, and the keyword comes
					// from the origin through Copy.
					return this.Origin.Copy(this.valueExpressionPrimary.GetValue(), this.intervalQualifier.Builder?.Build() ?? this.intervalQualifier.Value, CopyTrackerToken);
				}
				try
				{
					// Without an origin, only the expression, the qualifier and Comments are
					// passed on; the builder itself supplies no keyword.
					return SfEmit.Instance.ValueExpressionInterval(this.valueExpressionPrimary.GetValue(), this.intervalQualifier.Builder?.Build() ?? this.intervalQualifier.Value, Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					// An ArgumentNullException from SfEmit is rethrown through
					// GetMissingMemberException so it reports the builder's missing member.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
