/*
 * Represents the T-SQL "!>" comparison as a binary evaluation node with three children: the left
 * expression, the operator, and the right expression. The internal constructors reject null
 * children, then chain to protected constructors that hand all three children to the base class.
 * Traversal slots, serialization, Replace and Copy share the order Left, Operator, Right. Copy
 * dispatches through a virtual hook so a subclass can return its own type. The nested Builder
 * edits only the operands and takes the operator from the origin node or from the emitter.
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
	/// <summary>
	/// The grammar element text ties this node to the "!&gt;" operator.
	/// </summary>
	[Category("Operator")]
	[GrammarElement("!>")]
	public class TSqlNotGreaterThan
		: TSqlEvaluationOperation 
	{
		/// <summary>
		/// Alias for the inherited Operator child.
		/// </summary>
		public TSqlOperator NotGreaterThan => Operator;
		public const string NodeName = "NotGreaterThan";
		protected override Precedence Precedence => Precedence.RelationalAndTypeTesting;

		/// <summary>
		/// Both inherited copy hooks go through the public Copy and therefore through the virtual
		/// CopyNotGreaterThan, so a subclass's own copy is used even from a base-class reference.
		/// </summary>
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
		/// Public entry point; null arguments keep the current operands.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlNotGreaterThan Copy(Miberia.AnsiSql.AST.SqlExpr left = null, Miberia.AnsiSql.AST.SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return CopyNotGreaterThan(left, right, trackerTokenSource);
		}

		/// <summary>
		/// Virtual so a derived node can rebuild itself with its own children. The default keeps
		/// Operator from this node, replaces only the operands given as non-null, and records the
		/// copy through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected virtual TSqlNotGreaterThan CopyNotGreaterThan(Miberia.AnsiSql.AST.SqlExpr left, Miberia.AnsiSql.AST.SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
		{
			var copied = TSqlEmit.Instance.CreateNotGreaterThan(left ?? this.Left, this.Operator, right ?? this.Right);
			this.TrackCopy(copied, trackerTokenSource);
			return copied;
		}

		/// <summary>
		/// Null checks run in the constructor initializer, before the base constructor; the ternary
		/// always yields left because MemberValidation returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlNotGreaterThan(
			Miberia.AnsiSql.AST.SqlExpr left
			, TSqlOperator @operator
			, Miberia.AnsiSql.AST.SqlExpr right
		)
		: this(TSqlNotGreaterThan.MemberValidation(left, @operator, right) ? left : default(Miberia.AnsiSql.AST.SqlExpr), @operator, right, 0)
		{
		}

		/// <summary>
		/// Reports the first null child in slot order; with left present but operator and right
		/// both null, the exception names Operator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
				Miberia.AnsiSql.AST.SqlExpr left
				, TSqlOperator @operator
				, Miberia.AnsiSql.AST.SqlExpr right
		)
		{
			var memberName =
				left == null
					? nameof(TSqlNotGreaterThan.Left)
					: @operator == null
						? nameof(TSqlNotGreaterThan.Operator)
						: right == null
								? nameof(TSqlNotGreaterThan.Right)
								: default(string);
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, $"TSqlNotGreaterThan must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Unvalidated constructor: the int parameter only separates it from the validating
		/// overload and is not read. The serializer's CreateObject calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlNotGreaterThan(
			Miberia.AnsiSql.AST.SqlExpr left
			, TSqlOperator @operator
			, Miberia.AnsiSql.AST.SqlExpr right,
			int __filler
		)	: base(left, @operator, right, 0)
		{
		}

		/// <summary>
		/// Same null checks as the overload above, with the source location carried through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlNotGreaterThan(
			Miberia.AnsiSql.AST.SqlExpr left
			, TSqlOperator @operator
			, Miberia.AnsiSql.AST.SqlExpr right, ref LocationInfo locationInfo
		)
		: this(ref locationInfo, TSqlNotGreaterThan.MemberValidation(left, @operator, right) ? left : default(Miberia.AnsiSql.AST.SqlExpr), @operator, right)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlNotGreaterThan(
			ref LocationInfo locationInfo
			, Miberia.AnsiSql.AST.SqlExpr left
			, TSqlOperator @operator
			, Miberia.AnsiSql.AST.SqlExpr right
		) : base(ref locationInfo, left, @operator, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlNotGreaterThan(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlNotGreaterThan(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Error-node constructor used by NodeFactory; passes isError as true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlNotGreaterThan(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlNotGreaterThan(PlainAtom node)
			: base(node)
		{	
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.NotGreaterThan; } }

		/// <summary>
		/// Slots 0, 1 and 2 are Left, Operator and Right. Operands are filled as compounds and the
		/// operator as an atom, and any other index throws, matching SlotCount of 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0 : return slot.Fill((ICompound)(this.Left));
			case 1 : return slot.Fill((Atom)(this.Operator));
			case 2 : return slot.Fill((ICompound)(this.Right));
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// Lets shared infrastructure create error nodes or builders without knowing the concrete
		/// type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TSqlNotGreaterThan, Builder>
		{
			protected override TSqlNotGreaterThan CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlNotGreaterThan(ref location);
			}

			protected override TSqlNotGreaterThan CreateErrorNode(
				Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new TSqlNotGreaterThan(text);
			}

			public override Builder CreateBuilder(TSqlNotGreaterThan node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlNotGreaterThan, Builder> Factory
		{
			// Created on first access and then reused from the static field.
			get { return TSqlNotGreaterThan.factory ?? ( TSqlNotGreaterThan.factory = new NodeFactory()); }
		}

		private static NodeFactory factory;

		/// <summary>
		/// Returned as the serializer Key for this node type, distinct from the value in
		/// TSqlLegacyNotLt.
		/// </summary>
		private const long uniqueKey = 639276723842359420L;

		/// <summary>
		/// Every child, including the operator, passes through the replacer context, and unlike
		/// Copy no copy is tracked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateNotGreaterThan(
				ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(this.Left)
				, ctx.Apply<TSqlOperator>(this.Operator)
				, ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(this.Right));
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so the serialization infrastructure can
		/// discover it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlNotGreaterThan>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order here must match the read order in CreateObject: Left, Operator,
			/// Right.
			/// </summary>
			protected override void WriteChildren(
				TSqlNotGreaterThan node, SerializerContext ctx)
			{
				ctx.Write<Miberia.AnsiSql.AST.SqlExpr>(node.Left);
				ctx.Write<TSqlOperator>(node.Operator);
				ctx.Write<Miberia.AnsiSql.AST.SqlExpr>(node.Right);
			}

			/// <summary>
			/// Calls the unvalidated constructor, so children read back are not null-checked here.
			/// </summary>
			protected override TSqlNotGreaterThan CreateObject(SerializerContext ctx)
			{
				return new TSqlNotGreaterThan(
					(Miberia.AnsiSql.AST.SqlExpr) ctx.Read()
					, (TSqlOperator) ctx.Read()
					, (Miberia.AnsiSql.AST.SqlExpr) ctx.Read(), 0 );
			}
		}

		/// <summary>
		/// Holds only the two operands; each can be set as a finished node or as a nested builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlNotGreaterThan>
		{
			Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> left;
			Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> right;

			/// <summary>
			/// Preloads both operands when editing an existing node; a null origin leaves them
			/// unset.
			/// </summary>
			public Builder(TSqlNotGreaterThan origin = null) : base(origin)
			{
				if (origin == null)
				{
					return;
				}
				this.left.Value = origin.Left;
				this.right.Value = origin.Right;
			}

			public override int TypeId => TSqlConstants.NotGreaterThan;

			public Miberia.AnsiSql.AST.SqlExpr Left
			{
				get { return this.left.Value; }
				set
				{
					// Null is rejected at assignment instead of at build time.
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
			/// Proxy bound to the left member by reference, so writes through it update this
			/// builder.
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
			/// An origin is rebuilt through Copy, which keeps its operator and, through the virtual
			/// hook, any subclass's own copy behaviour. A new node comes from the emitter, which
			/// also receives the builder's Comments.
			/// </summary>
			protected override TSqlNotGreaterThan BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				}

				try
				{
					return TSqlEmit.Instance.NotGreaterThan(left.GetValue(), right.GetValue(), Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					// Converts an ArgumentNullException from the emitter into the builder's
					// missing-member exception.
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
