/*
 * Models SQL embedded in Scala code: a literal SQL unit between two triple-double-quote
 * punctuators, held in three child slots. The internal constructors require all three children
 * before storing them, and the error constructors build placeholder nodes. The node also carries
 * an AstSource in SqlSource, which can be assigned only once. The Serializer writes and reads that
 * source after the children. Copy, Replace and the Builder produce new nodes through
 * SclEmit.Instance, and the Builder edits only the SQL unit.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
	/// <summary>Class representing productions of type SclSingleSqlExpr.</summary>
	public class SclSingleSqlExpr : SclSingleExpr
	{
		/// <summary>
		/// Unlike SqlUnit, both quote fields are not readonly, so they can be reassigned after
		/// construction.
		/// </summary>
		public SclPunctuator TripleDoubleQuote;
		public readonly SclLiteralValue SqlUnit;
		public SclPunctuator TripleDoubleQuote2;
		/// <summary>
		/// Backing field for SqlSource; it is not a child slot, and the Serializer's custom-data
		/// step stores it.
		/// </summary>
		private AstSource sqlSource;
		public const string NodeName = "SingleSqlExpr";
		private static Factory174 factory;
		private const long uniqueKey = 638561220708116290L;
		public AstSource SqlSource
		{
			get { return sqlSource; }
			// Write-once: the setter throws InvalidOperationException once a non-null value is
			// stored, but assigning while the field is still null is allowed. For example, setting
			// null and then X succeeds, while setting X and then Y throws on Y.
			set { if ((sqlSource != null)) { throw new InvalidOperationException(); } sqlSource = value; }
		}
		
		/// <summary>Initializes a new instance of SclSingleSqlExpr.</summary>
		[ExcludeFromCodeCoverage()]
		internal SclSingleSqlExpr(
			SclPunctuator tripleDoubleQuote,
			SclLiteralValue sqlUnit,
			SclPunctuator tripleDoubleQuote2)
			: this(
			MemberValidation(tripleDoubleQuote, sqlUnit, tripleDoubleQuote2) ? tripleDoubleQuote : default,
			sqlUnit,
			tripleDoubleQuote2,
			default)
		{ }
		
		/// <summary>
		/// Checks the opening quote, the SQL unit, then the closing quote, so the exception names
		/// the first null member in that order.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(
			SclPunctuator tripleDoubleQuote,
			SclLiteralValue sqlUnit,
			SclPunctuator tripleDoubleQuote2)
		{
			var memberName =
				tripleDoubleQuote is null ? nameof(TripleDoubleQuote) :
				sqlUnit is null ? nameof(SqlUnit) :
				tripleDoubleQuote2 is null ? nameof(TripleDoubleQuote2) :
				null
			;
			if ((memberName is not null))
			{
				throw new ArgumentNullException(memberName, "SclSingleSqlExpr must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// The int only separates this unvalidated overload from the internal one; the Serializer
		/// calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected SclSingleSqlExpr(
			SclPunctuator tripleDoubleQuote,
			SclLiteralValue sqlUnit,
			SclPunctuator tripleDoubleQuote2,
			int __filler)
			: base(0)
		{
			this.TripleDoubleQuote = tripleDoubleQuote;
			this.SqlUnit = sqlUnit;
			this.TripleDoubleQuote2 = tripleDoubleQuote2;
		}
		
		[ExcludeFromCodeCoverage()]
		internal SclSingleSqlExpr(
			SclPunctuator tripleDoubleQuote,
			SclLiteralValue sqlUnit,
			SclPunctuator tripleDoubleQuote2,
			ref LocationInfo locationInfo)
			: this(
			ref locationInfo,
			MemberValidation(tripleDoubleQuote, sqlUnit, tripleDoubleQuote2) ? tripleDoubleQuote : default,
			sqlUnit,
			tripleDoubleQuote2)
		{ }
		
		[ExcludeFromCodeCoverage()]
		protected SclSingleSqlExpr(
			ref LocationInfo locationInfo,
			SclPunctuator tripleDoubleQuote,
			SclLiteralValue sqlUnit,
			SclPunctuator tripleDoubleQuote2)
			: base(ref locationInfo, isError: false)
		{
			this.TripleDoubleQuote = tripleDoubleQuote;
			this.SqlUnit = sqlUnit;
			this.TripleDoubleQuote2 = tripleDoubleQuote2;
		}
		
		[ExcludeFromCodeCoverage()]
		protected SclSingleSqlExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage()]
		protected internal SclSingleSqlExpr(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		[ExcludeFromCodeCoverage()]
		protected internal SclSingleSqlExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}
		
		[ExcludeFromCodeCoverage()]
		protected SclSingleSqlExpr(PlainAtom node)
			: base(node)
		{
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType => SclConstants.SingleSqlExpr;
		
		/// <summary>
		/// Slots follow source order: opening quote at 0, SQL unit at 1, closing quote at 2,
		/// matching SlotCount of 3.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(this.TripleDoubleQuote);
			case 1: return slot.Fill(this.SqlUnit);
			case 2: return slot.Fill(this.TripleDoubleQuote2);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int SlotCount => 3;
		
		[ExcludeFromCodeCoverage()]
		public static Factory<SclSingleSqlExpr, Builder> Factory => factory ?? (factory = new Factory174());
		
		/// <summary>Gets a copy of this node. Additional members can be initialized if provided as optional arguments.</summary>
		[ExcludeFromCodeCoverage()]
		public SclSingleSqlExpr Copy(SclLiteralValue sqlUnit = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// A default sqlUnit argument keeps the current unit; both quote punctuators always
			// come from this node.
			var copy = SclEmit.Instance.CreateSingleSqlExpr(this.TripleDoubleQuote, sqlUnit == default ? this.SqlUnit : sqlUnit, this.TripleDoubleQuote2);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SclEmit.Instance.CreateSingleSqlExpr(ctx.Apply(this.TripleDoubleQuote), ctx.Apply(this.SqlUnit), ctx.Apply(this.TripleDoubleQuote2));
		}
		
		[ExcludeFromCodeCoverage()][Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SclSingleSqlExpr>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(SclSingleSqlExpr node, SerializerContext ctx)
			{
				ctx.Write(node.TripleDoubleQuote);
				ctx.Write(node.SqlUnit);
				ctx.Write(node.TripleDoubleQuote2);
				// The custom data is written after the three children, so CreateObject must read
				// the children before calling ReadCustomData.
				WriteCustomData(node, ctx);
			}
			
			protected override SclSingleSqlExpr CreateObject(SerializerContext ctx)
			{
				var instance = new SclSingleSqlExpr((SclPunctuator)ctx.Read(), (SclLiteralValue)ctx.Read(), (SclPunctuator)ctx.Read(), 0);
				// The new instance has no SqlSource yet, so the write-once setter accepts the
				// value read here.
				ReadCustomData(instance, ctx);
				return instance;
			}
			
			private static void WriteCustomData(SclSingleSqlExpr node, SerializerContext ctx)
			{
				ctx.Write(node.SqlSource);
			}
			
			private static void ReadCustomData(SclSingleSqlExpr node, SerializerContext ctx)
			{
				node.SqlSource = (AstSource)ctx.Read();
			}
			
		}
		
		/// <summary>Provides a factory for instances of SclSingleSqlExpr.</summary>
		[ExcludeFromCodeCoverage()]
		private class Factory174 : Factory<SclSingleSqlExpr, Builder>
		{
			protected override SclSingleSqlExpr CreateErrorNode(ref LocationInfo location)
			{
				return new SclSingleSqlExpr(ref location);
			}
			
			protected override SclSingleSqlExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SclSingleSqlExpr(text);
			}
			
			public override Builder CreateBuilder(SclSingleSqlExpr node)
			{
				return new Builder(node);
			}
			
		}
		
		/// <summary>Provides a builder for instances of SclSingleSqlExpr.</summary>
		[ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<SclSingleSqlExpr>
		{
			/// <summary>
			/// A plain field rather than a Member; the constructor fills it from the origin's
			/// SqlUnit.
			/// </summary>
			private SclLiteralValue sqlUnit;
			
			public Builder(SclSingleSqlExpr origin = default)
				: base(origin)
			{
				if ((origin is not null))
				{
					sqlUnit = origin.SqlUnit;
				}
			}
			
			public override int TypeId => SclConstants.SingleSqlExpr;
			
			public SclLiteralValue SqlUnit
			{
				get { return sqlUnit; }
				set 
				{
					// Null is refused only when there is no origin; with an origin, a null unit
					// makes Copy keep the origin's SqlUnit.
					if ((Origin is null) && (value is null)) { throw new ArgumentNullException(nameof(value), "SqlUnit value can't be null."); }
					sqlUnit = value;
					SetModified();
				}
			}
			
			/// <summary>
			/// Only the SQL unit is passed on. An origin is copied with it; otherwise the emitter
			/// gets the unit and the comments, and any null-argument failure becomes the
			/// missing-member exception.
			/// </summary>
			protected override SclSingleSqlExpr BuildImpl()
			{
				if ((Origin is not null))
				{
					return Origin.Copy(sqlUnit, CopyTrackerToken);
				}
				try
				{
					return SclEmit.Instance.SingleSqlExpr(sqlUnit, comments: Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
