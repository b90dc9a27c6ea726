/*
 * Represents a DB2 distinct data type as a syntax-tree node: a source data type, the WITH, WEAK,
 * TYPE and RULES keywords, and optional NOT, NULL and CHECK keywords with an optional check
 * condition, all held in readonly fields. Internal constructors check the five required members
 * for null and then hand off to protected constructors that only assign. The serializer, Copy,
 * Replace and the nested Builder each rebuild nodes from these nine members, and they all use the
 * same member order that GetSlot exposes.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// 
	///    DB2DistinctDataType
	///       : SqlDataType Keyword.WITH &lt;DB2Word&gt;(WEAK)
	///           Keyword.TYPE &lt;DB2Word&gt;(RULES) 
	///           (Keyword.NOT_NULL^)
	///           (Keyword.NULL^)
	///           (Keyword.CHECK^)
	///           (SqlParenthesizedBooleanValueExpression ParenScope)?
	///       ;
	/// 
	/// </summary>
	public class Db2DistinctDataType : SqlDataType
	{
		/// <summary>
		/// The first five members are required; the public constructors reject null for any of
		/// them, but the serializer and the protected constructors do not check them.
		/// </summary>
		public readonly SqlDataType SourceDataType;
		public readonly SqlKeyword With;
		public readonly Db2Keyword WEAK;
		public readonly SqlKeyword Type;
		public readonly Db2Keyword RULES;
		/// <summary>
		/// The four optional members may be empty Options, and no constructor checks them.
		/// </summary>
		public readonly Option<SqlKeyword> Not;
		public readonly Option<SqlKeyword> Null;
		public readonly Option<SqlKeyword> Check;
		public readonly Option<SqlParenthesizedBooleanValueExpression> CheckCondition;
	
		public const string NodeName = "DistinctDataType";
		/// <summary>
		/// Holds a copy of Db2LanguageServices.InitToken, taken in the static constructor; every
		/// instance constructor reads it.
		/// </summary>
		private static readonly global::Zenletia.Common.Nil InitToken;
		/// <summary>
		/// Every distinct type reports UserDefined, whatever its source type is.
		/// </summary>
		public override SqlType Value { get { return SqlType.UserDefined; } }
	
		/// <summary>
		/// The format argument is ignored, and the source type is always named with
		/// SimpleQualified; a source named INTEGER yields "Distinct INTEGER".
		/// </summary>
		public override string GetName(NameFormat format)
		{
			return "Distinct " + SourceDataType.GetName(NameFormat.SimpleQualified);
		}

		/// <summary>
		/// This validating entry point chains to the protected overload that takes the extra int
		/// argument; that overload differs from this one only by that argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2DistinctDataType(SqlDataType sourceDataType, SqlKeyword with, Db2Keyword wEAK, SqlKeyword type, Db2Keyword rULES, Option<SqlKeyword> not, Option<SqlKeyword> @null, Option<SqlKeyword> check, Option<SqlParenthesizedBooleanValueExpression> checkCondition)
			: this(MemberValidation(sourceDataType, with, wEAK, type, rULES) ? sourceDataType : null, with, wEAK, type, rULES, not, @null, check, checkCondition, 0)
		{
		}

	  /// <summary>
	  /// Returns true or throws, so it can be used inside a constructor initializer before the
	  /// chained call runs.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlDataType sourceDataType, SqlKeyword with, Db2Keyword wEAK, SqlKeyword type, Db2Keyword rULES)
		{
			// When several members are null, only the first in the order SourceDataType, With,
			// WEAK, Type, RULES is reported.
			string paramName = sourceDataType == null ? "SourceDataType" : with == null ? "With" : wEAK == null ? "WEAK" : type == null ? "Type" : rULES == null ? "RULES" : null;
			if (paramName != null) throw new ArgumentNullException(paramName, "Db2DistinctDataType must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns the members without validation and passes 0 to the base constructor; the
		/// serializer calls this constructor directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistinctDataType(SqlDataType sourceDataType, SqlKeyword with, Db2Keyword wEAK, SqlKeyword type, Db2Keyword rULES, Option<SqlKeyword> not, Option<SqlKeyword> @null, Option<SqlKeyword> check, Option<SqlParenthesizedBooleanValueExpression> checkCondition, int __filler)
			: base(0)
		{
			_ = InitToken;
			this.SourceDataType = sourceDataType;
			this.With = with;
			this.WEAK = wEAK;
			this.Type = type;
			this.RULES = rULES;
			this.Not = not;
			this.Null = @null;
			this.Check = check;
			this.CheckCondition = checkCondition;
		}

		/// <summary>
		/// Same validation as the other internal constructor, but it keeps the given source
		/// location and passes isError false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2DistinctDataType(SqlDataType sourceDataType, SqlKeyword with, Db2Keyword wEAK, SqlKeyword type, Db2Keyword rULES, Option<SqlKeyword> not, Option<SqlKeyword> @null, Option<SqlKeyword> check, Option<SqlParenthesizedBooleanValueExpression> checkCondition, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(sourceDataType, with, wEAK, type, rULES) ? sourceDataType : null, with, wEAK, type, rULES, not, @null, check, checkCondition)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2DistinctDataType(ref LocationInfo locationInfo, SqlDataType sourceDataType, SqlKeyword with, Db2Keyword wEAK, SqlKeyword type, Db2Keyword rULES, Option<SqlKeyword> not, Option<SqlKeyword> @null, Option<SqlKeyword> check, Option<SqlParenthesizedBooleanValueExpression> checkCondition)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.SourceDataType = sourceDataType;
			this.With = with;
			this.WEAK = wEAK;
			this.Type = type;
			this.RULES = rULES;
			this.Not = not;
			this.Null = @null;
			this.Check = check;
			this.CheckCondition = checkCondition;
		}

		/// <summary>
		/// Error-node constructors leave every member null or default, so code reading the members
		/// of an error node must allow for that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DistinctDataType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2DistinctDataType(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// The factory uses this constructor for error nodes with a location; it always marks the
		/// node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2DistinctDataType(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2DistinctDataType(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.DistinctDataType; }
		}

		/// <summary>
		/// Slots 0 to 8 follow the constructor order; optional slots delegate to Option.Fill, and
		/// any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(SourceDataType);
				case 1: return slot.Fill(With);
				case 2: return slot.Fill(WEAK);
				case 3: return slot.Fill(Type);
				case 4: return slot.Fill(RULES);
				case 5: return Not.Fill(ref slot);
				case 6: return Null.Fill(ref slot);
				case 7: return Check.Fill(ref slot);
				case 8: return CheckCondition.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must stay equal to the number of cases in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 9; } }

		static Db2DistinctDataType()
		{
			Db2DistinctDataType.InitToken = Db2LanguageServices.InitToken;
		}
	
		/// <summary>
		/// Creates error nodes from a location or from raw text, and builders seeded from an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2DistinctDataType, Builder>
		{
			protected override Db2DistinctDataType CreateErrorNode(ref LocationInfo location)
			{
				return new Db2DistinctDataType(ref location);
			}

			protected override Db2DistinctDataType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2DistinctDataType(text);
			}

			public override Builder CreateBuilder(Db2DistinctDataType node)
			{
				return new Db2DistinctDataType.Builder(node);
			}
		}

		private static NodeFactory factory;

		/// <summary>
		/// The factory is created on first access and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2DistinctDataType, Db2DistinctDataType.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate and identified by Key.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<Db2DistinctDataType>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Write order must match the read order in CreateObject: five required members, then
			/// the four Options.
			/// </summary>
			protected override void WriteChildren(Db2DistinctDataType node, SerializerContext ctx)
			{
				ctx.Write(node.SourceDataType);
				ctx.Write(node.With);
				ctx.Write(node.WEAK);
				ctx.Write(node.Type);
				ctx.Write(node.RULES);
				node.Not.Serialize(ctx);
				node.Null.Serialize(ctx);
				node.Check.Serialize(ctx);
				node.CheckCondition.Serialize(ctx);
			}

			protected override Db2DistinctDataType CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating constructor, so null required members read from the
				// stream are not rejected here.
				return new Db2DistinctDataType((SqlDataType)ctx.Read(), (SqlKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), (SqlKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlParenthesizedBooleanValueExpression>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// A null argument keeps this node's value; for the three flags, true inserts the keyword
		/// and false removes it; a non-null checkCondition replaces the condition even if it is
		/// empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2DistinctDataType Copy(SqlDataType sourceDataType = null, bool? not = null, bool? @null = null, bool? check = null, Option<SqlParenthesizedBooleanValueExpression>? checkCondition = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// With, WEAK, Type and RULES are always carried over from this node; for example, not:
			// false with @null: null gives an empty Not and the existing Null.
			Db2DistinctDataType result = Db2Emit.Instance.CreateDistinctDataType(sourceDataType ?? this.SourceDataType, this.With, this.WEAK, this.Type, this.RULES, not.HasValue ? not.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Not : global::Zenletia.Common.AST.Option.Empty : this.Not, @null.HasValue ? @null.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Null : global::Zenletia.Common.AST.Option.Empty : this.Null, check.HasValue ? check.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Check : global::Zenletia.Common.AST.Option.Empty : this.Check, checkCondition.HasValue ? checkCondition.Value : this.CheckCondition);
			// Records the new node as a copy, using the optional tracker token source.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Passes each of the nine members through ctx.Apply and rebuilds the node through Db2Emit
		/// from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateDistinctDataType(ctx.Apply(this.SourceDataType), ctx.Apply(this.With), ctx.Apply(this.WEAK), ctx.Apply(this.Type), ctx.Apply(this.RULES), ctx.Apply(this.Not), ctx.Apply(this.Null), ctx.Apply(this.Check), ctx.Apply(this.CheckCondition));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return Db2LanguageServices.Instance; }
		}
	
		/// <summary>
		/// Collects changes to a node, or the parts of a new one, and produces the node in
		/// BuildImpl.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2001")]
		[ExcludeFromCodeCoverage]
		new public class Builder : CompoundBuilder<Db2DistinctDataType>
		{
			[ExcludeFromCodeCoverage]
			public Builder(Db2DistinctDataType origin = null)
				: base(origin)
			{
				// The flags and the condition are set only when present on the origin, so absent
				// parts stay null and Copy keeps the origin's empty values.
				if (origin != null)
				{
					sourceDataType.Value = origin.SourceDataType;
					if (origin.Not.HasValue) this.@not = origin.Not.HasValue;
					if (origin.Null.HasValue) this.@null = origin.Null.HasValue;
					if (origin.Check.HasValue) this.check = origin.Check.HasValue;
					if (origin.CheckCondition.HasValue) checkCondition.Value = origin.CheckCondition.Value;
				}
			}

			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return Db2Constants.DistinctDataType; } }

			private Member<SqlDataType> sourceDataType;
			[ExcludeFromCodeCoverage]
			public SqlDataType SourceDataType
			{
					get { return sourceDataType.Value; }
					// Null is rejected at assignment, unlike CheckCondition, which accepts null.
					set { sourceDataType.SetValue(value ?? throw new ArgumentNullException("value", "SourceDataType value can't be null."), this); }
			}
	
			/// <summary>
			/// Returns the builder for nodes in slot SourceDataType
			/// </summary>
			[ExcludeFromCodeCoverage]
			public TBuilder GetSourceDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.sourceDataType); }

			/// <summary>
			/// Sets the builder for nodes in slot SourceDataType.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public void SetSourceDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlDataType { sourceDataType.SetBuilder((IAstBuilder<SqlDataType>)builder, this); }

			/// <summary>
			/// Returns a slot access proxy to access the value in the builder without build it
			/// </summary>
			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlDataType> GetSourceDataTypeSlot() { return CreateMemberProxy<Builder, SqlDataType>(this, builder => ref builder.sourceDataType); }	
	
			/// <summary>
			/// Tri-state flag: null means unchanged, or not given for a new node; true adds the
			/// keyword; false drops it. Null and Check work the same way.
			/// </summary>
			private bool? not;
			[ExcludeFromCodeCoverage]
			public bool? Not
			{
					get { return this.not; }
					set { this.not = value; this.SetModified(); }
			}
	
			private bool? @null;
			[ExcludeFromCodeCoverage]
			public bool? Null
			{
					get { return this.@null; }
					set { this.@null = value; this.SetModified(); }
			}
	
			private bool? check;
			[ExcludeFromCodeCoverage]
			public bool? Check
			{
					get { return this.check; }
					set { this.check = value; this.SetModified(); }
			}
	
			/// <summary>
			/// Holds either a value or a nested builder for the condition; BuildImpl prefers the
			/// builder when one is set.
			/// </summary>
			private Member<SqlParenthesizedBooleanValueExpression> checkCondition;
			[ExcludeFromCodeCoverage]
			public SqlParenthesizedBooleanValueExpression CheckCondition
			{
					get { return checkCondition.Value; }
					set { this.checkCondition.SetValue(value, this); }
			}
	
			/// <summary>
			/// Returns the builder for nodes in slot CheckCondition
			/// </summary>
			[ExcludeFromCodeCoverage]
			public TBuilder GetCheckConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlParenthesizedBooleanValueExpression where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.checkCondition); }

			/// <summary>
			/// Sets the builder for nodes in slot CheckCondition.
			/// </summary>
			[ExcludeFromCodeCoverage]
			public void SetCheckConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlParenthesizedBooleanValueExpression { checkCondition.SetBuilder((IAstBuilder<SqlParenthesizedBooleanValueExpression>)builder, this); }

			/// <summary>
			/// Returns a slot access proxy to access the value in the builder without build it
			/// </summary>
			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlParenthesizedBooleanValueExpression> GetCheckConditionSlot() { return CreateMemberProxy<Builder, SqlParenthesizedBooleanValueExpression>(this, builder => ref builder.checkCondition); }	
	
			[ExcludeFromCodeCoverage]
			protected override Db2DistinctDataType BuildImpl()
			{
				// The condition is always passed as a non-null Option, so Copy always replaces it;
				// the origin's condition survives only because the Builder constructor copied it
				// in.
				if (this.Origin != null)
					return this.Origin.Copy(this.sourceDataType.GetValue(), this.@not, this.@null, this.check, Option.New(((IBuilder<SqlParenthesizedBooleanValueExpression>)this.checkCondition.Builder)?.Build() ?? this.checkCondition.Value), this.CopyTrackerToken);

				try
				{
					// Without an origin, a new node is emitted from the source type, the flags,
					// the condition and the builder's comments.
					return Db2Emit.Instance.DistinctDataType(this.sourceDataType.GetValue(), this.@not, this.@null, this.check, ((IBuilder<SqlParenthesizedBooleanValueExpression>)this.checkCondition.Builder)?.Build() ?? this.checkCondition.Value, this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	
		/// <summary>
		/// Serves as the serializer's Key, which identifies this node type.
		/// </summary>
		private const long uniqueKey = 639276723740273603L;
	}
}
