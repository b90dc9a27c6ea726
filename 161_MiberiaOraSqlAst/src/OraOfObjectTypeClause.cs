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
	/// OF type_name of an object materialized view.
	/// </summary>
	public class OraOfObjectTypeClause : OraCompound, Miberia.AnsiSql.AST.ISqlViewSpecification
	{
		public readonly SqlKeyword Of;
		public readonly SqlName TypeName;

		public new const string NodeName = "OfObjectTypeClause";
		/// <summary>
		/// Created by the Factory property on first access and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer reports this key to identify OraOfObjectTypeClause records in serialized
		/// data, so writer and reader must agree on it.
		/// </summary>
		private const long uniqueKey = 639343229040292891L;

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so a null member throws before
		/// any base constructor runs. It either returns true or throws, which means the conditional
		/// always passes of through. The trailing 0 selects the unvalidated constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraOfObjectTypeClause(SqlKeyword of, SqlName typeName) : this(MemberValidation(of, typeName) ? of : default(SqlKeyword), typeName, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword of, SqlName typeName)
		{
			// Only the first null member in declaration order is reported. With both members null,
			// the exception names "Of".
			string missingMember =
				of == null ? "Of" :
				typeName == null ? "TypeName" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraOfObjectTypeClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The __filler argument only selects this overload, which skips MemberValidation.
		/// Serializer.CreateObject uses it to rebuild nodes from a stream.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraOfObjectTypeClause(SqlKeyword of, SqlName typeName, int __filler) : base(0)
		{
			Of = of;
			TypeName = typeName;
		}

		[ExcludeFromCodeCoverage]
		internal OraOfObjectTypeClause(SqlKeyword of, SqlName typeName, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(of, typeName) ? of : default(SqlKeyword), typeName)
		{
		}

		/// <summary>
		/// Same as the unvalidated constructor, but it also records a source location. The false
		/// passed to base marks the node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraOfObjectTypeClause(ref LocationInfo locationInfo, SqlKeyword of, SqlName typeName) : base(ref locationInfo, false)
		{
			Of = of;
			TypeName = typeName;
		}

		/// <summary>
		/// The error-node constructors below leave Of and TypeName null. NodeFactory builds failed
		/// parses through the location and text variants.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraOfObjectTypeClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraOfObjectTypeClause(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraOfObjectTypeClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraOfObjectTypeClause(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.OfObjectTypeClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Of and slot 1 is TypeName, the same order Serializer writes them.
			// SlotCount must stay equal to the number of cases.
			switch (index)
			{
				case 0: return slot.Fill(Of);
				case 1: return slot.Fill(TypeName);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<OraOfObjectTypeClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Only TypeName can be overridden, and Of is always taken from this node. A null typeName
		/// keeps the current one. The copy goes through OraEmit, so its null checks apply.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraOfObjectTypeClause Copy(SqlName typeName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraOfObjectTypeClause copy = OraEmit.Instance.CreateOfObjectTypeClause(Of, typeName ?? TypeName);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Replacement builds a new node from the replaced children through the emitter instead
			// of changing this node.
			return OraEmit.Instance.CreateOfObjectTypeClause(ctx.Apply(Of), ctx.Apply(TypeName));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraOfObjectTypeClause, Builder>
		{
			protected override OraOfObjectTypeClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraOfObjectTypeClause(ref location);
			}

			protected override OraOfObjectTypeClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraOfObjectTypeClause(text);
			}

			public override Builder CreateBuilder(OraOfObjectTypeClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraOfObjectTypeClause>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraOfObjectTypeClause node, SerializerContext ctx)
			{
				// The write order, Of then TypeName, must match the read order in CreateObject.
				ctx.Write<SqlKeyword>(node.Of);
				ctx.Write<SqlName>(node.TypeName);
			}

			protected override OraOfObjectTypeClause CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read yields Of and the second
				// yields TypeName, which matches WriteChildren.
				return new OraOfObjectTypeClause((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraOfObjectTypeClause>
		{
			private SqlKeyword of;
			private SqlName typeName;

			public Builder(OraOfObjectTypeClause origin = null) : base(origin)
			{
				// With an origin, both members start as the origin's values.
				if (origin != null)
				{
					of = origin.Of;
					typeName = origin.TypeName;
				}
			}

			public override int TypeId => OraConstants.OfObjectTypeClause;

			public SqlKeyword Of
			{
				get => of;
				set
				{
					// CheckReadOnly comes before the assignment, so a read-only builder throws
					// before its state changes.
					CheckReadOnly();
					of = value;
					SetModified();
				}
			}

			public SqlName TypeName
			{
				get => typeName;
				set
				{
					CheckReadOnly();
					typeName = value;
					SetModified();
				}
			}

			protected override OraOfObjectTypeClause BuildImpl()
			{
				// Copy receives only typeName and takes Of from the origin. A null typeName keeps
				// the origin's TypeName.
				if (Origin != null)
				{
					return Origin.Copy(typeName, CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.CreateOfObjectTypeClause(of, typeName);
				}
				catch (ArgumentNullException exception)
				{
					// The emitter's null checks are rethrown as the builder's missing-member
					// exception, so callers learn which member was never set.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
