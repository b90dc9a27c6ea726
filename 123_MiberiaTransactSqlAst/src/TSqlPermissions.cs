/*
 * Defines three T-SQL syntax tree nodes for permission keywords, each derived from
 * TSqlPermissionKeywordValue and holding one, two or three keyword children in readonly fields.
 * Each node exposes its children to the tree machinery through GetSlot and SlotCount, and rebuilds
 * itself through TSqlEmit.Instance in Copy and Replace. Each also has a nested Serializer that
 * writes the children in slot order and reads them back in that same order. Nodes come from
 * internal constructors that reject null children, from a nested Builder handed out by the cached
 * static Factory, or as error nodes that carry only a location or raw text.
 */
namespace Miberia.Transact.Sql.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using System.ComponentModel.Composition;
	using Zenletia.Common.Serialization;
	using Miberia.AnsiSql.AST;

	/// <summary>
	/// A node with a single TSqlPermissionsKeyword child, which is its only slot.
	/// </summary>
	public class TSqlSinglePermissionKeyword
		: TSqlPermissionKeywordValue
	{
		/// <summary>
		/// Set by the keyword-taking constructors and left null by the location, text and PlainAtom
		/// constructors, which assign no child.
		/// </summary>
		public readonly TSqlPermissionsKeyword @Keyword;
		public const string NodeName = "SinglePermissionKeyword";
		static NodeFactory factory;

		/// <summary>
		/// The nested Serializer reports this constant as its Key.
		/// </summary>
		private const long uniqueKey = 639276723842319270;

		/// <summary>
		/// MemberValidation runs inside the chained argument list, so a null keyword throws
		/// ArgumentNullException before any base constructor runs; on success the keyword passes
		/// through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlSinglePermissionKeyword(TSqlPermissionsKeyword keyword)
			: this(MemberValidation(keyword) ? keyword : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TSqlPermissionsKeyword keyword)
		{
			// Yields the name of the first null member, or null when none is missing; with one
			// member the choice is just "Keyword" or null.
			String memberName =
				(keyword == null) ? "Keyword" :
				null;
			if (memberName != null) { throw new ArgumentNullException(memberName, "TSqlSinglePermissionKeyword must not contain null members."); }
			return true;
		}

		/// <summary>
		/// The int parameter only separates this overload from the validating one; it assigns
		/// without checking and is the constructor the Serializer uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlSinglePermissionKeyword(TSqlPermissionsKeyword keyword, int __filler)
			: base(0)
		{
			this.Keyword = keyword;
		}

		/// <summary>
		/// The location-aware counterpart of the validating constructor; it hands off to the
		/// overload that passes isError as false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlSinglePermissionKeyword(TSqlPermissionsKeyword keyword, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
		{
		}


		[ExcludeFromCodeCoverage]
		protected TSqlSinglePermissionKeyword(ref LocationInfo locationInfo, TSqlPermissionsKeyword keyword)
			: base(ref locationInfo, false)
		{
			this.Keyword = keyword;
		}

		/// <summary>
		/// Passes the caller's isError flag through and assigns no child, so Keyword stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlSinglePermissionKeyword(ref LocationInfo locationInfo, bool isError)
		  : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlSinglePermissionKeyword(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Builds an error node at the given location; Keyword stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlSinglePermissionKeyword(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlSinglePermissionKeyword(PlainAtom node)
		: base(node)
		{
		}


		[ExcludeFromCodeCoverage]
		protected override
		int AstType
		{
			get { return TSqlConstants.SinglePermissionKeyword; }
		}

		[ExcludeFromCodeCoverage]
		protected override
		int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the only valid slot, which matches SlotCount of 1; any other index throws
			// ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(this.Keyword);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override
		int SlotCount
		{
			get { return 1; }
		}

		[ExcludeFromCodeCoverage]
		public static new
		Factory<TSqlSinglePermissionKeyword, Builder> Factory
		{
			// Created on first access and then reused from the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public
		TSqlSinglePermissionKeyword Copy(TSqlPermissionsKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument means keep this node's Keyword, so Copy() duplicates the node and
			// Copy(k) swaps in k; a null argument can never clear the child.
			TSqlSinglePermissionKeyword result = TSqlEmit.Instance.CreateSinglePermissionKeyword(null == keyword ? this.Keyword : keyword);
			// Records the copy relation, using the optional token source.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override
		Compound Replace(ReplacerContext ctx)
		{
			// The context is applied to the child first, and the result becomes the child of a
			// freshly emitted node.
			return TSqlEmit.Instance.CreateSinglePermissionKeyword(ctx.Apply(this.Keyword));
		}

		/// <summary>
		/// Supplies error nodes built from a location or from raw text, and builders seeded from an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory
			: Factory<TSqlSinglePermissionKeyword, Builder>
		{
			protected
			override TSqlSinglePermissionKeyword CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlSinglePermissionKeyword(ref location);
			}

			protected
			override TSqlSinglePermissionKeyword CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlSinglePermissionKeyword(text);
			}

			public override
			Builder CreateBuilder(TSqlSinglePermissionKeyword node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal
		class Serializer
			: CompoundSerializer<TSqlSinglePermissionKeyword>
		{
			public override
			long Key { get { return TSqlSinglePermissionKeyword.uniqueKey; } }

			protected override
			void WriteChildren(TSqlSinglePermissionKeyword node, SerializerContext ctx)
			{
				// Writes the one child; CreateObject must read it back in the same position.
				ctx.Write(node.@Keyword);
			}

			protected override
			TSqlSinglePermissionKeyword CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating constructor, so a null read from the stream is stored as
				// is.
				return new TSqlSinglePermissionKeyword((TSqlPermissionsKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new
		class Builder : CompoundBuilder<TSqlSinglePermissionKeyword>
		{
			/// <summary>
			/// The pending child, which starts as the origin's Keyword when a node is being edited.
			/// </summary>
			TSqlPermissionsKeyword keyword;

			public
			Builder(TSqlSinglePermissionKeyword origin = null) : base(origin)
			{
				if (null != origin)
                {
					this.keyword = origin.Keyword;
                }
			}

			public override
			int TypeId { get { return TSqlConstants.SinglePermissionKeyword; } }

			public
			TSqlPermissionsKeyword Keyword
			{
				get { return this.keyword; }
				set
				{
					// Null is rejected only when there is no origin. With an origin, null is
					// stored, and BuildImpl's call to Copy then keeps the origin's keyword; for
					// example, setting null on a builder made from node N builds a copy holding
					// N.Keyword.
					if (null == this.Origin && null == value) { throw new ArgumentNullException("value", "Keyword value can't be null."); }
					this.keyword = value;
					this.SetModified();
				}
			}

			protected override
			TSqlSinglePermissionKeyword BuildImpl()
			{
				// An edited node is rebuilt through Copy with the pending keyword and the
				// builder's tracker token, so the copy relation is recorded.
				if (null != Origin)
				{
					return Origin.Copy(keyword, CopyTrackerToken);
				}

				try
				{
					return TSqlEmit.Instance.SinglePermissionKeyword(keyword);
				}
				catch (ArgumentNullException ex)
				{
					// A null keyword reaching the emitter raises ArgumentNullException, and
					// GetMissingMemberException turns it into the builder's missing-member error.
					throw GetMissingMemberException(ex);
				}
			}
		}
    }

	/// <summary>
	/// A node with two TSqlKeyword children, Take and Ownership, stored in that order in slots 0
	/// and 1.
	/// </summary>
	public class TSqlTakeOwnerShipPermission
		: TSqlPermissionKeywordValue
	{
		public readonly TSqlKeyword @Take;
		public readonly TSqlKeyword @Ownership;
		public const string NodeName = "TakeOwnerShipPermission";
		static NodeFactory factory;

		/// <summary>
		/// The nested Serializer reports this constant as its Key.
		/// </summary>
		private const long uniqueKey = 639276723842320318;

		[ExcludeFromCodeCoverage]
		internal TSqlTakeOwnerShipPermission(TSqlKeyword take, TSqlKeyword ownership)
			: this(MemberValidation(take, ownership) ? take : null, ownership, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TSqlKeyword take, TSqlKeyword ownership)
		{
			// The checks run in order, so when both members are null the exception names "Take".
			String memberName =
				(take == null) ? "Take" :
				(ownership == null) ? "Ownership" :
				null;
			if (memberName != null) { throw new ArgumentNullException(memberName, "TSqlTakeOwnerShipPermission must not contain null members."); }
			return true;
		}

		/// <summary>
		/// The int parameter only separates this overload from the validating one; it assigns both
		/// children unchecked and is used by the Serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlTakeOwnerShipPermission(TSqlKeyword take, TSqlKeyword ownership, int __filler)
			: base(0)
		{
			this.@Take = take;
			this.@Ownership = ownership;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlTakeOwnerShipPermission(TSqlKeyword take, TSqlKeyword ownership, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(take, ownership) ? take : null, ownership)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlTakeOwnerShipPermission(ref LocationInfo locationInfo, TSqlKeyword take, TSqlKeyword ownership)
			: base(ref locationInfo, false)
		{
			this.@Take = take;
			this.@Ownership = ownership;
		}

		/// <summary>
		/// Assigns no children, so Take and Ownership stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlTakeOwnerShipPermission(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlTakeOwnerShipPermission(Sequence<PlainAtom> text)
		: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlTakeOwnerShipPermission(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlTakeOwnerShipPermission(PlainAtom node)
		: base(node)
		{
		}


		[ExcludeFromCodeCoverage]
		protected override
		int AstType
		{
			get { return TSqlConstants.TakeOwnerShipPermission; }
		}

		[ExcludeFromCodeCoverage]
		protected override
		int GetSlot(int index, ref Slot slot)
		{
			// Slots 0 and 1 map to Take and Ownership; any other index throws ArgumentException,
			// which matches SlotCount of 2.
			switch (index)
			{
				case 0: return slot.Fill(this.@Take);
				case 1: return slot.Fill(this.@Ownership);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override
		int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static new
		Factory<TSqlTakeOwnerShipPermission, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public
		TSqlTakeOwnerShipPermission Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Copy accepts no replacement members, so the result always carries this node's Take
			// and Ownership.
			TSqlTakeOwnerShipPermission result = TSqlEmit.Instance.CreateTakeOwnerShipPermission(Take, Ownership);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override
		Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the context separately, and the results become the
			// children of a freshly emitted node.
			return TSqlEmit.Instance.CreateTakeOwnerShipPermission(ctx.Apply(this.@Take), ctx.Apply(this.@Ownership));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory
			: Factory<TSqlTakeOwnerShipPermission, Builder>
		{
			protected
			override TSqlTakeOwnerShipPermission CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlTakeOwnerShipPermission(ref location);
			}

			protected
			override TSqlTakeOwnerShipPermission CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlTakeOwnerShipPermission(text);
			}

			public override
			Builder CreateBuilder(TSqlTakeOwnerShipPermission node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal
		class Serializer
			: CompoundSerializer<TSqlTakeOwnerShipPermission>
		{
			public override
			long Key { get { return TSqlTakeOwnerShipPermission.uniqueKey; } }

			protected override
			void WriteChildren(TSqlTakeOwnerShipPermission node, SerializerContext ctx)
			{
				// The write order Take then Ownership must match the read order in CreateObject.
				ctx.Write(node.@Take); ctx.Write(node.@Ownership);
			}

			protected override
			TSqlTakeOwnerShipPermission CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read fills take and the
				// second fills ownership.
				return new TSqlTakeOwnerShipPermission((TSqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new
		class Builder : CompoundBuilder<TSqlTakeOwnerShipPermission>
		{
			/// <summary>
			/// The builder holds no member fields of its own; only the origin, if given, feeds
			/// BuildImpl.
			/// </summary>
			public
			Builder(TSqlTakeOwnerShipPermission origin = null) : base(origin)
			{

			}

			public override
			int TypeId { get { return TSqlConstants.TakeOwnerShipPermission; } }

			protected override
			TSqlTakeOwnerShipPermission BuildImpl()
			{
				// With an origin, the node is duplicated through Copy with the builder's tracker
				// token.
				if (null != Origin)
				{
					return Origin.Copy(CopyTrackerToken);
				}

				try
				{
					// Without an origin, only the builder's Comments are passed to the emitter.
					return TSqlEmit.Instance.TakeOwnerShipPermission(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
    }


	/// <summary>
	/// A node with three keyword children: View is an ANSI SqlKeyword, while Change and Tracking
	/// are TSqlKeyword.
	/// </summary>
	public class TSqlViewChangeTrackingPermission
		: TSqlPermissionKeywordValue
	{
		public readonly SqlKeyword @View;
		public readonly TSqlKeyword @Change;
		public readonly TSqlKeyword @Tracking;
		public const string NodeName = "ViewChangeTrackingPermission";
		static NodeFactory factory;

		/// <summary>
		/// The nested Serializer reports this constant as its Key.
		/// </summary>
		private const long uniqueKey = 639276723842321490;

		[ExcludeFromCodeCoverage]
		internal TSqlViewChangeTrackingPermission(SqlKeyword view, TSqlKeyword change, TSqlKeyword tracking)
			: this(MemberValidation(view, change, tracking) ? view : null, change, tracking, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword view, TSqlKeyword change, TSqlKeyword tracking)
		{
			// The checks run in the order View, Change, Tracking, and the first null one is named
			// in the exception.
			String memberName =
				(view == null) ? "View" :
				(change == null) ? "Change" :
				(tracking == null) ? "Tracking" :
				null;
			if (memberName != null) { throw new ArgumentNullException(memberName, "TSqlViewChangeTrackingPermission must not contain null members."); }
			return true;
		}

		/// <summary>
		/// The int parameter only separates this overload from the validating one; it assigns the
		/// three children unchecked and is used by the Serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlViewChangeTrackingPermission(SqlKeyword view, TSqlKeyword change, TSqlKeyword tracking, int __filler)
			: base(0)
		{
			this.@View = view;
			this.@Change = change;
			this.@Tracking = tracking;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlViewChangeTrackingPermission(SqlKeyword view, TSqlKeyword change, TSqlKeyword tracking, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(view, change, tracking) ? view : null, change, tracking)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlViewChangeTrackingPermission(ref LocationInfo locationInfo, SqlKeyword view, TSqlKeyword change, TSqlKeyword tracking)
			: base(ref locationInfo, false)
		{
			this.@View = view;
			this.@Change = change;
			this.@Tracking = tracking;
		}

		/// <summary>
		/// Assigns no children, so all three fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlViewChangeTrackingPermission(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlViewChangeTrackingPermission(Sequence<PlainAtom> text)
		: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlViewChangeTrackingPermission(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlViewChangeTrackingPermission(PlainAtom node)
		: base(node)
		{
		}


		[ExcludeFromCodeCoverage]
		protected override
		int AstType
		{
			get { return TSqlConstants.ViewChangeTrackingPermission; }
		}

		[ExcludeFromCodeCoverage]
		protected override
		int GetSlot(int index, ref Slot slot)
		{
			// Slots 0 to 2 map to View, Change and Tracking; any other index throws
			// ArgumentException, which matches SlotCount of 3.
			switch (index)
			{
				case 0: return slot.Fill(this.@View);
				case 1: return slot.Fill(this.@Change);
				case 2: return slot.Fill(this.@Tracking);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override
		int SlotCount
		{
			get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		public static new
		Factory<TSqlViewChangeTrackingPermission, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public
		TSqlViewChangeTrackingPermission Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Copy takes no replacement members, so the result holds this node's three children.
			TSqlViewChangeTrackingPermission result = TSqlEmit.Instance.CreateViewChangeTrackingPermission(View, Change, Tracking);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override
		Compound Replace(ReplacerContext ctx)
		{
			// The context is applied to each child in slot order before the new node is emitted.
			return TSqlEmit.Instance.CreateViewChangeTrackingPermission(ctx.Apply(this.@View), ctx.Apply(this.@Change), ctx.Apply(this.@Tracking));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory
			: Factory<TSqlViewChangeTrackingPermission, Builder>
		{
			protected
			override TSqlViewChangeTrackingPermission CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlViewChangeTrackingPermission(ref location);
			}

			protected
			override TSqlViewChangeTrackingPermission CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlViewChangeTrackingPermission(text);
			}

			public override
			Builder CreateBuilder(TSqlViewChangeTrackingPermission node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal
		class Serializer
			: CompoundSerializer<TSqlViewChangeTrackingPermission>
		{
			public override
			long Key { get { return TSqlViewChangeTrackingPermission.uniqueKey; } }

			protected override
			void WriteChildren(TSqlViewChangeTrackingPermission node, SerializerContext ctx)
			{
				// The write order View, Change, Tracking must match the read order in
				// CreateObject.
				ctx.Write(node.@View); ctx.Write(node.@Change); ctx.Write(node.@Tracking);
			}

			protected override
			TSqlViewChangeTrackingPermission CreateObject(SerializerContext ctx)
			{
				// The reads fill the arguments left to right; the first is cast to SqlKeyword and
				// the others to TSqlKeyword, so a stream written in another order fails these
				// casts with InvalidCastException.
				return new TSqlViewChangeTrackingPermission((SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new
		class Builder : CompoundBuilder<TSqlViewChangeTrackingPermission>
		{
			/// <summary>
			/// The builder keeps only the origin; it has no member fields to edit.
			/// </summary>
			public
			Builder(TSqlViewChangeTrackingPermission origin = null) : base(origin)
			{

			}

			public override
			int TypeId { get { return TSqlConstants.ViewChangeTrackingPermission; } }

			protected override
			TSqlViewChangeTrackingPermission BuildImpl()
			{
				// With an origin, the node is duplicated through Copy with the builder's tracker
				// token.
				if (null != Origin)
				{
					return Origin.Copy(CopyTrackerToken);
				}

				try
				{
					// Without an origin, only the builder's Comments are passed to the emitter,
					// and an ArgumentNullException from it is turned into a missing-member error.
					return TSqlEmit.Instance.ViewChangeTrackingPermission(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
