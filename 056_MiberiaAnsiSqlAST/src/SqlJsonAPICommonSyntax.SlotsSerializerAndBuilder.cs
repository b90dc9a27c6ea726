/*
 * Supplies the mutable builder, the node factory and the serializer for the JSON API common syntax
 * node, whose five members are a required context item, an optional comma flag, and optional path
 * specification, table path name and passing clause. A builder either starts empty or is seeded
 * from an existing node. Each child can be held as a finished node or as a nested builder, and
 * BuildImpl prefers the nested builder's result. With an origin, building goes through the
 * origin's Copy; without one, a fresh node is emitted and a missing member surfaces as a
 * missing-member exception. The serializer writes the five members in slot order and reads them
 * back in the same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST
{
	public partial class SqlJsonAPICommonSyntax
	{
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlJsonAPICommonSyntax>
		{
			private Member<SqlJsonValueExpression> contextItem;

			/// <summary>
			/// Kept as a plain flag rather than a Member. When building from an origin, null keeps
			/// the origin's comma, true adds a new comma token and false removes it (see Copy).
			/// </summary>
			private bool? comma;

			private Member<SqlLiteralExpr> jsonPathSpecification;

			private Member<SqlAsClause> asJsonTablePathName;

			private Member<SqlJsonPassingClause> passingClause;

			public Builder(SqlJsonAPICommonSyntax origin = null) : base(origin)
			{
				// Only members present on the origin are seeded, so absent optional members stay
				// unset in the builder.
				if (origin != null)
				{
					contextItem.Value = origin.ContextItem;
					if (origin.Comma.HasValue)
					{
						// Stores true when the origin has a comma; an absent comma leaves the flag
						// null rather than false.
						comma = origin.Comma.HasValue;
					}
					if (origin.JsonPathSpecification.HasValue)
					{
						jsonPathSpecification.Value = origin.JsonPathSpecification.Value;
					}
					if (origin.AsJsonTablePathName.HasValue)
					{
						asJsonTablePathName.Value = origin.AsJsonTablePathName.Value;
					}
					if (origin.PassingClause.HasValue)
					{
						passingClause.Value = origin.PassingClause.Value;
					}
				}
			}

			public override int TypeId
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return SqlConstants.JsonAPICommonSyntax;
				}
			}

			public SqlJsonValueExpression ContextItem
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return contextItem.Value;
				}
				[ExcludeFromCodeCoverage]
				set
				{
					// Null is rejected because the context item is the node's only required
					// member; the optional members' setters below pass null straight to SetValue.
					contextItem.SetValue(value ?? throw new ArgumentNullException("value", "ContextItem value can't be null."), this);
				}
			}

			public TBuilder GetContextItemBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlJsonValueExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the field by ref so the shared helper can update this builder's own slot
				// rather than a copy of it.
				return ((IBaseBuilder)this).GetBuilder<SqlJsonValueExpression, TNode, TBuilder>(factory, ref contextItem);
			}

			public void SetContextItemBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlJsonValueExpression
			{
				contextItem.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlJsonValueExpression> GetContextItemSlot()
			{
				// The ref-returning lambda lets the proxy read and write this builder's field in
				// place.
				return CreateMemberProxy(this, (Builder builder) => ref builder.contextItem);
			}

			public bool? Comma
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return comma;
				}
				[ExcludeFromCodeCoverage]
				set
				{
					comma = value;
					// Comma has no Member wrapper, so the builder is marked modified explicitly
					// after the assignment.
					SetModified();
				}
			}

			public SqlLiteralExpr JsonPathSpecification
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return jsonPathSpecification.Value;
				}
				[ExcludeFromCodeCoverage]
				set
				{
					jsonPathSpecification.SetValue(value, this);
				}
			}

			public TBuilder GetJsonPathSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref jsonPathSpecification);
			}

			public void SetJsonPathSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
			{
				jsonPathSpecification.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlLiteralExpr> GetJsonPathSpecificationSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.jsonPathSpecification);
			}

			public SqlAsClause AsJsonTablePathName
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return asJsonTablePathName.Value;
				}
				[ExcludeFromCodeCoverage]
				set
				{
					asJsonTablePathName.SetValue(value, this);
				}
			}

			public TBuilder GetAsJsonTablePathNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlAsClause, TNode, TBuilder>(factory, ref asJsonTablePathName);
			}

			public void SetAsJsonTablePathNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsClause
			{
				asJsonTablePathName.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlAsClause> GetAsJsonTablePathNameSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.asJsonTablePathName);
			}

			public SqlJsonPassingClause PassingClause
			{
				[ExcludeFromCodeCoverage]
				get
				{
					return passingClause.Value;
				}
				[ExcludeFromCodeCoverage]
				set
				{
					passingClause.SetValue(value, this);
				}
			}

			public TBuilder GetPassingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlJsonPassingClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlJsonPassingClause, TNode, TBuilder>(factory, ref passingClause);
			}

			[ExcludeFromCodeCoverage]
			public SqlJsonPassingClause.Builder GetPassingClauseBuilder()
			{
				// Convenience overload that uses the passing clause's own factory, so callers get
				// its concrete Builder type.
				return GetPassingClauseBuilder(SqlJsonPassingClause.Factory);
			}

			public void SetPassingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlJsonPassingClause
			{
				passingClause.SetBuilder(builder, this);
			}

			[ExcludeFromCodeCoverage]
			public MemberProxy<SqlJsonPassingClause> GetPassingClauseSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.passingClause);
			}

			protected override SqlJsonAPICommonSyntax BuildImpl()
			{
				// With an origin, the node is rebuilt through Copy. Each optional member takes its
				// nested builder's Build result if a builder is set, otherwise the stored value,
				// and is wrapped with Option.New to fit Copy's Option parameters.
				if (base.Origin != null)
				{
					return base.Origin.Copy(contextItem.GetValue(), comma, Option.New(((IBuilder<SqlLiteralExpr>)jsonPathSpecification.Builder)?.Build() ?? jsonPathSpecification.Value), Option.New(((IBuilder<SqlAsClause>)asJsonTablePathName.Builder)?.Build() ?? asJsonTablePathName.Value), Option.New(((IBuilder<SqlJsonPassingClause>)passingClause.Builder)?.Build() ?? passingClause.Value), base.CopyTrackerToken);
				}
				// Without an origin, the node is emitted from scratch with the builder's comments.
				// Any ArgumentNullException raised while emitting is turned into the builder's
				// missing-member exception.
				try
				{
					return SqlEmit.Instance.JsonAPICommonSyntax(contextItem.GetValue(), comma, ((IBuilder<SqlLiteralExpr>)jsonPathSpecification.Builder)?.Build() ?? jsonPathSpecification.Value, ((IBuilder<SqlAsClause>)asJsonTablePathName.Builder)?.Build() ?? asJsonTablePathName.Value, ((IBuilder<SqlJsonPassingClause>)passingClause.Builder)?.Build() ?? passingClause.Value, Comments);
				}
				catch (ArgumentNullException target)
				{
					throw GetMissingMemberException(target);
				}
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlJsonAPICommonSyntax, Builder>
		{
			[ExcludeFromCodeCoverage]
			protected override SqlJsonAPICommonSyntax CreateErrorNode(ref LocationInfo location)
			{
				return new SqlJsonAPICommonSyntax(ref location);
			}

			[ExcludeFromCodeCoverage]
			protected override SqlJsonAPICommonSyntax CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlJsonAPICommonSyntax(text);
			}

			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(SqlJsonAPICommonSyntax node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlJsonAPICommonSyntax>
		{
			[ExcludeFromCodeCoverage]
			public override long Key
			{
				get
				{
					// Identifies this node type in serialized data, reusing the outer class's
					// uniqueKey constant.
					return uniqueKey;
				}
			}

			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(SqlJsonAPICommonSyntax node, SerializerContext ctx)
			{
				// The write order must mirror CreateObject: context item, comma, path
				// specification, table path name, then passing clause.
				ctx.Write(node.ContextItem);
				node.Comma.Serialize(ctx);
				node.JsonPathSpecification.Serialize(ctx);
				node.AsJsonTablePathName.Serialize(ctx);
				node.PassingClause.Serialize(ctx);
			}

			[ExcludeFromCodeCoverage]
			protected override SqlJsonAPICommonSyntax CreateObject(SerializerContext ctx)
			{
				// Reads the members in the order WriteChildren wrote them. It uses the constructor
				// with the trailing int, which assigns the fields without calling
				// MemberValidation.
				return new SqlJsonAPICommonSyntax((SqlJsonValueExpression)ctx.Read(), Option<SqlComma>.Read(ctx), Option<SqlLiteralExpr>.Read(ctx), Option<SqlAsClause>.Read(ctx), Option<SqlJsonPassingClause>.Read(ctx), 0);
			}
		}
	}
}
