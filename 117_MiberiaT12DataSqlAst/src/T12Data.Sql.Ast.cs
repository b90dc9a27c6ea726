/*
 * Defines a SQL syntax-tree base type holding one keyword, plus two node types: a single-keyword
 * node and a path node that pairs a keyword with an expression. Children are set only in
 * constructors and are exposed as indexed slots through GetSlot and SlotCount. Copies and
 * replacements are created through TdEmit.Instance and never by changing an existing node. Each
 * concrete node has a lazily created factory for error nodes and builders, a serializer that
 * writes children in slot order and reads them back in that order, and a Builder that either
 * copies an origin node or asks TdEmit for a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
// ReSharper disable RedundantUsingDirective

namespace Miberia.T12Data.Sql.Ast {
#region Nodes

#region Code AstColumnRowSystemKeyword


/// <summary>
/// Base class for ColumnRowSystemKeyword
/// </summary>
public abstract partial class TdColumnRowSystemKeyword : SqlCompound {
	/// <summary>
	/// Child for ColumnRowSystemKeyword Keyword
	/// </summary>
	public readonly SqlKeyword Keyword;

	/// <summary>
	/// Copied from TdLanguageServices.InitToken in the static constructor, so initializing this
	/// type also reads TdLanguageServices; every constructor reads it and discards the value.
	/// </summary>
	private static readonly Nil InitToken;

	/// <summary>
	/// Base node name for ColumnRowSystemKeyword construct
	/// </summary>
	public const string NodeName = "ColumnRowSystemKeyword";

	static TdColumnRowSystemKeyword() {
		InitToken = TdLanguageServices.InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected abstract TdColumnRowSystemKeyword CopyColumnRowSystemKeyword(ICopyTrackerTokenSource trackerTokenSource);

	/// <summary>
	/// Delegates to the abstract CopyColumnRowSystemKeyword, so a copy made through a base-typed
	/// reference is produced by the derived class and keeps its derived type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdColumnRowSystemKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = default) {
		return CopyColumnRowSystemKeyword(trackerTokenSource);
	}

	[ExcludeFromCodeCoverage]
	protected TdColumnRowSystemKeyword(SqlKeyword keyword, int __filler) : base(0) {
		_ = InitToken;
		Keyword = keyword;
	}

	[ExcludeFromCodeCoverage]
	protected TdColumnRowSystemKeyword(ref LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo, false) {
		_ = InitToken;
		Keyword = keyword;
	}

	[ExcludeFromCodeCoverage]
	protected TdColumnRowSystemKeyword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected TdColumnRowSystemKeyword(Sequence<PlainAtom> text) : base(text) {
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected TdColumnRowSystemKeyword(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected TdColumnRowSystemKeyword(PlainAtom node) : base(node) {
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => TdLanguageServices.Instance;
}

#endregion Code AstColumnRowSystemKeyword

#region Code AstSystemKeyword


/// <summary>
/// Node for SystemKeyword production
/// </summary>
public partial class TdSystemKeyword : TdColumnRowSystemKeyword {
	/// <summary>
	/// Base node name for SystemKeyword construct
	/// </summary>
	public new const string NodeName = "SystemKeyword";

	/// <summary>
	/// Created on the first read of Factory and reused after that.
	/// </summary>
	private static NodeFactory factory = default;

	/// <summary>
	/// Returned as the serializer Key for this node type; it differs from the key used by
	/// TdColumnsDefinitionPath.
	/// </summary>
	private const long uniqueKey = 639276723623980466L;

	/// <summary>
	/// System for SystemKeyword
	/// </summary>
	public SqlKeyword System => Keyword;

	[ExcludeFromCodeCoverage]
		internal TdSystemKeyword(SqlKeyword keyword) : this(MemberValidation(keyword) ? keyword : default, 0) {
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword keyword) {
		// Holds the name of the null member, or default when the keyword is present.
		string paramName =	keyword == null ? "Keyword" : default;

		if (paramName != default) {
			throw new ArgumentNullException(paramName, "TdSystemKeyword must not contain null members.");
		}

		return true;
	}

	[ExcludeFromCodeCoverage]
    protected TdSystemKeyword(SqlKeyword keyword, int __filler) : base(keyword, 0) {
	}

	[ExcludeFromCodeCoverage]
	internal TdSystemKeyword(SqlKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : default) {
	}

	[ExcludeFromCodeCoverage]
	protected TdSystemKeyword(ref LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo, keyword) {
	}

	[ExcludeFromCodeCoverage]
	protected TdSystemKeyword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
	}

	[ExcludeFromCodeCoverage]
	protected internal TdSystemKeyword(Sequence<PlainAtom> text) : base(text) {
	}

	[ExcludeFromCodeCoverage]
	protected internal TdSystemKeyword(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
	}

	[ExcludeFromCodeCoverage]
	protected TdSystemKeyword(PlainAtom node) : base(node) {
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => TdConstants.SystemKeyword;

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		if (index == 0) {
		    return slot.Fill(Keyword);
		}

		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;

	[ExcludeFromCodeCoverage]
	public new static Factory<TdSystemKeyword, Builder> Factory => factory ?? (factory = new NodeFactory());

	[ExcludeFromCodeCoverage]
	protected override TdColumnRowSystemKeyword CopyColumnRowSystemKeyword(ICopyTrackerTokenSource trackerTokenSource) {
		return Copy(trackerTokenSource);
	}

	[ExcludeFromCodeCoverage]
	public new TdSystemKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = default) {
		// The new node shares this node's Keyword reference; TrackCopy then links it to this node
		// through the optional token source, which may be default.
		var newNode = TdEmit.Instance.CreateSystemKeyword(Keyword);
		TrackCopy(newNode, trackerTokenSource);
		return newNode;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
		// ctx.Apply is run on the child first, and its result becomes the child of the new node.
		return TdEmit.Instance.CreateSystemKeyword(ctx.Apply(Keyword));
	}


	#region Nested types

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdSystemKeyword, Builder> {
            protected override TdSystemKeyword CreateErrorNode(ref LocationInfo location) => new Miberia.T12Data.Sql.Ast.TdSystemKeyword(ref location);
            protected override TdSystemKeyword CreateErrorNode(Sequence<PlainAtom> text) => new Miberia.T12Data.Sql.Ast.TdSystemKeyword(text);
		public override Builder CreateBuilder(TdSystemKeyword node) {
		    return new TdSystemKeyword.Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<TdSystemKeyword> {
		public override long Key => uniqueKey;

            protected override void WriteChildren(TdSystemKeyword node, SerializerContext ctx) {
                ctx.Write(node.Keyword);
            }

            protected override TdSystemKeyword CreateObject(SerializerContext ctx) {
                // Reads the child in the order WriteChildren wrote it and uses the filler
                // constructor, which skips the null check.
                return new TdSystemKeyword((SqlKeyword)ctx.Read(), 0);
            }
	}

	/// <summary>
	/// Builder for TdSystemKeyword
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new class Builder : CompoundBuilder<TdSystemKeyword> {
		public Builder(TdSystemKeyword origin = default) : base(origin) {
		}

		public override int TypeId => TdConstants.SystemKeyword;

		/// <summary>
		/// With an origin, builds by copying it with the builder's tracker token; otherwise TdEmit
		/// creates the node with the collected Comments, and an ArgumentNullException is turned
		/// into a missing-member error.
		/// </summary>
		protected override TdSystemKeyword BuildImpl() {
			if (Origin != default) {
				return Origin.Copy(CopyTrackerToken);
			}

			try {
				return TdEmit.Instance.SystemKeyword(Comments);
			}
			catch (ArgumentNullException e) {
				throw GetMissingMemberException(e);
			}
		}
	}

	#endregion Nested types
}

#endregion Code AstSystemKeyword

#region Code AstColumnsDefinitionPath


/// <summary>
/// Node for ColumnsDefinitionPath production
/// </summary>
public partial class TdColumnsDefinitionPath : TdRegularColumnDefinitionElement {
	/// <summary>
	/// Child for ColumnsDefinitionPath Path
	/// </summary>
	public readonly SqlKeyword Path;

	/// <summary>
	/// Child for ColumnsDefinitionPath Expr
	/// </summary>
	public readonly SqlExpr Expr;

	/// <summary>
	/// Base node name for ColumnsDefinitionPath construct
	/// </summary>
	public new const string NodeName = "ColumnsDefinitionPath";

	/// <summary>
	/// Created on the first read of Factory and reused after that.
	/// </summary>
	private static NodeFactory factory = default;

	/// <summary>
	/// Serializer Key for this node type, different from TdSystemKeyword's key.
	/// </summary>
	private const long uniqueKey = 639276723623981485L;

	[ExcludeFromCodeCoverage]
		internal TdColumnsDefinitionPath(SqlKeyword path, SqlExpr expr) : this(MemberValidation(path, expr) ? path : default, expr, 0) {
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword path, SqlExpr expr) {
		// Picks the first null member in order Path, then Expr; for example, a non-null path with
		// a null expr gives "Expr".
		string paramName =	path == null ? "Path" : (expr == null ? "Expr" : default);

		if (paramName != default) {
			throw new ArgumentNullException(paramName, "TdColumnsDefinitionPath must not contain null members.");
		}

		return true;
	}

	[ExcludeFromCodeCoverage]
    protected TdColumnsDefinitionPath(SqlKeyword path, SqlExpr expr, int __filler) : base(0) {
        Path = path;
        Expr = expr;
	}

	[ExcludeFromCodeCoverage]
	internal TdColumnsDefinitionPath(SqlKeyword path, SqlExpr expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(path, expr) ? path : default, expr) {
	}

	[ExcludeFromCodeCoverage]
	protected TdColumnsDefinitionPath(ref LocationInfo locationInfo, SqlKeyword path, SqlExpr expr) : base(ref locationInfo, false) {
        Path = path;
        Expr = expr;
	}

	[ExcludeFromCodeCoverage]
	protected TdColumnsDefinitionPath(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
	}

	[ExcludeFromCodeCoverage]
	protected internal TdColumnsDefinitionPath(Sequence<PlainAtom> text) : base(text) {
	}

	[ExcludeFromCodeCoverage]
	protected internal TdColumnsDefinitionPath(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
	}

	[ExcludeFromCodeCoverage]
	protected TdColumnsDefinitionPath(PlainAtom node) : base(node) {
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => TdConstants.ColumnsDefinitionPath;

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		if (index == 0) {
		    return slot.Fill(Path);
		}

		if (index == 1) {
		    return slot.Fill(Expr);
		}

		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;

	[ExcludeFromCodeCoverage]
	public new static Factory<TdColumnsDefinitionPath, Builder> Factory => factory ?? (factory = new NodeFactory());

	[ExcludeFromCodeCoverage]
	public new TdColumnsDefinitionPath Copy(SqlExpr expr = default, ICopyTrackerTokenSource trackerTokenSource = default) {
		var newNode = TdEmit.Instance.CreateColumnsDefinitionPath(Path, expr ?? Expr);
		TrackCopy(newNode, trackerTokenSource);
		return newNode;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
		// Both children go through ctx.Apply in slot order before the new node is created.
		return TdEmit.Instance.CreateColumnsDefinitionPath(ctx.Apply(Path), ctx.Apply(Expr));
	}


	#region Nested types

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdColumnsDefinitionPath, Builder> {
            protected override TdColumnsDefinitionPath CreateErrorNode(ref LocationInfo location) => new Miberia.T12Data.Sql.Ast.TdColumnsDefinitionPath(ref location);
            protected override TdColumnsDefinitionPath CreateErrorNode(Sequence<PlainAtom> text) => new Miberia.T12Data.Sql.Ast.TdColumnsDefinitionPath(text);
		public override Builder CreateBuilder(TdColumnsDefinitionPath node) {
		    return new TdColumnsDefinitionPath.Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<TdColumnsDefinitionPath> {
		public override long Key => uniqueKey;

            protected override void WriteChildren(TdColumnsDefinitionPath node, SerializerContext ctx) {
                // Path is written before Expr; CreateObject must read them back in this same
                // order.
                ctx.Write(node.Path);
                ctx.Write(node.Expr);
            }

            protected override TdColumnsDefinitionPath CreateObject(SerializerContext ctx) {
                // The two Read calls run left to right, matching the write order of Path then
                // Expr.
                return new TdColumnsDefinitionPath((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
	}

	/// <summary>
	/// Builder for TdColumnsDefinitionPath
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new class Builder : CompoundBuilder<TdColumnsDefinitionPath> {
		/// <summary>
		/// Only Expr has a builder member; Path is not settable through the builder.
		/// </summary>
		private Member<SqlExpr> expr;

		public Builder(TdColumnsDefinitionPath origin = default) : base(origin) {
            // Seeds Expr from the origin so a later build can copy it with an unchanged or new
            // expression.
            if (origin != default) {
                expr.Value = origin.Expr;
            }
		}

		public override int TypeId => TdConstants.ColumnsDefinitionPath;

		/// <summary>
		/// Expr of TdColumnsDefinitionPath Builder
		/// </summary>
		public SqlExpr Expr {
			get => expr.Value;
			// Rejects null, so a missing Expr can only come from never setting it.
			set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
		}

		/// <summary>
		/// Gets a builder for <see cref="Expr"/> using a factory delegate
		/// </summary>
		public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory
            )where TNode : SqlExpr  where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			// Returns a builder from the factory and ties it to the expr member by reference.
			return GetBuilder(factory, ref expr);
		}

		/// <summary>
		/// Sets a builder for <see cref="Expr"/>
		/// </summary>
		public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlExpr
		{
			// Stores a nested builder for Expr instead of a finished node value.
			expr.SetBuilder(builder, this);
		}

		/// <summary>
		/// Gets a slot for <see cref="Expr"/>
		/// </summary>
		public MemberProxy<SqlExpr> GetExprSlot() => CreateMemberProxy(this, _ => ref _.expr);

		protected override TdColumnsDefinitionPath BuildImpl() {
			if (Origin != default) {
				// With an origin, the copy keeps the origin's Path and takes the builder's current
				// Expr.
				return Origin.Copy(expr.GetValue(), CopyTrackerToken);
			}

			try {
				// Without an origin, only Expr and Comments are supplied; a null Expr makes TdEmit
				// throw, which is reported as a missing-member error.
				return TdEmit.Instance.ColumnsDefinitionPath(expr.GetValue(), Comments);
			}
			catch (ArgumentNullException e) {
				throw GetMissingMemberException(e);
			}
		}
	}

	#endregion Nested types
}

#endregion Code AstColumnsDefinitionPath
#endregion Nodes
}
