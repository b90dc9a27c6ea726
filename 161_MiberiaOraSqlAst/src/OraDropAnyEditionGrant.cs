/*
 * Represents a grant holding three keyword children, Drop, Any and Edition, as a node in the Ora
 * SQL tree. Checked constructors refuse null children, while the nested Builder, NodeFactory and
 * Serializer create nodes by other paths, and Copy and Replace rebuild through OraEmit.Instance.
 * The Serializer, GetSlot and the constructors all keep the children in the order Drop, Any,
 * Edition.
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
	public class OraDropAnyEditionGrant : OraCompound, ISqlGrant
	{
			/// <summary>
			/// Set only by constructors; the error-node constructors leave all three null.
			/// </summary>
			public readonly SqlKeyword Drop;
			public readonly SqlKeyword Any;
			public readonly OraKeyword Edition;
			
			public const string NodeName = "DropAnyEditionGrant";

			[ExcludeFromCodeCoverage]
			[Export(typeof(ISerializerDelegate))]
internal class Serializer : Compound.CompoundSerializer<OraDropAnyEditionGrant>
{
				 public override long Key { get { return uniqueKey; } }

				protected override void WriteChildren(OraDropAnyEditionGrant node, SerializerContext ctx)
				{
					// Must keep the same order as the reads in CreateObject.
					ctx.Write(node.Drop);
					ctx.Write(node.Any);
					ctx.Write(node.Edition);
				}

				protected override OraDropAnyEditionGrant CreateObject(SerializerContext ctx)
				{
					// Left-to-right argument evaluation makes the reads follow the write order;
					// the int overload used here skips MemberValidation.
					return new OraDropAnyEditionGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
				}

			}

			/// <summary>
			/// Created on the first Factory access, then kept.
			/// </summary>
			private static NodeFactory factory = null;

			private const long uniqueKey = 639276723779484318L;

			[ExcludeFromCodeCoverage]
			private class NodeFactory : Factory<OraDropAnyEditionGrant, OraDropAnyEditionGrant.Builder>
			{
				/// <summary>
				/// A location-only error node: that constructor passes isError: true and sets no
				/// children.
				/// </summary>
				protected override OraDropAnyEditionGrant CreateErrorNode(ref LocationInfo location)
				{
					return new OraDropAnyEditionGrant(ref location);
				}

				protected override OraDropAnyEditionGrant CreateErrorNode(Sequence<PlainAtom> text)
				{
					return new OraDropAnyEditionGrant(text);
				}

				public override Builder CreateBuilder(OraDropAnyEditionGrant node)
				{
					return new Builder(node);
				}

			}

			[ExcludeFromCodeCoverage]
			public class Builder : CompoundBuilder<OraDropAnyEditionGrant>
			{
				public Builder(OraDropAnyEditionGrant origin = null) : base(origin) { }
				
				public override int TypeId => OraConstants.DropAnyEditionGrant;
				protected override OraDropAnyEditionGrant BuildImpl()
				{
					// A builder holding an existing node returns a tracked copy of it instead of
					// building a new one.
					if (Origin != null)
					{
						return Origin.Copy(CopyTrackerToken);
					}
					try
					{
						// An ArgumentNullException from OraEmit is rethrown as the builder's
						// missing-member exception.
						return OraEmit.Instance.DropAnyEditionGrant(Comments);
					}
					catch (ArgumentNullException ane) { throw GetMissingMemberException(ane); }
				}
			}

			/// <summary>
			/// MemberValidation runs within the argument list, so a null child throws before
			/// anything is stored; it returns true or throws, so drop always passes through.
			/// </summary>
			[ExcludeFromCodeCoverage]
			internal OraDropAnyEditionGrant(SqlKeyword drop, SqlKeyword any, OraKeyword edition)
				: this(MemberValidation(drop, any, edition) ? drop : null, any, edition, 0) { }

			[ExcludeFromCodeCoverage]
			private static bool MemberValidation(SqlKeyword drop, SqlKeyword any, OraKeyword edition)
{
	// Reports the first null in the order Drop, Any, Edition; with only edition null, the
	// exception names Edition.
	string arg = 
		drop == null ? "Drop" :
		any == null ? "Any" :
		edition == null ? "Edition" :
        null;
	if (arg != null) throw new System.ArgumentNullException(arg, "OraDropAnyEditionGrant must not contain null members.");
	return true;
}

			[ExcludeFromCodeCoverage]
			protected OraDropAnyEditionGrant(SqlKeyword drop, SqlKeyword any, OraKeyword edition, int __filler) : base(0)
			{
				Drop = drop;
				Any = any;
				Edition = edition;
			
			}

			[ExcludeFromCodeCoverage]
			internal OraDropAnyEditionGrant(SqlKeyword drop, SqlKeyword any, OraKeyword edition, ref LocationInfo locationInfo)
				: this(ref locationInfo, MemberValidation(drop, any, edition) ? drop : null, any, edition) { }

			[ExcludeFromCodeCoverage]
			protected OraDropAnyEditionGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, OraKeyword edition) : base(ref locationInfo, isError: false)
			{
				Drop = drop;
				Any = any;
				Edition = edition;
			
			}

			[ExcludeFromCodeCoverage]
			protected OraDropAnyEditionGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError: isError) { }

			[ExcludeFromCodeCoverage]
			protected internal OraDropAnyEditionGrant(Sequence<PlainAtom> text) : base(text) { }

			[ExcludeFromCodeCoverage]
			protected internal OraDropAnyEditionGrant(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

			[ExcludeFromCodeCoverage]
			protected OraDropAnyEditionGrant(PlainAtom node) : base(node) { }

			[ExcludeFromCodeCoverage]
			protected override int AstType => OraConstants.DropAnyEditionGrant;

			[ExcludeFromCodeCoverage]
			protected override int GetSlot(int index, ref Slot slot)
			{
				// Indexes follow the serialized order, so index 0 yields Drop; an index outside 0
				// to 2 throws, so SlotCount must stay 3.
				switch (index)
				{
					case 0: return slot.Fill(Drop);
					case 1: return slot.Fill(Any);
					case 2: return slot.Fill(Edition);
					default: throw new System.ArgumentException("Index out of bounds");
				}
			}

			[ExcludeFromCodeCoverage]
			protected override int SlotCount => 3;

			[ExcludeFromCodeCoverage]
			public static new Factory<OraDropAnyEditionGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

			[ExcludeFromCodeCoverage]
			public new OraDropAnyEditionGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	    {
// Rebuilds from the same child references, then records the copy with TrackCopy; the token source
// defaults to null.
var output = OraEmit.Instance.CreateDropAnyEditionGrant(Drop, Any, Edition);
TrackCopy(output, trackerTokenSource);
return output;
			}

			[ExcludeFromCodeCoverage]
			protected override Compound Replace(ReplacerContext ctx)
			{
				// Builds a new node from each child passed through ctx.Apply.
				return OraEmit.Instance.CreateDropAnyEditionGrant(ctx.Apply(Drop), ctx.Apply(Any), ctx.Apply(Edition));
			}

			
		}
}
