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
	/// ON PREBUILT TABLE [WITH | WITHOUT REDUCED PRECISION] of CREATE MATERIALIZED VIEW.
	/// </summary>
	public class OraOnPrebuiltTableClause : OraCompound
	{
		/// <summary>
		/// On, Prebuilt and Table are required, and the validated constructors reject a null one.
		/// ReducedPrecision is an Option that may hold no clause.
		/// </summary>
		public readonly SqlKeyword On;
		public readonly OraKeyword Prebuilt;
		public readonly SqlKeyword Table;
		public readonly Option<OraReducedPrecisionClause> ReducedPrecision;

		public new const string NodeName = "OnPrebuiltTableClause";
		/// <summary>
		/// Backing field for Factory, created on its first read and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Key the Serializer reports for this node type. Data already written under it cannot be
		/// read back if it changes, and no other node type may share it.
		/// </summary>
		private const long uniqueKey = 639379639102169638L;

		[ExcludeFromCodeCoverage]
		internal OraOnPrebuiltTableClause(SqlKeyword @on, OraKeyword prebuilt, SqlKeyword table, Option<OraReducedPrecisionClause> reducedPrecision) : this(MemberValidation(@on, prebuilt, table, reducedPrecision) ? @on : default(SqlKeyword), prebuilt, table, reducedPrecision, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @on, OraKeyword prebuilt, SqlKeyword table, Option<OraReducedPrecisionClause> reducedPrecision)
		{
			// The checks run in member order and the first null is the one named: with On set and
			// both Prebuilt and Table null, the exception names Prebuilt. ReducedPrecision is not
			// checked.
			string missingMember =
				@on == null ? "On" :
				prebuilt == null ? "Prebuilt" :
				table == null ? "Table" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraOnPrebuiltTableClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int only separates this unvalidated overload from the validated one. The
		/// Serializer calls it with 0, so deserialized nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraOnPrebuiltTableClause(SqlKeyword @on, OraKeyword prebuilt, SqlKeyword table, Option<OraReducedPrecisionClause> reducedPrecision, int __filler) : base(0)
		{
			On = @on;
			Prebuilt = prebuilt;
			Table = table;
			ReducedPrecision = reducedPrecision;
		}

		/// <summary>
		/// Validated like the first constructor, but the node also takes the given source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraOnPrebuiltTableClause(SqlKeyword @on, OraKeyword prebuilt, SqlKeyword table, Option<OraReducedPrecisionClause> reducedPrecision, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@on, prebuilt, table, reducedPrecision) ? @on : default(SqlKeyword), prebuilt, table, reducedPrecision)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraOnPrebuiltTableClause(ref LocationInfo locationInfo, SqlKeyword @on, OraKeyword prebuilt, SqlKeyword table, Option<OraReducedPrecisionClause> reducedPrecision) : base(ref locationInfo, false)
		{
			On = @on;
			Prebuilt = prebuilt;
			Table = table;
			ReducedPrecision = reducedPrecision;
		}

		[ExcludeFromCodeCoverage]
		protected OraOnPrebuiltTableClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraOnPrebuiltTableClause(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// NodeFactory builds its error nodes with this overload and the text overload above, and
		/// neither assigns the four members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraOnPrebuiltTableClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraOnPrebuiltTableClause(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.OnPrebuiltTableClause;

		/// <summary>
		/// Indexes follow member order, which is also the order WriteChildren writes, and must stay
		/// within SlotCount 4. Index 3 fills through the Option, so that slot can be empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(On);
				case 1: return slot.Fill(Prebuilt);
				case 2: return slot.Fill(Table);
				case 3: return ReducedPrecision.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public static Factory<OraOnPrebuiltTableClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument keeps this node's ReducedPrecision, and any supplied Option, an empty
		/// one included, replaces it. On, Prebuilt and Table always come from this node, and the
		/// result is passed with the token source to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraOnPrebuiltTableClause Copy(Option<OraReducedPrecisionClause>? reducedPrecision = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraOnPrebuiltTableClause copy = OraEmit.Instance.CreateOnPrebuiltTableClause(On, Prebuilt, Table, reducedPrecision ?? ReducedPrecision);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, the Option included, goes through ctx.Apply, and the node is rebuilt
			// through OraEmit from the results.
			return OraEmit.Instance.CreateOnPrebuiltTableClause(ctx.Apply(On), ctx.Apply(Prebuilt), ctx.Apply(Table), ctx.Apply(ReducedPrecision));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraOnPrebuiltTableClause, Builder>
		{
			protected override OraOnPrebuiltTableClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraOnPrebuiltTableClause(ref location);
			}

			protected override OraOnPrebuiltTableClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraOnPrebuiltTableClause(text);
			}

			public override Builder CreateBuilder(OraOnPrebuiltTableClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraOnPrebuiltTableClause>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraOnPrebuiltTableClause node, SerializerContext ctx)
			{
				// Writes run in slot order with the optional clause last. CreateObject reads them
				// back in the same positions, because C# evaluates its arguments left to right.
				ctx.Write<SqlKeyword>(node.On);
				ctx.Write<OraKeyword>(node.Prebuilt);
				ctx.Write<SqlKeyword>(node.Table);
				node.ReducedPrecision.Serialize(ctx);
			}

			protected override OraOnPrebuiltTableClause CreateObject(SerializerContext ctx)
			{
				return new OraOnPrebuiltTableClause((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<OraReducedPrecisionClause>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraOnPrebuiltTableClause>
		{
			private SqlKeyword @on;
			private OraKeyword prebuilt;
			private SqlKeyword table;
			private Option<OraReducedPrecisionClause> reducedPrecision;

			public Builder(OraOnPrebuiltTableClause origin = null) : base(origin)
			{
				// A builder made from an origin starts with the origin's four members. Without an
				// origin, the fields keep their defaults until they are set.
				if (origin != null)
				{
					@on = origin.On;
					prebuilt = origin.Prebuilt;
					table = origin.Table;
					reducedPrecision = origin.ReducedPrecision;
				}
			}

			public override int TypeId => OraConstants.OnPrebuiltTableClause;

			public SqlKeyword On
			{
				get => @on;
				set
				{
					// CheckReadOnly runs before the field changes and SetModified runs after it,
					// the same order every setter here uses.
					CheckReadOnly();
					@on = value;
					SetModified();
				}
			}

			public OraKeyword Prebuilt
			{
				get => prebuilt;
				set
				{
					CheckReadOnly();
					prebuilt = value;
					SetModified();
				}
			}

			public SqlKeyword Table
			{
				get => table;
				set
				{
					CheckReadOnly();
					table = value;
					SetModified();
				}
			}

			public Option<OraReducedPrecisionClause> ReducedPrecision
			{
				get => reducedPrecision;
				set
				{
					CheckReadOnly();
					reducedPrecision = value;
					SetModified();
				}
			}

			protected override OraOnPrebuiltTableClause BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin the build is a Copy. On, Prebuilt and Table come from the
					// origin, and reducedPrecision, passed as a value rather than null, always
					// replaces the origin's.
					return Origin.Copy(reducedPrecision, CopyTrackerToken);
				}
				try
				{
					// Without an origin the node is built from all four fields, so each required
					// keyword must have been set on the builder.
					return OraEmit.Instance.CreateOnPrebuiltTableClause(@on, prebuilt, table, reducedPrecision);
				}
				catch (ArgumentNullException exception)
				{
					// An ArgumentNullException raised while creating the node is rethrown as the
					// builder's missing-member error.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
