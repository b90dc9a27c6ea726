/*
 * Represents an ALTER TABLE property node made of two keywords, a Drop keyword followed by a
 * Clustering keyword, with the same factory, copy, rewrite and serialization code as the other
 * nodes. The internal constructors reject a null keyword before storing both of them. GetSlot
 * exposes the keywords in that order, and Serializer writes and reads them in the same order.
 * Builder holds no members of its own: with an Origin it copies that node, and otherwise it calls
 * OraEmit.Instance.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System;
	using System.CodeDom;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;

	public class OraDropClustering : OraAlterTableProperties
	{
		public const string NodeName = @"DropClustering";

		/// <summary>
		/// Slot 0 and the first child written by the serializer; it is required, like Clustering.
		/// </summary>
		public readonly SqlKeyword Drop;

		public readonly OraKeyword Clustering;

		private static NodeFactory factory;

		private const long uniqueKey = 639276723778228832L;

		[ExcludeFromCodeCoverage]
		internal OraDropClustering(SqlKeyword drop, OraKeyword clustering) : this(MemberValidation(drop, clustering) ? drop : null, clustering, 0) {}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword drop, OraKeyword clustering)
		{
			// Drop is checked first, so when both keywords are null the exception names Drop.
			var name = drop == null ? @"Drop" : clustering == null ? @"Clustering" : null;
			if (name != null)
			{
				throw new ArgumentNullException(name, @"OraDropClustering must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraDropClustering(SqlKeyword drop, OraKeyword clustering, int __filler) : base(0)
		{
			Drop = drop;
			Clustering = clustering;
		}

		[ExcludeFromCodeCoverage]
		internal OraDropClustering(SqlKeyword drop, OraKeyword clustering, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, clustering) ? drop : null, clustering) {}

		[ExcludeFromCodeCoverage]
		protected OraDropClustering(ref LocationInfo locationInfo, SqlKeyword drop, OraKeyword clustering) : base(ref locationInfo, false)
		{
			Drop = drop;
			Clustering = clustering;
		}

		[ExcludeFromCodeCoverage]
		protected OraDropClustering(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal OraDropClustering(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal OraDropClustering(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected OraDropClustering(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.DropClustering;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
            if (index == 0) return slot.Fill(Drop);
            // The slot order of Drop then Clustering must stay in step with SlotCount of 2.
            if (index == 1) return slot.Fill(Clustering);
            throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<OraDropClustering, OraDropClustering.Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public OraDropClustering Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Takes no member arguments, so a copy always has the same Drop and Clustering
			// keywords as this node.
			var copy = OraEmit.Instance.CreateDropClustering(Drop, Clustering);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Maps each keyword through the context separately and emits a new node from both
			// results.
			return OraEmit.Instance.CreateDropClustering(ctx.Apply(Drop), ctx.Apply(Clustering));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraDropClustering, OraDropClustering.Builder>
		{
			protected override OraDropClustering CreateErrorNode(ref LocationInfo location)
			{
				return new OraDropClustering(ref location);
			}

			protected override OraDropClustering CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDropClustering(text);
			}

			public override OraDropClustering.Builder CreateBuilder(OraDropClustering node)
			{
				return new OraDropClustering.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof (ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDropClustering>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(OraDropClustering node, SerializerContext ctx)
			{
				ctx.Write(node.Drop);
				ctx.Write(node.Clustering);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the first Read yields Drop and the second
			/// yields Clustering, matching the order in WriteChildren.
			/// </summary>
			protected override OraDropClustering CreateObject(SerializerContext ctx) => new OraDropClustering((SqlKeyword) ctx.Read(), (OraKeyword) ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraDropClustering>
		{
			public Builder(OraDropClustering origin = null) : base(origin)
			{
			}

			public override int TypeId => OraConstants.DropClustering;

			protected override OraDropClustering BuildImpl()
			{
				// The builder tracks no keywords, so an origin is copied unchanged apart from the
				// builder's CopyTrackerToken.
				if (Origin != null)
				    return Origin.Copy(CopyTrackerToken);
				try
				{
				    return OraEmit.Instance.DropClustering(Comments);
				}
				catch (ArgumentNullException e)
				{
				    throw GetMissingMemberException(e);
				}
			}
		}
	}
}
