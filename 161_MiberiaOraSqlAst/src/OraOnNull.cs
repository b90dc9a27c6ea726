/*
 * Models a syntax-tree node made of two keyword children, On and Null, stored in readonly fields.
 * The internal constructors check both children for null before chaining to protected constructors
 * that only assign fields; the error-node constructors leave both children null. GetSlot, Replace,
 * Copy and the Serializer all handle the children in the order On, then Null. The Builder has no
 * settable members. It either copies its origin or asks OraEmit to create the node from Comments
 * alone.
 */
#nullable enable

using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public class OraOnNull : OraCompound
{
	public readonly SqlKeyword On; 
	public readonly SqlKeyword Null; 
	
	public const string NodeName = "OnNull";
	
	/// <summary>
	/// Shared by all instances. The Factory property creates it on first access and then reuses it.
	/// </summary>
	private static NodeFactory factory;

	/// <summary>
	/// Returned as Serializer.Key.
	/// </summary>
	private const long uniqueKey = 639276723780238084L;

	/// <summary>
	/// MemberValidation throws on a null child or returns true, so the ternary always passes on
	/// through. It exists only to run the check before the chained constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraOnNull(SqlKeyword on, SqlKeyword nnull)
		: this(
			MemberValidation(on, nnull) ? on : null
			, nnull
			, /* this is a dummy parameter to differentiate from the public constructor */ 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword on, SqlKeyword nnull)
	{
		// Only the first null child is reported: "On" wins when both children are null.
		string invalidNode = on == null ? "On"
		: nnull == null ? "Null"
		: null;
		
		if (invalidNode != null) {
			throw new ArgumentNullException(invalidNode, "OraOnNull must not contain null members.");
		}
		
		return true;
	}

	/// <summary>
	/// NOTE: this constructor should be private. It is protected only to mute a warning.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraOnNull(SqlKeyword on, SqlKeyword nnull, /* this is a dummy parameter to differentiate from the public constructor */ int __filler)
		: base(0)
	{
		// This path does no null check; the Serializer calls it directly.
		On = on;
		Null = nnull;
	}

	[ExcludeFromCodeCoverage]
	internal OraOnNull(SqlKeyword on, SqlKeyword nnull, ref LocationInfo locationInfo)
		: this(
			ref locationInfo
			, MemberValidation(on, nnull) ? on : null
			, nnull)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraOnNull(ref LocationInfo locationInfo, SqlKeyword on, SqlKeyword nnull)
		: base(ref locationInfo, isError: false)
	{
		On = on;
		Null = nnull;
	}

	/// <summary>
	/// Callers choose isError here. The ref LocationInfo overload below always passes true and is
	/// used for NodeFactory error nodes; its children stay null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraOnNull(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal OraOnNull(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal OraOnNull(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraOnNull(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.OnNull; } }

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Index 0 is On and 1 is Null. Any other index throws ArgumentException, which matches
		// SlotCount.
		switch (index) {
			case 0: return slot.Fill(On);
			case 1: return slot.Fill(Null);
			default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 2; } }

	[ExcludeFromCodeCoverage]
	public static Factory<OraOnNull, Builder> Factory => factory ?? (factory = new NodeFactory());

	[ExcludeFromCodeCoverage]
	public OraOnNull Copy(
		ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// Both children are reused unchanged. Only TrackCopy adds anything, recording the copy
		// against trackerTokenSource.
		var result = OraEmit.Instance.CreateOnNull(On, Null);
		
		TrackCopy(result, trackerTokenSource);
		
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Each keyword passes through ctx, and OraEmit builds a new node from the results.
		return OraEmit.Instance.CreateOnNull(
			ctx.Apply<SqlKeyword>(On), 
			ctx.Apply<SqlKeyword>(Null));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraOnNull, Builder>
	{
		protected override OraOnNull CreateErrorNode(ref LocationInfo location)
		{
			return new OraOnNull(ref location);
		}

		protected override OraOnNull CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new OraOnNull(text);
		}

		public override Builder CreateBuilder(OraOnNull node)
		{
			return new Builder(node);
		}
	}
	
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<OraOnNull>
	{
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(OraOnNull node, SerializerContext ctx)
		{
			// CreateObject reads the children in this same order. Changing either method alone
			// breaks the round trip.
			ctx.Write(node.On);
			ctx.Write(node.Null);
		}

		protected override OraOnNull CreateObject(SerializerContext ctx)
		{
			return new OraOnNull(
				(SqlKeyword)ctx.Read(), 
				(SqlKeyword)ctx.Read(), 
				/* this is a dummy parameter to differentiate from the public constructor */ 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<OraOnNull>
	{
		public Builder(OraOnNull origin = null)
			: base(origin)
		{
		}

		public override int TypeId => OraConstants.OnNull;

		protected override OraOnNull BuildImpl()
		{
			// With an origin, the build is just a tracked copy.
			if (Origin != null) {
				return Origin.Copy(CopyTrackerToken);
			}
			
			try {
				// Only Comments is supplied. Any ArgumentNullException raised here is replaced by
				// the exception that GetMissingMemberException returns.
				return OraEmit.Instance.OnNull(Comments);
			}
			catch (ArgumentNullException e) {
				throw GetMissingMemberException(e);
			}
		}
	}
}
