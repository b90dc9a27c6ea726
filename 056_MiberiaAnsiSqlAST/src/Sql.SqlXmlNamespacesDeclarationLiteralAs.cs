/*
 * Represents an XML namespaces declaration node with a single expression child, ExprAs, and
 * provides the means to create, inspect, copy, rewrite, serialize and build it. The internal
 * constructors reject a null ExprAs, while the filler constructor stores its argument unchecked
 * and is the one the serializer uses. The child is exposed through one slot, and the serializer
 * writes and reads that single value. The nested Builder holds ExprAs and either copies an origin
 * node or emits a new one.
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
public class SqlXmlNamespacesDeclarationLiteralAs : SqlXmlNamespacesValue
{
	/// <summary>
	/// Assigned once in a constructor. It is never null when built through the validating
	/// constructors, but it can be null on error nodes.
	/// </summary>
	public readonly SqlExpr ExprAs;

	/// <summary>
	/// Validation runs inside the argument list, so a null ExprAs throws ArgumentNullException
	/// before the chained constructor runs. Since validation throws or returns true, exprAs always
	/// passes through.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SqlXmlNamespacesDeclarationLiteralAs(SqlExpr exprAs)
		: this(MemberValidation(exprAs) ? exprAs : null, 0)
	{}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlExpr exprAs)
	{
		// The ?? chain has only one check here, so the error names ExprAs whenever it is null.
		string error = null
		  ?? (exprAs == null ? nameof(ExprAs) : null);
		if (error != null)
			throw new System.ArgumentNullException(error, $"{nameof(SqlXmlNamespacesDeclarationLiteralAs)} must not contain null members.");
		return true;
	}

	/// <summary>
	/// Stores exprAs with no null check. The int only separates this overload from the validating
	/// one, and the serializer passes 0.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesDeclarationLiteralAs(SqlExpr exprAs, int __filler)
		: base(0)
	{
		ExprAs = exprAs;
	}
	/// <summary>
	/// Validates first, then chains to the location-aware constructor, which passes false as the
	/// error flag.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SqlXmlNamespacesDeclarationLiteralAs(SqlExpr exprAs, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(exprAs) ? exprAs : null)
	{}

	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesDeclarationLiteralAs(ref LocationInfo locationInfo, SqlExpr exprAs)
		: base(ref locationInfo, false)
	{
		ExprAs = exprAs;
	}

	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesDeclarationLiteralAs(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{}

	[ExcludeFromCodeCoverage]
	protected internal SqlXmlNamespacesDeclarationLiteralAs(Sequence<PlainAtom> text) : base(text) {}

	/// <summary>
	/// Always creates an error node by passing true to the base constructor, leaving ExprAs null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal SqlXmlNamespacesDeclarationLiteralAs(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesDeclarationLiteralAs(PlainAtom node) : base(node) {}


	[ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get { return SqlConstants.XmlNamespacesDeclarationLiteralAs; }
	}

	/// <summary>
	/// Slot 0 is the only valid index, consistent with a SlotCount of 1. Every other index throws
	/// ArgumentException.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
			return slot.Fill(ExprAs);
		throw new System.ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get { return 1; }
	}

	public const string NodeName = "XmlNamespacesDeclarationLiteralAs";

	private static NodeFactory factory;

	private const long uniqueKey = 639276723486447769L;

	/// <summary>
	/// Created on first access and cached in the static field, so every later read returns the same
	/// factory.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<SqlXmlNamespacesDeclarationLiteralAs, Builder> Factory
	{
		get { return factory != null ? factory : factory = new NodeFactory(); }
	}

	/// <summary>
	/// A null argument keeps the current ExprAs, so Copy() with no arguments rebuilds the same
	/// child. The new node is then passed to TrackCopy with the optional token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlXmlNamespacesDeclarationLiteralAs Copy(SqlExpr exprAs = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var newNode = SqlEmit.Instance.CreateXmlNamespacesDeclarationLiteralAs(
			exprAs ?? ExprAs);

		TrackCopy(newNode, trackerTokenSource);
		return newNode;
	}

	/// <summary>
	/// Builds a new node from the replacer's result for the single child.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreateXmlNamespacesDeclarationLiteralAs(
		ctx.Apply(ExprAs));

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SqlXmlNamespacesDeclarationLiteralAs, Builder>
	{
		protected override SqlXmlNamespacesDeclarationLiteralAs CreateErrorNode(ref LocationInfo location)
		{
			return new SqlXmlNamespacesDeclarationLiteralAs(ref location);
		}

		protected override SqlXmlNamespacesDeclarationLiteralAs CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new SqlXmlNamespacesDeclarationLiteralAs(text);
		}

		public override Builder CreateBuilder(SqlXmlNamespacesDeclarationLiteralAs node)
		{
			return new Builder(node);
		}
	}
	
	[ExcludeFromCodeCoverage]
	[Export(typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SqlXmlNamespacesDeclarationLiteralAs>
	{
		public override long Key
		{
			get { return uniqueKey; }
		}

		/// <summary>
		/// Writes the one child. CreateObject reads exactly one value back, so the two methods must
		/// stay in step.
		/// </summary>
		protected override void WriteChildren(SqlXmlNamespacesDeclarationLiteralAs node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write(node.ExprAs);
		}

		/// <summary>
		/// Uses the non-validating constructor, so no null check is applied to the value read from
		/// the stream.
		/// </summary>
		protected override SqlXmlNamespacesDeclarationLiteralAs CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			return new SqlXmlNamespacesDeclarationLiteralAs(( SqlExpr)ctx.Read(), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SqlXmlNamespacesDeclarationLiteralAs>
	{
		/// <summary>
		/// Seeds the builder from the origin's ExprAs, so an unmodified builder reproduces the
		/// origin's child.
		/// </summary>
		public Builder(SqlXmlNamespacesDeclarationLiteralAs origin = null) : base(origin)
		{
			if (origin != null)
			{
				exprAs.Value = origin.ExprAs;
			}
		}

		public override int TypeId
		{
			get { return SqlConstants.XmlNamespacesDeclarationLiteralAs; }
		}

		public SqlExpr ExprAs
		{
			get { return exprAs.Value; }
			// Assigning null throws immediately rather than at build time.
			set { exprAs.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ExprAs value can't be null."), this); }
		}
		public TBuilder GetExprAsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref exprAs);
		}
		public void SetExprAsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
		{
			exprAs.SetBuilder(builder, this);
		}

		public MemberProxy<SqlExpr> GetExprAsSlot()
		{
			return CreateMemberProxy(this, static builder => ref builder.exprAs);
		}

		Member<SqlExpr> exprAs;

		/// <summary>
		/// With an origin, the builder's value replaces ExprAs in a copy, and a null value keeps
		/// the origin's child. Without an origin, a new node is emitted from the value alone, and
		/// no comments are passed, unlike the other declaration builders.
		/// </summary>
		protected override SqlXmlNamespacesDeclarationLiteralAs BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(exprAs.GetValue(),
				 CopyTrackerToken);
			}

			// An ArgumentNullException from the emitter is rethrown as the builder's
			// missing-member exception.
			try
			{
				return SqlEmit.Instance.XmlNamespacesDeclarationLiteralAs(
					exprAs.GetValue());
			}
			catch (System.ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
}
