// Added: the first commit uses this node class (the parser builds it; the emitter, delegate provider, matchers
// and converter take it) but does not hold it; written from its callers, in the form of the other node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// A LIKE with a quantifier (ANY, SOME or ALL) before its pattern list.
	/// </summary>
	public class TdLikeQuantified : SqlLikeExpression, IT12DataAst
	{
		/// <summary>
		/// The quantifier node. GetQuantifier reads ANY, SOME or ALL from it. The content
		/// constructors set it; the error-node constructors leave it unset, so it is null on error
		/// nodes.
		/// </summary>
		public readonly SqlQuantifierAlias Alias;
		public new const string NodeName = "LikeQuantified";
		/// <summary>
		/// Copying TdLanguageServices.InitToken in this field initializer makes the
		/// TdLanguageServices static constructor, and so its Init, run before this type is
		/// initialized. Each constructor reads the field to tie itself to that order.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Links stored data to this node's Serializer. Changing it, or reusing another
		/// serializer's key, makes saved trees fail to load.
		/// </summary>
		private const long uniqueKey = 639276725516320930L;

		/// <summary>
		/// MemberValidation runs inside the argument list, so a null Left, Like, Alias or Right
		/// throws before anything is stored. Not and EscapeSpecifier are Options and may be empty.
		/// The conditional always yields left, because validation returns true or throws. The
		/// trailing 0 picks the unchecked constructor, which has no location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdLikeQuantified(SqlExpr left, Option<SqlNotKeywordBase> @not, SqlOperator like, SqlQuantifierAlias alias, SqlExpr right, Option<SqlEscapeSpecifier> escapeSpecifier) : this(MemberValidation(left, like, alias, right) ? left : default, @not, like, alias, right, escapeSpecifier, 0)
		{
		}

		/// <summary>
		/// Same check as the constructor above, but it chains to the constructor that keeps the
		/// source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdLikeQuantified(SqlExpr left, Option<SqlNotKeywordBase> @not, SqlOperator like, SqlQuantifierAlias alias, SqlExpr right, Option<SqlEscapeSpecifier> escapeSpecifier, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, like, alias, right) ? left : default, @not, like, alias, right, escapeSpecifier)
		{
		}

		/// <summary>
		/// The members are checked in order Left, Like, Alias, Right, and the first null one
		/// becomes the exception's parameter name. For example, a set left and a null like give
		/// "Like" even if right is null too.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr left, SqlOperator like, SqlQuantifierAlias alias, SqlExpr right)
		{
			string missingMember =
				left == null ? "Left" :
				like == null ? "Like" :
				alias == null ? "Alias" :
				right == null ? "Right" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "TdLikeQuantified must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// This is the unchecked path used by the serializer and by the validating constructor. The
		/// base takes every member except the quantifier, so Alias is stored here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLikeQuantified(SqlExpr left, Option<SqlNotKeywordBase> @not, SqlOperator like, SqlQuantifierAlias alias, SqlExpr right, Option<SqlEscapeSpecifier> escapeSpecifier, int __filler) : base(left, not, like, right, escapeSpecifier, 0)
		{
			_ = InitToken;
			Alias = alias;
		}

		[ExcludeFromCodeCoverage]
		protected TdLikeQuantified(ref LocationInfo locationInfo, SqlExpr left, Option<SqlNotKeywordBase> @not, SqlOperator like, SqlQuantifierAlias alias, SqlExpr right, Option<SqlEscapeSpecifier> escapeSpecifier) : base(ref locationInfo, left, not, like, right, escapeSpecifier)
		{
			_ = InitToken;
			Alias = alias;
		}

		/// <summary>
		/// Builds a node with no members set; isError tells the base whether to mark it as an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLikeQuantified(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdLikeQuantified(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node at a location. It always passes true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdLikeQuantified(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdLikeQuantified(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		/// <summary>The quantifier before the pattern list (ANY, SOME or ALL).</summary>
		public override LikeQuantifier GetQuantifier() => Alias.GetLikeQuantifier();

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.LikeQuantified;

		/// <summary>
		/// Slots 0 to 5 are Left, Not, Like, Alias, Right, EscapeSpecifier. This order must match
		/// SlotCount and both serializer methods. Not and EscapeSpecifier fill their own slots
		/// through Option, so an absent NOT or ESCAPE still takes its index. Any other index
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(Left),
				1 => Not.Fill(ref slot),
				2 => slot.Fill(Like),
				3 => slot.Fill(Alias),
				4 => slot.Fill(Right),
				5 => EscapeSpecifier.Fill(ref slot),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		/// <summary>
		/// The factory is created on first access and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdLikeQuantified, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Arguments left null keep this node's values. The Option parameters are nullable, so null
		/// means keep, while an explicitly passed Option replaces the current Not or
		/// EscapeSpecifier. Left, Like, Alias and Right cannot be cleared. The result comes from
		/// TdEmit, and TrackCopy links it back to this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdLikeQuantified Copy(SqlExpr left = null, Option<SqlNotKeywordBase>? @not = null, SqlOperator like = null, SqlQuantifierAlias alias = null, SqlExpr right = null, Option<SqlEscapeSpecifier>? escapeSpecifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdLikeQuantified copy = TdEmit.Instance.CreateLikeQuantified(left ?? Left, @not ?? Not, like ?? Like, alias ?? Alias, right ?? Right, escapeSpecifier ?? EscapeSpecifier);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Each child, including both Options, goes through the replacer before a new node is
		/// emitted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateLikeQuantified(ctx.Apply(Left), ctx.Apply(Not), ctx.Apply(Like), ctx.Apply(Alias), ctx.Apply(Right), ctx.Apply(EscapeSpecifier));
		}

		/// <summary>
		/// Supplies error nodes and builders to the generic AST machinery.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdLikeQuantified, Builder>
		{
			protected override TdLikeQuantified CreateErrorNode(ref LocationInfo location)
			{
				return new TdLikeQuantified(ref location);
			}

			protected override TdLikeQuantified CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdLikeQuantified(text);
			}

			public override Builder CreateBuilder(TdLikeQuantified node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdLikeQuantified>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order is Left, Not, Like, Alias, Right, EscapeSpecifier. CreateObject
			/// reads in exactly this order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(TdLikeQuantified node, SerializerContext ctx)
			{
				ctx.Write(node.Left);
				node.Not.Serialize(ctx);
				ctx.Write(node.Like);
				ctx.Write(node.Alias);
				ctx.Write(node.Right);
				node.EscapeSpecifier.Serialize(ctx);
			}

			protected override TdLikeQuantified CreateObject(SerializerContext ctx)
			{
				// C# evaluates the arguments left to right, so each Read pairs with the matching
				// Write above. The final 0 selects the unchecked constructor.
				return new TdLikeQuantified((SqlExpr)ctx.Read(), Option<SqlNotKeywordBase>.Read(ctx), (SqlOperator)ctx.Read(), (SqlQuantifierAlias)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlEscapeSpecifier>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdLikeQuantified>
		{
			/// <summary>
			/// Each member holds either a value or a nested builder for its slot.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> leftMember;
			private BaseBuilder.Member<SqlNotKeywordBase> notMember;
			private BaseBuilder.Member<SqlOperator> likeMember;
			private BaseBuilder.Member<SqlQuantifierAlias> aliasMember;
			private BaseBuilder.Member<SqlExpr> rightMember;
			private BaseBuilder.Member<SqlEscapeSpecifier> escapeSpecifierMember;

			/// <summary>
			/// The origin's values are copied in. Not and EscapeSpecifier are set only when the
			/// origin has them; otherwise their members stay unset.
			/// </summary>
			public Builder(TdLikeQuantified origin = null) : base(origin)
			{
				if (origin != null)
				{
					leftMember.Value = origin.Left;
					if (origin.Not.HasValue)
						notMember.Value = origin.Not.Value;
					likeMember.Value = origin.Like;
					aliasMember.Value = origin.Alias;
					rightMember.Value = origin.Right;
					if (origin.EscapeSpecifier.HasValue)
						escapeSpecifierMember.Value = origin.EscapeSpecifier.Value;
				}
			}

			public override int TypeId => TdConstants.LikeQuantified;

			public SqlExpr Left
			{
				get => leftMember.Value;
				// Left is required, so null is rejected here rather than at build time.
				set => leftMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
			}

			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref leftMember);
			}

			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				leftMember.SetBuilder(builder, this);
			}

			public SqlNotKeywordBase Not
			{
				get => notMember.Value;
				// Null is accepted because NOT is optional.
				set => notMember.SetValue(value, this);
			}

			public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlNotKeywordBase
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNotKeywordBase, TNode, TBuilder>(factory, ref notMember);
			}

			public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase
			{
				notMember.SetBuilder(builder, this);
			}

			public SqlOperator Like
			{
				get => likeMember.Value;
				// Like is required, so null is rejected.
				set => likeMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Like value can't be null."), this);
			}

			public TBuilder GetLikeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlOperator
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlOperator, TNode, TBuilder>(factory, ref likeMember);
			}

			public void SetLikeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOperator
			{
				likeMember.SetBuilder(builder, this);
			}

			public SqlQuantifierAlias Alias
			{
				get => aliasMember.Value;
				// Alias is required, so null is rejected.
				set => aliasMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Alias value can't be null."), this);
			}

			public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlQuantifierAlias
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlQuantifierAlias, TNode, TBuilder>(factory, ref aliasMember);
			}

			public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlQuantifierAlias
			{
				aliasMember.SetBuilder(builder, this);
			}

			public SqlExpr Right
			{
				get => rightMember.Value;
				// Right is required, so null is rejected.
				set => rightMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
			}

			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref rightMember);
			}

			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				rightMember.SetBuilder(builder, this);
			}

			public SqlEscapeSpecifier EscapeSpecifier
			{
				get => escapeSpecifierMember.Value;
				// Null is accepted because ESCAPE is optional.
				set => escapeSpecifierMember.SetValue(value, this);
			}

			public TBuilder GetEscapeSpecifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlEscapeSpecifier
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlEscapeSpecifier, TNode, TBuilder>(factory, ref escapeSpecifierMember);
			}

			public void SetEscapeSpecifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlEscapeSpecifier
			{
				escapeSpecifierMember.SetBuilder(builder, this);
			}

			/// <summary>
			/// With an origin, the result is a tracked copy carrying the builder's values. Without
			/// one, TdEmit creates a fresh node. The try covers both paths, so an
			/// ArgumentNullException from either is rethrown as a missing-member exception.
			/// </summary>
			protected override TdLikeQuantified BuildImpl()
			{
				try
				{
					// Option.New wraps the optional members so that they match Copy's Option
					// parameters.
					if (Origin != null)
						return Origin.Copy(leftMember.GetValue(), Option.New(notMember.GetValue()), likeMember.GetValue(), aliasMember.GetValue(), rightMember.GetValue(), Option.New(escapeSpecifierMember.GetValue()), CopyTrackerToken);
					return TdEmit.Instance.CreateLikeQuantified(leftMember.GetValue(), Option.New(notMember.GetValue()), likeMember.GetValue(), aliasMember.GetValue(), rightMember.GetValue(), Option.New(escapeSpecifierMember.GetValue()));
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
