namespace Miberia.Transact.Sql.Ast {
	using System;
	using Zenletia.Common.AST;
	using System.ComponentModel.Composition;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	using Tools = Zenletia.Common.Tools;

	/// <summary>
	///   Represents a &lt;query store number transact SQL term&gt;.
	/// </summary>
	public class TSqlQueryStoreNumber : TSqlCompound, ITSqlQueryStoreOptionList {
		/// <summary>
		///   The name of this node in its textual form.
		/// </summary>
		public const string NodeName = "QueryStoreNumber";

		/// <summary>A reference to the actual node factory implementation.</summary>
		private static NodeFactory factory;

		/// <summary>
		///   The Keyword node. Cannot be null.
		/// </summary>
		public readonly SqlName Keyword;

		/// <summary>
		///   Precomputed object unique identifier.
		/// </summary>
		private const long uniqueKey = 639276723841966922L;

		/// <summary>
		///   Creates a new instance of the <see cref="TSqlQueryStoreNumber"/> class.
		/// </summary>
		///
		/// <param name="keyword">
		///   The Keyword node.
		/// </param>
		///
		/// <exception cref="ArgumentNullException">
		///   If any of the node's members is <c>null</c>.
		/// </exception>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlQueryStoreNumber(SqlName keyword)
			: this(MemberValidation(keyword) ? keyword : null, 0)
		{
		}

		/// <summary>
		///  Enforces preconditions before constructing a new <see cref="TSqlQueryStoreNumber" />.
		/// </summary>
		///
		/// <exception cref="ArgumentNullException">
		///  If any of the node's members is <c>null</c>.
		/// </exception>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName keyword)
		{
			// Picks the name of the first null member, so the exception reports a single parameter
			// even if several are missing.
			var paramName =
				null == keyword ? "Keyword" : null;
			if (paramName != null)
				throw new ArgumentNullException(
					paramName,
					"TSqlQueryStoreNumber must not contain null members."
				);
			// Always returns true when it returns at all. The chaining constructor uses it inside
			// a conditional so that validation runs before the base constructor.
			return true;
		}

		/// <summary>
		///   Creates a new instance of the <see cref="TSqlQueryStoreNumber"/> class.
		/// </summary>
		///
		/// <param name="keyword">
		///   The Keyword node.
		/// </param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlQueryStoreNumber(SqlName keyword, int __filler)
			: base(0)
		{
			// No null check is made here. This constructor trusts its caller and is used by the
			// deserializer and by the validating overload.
			this.Keyword = keyword;
		}

		/// <summary>
		///   Creates a new instance of the <see cref="TSqlQueryStoreNumber"/> class.
		/// </summary>
		///
		/// <param name="keyword">
		///   The Keyword node.
		/// </param>
		/// <param name="locationInfo">
		///   Node location information. Cannot be <c>null</c>.
		/// </param>
		///
		/// <exception cref="ArgumentNullException">
		///   If any of the node's members is <c>null</c>.
		/// </exception>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlQueryStoreNumber(SqlName keyword, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
		{
		}

		/// <summary>
		///   Creates a new instance of the <see cref="TSqlQueryStoreNumber"/> class.
		/// </summary>
		///
		/// <param name="keyword">
		///   The Keyword node.
		/// </param>
		/// <param name="locationInfo">
		///   Node location information. Cannot be <c>null</c>.
		/// </param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlQueryStoreNumber(ref LocationInfo locationInfo, SqlName keyword)
			: base(ref locationInfo, false)
		{
			// No validation is done here. The internal overload runs MemberValidation before
			// chaining to this constructor.
			this.Keyword = keyword;
		}
		/// <summary>
		///   Creates a new instance of the <see cref="TSqlQueryStoreNumber" /> class.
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
		protected TSqlQueryStoreNumber(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		/// <summary>
		///   Initializes a new instance of the <see cref="TSqlQueryStoreNumber" /> class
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
		protected internal TSqlQueryStoreNumber(Sequence<PlainAtom> text) : base(text) { }
		/// <summary>
		///   Initializes a new instance of the <see cref="TSqlQueryStoreNumber" /> class
		///   representing an errnoeus node.
		/// </summary>
		///
		/// <param name="locationInfo">The location information for the node.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlQueryStoreNumber(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		/// <summary>
		///   Initializes a new instance of the <see cref="TSqlQueryStoreNumber" /> class
		///   representing an erroneous node.
		/// </summary>
		/// <param name="node">The erroneous node's content.</param>
		/// <exception cref="ArgumentNullException"><paramref name="node" /> is <c>null</c>.</exception>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlQueryStoreNumber(PlainAtom node) : base(node) { }

		/// <summary>
		///   Gets the AST node type.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				// This type id must match the one reported by Builder.TypeId, so the node and its
				// builder agree on kind.
				return TSqlConstants.QueryStoreNumber;
			}
		}

		/// <summary>
		///   Gets the count slots of the node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				// Must equal the number of cases handled by GetSlot. Index 0 is the only valid
				// slot.
				return 1;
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
					// Keyword is never null on a validly built node, so the slot is filled
					// directly with no Option handling.
					return slot.Fill(this.Keyword);
				default:
					// Any index outside 0..SlotCount-1 is a caller error and is rejected rather
					// than ignored.
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		///   The default node factory.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlQueryStoreNumber, Builder> Factory {
			get {
				// The factory is created lazily with no locking. Concurrent first access may
				// create two instances, and one of them wins.
				if (factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}

		/// <summary>
		/// Passing a null keyword keeps the current one, so a null argument can never clear a
		/// member. The copy is built through TSqlEmit and linked to this node for copy tracking.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlQueryStoreNumber Copy(SqlName keyword = null, Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
			var target = TSqlEmit.Instance
				.CreateQueryStoreNumber(
					keyword ?? this.Keyword);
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
			// Each child is run through the replacer, and a fresh node is built from the results.
			return TSqlEmit.Instance
				.CreateQueryStoreNumber(
					ctx.Apply(this.Keyword));
		}

		/// <summary>
		///   Default factory class for <see cref="TSqlQueryStoreNumber" />
		///   instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlQueryStoreNumber, Builder> {
			/// <summary>
			///   Creates a new erroneous object instance.
			/// </summary>
			///
			/// <param name="location">The location information of the node.</param>
			protected override TSqlQueryStoreNumber CreateErrorNode(ref LocationInfo location) {
				return new TSqlQueryStoreNumber(ref location);
			}

			/// <summary>
			///   Creates a new erroneous object instance.
			/// </summary>
			///
			/// <param name="text">The erroneous content.</param>
			protected override TSqlQueryStoreNumber CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlQueryStoreNumber(text);
			}

			/// <summary>
			/// The builder is seeded from the node, so building without changes goes through Copy.
			/// </summary>
			public override Builder CreateBuilder(TSqlQueryStoreNumber node) {
				return new Builder(node);
			}
		}

		/// <summary>
		///   Serializer delegate for <see cref="TSqlQueryStoreNumber" /> instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlQueryStoreNumber> {
			/// <summary>
			///   Gets the unique key used for the class identity at (de)serialization operations.
			/// </summary>
			public override long Key {
				// This key identifies the type in serialized streams. Changing it makes previously
				// written data unreadable as this type.
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(TSqlQueryStoreNumber node, SerializerContext ctx) {
				ctx.Write(node.Keyword);
			}

			protected override TSqlQueryStoreNumber CreateObject(SerializerContext ctx) {
				// Uses the non-validating constructor, so a null read from the stream is not
				// rejected here.
				return new TSqlQueryStoreNumber((SqlName)ctx.Read(), 0);
			}
		}

		/// <summary>
		///   Utility class for building <see cref = "TSqlQueryStoreNumber" /> instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlQueryStoreNumber> {
			private BaseBuilder.Member<SqlName> keyword;

			public Builder(TSqlQueryStoreNumber origin = null)
				: base(origin) {
				if (origin == null)
					return;
				// Starts from the origin's keyword so that an untouched builder reproduces it.
				this.keyword.Value = origin.Keyword;
			}

			public override int TypeId {
				get {
					return TSqlConstants.QueryStoreNumber;
				}
			}

			public SqlName Keyword {
				get { return this.keyword.Value; }
				// Null is rejected immediately rather than at build time. SetValue also receives
				// the builder, presumably to record the change.
				set { this.keyword.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Keyword value can't be null."), this); }
			}

			public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return base.GetBuilder(factory, ref this.keyword);
			}

			public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
				this.keyword.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetKeywordSlot() {
				return CreateMemberProxy(this, _ => ref _.keyword);
			}

			protected override TSqlQueryStoreNumber BuildImpl() {
				// With an origin, the build becomes a Copy using the current member value.
				// Otherwise a new node is created.
				if (this.Origin != null)
					return this.Origin.Copy(
						this.keyword.GetValue(),
						CopyTrackerToken);

				try {
					return TSqlEmit.Instance.QueryStoreNumber(
							this.keyword.GetValue()
						);
				} catch (ArgumentNullException e) {
					// A missing required member shows up as ArgumentNullException from node
					// creation. It is turned into the builder's missing-member error.
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
