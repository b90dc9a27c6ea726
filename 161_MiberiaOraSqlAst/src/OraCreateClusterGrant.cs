// Added: the first commit uses this node class (OraEmit's factories, the delegate provider, the AMG
// matchers, the parser and callers take it) but does not hold it; written from its callers, in the form of
// the other node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// The CREATE [ANY] CLUSTER system privilege of a GRANT.
	/// </summary>
	public class OraCreateClusterGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Create;
		public readonly Option<SqlKeyword> Any;
		public readonly SqlKeyword Cluster;

		public new const string NodeName = "CreateClusterGrant";
		private static NodeFactory factory;
		private const long uniqueKey = 639352233420620958L;

		/// <summary>
		/// The validation call sits in the this(...) argument, so it runs before the assigning
		/// constructor. Because it returns true or throws, create is always forwarded unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCreateClusterGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cluster) : this(MemberValidation(create, any, cluster) ? create : default(SqlKeyword), any, cluster, 0)
		{
		}

		/// <summary>
		/// Only Create and Cluster are required, and they are checked in that order. If both are
		/// null, "Create" is reported. Any may be an empty Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cluster)
		{
			string missingMember =
				create == null ? "Create" :
				cluster == null ? "Cluster" :
				null;
			if (missingMember != null)
			{
				// The member name is the exception's ParamName. BuildImpl catches
				// ArgumentNullException and rethrows it through GetMissingMemberException.
				throw new ArgumentNullException(missingMember, "OraCreateClusterGrant must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns all three members without a null check. It is reached from the validating
		/// constructor and from Serializer.CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateClusterGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cluster, int __filler) : base(0)
		{
			Create = create;
			Any = any;
			Cluster = cluster;
		}

		[ExcludeFromCodeCoverage]
		internal OraCreateClusterGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cluster, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, any, cluster) ? create : default(SqlKeyword), any, cluster)
		{
		}

		/// <summary>
		/// Same assignments as the filler overload, but the base receives the location and false,
		/// so the node is not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateClusterGrant(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlKeyword> any, SqlKeyword cluster) : base(ref locationInfo, false)
		{
			Create = create;
			Any = any;
			Cluster = cluster;
		}

		[ExcludeFromCodeCoverage]
		protected OraCreateClusterGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraCreateClusterGrant(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Located error node: the base gets true and no member is set. NodeFactory uses it for
		/// CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraCreateClusterGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraCreateClusterGrant(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.CreateClusterGrant;

		/// <summary>
		/// Slots 0, 1 and 2 are Create, Any and Cluster. SlotCount (3) and the serializer's read
		/// and write order must stay in step with this.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Create);
				// The Option fills the slot itself, so an absent ANY is handled without a node.
				case 1: return Any.Fill(ref slot);
				case 2: return slot.Fill(Cluster);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// The factory is built lazily on first access and kept in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraCreateClusterGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null any keeps this node's Any, while a supplied Option, even an empty one, replaces
		/// it. Create and Cluster are always taken from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateClusterGrant Copy(Option<SqlKeyword>? any = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraCreateClusterGrant copy = OraEmit.Instance.CreateCreateClusterGrant(Create, any ?? Any, Cluster);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member goes through ctx.Apply and a fresh node is emitted.
			return OraEmit.Instance.CreateCreateClusterGrant(ctx.Apply(Create), ctx.Apply(Any), ctx.Apply(Cluster));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraCreateClusterGrant, Builder>
		{
			protected override OraCreateClusterGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraCreateClusterGrant(ref location);
			}

			protected override OraCreateClusterGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCreateClusterGrant(text);
			}

			public override Builder CreateBuilder(OraCreateClusterGrant node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCreateClusterGrant>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Written as Create, then the Option, then Cluster. CreateObject must read in the same
			/// order.
			/// </summary>
			protected override void WriteChildren(OraCreateClusterGrant node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Create);
				node.Any.Serialize(ctx);
				ctx.Write<SqlKeyword>(node.Cluster);
			}

			protected override OraCreateClusterGrant CreateObject(SerializerContext ctx)
			{
				// Goes through the non-validating filler constructor with the three values read in
				// write order.
				return new OraCreateClusterGrant((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCreateClusterGrant>
		{
			private SqlKeyword create;
			private Option<SqlKeyword> any;
			private SqlKeyword cluster;

			/// <summary>
			/// Without an origin, create and cluster stay null and any stays default until
			/// assigned.
			/// </summary>
			public Builder(OraCreateClusterGrant origin = null) : base(origin)
			{
				if (origin != null)
				{
					create = origin.Create;
					any = origin.Any;
					cluster = origin.Cluster;
				}
			}

			public override int TypeId => OraConstants.CreateClusterGrant;

			public SqlKeyword Create
			{
				get => create;
				set
				{
					// Assignments are refused when the builder is read-only. Otherwise the value
					// is stored and the builder is marked modified.
					CheckReadOnly();
					create = value;
					SetModified();
				}
			}

			public Option<SqlKeyword> Any
			{
				get => any;
				set
				{
					CheckReadOnly();
					any = value;
					SetModified();
				}
			}

			public SqlKeyword Cluster
			{
				get => cluster;
				set
				{
					CheckReadOnly();
					cluster = value;
					SetModified();
				}
			}

			protected override OraCreateClusterGrant BuildImpl()
			{
				// A builder with an origin builds through Copy, passing only any and
				// CopyTrackerToken. Create and Cluster stay the origin's.
				if (Origin != null)
				{
					return Origin.Copy(any, CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.CreateCreateClusterGrant(create, any, cluster);
				}
				catch (ArgumentNullException exception)
				{
					// Converts the emitter's ArgumentNullException into the exception that
					// GetMissingMemberException returns.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
