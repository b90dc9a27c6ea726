/*
 * Models a syntax-tree node with two children: Opaque, typed as OraKeyword, and Type, typed as
 * SqlKeyword, both held in readonly fields. The internal constructors check both for null and then
 * chain to protected constructors that only assign fields. The error-node constructors, used by
 * NodeFactory, leave both children null. GetSlot, Replace and the Serializer handle Opaque first
 * and Type second, and the casts in Replace and CreateObject depend on each child's declared type.
 * The Builder exposes no members, so it either copies its origin or asks OraEmit to create the
 * node from Comments.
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

public class OraOpaqueType : OraCompound
{
	public readonly OraKeyword Opaque; 
	public readonly SqlKeyword Type; 
	
	public const string NodeName = "OpaqueType";
	
	/// <summary>
	/// Shared by all instances. The Factory property creates it on first use and caches it here.
	/// </summary>
	private static NodeFactory factory;

	/// <summary>
	/// Returned as Serializer.Key.
	/// </summary>
	private const long uniqueKey = 639276723780240322L;

	/// <summary>
	/// MemberValidation either throws or returns true, so opaque is always passed on. The ternary
	/// only forces the null check to run before chaining.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraOpaqueType(OraKeyword opaque, SqlKeyword type)
		: this(
			MemberValidation(opaque, type) ? opaque : null
			, type
			, /* this is a dummy parameter to differentiate from the public constructor */ 0)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(OraKeyword opaque, SqlKeyword type)
	{
		// Reports the first null child in slot order: with both null, the exception names
		// "Opaque".
		string invalidNode = opaque == null ? "Opaque"
		: type == null ? "Type"
		: null;
		
		if (invalidNode != null) {
			throw new ArgumentNullException(invalidNode, "OraOpaqueType must not contain null members.");
		}
		
		return true;
	}

	/// <summary>
	/// NOTE: this constructor should be private. It is protected only to mute a warning.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraOpaqueType(OraKeyword opaque, SqlKeyword type, /* this is a dummy parameter to differentiate from the public constructor */ int __filler)
		: base(0)
	{
		// This constructor does no validation, and the Serializer uses it directly.
		Opaque = opaque;
		Type = type;
	}

	/// <summary>
	/// Validates the children, then hands locationInfo by ref to a constructor that marks the node
	/// as not an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraOpaqueType(OraKeyword opaque, SqlKeyword type, ref LocationInfo locationInfo)
		: this(
			ref locationInfo
			, MemberValidation(opaque, type) ? opaque : null
			, type)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraOpaqueType(ref LocationInfo locationInfo, OraKeyword opaque, SqlKeyword type)
		: base(ref locationInfo, isError: false)
	{
		Opaque = opaque;
		Type = type;
	}

	[ExcludeFromCodeCoverage]
	protected OraOpaqueType(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	[ExcludeFromCodeCoverage]
	protected internal OraOpaqueType(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// The NodeFactory error path passes true for isError here, and both children stay null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal OraOpaqueType(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraOpaqueType(PlainAtom node)
		: base(node)
	{
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.OpaqueType; } }

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Index 0 returns the OraKeyword child and 1 the SqlKeyword child. Any other index throws
		// ArgumentException, which keeps this in line with SlotCount.
		switch (index) {
			case 0: return slot.Fill(Opaque);
			case 1: return slot.Fill(Type);
			default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 2; } }

	[ExcludeFromCodeCoverage]
	public static Factory<OraOpaqueType, Builder> Factory => factory ?? (factory = new NodeFactory());

	[ExcludeFromCodeCoverage]
	public OraOpaqueType Copy(
		ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// The same two children are reused; TrackCopy then records the copy against
		// trackerTokenSource.
		var result = OraEmit.Instance.CreateOpaqueType(Opaque, Type);
		
		TrackCopy(result, trackerTokenSource);
		
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Apply is called with each child's own type, OraKeyword for Opaque and SqlKeyword for
		// Type, so a replacement of the wrong kind does not fit the slot.
		return OraEmit.Instance.CreateOpaqueType(
			ctx.Apply<OraKeyword>(Opaque), 
			ctx.Apply<SqlKeyword>(Type));
	}

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraOpaqueType, Builder>
	{
		protected override OraOpaqueType CreateErrorNode(ref LocationInfo location)
		{
			return new OraOpaqueType(ref location);
		}

		protected override OraOpaqueType CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new OraOpaqueType(text);
		}

		public override Builder CreateBuilder(OraOpaqueType node)
		{
			return new Builder(node);
		}
	}
	
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<OraOpaqueType>
	{
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(OraOpaqueType node, SerializerContext ctx)
		{
			// This order must match the reads in CreateObject.
			ctx.Write(node.Opaque);
			ctx.Write(node.Type);
		}

		protected override OraOpaqueType CreateObject(SerializerContext ctx)
		{
			// The first read is cast to OraKeyword and the second to SqlKeyword. A stream with the
			// two swapped fails with InvalidCastException.
			return new OraOpaqueType(
				(OraKeyword)ctx.Read(), 
				(SqlKeyword)ctx.Read(), 
				/* this is a dummy parameter to differentiate from the public constructor */ 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<OraOpaqueType>
	{
		public Builder(OraOpaqueType origin = null)
			: base(origin)
		{
		}

		public override int TypeId => OraConstants.OpaqueType;

		protected override OraOpaqueType BuildImpl()
		{
			// With an origin, the build is a tracked copy that uses CopyTrackerToken.
			if (Origin != null) {
				return Origin.Copy(CopyTrackerToken);
			}
			
			try {
				// Comments is the only input. Any ArgumentNullException raised here is replaced by
				// the exception that GetMissingMemberException returns.
				return OraEmit.Instance.OpaqueType(Comments);
			}
			catch (ArgumentNullException e) {
				throw GetMissingMemberException(e);
			}
		}
	}
}
