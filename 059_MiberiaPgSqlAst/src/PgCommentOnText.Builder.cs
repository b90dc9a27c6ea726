/*
 * Mutable builder for the text comment node; it holds only the keyword and object name, and
 * BuildImpl produces the immutable node. With an origin it seeds both members from it and builds
 * through Origin.Copy, so Text and Search always come from the origin. Without one,
 * PgEmit.CommentOnText creates the node with the builder's comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using TAst = Miberia.Pg.Sql.Ast.PgCommentOnText;

namespace Miberia.Pg.Sql.Ast
{
	public partial class PgCommentOnText
	{
		/// <summary>
		/// A Builder for PgCommentOnText
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TAst>
		{
			public Builder(TAst origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.keyword = origin.Keyword;
					this.objectName.Value = origin.ObjectName;
				}
			}

			public override int TypeId
			{
				get
				{
					return PgConstants.CommentOnText;
				}
			}

			private PgCommentOnTextKeyword keyword;
			public PgCommentOnTextKeyword Keyword
			{
				get
				{
					return keyword;
				}

				set
				{
					// Null is allowed only with an origin, since Origin.Copy then keeps the
					// origin's keyword.
					if (base.Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "Keyword value can't be null.");
					}
					keyword = value;
					base.SetModified();
				}
			}

			private BaseBuilder.Member<SqlName> objectName;
			public SqlName ObjectName
			{
				get
				{
					return objectName.Value;
				}

				set
				{
					objectName.SetValue(value ?? throw new System.ArgumentNullException("value", "ObjectName value can't be null."), this);
				}
			}

			public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref objectName);
			}

			public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				objectName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetObjectNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.objectName);
			}

			/// <summary>
			/// The origin path copies, with each null the builder passes falling back to the
			/// origin's member. Any ArgumentNullException from PgEmit on the other path is rethrown
			/// through GetMissingMemberException.
			/// </summary>
			protected override TAst BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(keyword, objectName.GetValue(), this.CopyTrackerToken);
				try
				{
					return PgEmit.Instance.CommentOnText(keyword, objectName.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
