/*
 * Models a grant node in the syntax tree that holds two readonly keyword children, Unlimited and
 * Tablespace, and exposes them to generic tree code through slot indexes 0 and 1. Nodes come
 * either from internal constructors that reject null children or from protected and error
 * constructors that skip that check. Copy, Replace and the Builder never change an existing node;
 * each produces a new one through OraEmit.Instance. The nested Serializer writes the two children
 * in field order and reads them back in that same order.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraUnlimitedTablespaceGrant: OraCompound, ISqlGrant
	{
		public readonly OraKeyword Unlimited;
		public readonly SqlKeyword Tablespace;

		/// <summary>
		/// Validation runs inside the chained-constructor argument because no statement can run
		/// before this(...). MemberValidation either throws or returns true, so unlimited reaches
		/// the unchecked overload unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
internal OraUnlimitedTablespaceGrant(OraKeyword unlimited, SqlKeyword tablespace) : this(MemberValidation(unlimited, tablespace) ? unlimited : null, tablespace, 0)
		{

		}

		/// <summary>
		/// Reports the first null child in field order. With unlimited set and tablespace null the
		/// name is "Tablespace"; with both null it is "Unlimited".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword unlimited, SqlKeyword tablespace)
		{
			var parameterName = unlimited == null ? "Unlimited" : tablespace == null ? "Tablespace" : null;
			if(parameterName != null) { throw new ArgumentNullException(parameterName, "OraUnlimitedTablespaceGrant must not contain null members."); }
			return true;
		}
		/// <summary>
		/// Unchecked overload. The trailing int only separates its signature from the validating
		/// constructor and is otherwise ignored. The serializer calls it directly, so deserialized
		/// nodes skip the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
protected OraUnlimitedTablespaceGrant(OraKeyword unlimited, SqlKeyword tablespace, int __filler) : base(0)
		{
 			Unlimited = unlimited;
 			Tablespace = tablespace;
		}
		/// <summary>
		/// Runs the same validation as above, but chains to the location-carrying constructor,
		/// which passes isError false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
internal OraUnlimitedTablespaceGrant(OraKeyword unlimited, SqlKeyword tablespace, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(unlimited, tablespace) ? unlimited : null, tablespace) { }
		[ExcludeFromCodeCoverage]
		protected OraUnlimitedTablespaceGrant(ref LocationInfo locationInfo, OraKeyword unlimited, SqlKeyword tablespace) : base(ref locationInfo, false)
		{
 			Unlimited = unlimited;
 			Tablespace = tablespace;
		}
		[ExcludeFromCodeCoverage]
		protected OraUnlimitedTablespaceGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		/// <summary>
		/// NodeFactory uses these two constructors to build error nodes from raw text or from a
		/// location. They assign no children, so Unlimited and Tablespace stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraUnlimitedTablespaceGrant(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal OraUnlimitedTablespaceGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected OraUnlimitedTablespaceGrant(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.UnlimitedTablespaceGrant; } }

		/// <summary>
		/// Maps index 0 to Unlimited and index 1 to Tablespace, and any other index throws.
		/// SlotCount must stay at 2 to match these branches.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0) { return slot.Fill(Unlimited); }
			if(index == 1) { return slot.Fill(Tablespace); }
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

public const string NodeName = "UnlimitedTablespaceGrant";
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
public static Factory<OraUnlimitedTablespaceGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Passes the current child values to OraEmit to build the new node, then records the copy
		/// against the optional tracker token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
public OraUnlimitedTablespaceGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = OraEmit.Instance.CreateUnlimitedTablespaceGrant(Unlimited, Tablespace);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Sends each child through ctx.Apply in slot order and builds a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateUnlimitedTablespaceGrant(ctx.Apply(Unlimited), ctx.Apply(Tablespace));
		}

		[ExcludeFromCodeCoverage]
private class NodeFactory: Factory<OraUnlimitedTablespaceGrant, Builder>
		{
			protected override OraUnlimitedTablespaceGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraUnlimitedTablespaceGrant(ref location);
			}

			protected override OraUnlimitedTablespaceGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraUnlimitedTablespaceGrant(text);
			}

			public override Builder CreateBuilder(OraUnlimitedTablespaceGrant node)
			{
				return new Builder(node);
			}
		}
		const long uniqueKey = 639276723779678202L;
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraUnlimitedTablespaceGrant>
		{
			/// <summary>
			/// Returns the type's constant key, which identifies this serializer.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraUnlimitedTablespaceGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Unlimited);
				ctx.Write(node.Tablespace);
			}
			/// <summary>
			/// C# evaluates arguments left to right, so the two Read calls yield Unlimited and then
			/// Tablespace, matching WriteChildren. Changing the order in either method alone breaks
			/// the round trip, and the casts must match the field types.
			/// </summary>
			protected override OraUnlimitedTablespaceGrant CreateObject(SerializerContext ctx)
			{
				return new OraUnlimitedTablespaceGrant((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraUnlimitedTablespaceGrant>
		{
			public Builder(OraUnlimitedTablespaceGrant origin = null)
				: base(origin)
			{
			}

			public override int TypeId { get { return OraConstants.UnlimitedTablespaceGrant; } }

			/// <summary>
			/// With an Origin set, the builder just copies it. Otherwise it emits a node from
			/// Comments, and any ArgumentNullException from that call is replaced by the exception
			/// GetMissingMemberException returns.
			/// </summary>
			protected override OraUnlimitedTablespaceGrant BuildImpl()
			{
				if(Origin != null) { return Origin.Copy(CopyTrackerToken); }
				try
				{
					return OraEmit.Instance.UnlimitedTablespaceGrant(Comments);
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
