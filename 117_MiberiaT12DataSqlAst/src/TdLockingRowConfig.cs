/*
 * Defines a syntax-tree node with one keyword child, Row, along with its constructors, slot
 * access, copying, replacement, factory, serializer and builder. Normal construction runs
 * MemberValidation, which throws ArgumentNullException for a null Row before any field is set.
 * Error-node constructors skip that check and leave Row null. The serializer writes and reads the
 * single child in the same position that GetSlot exposes as index 0.
 */
namespace Miberia.T12Data.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

public class TdLockingRowConfig : TdLockingConfig
{
	public readonly SqlKeyword Row;
	public const string NodeName = "LockingRowConfig";

	private static NodeFactory factory;
	private const long uniqueKey = 639276723624102605L;

	/// <summary>
	/// MemberValidation runs inside the constructor initializer, so a null row throws before the
	/// base constructor runs; it either returns true or throws, so the conditional always passes
	/// row on unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdLockingRowConfig(SqlKeyword row)
		: this(MemberValidation(row) ? row : null, 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword row)
	{
		string text = ((row == null) ? "Row" : null);
		if (text != null)
		{
			throw new ArgumentNullException(text, "TdLockingRowConfig must not contain null members.");
		}

		return true;
	}

	/// <summary>
	/// The int parameter is never read; it only separates this signature from the validating one
	/// above. This constructor assigns Row without any null check, and the serializer relies on it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdLockingRowConfig(SqlKeyword row, int __filler)
		: base(0)
	{
		Row = row;
	}

	[ExcludeFromCodeCoverage]
	internal TdLockingRowConfig(SqlKeyword row, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(row) ? row : null)
	{
	}

	[ExcludeFromCodeCoverage]
	protected TdLockingRowConfig(ref LocationInfo locationInfo, SqlKeyword row)
		: base(ref locationInfo, isError: false)
	{
		Row = row;
	}

	[ExcludeFromCodeCoverage]
	protected TdLockingRowConfig(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal TdLockingRowConfig(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// Builds an error node at the given location; Row stays null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TdLockingRowConfig(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected TdLockingRowConfig(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => TdConstants.LockingRowConfig;

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
		{
			return slot.Fill(Row);
		}

		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;

	/// <summary>
	/// The factory is created on first access and then reused from the static field.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<TdLockingRowConfig, Builder> Factory => factory ?? (factory = new NodeFactory());

	[ExcludeFromCodeCoverage]
	public TdLockingRowConfig Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
		TdLockingRowConfig tdLockingRowConfig = (TdEmit.Instance.CreateLockingRowConfig(Row));
        this.TrackCopy((Compound)(object)tdLockingRowConfig, trackerTokenSource);
		return tdLockingRowConfig;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return TdEmit.Instance.CreateLockingRowConfig(ctx.Apply(Row));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdLockingRowConfig, Builder>
	{
		protected override TdLockingRowConfig CreateErrorNode(ref LocationInfo location)
		{
			return new TdLockingRowConfig(ref location);
		}

		protected override TdLockingRowConfig CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdLockingRowConfig(text);
		}

		public override Builder CreateBuilder(TdLockingRowConfig node)
		{
			return new Builder(node);
		}
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<TdLockingRowConfig>
	{
		/// <summary>
		/// Returned to the serialization framework to tell this node type apart from the other
		/// exported delegates.
		/// </summary>
		public override long Key
		{
			get
			{
				return uniqueKey;
			}
		}

		protected override void WriteChildren(TdLockingRowConfig node, SerializerContext ctx)
		{
			ctx.Write(node.Row);
		}

		protected override TdLockingRowConfig CreateObject(SerializerContext ctx)
		{
			// Reads the child back in the order WriteChildren wrote it and builds the node through
			// the non-validating constructor.
			return new TdLockingRowConfig((SqlKeyword)ctx.Read(), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdLockingRowConfig>
	{
		public Builder(TdLockingRowConfig origin = null)
			: base(origin)
		{
		}

		public override int TypeId => TdConstants.LockingRowConfig;

		/// <summary>
		/// When the builder has an origin, it returns a tracked copy of that origin. Otherwise it
		/// asks TdEmit for a node from the collected comments and turns an ArgumentNullException
		/// into the base class's missing-member exception.
		/// </summary>
		protected override TdLockingRowConfig BuildImpl()
		{
			if (base.Origin != null)
			{
				return base.Origin.Copy(base.CopyTrackerToken);
			}

			try
			{
				return TdEmit.Instance.LockingRowConfig(base.Comments);
			}
			catch (ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
