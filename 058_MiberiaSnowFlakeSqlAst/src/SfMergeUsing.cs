/*
 * Models the source side of a MERGE statement as an immutable AST node holding a source expression
 * and an optional correlation name, exposed to traversal as two ordered slots. Nodes come from the
 * validating constructors, from the emitter through Copy and Replace, from the serializer, or from
 * the nested Builder. The Builder gathers members, possibly seeded from an existing node, and
 * hands them to the emitter or to Copy. The factory produces error nodes from a location or raw
 * text, and every constructor touches the static init token.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	/// Represents the USING clause in a Snowflake MERGE statement, it can be either a subquery or a
	/// single table reference. e.g. MERGE INTO target USING source ON ... WHEN MATCHED ...
	/// </summary>
	public class SfMergeUsing : SqlMergeUsing
	{
		/// <summary>
		/// Error and raw-text constructors never assign this, so it stays null on those nodes.
		/// </summary>
		public readonly SqlExpr Expression;
		public readonly Option<SqlAsCorrelationName> AsName;
		public const string NodeName = "MergeUsing";
		private static readonly Nil InitToken;
		private static NodeFactory? factory;
		/// <summary>
		/// Identifies this node type to the serializer through Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639_276_724_022_889_256L;

		static SfMergeUsing()
		{
			// Referencing SfLanguageServices to make sure the Services is initialized
			InitToken = SfLanguageServices.InitToken;
		}

		/// <summary>
		/// Validation runs inside the chained argument, so a null expression throws before the base
		/// constructor is reached.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfMergeUsing(SqlExpr expression, Option<SqlAsCorrelationName> asName)
			: this(MemberValidation(expression) ? expression : null!, asName, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlExpr expression)
		{
			// A member name is produced only for a null expression, so the exception names
			// Expression; otherwise true is returned and the caller's ternary always keeps the
			// expression.
			string? memberName = expression is null ? nameof(Expression) : null;
			if (memberName is not null)
				throw new ArgumentNullException(memberName, $"{nameof(SfMergeUsing)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only separates this signature from the validating internal one; the
		/// serializer calls it directly and so skips the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfMergeUsing(SqlExpr expression, Option<SqlAsCorrelationName> asName, int __filler)
			: base(0)
		{
			_ = InitToken;
			this.Expression = expression;
			this.AsName = asName;
		}

		[ExcludeFromCodeCoverage]
		internal SfMergeUsing(SqlExpr expression, Option<SqlAsCorrelationName> asName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(expression) ? expression : null!, asName)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfMergeUsing(ref LocationInfo locationInfo, SqlExpr expression, Option<SqlAsCorrelationName> asName)
			: base(ref locationInfo, isError: /* No error condition detected here*/ false)
		{
			_ = InitToken;
			this.Expression = expression;
			this.AsName = asName;
		}

		[ExcludeFromCodeCoverage]
		protected SfMergeUsing(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) => _ = InitToken;

		[ExcludeFromCodeCoverage]
		protected internal SfMergeUsing(Sequence<PlainAtom> text)
			: base(text) => _ = InitToken;

		[ExcludeFromCodeCoverage]
		protected internal SfMergeUsing(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) => _ = InitToken;

		[ExcludeFromCodeCoverage]
		protected SfMergeUsing(PlainAtom node)
			: base(node) => _ = InitToken;

		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.MergeUsing;

		/// <summary>
		/// Slot 0 is the expression and slot 1 the optional name; any other index throws, so this
		/// must stay in step with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) => index switch
		{
			0 => slot.Fill(Expression),
			1 => AsName.Fill(ref slot),
			_ => throw new ArgumentException("Index out of bounds")
		};

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<SfMergeUsing, Builder> Factory => factory ??= new NodeFactory();

		/// <summary>
		/// A null argument keeps the current value; because asName is a nullable Option, passing
		/// null keeps AsName, while passing an empty Option replaces it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfMergeUsing Copy(SqlExpr? expression = null, Option<SqlAsCorrelationName>? asName = null, ICopyTrackerTokenSource? trackerTokenSource = null)
		{
			var node = SfEmit.Instance.CreateMergeUsing(expression ?? this.Expression, asName ?? this.AsName);
			// Links the new node to this one, using the given token source if any.
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Each child is passed through the replacer context and a fresh node is emitted from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => SfEmit.Instance.CreateMergeUsing(ctx.Apply(this.Expression), ctx.Apply(this.AsName));

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SfLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SfMergeUsing, Builder>
		{
			/// <summary>
			/// Location-based error nodes go through the constructor that sets isError to true.
			/// </summary>
			protected override SfMergeUsing CreateErrorNode(ref LocationInfo location) => new(ref location);

			protected override SfMergeUsing CreateErrorNode(Sequence<PlainAtom> text) => new(text);

			public override Builder CreateBuilder(SfMergeUsing node) => new(node);
		}

		// We use this internal class to define the way we serialize this node
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfMergeUsing>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the expression first and the name second; CreateObject must read them in the
			/// same order.
			/// </summary>
			protected override void WriteChildren(SfMergeUsing node, SerializerContext ctx)
			{
				ctx.Write(node.Expression);
				node.AsName.Serialize(ctx);
			}

			protected override SfMergeUsing CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so a deserialized node is not null-checked here.
				return new SfMergeUsing(
					(SqlExpr)ctx.Read(),
					Zenletia.Common.AST.Option<SqlAsCorrelationName>.Read(ctx),
					0
					);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfMergeUsing>
		{
			Member<SqlExpr> expression;

			Member<SqlAsCorrelationName> asName;


			public Builder(SfMergeUsing? origin = null)
				: base(origin)
			{
				// The name is copied only when the origin has one, leaving the member unset
				// otherwise.
				if (origin is not null)
				{
					this.expression.Value = origin.Expression;
					if (origin.AsName.HasValue)
						this.asName.Value = origin.AsName.Value;
				}
			}

			public override int TypeId => SfConstants.MergeUsing;

			public SqlExpr Expression
			{
				get => this.expression.Value;
				set
				{
					// Unlike the AsName setter, this rejects null.
					if (value == null)
						throw new ArgumentNullException(nameof(value),
							$"{nameof(this.Expression)} value can't be null.");
					this.expression.SetValue(value, this);
				}
			}

			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
				((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expression);

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) 
				where TNode : SqlExpr =>
				this.expression.SetBuilder(builder, this);

			/// <summary>
			/// The static lambda returns the field by reference, so the proxy reads and writes this
			/// builder's own member.
			/// </summary>
			public MemberProxy<SqlExpr> GetExpressionSlot() =>
				CreateMemberProxy<Builder, SqlExpr>(this, static b => ref b.expression);

			public SqlAsCorrelationName AsName
			{
				get => this.asName.Value;
				set => this.asName.SetValue(value, this);
			}

			public TBuilder GetAsNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlAsCorrelationName
				where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
				((IBaseBuilder)this).GetBuilder<SqlAsCorrelationName, TNode, TBuilder>(factory, ref this.asName);

			public void SetAsNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlAsCorrelationName =>
				this.asName.SetBuilder(builder, this);

			public MemberProxy<SqlAsCorrelationName> GetAsNameSlot() =>
				CreateMemberProxy<Builder, SqlAsCorrelationName>(this, static b => ref b.asName);

			/// <summary>
			/// A built sub-builder takes precedence over a stored name in both branches.
			/// </summary>
			protected override SfMergeUsing BuildImpl()
			{
				// Building from an origin goes through Copy so the copy is tracked with this
				// builder's token.
				if (this.Origin is not null)
					return this.Origin.Copy(this.expression.GetValue(), Option.New(this.asName.Builder?.Build() ?? this.asName.Value), this.CopyTrackerToken);
				else
				{
					try
					{
						return SfEmit.Instance.MergeUsing(
							this.expression.GetValue(),
							this.asName.Builder?.Build() ?? this.asName.Value
						);
					}
					catch (ArgumentNullException x)
					{
						// A null member reported by the emitter is rethrown as a missing-member
						// error for this builder.
						throw this.GetMissingMemberException(x);
					}
				}
			}
		}
	}
}
