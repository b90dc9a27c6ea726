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
	/// The CREATE [ANY] ATTRIBUTE DIMENSION system privilege of a GRANT.
	/// </summary>
	public class OraCreateAttributeDimensionGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Create;
		public readonly Option<SqlKeyword> Any;
		public readonly SqlKeyword Attribute;
		public readonly OraKeyword Dimension;

		public new const string NodeName = "CreateAttributeDimensionGrant";
		private static NodeFactory factory;
		private const long uniqueKey = 639397698984409200L;

		/// <summary>
		/// MemberValidation runs inside the chained-constructor argument, so the null check happens
		/// before any field is assigned. It either returns true or throws, so the conditional
		/// always passes create through. The trailing 0 picks the assigning overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraCreateAttributeDimensionGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword attribute, OraKeyword dimension) : this(MemberValidation(create, any, attribute, dimension) ? create : default(SqlKeyword), any, attribute, dimension, 0)
		{
		}

		/// <summary>
		/// Members are checked in slot order and only the first null one is named. For example,
		/// with attribute and dimension both null, the exception names "Attribute". Any is never
		/// checked, so an empty Option is accepted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword attribute, OraKeyword dimension)
		{
			string missingMember =
				create == null ? "Create" :
				attribute == null ? "Attribute" :
				dimension == null ? "Dimension" :
				null;
			if (missingMember != null)
			{
				// The member name goes into ParamName. Builder.BuildImpl catches this exception
				// type and rethrows what GetMissingMemberException returns.
				throw new ArgumentNullException(missingMember, "OraCreateAttributeDimensionGrant must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// This overload assigns without validating. Serializer.CreateObject also calls it, so
		/// nodes read back from serialized data skip the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateAttributeDimensionGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword attribute, OraKeyword dimension, int __filler) : base(0)
		{
			Create = create;
			Any = any;
			Attribute = attribute;
			Dimension = dimension;
		}

		[ExcludeFromCodeCoverage]
		internal OraCreateAttributeDimensionGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword attribute, OraKeyword dimension, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, any, attribute, dimension) ? create : default(SqlKeyword), any, attribute, dimension)
		{
		}

		/// <summary>
		/// Passing false to the base marks this located node as a normal, non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateAttributeDimensionGrant(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlKeyword> any, SqlKeyword attribute, OraKeyword dimension) : base(ref locationInfo, false)
		{
			Create = create;
			Any = any;
			Attribute = attribute;
			Dimension = dimension;
		}

		/// <summary>
		/// Nothing is assigned here, so all four members keep their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateAttributeDimensionGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraCreateAttributeDimensionGrant(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node built from a location. Passing true to the base flags it as an error, and all
		/// members stay default. NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraCreateAttributeDimensionGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraCreateAttributeDimensionGrant(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.CreateAttributeDimensionGrant;

		/// <summary>
		/// Slot indexes 0 to 3 map to Create, Any, Attribute and Dimension. This order must match
		/// SlotCount (4), WriteChildren and CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Create);
				// Any fills the slot itself, because an empty Option has no node to place there.
				case 1: return Any.Fill(ref slot);
				case 2: return slot.Fill(Attribute);
				case 3: return slot.Fill(Dimension);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		/// <summary>
		/// The NodeFactory is created on the first read and then reused from the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraCreateAttributeDimensionGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Only Any can be overridden. A null argument keeps the current Any through the ??
		/// operator, and an empty Option drops ANY from the copy. Create, Attribute and Dimension
		/// are always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCreateAttributeDimensionGrant Copy(Option<SqlKeyword>? any = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraCreateAttributeDimensionGrant copy = OraEmit.Instance.CreateCreateAttributeDimensionGrant(Create, any ?? Any, Attribute, Dimension);
			// TrackCopy links the new node to this one through the optional token source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member, the optional Any included, goes through the replacer context before
			// the node is rebuilt by the emitter.
			return OraEmit.Instance.CreateCreateAttributeDimensionGrant(ctx.Apply(Create), ctx.Apply(Any), ctx.Apply(Attribute), ctx.Apply(Dimension));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraCreateAttributeDimensionGrant, Builder>
		{
			protected override OraCreateAttributeDimensionGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraCreateAttributeDimensionGrant(ref location);
			}

			protected override OraCreateAttributeDimensionGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCreateAttributeDimensionGrant(text);
			}

			public override Builder CreateBuilder(OraCreateAttributeDimensionGrant node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCreateAttributeDimensionGrant>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order is Create, Any, Attribute, Dimension. CreateObject reads in exactly
			/// this order.
			/// </summary>
			protected override void WriteChildren(OraCreateAttributeDimensionGrant node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Create);
				node.Any.Serialize(ctx);
				ctx.Write<SqlKeyword>(node.Attribute);
				ctx.Write<OraKeyword>(node.Dimension);
			}

			protected override OraCreateAttributeDimensionGrant CreateObject(SerializerContext ctx)
			{
				// Four reads in write order: keyword, Option, keyword, then a cast to OraKeyword
				// for Dimension.
				return new OraCreateAttributeDimensionGrant((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCreateAttributeDimensionGrant>
		{
			private SqlKeyword create;
			private Option<SqlKeyword> any;
			private SqlKeyword attribute;
			private OraKeyword dimension;

			/// <summary>
			/// With an origin, all four fields start from its members. Without one, they stay null
			/// or default until assigned.
			/// </summary>
			public Builder(OraCreateAttributeDimensionGrant origin = null) : base(origin)
			{
				if (origin != null)
				{
					create = origin.Create;
					any = origin.Any;
					attribute = origin.Attribute;
					dimension = origin.Dimension;
				}
			}

			public override int TypeId => OraConstants.CreateAttributeDimensionGrant;

			public SqlKeyword Create
			{
				get => create;
				set
				{
					// CheckReadOnly runs before the field changes, and SetModified only after the
					// new value is stored.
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

			public SqlKeyword Attribute
			{
				get => attribute;
				set
				{
					CheckReadOnly();
					attribute = value;
					SetModified();
				}
			}

			public OraKeyword Dimension
			{
				get => dimension;
				set
				{
					CheckReadOnly();
					dimension = value;
					SetModified();
				}
			}

			protected override OraCreateAttributeDimensionGrant BuildImpl()
			{
				// With an origin, the build goes through Copy, which takes only any and the
				// copy-tracker token from this builder. Create, Attribute and Dimension come from
				// the origin.
				if (Origin != null)
				{
					return Origin.Copy(any, CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.CreateCreateAttributeDimensionGrant(create, any, attribute, dimension);
				}
				catch (ArgumentNullException exception)
				{
					// The ArgumentNullException from the emitter is turned into
					// GetMissingMemberException's result.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
