/*
 * Mutable builder for SparkAlterColumnComment nodes that holds the node's one comment member,
 * seeded from an origin node when one is given. Callers can set the value directly, attach a child
 * builder through a factory, or take a slot proxy onto the member. On build, the current value
 * goes to SparkEmit, and a null-argument failure becomes a missing-member error.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	partial class SparkAlterColumnComment
	{
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkAlterColumnComment>
		{
			/// <summary>
			/// Holds the only child, either a finished clause or a child builder, and both paths
			/// pass this builder into SetValue or SetBuilder.
			/// </summary>
			BaseBuilder.Member<SqlCommentClause> comment;

			public Builder(SparkAlterColumnComment origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.comment.Value = origin.Comment;
				}
			}

			public override int TypeId { get { return SparkConstants.AlterColumnComment; } }

			public SqlCommentClause Comment
			{
				get { return this.comment.Value; }
				// Null is rejected when the value is assigned rather than left for the build step.
				set { this.comment.SetValue(value ?? throw new System.ArgumentNullException("value", "Comment value can't be null."), this); }
			}

			public TBuilder GetCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
where TNode : SqlCommentClause
where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlCommentClause, TNode, TBuilder>(factory, ref this.comment);
			}

			public void SetCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCommentClause
			{
				this.comment.SetBuilder(builder, this);
			}

			public MemberProxy<SqlCommentClause> GetCommentSlot()
			{
				return CreateMemberProxy(
					this,
					new BaseBuilder.MemberAccessor<SqlCommentClause, Builder>(
				static (Builder builder) => ref builder.comment));
			}

			protected override SparkAlterColumnComment BuildImpl()
			{
				try
				{
					return SparkEmit.Instance.AlterColumnComment(
						  comment.GetValue()
					);
				}
				catch (System.ArgumentNullException ex)
				{
					// Any ArgumentNullException raised while building, such as the node's own null
					// check on the comment, is rethrown as the framework's missing-member error.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
