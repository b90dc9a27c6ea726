/*
 * Defines an immutable syntax node for a keyword, an equality operator and an expression. The
 * node's three children are readable as fields and exposed by position through GetSlot. Public
 * constructors run MemberValidation inside the constructor initializer, so a null child throws
 * before any field is assigned. Nodes can also be made by the serializer, by Copy and Replace
 * (both through TSqlEmit.Instance), or by the nested Builder, which edits only Keyword and Expr
 * and always keeps the origin's Equal. The extra error constructors give nodes that carry only a
 * location or raw text.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlKeywordEqualsExpr: TSqlCompound
	{
		/// <summary>
		/// Keyword of the expression
		/// </summary>
		public readonly SqlName Keyword;
		/// <summary>
		/// Equality operator
		/// </summary>
		public readonly SqlOperator Equal;
		/// <summary>
		/// Expression
		/// </summary>
		public readonly SqlExpr Expr;

		/// <summary>
		/// reserved node name for serialization
		/// </summary>
		public new const string NodeName = "KeywordEqualsExpr";

		/// <summary>
		/// Created on the first read of Factory and reused by every later read.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723842507642L;

		/// <summary>DO NOT USE: Internal constructor that validate and creates a new instance of the syntax node identified by SqlConstants.KeywordEqualsExpr.
		/// Use TSqlEmitExtensions.CreateKeywordEqualsExpr for a safe construction. This constructor check for a null values, violation generates an ArgumentNullException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlKeywordEqualsExpr(SqlName keyword, SqlOperator equal, SqlExpr expr): 
			this(MemberValidation(keyword, equal, expr) ? keyword : null, equal, expr, 0)
		{
		}

		/// <summary>
		/// Checks the members in order Keyword, Equal, Expr and names only the first null one; for
		/// example a non-null keyword with a null equal throws ArgumentNullException with parameter
		/// name "Equal". It returns true so it can sit inside the `? :` in a constructor
		/// initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName keyword, SqlOperator equal, SqlExpr expr)
		{
			string message = 
				keyword == null ? "Keyword" :
				equal == null ? "Equal" :
				expr == null ? "Expr" :
				null;
				
			if (message != null)
				 throw new ArgumentNullException(message, "TSqlKeywordEqualsExpr must not contain null members.");
				
			return true;
		}

		/// <summary>
		/// The int argument only selects this overload; it assigns the members without validation,
		/// so callers must pass non-null values themselves.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlKeywordEqualsExpr(SqlName keyword, SqlOperator equal, SqlExpr expr, int __filler) : base(0)
		{
			this.Keyword = keyword;
			this.Equal = equal;
			this.Expr = expr;
		}

		/// <summary>DO NOT USE: Internal constructor that validate and creates a new instance of the syntax node identified by SqlConstants.KeywordEqualsExpr.
		/// Use TSqlEmitExtensions.CreateKeywordEqualsExpr for a safe construction. This constructor check for a null values, violation generates an ArgumentNullException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlKeywordEqualsExpr(SqlName keyword, SqlOperator equal, SqlExpr expr, ref LocationInfo locationInfo): 
			this(ref locationInfo, MemberValidation(keyword, equal, expr) ? keyword : null, equal, expr)
		{ }

		[ExcludeFromCodeCoverage]
		protected TSqlKeywordEqualsExpr(ref LocationInfo locationInfo, SqlName keyword, SqlOperator equal, SqlExpr expr) : base(ref locationInfo, false)
		{
			this.Keyword = keyword;
			this.Equal = equal;
			this.Expr = expr;
		}

		/// <summary>
		/// The isError flag goes to the base constructor, and the three members stay null here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlKeywordEqualsExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal TSqlKeywordEqualsExpr(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal TSqlKeywordEqualsExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected TSqlKeywordEqualsExpr(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.KeywordEqualsExpr; } }

		/// <summary>
		/// Positions follow source order: 0 is Keyword, 1 is Equal, 2 is Expr. Any other index
		/// throws ArgumentException, so this switch and SlotCount must change together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.Keyword);
				case 1:
					return slot.Fill(this.Equal);
				case 2:
					return slot.Fill(this.Expr);
				
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		public static new Factory<TSqlKeywordEqualsExpr, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// A null argument means "keep the current value", so Copy cannot clear a member. There is
		/// no equal parameter, so the copy always reuses this node's Equal.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlKeywordEqualsExpr Copy(
				SqlName keyword = null,
				SqlExpr expr = null,
				ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TSqlKeywordEqualsExpr result = TSqlEmit.Instance.CreateKeywordEqualsExpr(
				keyword ?? Keyword,
				Equal,
				expr ?? Expr);
			// Records the new node as a copy of this one, using the optional token source.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Unlike Copy, this passes every child through the context, including Equal.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateKeywordEqualsExpr(
				ctx.Apply<SqlName>(this.Keyword),
				ctx.Apply<SqlOperator>(this.Equal),
				ctx.Apply<SqlExpr>(this.Expr));
		}
		/// <summary>
		/// Error nodes come from a location or from raw text and leave all three members null.
		/// CreateBuilder seeds a Builder with the given node as its origin.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TSqlKeywordEqualsExpr, Builder>
		{
			protected override TSqlKeywordEqualsExpr CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlKeywordEqualsExpr(ref location);
			}

			protected override TSqlKeywordEqualsExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlKeywordEqualsExpr(text);
			}

			public override Builder CreateBuilder(TSqlKeywordEqualsExpr node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Serializer
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TSqlKeywordEqualsExpr>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order Keyword, Equal, Expr must match the three reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(TSqlKeywordEqualsExpr node, SerializerContext ctx)
			{	
				ctx.Write<SqlName>(node.Keyword);
				ctx.Write<SqlOperator>(node.Equal);
				ctx.Write<SqlExpr>(node.Expr);
			}

			protected override TSqlKeywordEqualsExpr CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the reads consume the children in write
				// order. The unvalidated constructor means nulls read from the stream are not
				// rejected here.
				return new TSqlKeywordEqualsExpr((SqlName)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Builder
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TSqlKeywordEqualsExpr>
		{
			/// <summary>
			/// Equal has no builder member, so built nodes either copy the origin's operator or get
			/// the one TSqlEmit supplies.
			/// </summary>
			private Member<SqlName> keyword;
			private Member<SqlExpr> expr;



/// 		 Constructor that create a new instance copiing an original node.
			public Builder(TSqlKeywordEqualsExpr origin = null) : base(origin)
			{
				// With no origin, both members start empty, and BuildImpl reports them as missing
				// unless they are set.
				if (origin != null)
				{
					keyword.Value = origin.Keyword;
					expr.Value = origin.Expr;

				}
			}

			/// <summary> Give the type identification of the resulting node.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public override int TypeId => TSqlConstants.KeywordEqualsExpr;

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlName Keyword {
				get => keyword.Value;
				// The `??` throw rejects null before SetValue runs, so a null never reaches the
				// member.
				set => keyword.SetValue(value ?? throw new System.ArgumentNullException("value", "Keyword value can't be null."), this);
			}

    		public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
        	{ 
        		// GetBuilder receives the member by reference so it can read and update that
        		// member on this builder.
        		return GetBuilder(factory, ref keyword);
        	}

			public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlName
			{
				 keyword.SetBuilder(builder, this);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<SqlName> GetKeywordSlot()
			{
    			// The ref-returning lambda lets the proxy read and write the keyword field of this
    			// builder directly.
    			return CreateMemberProxy<Builder, SqlName>(this, b => ref b.keyword);
			}
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public SqlExpr Expr {
				get => expr.Value;
				set => expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this);
			}

    		public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
        	{ 
        		return GetBuilder(factory, ref expr);
        	}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlExpr
			{
				 expr.SetBuilder(builder, this);
			}

			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			public MemberProxy<SqlExpr> GetExprSlot()
			{
    			return CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.expr);
			}


			/// <summary>
			/// Create a instance of Ast validating that all non null members was provided
			/// </summary>
			/// <exception cref="System.ArgumentNullException">
			/// Throw when some member was not provided.
			/// </exception>
			/// <returns>A new compound for this builder</returns>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override TSqlKeywordEqualsExpr BuildImpl()
			{
				// When editing an existing node, Copy treats a null member value as "keep the
				// origin's", so unset members fall back to the original children.
				if (Origin != null)
					return Origin.Copy(
						keyword.GetValue(),
						expr.GetValue(),
						CopyTrackerToken);

				TSqlKeywordEqualsExpr result;
				try
				{
					// A fresh node also receives the builder's Comments. An ArgumentNullException
					// from the emit call is rethrown as the builder's missing-member exception.
					result = TSqlEmit.Instance.KeywordEqualsExpr(
						keyword.GetValue() ,
						expr.GetValue() ,
						Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
				return result;
			}
		}
	}
}
