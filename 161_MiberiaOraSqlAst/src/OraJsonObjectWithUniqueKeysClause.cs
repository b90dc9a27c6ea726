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
	/// WITH / WITHOUT UNIQUE KEYS of a JSON_OBJECT constructor.
	/// </summary>
	public class OraJsonObjectWithUniqueKeysClause : OraCompound
	{
		/// <summary>
		/// With holds either WITH or WITHOUT, and Unique and Keys hold the two keywords that follow
		/// it. All three are set once, by the member constructors.
		/// </summary>
		public readonly SqlWithOrWithoutKeyword With;
		public readonly SqlKeyword Unique;
		public readonly SqlKeyword Keys;

		/// <summary>
		/// Hides the base class's NodeName with the name of this node kind.
		/// </summary>
		public new const string NodeName = "JsonObjectWithUniqueKeysClause";
		/// <summary>
		/// Created on the first read of Factory and kept for every later read.
		/// </summary>
		private static NodeFactory factory;
		private const long uniqueKey = 639382301073246606L;

		/// <summary>
		/// The validation call sits in the constructor initializer so that a null member throws
		/// before chaining. Because MemberValidation returns true or throws, the default branch is
		/// never chosen.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraJsonObjectWithUniqueKeysClause(SqlWithOrWithoutKeyword @with, SqlKeyword unique, SqlKeyword keys) : this(MemberValidation(@with, unique, keys) ? @with : default(SqlWithOrWithoutKeyword), unique, keys, 0)
		{
		}

		/// <summary>
		/// Only the first null member, in the order With, Unique, Keys, is reported. For example, a
		/// null Unique and a null Keys give the parameter name "Unique".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlWithOrWithoutKeyword @with, SqlKeyword unique, SqlKeyword keys)
		{
			string missingMember =
				@with == null ? "With" :
				unique == null ? "Unique" :
				keys == null ? "Keys" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraJsonObjectWithUniqueKeysClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns the members with no null check, and passes 0 to the base. The int parameter only
		/// separates this overload from the validating one. The serializer uses this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraJsonObjectWithUniqueKeysClause(SqlWithOrWithoutKeyword @with, SqlKeyword unique, SqlKeyword keys, int __filler) : base(0)
		{
			With = @with;
			Unique = unique;
			Keys = keys;
		}

		/// <summary>
		/// Validates like the first constructor, and also hands the source location to the base
		/// with the error flag false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraJsonObjectWithUniqueKeysClause(SqlWithOrWithoutKeyword @with, SqlKeyword unique, SqlKeyword keys, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@with, unique, keys) ? @with : default(SqlWithOrWithoutKeyword), unique, keys)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonObjectWithUniqueKeysClause(ref LocationInfo locationInfo, SqlWithOrWithoutKeyword @with, SqlKeyword unique, SqlKeyword keys) : base(ref locationInfo, false)
		{
			With = @with;
			Unique = unique;
			Keys = keys;
		}

		/// <summary>
		/// The error-node constructors set no members. NodeFactory reaches them through the text
		/// and location overloads, and the location overload passes true as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraJsonObjectWithUniqueKeysClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraJsonObjectWithUniqueKeysClause(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraJsonObjectWithUniqueKeysClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonObjectWithUniqueKeysClause(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.JsonObjectWithUniqueKeysClause;

		/// <summary>
		/// Slots 0 to 2 map to With, Unique and Keys. Any other index throws an ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(With);
				case 1: return slot.Fill(Unique);
				case 2: return slot.Fill(Keys);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Has to match the number of cases in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<OraJsonObjectWithUniqueKeysClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Only With can be swapped, for example WITH for WITHOUT, while Unique and Keys are
		/// carried over. A null With keeps the current keyword, and the copy is registered with
		/// TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraJsonObjectWithUniqueKeysClause Copy(SqlWithOrWithoutKeyword @with = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraJsonObjectWithUniqueKeysClause copy = OraEmit.Instance.CreateJsonObjectWithUniqueKeysClause(@with ?? With, Unique, Keys);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the clause through OraEmit from the replacer's result for each child, in slot
		/// order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateJsonObjectWithUniqueKeysClause(ctx.Apply(With), ctx.Apply(Unique), ctx.Apply(Keys));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraJsonObjectWithUniqueKeysClause, Builder>
		{
			protected override OraJsonObjectWithUniqueKeysClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraJsonObjectWithUniqueKeysClause(ref location);
			}

			protected override OraJsonObjectWithUniqueKeysClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraJsonObjectWithUniqueKeysClause(text);
			}

			public override Builder CreateBuilder(OraJsonObjectWithUniqueKeysClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so it can be found by type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraJsonObjectWithUniqueKeysClause>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order With, Unique, Keys must stay the same as the read order in
			/// CreateObject.
			/// </summary>
			protected override void WriteChildren(OraJsonObjectWithUniqueKeysClause node, SerializerContext ctx)
			{
				ctx.Write<SqlWithOrWithoutKeyword>(node.With);
				ctx.Write<SqlKeyword>(node.Unique);
				ctx.Write<SqlKeyword>(node.Keys);
			}

			/// <summary>
			/// Arguments are evaluated left to right, so the reads fill With, Unique and Keys in
			/// turn. The constructor used here does not check for nulls.
			/// </summary>
			protected override OraJsonObjectWithUniqueKeysClause CreateObject(SerializerContext ctx)
			{
				return new OraJsonObjectWithUniqueKeysClause((SqlWithOrWithoutKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraJsonObjectWithUniqueKeysClause>
		{
			private SqlWithOrWithoutKeyword @with;
			private SqlKeyword unique;
			private SqlKeyword keys;

			/// <summary>
			/// With an origin, the builder starts from that clause's three keywords; otherwise they
			/// start as null.
			/// </summary>
			public Builder(OraJsonObjectWithUniqueKeysClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					@with = origin.With;
					unique = origin.Unique;
					keys = origin.Keys;
				}
			}

			public override int TypeId => OraConstants.JsonObjectWithUniqueKeysClause;

			/// <summary>
			/// Each property setter calls CheckReadOnly before storing the value, and SetModified
			/// after storing it.
			/// </summary>
			public SqlWithOrWithoutKeyword With
			{
				get => @with;
				set
				{
					CheckReadOnly();
					@with = value;
					SetModified();
				}
			}

			public SqlKeyword Unique
			{
				get => unique;
				set
				{
					CheckReadOnly();
					unique = value;
					SetModified();
				}
			}

			public SqlKeyword Keys
			{
				get => keys;
				set
				{
					CheckReadOnly();
					keys = value;
					SetModified();
				}
			}

			protected override OraJsonObjectWithUniqueKeysClause BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(@with, CopyTrackerToken);
				}
				// A clause built without an origin comes from the stored fields. An
				// ArgumentNullException raised during creation is rethrown as the exception from
				// GetMissingMemberException.
				try
				{
					return OraEmit.Instance.CreateJsonObjectWithUniqueKeysClause(@with, unique, keys);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
