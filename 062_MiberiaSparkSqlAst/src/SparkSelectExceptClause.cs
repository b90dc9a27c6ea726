/*
 * Represents an immutable except-clause node inside a select body, holding an Except keyword and
 * an argument list of expressions. The internal constructors reject null members and then assign
 * the fields through protected constructors. The error-node constructors assign nothing. Slots,
 * Replace and the serializer all use the order keyword, then list. The Builder exposes only the
 * expression list: on build it either copies the origin, which keeps that node's Except, or
 * creates a new clause from the list and the builder's Comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Spark.Sql.Ast
{
	public class SparkSelectExceptClause : SparkSelectBodyClause
	{

		public readonly SqlKeyword Except;
		public readonly SqlArgumentList ExpressionList;

		public new const string NodeName = "SelectExceptClause";

		[ExcludeFromCodeCoverage]
		internal SparkSelectExceptClause (SqlKeyword except, SqlArgumentList expressionList)
			: this(MemberValidation(except, expressionList) ? except : default(SqlKeyword), expressionList, 0)
		{
		}


		[ExcludeFromCodeCoverage]
		private static bool MemberValidation (SqlKeyword except, SqlArgumentList expressionList)
		{
			// Except is checked first, so when both members are null the exception names "Except".
			string s = except == null ? "Except" : expressionList == null ? "ExpressionList" : null;

			if (s != null)
				throw new ArgumentNullException(s, "SparkSelectExceptClause must not contain null members.");

			return true;
		}

		/// <summary>
		/// The int parameter only tells this unchecked overload apart from the others. The
		/// serializer passes 0 to rebuild a node from stored children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkSelectExceptClause (SqlKeyword except, SqlArgumentList expressionList, int __filler)
			: base(0)
		{
			Except = except;
			ExpressionList = expressionList;
		}
		[ExcludeFromCodeCoverage]
		internal SparkSelectExceptClause (SqlKeyword except, SqlArgumentList expressionList, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(except, expressionList) ? except : default(SqlKeyword),
				expressionList)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkSelectExceptClause (ref LocationInfo locationInfo, SqlKeyword except, SqlArgumentList expressionList)
			: base(ref locationInfo, false)
		{
			Except = except;
			ExpressionList = expressionList;
		}
		[ExcludeFromCodeCoverage]
		protected SparkSelectExceptClause (ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SparkSelectExceptClause (Sequence<PlainAtom> text)
			: base(text)
		{
		}
		/// <summary>
		/// Error-node constructor that sets the error flag to true. NodeFactory calls it when a
		/// location is known.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkSelectExceptClause (ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkSelectExceptClause (PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SparkConstants.SelectExceptClause; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			// Index 0 is the keyword and 1 is the argument list, matching SlotCount.
			if (index == 0)
				return slot.Fill(Except);
			if (index == 1)
				return slot.Fill(ExpressionList);

			// Any other index is rejected.
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723765257618L;
		[ExcludeFromCodeCoverage]
		public static Factory<SparkSelectExceptClause, Builder> Factory
		{
			get {
				// The factory is created on first access and reused afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public SparkSelectExceptClause Copy (SqlArgumentList expressionList = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var r = SparkEmit.Instance.CreateSelectExceptClause(
					Except,
					expressionList ?? ExpressionList
				);
			TrackCopy(r, trackerTokenSource);
			return r;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace (ReplacerContext ctx)
		{
			// Unlike Copy, this passes both children through the context, so a rewrite can also
			// change the keyword.
			return SparkEmit.Instance.CreateSelectExceptClause(
					ctx.Apply(Except),
					ctx.Apply(ExpressionList)
				);
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkSelectExceptClause, Builder>
		{
			protected override SparkSelectExceptClause CreateErrorNode (ref LocationInfo location)
			{
				return new SparkSelectExceptClause(ref location);
			}

			protected override SparkSelectExceptClause CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new SparkSelectExceptClause(text);
			}

			public override Builder CreateBuilder (SparkSelectExceptClause node)
			{
				return new Builder(node);
			}

		}

		/// <summary>
		/// Exported as an ISerializerDelegate. The order in which children are written must match
		/// the order in which they are read.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer: CompoundSerializer<SparkSelectExceptClause>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren (SparkSelectExceptClause node, SerializerContext ctx)
			{
				ctx.Write(node.Except);
				ctx.Write(node.ExpressionList);
			}

			protected override SparkSelectExceptClause CreateObject (SerializerContext ctx)
			{
				return new SparkSelectExceptClause((SqlKeyword)ctx.Read(), (SqlArgumentList)ctx.Read(), 0);
			}

		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkSelectExceptClause>
		{
			
			/// <summary>
			/// The builder's only member. It has no field for the keyword.
			/// </summary>
			private Member<SqlArgumentList> expressionList;
			public Builder (SparkSelectExceptClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Starting from an origin fills the list from that node. The keyword is taken
					// from the origin at build time through Copy.
					this.expressionList.Value = origin.ExpressionList;
				}
				

			}

			public override int TypeId { get { return SparkConstants.SelectExceptClause; } }

			public SqlArgumentList ExpressionList
			{
				get { return this.expressionList.Value; }
				set
				{
					// Null is rejected even when the builder has an origin.
					if (value == null)
						throw new System.ArgumentNullException("value", "ExpressionList value can't be null.");
					
					this.expressionList.SetValue(value, this);
				}
			}
			public TBuilder GetExpressionListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlArgumentList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.expressionList);
			}
			/// <summary>
			/// Convenience overload that uses the default SqlArgumentList factory.
			/// </summary>
			public SqlArgumentList.Builder GetExpressionListBuilder()
			{
				return this.GetExpressionListBuilder(SqlArgumentList.Factory);
			}
			public void SetExpressionListBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlArgumentList
			{
				this.expressionList.SetBuilder(builder, this);
			}
			public MemberProxy<SqlArgumentList> GetExpressionListSlot()
			{
				return CreateMemberProxy(this, member=>ref member.expressionList);
			}
			/// <summary>
			/// A nested builder's result, when one is set, takes precedence over the stored value.
			/// For example, after SetExpressionListBuilder the list is rebuilt on each build.
			/// </summary>
			protected override SparkSelectExceptClause BuildImpl ()
			{
				if (Origin != null)
				{
					
					return Origin.Copy(
						this.expressionList.Builder?.Build() ?? this.expressionList.Value,
						CopyTrackerToken);
				}
				
				try
				{
					// Passes the list together with the builder's Comments. The keyword is not
					// supplied here.
					return SparkEmit.Instance.SelectExceptClause(
						this.expressionList.Builder?.Build() ?? this.expressionList.Value,
						Comments
					);
				}
				catch (ArgumentNullException x)
				{
					// Reports an unset expression list through the builder's missing-member
					// exception instead of a raw null-argument error.
					throw GetMissingMemberException(x);
				}
			}
		}
	}
}
