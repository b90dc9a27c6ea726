/*
 * An immutable syntax node pairs an expression, which is either a single SQL expression or an
 * expression list, with an optional alias. Internal constructors first reject a null expression
 * and then chain to protected constructors that set both fields, while error constructors leave
 * the fields unset. Generic traversal sees the expression as slot 0 and the alias as slot 1, and
 * the serializer writes and reads them in that same order. The nested Builder either turns an
 * existing node into a modified copy through Copy or, with no origin, emits a fresh node through
 * OraEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Class that represents an Oracle-specific query language statement.
	/// </summary>
	
	[ExcludeFromCodeCoverageAttribute]
	public class OraExprAndAlias : OraCompound
	{
		/// <summary>
		/// readonly property for the element Expression
		/// </summary>
		public readonly Choice<SqlExpr, OraExprList> Expression;

		/// <summary>
		/// readonly property for the element Alias
		/// </summary>
		public readonly Option<OraAsAlias> Alias;

		
		/// <summary>
		/// Variable to assign a name for the node
		/// </summary>
		 public const string NodeName = "ExprAndAlias";
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723780790964;
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<SqlExpr, OraExprList> expression)
		{
			// Returns true so the check can run inside a constructor initializer; failure throws,
			// so the callers' default branch is never used.
			if(expression.Value == null) throw new ArgumentNullException("Expression"  , "OraExprAndAlias must not contain null members.");
			return true;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraExprAndAlias(Choice<SqlExpr, OraExprList> expression, Option<OraAsAlias> alias) : this(MemberValidation(expression) ? expression : default, alias, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraExprAndAlias(Choice<SqlExpr, OraExprList> expression, Option<OraAsAlias> alias, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expression) ? expression : default, alias) { }

		[ExcludeFromCodeCoverage]
		protected OraExprAndAlias( Choice<SqlExpr, OraExprList> expression, Option<OraAsAlias> alias, int __filler ) : base (0)
		{
			this.Expression = expression;
			this.Alias = alias;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraExprAndAlias( ref LocationInfo locationInfo, Choice<SqlExpr, OraExprList> expression, Option<OraAsAlias> alias ) : base (ref locationInfo, false)
		{
			this.Expression = expression;
			this.Alias = alias;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraExprAndAlias( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError )
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraExprAndAlias( Sequence<PlainAtom> text ) : base (text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraExprAndAlias( ref LocationInfo locationInfo ) : base( ref locationInfo, true )
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraExprAndAlias(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.ExprAndAlias; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices must match SlotCount and the serializer order, and any index other than 0 or
			// 1 throws.
			switch(index)
			{
				case 0: return Expression.Fill(ref slot);
				case 1: return Alias.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraExprAndAlias, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public OraExprAndAlias Copy(Choice<SqlExpr, OraExprList> expression = default, Option<OraAsAlias>? alias = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A Choice with Kind 0 counts as not supplied and keeps the current Expression. A null
			// alias keeps the current Alias, but any Option passed in, even an empty one, replaces
			// it.
			OraExprAndAlias copy = OraEmit.Instance.CreateExprAndAlias(expression.Kind == 0 ? Expression : expression, alias.HasValue ? alias.Value : Alias);
			// Registers the new node as a copy of this one with the optional tracker source.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to each child and builds a new node from the results.
			return OraEmit.Instance.CreateExprAndAlias(ctx.Apply<SqlExpr, OraExprList>(Expression), ctx.Apply<OraAsAlias>(Alias));
		}

		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraExprAndAlias, Builder>
		{
			protected override OraExprAndAlias CreateErrorNode(ref LocationInfo location)
			{
				return new OraExprAndAlias(ref location);
			}

			protected override OraExprAndAlias CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraExprAndAlias(text);
			}

			public override Builder CreateBuilder(OraExprAndAlias node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraExprAndAlias>
		{
			public override long Key
			{
				get { return OraExprAndAlias.uniqueKey; }
			}

			protected override void WriteChildren(OraExprAndAlias node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				node.Expression.Serialize(ctx);
				node.Alias.Serialize(ctx);
			}

			protected override OraExprAndAlias CreateObject(SerializerContext ctx)
			{
				// Reads the children back in write order and uses the filler constructor, so the
				// null check does not run here.
				return new OraExprAndAlias(Choice<SqlExpr, OraExprList>.Read(ctx), Option<OraAsAlias>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraExprAndAlias>
		{
			private Choice<SqlExpr, OraExprList> expression;
			private ChoiceBuilder<SqlExpr, OraExprList> expressionBuilder;
			private BaseBuilder.Member<OraAsAlias> alias;

			public Builder(OraExprAndAlias origin = null) : base(origin)
			{
				// With an origin, the builder starts from its values, and the alias is copied only
				// when the origin has one.
				if (origin != null)
				{
					expression = origin.Expression;
					if (origin.Alias.HasValue)
					{
						alias.Value = origin.Alias.Value;
					}
				}
			}

			public override int TypeId
			{
				get { return OraConstants.ExprAndAlias; }
			}

			public ChoiceBuilder<SqlExpr, OraExprList> ExpressionBuilder
			{
				// Built from the current expression on first access; the Expression setter
				// discards it.
				get { return expressionBuilder ?? (expressionBuilder = CreateChoiceBuilder<SqlExpr, OraExprList>(expression)); }
			}

			public Choice<SqlExpr, OraExprList> Expression
			{
				get { return expression; }
				set
				{
					// The null check applies only without an origin. Clearing expressionBuilder
					// stops a stale sub-builder from overriding the new value at build time.
					if (Origin == null && value.Value == null) throw new ArgumentNullException("value", "Expression value can't be null.");
					expression = value;
					SetModified();
					expressionBuilder = null;
				}
			}

			public OraAsAlias Alias
			{
				get { return alias.Value; }
				set { alias.SetValue(value, this); }
			}

			public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraAsAlias where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraAsAlias, TNode, TBuilder>(factory, ref alias);
			}

			public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraAsAlias
			{
				alias.SetBuilder((IAstBuilder<OraAsAlias>)builder, this);
			}

			public MemberProxy<OraAsAlias> GetAliasSlot()
			{
				// The accessor returns the alias field by reference, so edits made through the
				// proxy land in this builder's member.
				return CreateMemberProxy<Builder, OraAsAlias>(this, new BaseBuilder.MemberAccessor<OraAsAlias, Builder>((Builder builder) => ref builder.alias));
			}

			protected override OraExprAndAlias BuildImpl()
			{
				if (Origin != null)
				{
					OraExprAndAlias origin = Origin;
					// A pending expression builder takes precedence, and its result is stored back
					// into expression.
					Choice<SqlExpr, OraExprList> builtExpression = expressionBuilder != null ? (expression = expressionBuilder.Build()) : expression;
					// The alias builder's output takes precedence over the stored alias value.
					return origin.Copy(builtExpression, Option.New<OraAsAlias>(((IBuilder<OraAsAlias>)alias.Builder)?.Build() ?? alias.Value), CopyTrackerToken);
				}
				try
				{
					OraEmit emit = OraEmit.Instance;
					Choice<SqlExpr, OraExprList> builtExpression = expressionBuilder != null ? (expression = expressionBuilder.Build()) : expression;
					return emit.ExprAndAlias(builtExpression, ((IBuilder<OraAsAlias>)alias.Builder)?.Build() ?? alias.Value);
				}
				catch (ArgumentNullException ex)
				{
					// Converts a null-argument failure from the emitter into this builder's
					// missing-member error.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
