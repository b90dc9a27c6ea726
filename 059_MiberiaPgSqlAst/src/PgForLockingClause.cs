/*
 * Models a PostgreSQL FOR locking clause as an immutable syntax-tree node. It extends the ANSI FOR
 * UPDATE node with a comma-separated name list and an optional wait option. Nodes check their
 * required members when built, expose six ordered slots to generic tree walkers, and are rebuilt
 * by Copy and Replace through PgEmit. A nested serializer writes and reads the members in slot
 * order. The nested Builder holds editable member values and nested builders, and produces a node
 * either by copying its origin or by emitting a fresh clause.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// Only For, LockStrength and NameSequence are required. Of, Expr and WaitOption are Option
	/// values that may be empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class PgForLockingClause : SqlForUpdate
	{
		public readonly Sequence<SqlName, SqlComma> NameSequence;
		public readonly Option<PgWaitOption> WaitOption;
		public const string NodeName = "ForLockingClause";
		private static readonly Nil InitToken = PgLanguageServices.InitToken;

		internal PgForLockingClause(SqlKeyword @for, SqlLockStrengthBase lockStrength, Option<SqlKeyword> of, Option<SqlExpr> expr, Sequence<SqlName, SqlComma> nameSequence, Option<PgWaitOption> waitOption)
			: this(MemberValidation(@for, lockStrength, nameSequence) ? @for : null, lockStrength, of, expr, nameSequence, waitOption, 0)
		{
		}

		private static bool MemberValidation(SqlKeyword @for, SqlLockStrengthBase lockStrength, Sequence<SqlName, SqlComma> nameSequence)
		{
			// Checks For, LockStrength and NameSequence in that order and reports only the first
			// null one. For example, a null For together with a null NameSequence gives an
			// ArgumentNullException whose parameter name is "For".
			string missingName = @for == null ? "For" : lockStrength == null ? "LockStrength" : nameSequence == null ? "NameSequence" : null;
			if (missingName != null)
			{
				throw new ArgumentNullException(missingName, "PgForLockingClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Does not call MemberValidation. The serializer's CreateObject uses this overload, and
		/// the trailing int only tells it apart from the validating constructor.
		/// </summary>
		protected PgForLockingClause(SqlKeyword @for, SqlLockStrengthBase lockStrength, Option<SqlKeyword> of, Option<SqlExpr> expr, Sequence<SqlName, SqlComma> nameSequence, Option<PgWaitOption> waitOption, int __filler)
			: base(@for, lockStrength, of, expr, 0)
		{
			var __dummy = InitToken;
			this.NameSequence = nameSequence;
			this.WaitOption = waitOption;
		}

		/// <summary>
		/// Same validation as the first constructor, but the location is passed on to the base
		/// node.
		/// </summary>
		internal PgForLockingClause(SqlKeyword @for, SqlLockStrengthBase lockStrength, Option<SqlKeyword> of, Option<SqlExpr> expr, Sequence<SqlName, SqlComma> nameSequence, Option<PgWaitOption> waitOption, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@for, lockStrength, nameSequence) ? @for : null, lockStrength, of, expr, nameSequence, waitOption)
		{
		}

		protected PgForLockingClause(ref LocationInfo locationInfo, SqlKeyword @for, SqlLockStrengthBase lockStrength, Option<SqlKeyword> of, Option<SqlExpr> expr, Sequence<SqlName, SqlComma> nameSequence, Option<PgWaitOption> waitOption)
			: base(ref locationInfo, @for, lockStrength, of, expr)
		{
			var __dummy = InitToken;
			this.NameSequence = nameSequence;
			this.WaitOption = waitOption;
		}

		/// <summary>
		/// Error-node constructors leave NameSequence and WaitOption unset.
		/// NodeFactory.CreateErrorNode uses the LocationInfo and text overloads below.
		/// </summary>
		protected PgForLockingClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			var __dummy = InitToken;
		}

		protected internal PgForLockingClause(Sequence<PlainAtom> text)
			: base(text)
		{
			var __dummy = InitToken;
		}

		/// <summary>
		/// Passes true for isError, so nodes from this overload are error nodes.
		/// </summary>
		protected internal PgForLockingClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			var __dummy = InitToken;
		}

		protected PgForLockingClause(PlainAtom node)
			: base(node)
		{
			var __dummy = InitToken;
		}

		protected override int AstType
		{
			get
			{
				return PgConstants.ForLockingClause;
			}
		}

		/// <summary>
		/// Slot order 0 to 5 must match SlotCount and the serializer's write and read order. Any
		/// other index throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
				return slot.Fill(For);
			case 1:
				return slot.Fill(LockStrength);
			case 2:
				var _0 = Of;
				return _0.Fill(ref slot);
			case 3:
				var _1 = Expr;
				return _1.Fill(ref slot);
			case 4:
				return NameSequence.Fill(ref slot);
			case 5:
				return WaitOption.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get
			{
				return 6;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgForLockingClause, PgForLockingClause.Builder>
		{
			protected override PgForLockingClause CreateErrorNode(ref LocationInfo location)
			{
				return new PgForLockingClause(ref location);
			}

			protected override PgForLockingClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgForLockingClause(text);
			}

			public override PgForLockingClause.Builder CreateBuilder(PgForLockingClause node)
			{
				return new PgForLockingClause.Builder(node);
			}
		}

		/// <summary>
		/// The factory is created on first access and cached in the static field below. This
		/// property hides the base Factory with one typed for this node and its Builder.
		/// </summary>
		public static new Factory<PgForLockingClause, PgForLockingClause.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		private static NodeFactory factory;

		/// <summary>
		/// A null argument keeps the current member. For of, true inserts the Of keyword and false
		/// removes it. For expr and waitOption, a supplied empty Option clears the member. For is
		/// always kept, and the new node is passed to TrackCopy.
		/// </summary>
		public PgForLockingClause Copy(SqlLockStrengthBase lockStrength = null, bool? of = null, Option<SqlExpr>? expr = null, Sequence<SqlName, SqlComma> nameSequence = null, Option<PgWaitOption>? waitOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PgEmit.Instance.CreateForLockingClause(For, lockStrength ?? LockStrength, of == null ? Of : of.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Of : (Option<SqlKeyword>)Option.Empty, expr != null ? expr.Value : Expr, nameSequence ?? NameSequence, waitOption != null ? waitOption.Value : WaitOption);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the replacer to every member, For included, and emits a new clause from the
		/// results.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateForLockingClause(ctx.Apply(For), ctx.Apply(LockStrength), ctx.Apply(Of), ctx.Apply(Expr), ctx.Apply(NameSequence), ctx.Apply(WaitOption));
		}

		public override LanguageServices Services
		{
			get
			{
				return PgLanguageServices.Instance;
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<PgForLockingClause>
		{
			/// <summary>
			/// Returns uniqueKey as the serializer key for this node type.
			/// </summary>
			public override long Key
			{
				get
				{
					return PgForLockingClause.uniqueKey;
				}
			}

			/// <summary>
			/// Writes For, LockStrength, Of, Expr, NameSequence and WaitOption in that order.
			/// CreateObject must read them back in the same order.
			/// </summary>
			protected override void WriteChildren(PgForLockingClause node, SerializerContext ctx)
			{
				ctx.Write(node.For);
				ctx.Write(node.LockStrength);
				var _0 = node.Of;
				_0.Serialize(ctx);
				var _1 = node.Expr;
				_1.Serialize(ctx);
				node.NameSequence.Serialize(ctx);
				node.WaitOption.Serialize(ctx);
			}

			protected override PgForLockingClause CreateObject(SerializerContext ctx)
			{
				return new PgForLockingClause((SqlKeyword)ctx.Read(), (SqlLockStrengthBase)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlExpr>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), Option<PgWaitOption>.Read(ctx), 0);
			}
		}

		private const long uniqueKey = 639276723732054260L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgForLockingClause>
		{
			/// <summary>
			/// Copies the origin's members. of becomes true only when the origin has Of; otherwise
			/// it stays null, which Copy treats as "keep as is".
			/// </summary>
			public Builder(PgForLockingClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.lockStrength.Value = origin.LockStrength;
					if (origin.Of.HasValue)
					{
						this.of = origin.Of.HasValue;
					}
					if (origin.Expr.HasValue)
					{
						this.expr.Value = origin.Expr.Value;
					}
					this.nameSequence = origin.NameSequence;
					if (origin.WaitOption.HasValue)
					{
						this.waitOption.Value = origin.WaitOption.Value;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return PgConstants.ForLockingClause;
				}
			}

			private BaseBuilder.Member<SqlLockStrengthBase> lockStrength;

			public SqlLockStrengthBase LockStrength
			{
				get
				{
					return lockStrength.Value;
				}

				set
				{
					// Null is rejected here, whereas the Expr and WaitOption setters accept null.
					lockStrength.SetValue(value ?? throw new ArgumentNullException("value", "LockStrength value can't be null."), this);
				}
			}

			public TBuilder GetLockStrengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLockStrengthBase
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref lockStrength);
			}

			public void SetLockStrengthBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlLockStrengthBase
			{
				lockStrength.SetBuilder(builder, this);
			}

			public MemberProxy<SqlLockStrengthBase> GetLockStrengthSlot()
			{
				return CreateMemberProxy(this, static (builder) => ref builder.lockStrength);
			}

			/// <summary>
			/// Three-state flag: null keeps the origin's Of keyword when copying, true adds the
			/// keyword, and false removes it.
			/// </summary>
			private bool? of;

			public bool? Of
			{
				get
				{
					return of;
				}

				set
				{
					of = value;
					SetModified();
				}
			}

			private BaseBuilder.Member<SqlExpr> expr;

			public SqlExpr Expr
			{
				get
				{
					return expr.Value;
				}

				set
				{
					expr.SetValue(value, this);
				}
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				expr.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetExprSlot()
			{
				return CreateMemberProxy(this, static (builder) => ref builder.expr);
			}

			private Sequence<SqlName, SqlComma> nameSequence;
			private SequenceBuilder<SqlName, SqlComma> nameSequenceBuilder;

			public SequenceBuilder<SqlName, SqlComma> NameSequenceBuilder
			{
				get
				{
					// Created lazily from the current nameSequence. Once it exists, BuildImpl uses
					// its result instead of nameSequence.
					return this.nameSequenceBuilder ?? (this.nameSequenceBuilder = CreateSequenceBuilder(nameSequence));
				}
			}

			public Sequence<SqlName, SqlComma> NameSequence
			{
				get
				{
					return nameSequence;
				}

				set
				{
					nameSequence = value;
					SetModified();
					// Dropping the cached builder makes the next NameSequenceBuilder access start
					// from the new value. It also stops BuildImpl from using the old builder's
					// edits.
					this.nameSequenceBuilder = null;
				}
			}

			private BaseBuilder.Member<PgWaitOption> waitOption;

			public PgWaitOption WaitOption
			{
				get
				{
					return waitOption.Value;
				}

				set
				{
					waitOption.SetValue(value, this);
				}
			}

			public TBuilder GetWaitOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PgWaitOption
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref waitOption);
			}

			public void SetWaitOptionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : PgWaitOption
			{
				waitOption.SetBuilder(builder, this);
			}

			public MemberProxy<PgWaitOption> GetWaitOptionSlot()
			{
				return CreateMemberProxy(this, static (builder) => ref builder.waitOption);
			}

			/// <summary>
			/// For each member, a nested builder, if one is set, takes precedence over the stored
			/// value.
			/// </summary>
			protected override PgForLockingClause BuildImpl()
			{
				if (this.Origin != null)
				{
					// With an origin, the result comes from Copy, so For and any untouched members
					// are kept. The copy is tracked with CopyTrackerToken.
					return this.Origin.Copy(lockStrength.GetValue(), of, (Option<SqlExpr>)Option.New(this.expr.Builder?.Build() ?? this.expr.Value), this.nameSequenceBuilder?.Build() ?? nameSequence, (Option<PgWaitOption>)Option.New(this.waitOption.Builder?.Build() ?? this.waitOption.Value), this.CopyTrackerToken);
				}

				// Without an origin, a fresh clause is emitted with the builder's comments. An
				// ArgumentNullException from the emitter is converted through
				// GetMissingMemberException.
				try
				{
					return PgEmit.Instance.ForLockingClause(lockStrength.GetValue(), of, this.expr.Builder?.Build() ?? this.expr.Value, this.nameSequenceBuilder?.Build() ?? nameSequence, this.waitOption.Builder?.Build() ?? this.waitOption.Value, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
