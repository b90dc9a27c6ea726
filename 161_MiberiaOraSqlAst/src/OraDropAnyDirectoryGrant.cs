/*
 * Represents a grant with three keyword children, Drop, Any and Directory, as a node in the Ora
 * SQL tree. Checked constructors throw on a null child, while the nested Builder, NodeFactory and
 * Serializer offer other ways to create nodes, and Copy and Replace go through OraEmit.Instance.
 * The Serializer, GetSlot and every constructor keep the children in the order Drop, Any,
 * Directory.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
		[ExcludeFromCodeCoverage]
	public class OraDropAnyDirectoryGrant : OraCompound, ISqlGrant
	{
			/// <summary>
			/// Assigned only in constructors; error-node constructors leave all three null.
			/// </summary>
			public readonly SqlKeyword Drop;
			public readonly SqlKeyword Any;
			public readonly OraKeyword Directory;
			
			public const string NodeName = "DropAnyDirectoryGrant";

			[ExcludeFromCodeCoverage]
			[Export(typeof(ISerializerDelegate))]
internal class Serializer : Compound.CompoundSerializer<OraDropAnyDirectoryGrant>
{
				 public override long Key { get { return uniqueKey; } }

				protected override void WriteChildren(OraDropAnyDirectoryGrant node, SerializerContext ctx)
				{
					// This order must match the reads in CreateObject.
					ctx.Write(node.Drop);
					ctx.Write(node.Any);
					ctx.Write(node.Directory);
				}

				protected override OraDropAnyDirectoryGrant CreateObject(SerializerContext ctx)
				{
					// Arguments are evaluated left to right, so the reads line up with the write
					// order; the int overload here bypasses MemberValidation.
					return new OraDropAnyDirectoryGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
				}

			}

			/// <summary>
			/// Filled on the first Factory access and reused afterwards.
			/// </summary>
			private static NodeFactory factory = null;

			private const long uniqueKey = 639276723779481299L;

			[ExcludeFromCodeCoverage]
			private class NodeFactory : Factory<OraDropAnyDirectoryGrant, OraDropAnyDirectoryGrant.Builder>
			{
				/// <summary>
				/// An error node with only a location: that constructor passes isError: true and
				/// sets no children.
				/// </summary>
				protected override OraDropAnyDirectoryGrant CreateErrorNode(ref LocationInfo location)
				{
					return new OraDropAnyDirectoryGrant(ref location);
				}

				protected override OraDropAnyDirectoryGrant CreateErrorNode(Sequence<PlainAtom> text)
				{
					return new OraDropAnyDirectoryGrant(text);
				}

				public override Builder CreateBuilder(OraDropAnyDirectoryGrant node)
				{
					return new Builder(node);
				}

			}

			[ExcludeFromCodeCoverage]
			public class Builder : CompoundBuilder<OraDropAnyDirectoryGrant>
			{
				public Builder(OraDropAnyDirectoryGrant origin = null) : base(origin) { }
				
				public override int TypeId => OraConstants.DropAnyDirectoryGrant;
				protected override OraDropAnyDirectoryGrant BuildImpl()
				{
					// When the builder wraps an existing node, it returns a tracked copy of it
					// rather than building anew.
					if (Origin != null)
					{
						return Origin.Copy(CopyTrackerToken);
					}
					try
					{
						// An ArgumentNullException thrown here becomes the builder's
						// missing-member exception.
						return OraEmit.Instance.DropAnyDirectoryGrant(Comments);
					}
					catch (ArgumentNullException ane) { throw GetMissingMemberException(ane); }
				}
			}

			/// <summary>
			/// MemberValidation is evaluated in the argument list, so a null child throws before
			/// the chained constructor stores anything; since it returns true or throws, drop
			/// always passes through.
			/// </summary>
			[ExcludeFromCodeCoverage]
			internal OraDropAnyDirectoryGrant(SqlKeyword drop, SqlKeyword any, OraKeyword directory)
				: this(MemberValidation(drop, any, directory) ? drop : null, any, directory, 0) { }

			[ExcludeFromCodeCoverage]
			private static bool MemberValidation(SqlKeyword drop, SqlKeyword any, OraKeyword directory)
{
	// Picks the first null in the order Drop, Any, Directory; with drop null, the exception names
	// Drop whatever the other two hold.
	string arg = 
		drop == null ? "Drop" :
		any == null ? "Any" :
		directory == null ? "Directory" :
        null;
	if (arg != null) throw new System.ArgumentNullException(arg, "OraDropAnyDirectoryGrant must not contain null members.");
	return true;
}

			[ExcludeFromCodeCoverage]
			protected OraDropAnyDirectoryGrant(SqlKeyword drop, SqlKeyword any, OraKeyword directory, int __filler) : base(0)
			{
				Drop = drop;
				Any = any;
				Directory = directory;
			
			}

			[ExcludeFromCodeCoverage]
			internal OraDropAnyDirectoryGrant(SqlKeyword drop, SqlKeyword any, OraKeyword directory, ref LocationInfo locationInfo)
				: this(ref locationInfo, MemberValidation(drop, any, directory) ? drop : null, any, directory) { }

			[ExcludeFromCodeCoverage]
			protected OraDropAnyDirectoryGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, OraKeyword directory) : base(ref locationInfo, isError: false)
			{
				Drop = drop;
				Any = any;
				Directory = directory;
			
			}

			[ExcludeFromCodeCoverage]
			protected OraDropAnyDirectoryGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError: isError) { }

			[ExcludeFromCodeCoverage]
			protected internal OraDropAnyDirectoryGrant(Sequence<PlainAtom> text) : base(text) { }

			[ExcludeFromCodeCoverage]
			protected internal OraDropAnyDirectoryGrant(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

			[ExcludeFromCodeCoverage]
			protected OraDropAnyDirectoryGrant(PlainAtom node) : base(node) { }

			[ExcludeFromCodeCoverage]
			protected override int AstType => OraConstants.DropAnyDirectoryGrant;

			[ExcludeFromCodeCoverage]
			protected override int GetSlot(int index, ref Slot slot)
			{
				// Indexes follow the serialized order, so index 1 yields Any; an index outside 0
				// to 2 throws, so SlotCount must stay 3.
				switch (index)
				{
					case 0: return slot.Fill(Drop);
					case 1: return slot.Fill(Any);
					case 2: return slot.Fill(Directory);
					default: throw new System.ArgumentException("Index out of bounds");
				}
			}

			[ExcludeFromCodeCoverage]
			protected override int SlotCount => 3;

			[ExcludeFromCodeCoverage]
			public static new Factory<OraDropAnyDirectoryGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

			[ExcludeFromCodeCoverage]
			public new OraDropAnyDirectoryGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	    {
// Rebuilds from the same child references, then records the copy with TrackCopy; the token source
// defaults to null.
var output = OraEmit.Instance.CreateDropAnyDirectoryGrant(Drop, Any, Directory);
TrackCopy(output, trackerTokenSource);
return output;
			}

			[ExcludeFromCodeCoverage]
			protected override Compound Replace(ReplacerContext ctx)
			{
				// Builds a new node from each child after ctx.Apply.
				return OraEmit.Instance.CreateDropAnyDirectoryGrant(ctx.Apply(Drop), ctx.Apply(Any), ctx.Apply(Directory));
			}

			
		}
}
