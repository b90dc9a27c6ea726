/*
 * Defines an immutable syntax-tree node with three children in a fixed order: a keyword, an
 * assignment operator and an expression. The validating constructors reject null children before
 * storing them, while the error constructors build a node from a location or raw text instead. The
 * nested serializer writes and reads the children in slot order, and GetSlot exposes them by index
 * 0 to 2. Copy and Replace rebuild the node through SfEmit. The Builder tracks only the
 * expression: with an origin it copies that node, otherwise it asks SfEmit to create a new clause.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;

	public class SfArgumentsClause : SfCompound
	{
		/// <summary>
		/// These readonly children are set once in a constructor; any change goes through Copy,
		/// Replace or the Builder, which each produce a new node.
		/// </summary>
		public readonly SfKeyword Args;
		public readonly SqlOperator Assign;
		public readonly SqlExpr Expression;

		public const string NodeName = @"ArgumentsClause";

		private const long uniqueKey = 639276724022644245L;

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfArgumentsClause>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void	WriteChildren(SfArgumentsClause node, SerializerContext ctx)
			{
				// The write order here must match the read order in CreateObject, because reading
				// is positional and each value is cast to the type expected at that position.
				ctx.Write<SfKeyword>(node.Args);
				ctx.Write<SqlOperator>(node.Assign);
				ctx.Write<SqlExpr>(node.Expression);
			}

			protected override SfArgumentsClause CreateObject(SerializerContext ctx)
			{
				var __arg0 = (SfKeyword)ctx.Read();
				var __arg1 = (SqlOperator)ctx.Read();
				var __arg2 = (SqlExpr)ctx.Read();
				// This uses the constructor with the int filler, which does not call
				// MemberValidation, so deserialized children are stored without a null check.
				return new SfArgumentsClause(__arg0,__arg1,__arg2,default(int));
			}
		}

		/// <summary>
		/// This field is created lazily on the first read of the Factory property and reused
		/// afterwards.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] internal SfArgumentsClause(SfKeyword args, SqlOperator assign, SqlExpr expression)
			: this((MemberValidation((args), (assign), (expression)) && false || (args == null || (expression == null || (assign == null)))) ? args : args, assign, expression, default(int))
		{}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] static bool MemberValidation(SfKeyword args, SqlOperator assign, SqlExpr expression)
		{
			// This reports the first null member in the order Args, Assign, Expression; for
			// example, if both Assign and Expression are null, the exception names Assign.
			string nullMemberName = null ?? (args == null ? @"Args" : assign == null ? @"Assign" : expression == null ? @"Expression" : null);
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, @"SfArgumentsClause must not contain null members.");
			// The method returns true only so it can be called inside the constructor-chaining
			// expression; when it does not throw, that conditional passes args through unchanged.
			return true;
		}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected SfArgumentsClause(SfKeyword args, SqlOperator assign, SqlExpr expression, int __filler)
			: base(default(int))
		{
			// This constructor performs no null check, so its callers are responsible for passing
			// valid children.
			this.Args = args;
			this.Assign = assign;
			this.Expression = expression;
		}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] internal SfArgumentsClause(SfKeyword args, SqlOperator assign, SqlExpr expression, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation((args), (assign), (expression)) && false || (args == null || (expression == null || (assign == null)))) ? args : args, assign, expression)
		{}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected SfArgumentsClause(ref LocationInfo locationInfo, SfKeyword args, SqlOperator assign, SqlExpr expression)
			: base(ref locationInfo, false)
		{
			this.Args = args;
			this.Assign = assign;
			this.Expression = expression;
		}
		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected SfArgumentsClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected internal SfArgumentsClause(Sequence<PlainAtom> text)
			: base(text) {}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected internal SfArgumentsClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected SfArgumentsClause(PlainAtom node)
			: base(node) {}


		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected override int AstType { get { return SfConstants.ArgumentsClause; } }

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot indexes follow the same order as the serializer, and SlotCount reports 3 to
			// match these cases.
			switch (index) /* 0-base */
			{
				case 0/* Args */: return slot.Fill(this.Args);
				case 1/* Assign */: return slot.Fill(this.Assign);
				case 2/* Expression */: return slot.Fill(this.Expression);
			}
			// Any index outside 0 to 2, including a negative one, ends up here.
			throw new ArgumentException(@"Index out of bounds");
		}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected override int SlotCount { get { return 3; } }

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] public static Factory<SfArgumentsClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] public SfArgumentsClause Copy(SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only Expression can be replaced; Args and Assign always come from this node. Passing
			// a null expression keeps the current one, so Copy() with no arguments yields an
			// equivalent clause.
			var result = SfEmit.Instance.CreateArgumentsClause(
				this.Args
				,this.Assign
				,expression ?? this.Expression
			);
			// This links the new node to its source through the optional token source.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context, and a new node is built from the
			// results even when no child changed.
			return SfEmit.Instance.CreateArgumentsClause(
				ctx.Apply(this.Args),
				ctx.Apply(this.Assign),
				ctx.Apply(this.Expression)
			);
		}
		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage]private class NodeFactory : Factory<SfArgumentsClause, Builder>
		{
			/// <summary>
			/// Both overloads produce error nodes, one from a source location and one from raw
			/// text.
			/// </summary>
			protected override SfArgumentsClause CreateErrorNode(ref LocationInfo location)
			{
				return new SfArgumentsClause(ref location);
			}

			protected override SfArgumentsClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfArgumentsClause(text);
			}

			public override Builder CreateBuilder(SfArgumentsClause node) { return new Builder(node); }
		}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfArgumentsClause>
		{
			/// <summary>
			/// The builder has no members for Args or Assign; those come from the origin node when
			/// one exists.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> expression;
			public Builder(SfArgumentsClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Seeding from the origin lets BuildImpl copy the origin and replace only the
					// expression.
					this.expression.Value = origin.Expression;
				}
			}

			public override int TypeId{
				get { return SfConstants.ArgumentsClause; }
			}
			#pragma warning disable 0169

			/// <summary>
			/// Represents the complex property 'Expression' of a AST node builder
			/// </summary>
			/// <exception cref="System.ArgumentNullException">
			/// Thrown on set when its argument is null.
			/// </exception>
			public SqlExpr Expression{
				get { return expression.Value; }
				// Null is rejected here at set time rather than later at build time.
				set { expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null."), this); }
			}

			/// <summary>
			/// Returns the builder of the value of the complex property 'Expression' of the AST node.
			/// If the node still have no value for that property it creates and sets a new builder with the given factory. 
			/// </summary>
			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.expression);
			}

			/// <summary>
			/// Sets the value of the complex property 'Expression' of the AST node with the given builder.
			/// </summary>
			/// <exception cref="System.ArgumentNullException">
			/// Thrown when the given builder is null.
			/// </exception>
			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				this.expression.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns an accessor to the property 'Expression' of the AST node.
			/// Useful for transformations that need to reference a property before the builder has a value for it.
			/// </summary>
			public MemberProxy<SqlExpr> GetExpressionSlot()
			{
				// The proxy reads the member by reference, so it follows later changes to the
				// builder's expression.
				return CreateMemberProxy(this, (__this)=>ref __this.expression);
			}
			#pragma warning restore 0169

			protected override SfArgumentsClause BuildImpl()
			{
				// With an origin, the build is a Copy that keeps the origin's Args and Assign and
				// passes the tracker token along.
				if (this.Origin != null)
					return this.Origin.Copy(
						this.expression.GetValue(),
						this.CopyTrackerToken
					);
				try
				{
					// Without an origin, only the expression and the accumulated Comments are
					// passed to SfEmit.
					return SfEmit.Instance.ArgumentsClause(
						this.expression.GetValue(),
						Comments
					);
				}
				catch (ArgumentNullException e)
				{
					// An ArgumentNullException raised while building is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
