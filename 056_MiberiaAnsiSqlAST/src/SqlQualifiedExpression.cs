namespace Miberia.AnsiSql.AST;

using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment;
using SnowFlake.Common.Script;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

/// <summary>
/// Dotted member access such as owner.member, held as owner expression, dot operator and member
/// expression.
/// </summary>
public class SqlQualifiedExpression : SqlExpr
{
	public readonly SqlExpr Owner;
	public readonly SqlOperator Dot;
	public readonly SqlExpr Member;
	/// <summary>
	/// Binds as a unary expression when the printer decides on parentheses.
	/// </summary>
	protected internal override Precedence Precedence => Precedence.Unary;

	/// <summary>
	/// Creates an instance of SqlQualifiedExpression.
	/// </summary>
	/// <param name="owner">Owner member.</param>
	/// <param name="dot">Dot member.</param>
	/// <param name="member">Member member.</param>
	/// <exception cref="ArgumentNullException">Thrown if any of the arguments is not specified.</exception>
	[ExcludeFromCodeCoverage]
	internal SqlQualifiedExpression(SqlExpr owner, SqlOperator dot, SqlExpr member)
		: this(MemberValidation(owner, dot, member) ? owner : null, dot, member, 0)
	{
	}

	/// <summary>
	/// Member validation callback.
	/// </summary>
	/// <param name="owner">Member value.</param>
	/// <param name="dot">Member value.</param>
	/// <param name="member">Member value.</param>
	/// <exception cref="ArgumentNullException">Thrown if any of the arguments is not specified.</exception>
	/// <returns>Always true, otherwise exception thrown.</returns>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlExpr owner, SqlOperator dot, SqlExpr member)
	{
		// Checks run Owner, then Dot, then Member, so only the first null member is reported.
		var errorMember =
			owner == null ? "Owner" :
			dot == null ? "Dot" :
			member == null ? "Member" :
			null;
		if (errorMember != null)
		{
			throw new System.ArgumentNullException(errorMember, $"SqlQualifiedExpression must not contain null members.");
		}

		return true;
	}

	/// <summary>
	/// Creates an instance of SqlQualifiedExpression.
	/// </summary>
	/// <param name="owner">Owner member.</param>
	/// <param name="dot">Dot member.</param>
	/// <param name="member">Member member.</param>
	/// <param name="__filler">A field to ensure uniqueness of this constructor. Should be zero.</param>
	[ExcludeFromCodeCoverage]
	protected SqlQualifiedExpression(SqlExpr owner, SqlOperator dot, SqlExpr member, int __filler)
		: base(0)
	{
		// This path skips validation. The serializer uses it to rebuild nodes exactly as they were
		// read.
		this.Owner = owner;
		this.Dot = dot;
		this.Member = member;
	}

	/// <summary>
	/// Validation runs inside the argument list, so it throws before the chained constructor runs.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SqlQualifiedExpression(SqlExpr owner, SqlOperator dot, SqlExpr member, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(owner, dot, member) ? owner : null, dot, member)
	{
	}

	/// <summary>
	/// A located node is never marked as an error. The caller is expected to have validated the
	/// members.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlQualifiedExpression(ref LocationInfo locationInfo, SqlExpr owner, SqlOperator dot, SqlExpr member)
		: base(ref locationInfo, false)
	{
		this.Owner = owner;
		this.Dot = dot;
		this.Member = member;
	}

	/// <summary>
	/// Error-flag pass-through. Owner, Dot and Member stay null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlQualifiedExpression(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	/// <summary>
	/// Raw-text constructor that the factory uses for error nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal SqlQualifiedExpression(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// A node made from a location alone is always flagged as an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal SqlQualifiedExpression(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

	/// <summary>
	/// Wraps a single atom node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlQualifiedExpression(PlainAtom node)
		: base(node)
	{
	}

	#region Implementation of Compound interface.

	/// <summary>
	/// Serialization family.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int AstType => SqlConstants.QualifiedExpression;

	/// <summary>
	/// Returns a single child.
	/// </summary>
	/// <param name="index">Child node index.</param>
	/// <param name="slot">Argument to be filled on demand.</param>
	/// <returns>Non-zero if argument slot was overwritten.</returns>
	/// <exception cref="ArgumentException">Slot does not exist.</exception>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Slot order Owner, Dot, Member must match the serializer's write order.
		switch (index)
		{
			case 0:
				return slot.Fill(this.Owner);
			case 1:
				return slot.Fill(this.Dot);
			case 2:
				return slot.Fill(this.Member);
			default:
				throw new System.ArgumentException("Index out of bounds");
		}
	}

	/// <summary>
	/// Get the total count of non-null children.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 3;

	/// <summary>
	/// A convenient factory accessor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<SqlQualifiedExpression, Builder> Factory => SqlQualifiedExpression.factory ??= new NodeFactory();

	/// <summary>
	/// Creates a new <see cref="SqlQualifiedExpression"/> from the current instance by overriding specific children.
	/// </summary>
	/// <returns>The copied compound.</returns>
	[ExcludeFromCodeCoverage]
	public SqlQualifiedExpression Copy(
		SqlExpr owner = default,
		SqlExpr member = default,
		ICopyTrackerTokenSource trackerTokenSource = default)
	{
		// Null arguments mean "keep the current child", so a copy cannot clear a child. Dot is
		// always reused from this node.
		var result = SqlEmit.Instance.CreateQualifiedExpression(
			owner ?? this.Owner,
			this.Dot,
			member ?? this.Member
		);
		// Records the copy relation between this node and the result.
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	/// <summary>
	/// This member is used internally by all compound factories as a delegate to be called after the instance is already copied.
	/// </summary>
	/// <param name="ctx">Replacer context.</param>
	/// <returns>The replaced compound.</returns>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreateQualifiedExpression(
		ctx.Apply<SqlExpr>(this.Owner),
		ctx.Apply<SqlOperator>(this.Dot),
		ctx.Apply<SqlExpr>(this.Member)
	);

	#endregion Implementation of Compound interface.

	#region Node tools.

	#region Class Factory

	/// <summary>
	/// Implements a factory for <see cref="SqlQualifiedExpression"/> instances.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SqlQualifiedExpression, Builder>
	{

		/// <summary>
		/// Creates an error node from location data.
		/// </summary>
		/// <param name="location">Location info.</param>
		/// <returns>The newly created node.</returns>
		protected override SqlQualifiedExpression CreateErrorNode(ref LocationInfo location) => new SqlQualifiedExpression(ref location);

		/// <summary>
		/// Creates an error node from token sequence.
		/// </summary>
		/// <param name="text">Node text.</param>
		/// <returns>The newly created node.</returns>
		protected override SqlQualifiedExpression CreateErrorNode(Sequence<PlainAtom> text) => new SqlQualifiedExpression(text);

		/// <summary>
		/// Returns a new instance of a Builder for the given node.
		/// </summary>
		/// <param name="node">Node to build from.</param>
		/// <returns>A builder for <see cref="SqlQualifiedExpression"/>.</returns>
		public override Builder CreateBuilder(SqlQualifiedExpression node) => new Builder(node);
	}

	#endregion Class Factory

	#region Serializer Factory

	/// <summary>
	/// Implements a polymorphic serializer for <see cref="SqlQualifiedExpression"/> class instances.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SqlQualifiedExpression>
	{
		/// <summary>
		/// Returns a value that identifies the current compound during the serialization process.
		/// </summary>
		public override long Key => SqlQualifiedExpression.uniqueKey;

		/// <summary>
		/// Writes the node's child to the context.
		/// </summary>
		/// <param name="node">Current context node.</param>
		/// <param name="ctx">Serialization context.</param>
		protected override void WriteChildren(SqlQualifiedExpression node, SerializerContext ctx)
		{
			// The write order must match the three reads in CreateObject.
			ctx.Write(node.Owner);
			ctx.Write(node.Dot);
			ctx.Write(node.Member);
		}

		/// <summary>
		/// Reads a node in order to build a new instance of the object.
		/// </summary>
		/// <param name="ctx">Serialization context.</param>
		/// <returns>A new instance of <see cref="SqlQualifiedExpression"/> created from the serialized data.</returns>
		protected override SqlQualifiedExpression CreateObject(SerializerContext ctx)
			=> new SqlQualifiedExpression(
				(SqlExpr)ctx.Read(),
				(SqlOperator)ctx.Read(),
				(SqlExpr)ctx.Read(),
				0
			);
	}

	#endregion Serializer Factory

	#region Builder

	/// <summary>
	/// Implements a fluent builder of <see cref="SqlQualifiedExpression"/> compounds.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SqlQualifiedExpression>
	{
		/// <summary>
		/// Each Member holds either a value or a pending sub-builder. GetValue resolves whichever
		/// is set.
		/// </summary>
		private BaseBuilder.Member<SqlExpr> owner;
		private BaseBuilder.Member<SqlExpr> member;

		/// <summary>
		/// Constructor for the SqlQualifiedExpression node builder. Allows the creation of an empty builder or based on an existing one.
		/// </summary>
		/// <param name="origin">Existing node to use for initialization.</param>
		public Builder(SqlQualifiedExpression origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				// Seeds both editable children from the origin. Dot is not editable through the
				// builder.
				this.owner.Value = origin.Owner;
				this.member.Value = origin.Member;
			}
		}

		/// <summary>
		/// Returns the value from the type list, corresponding to the builder's node.
		/// </summary>
		public override int TypeId => SqlConstants.QualifiedExpression;

		/// <summary>
		/// Gets or sets the SqlQualifiedExpression member.
		/// </summary>
		public SqlExpr Owner
		{
			get => this.owner.Value;
			// Null is rejected even when the builder has an origin.
			set => this.owner.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Owner value can't be null."), this);
		}

		/// <summary>
		/// Gets a builder for Owner member of type SqlExpr.
		/// </summary>
		public TBuilder GetOwnerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlExpr
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			=> this.GetBuilder(factory, ref this.owner);

		/// <summary>
		/// Sets a builder for Owner member of type SqlExpr.
		/// </summary>
		public void SetOwnerBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlExpr
			=> this.owner.SetBuilder(builder, this);

		/// <summary>
		/// Gets a member proxy that expects a SqlExpr node as input.
		/// </summary>
		public MemberProxy<SqlExpr> GetOwnerSlot() => CreateMemberProxy(this, static (builder) => ref builder.owner);
		/// <summary>
		/// Gets or sets the SqlQualifiedExpressionmember.
		/// </summary>
		public SqlExpr Member
		{
			get => this.member.Value;
			set => this.member.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Member value can't be null."), this);
		}

		/// <summary>
		/// Gets a builder for Member member of type SqlExpr.
		/// </summary>
		public TBuilder GetMemberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlExpr
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			=> this.GetBuilder(factory, ref this.member);

		/// <summary>
		/// Sets a builder for Member member of type SqlExpr.
		/// </summary>
		public void SetMemberBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlExpr
			=> this.member.SetBuilder(builder, this);

		/// <summary>
		/// Gets a member proxy that expects a SqlExpr node as input.
		/// </summary>
		public MemberProxy<SqlExpr> GetMemberSlot() => CreateMemberProxy(this, static (builder) => ref builder.member);

		/// <inheritdoc />
		protected override SqlQualifiedExpression BuildImpl()
		{
			if (this.Origin != null)
			{
				// The origin's Dot is kept, because Copy always reuses it.
				return this.Origin.Copy(this.owner.GetValue(), this.member.GetValue(), this.CopyTrackerToken);
			}
			try
			{
				// A fresh build passes no Dot, only the two expressions and any collected
				// comments.
				return SqlEmit.Instance.QualifiedExpression(
					this.owner.GetValue(),
					this.member.GetValue(),
					this.Comments
				);
			}
			catch (ArgumentNullException e)
			{
				// Converts the emitter's null-argument failure into the builder's missing-member
				// error.
				throw this.GetMissingMemberException(e);
			}
		}
	}

	#endregion Builder

	/// <summary>
	/// Required by the compound factory mechanism.
	/// </summary>
	private static SqlQualifiedExpression.NodeFactory factory;

	/// <summary>
	/// serialization id.
	/// </summary>
	private const long uniqueKey = 639276723486360059;
	/// <summary>
	/// Node name.
	/// </summary>
	public const string NodeName = "QualifiedExpression";
	#endregion Node tools.
}
