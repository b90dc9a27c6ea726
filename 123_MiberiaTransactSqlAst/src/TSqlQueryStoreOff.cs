namespace Miberia.Transact.Sql.Ast {
	using System;
	using Zenletia.Common.AST;
	using System.ComponentModel.Composition;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	using Tools = Zenletia.Common.Tools;

	/// <summary>
	///   Represents a &lt;query store off transact SQL term&gt;.
	/// </summary>
	public class TSqlQueryStoreOff : TSqlCompound, ITSqlQueryStoreOption {
		/// <summary>
		///   The name of this node in its textual form.
		/// </summary>
		public const string NodeName = "QueryStoreOff";

		/// <summary>A reference to the actual node factory implementation.</summary>
		private static NodeFactory factory;

		/// <summary>
		///   The Equal node. Cannot be null.
		/// </summary>
		public readonly SqlOperator Equal;

		/// <summary>
		///   The Off node. Cannot be null.
		/// </summary>
		public readonly SqlKeyword Off;

		/// <summary>
		///   The Forced node. Can be empty (<see cref = "Option{T}.Empty">Option.Empty</see>) but not <c>null</c>.
		/// </summary>
		public readonly Option<TSqlKeyword> Forced;

		/// <summary>
		///   Precomputed object unique identifier.
		/// </summary>
		private const long uniqueKey = 639276723841968901L;

		/// <summary>
		///   Creates a new instance of the <see cref="TSqlQueryStoreOff"/> class.
		/// </summary>
		///
		/// <param name="equal">
		///   The Equal node.
		/// </param>
		/// <param name="off">
		///   The Off node.
		/// </param>
		/// <param name="forced">
		///   The Forced node.
		/// </param>
		///
		/// <exception cref="ArgumentNullException">
		///   If any of the node's members is <c>null</c>.
		/// </exception>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlQueryStoreOff(SqlOperator equal, SqlKeyword off, Option<TSqlKeyword> forced)
			: this(MemberValidation(equal, off) ? equal : null, off, forced, 0)
		{
		}

		/// <summary>
		///  Enforces preconditions before constructing a new <see cref="TSqlQueryStoreOff" />.
		/// </summary>
		///
		/// <exception cref="ArgumentNullException">
		///  If any of the node's members is <c>null</c>.
		/// </exception>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlOperator equal, SqlKeyword off)
		{
			// Only Equal and Off are required. Forced is an Option, and being empty is its valid
			// "absent" state.
			var paramName =
				null == equal ? "Equal" : null == off ? "Off" : null;
			if (paramName != null)
				throw new ArgumentNullException(
					paramName,
					"TSqlQueryStoreOff must not contain null members."
				);
			return true;
		}

		/// <summary>
		///   Creates a new instance of the <see cref="TSqlQueryStoreOff"/> class.
		/// </summary>
		///
		/// <param name="equal">
		///   The Equal node.
		/// </param>
		/// <param name="off">
		///   The Off node.
		/// </param>
		/// <param name="forced">
		///   The Forced node.
		/// </param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlQueryStoreOff(SqlOperator equal, SqlKeyword off, Option<TSqlKeyword> forced, int __filler)
			: base(0)
		{
			// Stores the members without checks. Both the deserializer and the validating overload
			// rely on this.
			this.Equal = equal;
			this.Off = off;
			this.Forced = forced;
		}

		/// <summary>
		///   Creates a new instance of the <see cref="TSqlQueryStoreOff"/> class.
		/// </summary>
		///
		/// <param name="equal">
		///   The Equal node.
		/// </param>
		/// <param name="off">
		///   The Off node.
		/// </param>
		/// <param name="forced">
		///   The Forced node.
		/// </param>
		/// <param name="locationInfo">
		///   Node location information. Cannot be <c>null</c>.
		/// </param>
		///
		/// <exception cref="ArgumentNullException">
		///   If any of the node's members is <c>null</c>.
		/// </exception>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlQueryStoreOff(SqlOperator equal, SqlKeyword off, Option<TSqlKeyword> forced, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(equal, off) ? equal : null, off, forced)
		{
		}

		/// <summary>
		///   Creates a new instance of the <see cref="TSqlQueryStoreOff"/> class.
		/// </summary>
		///
		/// <param name="equal">
		///   The Equal node.
		/// </param>
		/// <param name="off">
		///   The Off node.
		/// </param>
		/// <param name="forced">
		///   The Forced node.
		/// </param>
		/// <param name="locationInfo">
		///   Node location information. Cannot be <c>null</c>.
		/// </param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlQueryStoreOff(ref LocationInfo locationInfo, SqlOperator equal, SqlKeyword off, Option<TSqlKeyword> forced)
			: base(ref locationInfo, false)
		{
			// No validation is done here. The internal overload runs MemberValidation first.
			this.Equal = equal;
			this.Off = off;
			this.Forced = forced;
		}
		/// <summary>
		///   Creates a new instance of the <see cref="TSqlQueryStoreOff" /> class.
		/// </summary>
		///
		/// <param name="locationInfo">The location information of the node.</param>
		/// <param name="isError">
		///   Value indicating whether the instance represents an erroneous node.
		/// </param>
		///
		/// <exception cref="ArgumentNullException">
		///   <paramref name="locationInfo" /> is <c>null</c>.
		/// </exception>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlQueryStoreOff(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		/// <summary>
		///   Initializes a new instance of the <see cref="TSqlQueryStoreOff" /> class
		///   representing an errnoeus node.
		/// </summary>
		///
		/// <param name="text">
		///   The node contents as a collection of <see cref="PlainAtom"/>, representing
		///   interpreted  text and whitespace trivia. Cannot be <c>null</c> or empty.
		/// </param>
		///
		/// <exception cref="ArgumentNullException">
		///   <paramref name="text" /> is <c>null</c>.
		/// </exception>
		/// <exception cref="ArgumentException"><paramref name="text" /> is empty.</exception>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlQueryStoreOff(Sequence<PlainAtom> text) : base(text) { }
		/// <summary>
		///   Initializes a new instance of the <see cref="TSqlQueryStoreOff" /> class
		///   representing an errnoeus node.
		/// </summary>
		///
		/// <param name="locationInfo">The location information for the node.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlQueryStoreOff(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		/// <summary>
		///   Initializes a new instance of the <see cref="TSqlQueryStoreOff" /> class
		///   representing an erroneous node.
		/// </summary>
		/// <param name="node">The erroneous node's content.</param>
		/// <exception cref="ArgumentNullException"><paramref name="node" /> is <c>null</c>.</exception>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlQueryStoreOff(PlainAtom node) : base(node) { }

		/// <summary>
		///   Gets the AST node type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				// This must match Builder.TypeId.
				return TSqlConstants.QueryStoreOff;
			}
		}

		/// <summary>
		///   Gets the count slots of the node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				// Slots are ordered Equal, Off, Forced. Must equal the number of cases handled by
				// GetSlot.
				return 3;
			}
		}

		/// <summary>
		///   Fills the slot at the specified index.
		/// </summary>
		///
		/// <param name="index">The index of the slot.</param>
		/// <param name="slot">A <see cref="Slot" /> indicating the index of the slot.</param>
		///
		/// <exception cref="ArgumentException">
		///   The <paramref name="index" /> is out of bounds.
		/// </exception>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:
					return slot.Fill(this.Equal);
				case 1:
					return slot.Fill(this.Off);
				case 2:
					// An empty Forced fills the slot through Option, not with a node.
					return this.Forced.Fill(ref slot);
				default:
					// Indexes outside 0..2 are rejected.
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		///   The default node factory.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlQueryStoreOff, Builder> Factory {
			get {
				// The factory is created lazily with no locking, so concurrent first access may
				// create it twice.
				if (factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}

		/// <summary>
		/// The tri-state forced argument works as follows: null keeps the existing Forced, true
		/// sets a new Forced keyword, and false clears it to Empty. Equal and Off are always
		/// carried over unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlQueryStoreOff Copy(bool? forced = default(bool?), Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
			var target = TSqlEmit.Instance
				.CreateQueryStoreOff(
					this.Equal,
					this.Off,
					!forced.HasValue ? 
						this.Forced :
						(forced.Value ?
							(Option<TSqlKeyword>)(TSqlKeyword)Keyword.Forced :
							Option<TSqlKeyword>.Empty)
					);
			base.TrackCopy(target, trackerTokenSource);
			return target;
		}

		/// <summary>
		///   Visits the node to apply a replacement.
		/// </summary>
		///
		/// <param name="ctx">The visit context.</param>
		///
		/// <returns>
		///   The new replacement node, or <c>null</c> if this node has been removed.
		/// </returns>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Tools.ReplacerContext ctx) {
			// Replacement is applied to every child, including the optional Forced.
			return TSqlEmit.Instance
				.CreateQueryStoreOff(
					ctx.Apply(this.Equal),
					ctx.Apply(this.Off),
					ctx.Apply(this.Forced));
		}

		/// <summary>
		///   Default factory class for <see cref="TSqlQueryStoreOff" />
		///   instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlQueryStoreOff, Builder> {
			/// <summary>
			///   Creates a new erroneous object instance.
			/// </summary>
			///
			/// <param name="location">The location information of the node.</param>
			protected override TSqlQueryStoreOff CreateErrorNode(ref LocationInfo location) {
				return new TSqlQueryStoreOff(ref location);
			}

			/// <summary>
			///   Creates a new erroneous object instance.
			/// </summary>
			///
			/// <param name="text">The erroneous content.</param>
			protected override TSqlQueryStoreOff CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlQueryStoreOff(text);
			}

			public override Builder CreateBuilder(TSqlQueryStoreOff node) {
				return new Builder(node);
			}
		}

		/// <summary>
		///   Serializer delegate for <see cref="TSqlQueryStoreOff" /> instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlQueryStoreOff> {
			/// <summary>
			///   Gets the unique key used for the class identity at (de)serialization operations.
			/// </summary>
			public override long Key {
				// This serialization identity key must stay stable for stored data to round-trip.
				get { return uniqueKey; }
			}

			/// <summary>
			/// The order Equal, Off, Forced must mirror CreateObject.
			/// </summary>
			protected override void WriteChildren(TSqlQueryStoreOff node, SerializerContext ctx) {
				ctx.Write(node.Equal);
				ctx.Write(node.Off);
				// Forced writes itself, so its empty state is preserved.
				node.Forced.Serialize(ctx);
			}

			protected override TSqlQueryStoreOff CreateObject(SerializerContext ctx) {
				// Arguments are evaluated left to right, which keeps the reads in the same order
				// as the writes. The constructor used performs no validation.
				return new TSqlQueryStoreOff((SqlOperator)ctx.Read(),(SqlKeyword)ctx.Read(), Option<TSqlKeyword>.Read(ctx), 0);
			}
		}

		/// <summary>
		///   Utility class for building <see cref = "TSqlQueryStoreOff" /> instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlQueryStoreOff> {
			/// <summary>
			/// A null value means "unspecified". On an origin-based build this keeps the origin's
			/// Forced.
			/// </summary>
			private bool? forced;

			public Builder(TSqlQueryStoreOff origin = null)
				: base(origin) {
				if (origin == null)
					return;
				// Only a present Forced sets the flag to true. An empty one leaves it null, which
				// Copy treats as keeping the origin's value.
				if (origin.Forced.HasValue) {
					this.forced = origin.Forced.HasValue;
				}
			}

			public override int TypeId {
				get {
					return TSqlConstants.QueryStoreOff;
				}
			}

			public bool? Forced {
				get { return this.forced; }
				// Marks the builder as modified so that the change is taken into account when
				// building.
				set { this.forced = value; base.SetModified(); }
			}

			protected override TSqlQueryStoreOff BuildImpl() {
				// With an origin, the tri-state flag is handed to Copy. Equal and Off always come
				// from the origin.
				if (this.Origin != null)
					return this.Origin.Copy(
						this.forced,
						CopyTrackerToken);

				try {
					// Without an origin, only the flag and comments are passed. TSqlEmit supplies
					// the remaining parts.
					return TSqlEmit.Instance.QueryStoreOff(
							this.forced,
							this.Comments
						);
				} catch (ArgumentNullException e) {
					// An ArgumentNullException from creation is reported as the builder's
					// missing-member error.
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
