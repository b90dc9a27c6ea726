/*
 * Represents a grant made of three keyword children, Drop, Any and Context, as a node in the Ora
 * SQL tree. Checked constructors reject null children, while the nested Builder, NodeFactory and
 * Serializer create nodes by other routes, and Copy and Replace rebuild through OraEmit.Instance.
 * The Serializer, GetSlot and the constructors all keep the children in the order Drop, Any,
 * Context.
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
	public class OraDropAnyContextGrant : OraCompound, ISqlGrant
	{
			/// <summary>
			/// Set only in constructors; the error-node constructors leave all three null.
			/// </summary>
			public readonly SqlKeyword Drop;
			public readonly SqlKeyword Any;
			public readonly OraKeyword Context;
			
			public const string NodeName = "DropAnyContextGrant";

			[ExcludeFromCodeCoverage]
			[Export(typeof(ISerializerDelegate))]
internal class Serializer : Compound.CompoundSerializer<OraDropAnyContextGrant>
{
				 public override long Key { get { return uniqueKey; } }

				protected override void WriteChildren(OraDropAnyContextGrant node, SerializerContext ctx)
				{
					// Must stay in the same order as the reads in CreateObject.
					ctx.Write(node.Drop);
					ctx.Write(node.Any);
					ctx.Write(node.Context);
				}

				protected override OraDropAnyContextGrant CreateObject(SerializerContext ctx)
				{
					// C# evaluates arguments left to right, so the three reads match the write
					// order; the int overload used here skips MemberValidation.
					return new OraDropAnyContextGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
				}

			}

			/// <summary>
			/// Created on the first Factory access, then reused.
			/// </summary>
			private static NodeFactory factory = null;

			private const long uniqueKey = 639276723779478237L;

			[ExcludeFromCodeCoverage]
			private class NodeFactory : Factory<OraDropAnyContextGrant, OraDropAnyContextGrant.Builder>
			{
				/// <summary>
				/// A location-only error node: that constructor passes isError: true and sets no
				/// children.
				/// </summary>
				protected override OraDropAnyContextGrant CreateErrorNode(ref LocationInfo location)
				{
					return new OraDropAnyContextGrant(ref location);
				}

				protected override OraDropAnyContextGrant CreateErrorNode(Sequence<PlainAtom> text)
				{
					return new OraDropAnyContextGrant(text);
				}

				public override Builder CreateBuilder(OraDropAnyContextGrant node)
				{
					return new Builder(node);
				}

			}

			[ExcludeFromCodeCoverage]
			public class Builder : CompoundBuilder<OraDropAnyContextGrant>
			{
				public Builder(OraDropAnyContextGrant origin = null) : base(origin) { }
				
				public override int TypeId => OraConstants.DropAnyContextGrant;
				protected override OraDropAnyContextGrant BuildImpl()
				{
					// A builder opened on an existing node returns a tracked copy of that node
					// instead of building a new one.
					if (Origin != null)
					{
						return Origin.Copy(CopyTrackerToken);
					}
					try
					{
						// An ArgumentNullException from OraEmit is rethrown as the builder's
						// missing-member exception.
						return OraEmit.Instance.DropAnyContextGrant(Comments);
					}
					catch (ArgumentNullException ane) { throw GetMissingMemberException(ane); }
				}
			}

			/// <summary>
			/// MemberValidation runs inside the argument list, so a null child throws before
			/// anything is stored; it returns true or throws, so drop always passes through.
			/// </summary>
			[ExcludeFromCodeCoverage]
			internal OraDropAnyContextGrant(SqlKeyword drop, SqlKeyword any, OraKeyword context)
				: this(MemberValidation(drop, any, context) ? drop : null, any, context, 0) { }

			[ExcludeFromCodeCoverage]
			private static bool MemberValidation(SqlKeyword drop, SqlKeyword any, OraKeyword context)
{
	// Names the first null in the order Drop, Any, Context; with any and context both null, the
	// exception names Any.
	string arg = 
		drop == null ? "Drop" :
		any == null ? "Any" :
		context == null ? "Context" :
        null;
	if (arg != null) throw new System.ArgumentNullException(arg, "OraDropAnyContextGrant must not contain null members.");
	return true;
}

			[ExcludeFromCodeCoverage]
			protected OraDropAnyContextGrant(SqlKeyword drop, SqlKeyword any, OraKeyword context, int __filler) : base(0)
			{
				Drop = drop;
				Any = any;
				Context = context;
			
			}

			[ExcludeFromCodeCoverage]
			internal OraDropAnyContextGrant(SqlKeyword drop, SqlKeyword any, OraKeyword context, ref LocationInfo locationInfo)
				: this(ref locationInfo, MemberValidation(drop, any, context) ? drop : null, any, context) { }

			[ExcludeFromCodeCoverage]
			protected OraDropAnyContextGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, OraKeyword context) : base(ref locationInfo, isError: false)
			{
				Drop = drop;
				Any = any;
				Context = context;
			
			}

			[ExcludeFromCodeCoverage]
			protected OraDropAnyContextGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError: isError) { }

			[ExcludeFromCodeCoverage]
			protected internal OraDropAnyContextGrant(Sequence<PlainAtom> text) : base(text) { }

			[ExcludeFromCodeCoverage]
			protected internal OraDropAnyContextGrant(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

			[ExcludeFromCodeCoverage]
			protected OraDropAnyContextGrant(PlainAtom node) : base(node) { }

			[ExcludeFromCodeCoverage]
			protected override int AstType => OraConstants.DropAnyContextGrant;

			[ExcludeFromCodeCoverage]
			protected override int GetSlot(int index, ref Slot slot)
			{
				// Indexes follow the serialized order, so index 2 yields Context; an index outside
				// 0 to 2 throws, so SlotCount must stay 3.
				switch (index)
				{
					case 0: return slot.Fill(Drop);
					case 1: return slot.Fill(Any);
					case 2: return slot.Fill(Context);
					default: throw new System.ArgumentException("Index out of bounds");
				}
			}

			[ExcludeFromCodeCoverage]
			protected override int SlotCount => 3;

			[ExcludeFromCodeCoverage]
			public static new Factory<OraDropAnyContextGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

			[ExcludeFromCodeCoverage]
			public new OraDropAnyContextGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	    {
// Rebuilds from the same child references, then records the copy with TrackCopy; the token source
// defaults to null.
var output = OraEmit.Instance.CreateDropAnyContextGrant(Drop, Any, Context);
TrackCopy(output, trackerTokenSource);
return output;
			}

			[ExcludeFromCodeCoverage]
			protected override Compound Replace(ReplacerContext ctx)
			{
				// Builds a new node from each child passed through ctx.Apply.
				return OraEmit.Instance.CreateDropAnyContextGrant(ctx.Apply(Drop), ctx.Apply(Any), ctx.Apply(Context));
			}

			
		}
}
