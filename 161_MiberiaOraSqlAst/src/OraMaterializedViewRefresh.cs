/*
 * Defines the syntax-tree node for a materialized view refresh clause: a Refresh keyword,
 * inherited from OraCreateMvRefresh, followed by a sequence of OraRefreshElement children. Nodes
 * are immutable, so changes go through Copy, Replace or the nested Builder, and each of these
 * produces a new node through OraEmit. The nested Serializer writes and reads the two children in
 * the same fixed order. The slot, copy and serializer code must all stay in step with that
 * two-child layout of Refresh and then RefreshElements.
 */
#nullable enable
using System.Collections.Immutable; 

using Zenletia.Common;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	#region Node Class
	/// <summary>OracleDB compound node.</summary>
	public class OraMaterializedViewRefresh : OraCreateMvRefresh
	{
		/// <summary>Child <see cref="OraMaterializedViewRefresh"/> refreshElements.</summary>
		public readonly Sequence<OraRefreshElement> RefreshElements;

		public const string NodeName = "MaterializedViewRefresh";

		/// <summary>
		/// Returned as the Serializer's Key, so it must stay distinct from the keys of all other
		/// node serializers.
		/// </summary>
		private const long uniqueKey = 639276723778439207L;

		#region Constructors

		/// <summary>
		/// Validation runs inside the argument to the chained constructor, so a null member throws
		/// before any base constructor runs. MemberValidation either throws or returns true, so the
		/// value passed on is always refresh itself.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraMaterializedViewRefresh(SqlKeyword refresh, Sequence<OraRefreshElement> refreshElements)
			: this(MemberValidation(refresh, refreshElements) ? refresh : default, refreshElements, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword refresh, Sequence<OraRefreshElement> refreshElements)
		{
			// Refresh is checked first, so if both members are null the exception names "Refresh".
			string arg = refresh == null ? "Refresh" : refreshElements == null ? "RefreshElements" : null;
			if (arg != null)
				throw new ArgumentNullException(arg, "OraMaterializedViewRefresh must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only sets this overload apart from the validating one. This path skips
		/// null checks, and the deserializer calls it directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraMaterializedViewRefresh(SqlKeyword refresh, Sequence<OraRefreshElement> refreshElements, int __filler) : base(refresh, 0) => RefreshElements = refreshElements;

		/// <summary>
		/// Same validation as the other internal constructor, but this one also records the source
		/// location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraMaterializedViewRefresh(SqlKeyword refresh, Sequence<OraRefreshElement> refreshElements, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(refresh, refreshElements) ? refresh : default, refreshElements) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraMaterializedViewRefresh(ref LocationInfo locationInfo, SqlKeyword refresh, Sequence<OraRefreshElement> refreshElements)
			: base(ref locationInfo, refresh) => RefreshElements = refreshElements;

		/// <summary>
		/// Error-node constructors: the node carries no children, and RefreshElements stays null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraMaterializedViewRefresh(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraMaterializedViewRefresh(Sequence<PlainAtom> text) : base(text) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraMaterializedViewRefresh(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraMaterializedViewRefresh(PlainAtom node) : base(node) { }

		#endregion
		#region Properties

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.MaterializedViewRefresh;

		/// <summary>
		/// Slot 0 is Refresh and slot 1 is RefreshElements, and SlotCount must match. Any other
		/// index throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Refresh);
				case 1: return RefreshElements.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Created lazily on first access to Factory and then reused.
		/// </summary>
		static private Factory<OraMaterializedViewRefresh, Builder> factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraMaterializedViewRefresh, Builder> Factory => factory ?? (factory = new NodeFactory());

		#endregion
		#region Copy

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override OraCreateMvRefresh CopyCreateMvRefresh(ICopyTrackerTokenSource trackerTokenSource) => Copy(trackerTokenSource: trackerTokenSource);

		/// <summary>
		/// A null refreshElements keeps the current sequence. Refresh is always carried over
		/// unchanged, because this method offers no way to replace it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraMaterializedViewRefresh Copy(Sequence<OraRefreshElement> refreshElements = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateMaterializedViewRefresh(Refresh, refreshElements ?? RefreshElements);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		#endregion
		#region Replace

		/// <summary>
		/// Both children go through the replacer context, and the results build a fresh node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateMaterializedViewRefresh(ctx.Apply(Refresh), ctx.Apply(RefreshElements));
		#endregion

		/// <summary>The node Factory class.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraMaterializedViewRefresh, Builder>
		{
			#region Factory methods

			protected override OraMaterializedViewRefresh CreateErrorNode(ref LocationInfo location) => new OraMaterializedViewRefresh(ref location);

			protected override OraMaterializedViewRefresh CreateErrorNode(Sequence<PlainAtom> text) => new OraMaterializedViewRefresh(text);

			public override Builder CreateBuilder(OraMaterializedViewRefresh node) => new Builder(node);

			#endregion
		}

		/// <summary>The node Serializer class.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraMaterializedViewRefresh>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraMaterializedViewRefresh node, SerializerContext ctx)
			{
				// Refresh is written before the elements, and CreateObject reads them back in that
				// same order.
				ctx.Write<SqlKeyword>(node.Refresh);
				node.RefreshElements.Serialize(ctx);
			}

			/// <summary>
			/// Arguments are evaluated left to right, so the first Read yields the keyword and the
			/// sequence is read after it.
			/// </summary>
			protected override OraMaterializedViewRefresh CreateObject(SerializerContext ctx) => new OraMaterializedViewRefresh((SqlKeyword)ctx.Read(), Sequence<OraRefreshElement>.Read(ctx), 0);
		}

		/// <summary>The node Builder class.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraMaterializedViewRefresh>
		{
			#region Constructors

			/// <summary>
			/// With an origin, the builder starts from that node's elements. Without one, the
			/// elements stay null until they are set.
			/// </summary>
			public Builder(OraMaterializedViewRefresh origin = default) : base(origin)
			{
				if (origin != null)
					this.refreshElements = origin.RefreshElements;
			}

			#endregion
			#region Properties

			public override int TypeId => OraConstants.MaterializedViewRefresh;

			/// <summary>
			/// Created lazily from the current refreshElements and cleared whenever RefreshElements
			/// is assigned.
			/// </summary>
			SequenceBuilder<OraRefreshElement> refreshElementsBuilder;
			/// <summary>A builder for the RefreshElements child.</summary>
			public SequenceBuilder<OraRefreshElement> RefreshElementsBuilder => refreshElementsBuilder ?? (refreshElementsBuilder = CreateSequenceBuilder<OraRefreshElement>(refreshElements));

			Sequence<OraRefreshElement> refreshElements;
			/// <summary>The RefreshElements child.</summary>
			public Sequence<OraRefreshElement> RefreshElements
			{
				get => refreshElements;
				// Discarding the sequence builder makes the assigned value win in BuildImpl.
				// Otherwise, edits made through an older RefreshElementsBuilder would override it.
				set
				{
					refreshElements = value;
					SetModified();
					refreshElementsBuilder = default;
				}
			}

			#endregion
			#region Build

			protected override OraMaterializedViewRefresh BuildImpl()
			{
				// A sequence builder, if one was created, takes precedence over the plain
				// property. Null falls back to the origin's elements inside Copy.
				if (Origin != null)
					return Origin.Copy(refreshElementsBuilder?.Build() ?? RefreshElements, CopyTrackerToken);
				try
				{
					// No Refresh keyword is passed here; only the elements and Comments are.
					return OraEmit.Instance.MaterializedViewRefresh(refreshElementsBuilder?.Build() ?? RefreshElements, Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from the emitter is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}
	}
	#endregion
}
