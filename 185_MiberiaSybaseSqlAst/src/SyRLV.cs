/*
 * Represents an RLV create-table option as an immutable syntax node with three children: an
 * enable/disable keyword, the RLV keyword and a store keyword. The public-facing constructors
 * reject null children, while the constructors used by serialization and error recovery skip that
 * check. GetSlot and SlotCount expose the children by index in declaration order, and the
 * Serializer writes and reads them in that same order. The nested Builder can change only the
 * enable/disable keyword, and it builds either a copy of an origin node or a fresh node through
 * SyEmit.Instance.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
	public class SyRLV : SyCompound, ISqlCreateTableOption
	{
		public readonly SqlEnableDisableKeyword EnableDisabledKeyword;
		public readonly SyKeyword RLV;
		public readonly SyKeyword Store;
		public const String NodeName = "RLV";
		/// <summary>
		/// Backing field for Factory, filled on the first read of that property and reused
		/// afterwards.
		/// </summary>
		static NodeFactory factory;

		/// <summary>
		/// The conditional always yields enableDisabledKeyword, because MemberValidation either
		/// returns true or throws; this makes the null check run before the fields are assigned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SyRLV(SqlEnableDisableKeyword enableDisabledKeyword, SyKeyword rLV, SyKeyword store) : this(MemberValidation(enableDisabledKeyword, rLV, store) ? enableDisabledKeyword : null, rLV, store, 0) {}

		/// <summary>
		/// Checks the children in field order and reports only the first null one; for example,
		/// with both RLV and Store null, the exception names RLV.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlEnableDisableKeyword enableDisabledKeyword, SyKeyword rLV, SyKeyword store)
		{
			String memberName = enableDisabledKeyword is null ? nameof(EnableDisabledKeyword) : rLV is null ? nameof(RLV) : store is null ? nameof(Store) : null;
			if(memberName != null)
				throw new ArgumentNullException(memberName, $"{nameof(SyRLV)} must not contain null members.");

			return true;
		}

		/// <summary>
		/// This constructor does no validation; its unused int parameter only gives it a signature
		/// distinct from the internal three-argument constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SyRLV(SqlEnableDisableKeyword enableDisabledKeyword, SyKeyword rLV, SyKeyword store, int __filler) : base(0)
		{
			this.EnableDisabledKeyword = enableDisabledKeyword;
			this.RLV = rLV;
			this.Store = store;
		}

		/// <summary>
		/// Runs the same validation as the first constructor, but the node also records a source
		/// location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SyRLV(SqlEnableDisableKeyword enableDisabledKeyword, SyKeyword rLV, SyKeyword store, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(enableDisabledKeyword, rLV, store) ? enableDisabledKeyword : null, rLV, store) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SyRLV(ref LocationInfo locationInfo, SqlEnableDisableKeyword enableDisabledKeyword, SyKeyword rLV, SyKeyword store) : base(ref locationInfo, false)
		{
			this.EnableDisabledKeyword = enableDisabledKeyword;
			this.RLV = rLV;
			this.Store = store;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SyRLV(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SyRLV(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Error-node constructor: it passes true as isError, and NodeFactory uses it when creating
		/// an error node from a location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SyRLV(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SyRLV(PlainAtom node) : base(node) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => SyConstants.RLV;

		/// <summary>
		/// Indexes 0, 1 and 2 map to EnableDisabledKeyword, RLV and Store, and any other index
		/// throws; SlotCount must stay equal to the number of cases.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.EnableDisabledKeyword);
				case 1:
					return slot.Fill(this.RLV);
				case 2:
					return slot.Fill(this.Store);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SyRLV,Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null enableDisabledKeyword keeps this node's value, and RLV and Store are always
		/// carried over unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SyRLV Copy(SqlEnableDisableKeyword enableDisabledKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SyEmit.Instance.CreateRLV(enableDisabledKeyword ?? this.EnableDisabledKeyword, this.RLV, this.Store);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => SyEmit.Instance.CreateRLV(ctx.Apply(this.EnableDisabledKeyword), ctx.Apply(this.RLV), ctx.Apply(this.Store));

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SyRLV, Builder>
		{
			protected override SyRLV CreateErrorNode(ref LocationInfo location) => new SyRLV(ref location);

			protected override SyRLV CreateErrorNode(Sequence<PlainAtom> text) => new SyRLV(text);

			public override Builder CreateBuilder(SyRLV node) => new Builder(node);
		}

		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SyRLV>
		{
			public override Int64 Key => uniqueKey;

			/// <summary>
			/// The write order here must match the read order in CreateObject, or the children
			/// would be cast to the wrong types.
			/// </summary>
			protected override void WriteChildren(SyRLV node, SerializerContext ctx)
			{
				ctx.Write(node.EnableDisabledKeyword);
				ctx.Write(node.RLV);
				ctx.Write(node.Store);
			}

			/// <summary>
			/// Reads the children back in write order and uses the unvalidated constructor, so
			/// deserialized values skip the null check.
			/// </summary>
			protected override SyRLV CreateObject(SerializerContext ctx) => new SyRLV((SqlEnableDisableKeyword)ctx.Read(), (SyKeyword)ctx.Read(), (SyKeyword)ctx.Read(), 0);
		}

		private const Int64 uniqueKey = 639276723919650069L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SyRLV>
		{
			/// <summary>
			/// Only EnableDisabledKeyword is taken from origin, since it is the only member this
			/// builder can change.
			/// </summary>
			public Builder(SyRLV origin = null): base(origin)
			{
				if(origin != null)
				{
					this.enableDisabledKeyword = origin.EnableDisabledKeyword;
				}
			}

			public override Int32 TypeId => SyConstants.RLV;

			private SqlEnableDisableKeyword enableDisabledKeyword;

			public SqlEnableDisableKeyword EnableDisabledKeyword
			{
				get => enableDisabledKeyword;
				set
				{
					// Null is rejected only when there is no origin; with an origin a null is
					// allowed, because Copy then falls back to the origin's keyword.
					if(Origin == null && value == null)
						throw new System.ArgumentNullException(nameof(value), $"{nameof(EnableDisabledKeyword)} value can't be null.");
					this.enableDisabledKeyword = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the node is rebuilt through Copy. Otherwise SyEmit.Instance.RLV
			/// builds it, and any ArgumentNullException is rethrown as the exception
			/// GetMissingMemberException produces.
			/// </summary>
			protected override SyRLV BuildImpl()
			{
				if(Origin != null)
					return Origin.Copy(enableDisabledKeyword, CopyTrackerToken);
				try { return SyEmit.Instance.RLV(enableDisabledKeyword, Comments); }
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
	}
}
