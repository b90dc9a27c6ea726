/*
 *
 * Code generated automatically.
 * Do not modify its contents.
 *
 */
namespace Miberia.BQ.Sql.Ast;

#pragma warning disable 109

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

/// <summary>
/// An immutable XOR expression node whose left operand, operator and right operand are fields
/// inherited from BQBinaryOperatorBase. The internal constructors run MemberValidation before the
/// fields are stored, so a null member throws ArgumentNullException naming Left, Operator or Right.
/// The node exposes its three members as slots 0 to 2 for generic traversal. It copies itself
/// through BQEmit with optional replacement operands, and it is rebuilt from serialized children in
/// the same order they are written. Builder holds editable left and right members, and BuildImpl
/// either copies its origin node or asks BQEmit for a new node.
/// </summary>
[ExcludeFromCodeCoverage]
[Category("Operator", true, false)]
[GrammarElement("^", true, false)]
public class BQLogicalXor: BQBinaryOperatorBase
{
	public BQOperator LogicalXor => Operator;

	protected override Precedence Precedence => (Miberia.AnsiSql.AST.Precedence)7;

	/// <summary>
	/// Validation runs inside the chained constructor's argument list, so a null member throws
	/// before any field is stored. The ternary always yields left, because MemberValidation either
	/// returns true or throws.
	/// </summary>
	internal BQLogicalXor(SqlExpr left, BQOperator @operator, SqlExpr right) : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, default)
	{
	}

	static bool MemberValidation(SqlExpr left, BQOperator @operator, SqlExpr right)
	{
		// Members are checked in the order Left, Operator, Right, so only the first null one is
		// reported; with both left and right null, the exception names "Left".
		var nullMemberName =
			left is null ? "Left" :
			@operator is null ? "Operator" :
			right is null ? "Right" : null;
		if( nullMemberName != null ) {
			throw new ArgumentNullException(nullMemberName, "BQLogicalXor must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The int parameter only separates this unvalidated constructor from the validating internal
	/// one. The serializer passes default to reach it.
	/// </summary>
	protected BQLogicalXor(SqlExpr left, BQOperator @operator, SqlExpr right, int __filler) : base(left, @operator, right, 0)
	{
	}

	/// <summary>
	/// Applies the same null check as the three-argument constructor but also keeps the source
	/// location, by chaining to the location-taking protected constructor.
	/// </summary>
	internal BQLogicalXor(SqlExpr left, BQOperator @operator, SqlExpr right, ref LocationInfo locationInfo) : this(
		ref locationInfo,
		MemberValidation(left, @operator, right) ? left : null,
		@operator,
		right)
	{
	}

	protected BQLogicalXor(ref LocationInfo locationInfo, SqlExpr left, BQOperator @operator, SqlExpr right) : base(ref locationInfo, left, @operator, right)
	{
	}

	protected BQLogicalXor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}

	protected internal BQLogicalXor(Sequence<PlainAtom> text) : base(text)
	{
	}

	/// <summary>
	/// Passes true for isError, so the node is marked as an error node; NodeFactory.CreateErrorNode
	/// uses this constructor.
	/// </summary>
	protected internal BQLogicalXor(ref LocationInfo locationInfo) : base(
		ref locationInfo,
		true)
	{
	}

	protected BQLogicalXor(PlainAtom node) : base(node)
	{
	}

	protected override int AstType => BQConstants.LogicalXor;

	/// <summary>
	/// The slot order Left, Operator, Right must agree with SlotCount of 3; any other index throws
	/// ArgumentException.
	/// </summary>
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch( index ) {
		case 0: return slot.Fill((ICompound)Left);
		case 1: return slot.Fill((Atom)Operator);
		case 2: return slot.Fill((ICompound)Right);
		default: throw new ArgumentException("Index out of bounds");
		}
	}

	protected override int SlotCount => 3;

	/// <summary>
	/// Holds a reference to the default node factory for this node.
	/// </summary>
	static NodeFactory factory;

	public const string NodeName = "LogicalXor";

	/// <summary>
	/// Return the factory used for this node type.
	/// </summary>
	public static Factory<BQLogicalXor, Builder> Factory => factory ?? (factory = new NodeFactory());
	
	private class NodeFactory : Factory<BQLogicalXor, Builder>
	{
		protected override BQLogicalXor CreateErrorNode(ref LocationInfo location)
		{
			return new BQLogicalXor(ref location);
		}
		
		protected override BQLogicalXor CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new BQLogicalXor(text);
		}
		
		public override Builder CreateBuilder(BQLogicalXor node)
		{
			return new Builder(node);
		}
	}

	/// <summary>
	/// Forwards the base-class Copy to the typed Copy, so callers holding a BQBinaryOperatorBase
	/// still get a BQLogicalXor.
	/// </summary>
	protected override BQBinaryOperatorBase CopyBinaryOperatorBase(
		SqlExpr left,
		SqlExpr right,
		ICopyTrackerTokenSource trackerTokenSource)
	{
		return Copy(
			left,
			right,
			trackerTokenSource);
	}

	/// <summary>
	/// Create a structural copy of BQLogicalXor replacing the existing nodes
	/// with the ones provided as arguments.
	/// </summary>
	public BQLogicalXor Copy(
		SqlExpr left = default,
		SqlExpr right = default,
		ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// A null argument keeps the current operand, so Copy(right: x) yields a node with the old
		// Left, the same Operator and x as Right. The operator itself is never replaced.
		var node = BQEmit.Instance.CreateLogicalXor(
			left ?? Left,
			this.Operator,
			right ?? Right);
		TrackCopy(node, trackerTokenSource);
		return node;
		}

	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<BQLogicalXor>
	{
		/// <summary>
		/// Identifies this node type in serialized data, so a serialized node is matched back to
		/// this serializer by this value.
		/// </summary>
		const long uniqueKey = 639276723730161294;
		
		public override long Key => uniqueKey;
		/// <summary>
		/// The write order Left, Operator, Right must match the read order in CreateObject.
		/// </summary>
		protected override void WriteChildren(BQLogicalXor node, SerializerContext ctx)
		{
			ctx.Write(node.Left);
			ctx.Write(node.Operator);
			ctx.Write(node.Right);
		}
		/// <summary>
		/// The trailing default selects the filler constructor, so deserialized members skip the
		/// null check.
		/// </summary>
		protected override BQLogicalXor CreateObject(SerializerContext ctx)
		{
			return new BQLogicalXor(
				(SqlExpr)ctx.Read(),
				(BQOperator)ctx.Read(),
				(SqlExpr)ctx.Read(),default
				);
		}
	}

	/// <summary>
	/// Helper class to program modification structural changes on the Ast tree.
	/// Obtain a builder for a node using the ToBuilder method.
	/// </summary>
	public class Builder : CompoundBuilder<BQLogicalXor>
	{
		/// <summary>
		/// Only the two operands are editable; the builder holds no operator.
		/// </summary>
		Member<SqlExpr> left;
		Member<SqlExpr> right;

		public Builder(BQLogicalXor origin = null) : base(origin)
		{
			// Without an origin both members start empty, and BuildImpl leaves it to BQEmit to
			// reject them.
			if( origin is not null ) {
				left.Value = origin.Left;
				right.Value = origin.Right;
			}
		}

		public override int TypeId => BQConstants.LogicalXor;

		public SqlExpr Left
		{
			get { return left.Value; }
			set
			{
				// A null assignment throws at once instead of failing later at build time.
				left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
			}
		}

		public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref left);
		}

		public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
		{
			left.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
		}

		public MemberProxy<SqlExpr> GetLeftSlot()
		{
			// The proxy reaches the left field by reference, so writes through it change this
			// builder's member.
			return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.left);
		}

		public SqlExpr Right
		{
			get { return right.Value; }
			set
			{
				right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
			}
		}

		public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref right);
		}

		public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
		{
			right.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
		}

		public MemberProxy<SqlExpr> GetRightSlot()
		{
			return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.right);
		}

		protected override BQLogicalXor BuildImpl()
		{
			// A build from an origin copies the origin and keeps its Operator. The copy tracker
			// token links the result to the origin.
			if( this.Origin is not null ) {
				return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
			}
			try {
				// BQEmit.LogicalXor receives no operator here. An ArgumentNullException for an
				// unset member is turned into the builder's missing-member exception.
				return BQEmit.Instance.LogicalXor(left.GetValue(), right.GetValue(), Comments);
			}
			catch( ArgumentNullException missingMemberException ) {
				throw this.GetMissingMemberException(missingMemberException);
			}
		}
	}

	/// <summary>
	/// Applies the context to all three members, including the operator, and builds a new node from
	/// the results.
	/// </summary>
	protected override Compound Replace(ReplacerContext ctx)
	{
		return BQEmit.Instance.CreateLogicalXor(
			ctx.Apply(Left), 
			ctx.Apply(this.Operator), 
			ctx.Apply(Right)
		);
	}
}
