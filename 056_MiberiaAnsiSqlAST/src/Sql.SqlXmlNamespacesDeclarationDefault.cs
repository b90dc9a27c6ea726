/*
 * Represents an XML namespaces declaration node that holds a keyword node and a literal
 * expression, and provides the means to create, inspect, copy, rewrite, serialize and build it.
 * Validating constructors reject null members. The constructor with a filler argument skips
 * validation, and the serializer uses it. Children are exposed to the tree framework through two
 * slots in a fixed order, Default then Literal, and the serializer writes and reads them in that
 * same order. The nested Builder tracks only the literal; the keyword comes from an origin node
 * when one is given.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
public class SqlXmlNamespacesDeclarationDefault : SqlXmlNamespacesValue
{
	/// <summary>
	/// Both members are assigned once in a constructor. The validating constructors refuse null for
	/// either member, while the unvalidated ones store whatever they receive.
	/// </summary>
	public readonly SqlKeyword Default;
	public readonly SqlExpr Literal;

	[ExcludeFromCodeCoverage]
	internal SqlXmlNamespacesDeclarationDefault(SqlKeyword @default, SqlExpr literal)
		: this(MemberValidation(@default, literal) ? @default : null, literal, 0)
	{}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword @default, SqlExpr literal)
	{
		// Each check yields a member name or null, and ?? keeps the first name found, so members
		// are reported in declaration order. If both arguments are null, the exception names
		// Default only.
		string error = null
		  ?? (@default == null ? nameof(Default) : null)
		  ?? (literal == null ? nameof(Literal) : null);
		if (error != null)
			throw new System.ArgumentNullException(error, $"{nameof(SqlXmlNamespacesDeclarationDefault)} must not contain null members.");
		return true;
	}

	/// <summary>
	/// Stores the members without a null check. The int argument only separates this overload from
	/// the validating one, and the serializer's CreateObject calls it with 0.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesDeclarationDefault(SqlKeyword @default, SqlExpr literal, int __filler)
		: base(0)
	{
		Default = @default;
		Literal = literal;
	}
	/// <summary>
	/// Applies the same validation, then chains to the location-aware constructor, which passes
	/// false as the error flag.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SqlXmlNamespacesDeclarationDefault(SqlKeyword @default, SqlExpr literal, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(@default, literal) ? @default : null, literal)
	{}

	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesDeclarationDefault(ref LocationInfo locationInfo, SqlKeyword @default, SqlExpr literal)
		: base(ref locationInfo, false)
	{
		Default = @default;
		Literal = literal;
	}

	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesDeclarationDefault(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{}

	[ExcludeFromCodeCoverage]
	protected internal SqlXmlNamespacesDeclarationDefault(Sequence<PlainAtom> text) : base(text) {}

	/// <summary>
	/// Always marks the node as an error by passing true to the base constructor, leaving Default
	/// and Literal null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal SqlXmlNamespacesDeclarationDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesDeclarationDefault(PlainAtom node) : base(node) {}


	[ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get { return SqlConstants.XmlNamespacesDeclarationDefault; }
	}

	/// <summary>
	/// Maps slot 0 to Default and slot 1 to Literal, matching a SlotCount of 2. Any other index,
	/// including a negative one, throws ArgumentException.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
			return slot.Fill(Default);
		if (index == 1)
			return slot.Fill(Literal);
		throw new System.ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get { return 2; }
	}

	public const string NodeName = "XmlNamespacesDeclarationDefault";

	private static NodeFactory factory;

	private const long uniqueKey = 639276723486446705L;

	/// <summary>
	/// The factory is created on first access and cached in the static field, so later reads return
	/// that same instance.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<SqlXmlNamespacesDeclarationDefault, Builder> Factory
	{
		get { return factory != null ? factory : factory = new NodeFactory(); }
	}

	/// <summary>
	/// Only the literal can be replaced, and Default always comes from this node. Passing null
	/// keeps the current Literal, so Copy() with no arguments rebuilds the same children before
	/// TrackCopy registers the new node with the token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlXmlNamespacesDeclarationDefault Copy(SqlExpr literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var newNode = SqlEmit.Instance.CreateXmlNamespacesDeclarationDefault(
			Default,
			literal ?? Literal);

		TrackCopy(newNode, trackerTokenSource);
		return newNode;
	}

	/// <summary>
	/// Applies the replacer context to each child in slot order and rebuilds the node through the
	/// same emitter call that Copy uses.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreateXmlNamespacesDeclarationDefault(
		ctx.Apply(Default), ctx.Apply(Literal));

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SqlXmlNamespacesDeclarationDefault, Builder>
	{
		protected override SqlXmlNamespacesDeclarationDefault CreateErrorNode(ref LocationInfo location)
		{
			return new SqlXmlNamespacesDeclarationDefault(ref location);
		}

		protected override SqlXmlNamespacesDeclarationDefault CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new SqlXmlNamespacesDeclarationDefault(text);
		}

		public override Builder CreateBuilder(SqlXmlNamespacesDeclarationDefault node)
		{
			return new Builder(node);
		}
	}
	
	[ExcludeFromCodeCoverage]
	[Export(typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SqlXmlNamespacesDeclarationDefault>
	{
		public override long Key
		{
			get { return uniqueKey; }
		}

		/// <summary>
		/// Writes Default then Literal. CreateObject reads them back in this order, so the two
		/// methods must change together.
		/// </summary>
		protected override void WriteChildren(SqlXmlNamespacesDeclarationDefault node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write(node.Default);
			ctx.Write(node.Literal);
		}

		protected override SqlXmlNamespacesDeclarationDefault CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			return new SqlXmlNamespacesDeclarationDefault((SqlKeyword)ctx.Read(),( SqlExpr)ctx.Read(), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SqlXmlNamespacesDeclarationDefault>
	{
		/// <summary>
		/// When an origin is given, its Literal seeds the builder, so an untouched builder rebuilds
		/// the same literal. The keyword is never stored in the builder.
		/// </summary>
		public Builder(SqlXmlNamespacesDeclarationDefault origin = null) : base(origin)
		{
			if (origin != null)
			{
				literal.Value = origin.Literal;
			}
		}

		public override int TypeId
		{
			get { return SqlConstants.XmlNamespacesDeclarationDefault; }
		}

		public SqlExpr Literal
		{
			get { return literal.Value; }
			set { literal.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Literal value can't be null."), this); }
		}
		public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref literal);
		}
		public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
		{
			literal.SetBuilder(builder, this);
		}

		public MemberProxy<SqlExpr> GetLiteralSlot()
		{
			return CreateMemberProxy(this, static builder => ref builder.literal);
		}

		Member<SqlExpr> literal;

		/// <summary>
		/// With an origin, the result is a copy that keeps the origin's Default and takes the
		/// builder's literal; Copy falls back to the origin's Literal if that value is null.
		/// Without an origin, a new node is emitted from the literal and the builder's comments.
		/// </summary>
		protected override SqlXmlNamespacesDeclarationDefault BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(literal.GetValue(),
				 CopyTrackerToken);
			}

			// Any ArgumentNullException raised while emitting is rethrown as the builder's
			// missing-member exception.
			try
			{
				return SqlEmit.Instance.XmlNamespacesDeclarationDefault(
					literal.GetValue(),
				 Comments);
			}
			catch (System.ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
}
