/*
 * Represents an interval literal made of a keyword followed by a sequence of amount-and-unit
 * terms, each with its own optional sign. It meets the interval-literal interface by returning no
 * overall sign or qualifier, and its string form joins the terms. The internal constructors check
 * that the keyword and the sequence are non-null; the protected ones only assign fields. Every
 * constructor reads the static InitToken, which is taken from SparkLanguageServices. Copy and the
 * Builder change only Units, while Replace can also swap the keyword.
 */
namespace Miberia.Spark.Sql.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using s = Zenletia.Common.Serialization;
	using BF = Zenletia.Common.AST.BaseBuilder.IBaseBuilder;
	using c = System.ComponentModel.Composition;
	using Tracker = Zenletia.Common.Tools.ICopyTrackerTokenSource;
	using Replacer = Zenletia.Common.Tools.ReplacerContext;
	using Miberia.AnsiSql.AST;
	using Miberia.AnsiSql.AST.Interfaces;
	using Miberia.Hv.Sql.Ast;
	
	public class SparkMultiUnitsIntervalExpr : SqlExpr, ISparkAst, IHvAst, IAst, IVisitable<IAst>, ILocatable, ISqlIntervalLiteral, ISqlCompound, ICompound, ISql
	{
		public readonly SqlKeyword Interval;
		public readonly Sequence<SparkIntervalUnitValue> Units;
		
		/// <summary>
		/// Signs belong to the separate unit terms, so the whole literal reports none.
		/// </summary>
		public SqlSign GetSign()
		{
			return null;
		}
		
		/// <summary>
		/// The terms are joined with single spaces, so "1 DAY" and "-3 HOUR" give "1 DAY -3 HOUR".
		/// The keyword is left out, and an empty sequence gives an empty string.
		/// </summary>
		public string GetStringRepresentation()
		{
			return string.Join<SparkIntervalUnitValue>(' ', this.Units);
		}
		
		/// <summary>
		/// There is no single qualifier, since each term carries its own unit keyword.
		/// </summary>
		public SqlIntervalQualifier GetIntervalQualifier()
		{
			return null;
		}
		
		[ExcludeFromCodeCoverage]
		internal SparkMultiUnitsIntervalExpr(SqlKeyword interval, Sequence<SparkIntervalUnitValue> units) : this(MemberValidation(interval, units) ? interval : default, units, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword interval, Sequence<SparkIntervalUnitValue> units)
		{
			// Interval is checked ahead of Units, so it is the name reported when both are null.
			var p = interval is null ? "Interval" : units is null ? "Units" : default;
			if (p != default)
				throw new ArgumentNullException(p, "SparkMultiUnitsIntervalExpr must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The unused int marks the overload that skips the null check; the serializer rebuilds
		/// nodes through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkMultiUnitsIntervalExpr(SqlKeyword interval, Sequence<SparkIntervalUnitValue> units, int __filler) : base(0)
		{
			// Reading InitToken ties node construction to the static initializer, which pulls the
			// value from SparkLanguageServices.
			_ = InitToken;
			this.Interval = interval;
			this.Units = units;
		}
		
		[ExcludeFromCodeCoverage]
		internal SparkMultiUnitsIntervalExpr(SqlKeyword interval, Sequence<SparkIntervalUnitValue> units, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(interval, units) ? interval : default, units)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SparkMultiUnitsIntervalExpr(ref LocationInfo locationInfo, SqlKeyword interval, Sequence<SparkIntervalUnitValue> units) : base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Interval = interval;
			this.Units = units;
		}
		
		[ExcludeFromCodeCoverage]
		protected SparkMultiUnitsIntervalExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SparkMultiUnitsIntervalExpr(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SparkMultiUnitsIntervalExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected SparkMultiUnitsIntervalExpr(PlainAtom node) : base (node)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SparkConstants.MultiUnitsIntervalExpr; }
		}
		
		/// <summary>
		/// Slot 0 holds the keyword. Slot 1 is filled by the sequence as a whole, not once per
		/// term. This must agree with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Interval);
				case 1: return this.Units.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}
		
		[ExcludeFromCodeCoverage]
		public static Factory<SparkMultiUnitsIntervalExpr, SparkMultiUnitsIntervalExpr.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// Copy always keeps the existing Interval keyword; passing null units keeps the current
		/// sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkMultiUnitsIntervalExpr Copy(Sequence<SparkIntervalUnitValue> units = null, Tracker trackerTokenSource = null)
		{
			var newNode = SparkEmit.Instance.CreateMultiUnitsIntervalExpr(this.Interval, units ?? this.Units);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Replacer ctx)
		{
			// Unlike Copy, a replacer context can also substitute the Interval keyword.
			return SparkEmit.Instance.CreateMultiUnitsIntervalExpr(ctx.Apply<SqlKeyword>(this.Interval), ctx.Apply<SparkIntervalUnitValue>(this.Units));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return SparkLanguageServices.Instance; }
		}
		
		/// <summary>
		/// The static constructor copies SparkLanguageServices.InitToken, which causes that type to
		/// be initialized first.
		/// </summary>
		static SparkMultiUnitsIntervalExpr()
		{
			InitToken = SparkLanguageServices.InitToken;
		}
		
		public const string NodeName = "MultiUnitsIntervalExpr";
		static readonly Nil InitToken;
		
		/// <summary>
		/// The literal is reported as an atomic operand.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Precedence Precedence
		{
			get { return Precedence.Atomic; }
		}
		
		static NodeFactory factory;
		const long uniqueKey = 639276723765240124L;
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SparkMultiUnitsIntervalExpr, SparkMultiUnitsIntervalExpr.Builder>
		{
			protected override SparkMultiUnitsIntervalExpr CreateErrorNode(ref LocationInfo location)
			{
				return new SparkMultiUnitsIntervalExpr(ref location);
			}
			
			protected override SparkMultiUnitsIntervalExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkMultiUnitsIntervalExpr(text);
			}
			
			public override Builder CreateBuilder(SparkMultiUnitsIntervalExpr node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[c::ExportAttribute(typeof(s::ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkMultiUnitsIntervalExpr>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// The write order must match CreateObject's reads: the keyword first, then the
			/// sequence.
			/// </summary>
			protected override void WriteChildren(SparkMultiUnitsIntervalExpr node, SerializerContext ctx)
			{
				ctx.Write(node.Interval);
				node.Units.Serialize(ctx);
			}
			
			protected override SparkMultiUnitsIntervalExpr CreateObject(SerializerContext ctx)
			{
				return new SparkMultiUnitsIntervalExpr((SqlKeyword)ctx.Read(), Sequence<SparkIntervalUnitValue>.Read(ctx), 0);
			}
		}
		
		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkMultiUnitsIntervalExpr>
		{
			/// <summary>
			/// Only the origin's Units are copied, because the builder does not hold the keyword.
			/// </summary>
			public Builder(SparkMultiUnitsIntervalExpr origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.units = origin.Units;
				}
			}
			
			public override int TypeId
			{
				get { return SparkConstants.MultiUnitsIntervalExpr; }
			}
			
			/// <summary>
			/// The sequence builder is created lazily from the current units. Once it exists,
			/// BuildImpl prefers its result over the units field.
			/// </summary>
			public SequenceBuilder<SparkIntervalUnitValue> UnitsBuilder
			{
				get
				{
					return unitsBuilder ?? (unitsBuilder = CreateSequenceBuilder<SparkIntervalUnitValue>(this.units));
				}
			}
			
			public Sequence<SparkIntervalUnitValue> Units
			{
				get { return this.units; }
				// Assigning Units drops any pending sequence builder so the assigned sequence
				// takes effect. Unlike the single-term builder, null is not checked here.
				set
				{
					this.units = value;
					SetModified();
					this.unitsBuilder = null;
				}
			}
			
			/// <summary>
			/// With an origin, Copy keeps the origin's keyword. Without one, only the units and the
			/// builder's Comments go to SparkEmit, and an ArgumentNullException is turned into a
			/// missing-member exception.
			/// </summary>
			protected override SparkMultiUnitsIntervalExpr BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(units: this.unitsBuilder?.Build() ?? this.units, trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return SparkEmit.Instance.MultiUnitsIntervalExpr(units: this.unitsBuilder?.Build() ?? this.units, comments: this.Comments);
					}
					catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
				}
			}

			Sequence<SparkIntervalUnitValue> units;
			SequenceBuilder<SparkIntervalUnitValue> unitsBuilder;
		}
	}
}
