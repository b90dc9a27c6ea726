/*
 * Models a node made of a header keyword, held by the PgCopyWithHeader base, and a second member
 * that is either an SQL literal expression or an SQL keyword. The internal constructors validate
 * both members before anything else runs. The protected and error constructors build nodes from
 * members, location info or raw text with no checks. GetSlot, Replace, Copy and the nested
 * Serializer all visit the header first and then the choice. The nested Builder either copies an
 * origin node, overriding only the choice, or emits a fresh node through PgEmit and rethrows
 * null-argument failures via GetMissingMemberException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Cmp = System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	public class PgCopyWithHeaderExpr : Ast.PgCopyWithHeader
	{
		/// <summary>
		/// Holds one of the two alternatives; Copy treats a Choice whose Kind is default as unset
		/// and keeps this value.
		/// </summary>
		public readonly Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlKeyword> ExprOrKeyword;

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so the check happens before
		/// any base constructor; since it either throws or returns true, the ternary always
		/// forwards header unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgCopyWithHeaderExpr(Ast.PgKeyword header, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlKeyword> exprOrKeyword)
			: this(MemberValidation(header, exprOrKeyword) ? header : null, exprOrKeyword, 0)
		{
		}
		/// <summary>
		/// Checks header before the choice, so when both are missing the exception names Header;
		/// the bool result exists only so the check fits in a constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Ast.PgKeyword header, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlKeyword> exprOrKeyword)
		{
			var errorMemberName = (null == header)
				? nameof(Header)
				: (null == exprOrKeyword.Value)
					? nameof(ExprOrKeyword)
					: null;
			if (errorMemberName != null) throw new ArgumentNullException(errorMemberName, "PgCopyWithHeaderExpr must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unchecked constructor used after validation and by the serializer; the trailing int only
		/// keeps its signature apart from the two-member internal overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgCopyWithHeaderExpr(Ast.PgKeyword header, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlKeyword> exprOrKeyword, int __filler)
			: base(header, 0)
		{
			this.ExprOrKeyword = exprOrKeyword;
		}

		/// <summary>
		/// Same validation as the plain internal constructor, but the node also carries the given
		/// source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgCopyWithHeaderExpr(Ast.PgKeyword header, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlKeyword> exprOrKeyword, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(header, exprOrKeyword) ? header : null,
				exprOrKeyword)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgCopyWithHeaderExpr(ref LocationInfo locationInfo, Ast.PgKeyword header, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlKeyword> exprOrKeyword)
			: base(ref locationInfo, header)
		{
			this.ExprOrKeyword = exprOrKeyword;
		}

		/// <summary>
		/// Leaves both members at their defaults and records only location and the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgCopyWithHeaderExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PgCopyWithHeaderExpr(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node with location only; isError is always passed as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgCopyWithHeaderExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgCopyWithHeaderExpr(PlainAtom node)
			: base(node)
		{
		}

		public const string NodeName = "CopyWithHeaderExpr";

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return PgConstants.CopyWithHeaderExpr;
			}
		}

		/// <summary>
		/// Index 0 yields the header and 1 the choice; any other index throws, matching SlotCount
		/// of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Header);
				case 1: return this.ExprOrKeyword.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		private static Zenletia.Common.AST.Factory<Ast.PgCopyWithHeaderExpr, Ast.PgCopyWithHeaderExpr.Builder> factory;

		/// <summary>
		/// The factory is created on first access and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Zenletia.Common.AST.Factory<Ast.PgCopyWithHeaderExpr, Ast.PgCopyWithHeaderExpr.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// The base-class copy hook passes a default choice, so both members are kept and only the
		/// tracker source is forwarded.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Ast.PgCopyWithHeader CopyCopyWithHeader(ICopyTrackerTokenSource trackerTokenSource)
		{
			var tracker = trackerTokenSource;
			return this.Copy(default, tracker);
		}

		/// <summary>
		/// Header always comes from this node, so only the choice can be changed; for example,
		/// Copy() with no arguments rebuilds a node with the same two members and hands it to
		/// TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Ast.PgCopyWithHeaderExpr Copy(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlKeyword> exprOrKeyword = default
			, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = Ast.PgEmit.Instance.CreateCopyWithHeaderExpr(Header,
				exprOrKeyword.Kind == default ? this.ExprOrKeyword : exprOrKeyword
			);

			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		private const long uniqueKey = 639276723731623489L;

		/// <summary>
		/// Applies the replacer to each member in slot order and emits a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return Ast.PgEmit.Instance.CreateCopyWithHeaderExpr(
				ctx.Apply(this.Header),
				 ctx.Apply(this.ExprOrKeyword)
			);
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<Ast.PgCopyWithHeaderExpr, Ast.PgCopyWithHeaderExpr.Builder>
		{
			protected override Ast.PgCopyWithHeaderExpr CreateErrorNode(ref LocationInfo location)
			{
				return new Ast.PgCopyWithHeaderExpr(ref location);
			}

			protected override Ast.PgCopyWithHeaderExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Ast.PgCopyWithHeaderExpr(text);
			}

			public override Builder CreateBuilder(Ast.PgCopyWithHeaderExpr node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate; WriteChildren and CreateObject must keep the same
		/// order, header then choice, since CreateObject reads them back positionally through the
		/// unchecked constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Cmp::ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Ast.PgCopyWithHeaderExpr>
		{
			public override long Key
			{
				get { return PgCopyWithHeaderExpr.uniqueKey; }
			}

			protected override void WriteChildren(PgCopyWithHeaderExpr node, SerializerContext ctx)
			{
				ctx.Write(node.Header);
				node.ExprOrKeyword.Serialize(ctx);
			}

			protected override PgCopyWithHeaderExpr CreateObject(SerializerContext ctx)
			{
				return new PgCopyWithHeaderExpr((Ast.PgKeyword)ctx.Read(),
					 Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx)
				, 0);
			}
		}

/// <summary>
/// Builder.
/// </summary>
[ExcludeFromCodeCoverage]
public new class Builder : Zenletia.Common.AST.CompoundBuilder<Ast.PgCopyWithHeaderExpr>
{
	private Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlKeyword> exprOrKeyword;
	/// <summary>
	/// Once created, this builder takes precedence over exprOrKeyword at build time, and its result
	/// is written back into exprOrKeyword.
	/// </summary>
	private Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlKeyword> exprOrKeywordBuilder;

	public Builder(Ast.PgCopyWithHeaderExpr origin = null)
		: base(origin)
	{
		if (origin != null)
		{
			this.exprOrKeyword = origin.ExprOrKeyword;
		}
	}

	public override int TypeId
	{
		get { return PgConstants.CopyWithHeaderExpr; }
	}

	public Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlKeyword> ExprOrKeywordBuilder
	{
		// Created lazily from the current choice value.
		get { return exprOrKeywordBuilder ?? (exprOrKeywordBuilder = CreateChoiceBuilder(this.exprOrKeyword)); }
	}

	public Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteralExpr, Miberia.AnsiSql.AST.SqlKeyword> ExprOrKeyword
	{
		get { return exprOrKeyword; }
		// A value with a null Value is rejected only when there is no origin; assigning drops any
		// choice builder so the assigned value wins at build time.
		set
		{
			if (Origin == null && value.Value == null) throw new ArgumentNullException(nameof(value), "ExprOrKeyword value can't be null.");
			exprOrKeyword = value;
			SetModified();
			exprOrKeywordBuilder = null;
		}
	}

	/// <summary>
	/// No header is set on this builder: with an origin, Copy reuses the origin's header, and
	/// without one PgEmit receives only the choice and the comments.
	/// </summary>
	protected override Ast.PgCopyWithHeaderExpr BuildImpl()
	{
		if (Origin != null)
		{
			var origin = Origin;
			var exprOrKeywordKind = exprOrKeywordBuilder != null
				? this.exprOrKeyword = exprOrKeywordBuilder.Build()
				: this.exprOrKeyword;

			return origin.Copy(exprOrKeywordKind
				, CopyTrackerToken);
		}

		// A null-argument failure from the emitter is rethrown through GetMissingMemberException.
		try
		{
			var emitter = Ast.PgEmit.Instance;
			var exprOrKeywordKind = exprOrKeywordBuilder != null
				? this.exprOrKeyword = exprOrKeywordBuilder.Build()
				: this.exprOrKeyword;

			return emitter.CopyWithHeaderExpr(exprOrKeywordKind
				, Comments);
		}
		catch (ArgumentNullException exc)
		{
			throw GetMissingMemberException(exc);
		}
	}
}
	}
}
