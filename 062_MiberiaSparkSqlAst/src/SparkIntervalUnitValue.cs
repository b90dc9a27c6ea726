/*
 * Models one signed amount-and-unit term of an interval as an immutable syntax node with an
 * optional sign, a literal and a date-time keyword. The internal constructors check that the
 * literal and unit are non-null, then pass to protected constructors that only assign fields; the
 * error-node constructors leave the members unset. GetSlot exposes the children in the order sign,
 * value, unit, and the serializer writes and reads them in that same order. Copy and Replace
 * produce new nodes through SparkEmit. The nested Builder gathers members and then either copies
 * an origin node or creates a fresh one.
 */
namespace Miberia.Spark.Sql.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using s = Zenletia.Common.Serialization;
	using BF = Zenletia.Common.AST.BaseBuilder.IBaseBuilder;
	using c = System.ComponentModel.Composition;
	using Tracker = Zenletia.Common.Tools.ICopyTrackerTokenSource;
	using Replacer = Zenletia.Common.Tools.ReplacerContext;
	using Miberia.AnsiSql.AST;
	
	public class SparkIntervalUnitValue : SparkCompound
	{
		public readonly Option<SqlSign> Sign;
		public readonly SqlLiteral Value;
		public readonly SqlDateTimeKeyword Unit;
		
		/// <summary>
		/// Only a SqlMinusOperator sign adds a leading "-"; other signs add nothing. For example, a
		/// minus sign, literal text '3' and unit text DAY give "-3 DAY".
		/// </summary>
		public override string ToString()
		{
			string sign = Sign.Value is SqlMinusOperator ? "-" : string.Empty;
			// Trim removes every leading and trailing single quote, so '10' becomes 10; quotes
			// inside the text stay.
			string text = Value.Text.Trim('\'');
			string unit = Unit.Text;
			return sign + text + " " + unit;
		}
		
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlLiteral value, SqlDateTimeKeyword unit)
		{
			// Value is reported ahead of Unit when both are null, and the chosen name becomes the
			// exception's parameter name.
			var p = value is null ? "Value" : unit is null ? "Unit" : default;
			if (p != default)
				throw new ArgumentNullException(p, "SparkIntervalUnitValue must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The ternary runs MemberValidation before chaining; the check throws rather than
		/// returning false, so sign always passes through unchanged, and sign itself is never
		/// checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkIntervalUnitValue(Option<SqlSign> sign, SqlLiteral value, SqlDateTimeKeyword unit) : this(MemberValidation(value, unit) ? sign : default, value, unit, 0) { }

		[ExcludeFromCodeCoverage]
		internal SparkIntervalUnitValue(Option<SqlSign> sign, SqlLiteral value, SqlDateTimeKeyword unit, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value, unit) ? sign : default, value, unit) { }

		/// <summary>
		/// The unused int only tells this overload apart from the validating one with the same
		/// member types; the serializer uses it to rebuild nodes without the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkIntervalUnitValue(Option<SqlSign> sign, SqlLiteral value, SqlDateTimeKeyword unit, int __filler) : base(0)
		{
			this.Sign = sign;
			this.Value = value;
			this.Unit = unit;
		}
		
		[ExcludeFromCodeCoverage]
		protected SparkIntervalUnitValue(ref LocationInfo locationInfo, Option<SqlSign> sign, SqlLiteral value, SqlDateTimeKeyword unit) : base(ref locationInfo, false)
		{
			this.Sign = sign;
			this.Value = value;
			this.Unit = unit;
		}
		
		[ExcludeFromCodeCoverage]
		protected SparkIntervalUnitValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SparkIntervalUnitValue(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Builds an error node: isError is passed as true and no members are assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkIntervalUnitValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SparkIntervalUnitValue(PlainAtom node) : base (node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SparkConstants.IntervalUnitValue; }
		}
		
		/// <summary>
		/// Index 0 lets the Option fill the slot itself, which covers an absent sign; indexes 1 and
		/// 2 hold Value and Unit. This must stay consistent with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return Sign.Fill(ref slot);
				case 1: return slot.Fill(this.Value);
				case 2: return slot.Fill(this.Unit);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}
		
		/// <summary>
		/// The factory is created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SparkIntervalUnitValue, SparkIntervalUnitValue.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// The nullable Option lets a caller leave sign out (null, keeping the current sign) or
		/// pass an explicit Option, even an empty one, to replace it. A null value or unit keeps
		/// the current member, so Copy(unit: hour) keeps both the sign and the value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkIntervalUnitValue Copy(Option<SqlSign>? sign = default, SqlLiteral value = null, SqlDateTimeKeyword unit = null, Tracker trackerTokenSource = null)
		{
			var newNode = SparkEmit.Instance.CreateIntervalUnitValue((sign.HasValue ? sign.Value : this.Sign), value ?? this.Value, unit ?? this.Unit);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		
		/// <summary>
		/// Each child is run through the replacer context, and a new node is built from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Replacer ctx)
		{
			return SparkEmit.Instance.CreateIntervalUnitValue(ctx.Apply<SqlSign>(this.Sign), ctx.Apply<SqlLiteral>(this.Value), ctx.Apply<SqlDateTimeKeyword>(this.Unit));
		}
		
		public const string NodeName = "IntervalUnitValue";
		static NodeFactory factory;
		/// <summary>
		/// This key is returned as the serializer's Key, which identifies this node type in
		/// serialized data.
		/// </summary>
		const long uniqueKey = 639276723765238204L;
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SparkIntervalUnitValue, SparkIntervalUnitValue.Builder>
		{
			protected override SparkIntervalUnitValue CreateErrorNode(ref LocationInfo location)
			{
				return new SparkIntervalUnitValue(ref location);
			}
			
			protected override SparkIntervalUnitValue CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkIntervalUnitValue(text);
			}
			
			public override Builder CreateBuilder(SparkIntervalUnitValue node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[c::ExportAttribute(typeof(s::ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkIntervalUnitValue>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// The write order here must match the read order in CreateObject, or the children
			/// would be read into the wrong members.
			/// </summary>
			protected override void WriteChildren(SparkIntervalUnitValue node, SerializerContext ctx)
			{
				node.Sign.Serialize(ctx);
				ctx.Write(node.Value);
				ctx.Write(node.Unit);
			}
			
			protected override SparkIntervalUnitValue CreateObject(SerializerContext ctx)
			{
				return new SparkIntervalUnitValue(Option<SqlSign>.Read(ctx), (SqlLiteral)ctx.Read(), (SqlDateTimeKeyword)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
		public class Builder : CompoundBuilder<SparkIntervalUnitValue>
		{
			/// <summary>
			/// The origin's sign is copied only when it is present, so the sign member otherwise
			/// stays empty.
			/// </summary>
			public Builder(SparkIntervalUnitValue origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.Sign.HasValue)
					{
						this.sign.Value = origin.Sign.Value;
					}
					this.value = origin.Value;
					this.unit = origin.Unit;
				}
			}
			
			public override int TypeId
			{
				get { return SparkConstants.IntervalUnitValue; }
			}
			
			public SqlSign Sign
			{
				get { return this.sign.Value; }
				set { this.sign.SetValue(value, this); }
			}
			
			public TBuilder GetSignBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSign where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BF)this).GetBuilder<SqlSign, TNode, TBuilder>(factory, ref this.sign);
			}
			
			public void SetSignBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : SqlSign
			{
				this.sign.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlSign> GetSignSlot ()
			{
				return CreateMemberProxy<Builder, SqlSign>(this, (ref Member<SqlSign> (t) => ref t.sign));
			}
			
			public SqlLiteral Value
			{
				get { return this.value; }
				// Null is refused only when there is no origin. With an origin, a null value is
				// passed to Copy, which keeps the origin's Value.
				set
				{
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "Value value can't be null.");
					this.value = value;
					SetModified();
				}
			}
			
			public SqlDateTimeKeyword Unit
			{
				get { return this.unit; }
				set
				{
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "Unit value can't be null.");
					this.unit = value;
					SetModified();
				}
			}
			
			/// <summary>
			/// In both branches, a sign builder, if one is set, overrides the stored sign value.
			/// With an origin, the sign is wrapped in Option.New so Copy always receives it
			/// explicitly. Without an origin, a missing value or unit raises ArgumentNullException,
			/// which is turned into a missing-member exception.
			/// </summary>
			protected override SparkIntervalUnitValue BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(sign: Option.New(((IBuilder<SqlSign>)sign.Builder)?.Build() ?? sign.Value), value: this.value, unit: this.unit, trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return SparkEmit.Instance.IntervalUnitValue(this.value, this.unit, sign: ((IBuilder<SqlSign>)this.sign.Builder)?.Build() ?? this.sign.Value);
					}
					catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
				}
			}

			Member<SqlSign> sign;
			SqlLiteral value;
			SqlDateTimeKeyword unit;
		}
	}
}
