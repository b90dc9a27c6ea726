/*
 * Mutable builder for the operator comment node that has a USING index method. It holds the
 * keyword, object name and index method, and BuildImpl turns them into an immutable node. When it
 * is created from an existing node, it seeds its members from that node and builds by copying it,
 * so the operator and USING keyword come from the origin. Otherwise PgEmit creates a fresh node
 * with the builder's comments attached.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using TAst = Miberia.Pg.Sql.Ast.PgCommentOnOperatorUsing;

namespace Miberia.Pg.Sql.Ast
{
	public partial class PgCommentOnOperatorUsing
	{
		/// <summary>
		/// A Builder for PgCommentOnOperatorUsing
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TAst>
		{
			/// <summary>
			/// Only Keyword, ObjectName and IndexMethod are taken from origin; the builder has no
			/// member for Operator or Using.
			/// </summary>
			public Builder(TAst origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.keyword = origin.Keyword;
					this.objectName.Value = origin.ObjectName;
					this.indexMethod.Value = origin.IndexMethod;
				}
			}

			public override int TypeId
			{
				get
				{
					return PgConstants.CommentOnOperatorUsing;
				}
			}

			private PgClassFamilyKeyword keyword;
			public PgClassFamilyKeyword Keyword
			{
				get
				{
					return keyword;
				}

				// A null keyword is accepted only when an origin exists, because Origin.Copy then
				// keeps the origin's keyword in place of null.
				set
				{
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
					// ObjectName rejects null even when there is an origin, unlike Keyword, so
					// this setter cannot restore the origin's value.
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

			private BaseBuilder.Member<SqlName> indexMethod;
			public SqlName IndexMethod
			{
				get
				{
					return indexMethod.Value;
				}

				set
				{
					indexMethod.SetValue(value ?? throw new System.ArgumentNullException("value", "IndexMethod value can't be null."), this);
				}
			}

			public TBuilder GetIndexMethodBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref indexMethod);
			}

			public void SetIndexMethodBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				indexMethod.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetIndexMethodSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.indexMethod);
			}

			/// <summary>
			/// Building from an origin copies it, and any null member falls back to the origin's
			/// value. Otherwise PgEmit creates the node, and any ArgumentNullException it raises is
			/// rethrown through GetMissingMemberException.
			/// </summary>
			protected override TAst BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(keyword, objectName.GetValue(), indexMethod.GetValue(), this.CopyTrackerToken);
				try
				{
					return PgEmit.Instance.CommentOnOperatorUsing(keyword, objectName.GetValue(), indexMethod.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
