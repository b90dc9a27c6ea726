/*
 * Defines the syntax-tree node for a PostgreSQL-dialect column action made of two keywords, `Set`
 * and `Statistics`, followed by an expression, held in the fields `Set`, `Statistics` and
 * `ExprValue`. Public constructors reject null members through `MemberValidation`, while the
 * `__filler` constructor stores values without checks and is the one used by deserialization.
 * `GetSlot`, `Serializer` and `Replace` all visit the three children in the same order: `Set`,
 * `Statistics`, `ExprValue`. `Builder` and `Copy` can change only `ExprValue`, and the two
 * keywords are always carried over from the existing node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Pg.Sql.Ast;

public class PgAlterColumnSetStatistics :

	SqlAlterColumnAction,

	IPgAst

{
	#region Members
	public readonly SqlKeyword Set;
	public readonly SqlKeyword Statistics;
	public readonly SqlExpr ExprValue;

	#endregion

	#region Node definition

	public const string NodeName = "AlterColumnSetStatistics";

	private static readonly Nil InitToken;

	static PgAlterColumnSetStatistics()
	{
		InitToken = PgLanguageServices.InitToken;
	}

	/// <summary>
	/// Validating entry point: `MemberValidation` runs before the chained constructor and either
	/// throws or returns true, so `set` is passed through unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal PgAlterColumnSetStatistics(
		SqlKeyword set,
		SqlKeyword statistics,
		SqlExpr exprValue)
		: this(
			MemberValidation(set, statistics, exprValue)
				? set
				: null,
			statistics,
			exprValue,
			0)
	{
	}

	/// <summary>
	/// Checks the members in order `Set`, `Statistics`, `ExprValue` and throws for the first null
	/// one found. For example, if both `statistics` and `exprValue` are null, the exception names
	/// only `Statistics`.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(
		SqlKeyword set,
		SqlKeyword statistics,
		SqlExpr exprValue)
	{
		var memberName = set == null ? nameof(Set) :
			statistics == null ? nameof(Statistics) :
			exprValue == null ? nameof(ExprValue) :
			null;

		if (memberName != null)
		{
			throw new ArgumentNullException(memberName,
				$"{nameof(PgAlterColumnSetStatistics)} must not contain null members."
			);
		}
		return true; // all tests passed
	}

	/// <summary>
	/// The unused `__filler` parameter gives this overload a different signature from the
	/// validating one, so callers such as `Serializer.CreateObject` can build a node without null
	/// checks.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PgAlterColumnSetStatistics(
		SqlKeyword set,
		SqlKeyword statistics,
		SqlExpr exprValue,
		int __filler)
		: base(0)
	{
		_ = InitToken;
		this.Set = set;
		this.Statistics = statistics;
		this.ExprValue = exprValue;
	}

	/// <summary>
	/// Same validation as the first constructor, with source location attached; a null member
	/// throws before the base constructor records the location.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal PgAlterColumnSetStatistics(
		SqlKeyword set,
		SqlKeyword statistics,
		SqlExpr exprValue,
		ref LocationInfo locationInfo)
		: this(
			ref locationInfo,
			MemberValidation(set, statistics, exprValue)
				? set
				: null,
			statistics,
			exprValue)
	{
	}

	[ExcludeFromCodeCoverage]
	protected PgAlterColumnSetStatistics(
		ref LocationInfo locationInfo,
		SqlKeyword set,
		SqlKeyword statistics,
		SqlExpr exprValue)
		: base(ref locationInfo, isError: false)
	{
		_ = InitToken;
		this.Set = set;
		this.Statistics = statistics;
		this.ExprValue = exprValue;
	}

	[ExcludeFromCodeCoverage]
	protected PgAlterColumnSetStatistics(
		ref LocationInfo locationInfo,
		bool isError) :
		base(ref locationInfo, isError)
	{
		_ = InitToken; // to ensure LanguageServices are present
	}

	[ExcludeFromCodeCoverage]
	protected internal PgAlterColumnSetStatistics(Sequence<PlainAtom> text)
		: base(text)
	{
		_ = InitToken; // to ensure LanguageServices are present
	}

	/// <summary>
	/// Builds an error node that has only a location, so `Set`, `Statistics` and `ExprValue` stay
	/// null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal PgAlterColumnSetStatistics(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
		_ = InitToken; // to ensure LanguageServices are present
	}

	[ExcludeFromCodeCoverage]
	protected PgAlterColumnSetStatistics(PlainAtom node)
		: base(node)
	{
		_ = InitToken; // to ensure LanguageServices are present
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return PgConstants.AlterColumnSetStatistics; } }

	/// <summary>
	/// Maps index 0 to `Set`, 1 to `Statistics` and 2 to `ExprValue`, matching `SlotCount` of 3;
	/// any other index, including negative ones, throws `ArgumentException`.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
		case 0: return slot.Fill(this.Set);
		case 1: return slot.Fill(this.Statistics);
		case 2: return slot.Fill(this.ExprValue);
		default:
			throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 3; } }

	/// <summary>
	/// `NodeFactory` is created on first access and then reused.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<PgAlterColumnSetStatistics, Builder> Factory
	{
		get { return factory ??= new NodeFactory(); }
	}
	static NodeFactory? factory;

	[ExcludeFromCodeCoverage]
	private sealed class NodeFactory : Factory<PgAlterColumnSetStatistics, Builder>
	{
		protected override PgAlterColumnSetStatistics CreateErrorNode(ref LocationInfo location)
		{
			return new PgAlterColumnSetStatistics(ref location);
		}

		protected override PgAlterColumnSetStatistics CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new PgAlterColumnSetStatistics(text);
		}

		public override Builder CreateBuilder(PgAlterColumnSetStatistics node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal sealed class Serializer : CompoundSerializer<PgAlterColumnSetStatistics>
	{
		public override long Key	{ get { return uniqueKey; } }

		/// <summary>
		/// Write order must match the read order in `CreateObject`, because children are read back
		/// by position with no names.
		/// </summary>
		protected override void WriteChildren(PgAlterColumnSetStatistics node, SerializerContext ctx)
		{
			ctx.Write(node.Set);
			ctx.Write(node.Statistics);
			ctx.Write(node.ExprValue);
		}

		/// <summary>
		/// Uses the `__filler` constructor, so deserialized children are cast but not null-checked.
		/// </summary>
		protected override PgAlterColumnSetStatistics CreateObject(SerializerContext ctx)
		{
			return
				new PgAlterColumnSetStatistics(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlExpr)ctx.Read(),
					0);
		}
	}
	const long uniqueKey = 639276723731438385L;

	#region Copying
	/// <summary>
	/// Only `ExprValue` can be substituted; passing null or omitting it keeps the current
	/// expression. `Set` and `Statistics` are always reused from this node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PgAlterColumnSetStatistics Copy(
		SqlExpr exprValue = default(SqlExpr),
		ICopyTrackerTokenSource trackerTokenSource = null
	)
	{
		var copy = Miberia.Pg.Sql.Ast.PgEmit.Instance.CreateAlterColumnSetStatistics(
			this.Set,
			this.Statistics,
			exprValue ?? this.ExprValue
		);

		TrackCopy(copy, trackerTokenSource);

		return copy;
	}

	#endregion

	#region Replacing
	// This method allow to create a new copy of the node using the Replacer Class
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Each child goes through `ctx.Apply` in slot order, and the results form a new node.
		return Miberia.Pg.Sql.Ast.PgEmit.Instance.CreateAlterColumnSetStatistics(
			ctx.Apply(this.Set),
			ctx.Apply(this.Statistics),
			ctx.Apply(this.ExprValue)
		);
	}
	#endregion


	[ExcludeFromCodeCoverage]
	public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

	#endregion

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<PgAlterColumnSetStatistics>
	{
		/// <summary>
		/// Only the expression is held; the keywords are not builder members.
		/// </summary>
		private Member<SqlExpr> exprValue;

		public Builder(PgAlterColumnSetStatistics? origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				this.exprValue.Value = origin.ExprValue;
			}
		}

		public override int TypeId => PgConstants.AlterColumnSetStatistics;

		public SqlExpr ExprValue
		{
			get => this.exprValue.Value;
			set
			{
				if (value is null)
					throw new ArgumentNullException(nameof(value), $"{nameof(ExprValue)} value can't be null.");
				this.exprValue.SetValue(value, this);
			}
		}

		public TBuilder GetExprValueBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			=> GetBuilder(factory, ref this.exprValue);
		public void SetExprValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			=> this.exprValue.SetBuilder(builder, this);

		public MemberProxy<SqlExpr> GetExprValueSlot()
			=> CreateMemberProxy(this, m => ref m.exprValue);

		/// <summary>
		/// With an origin, the result is a copy with the builder's expression. Without one,
		/// `PgEmit` builds the node from the expression and `Comments`, and a null-argument failure
		/// is turned into the builder's missing-member exception.
		/// </summary>
		protected override PgAlterColumnSetStatistics BuildImpl()
		{
			if (Origin != null)
				return Origin.Copy(this.exprValue.GetValue(), CopyTrackerToken);

			try
			{
				// build new node from builder members
				return
					PgEmit.Instance.AlterColumnSetStatistics(
						exprValue.GetValue(),
						Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
