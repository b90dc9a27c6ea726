/*
 * Models a grant node whose three readonly SqlKeyword children, Update, Any and Table, are exposed
 * to generic tree code as slots 0 to 2. Internal constructors reject null children before storing
 * them, while the protected, error and serializer paths store whatever they receive or nothing at
 * all. Copy, Replace and the Builder all create new nodes through OraEmit.Instance instead of
 * editing this one. The nested Serializer writes the children in field order and rebuilds them by
 * reading in that same order.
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
	public class OraUpdateAnyTableGrant: OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Update;
		public readonly SqlKeyword Any;
		public readonly SqlKeyword Table;

		/// <summary>
		/// MemberValidation sits inside the this(...) argument because that is the only place it
		/// can run before chaining. It throws or returns true, so update passes on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
internal OraUpdateAnyTableGrant(SqlKeyword update, SqlKeyword any, SqlKeyword table) : this(MemberValidation(update, any, table) ? update : null, any, table, 0)
		{

		}

		/// <summary>
		/// Names the first null child in field order. With update and any set but table null, the
		/// name is "Table". With any and table both null, it is "Any".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword update, SqlKeyword any, SqlKeyword table)
		{
			var parameterName = update == null ? "Update" : any == null ? "Any" : table == null ? "Table" : null;
			if(parameterName != null) { throw new ArgumentNullException(parameterName, "OraUpdateAnyTableGrant must not contain null members."); }
			return true;
		}
		/// <summary>
		/// Unchecked overload. The extra int exists only to give a signature distinct from the
		/// validating constructor, and its value is unused. Serializer.CreateObject calls this
		/// overload, so it gets no null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
protected OraUpdateAnyTableGrant(SqlKeyword update, SqlKeyword any, SqlKeyword table, int __filler) : base(0)
		{
 			Update = update;
 			Any = any;
 			Table = table;
		}
		/// <summary>
		/// Validates the same way, then chains to the location overload, which marks the node as
		/// not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
internal OraUpdateAnyTableGrant(SqlKeyword update, SqlKeyword any, SqlKeyword table, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(update, any, table) ? update : null, any, table) { }
		[ExcludeFromCodeCoverage]
		protected OraUpdateAnyTableGrant(ref LocationInfo locationInfo, SqlKeyword update, SqlKeyword any, SqlKeyword table) : base(ref locationInfo, false)
		{
 			Update = update;
 			Any = any;
 			Table = table;
		}
		[ExcludeFromCodeCoverage]
		protected OraUpdateAnyTableGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		/// <summary>
		/// Error-node constructors called by NodeFactory. No children are assigned, so all three
		/// fields remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraUpdateAnyTableGrant(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal OraUpdateAnyTableGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected OraUpdateAnyTableGrant(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.UpdateAnyTableGrant; } }

		/// <summary>
		/// Index 0 is Update, 1 is Any and 2 is Table, and anything else throws. SlotCount returns
		/// 3 and must match these branches.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0) { return slot.Fill(Update); }
			if(index == 1) { return slot.Fill(Any); }
			if(index == 2) { return slot.Fill(Table); }
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

public const string NodeName = "UpdateAnyTableGrant";
		/// <summary>
		/// Lazily created by the Factory getter and reused on later reads.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
public static Factory<OraUpdateAnyTableGrant, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Passes the current children to OraEmit to build the new node, then reports it to
		/// TrackCopy with the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
public OraUpdateAnyTableGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = OraEmit.Instance.CreateUpdateAnyTableGrant(Update, Any, Table);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Each child goes through ctx.Apply in slot order, and the results form a new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateUpdateAnyTableGrant(ctx.Apply(Update), ctx.Apply(Any), ctx.Apply(Table));
		}

		[ExcludeFromCodeCoverage]
private class NodeFactory: Factory<OraUpdateAnyTableGrant, Builder>
		{
			protected override OraUpdateAnyTableGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraUpdateAnyTableGrant(ref location);
			}

			protected override OraUpdateAnyTableGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraUpdateAnyTableGrant(text);
			}

			public override Builder CreateBuilder(OraUpdateAnyTableGrant node)
			{
				return new Builder(node);
			}
		}
		const long uniqueKey = 639276723779679849L;
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraUpdateAnyTableGrant>
		{
			/// <summary>
			/// Hands the serialization layer this type's constant key.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraUpdateAnyTableGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Update);
				ctx.Write(node.Any);
				ctx.Write(node.Table);
			}
			/// <summary>
			/// The three Read calls run left to right, returning Update, Any and Table in the order
			/// WriteChildren wrote them. Reordering either method alone mismatches the fields.
			/// </summary>
			protected override OraUpdateAnyTableGrant CreateObject(SerializerContext ctx)
			{
				return new OraUpdateAnyTableGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraUpdateAnyTableGrant>
		{
			public Builder(OraUpdateAnyTableGrant origin = null)
				: base(origin)
			{
			}

			public override int TypeId { get { return OraConstants.UpdateAnyTableGrant; } }

			/// <summary>
			/// Copies Origin when one is present. Otherwise it emits from Comments and converts any
			/// ArgumentNullException from that call into the exception built by
			/// GetMissingMemberException.
			/// </summary>
			protected override OraUpdateAnyTableGrant BuildImpl()
			{
				if(Origin != null) { return Origin.Copy(CopyTrackerToken); }
				try
				{
					return OraEmit.Instance.UpdateAnyTableGrant(Comments);
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
