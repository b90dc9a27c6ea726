/*
 * Models an alter-table property as a syntax-tree node with two keyword children, Modify and
 * Clustering. Validating constructors check both keywords and then delegate to protected
 * constructors that only assign them. Other constructors create error placeholders from a location
 * or from raw text. GetSlot, Replace and the nested Serializer all visit the keywords in the same
 * order, Modify first. The Builder has no settable members: it either copies its origin or asks
 * OraEmit for a fresh node carrying only its comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Ordinal = System.Int32;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraModifyClustering : OraAlterTableProperties
	{
		public readonly SqlKeyword Modify;
		public readonly OraKeyword Clustering;
		public new const string NodeName = "ModifyClustering";

		[ExcludeFromCodeCoverage]
		internal OraModifyClustering(SqlKeyword modify, OraKeyword clustering)
			: this(MemberValidation(modify, clustering) ? modify : null, clustering, 0)
		{
		}

		/// <summary>
		/// Modify is checked before Clustering, so when both are null the exception names "Modify".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword modify, OraKeyword clustering)
		{
			var nullParam = modify == null ? "Modify"
			: clustering == null ? "Clustering"
			: null;
			if (nullParam != null) throw new ArgumentNullException(nullParam, "OraModifyClustering must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int separates this non-validating overload from the validating one; the
		/// serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraModifyClustering(SqlKeyword modify, OraKeyword clustering, int __filler)
			: base(0)
		{
			this.Modify = modify;
			this.Clustering = clustering;
		}

		[ExcludeFromCodeCoverage]
		internal OraModifyClustering(SqlKeyword modify, OraKeyword clustering, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(modify, clustering) ? modify : null, clustering)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraModifyClustering(ref LocationInfo locationInfo, SqlKeyword modify, OraKeyword clustering)
		: base(ref locationInfo, false)
		{
			this.Modify = modify;
			this.Clustering = clustering;
		}

		[ExcludeFromCodeCoverage]
		protected OraModifyClustering(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraModifyClustering(Sequence<PlainAtom> text)
		: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraModifyClustering(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraModifyClustering(PlainAtom node)
		: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override Ordinal AstType
		{
			get { return OraConstants.ModifyClustering; }
		}

		/// <summary>
		/// Index 0 is Modify and index 1 is Clustering; any other index throws, matching SlotCount
		/// of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Ordinal GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Modify);
				case 1: return slot.Fill(Clustering);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraModifyClustering, OraModifyClustering.Builder>
		{
			protected override OraModifyClustering CreateErrorNode(ref LocationInfo location)
			{
				return new OraModifyClustering(ref location);
			}
			protected override OraModifyClustering CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraModifyClustering(text);
			}
			public override OraModifyClustering.Builder CreateBuilder(OraModifyClustering node)
			{
				return new OraModifyClustering.Builder(node);
			}
		}

		/// <summary>
		/// Created on the first read of Factory and cached.
		/// </summary>
		private static OraModifyClustering.NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraModifyClustering, OraModifyClustering.Builder> Factory
		{
			get { return factory ?? (factory = new OraModifyClustering.NodeFactory()); }
		}

		/// <summary>
		/// Serializer key identifying this node type.
		/// </summary>
		const long uniqueKey = 639276723778235968L;

		/// <summary>
		/// Hands the existing keyword objects to the new node rather than copying them, then
		/// records the copy for tracking.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraModifyClustering Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateModifyClustering(Modify, Clustering);
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Each keyword goes through the replacer context separately, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateModifyClustering(
				ctx.Apply<SqlKeyword>(Modify),
				ctx.Apply<OraKeyword>(Clustering));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraModifyClustering>
		{

			public override long Key
			{
				get { return OraModifyClustering.uniqueKey; }
			}

			protected override void WriteChildren(OraModifyClustering node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Modify);
				ctx.Write<OraKeyword>(node.Clustering);
			}

			/// <summary>
			/// Reads Modify and then Clustering, the order WriteChildren writes them; changing one
			/// side alone would give each parameter the wrong keyword.
			/// </summary>
			protected override OraModifyClustering CreateObject(SerializerContext ctx)
			{
				return new OraModifyClustering(
						(SqlKeyword)ctx.Read(),
						(OraKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraModifyClustering>
		{
			public Builder(OraModifyClustering origin = null)
			: base(origin)
			{
			}

			public override int TypeId
			{
				get { return OraConstants.ModifyClustering; }
			}

			/// <summary>
			/// With an origin, the result is a tracked copy of it. Otherwise OraEmit builds the
			/// node from the builder's Comments alone, and an ArgumentNullException there becomes a
			/// missing-member exception.
			/// </summary>
			protected override OraModifyClustering BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.ModifyClustering(Comments);
				}
				catch (ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
