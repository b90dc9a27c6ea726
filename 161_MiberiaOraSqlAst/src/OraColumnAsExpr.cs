/*
 * Represents an AST node made of a name, a keyword and an expression wrapped in two punctuators;
 * the public construction paths reject a null in any of the five members. Only Column and Expr can
 * be varied: Copy lets callers override those two while reusing the keyword and parentheses, and
 * the Builder tracks just those two. Replace passes all five members through the replacer context
 * and rebuilds the node via OraEmit.Instance. Serialization writes the five members in slot order
 * and rebuilds them by position with the unvalidated constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using static Miberia.Ora.Sql.Ast.OraConstants;
#nullable enable

namespace Miberia.Ora.Sql.Ast {
	/// <summary>
	/// This AST node was created from the Grammar Rule: COLUMN_AS_EXPR.
	/// </summary>
	public class OraColumnAsExpr : OraCompound {
		public readonly SqlName Column;
		public readonly SqlKeyword Aas;
		public readonly SqlPunctuator Lpar;
		public readonly SqlExpr Expr;
		public readonly SqlPunctuator Rpar;
		public const string NodeName = "ColumnAsExpr";
		[ExcludeFromCodeCoverage]
		internal OraColumnAsExpr(SqlName column, SqlKeyword aas, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar) : this(MemberValidation(column, aas, lpar, expr, rpar) ? column : null, aas, lpar, expr, rpar, 0) { }
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlName column, SqlKeyword aas, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar) {
			// The conditional chain tests members in declaration order. With column and aas set
			// and both lpar and rpar null, the name reported is "Lpar".
			var argName = column == null ? nameof(Column) : aas == null ? nameof(Aas) : lpar == null ? nameof(Lpar) : expr == null ? nameof(Expr) : rpar == null ? nameof(Rpar) : default;
			if (argName != null) throw new ArgumentNullException(argName, $"{nameof(OraColumnAsExpr)} must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected OraColumnAsExpr(SqlName column, SqlKeyword aas, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, int __filler) : base(0) {
			Column = column;
			Aas = aas;
			Lpar = lpar;
			Expr = expr;
			Rpar = rpar;
		}
		[ExcludeFromCodeCoverage]
		internal OraColumnAsExpr(SqlName column, SqlKeyword aas, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(column, aas, lpar, expr, rpar) ? column : null, aas, lpar, expr, rpar) { }
		[ExcludeFromCodeCoverage]
		protected OraColumnAsExpr(ref LocationInfo locationInfo, SqlName column, SqlKeyword aas, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar) : base(ref locationInfo, false) {
			Column = column;
			Aas = aas;
			Lpar = lpar;
			Expr = expr;
			Rpar = rpar;
		}
		[ExcludeFromCodeCoverage]
		protected OraColumnAsExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected internal OraColumnAsExpr(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal OraColumnAsExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected OraColumnAsExpr(PlainAtom node) : base(node) { }
		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.ColumnAsExpr;
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) => index switch {
			0 => slot.Fill(Column),
			1 => slot.Fill(Aas),
			2 => slot.Fill(Lpar),
			3 => slot.Fill(Expr),
			4 => slot.Fill(Rpar),
			_ => throw new ArgumentException("Index out of bounds"),
		};
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;
		static NodeFactory? factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<OraColumnAsExpr, Builder> Factory => factory ?? (factory = new NodeFactory());
		[ExcludeFromCodeCoverage]
		public OraColumnAsExpr Copy(SqlName? column = null, SqlExpr? expr = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
			var result = OraEmit.Instance.CreateColumnAsExpr(column ?? Column, Aas, Lpar, expr ?? Expr, Rpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			OraEmit.Instance.CreateColumnAsExpr(ctx.Apply(Column), ctx.Apply(Aas), ctx.Apply(Lpar), ctx.Apply(Expr), ctx.Apply(Rpar));

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraColumnAsExpr, Builder> {
			protected override sealed OraColumnAsExpr CreateErrorNode(ref LocationInfo location) => new OraColumnAsExpr(ref location);

			protected override sealed OraColumnAsExpr CreateErrorNode(Sequence<PlainAtom> text) => new OraColumnAsExpr(text);

			public override sealed Builder CreateBuilder(OraColumnAsExpr node) => new Builder(node);

		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraColumnAsExpr> {
			public override long Key => uniqueKey;
			/// <summary>
			/// The five members are written in slot order. CreateObject casts each value it reads
			/// to the type at the same position, so the two orders must stay aligned.
			/// </summary>
			protected override sealed void WriteChildren(OraColumnAsExpr node, SerializerContext ctx) {
				ctx.Write(node.Column);
				ctx.Write(node.Aas);
				ctx.Write(node.Lpar);
				ctx.Write(node.Expr);
				ctx.Write(node.Rpar);
			}
			protected override sealed OraColumnAsExpr CreateObject(SerializerContext ctx) =>
				new OraColumnAsExpr((SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);

		}
		const long uniqueKey = 639276723778626421;

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraColumnAsExpr> {
			/// <summary>
			/// Only the two replaceable members are held. The keyword and parentheses come from the
			/// origin when copying, or are left to OraEmit when building a new node.
			/// </summary>
			Member<SqlName> column;
			Member<SqlExpr> expr;
			public Builder(OraColumnAsExpr? origin = null) : base(origin) {
				// Seeding both members from the origin lets a caller change one of them and build
				// without setting the other again.
				if (origin != null) {
					column.Value = origin.Column;
					expr.Value = origin.Expr;
				}
			}
			public override int TypeId => OraConstants.ColumnAsExpr;
			public SqlName Column {
				get => column.Value;
				// Null is refused at assignment, so a value set through this property is never
				// null.
				set => column.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Column value can't be null."), this);
			}
			public TBuilder GetColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref column);
			public void SetColumnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => column.SetBuilder(builder, this);
			/// <summary>
			/// The proxy reaches the column field by reference through a static lambda, so writes
			/// through it land in this builder's own member rather than in a copy.
			/// </summary>
			public MemberProxy<SqlName> GetColumnSlot() => CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.column);

			public SqlExpr Expr {
				get => expr.Value;
				set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
			}
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref expr);
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => expr.SetBuilder(builder, this);
			public MemberProxy<SqlExpr> GetExprSlot() => CreateMemberProxy<Builder, SqlExpr>(this, static builder => ref builder.expr);
			protected override sealed OraColumnAsExpr BuildImpl() {
				// With an origin, Copy keeps the origin's value for any member passed as null.
				// Without one, OraEmit builds a new node from the two members and the comments,
				// and a null-argument failure becomes the missing-member exception.
				if (Origin != null) return Origin.Copy(column.GetValue(), expr.GetValue(), CopyTrackerToken);
				try {
					return OraEmit.Instance.ColumnAsExpr(column.GetValue(), expr.GetValue(), Comments);
				}
				catch (ArgumentNullException exception) {
					throw GetMissingMemberException(exception);
				}
			}
		}

	}
}
