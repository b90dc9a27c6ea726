/*
 * Wraps one PgTableSpace child as a syntax-tree node and exposes it through a single slot, a
 * serializer that writes and reads that child, and a mutable Builder whose BuildImpl passes the
 * child to GPEmit. The public-facing constructors check that the child is non-null and then
 * delegate to a protected constructor that stores it. The error-node constructors store no child,
 * so TableSpace stays null there. Copy and Replace both create a new node through GPEmit and leave
 * this one unchanged.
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

public class GPAfterPartitionElementTableSpace : GPAfterPartitionElement
{
	/// <summary>
	/// This is the only child. It is null only in nodes made by the error constructors, because
	/// every validating path rejects null.
	/// </summary>
	public readonly PgTableSpace TableSpace;
	public const string NodeName = "AfterPartitionElementTableSpace";
	/// <summary>
	/// The Factory getter creates this on first access and reuses it afterwards.
	/// </summary>
	private static NodeFactory? factory;
	private const long uniqueKey = 639276723827967237L;

	/// <summary>
	/// This is the validating constructor. MemberValidation either throws or returns true, so the
	/// conditional always forwards tableSpace unchanged to the storing constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal GPAfterPartitionElementTableSpace(PgTableSpace tableSpace)
		: this((!MemberValidation(tableSpace)) ? null : tableSpace, 0)
	{
	}

	/// <summary>
	/// Throws ArgumentNullException naming "TableSpace" when the argument is null. Returning a bool
	/// lets the check run inside a constructor initializer expression.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(PgTableSpace tableSpace)
	{
		string text = ((tableSpace == null) ? "TableSpace" : null);
		if (text != null)
		{
			throw new ArgumentNullException(text, "GPAfterPartitionElementTableSpace must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The int parameter is never read; it only gives this storing constructor a signature distinct
	/// from the validating one. The serializer calls this constructor directly, so deserialized
	/// nodes skip MemberValidation.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected GPAfterPartitionElementTableSpace(PgTableSpace tableSpace, int __filler)
		: base(0)
	{
		TableSpace = tableSpace;
	}

	/// <summary>
	/// Runs the same validation as the first constructor, but also records the source location and
	/// marks the node as not an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal GPAfterPartitionElementTableSpace(PgTableSpace tableSpace, ref LocationInfo locationInfo)
		: this(ref locationInfo, (!MemberValidation(tableSpace)) ? null : tableSpace)
	{
	}

	[ExcludeFromCodeCoverage]
	protected GPAfterPartitionElementTableSpace(ref LocationInfo locationInfo, PgTableSpace tableSpace)
		: base(ref locationInfo, isError: false)
	{
		TableSpace = tableSpace;
	}

	/// <summary>
	/// Leaves TableSpace unassigned, so it stays null whatever isError is.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected GPAfterPartitionElementTableSpace(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal GPAfterPartitionElementTableSpace(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// NodeFactory uses this error-node constructor. It flags the node as an error and stores no
	/// child.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal GPAfterPartitionElementTableSpace(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected GPAfterPartitionElementTableSpace(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => GPConstants.AfterPartitionElementTableSpace;

	/// <summary>
	/// Only index 0 is valid, which matches SlotCount of 1. Any other index throws.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
		{
			return slot.Fill(TableSpace);
		}
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;

	[ExcludeFromCodeCoverage]
	public static Factory<GPAfterPartitionElementTableSpace, Builder> Factory => factory ??= new NodeFactory();

	/// <summary>
	/// Hands tablespaceName and trackerTokenSource to the child's own Copy and wraps the result in
	/// a new node. The new node is then registered as a copy of this one.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public GPAfterPartitionElementTableSpace Copy(SqlName? tablespaceName = null, ICopyTrackerTokenSource? trackerTokenSource = null)
	{
		GPAfterPartitionElementTableSpace copy = GPEmit.Instance.CreateAfterPartitionElementTableSpace(TableSpace.Copy(tablespaceName, trackerTokenSource));
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	/// <summary>
	/// Runs the replacer over the single child and wraps whatever it returns in a newly created
	/// node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound? Replace(ReplacerContext ctx)
	{
		return GPEmit.Instance.CreateAfterPartitionElementTableSpace(ctx.Apply<PgTableSpace>(TableSpace));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<GPAfterPartitionElementTableSpace, Builder>
	{
		protected override GPAfterPartitionElementTableSpace CreateErrorNode(ref LocationInfo location)
		{
			return new GPAfterPartitionElementTableSpace(ref location);
		}

		protected override GPAfterPartitionElementTableSpace CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new GPAfterPartitionElementTableSpace(text);
		}

		public override Builder CreateBuilder(GPAfterPartitionElementTableSpace node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<GPAfterPartitionElementTableSpace>
	{
		public override long Key => uniqueKey;

		/// <summary>
		/// Writes exactly one child, and CreateObject reads exactly one back in the same position.
		/// Adding a member means changing both methods together.
		/// </summary>
		protected override void WriteChildren(GPAfterPartitionElementTableSpace node, SerializerContext ctx)
		{
			ctx.Write(node.TableSpace);
		}

		protected override GPAfterPartitionElementTableSpace CreateObject(SerializerContext ctx)
		{
			return new GPAfterPartitionElementTableSpace((PgTableSpace)ctx.Read(), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<GPAfterPartitionElementTableSpace>
	{
		/// <summary>
		/// Holds either a plain value or a nested builder attached through SetTableSpaceBuilder.
		/// </summary>
		private BaseBuilder.Member<PgTableSpace> tableSpace;

		public override int TypeId => GPConstants.AfterPartitionElementTableSpace;

		public PgTableSpace TableSpace
		{
			get
			{
				return tableSpace.Value;
			}
			set
			{
				// The setter rejects null, so an unset member can only come from never assigning
				// it.
				tableSpace.SetValue(value ?? throw new ArgumentNullException("value", "TableSpace value can't be null."), this);
			}
		}

		public Builder(GPAfterPartitionElementTableSpace? origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				// Seeds the builder from an existing node, so building without changes yields an
				// equivalent node.
				tableSpace.Value = origin.TableSpace;
			}
		}

		public TBuilder GetTableSpaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgTableSpace where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref tableSpace);
		}

		public void SetTableSpaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgTableSpace
		{
			tableSpace.SetBuilder(builder, this);
		}

		public MemberProxy<PgTableSpace> GetTableSpaceSlot()
		{
			return CreateMemberProxy(this, (Builder b) => ref b.tableSpace);
		}

		protected override GPAfterPartitionElementTableSpace BuildImpl()
		{
			try
			{
				// An ArgumentNullException from reading the member or from the GPEmit call is
				// rethrown as the builder's missing-member exception, with the original kept as
				// the inner exception.
				return GPEmit.Instance.AfterPartitionElementTableSpace(tableSpace.GetValue());
			}
			catch (ArgumentNullException innerException)
			{
				throw GetMissingMemberException(innerException);
			}
		}
	}
}
