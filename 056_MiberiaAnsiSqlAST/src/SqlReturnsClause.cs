/*
 * Represents a RETURNS clause node made of a Returns keyword and a SqlReturnsType, marked through
 * its interfaces as a top-level script element and a referencing code unit. Validating internal
 * constructors reject a null keyword or type, while the filler overloads used by the Serializer
 * assign directly. Copy and the Builder can swap in a new ReturnsType but always keep the existing
 * Returns keyword, and Replace rewrites both children through a ReplacerContext. GetSlot,
 * WriteChildren and CreateObject all use the same order, Returns then ReturnsType.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
	[Category("Query", true, false), GrammarElement("RETURNS", true, false)]
    public class SqlReturnsClause : SqlCompound,
		ISqlCodeUnit,
		IScriptTopLevelElement,
		ISqlReferencingElement
	{
		/// <summary>
		/// A fixed category string for every instance; GetElementKind likewise always reports
		/// Returns.
		/// </summary>
		public string CodeUnitCategory => "OTHER";
		public ElementKind GetElementKind() => ElementKind.Returns;

		public readonly SqlKeyword Returns;

		public readonly SqlReturnsType ReturnsType;

		public const string NodeName = "ReturnsClause";

		private static NodeFactory factory;
		private const long uniqueKey = 639276723486375287L;

		#region Public constructors

		/// <summary>
		/// MemberValidation sits in the argument list so the null check runs before chaining; it
		/// either throws or yields true, passing returns on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlReturnsClause(SqlKeyword returns, SqlReturnsType returnsType)
			: this((MemberValidation(returns, returnsType) ? returns : null), returnsType, 0 /*filler*/)
		{}

		/// <summary>
		/// Checks Returns before ReturnsType, so if both are null the exception's parameter name is
		/// Returns.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword returns, SqlReturnsType returnsType)
		{
			string missingMemberName =
				returns == null ? "Returns" :
				returnsType == null ? "ReturnsType" :
				null;
			if (missingMemberName != null)
			{
				throw new ArgumentNullException(missingMemberName, "SqlReturnsClause must not contain null members.");
			}

			return true;
		}

		#endregion

		#region Protected constructors
		/// <summary>
		/// Skips validation; the int parameter only separates this signature from the validating
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlReturnsClause(SqlKeyword returns, SqlReturnsType returnsType, int __filler)
			: base(0 /*filler*/)
		{
			Returns = returns;
			ReturnsType = returnsType;
		}

		[ExcludeFromCodeCoverage]
		internal SqlReturnsClause(SqlKeyword returns, SqlReturnsType returnsType, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(returns, returnsType) ? returns : null), returnsType)
		{}

		/// <summary>
		/// Passes false as the error flag, unlike the error constructor that takes only a location
		/// and passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlReturnsClause(ref LocationInfo locationInfo, SqlKeyword returns, SqlReturnsType returnsType)
			: base(ref locationInfo, false)
		{
			Returns = returns;
			ReturnsType = returnsType;
		}

		[ExcludeFromCodeCoverage]
		protected SqlReturnsClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		#endregion

		#region Error constructors
		[ExcludeFromCodeCoverage]
		protected internal SqlReturnsClause(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal SqlReturnsClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected SqlReturnsClause(PlainAtom node) : base(node) {}

		#endregion

		#region Ast methods
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.ReturnsClause; }}

		/// <summary>
		/// Slot 0 is Returns and slot 1 is ReturnsType, agreeing with SlotCount; other indexes
		/// throw ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(Returns);
			if (index == 1) return slot.Fill(ReturnsType);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		/// <summary>
		/// NodeFactory is created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlReturnsClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); }}

		/// <summary>
		/// A null returnsType keeps the current one, so Copy() with no arguments rebuilds from the
		/// same two children; the Returns keyword cannot be replaced here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlReturnsClause Copy(
			SqlReturnsType returnsType = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateReturnsClause(
				Returns,
				returnsType ?? ReturnsType);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) { return SqlEmit.Instance.CreateReturnsClause(ctx.Apply<SqlKeyword>(Returns), ctx.Apply<SqlReturnsType>(ReturnsType)); }
		#endregion

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlReturnsClause, Builder>
		{
			protected override SqlReturnsClause CreateErrorNode (ref LocationInfo location) { return new SqlReturnsClause(ref location); }

			protected override SqlReturnsClause CreateErrorNode (Sequence<PlainAtom> text) { return new SqlReturnsClause(text); }
			public override Builder CreateBuilder (SqlReturnsClause node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlReturnsClause>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(SqlReturnsClause node, SerializerContext ctx)
			{
				ctx.Write(node.Returns);
				ctx.Write(node.ReturnsType);
			}

			/// <summary>
			/// Reads in the order WriteChildren wrote and uses the filler constructor, so read-back
			/// children are not null-checked.
			/// </summary>
			protected override SqlReturnsClause CreateObject(SerializerContext ctx)
			{
				return new SqlReturnsClause(
					(SqlKeyword)ctx.Read(),
					(SqlReturnsType)ctx.Read(),
					0 /*filler*/);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlReturnsClause>
		{
			/// <summary>
			/// Holds either a node value or a nested builder for ReturnsType; there is no member
			/// for Returns, which comes from SqlEmit or from the origin.
			/// </summary>
			private Member<SqlReturnsType> returnsType;

			/// <summary>
			/// Seeds the member from the origin so that a builder made from an existing node starts
			/// with its ReturnsType.
			/// </summary>
			public Builder(SqlReturnsClause origin = null) : base(origin)
			{
				if(origin != null)
				{
					returnsType.Value = origin.ReturnsType;
				}
			}

			public override int TypeId { get {return SqlConstants.ReturnsClause;}}

			public SqlReturnsType ReturnsType
			{
				get { return returnsType.Value; }
				// Null is rejected here with the parameter name value, so the type cannot be
				// cleared through this property.
				set { returnsType.SetValue(value ?? throw new ArgumentNullException("value", "ReturnsType value can't be null."), this); }
			}

			/// <summary>
			/// Passes the member by reference to GetBuilder so a nested builder can be stored in
			/// returnsType.
			/// </summary>
			public TBuilder GetReturnsTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlReturnsType where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref returnsType);
			}

			public void SetReturnsTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReturnsType
			{
				returnsType.SetBuilder(builder, this);
			}

			/// <summary>
			/// The proxy reads and writes this builder's own field through the ref-returning
			/// lambda.
			/// </summary>
			public MemberProxy<SqlReturnsType> GetReturnsTypeSlot()
			{
				return CreateMemberProxy(this, b => ref b.returnsType);
			}
			/// <summary>
			/// The origin path copies with the current type; otherwise SqlEmit creates the clause
			/// from the type and the comments, and a null-argument failure is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override SqlReturnsClause BuildImpl()
			{
				if(Origin != null) return Origin.Copy(returnsType.GetValue(), CopyTrackerToken);
				
				try
				{
					return SqlEmit.Instance.ReturnsClause(returnsType.GetValue(), Comments);
				}
				catch (ArgumentNullException ex){ throw GetMissingMemberException(ex); }
			}
		}
	}
}
