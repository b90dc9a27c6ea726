/*
 * Models an immutable syntax node made of a WITH keyword, a comma-separated expression list, an
 * optional BY keyword and a comma-separated list of order directions. The public constructors
 * check for null members, while Copy, Replace and the nested Builder make new nodes through
 * TdEmit.Instance. The Serializer rebuilds nodes with the constructor that skips validation. The
 * four children keep one fixed order, With, Expr1, By, Columns, in the constructors, in GetSlot
 * and in the Serializer's write and read, so a change in one place must be made in the others.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

using Nil = Zenletia.Common.Nil;

namespace Miberia.T12Data.Sql.Ast;

public class TdWithClause : SqlSelectBodyClause, IT12DataAst
{
	public readonly SqlKeyword With;
	public readonly Sequence<SqlExpr, SqlComma> Expr1;
	public readonly Option<SqlKeyword> By;
	public readonly Sequence<SqlOrderDirection, SqlComma> Columns;

	/// <summary>
	/// Runs MemberValidation before chaining, so a null With, Expr1 or Columns throws before any
	/// field is set; By is an Option and is not checked.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdWithClause(SqlKeyword @with, Sequence<SqlExpr, SqlComma> expr1, Option<SqlKeyword> by, Sequence<SqlOrderDirection, SqlComma> columns)
		: this(MemberValidation(@with, expr1, columns) ? @with : null, expr1, by, columns, 0) { }
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword @with, Sequence<SqlExpr, SqlComma> expr1, Sequence<SqlOrderDirection, SqlComma> columns)
	{
		// Picks the first null member in the order With, Expr1, Columns, so when several are null
		// only the earliest is named in the exception.
		string __memberName = @with is null ? "With" : expr1 is null ? "Expr1" : columns is null ? "Columns" : null;
		if (__memberName is not null)
		{
			throw new System.ArgumentNullException(__memberName, "TdWithClause must not contain null members.");
		}

		return true;
	}
	/// <summary>
	/// The int parameter only tells this overload apart from the validating one; it does no null
	/// checks, and the Serializer calls it directly.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdWithClause(SqlKeyword @with, Sequence<SqlExpr, SqlComma> expr1, Option<SqlKeyword> by, Sequence<SqlOrderDirection, SqlComma> columns, int __filler)
		: base(0)
	{
		object __token = InitToken;
		With = @with;
		Expr1 = expr1;
		By = by;
		Columns = columns;
	}
	/// <summary>
	/// Validates like the constructor above and also records the given source location.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdWithClause(SqlKeyword @with, Sequence<SqlExpr, SqlComma> expr1, Option<SqlKeyword> by, Sequence<SqlOrderDirection, SqlComma> columns, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(@with, expr1, columns) ? @with : null, expr1, by, columns) { }
	[ExcludeFromCodeCoverage]
	protected TdWithClause(ref LocationInfo locationInfo, SqlKeyword @with, Sequence<SqlExpr, SqlComma> expr1, Option<SqlKeyword> by, Sequence<SqlOrderDirection, SqlComma> columns)
		: base(ref locationInfo, false)
	{
		object __token = InitToken;
		With = @with;
		Expr1 = expr1;
		By = by;
		Columns = columns;
	}
	/// <summary>
	/// This and the following constructors set no children, leaving all four fields null;
	/// NodeFactory uses two of them to build error nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdWithClause(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
		object __token = InitToken;
	}
	[ExcludeFromCodeCoverage]
	protected internal TdWithClause(Sequence<PlainAtom> text)
		: base(text)
	{
		object __token = InitToken;
	}
	[ExcludeFromCodeCoverage]
	protected internal TdWithClause(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
		object __token = InitToken;
	}
	[ExcludeFromCodeCoverage]
	protected TdWithClause(PlainAtom node)
		: base(node)
	{
		object __token = InitToken;
	}
	[ExcludeFromCodeCoverage]
	protected override int AstType => TdConstants.WithClause;
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0:
				return slot.Fill(With);
			case 1:
				return Expr1.Fill(ref slot);
			case 2:
				return By.Fill(ref slot);
			case 3:
				return Columns.Fill(ref slot);
		}

		throw new System.ArgumentException("Index out of bounds");
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 4;
	public const string NodeName = "WithClause";
	[ExcludeFromCodeCoverage]
	public static Factory<TdWithClause, Builder> Factory
	{
		// Created on first access and reused after that.
		get => factory ?? (factory = new NodeFactory());
	}
	[ExcludeFromCodeCoverage]
	public TdWithClause Copy(Sequence<SqlExpr, SqlComma> expr1 = null, bool? by = default, Sequence<SqlOrderDirection, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		TdWithClause copy = TdEmit.Instance.CreateWithClause(With, expr1 ?? Expr1, by != null ? by.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.By : Option.Empty : By, columns ?? Columns);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return TdEmit.Instance.CreateWithClause(ctx.Apply(With), ctx.Apply(Expr1), ctx.Apply(By), ctx.Apply(Columns));
	}
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => TdLanguageServices.Instance;
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<TdWithClause>
	{
		public override long Key => TdWithClause.uniqueKey;
		/// <summary>
		/// Write order must match the read order in CreateObject: With, Expr1, By, Columns.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override void WriteChildren(TdWithClause node, SerializerContext ctx)
		{
			ctx.Write(node.With);
			node.Expr1.Serialize(ctx);
			node.By.Serialize(ctx);
			node.Columns.Serialize(ctx);
		}
		[ExcludeFromCodeCoverage]
		protected override TdWithClause CreateObject(SerializerContext ctx)
		{
			// Uses the constructor that skips validation, so a deserialized node is not checked
			// for null members.
			return new TdWithClause((SqlKeyword)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), Option<SqlKeyword>.Read(ctx), Sequence<SqlOrderDirection, SqlComma>.Read(ctx), 0);
		}
	}
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdWithClause, Builder>
	{
		[ExcludeFromCodeCoverage]
		protected override TdWithClause CreateErrorNode(ref LocationInfo location)
		{
			return new TdWithClause(ref location);
		}
		[ExcludeFromCodeCoverage]
		protected override TdWithClause CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdWithClause(text);
		}
		[ExcludeFromCodeCoverage]
		public override Builder CreateBuilder(TdWithClause node)
		{
			return new Builder(node);
		}
	}
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdWithClause>
	{
		[ExcludeFromCodeCoverage]
		public Builder(TdWithClause origin = null)
			: base(origin)
		{
			// Copies the origin's children so that properties left unset keep their values at
			// build time; With is not held here because Copy keeps the origin's.
			if (origin != null)
			{
				expr1 = origin.Expr1;
				// by stays null when the origin has no BY, and Copy reads null as keeping the
				// origin's By; when BY is present it becomes true.
				if (origin.By.HasValue)
				{
					by = origin.By.HasValue;
				}

				columns = origin.Columns;
			}
		}
		private SequenceBuilder<SqlExpr, SqlComma> expr1Builder;
		private Sequence<SqlExpr, SqlComma> expr1;
		private bool? by;
		private SequenceBuilder<SqlOrderDirection, SqlComma> columnsBuilder;
		private Sequence<SqlOrderDirection, SqlComma> columns;
		[ExcludeFromCodeCoverage]
		public override int TypeId => TdConstants.WithClause;
		/// <summary>
		/// Created from the current expr1 on first use; once it exists, BuildImpl uses its result
		/// instead of expr1.
		/// </summary>
		public SequenceBuilder<SqlExpr, SqlComma> Expr1Builder
		{
			get => expr1Builder ?? (expr1Builder = CreateSequenceBuilder(expr1));
		}
		public Sequence<SqlExpr, SqlComma> Expr1
		{
			get => expr1;
			set
			{
				// Dropping the builder makes BuildImpl use the assigned sequence and not a builder
				// made from the old value.
				expr1 = value;
				SetModified();
				expr1Builder = null;
			}
		}
		public bool? By
		{
			get => by;
			set
			{
				by = value;
				SetModified();
			}
		}
		public SequenceBuilder<SqlOrderDirection, SqlComma> ColumnsBuilder
		{
			get => columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns));
		}
		public Sequence<SqlOrderDirection, SqlComma> Columns
		{
			get => columns;
			set
			{
				// Same reason as Expr1: the old builder is dropped so the assigned value wins.
				columns = value;
				SetModified();
				columnsBuilder = null;
			}
		}
		[ExcludeFromCodeCoverage]
		protected override TdWithClause BuildImpl()
		{
			// With an origin, the builder's values are applied as overrides on a Copy of it, and
			// sequence builders take priority over the plain fields.
			if (Origin != null)
			{
				return Origin.Copy(expr1Builder?.Build() ?? expr1, by, columnsBuilder?.Build() ?? columns, CopyTrackerToken);
			}

			try
			{
				// Without an origin no With is passed here. A missing member comes back as
				// ArgumentNullException and is rethrown as the base class's missing-member
				// exception.
				return TdEmit.Instance.WithClause(expr1Builder?.Build() ?? expr1, by, columnsBuilder?.Build() ?? columns, Comments);
			}
			catch (System.ArgumentNullException e)
			{
				throw base.GetMissingMemberException(e);
			}
		}
	}
	/// <summary>
	/// The Serializer's Key returns this value for this node type.
	/// </summary>
	private const long uniqueKey = 639276723624346043L;
	private static readonly Nil InitToken;
	/// <summary>
	/// Assigns InitToken, which every constructor reads before it sets fields.
	/// </summary>
	static TdWithClause()
	{
		InitToken = TdLanguageServices.InitToken;
	}
	private static NodeFactory factory;
}
