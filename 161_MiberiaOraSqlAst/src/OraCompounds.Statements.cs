/*
 * Declares two Oracle SQL syntax-tree node types and an abstract base with no members, each
 * following the same node pattern. A node is built through validating internal constructors, or
 * through protected ones that skip validation, and error nodes are built from a location or raw
 * text. Tree walkers read the children by index through GetSlot and SlotCount. Copy and Replace
 * rebuild nodes through OraEmit.Instance, and the nested Serializer writes the children and reads
 * them back in the same order. The mutable Builder collects the editable members and turns them
 * into a node in BuildImpl, either by copying an origin node or by creating a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	#region Nodes

	/// <summary>
	/// Node holding an UNTIL keyword, parentheses and a condition expression; all four members are
	/// required in a well-formed node.
	/// </summary>
	public class OraUntilCondition : OraCompound
	{
		public readonly SqlKeyword Until;
		public readonly SqlPunctuator Lpar;
		public readonly SqlExpr Condition;
		public readonly SqlPunctuator Rpar;

		public const string NodeName = "UntilCondition";

		private static NodeFactory factory;

		/// <summary>
		/// Serializer key that tells this node type apart in a serialized stream; it must not
		/// change, or data written earlier can no longer be matched to this type.
		/// </summary>
		private const long uniqueKey = 639276723780687319L;

		/// <summary>
		/// Validating entry point: MemberValidation runs inside the constructor chain before any
		/// field is set, and forwards to the unvalidated filler constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraUntilCondition(SqlKeyword until, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar)
			: this(MemberValidation(until, lpar, condition, rpar) ? until : null, lpar, condition, rpar, 0)
		{
		}

		/// <summary>
		/// Returns true only so it can sit inside a constructor-chain ternary; it throws for the
		/// first null member it finds, checked in the order Until, Lpar, Condition, Rpar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword until, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar)
		{
			string missing = until is null ? "Until"
				: lpar is null ? "Lpar"
				: condition is null ? "Condition"
				: rpar is null ? "Rpar"
				: null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "OraUntilCondition must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns members with no null check; the serializer's CreateObject uses this overload and
		/// the validating overload uses it after checking. The filler argument only tells the
		/// overloads apart.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraUntilCondition(SqlKeyword until, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			this.Until = until;
			this.Lpar = lpar;
			this.Condition = condition;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Same validation as the first constructor, but records source location and marks the node
		/// as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraUntilCondition(SqlKeyword until, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(until, lpar, condition, rpar) ? until : null, lpar, condition, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraUntilCondition(ref LocationInfo locationInfo, SqlKeyword until, SqlPunctuator lpar, SqlExpr condition, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			this.Until = until;
			this.Lpar = lpar;
			this.Condition = condition;
			this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected OraUntilCondition(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text that could not be parsed into this node's members; the
		/// member fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraUntilCondition(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node built from a location only; passes isError true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraUntilCondition(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraUntilCondition(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.UntilCondition; }
		}

		/// <summary>
		/// Maps child indices 0 to 3 to Until, Lpar, Condition and Rpar in source order; the order
		/// must agree with SlotCount and with the serializer. The keyword and punctuators are
		/// filled as atoms and the condition as a compound.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill((Atom)this.Until);
				case 1:
					return slot.Fill((Atom)this.Lpar);
				case 2:
					return slot.Fill((ICompound)this.Condition);
				case 3:
					return slot.Fill((Atom)this.Rpar);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraUntilCondition, Builder> Factory
		{
			// The factory is created on first access and then reused.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Only the condition can be replaced; a null argument keeps the current condition, so
		/// Copy() with no arguments makes an equal node. The copy is registered with the tracker
		/// token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraUntilCondition Copy(
			SqlExpr /* Optional */ condition = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateUntilCondition(
				this.Until, this.Lpar, // keep original
				condition ?? this.Condition,
				this.Rpar /* keep original */);

			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer context to every child, including the keyword and parentheses, so a
		/// replacer can change tokens that Copy always keeps.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateUntilCondition(
				ctx.Apply(this.Until),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.Condition),
				ctx.Apply(this.Rpar));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraUntilCondition, Builder>
		{
			/// <summary>
			/// Error-node hooks used by the shared factory; both forward to the matching error
			/// constructors.
			/// </summary>
			protected override OraUntilCondition CreateErrorNode(ref LocationInfo location)
			{
				return new OraUntilCondition(ref location);
			}

			protected override OraUntilCondition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraUntilCondition(text);
			}

			public override Builder CreateBuilder(OraUntilCondition node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraUntilCondition>
		{
			public override long Key
			{
				get { return OraUntilCondition.uniqueKey; }
			}

			/// <summary>
			/// Writes children in slot order; CreateObject reads them back in that same order, so
			/// the two methods must change together.
			/// </summary>
			protected override void WriteChildren(OraUntilCondition node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Until);
				ctx.Write<SqlPunctuator>(node.Lpar);
				ctx.Write<SqlExpr>(node.Condition);
				ctx.Write<SqlPunctuator>(node.Rpar);
			}

			/// <summary>
			/// Uses the filler constructor, so deserialized members are not null-checked.
			/// </summary>
			protected override OraUntilCondition CreateObject(SerializerContext ctx)
			{
				return new OraUntilCondition(
					(SqlKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					(SqlExpr)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraUntilCondition>
		{
			/// <summary>
			/// Only the condition is editable through the builder; the keyword and parentheses come
			/// from the origin or are produced by OraEmit.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> condition;

			public Builder(OraUntilCondition origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					condition.Value = origin.Condition;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.UntilCondition; }
			}

			public SqlExpr Condition
			{
				get { return condition.Value; }
				// Rejects null straight away instead of waiting for BuildImpl to report a missing
				// member.
				set { condition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Condition value can't be null."), this); }
			}

			public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref condition);
			}

			public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				condition.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
			}

			public MemberProxy<SqlExpr> GetConditionSlot()
			{
				// Returns a proxy over the condition field through a ref-returning lambda, so
				// writes through the proxy reach this builder's own member.
				return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.condition);
			}

			/// <summary>
			/// With an origin, builds by copying it so the original tokens and copy tracking are
			/// kept; without one, creates a fresh node with the collected comments. An
			/// ArgumentNullException from the emitter, for example when no condition was set, is
			/// converted into the builder's missing-member exception.
			/// </summary>
			protected override OraUntilCondition BuildImpl()
			{
				if (this.Origin is not null)
				{
					return this.Origin.Copy(condition.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.UntilCondition(condition.GetValue(), this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}

	/// <summary>
	/// Abstract base with no members; its constructors mirror the normal, error, raw-text and
	/// plain-atom forms of the concrete nodes.
	/// </summary>
	public abstract class OraUpdateUpsertAll : OraCompound
	{
		public const string NodeName = "UpdateUpsertAll";

		[ExcludeFromCodeCoverage]
		protected OraUpdateUpsertAll(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraUpdateUpsertAll(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraUpdateUpsertAll(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraUpdateUpsertAll(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraUpdateUpsertAll(PlainAtom node)
			: base(node)
		{
		}
	}

	/// <summary>
	/// Analytic clause node: a comma-separated window clause sequence followed by an optional
	/// ordering and windowing clause.
	/// </summary>
	public class OraAnalyticClause : OraCompound
	{
		public readonly Sequence<OraWindowNameOrPartition, SqlComma> WindowClause;
		/// <summary>
		/// Option type, so the member may have no value; only WindowClause is null-checked.
		/// </summary>
		public readonly Option<OraOrderByClauseWithWindowingClause> OrderWindowingClauseStatement;

		public const string NodeName = "AnalyticClause";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723780689054L;

		/// <summary>
		/// Validates only the window clause, because the second member is an Option and never a
		/// null reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAnalyticClause(Sequence<OraWindowNameOrPartition, SqlComma> windowClause, Option<OraOrderByClauseWithWindowingClause> orderWindowingClauseStatement)
			: this(MemberValidation(windowClause) ? windowClause : null, orderWindowingClauseStatement, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<OraWindowNameOrPartition, SqlComma> windowClause)
		{
			string missing = windowClause is null ? "WindowClause" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "OraAnalyticClause must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraAnalyticClause(Sequence<OraWindowNameOrPartition, SqlComma> windowClause, Option<OraOrderByClauseWithWindowingClause> orderWindowingClauseStatement, int __filler)
			: base(0)
		{
			this.WindowClause = windowClause;
			this.OrderWindowingClauseStatement = orderWindowingClauseStatement;
		}

		[ExcludeFromCodeCoverage]
		internal OraAnalyticClause(Sequence<OraWindowNameOrPartition, SqlComma> windowClause, Option<OraOrderByClauseWithWindowingClause> orderWindowingClauseStatement, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(windowClause) ? windowClause : null, orderWindowingClauseStatement)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAnalyticClause(ref LocationInfo locationInfo, Sequence<OraWindowNameOrPartition, SqlComma> windowClause, Option<OraOrderByClauseWithWindowingClause> orderWindowingClauseStatement)
			: base(ref locationInfo, false)
		{
			this.WindowClause = windowClause;
			this.OrderWindowingClauseStatement = orderWindowingClauseStatement;
		}

		[ExcludeFromCodeCoverage]
		protected OraAnalyticClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAnalyticClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAnalyticClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAnalyticClause(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.AnalyticClause; }
		}

		/// <summary>
		/// Index 0 is the window sequence and index 1 the optional clause; each fills the slot
		/// itself rather than through an atom or compound cast.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return this.WindowClause.Fill(ref slot);
			}
			if (index == 1)
			{
				return this.OrderWindowingClauseStatement.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraAnalyticClause, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// The second parameter is a nullable Option so that null means "keep the current value",
		/// while an empty Option passed in clears the clause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraAnalyticClause Copy(
			Sequence<OraWindowNameOrPartition, SqlComma> /* Optional */ windowClause = null,
			Option<OraOrderByClauseWithWindowingClause>? /* Optional */ orderWindowingClauseStatement = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateAnalyticClause(
				windowClause ?? this.WindowClause /* Optional */,
				orderWindowingClauseStatement ?? this.OrderWindowingClauseStatement /* Optional */);

			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to the sequence and to the option through their typed Apply
			// overloads.
			return OraEmit.Instance.CreateAnalyticClause(
				ctx.Apply<OraWindowNameOrPartition, SqlComma>(this.WindowClause),
				ctx.Apply<OraOrderByClauseWithWindowingClause>(this.OrderWindowingClauseStatement));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAnalyticClause, Builder>
		{
			protected override OraAnalyticClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraAnalyticClause(ref location);
			}

			protected override OraAnalyticClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAnalyticClause(text);
			}

			public override Builder CreateBuilder(OraAnalyticClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraAnalyticClause>
		{
			public override long Key
			{
				get { return OraAnalyticClause.uniqueKey; }
			}

			/// <summary>
			/// The sequence and option serialize themselves; CreateObject reads them back with the
			/// matching static Read methods in the same order.
			/// </summary>
			protected override void WriteChildren(OraAnalyticClause node, SerializerContext ctx)
			{
				node.WindowClause.Serialize(ctx);
				node.OrderWindowingClauseStatement.Serialize(ctx);
			}

			protected override OraAnalyticClause CreateObject(SerializerContext ctx)
			{
				return new OraAnalyticClause(
					Sequence<OraWindowNameOrPartition, SqlComma>.Read(ctx),
					Option<OraOrderByClauseWithWindowingClause>.Read(ctx),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAnalyticClause>
		{
			/// <summary>
			/// The window clause is held both as a finished sequence and as a sequence builder
			/// created on demand; the builder takes precedence at build time.
			/// </summary>
			private Sequence<OraWindowNameOrPartition, SqlComma> windowClause;
			private SequenceBuilder<OraWindowNameOrPartition, SqlComma> windowClauseBuilder;
			private BaseBuilder.Member<OraOrderByClauseWithWindowingClause> orderWindowingClauseStatement;

			public Builder(OraAnalyticClause origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					windowClause = origin.WindowClause;
					// The option member is filled only when the origin has a value; otherwise the
					// member stays unset.
					if (origin.OrderWindowingClauseStatement.HasValue)
					{
						orderWindowingClauseStatement.Value = origin.OrderWindowingClauseStatement.Value;
					}
				}
			}

			public override int TypeId
			{
				get { return OraConstants.AnalyticClause; }
			}

			public SequenceBuilder<OraWindowNameOrPartition, SqlComma> WindowClauseBuilder
			{
				// Created on first access from the current sequence, so edits made through it
				// start from that sequence.
				get { return windowClauseBuilder ?? (windowClauseBuilder = this.CreateSequenceBuilder<OraWindowNameOrPartition, SqlComma>(windowClause)); }
			}

			public Sequence<OraWindowNameOrPartition, SqlComma> WindowClause
			{
				get { return windowClause; }
				// Setting a whole sequence drops any open sequence builder; otherwise BuildImpl
				// would build from the stale builder and ignore this value.
				set
				{
					windowClause = value;
					this.SetModified();
					windowClauseBuilder = null;
				}
			}

			public OraOrderByClauseWithWindowingClause OrderWindowingClauseStatement
			{
				get { return orderWindowingClauseStatement.Value; }
				set { orderWindowingClauseStatement.SetValue(value, this); }
			}

			public TBuilder GetOrderWindowingClauseStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraOrderByClauseWithWindowingClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraOrderByClauseWithWindowingClause, TNode, TBuilder>(factory, ref orderWindowingClauseStatement);
			}

			/// <summary>
			/// Convenience overload that uses the node's own factory and builder type.
			/// </summary>
			public OraOrderByClauseWithWindowingClause.Builder GetOrderWindowingClauseStatementBuilder()
			{
				return this.GetOrderWindowingClauseStatementBuilder<OraOrderByClauseWithWindowingClause, OraOrderByClauseWithWindowingClause.Builder>(OraOrderByClauseWithWindowingClause.Factory);
			}

			public void SetOrderWindowingClauseStatementBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraOrderByClauseWithWindowingClause
			{
				orderWindowingClauseStatement.SetBuilder((IAstBuilder<OraOrderByClauseWithWindowingClause>)builder, this);
			}

			public MemberProxy<OraOrderByClauseWithWindowingClause> GetOrderWindowingClauseStatementSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, OraOrderByClauseWithWindowingClause>(this, builder => ref builder.orderWindowingClauseStatement);
			}

			/// <summary>
			/// Each member prefers the output of its builder when one exists and falls back to the
			/// stored value. With an origin, the built clause is wrapped with Option.New and passed
			/// as a non-null argument, so Copy uses it instead of the origin's own option.
			/// </summary>
			protected override OraAnalyticClause BuildImpl()
			{
				var builtWindowClause = ((BaseBuilder<Sequence<OraWindowNameOrPartition, SqlComma>>)windowClauseBuilder)?.Build() ?? windowClause;
				var builtOrderWindowingClauseStatement = ((IBuilder<OraOrderByClauseWithWindowingClause>)orderWindowingClauseStatement.Builder)?.Build() ?? orderWindowingClauseStatement.Value;

				if (this.Origin is not null)
				{
					return this.Origin.Copy(
						builtWindowClause,
						Option.New<OraOrderByClauseWithWindowingClause>(builtOrderWindowingClauseStatement),
						this.CopyTrackerToken);
				}
				try
				{
					// Missing required members reported by the emitter become the builder's
					// missing-member exception.
					return OraEmit.Instance.AnalyticClause(builtWindowClause, builtOrderWindowingClauseStatement);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}

	#endregion
}
