/*
 * Represents a comparison node with four children in a fixed order: the left expression, a T-SQL
 * operator, a separate ANSI less-than operator, and the right expression. The internal
 * constructors check that no child is null and then chain to protected constructors. Those pass
 * the three shared children to the not-less-than base and keep the extra operator in this class.
 * Slot enumeration, the serializer, Replace and Copy all use the same four-child order, so adding
 * or reordering a child means changing all of them together. The nested Builder edits only the two
 * operands; both operators come from the origin node or are chosen by the emitter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlLegacyNotLt
		: TSqlNotLessThan
		, ISqlLegacyOperation
	{
		/// <summary>
		/// Alias for the inherited Operator child, so NotSymbol and Operator are the same object.
		/// </summary>
		public TSqlOperator NotSymbol => Operator;
		/// <summary>
		/// The one child the base class does not store; only the constructors that take it set it,
		/// so error-node constructors leave it null.
		/// </summary>
		[After("Operator")]
		public readonly Miberia.AnsiSql.AST.SqlOperator LessThan;

		public const string NodeName = "LegacyNotLt";

		/// <summary>
		/// Validation runs inside the constructor initializer so it happens before the base
		/// constructor stores anything; MemberValidation either throws or returns true, so the
		/// ternary always forwards left.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlLegacyNotLt(
			Miberia.AnsiSql.AST.SqlExpr left
			, TSqlOperator @operator
			, Miberia.AnsiSql.AST.SqlOperator lessThan
			, Miberia.AnsiSql.AST.SqlExpr right
		)
		: this(TSqlLegacyNotLt.MemberValidation(left, @operator, lessThan, right) ? left : default(Miberia.AnsiSql.AST.SqlExpr), @operator, lessThan, right, 0)
		{
		}

		/// <summary>
		/// Checks children in slot order and reports only the first null one; with left and
		/// operator both null the exception names Left, and with only lessThan null it names
		/// LessThan.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
				Miberia.AnsiSql.AST.SqlExpr left
				, TSqlOperator @operator
				, Miberia.AnsiSql.AST.SqlOperator lessThan
				, Miberia.AnsiSql.AST.SqlExpr right
		)
		{
			var memberName =
				left == null
					? nameof(TSqlLegacyNotLt.Left)
					: @operator == null
						? nameof(TSqlLegacyNotLt.Operator)
						: lessThan == null
							? nameof(TSqlLegacyNotLt.LessThan)
							: right == null
								? nameof(TSqlLegacyNotLt.Right)
								: default(string);
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, $"TSqlLegacyNotLt must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Unvalidated path: the trailing int only separates this overload from the validating one
		/// and is not read here. The serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlLegacyNotLt(
			Miberia.AnsiSql.AST.SqlExpr left
			, TSqlOperator @operator
			, Miberia.AnsiSql.AST.SqlOperator lessThan
			, Miberia.AnsiSql.AST.SqlExpr right,
			int __filler
		)	: base(left, @operator, right, 0)
		{
			this.LessThan = lessThan;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlLegacyNotLt(
			Miberia.AnsiSql.AST.SqlExpr left
			, TSqlOperator @operator
			, Miberia.AnsiSql.AST.SqlOperator lessThan
			, Miberia.AnsiSql.AST.SqlExpr right, ref LocationInfo locationInfo
		)
		: this(ref locationInfo, TSqlLegacyNotLt.MemberValidation(left, @operator, lessThan, right) ? left : default(Miberia.AnsiSql.AST.SqlExpr), @operator, lessThan, right)
		{
		}
		
		/// <summary>
		/// The validating internal overload above chains here after its null checks, adding the
		/// source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlLegacyNotLt(
			ref LocationInfo locationInfo
			, Miberia.AnsiSql.AST.SqlExpr left
			, TSqlOperator @operator
			, Miberia.AnsiSql.AST.SqlOperator lessThan
			, Miberia.AnsiSql.AST.SqlExpr right
		) : base(ref locationInfo, left, @operator, right)
		{
			this.LessThan = lessThan;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlLegacyNotLt(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlLegacyNotLt(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Builds an error node at a location by passing isError as true; NodeFactory uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlLegacyNotLt(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlLegacyNotLt(PlainAtom node)
			: base(node)
		{	
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.LegacyNotLt; } }

		/// <summary>
		/// Exposes children by index for generic traversal: 0 is Left, 1 Operator, 2 LessThan, 3
		/// Right. Operands are filled as compounds and operators as atoms, and any index outside 0
		/// to 3 throws, matching SlotCount of 4.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0 : return slot.Fill((ICompound)(this.Left));
			case 1 : return slot.Fill((Atom)(this.Operator));
			case 2 : return slot.Fill((Atom)(this.LessThan));
			case 3 : return slot.Fill((ICompound)(this.Right));
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		/// <summary>
		/// Lets shared code create error nodes from a location or from raw text, and builders from
		/// an existing node, without naming the concrete type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TSqlLegacyNotLt, Builder>
		{
			protected override TSqlLegacyNotLt CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlLegacyNotLt(ref location);
			}

			protected override TSqlLegacyNotLt CreateErrorNode(
				Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new TSqlLegacyNotLt(text);
			}

			public override Builder CreateBuilder(TSqlLegacyNotLt node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlLegacyNotLt, Builder> Factory
		{
			// Created on first access and then cached in the static field below.
			get { return TSqlLegacyNotLt.factory ?? ( TSqlLegacyNotLt.factory = new NodeFactory()); }
		}

		private static NodeFactory factory;

		/// <summary>
		/// The Serializer reports this value as its Key; each node class here defines its own.
		/// </summary>
		private const long uniqueKey = 639276723842358460L;

		/// <summary>
		/// All three inherited copy hooks go to Copy, so copying through a base-class reference
		/// still yields a TSqlLegacyNotLt with both operators kept.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TSqlNotLessThan CopyNotLessThan(Miberia.AnsiSql.AST.SqlExpr left, Miberia.AnsiSql.AST.SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(left, right, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TSqlEvaluationOperation CopyEvaluationOperation(Miberia.AnsiSql.AST.SqlExpr left, Miberia.AnsiSql.AST.SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(left, right, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override TSqlBinaryOperation CopyBinaryOperation(Miberia.AnsiSql.AST.SqlExpr left, Miberia.AnsiSql.AST.SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(left, right, trackerTokenSource);
		}

		/// <summary>
		/// A null argument keeps the current operand, so Copy() with no arguments builds a new node
		/// with the same four children. Both operators always come from this node, and TrackCopy
		/// links the new node to this one using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlLegacyNotLt Copy(Miberia.AnsiSql.AST.SqlExpr left = null, Miberia.AnsiSql.AST.SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copied = TSqlEmit.Instance.CreateLegacyNotLt(left ?? this.Left, this.Operator, this.LessThan, right ?? this.Right);
			this.TrackCopy(copied, trackerTokenSource);
			return copied;
		}

		/// <summary>
		/// Unlike Copy, every child, both operators included, goes through the replacer context,
		/// and no copy tracking is recorded.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateLegacyNotLt(
				ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(this.Left)
				, ctx.Apply<TSqlOperator>(this.Operator)
				, ctx.Apply<Miberia.AnsiSql.AST.SqlOperator>(this.LessThan)
				, ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(this.Right));
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so the serialization infrastructure can
		/// discover it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlLegacyNotLt>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes the four children in slot order; CreateObject below reads them back in
			/// exactly this order, so the two must change together.
			/// </summary>
			protected override void WriteChildren(
				TSqlLegacyNotLt node, SerializerContext ctx)
			{
				ctx.Write<Miberia.AnsiSql.AST.SqlExpr>(node.Left);
				ctx.Write<TSqlOperator>(node.Operator);
				ctx.Write<Miberia.AnsiSql.AST.SqlOperator>(node.LessThan);
				ctx.Write<Miberia.AnsiSql.AST.SqlExpr>(node.Right);
			}

			/// <summary>
			/// Uses the unvalidated constructor, so children read from the stream are not
			/// null-checked here.
			/// </summary>
			protected override TSqlLegacyNotLt CreateObject(SerializerContext ctx)
			{
				return new TSqlLegacyNotLt(
					(Miberia.AnsiSql.AST.SqlExpr) ctx.Read()
					, (TSqlOperator) ctx.Read()
					, (Miberia.AnsiSql.AST.SqlOperator) ctx.Read()
					, (Miberia.AnsiSql.AST.SqlExpr) ctx.Read(), 0 );
			}
		}

		/// <summary>
		/// Mutable counterpart for changing the operands. Only Left and Right are held, each as a
		/// member that can take a finished node or a nested builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlLegacyNotLt>
		{
			Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> left;
			Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> right;

			/// <summary>
			/// With no origin both members start empty and BuildImpl asks the emitter for a new
			/// node; with an origin both operands are preloaded from it.
			/// </summary>
			public Builder(TSqlLegacyNotLt origin = null) : base(origin)
			{
				if (origin == null)
				{
					return;
				}
				this.left.Value = origin.Left;
				this.right.Value = origin.Right;
			}

			public override int TypeId => TSqlConstants.LegacyNotLt;

			public Miberia.AnsiSql.AST.SqlExpr Left
			{
				get { return this.left.Value; }
				set
				{
					// Null is rejected when it is assigned rather than when the node is built.
					this.left.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"Left value can't be null."), this);
				}
			}

			public TBuilder GetLeftBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlExpr
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.left);
			}

			public void SetLeftBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlExpr
			{
				this.left.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns a proxy over the left member, reached by reference, so writes through it
			/// land in this builder's field.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetLeftSlot()
			{
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this
					, (builder) => ref builder.left);
			}

			public Miberia.AnsiSql.AST.SqlExpr Right
			{
				get { return this.right.Value; }
				set
				{
					this.right.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"Right value can't be null."), this);
				}
			}

			public TBuilder GetRightBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlExpr
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.right);
			}

			public void SetRightBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlExpr
			{
				this.right.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetRightSlot()
			{
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this
					, (builder) => ref builder.right);
			}

			/// <summary>
			/// With an origin the node is rebuilt through Copy, keeping the origin's two operators
			/// and recording the copy; otherwise the emitter supplies the operators and attaches
			/// Comments.
			/// </summary>
			protected override TSqlLegacyNotLt BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				}

				try
				{
					return TSqlEmit.Instance.LegacyNotLt(left.GetValue(), right.GetValue(), Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					// An ArgumentNullException from the emitter is turned into the builder's
					// missing-member exception.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
