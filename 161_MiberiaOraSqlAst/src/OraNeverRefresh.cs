/*
 * Defines the syntax-tree node for a never-refresh clause, built from a Never keyword and the
 * inherited Refresh keyword. Its constructors, copy, replace, serializer and builder follow the
 * same pattern as the other compound nodes. The two keywords are the node's only children, in slot
 * and serialization order Never then Refresh. Because the node has no other content, its Builder
 * holds no state of its own.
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
	public class OraNeverRefresh : OraCreateMvRefresh
	{
		/// <summary>Child <see cref="OraNeverRefresh"/> never.</summary>
		[Compound.First]
		public readonly SqlKeyword Never;

		public const string NodeName = "NeverRefresh";

		/// <summary>
		/// Serializer key for this node type, which must not collide with any other node's key.
		/// </summary>
		private const long uniqueKey = 639276723778440377L;

		#region Constructors

		/// <summary>
		/// Validation runs before chaining and throws on a null member. On success it always passes
		/// never through unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraNeverRefresh(SqlKeyword never, SqlKeyword refresh)
			: this(MemberValidation(never, refresh) ? never : default, refresh, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword never, SqlKeyword refresh)
		{
			// Never is checked before Refresh, so the exception names the first null member found
			// in that order.
			string arg = never == null ? "Never" : refresh == null ? "Refresh" : null;
			if (arg != null)
				throw new ArgumentNullException(arg, "OraNeverRefresh must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int only selects this overload. Null checks are skipped, and the deserializer uses
		/// this path.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraNeverRefresh(SqlKeyword never, SqlKeyword refresh, int __filler) : base(refresh, 0) => Never = never;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraNeverRefresh(SqlKeyword never, SqlKeyword refresh, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(never, refresh) ? never : default, refresh) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraNeverRefresh(ref LocationInfo locationInfo, SqlKeyword never, SqlKeyword refresh) : base(ref locationInfo, refresh) => Never = never;

		/// <summary>
		/// Error-node constructors leave both Never and Refresh unset.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraNeverRefresh(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraNeverRefresh(Sequence<PlainAtom> text) : base(text) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraNeverRefresh(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraNeverRefresh(PlainAtom node) : base(node) { }

		#endregion
		#region Properties

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.NeverRefresh;

		/// <summary>
		/// Slot 0 is Never and slot 1 is Refresh, matching SlotCount 2 and the serializer order.
		/// Any other index throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Never);
				case 1: return slot.Fill(Refresh);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		static private Factory<OraNeverRefresh, Builder> factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraNeverRefresh, Builder> Factory => factory ?? (factory = new NodeFactory());

		#endregion
		#region Copy

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override OraCreateMvRefresh CopyCreateMvRefresh(ICopyTrackerTokenSource trackerTokenSource) => Copy(trackerTokenSource);

		/// <summary>
		/// Copy takes no replacement children and rebuilds the node from its own two keywords.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraNeverRefresh Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateNeverRefresh(Never, Refresh);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		#endregion
		#region Replace

		/// <summary>
		/// Each keyword is passed through the replacer before a new node is emitted.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateNeverRefresh(ctx.Apply(Never), ctx.Apply(Refresh));	
		#endregion

		/// <summary>The node Factory class.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraNeverRefresh, Builder>
		{
			#region Factory methods

			protected override OraNeverRefresh CreateErrorNode(ref LocationInfo location) => new OraNeverRefresh(ref location);

			protected override OraNeverRefresh CreateErrorNode(Sequence<PlainAtom> text) => new OraNeverRefresh(text);

			public override Builder CreateBuilder(OraNeverRefresh node) => new Builder(node);

			#endregion
		}

		/// <summary>The node Serializer class.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraNeverRefresh>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraNeverRefresh node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Never);
				ctx.Write<SqlKeyword>(node.Refresh);
			}

			/// <summary>
			/// Left-to-right argument evaluation makes the first Read Never and the second Refresh,
			/// mirroring WriteChildren.
			/// </summary>
			protected override OraNeverRefresh CreateObject(SerializerContext ctx) => new OraNeverRefresh((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
		}

		/// <summary>The node Builder class.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraNeverRefresh>
		{
			#region Constructors

			/// <summary>
			/// The builder exposes no child properties, so neither keyword can be changed through
			/// it.
			/// </summary>
			public Builder(OraNeverRefresh origin = default) : base(origin) { }

			#endregion
			#region Properties

			public override int TypeId => OraConstants.NeverRefresh;

			#endregion
			#region Build

			/// <summary>
			/// With an origin, the build returns a plain copy. Otherwise only Comments are passed
			/// to the emitter, and a resulting ArgumentNullException becomes a missing-member
			/// exception.
			/// </summary>
			protected override OraNeverRefresh BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(CopyTrackerToken);
				try
				{
					return OraEmit.Instance.NeverRefresh(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}
	}
	#endregion
}
