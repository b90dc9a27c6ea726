/*
 * Wraps one PgWithClause child as a syntax-tree node, reachable through slot 0, written and read
 * by an exported serializer, and assembled by a Builder. The Builder can hold either a finished
 * clause or a nested clause builder; BuildImpl prefers the nested builder's output. Constructors
 * that take a clause reject null before storing it, while error-node constructors store nothing.
 * Copy and Replace return new nodes made through GPEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.GP.Sql.Ast;

public class GPAfterPartitionElementWith : GPAfterPartitionElement
{
	/// <summary>
	/// This is the sole child. It is non-null in every node from a validating constructor and null
	/// in error nodes.
	/// </summary>
	public readonly PgWithClause WithClause;
	public const string NodeName = "AfterPartitionElementWith";
	/// <summary>
	/// The Factory getter creates this once and then keeps returning the same instance.
	/// </summary>
	private static NodeFactory? factory;
	private const long uniqueKey = 639276723827968267L;

	/// <summary>
	/// MemberValidation throws on null and otherwise returns true, so this conditional always
	/// passes withClause through unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal GPAfterPartitionElementWith(PgWithClause withClause)
		: this((!MemberValidation(withClause)) ? null : withClause, 0)
	{
	}

	/// <summary>
	/// Returns a bool only so the check fits inside a constructor initializer. The
	/// ArgumentNullException carries "WithClause" as the parameter name.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(PgWithClause withClause)
	{
		string text = ((withClause == null) ? "WithClause" : null);
		if (text != null)
		{
			throw new ArgumentNullException(text, "GPAfterPartitionElementWith must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The dummy int separates this unvalidated storing constructor from the public one by
	/// signature. The serializer calls it directly, so deserialization performs no null check.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected GPAfterPartitionElementWith(PgWithClause withClause, int __filler)
		: base(0)
	{
		WithClause = withClause;
	}

	/// <summary>
	/// Validates like the first constructor, then keeps the location and marks the node as not an
	/// error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal GPAfterPartitionElementWith(PgWithClause withClause, ref LocationInfo locationInfo)
		: this(ref locationInfo, (!MemberValidation(withClause)) ? null : withClause)
	{
	}

	[ExcludeFromCodeCoverage]
	protected GPAfterPartitionElementWith(ref LocationInfo locationInfo, PgWithClause withClause)
		: base(ref locationInfo, isError: false)
	{
		WithClause = withClause;
	}

	/// <summary>
	/// Assigns no clause, so WithClause stays null whatever isError is.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected GPAfterPartitionElementWith(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal GPAfterPartitionElementWith(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// NodeFactory uses this error constructor. It marks the node as an error and leaves WithClause
	/// null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal GPAfterPartitionElementWith(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected GPAfterPartitionElementWith(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => GPConstants.AfterPartitionElementWith;

	/// <summary>
	/// Slot 0 is the clause, consistent with SlotCount of 1. Any other index throws
	/// ArgumentException.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
		{
			return slot.Fill(WithClause);
		}
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;

	[ExcludeFromCodeCoverage]
	public static Factory<GPAfterPartitionElementWith, Builder> Factory => factory ??= new NodeFactory();

	/// <summary>
	/// storageParameters and trackerTokenSource go straight to PgWithClause.Copy. The outer node is
	/// then recorded as a copy through TrackCopy.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public GPAfterPartitionElementWith Copy(Sequence<SqlNameExprValue, SqlComma>? storageParameters = null, ICopyTrackerTokenSource? trackerTokenSource = null)
	{
		GPAfterPartitionElementWith copy = GPEmit.Instance.CreateAfterPartitionElementWith(WithClause.Copy(storageParameters, trackerTokenSource));
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	/// <summary>
	/// Builds a new node around the replacer's result for the single child.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound? Replace(ReplacerContext ctx)
	{
		return GPEmit.Instance.CreateAfterPartitionElementWith(ctx.Apply<PgWithClause>(WithClause));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<GPAfterPartitionElementWith, Builder>
	{
		protected override GPAfterPartitionElementWith CreateErrorNode(ref LocationInfo location)
		{
			return new GPAfterPartitionElementWith(ref location);
		}

		protected override GPAfterPartitionElementWith CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new GPAfterPartitionElementWith(text);
		}

		public override Builder CreateBuilder(GPAfterPartitionElementWith node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<GPAfterPartitionElementWith>
	{
		public override long Key => uniqueKey;

		/// <summary>
		/// Reads and writes must stay in the same order and count. Here that is one child, cast
		/// back to PgWithClause on read.
		/// </summary>
		protected override void WriteChildren(GPAfterPartitionElementWith node, SerializerContext ctx)
		{
			ctx.Write(node.WithClause);
		}

		protected override GPAfterPartitionElementWith CreateObject(SerializerContext ctx)
		{
			return new GPAfterPartitionElementWith((PgWithClause)ctx.Read(), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<GPAfterPartitionElementWith>
	{
		/// <summary>
		/// Stores either a value or a nested builder. BuildImpl checks the nested builder first.
		/// </summary>
		private BaseBuilder.Member<PgWithClause> withClause;

		public override int TypeId => GPConstants.AfterPartitionElementWith;

		public PgWithClause WithClause
		{
			get
			{
				return withClause.Value;
			}
			set
			{
				// Null assignment throws, so a member can be missing only if it was never set.
				withClause.SetValue(value ?? throw new ArgumentNullException("value", "WithClause value can't be null."), this);
			}
		}

		public Builder(GPAfterPartitionElementWith? origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				// Copies the origin's clause so an unchanged builder rebuilds an equivalent node.
				withClause.Value = origin.WithClause;
			}
		}

		public TBuilder GetWithClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgWithClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref withClause);
		}

		/// <summary>
		/// Shortcut that uses the standard PgWithClause factory, returning the concrete
		/// PgWithClause.Builder.
		/// </summary>
		public PgWithClause.Builder GetWithClauseBuilder()
		{
			return GetWithClauseBuilder(PgWithClause.Factory);
		}

		public void SetWithClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgWithClause
		{
			withClause.SetBuilder(builder, this);
		}

		public MemberProxy<PgWithClause> GetWithClauseSlot()
		{
			return CreateMemberProxy(this, (Builder b) => ref b.withClause);
		}

		protected override GPAfterPartitionElementWith BuildImpl()
		{
			try
			{
				// A nested builder, when present, is built now and its result wins over Value.
				// Otherwise Value is used. An ArgumentNullException from this path becomes the
				// builder's missing-member exception.
				return GPEmit.Instance.AfterPartitionElementWith(((IBuilder<PgWithClause>?)withClause.Builder)?.Build() ?? withClause.Value);
			}
			catch (ArgumentNullException innerException)
			{
				throw GetMissingMemberException(innerException);
			}
		}
	}
}
