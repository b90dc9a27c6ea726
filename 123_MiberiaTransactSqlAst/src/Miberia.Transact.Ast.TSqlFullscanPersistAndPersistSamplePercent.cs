/*
 * Two immutable syntax-tree nodes for a statistics option: TSqlFullscanPersist holds a required
 * keyword and an optional TSqlPersistSamplePercent child. TSqlPersistSamplePercent holds an
 * optional comma, a keyword, an equals operator and an on/off keyword. Each node exposes its
 * children through numbered slots, and a nested Serializer writes and reads those children in the
 * same order. A nested Builder edits a node by calling Copy when it was seeded from an existing
 * node, or creates one through TSqlEmit when built from scratch. Validating constructors throw
 * ArgumentNullException for a null required member, and the builders turn that into their
 * missing-member exception.
 */
namespace Miberia.Transact.Sql.Ast {
	/// <summary>A syntax element. Represents the restriction for the FULLSCAN | SAMPLE number [ PERCENT | ROWS ] clause. For more information, see UPDATE STATISTICS (Transact-SQL).</summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class TSqlFullscanPersist : Miberia.Transact.Sql.Ast.TSqlUpdateStatisticsWithValue {
		/// <summary>
		/// Required child held in slot 0; the validating constructors reject null here, but the
		/// unvalidated and error-node constructors do not.
		/// </summary>
		public readonly Miberia.Transact.Sql.Ast.TSqlKeyword Fullscan;
		/// <summary>
		/// Optional child held in slot 1; an empty Option is allowed and is never validated.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent> PersistSample;
		/// <summary>
		/// Declared with new because it hides the base node's NodeName constant of the same name.
		/// </summary>
		public new const string NodeName = "FullscanPersist";
		/// <summary>
		/// Created on first read of the Factory property and reused afterwards.
		/// </summary>
		private static Miberia.Transact.Sql.Ast.TSqlFullscanPersist.NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723842662080;
		/// <summary>
		/// Validation has to run inside the constructor initializer, since no statement can run
		/// before : this(...). MemberValidation either throws or returns true, so the conditional
		/// always passes fullscan through unchanged.
		/// </summary>
		internal TSqlFullscanPersist(Miberia.Transact.Sql.Ast.TSqlKeyword fullscan, Zenletia.Common.AST.Option<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent> persistSample) : this(Miberia.Transact.Sql.Ast.TSqlFullscanPersist.MemberValidation(fullscan) ? fullscan : null, persistSample, 0) {
		}
		/// <summary>
		/// Returns bool only so it can be used inside an initializer expression; the exception's
		/// parameter name is the member name "Fullscan".
		/// </summary>
		private static bool MemberValidation(Miberia.Transact.Sql.Ast.TSqlKeyword fullscan) {
			string missing = (fullscan == null ? "Fullscan" : null);
			if (missing != null) {
				throw new System.ArgumentNullException(missing, "TSqlFullscanPersist must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The unused __filler argument sets this overload apart from the validating one with the
		/// same first two parameters; the serializer uses it to rebuild nodes without validation.
		/// </summary>
		protected TSqlFullscanPersist(Miberia.Transact.Sql.Ast.TSqlKeyword fullscan, Zenletia.Common.AST.Option<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent> persistSample, int __filler) : base(0) {
			this.Fullscan = fullscan;
			this.PersistSample = persistSample;
		}
		/// <summary>
		/// Location-aware counterpart of the validating constructor; it validates the same way
		/// before delegating.
		/// </summary>
		internal TSqlFullscanPersist(Miberia.Transact.Sql.Ast.TSqlKeyword fullscan, Zenletia.Common.AST.Option<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent> persistSample, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, Miberia.Transact.Sql.Ast.TSqlFullscanPersist.MemberValidation(fullscan) ? fullscan : null, persistSample) {
		}
		/// <summary>
		/// Passes false as the base isError flag, so this is a regular, non-error node carrying
		/// source location.
		/// </summary>
		protected TSqlFullscanPersist(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.Transact.Sql.Ast.TSqlKeyword fullscan, Zenletia.Common.AST.Option<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent> persistSample) : base(ref locationInfo, false) {
			this.Fullscan = fullscan;
			this.PersistSample = persistSample;
		}
		/// <summary>
		/// Leaves both members unset; it serves subclasses that build error nodes.
		/// </summary>
		protected TSqlFullscanPersist(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}
		/// <summary>
		/// Error-node form built from raw text; NodeFactory uses it when a clause could not be
		/// parsed into members.
		/// </summary>
		protected internal TSqlFullscanPersist(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
		}
		/// <summary>
		/// Passes true as isError; NodeFactory.CreateErrorNode uses this for a location-only error
		/// node.
		/// </summary>
		protected internal TSqlFullscanPersist(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		protected TSqlFullscanPersist(Zenletia.Common.AST.PlainAtom node) : base(node) {
		}
		protected override int AstType {
			get {
				return Miberia.Transact.Sql.Ast.TSqlConstants.FullscanPersist;
			}
		}
		/// <summary>
		/// Maps slot indexes to children: 0 is Fullscan and 1 is PersistSample, which matches
		/// SlotCount of 2 and the serializer order. Any other index, for example 2, throws
		/// ArgumentException, so adding a child means changing all three places together.
		/// </summary>
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
			if (index == 0) {
				return slot.Fill(this.Fullscan);
			}
			if (index == 1) {
				// The Option fills the slot itself, so an absent sample clause is handled without
				// a null check here.
				return this.PersistSample.Fill(ref slot);
			}
			throw new System.ArgumentException("Index out of bounds");
		}
		protected override int SlotCount {
			get {
				return 2;
			}
		}
		/// <summary>
		/// Lazily creates the shared NodeFactory, which supplies error nodes and builders for this
		/// type.
		/// </summary>
		public static Zenletia.Common.AST.Factory<Miberia.Transact.Sql.Ast.TSqlFullscanPersist, Miberia.Transact.Sql.Ast.TSqlFullscanPersist.Builder> Factory {
			get {
				return (Miberia.Transact.Sql.Ast.TSqlFullscanPersist.factory ?? (Miberia.Transact.Sql.Ast.TSqlFullscanPersist.factory = new Miberia.Transact.Sql.Ast.TSqlFullscanPersist.NodeFactory()));
			}
		}
		/// <summary>Creates a copy of this AST with the indicated replacements.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Miberia.Transact.Sql.Ast.TSqlFullscanPersist Copy(System.Nullable<Zenletia.Common.AST.Option<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent>> persistSample = default(System.Nullable<Zenletia.Common.AST.Option<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent>>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource)) {
			// Fullscan cannot be replaced through Copy. A null persistSample keeps the current
			// child, while any non-null Option replaces it, so passing an empty Option drops the
			// clause.
			Miberia.Transact.Sql.Ast.TSqlFullscanPersist copy = Miberia.Transact.Sql.Ast.TSqlEmit.Instance.CreateFullscanPersist(this.Fullscan, ((persistSample == null) ? this.PersistSample : persistSample.Value));
			// Records the copy against this node with the given token source so the link to the
			// original can be followed later.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			// Rebuilds the node from both children after the replacer context has been applied to
			// each one, which lets a replacement anywhere below produce a new parent.
			return Miberia.Transact.Sql.Ast.TSqlEmit.Instance.CreateFullscanPersist(ctx.Apply<Miberia.Transact.Sql.Ast.TSqlKeyword>(this.Fullscan), ctx.Apply<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent>(this.PersistSample));
		}
		/// <summary>Factory that produces TSqlFullscanPersist objects.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<Miberia.Transact.Sql.Ast.TSqlFullscanPersist, Miberia.Transact.Sql.Ast.TSqlFullscanPersist.Builder> {
			/// <summary>
			/// Used when only a source location is known; it produces a node flagged as an error
			/// and has no members.
			/// </summary>
			protected override Miberia.Transact.Sql.Ast.TSqlFullscanPersist CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
				return new Miberia.Transact.Sql.Ast.TSqlFullscanPersist(ref location);
			}
			protected override Miberia.Transact.Sql.Ast.TSqlFullscanPersist CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
				return new Miberia.Transact.Sql.Ast.TSqlFullscanPersist(text);
			}
			public override Miberia.Transact.Sql.Ast.TSqlFullscanPersist.Builder CreateBuilder(Miberia.Transact.Sql.Ast.TSqlFullscanPersist node) {
				return new Miberia.Transact.Sql.Ast.TSqlFullscanPersist.Builder(node);
			}
		}
		/// <summary>An serialization delegate for TSqlFullscanPersist.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.Transact.Sql.Ast.TSqlFullscanPersist> {
			/// <summary>
			/// The serialized stream uses this key to choose this delegate when reading.
			/// </summary>
			public override long Key {
				get {
					return Miberia.Transact.Sql.Ast.TSqlFullscanPersist.uniqueKey;
				}
			}
			/// <summary>
			/// Writes Fullscan and then PersistSample; CreateObject must read them back in exactly
			/// this order.
			/// </summary>
			protected override void WriteChildren(Miberia.Transact.Sql.Ast.TSqlFullscanPersist node, Zenletia.Common.Serialization.SerializerContext ctx) {
				ctx.Write<Miberia.Transact.Sql.Ast.TSqlKeyword>(node.Fullscan);
				node.PersistSample.Serialize(ctx);
			}
			protected override Miberia.Transact.Sql.Ast.TSqlFullscanPersist CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				// Reads in write order and uses the __filler constructor, so a stored node is
				// restored without null validation.
				return new Miberia.Transact.Sql.Ast.TSqlFullscanPersist(((Miberia.Transact.Sql.Ast.TSqlKeyword) (ctx.Read())), Zenletia.Common.AST.Option<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent>.Read(ctx), 0);
			}
		}
		/// <summary>A node builder for the TSqlFullscanPersist class.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.Transact.Sql.Ast.TSqlFullscanPersist> {
			/// <summary>
			/// Holds either a finished child value or a nested builder for it; BuildImpl prefers
			/// the builder.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent> persistSample;
			/// <summary>
			/// Seeds the sample child from origin only when origin has one. Fullscan is not stored
			/// in the builder: Copy takes it from Origin, and TSqlEmit supplies it when there is no
			/// origin.
			/// </summary>
			public Builder(Miberia.Transact.Sql.Ast.TSqlFullscanPersist origin = default(Miberia.Transact.Sql.Ast.TSqlFullscanPersist)) : base(origin) {
				if ((origin != null)) {
					if (origin.PersistSample.HasValue) {
						this.persistSample.Value = origin.PersistSample.Value;
					}
				}
			}
			public override int TypeId {
				get {
					return Miberia.Transact.Sql.Ast.TSqlConstants.FullscanPersist;
				}
			}
			/// <summary>Unordered member.</summary>
			public Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent PersistSample {
				get {
					return (this.persistSample).Value;
				}
				set {
					(this.persistSample).SetValue(value, this);
				}
			}
			/// <summary>
			/// Gets or creates a nested builder for the sample child through the given factory and
			/// stores it in the persistSample member, so later edits to it appear in BuildImpl.
			/// </summary>
			public TBuilder GetPersistSampleBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder) (this)).GetBuilder<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent, TNode, TBuilder>(factory, ref this.persistSample);
			}
			public void SetPersistSampleBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent {
				(this.persistSample).SetBuilder(builder, this);
			}
			/// <summary>
			/// The lambda returns the field by reference, so the proxy reads and writes this
			/// builder's own member rather than a copy.
			/// </summary>
			public Zenletia.Common.AST.MemberProxy<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent> GetPersistSampleSlot() {
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Miberia.Transact.Sql.Ast.TSqlFullscanPersist.Builder, Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent>(this, (Miberia.Transact.Sql.Ast.TSqlFullscanPersist.Builder builder) => ref builder.persistSample);
			}
			/// <summary>
			/// A nested builder, if one is set, wins over the stored value. With an Origin, Copy
			/// always receives a non-null value, so the origin's sample child is replaced by the
			/// builder's state, which the constructor seeded from the origin.
			/// </summary>
			protected override Miberia.Transact.Sql.Ast.TSqlFullscanPersist BuildImpl() {
				if ((this.Origin != null)) {
					return this.Origin.Copy(Zenletia.Common.AST.Option.New<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent>(((Zenletia.Common.AST.IBuilder<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent>) (this.persistSample.Builder))?.Build() ?? this.persistSample.Value), this.CopyTrackerToken);
				}
				else {
					try {
						// Without an Origin, TSqlEmit creates the whole node; an
						// ArgumentNullException from it is rethrown as the builder's
						// missing-member exception, which identifies the unset member.
						return Miberia.Transact.Sql.Ast.TSqlEmit.Instance.FullscanPersist(((Zenletia.Common.AST.IBuilder<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent>) (this.persistSample.Builder))?.Build() ?? this.persistSample.Value, this.Comments);
					}
					catch (System.ArgumentNullException ex) {
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}
	}
	/// <summary>A syntax element. Represents[, ] PERSIST_SAMPLE_PERCENT = {ON|OFF}.</summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class TSqlPersistSamplePercent : Miberia.Transact.Sql.Ast.TSqlCompound {
		/// <summary>
		/// Optional leading comma in slot 0; it is not validated and may be an empty Option.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> Comma;
		/// <summary>
		/// Required keyword in slot 1; the validating constructors reject null.
		/// </summary>
		public readonly Miberia.Transact.Sql.Ast.TSqlKeyword Persist_sample_percent;
		/// <summary>
		/// Required equals operator in slot 2.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlOperator Equal;
		/// <summary>
		/// Required ON or OFF keyword in slot 3.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlOnOffKeyword Keyword;
		public const string NodeName = "PersistSamplePercent";
		private static Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent.NodeFactory factory;
		private const long uniqueKey = 639276723842664357;
		/// <summary>
		/// Checks members in slot order and names only the first null one; if equal and keyword are
		/// both null, the exception names "Equal".
		/// </summary>
		private static bool MemberValidation(Miberia.Transact.Sql.Ast.TSqlKeyword persist_sample_percent, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlOnOffKeyword keyword) {
			string missing = (persist_sample_percent == null ? "Persist_sample_percent" : (equal == null ? "Equal" : (keyword == null ? "Keyword" : null)));
			if (missing != null) {
				throw new System.ArgumentNullException(missing, "TSqlPersistSamplePercent must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// Validation runs in the initializer, and the conditional always yields comma because
		/// MemberValidation either throws or returns true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlPersistSamplePercent(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, Miberia.Transact.Sql.Ast.TSqlKeyword persist_sample_percent, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlOnOffKeyword keyword) : this(MemberValidation(persist_sample_percent, equal, keyword) ? comma : default, persist_sample_percent, equal, keyword, 0) { }

		/// <summary>
		/// Location-aware validating constructor; it checks the same three members before storing
		/// them.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlPersistSamplePercent(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, Miberia.Transact.Sql.Ast.TSqlKeyword persist_sample_percent, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlOnOffKeyword keyword, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(persist_sample_percent, equal, keyword) ? comma : default, persist_sample_percent, equal, keyword) { }

		/// <summary>
		/// The __filler overload stores members without validation; the serializer's CreateObject
		/// relies on it.
		/// </summary>
		protected TSqlPersistSamplePercent(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, Miberia.Transact.Sql.Ast.TSqlKeyword persist_sample_percent, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlOnOffKeyword keyword, int __filler) : base(0) {
			this.Comma = comma;
			this.Persist_sample_percent = persist_sample_percent;
			this.Equal = equal;
			this.Keyword = keyword;
		}
		protected TSqlPersistSamplePercent(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, Miberia.Transact.Sql.Ast.TSqlKeyword persist_sample_percent, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlOnOffKeyword keyword) : base(ref locationInfo, false) {
			this.Comma = comma;
			this.Persist_sample_percent = persist_sample_percent;
			this.Equal = equal;
			this.Keyword = keyword;
		}
		protected TSqlPersistSamplePercent(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}
		protected internal TSqlPersistSamplePercent(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
		}
		protected internal TSqlPersistSamplePercent(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		protected TSqlPersistSamplePercent(Zenletia.Common.AST.PlainAtom node) : base(node) {
		}
		protected override int AstType {
			get {
				return Miberia.Transact.Sql.Ast.TSqlConstants.PersistSamplePercent;
			}
		}
		/// <summary>
		/// Slots follow the clause's written order: comma, keyword, equals sign, on/off value.
		/// Index 4 or above throws, which must stay consistent with SlotCount of 4.
		/// </summary>
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
			switch (index) {
				case 0:
					// The Option fills the slot itself, covering the case where no comma is
					// present.
					return this.Comma.Fill(ref slot);
				case 1:
					return slot.Fill(this.Persist_sample_percent);
				case 2:
					return slot.Fill(this.Equal);
				case 3:
					return slot.Fill(this.Keyword);
			}
			throw new System.ArgumentException("Index out of bounds");
		}
		protected override int SlotCount {
			get {
				return 4;
			}
		}
		/// <summary>
		/// Lazily created once and then reused for error nodes and builders.
		/// </summary>
		public static Zenletia.Common.AST.Factory<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent, Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent.Builder> Factory {
			get {
				return (Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent.factory ?? (Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent.factory = new Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent.NodeFactory()));
			}
		}
		/// <summary>Creates a copy of this AST with the indicated replacements.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent Copy(System.Nullable<bool> comma = default(System.Nullable<bool>), System.Nullable<Miberia.AnsiSql.AST.OnOffKeyword> keyword = default(System.Nullable<Miberia.AnsiSql.AST.OnOffKeyword>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource)) {
			// comma is tri-state: null keeps the current comma, true inserts a comma punctuator,
			// and false makes it empty. A non-null keyword builds a new on/off keyword with
			// default comments, so comments on the old keyword are not carried over. The keyword
			// and equals sign are always kept.
			Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent copy = Miberia.Transact.Sql.Ast.TSqlEmit.Instance.CreatePersistSamplePercent(((comma == null) ? this.Comma : (comma.Value ? ((Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>) ((Miberia.AnsiSql.AST.SqlPunctuator) Miberia.AnsiSql.AST.Punctuator.Comma)) : ((Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>) Zenletia.Common.AST.Option.Empty))), this.Persist_sample_percent, this.Equal, ((keyword == null) ? this.Keyword : Miberia.AnsiSql.AST.SqlEmit.Instance.OnOffKeyword(keyword.Value, default(Zenletia.Common.AST.Comments))));
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			// Rebuilds from all four children after the replacer has been applied to each one.
			return Miberia.Transact.Sql.Ast.TSqlEmit.Instance.CreatePersistSamplePercent(ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Comma), ctx.Apply<Miberia.Transact.Sql.Ast.TSqlKeyword>(this.Persist_sample_percent), ctx.Apply<Miberia.AnsiSql.AST.SqlOperator>(this.Equal), ctx.Apply<Miberia.AnsiSql.AST.SqlOnOffKeyword>(this.Keyword));
		}
		/// <summary>Factory that produces TSqlPersistSamplePercent objects.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent, Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent.Builder> {
			protected override Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
				return new Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent(ref location);
			}
			protected override Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
				return new Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent(text);
			}
			public override Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent.Builder CreateBuilder(Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent node) {
				return new Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent.Builder(node);
			}
		}
		/// <summary>An serialization delegate for TSqlPersistSamplePercent.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent> {
			public override long Key {
				get {
					return Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent.uniqueKey;
				}
			}
			/// <summary>
			/// Writes the comma, keyword, equals sign and on/off value in slot order; CreateObject
			/// reads them back in the same sequence.
			/// </summary>
			protected override void WriteChildren(Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent node, Zenletia.Common.Serialization.SerializerContext ctx) {
				node.Comma.Serialize(ctx);
				ctx.Write<Miberia.Transact.Sql.Ast.TSqlKeyword>(node.Persist_sample_percent);
				ctx.Write<Miberia.AnsiSql.AST.SqlOperator>(node.Equal);
				ctx.Write<Miberia.AnsiSql.AST.SqlOnOffKeyword>(node.Keyword);
			}
			protected override Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				// Restores a node through the unvalidated __filler constructor, in the same order
				// WriteChildren wrote it.
				return new Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), ((Miberia.Transact.Sql.Ast.TSqlKeyword) (ctx.Read())), ((Miberia.AnsiSql.AST.SqlOperator) (ctx.Read())), ((Miberia.AnsiSql.AST.SqlOnOffKeyword) (ctx.Read())), 0);
			}
		}
		/// <summary>A node builder for the TSqlPersistSamplePercent class.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent> {
			/// <summary>
			/// null means no choice has been made; it is not the same as false, which removes the
			/// comma.
			/// </summary>
			private System.Nullable<bool> comma;
			/// <summary>
			/// Value type, so a builder created from scratch holds the enum's default value until
			/// Keyword is set.
			/// </summary>
			private Miberia.AnsiSql.AST.OnOffKeyword keyword;
			/// <summary>
			/// When origin has a comma, comma becomes true; otherwise it stays null, not false, so
			/// Copy keeps origin's state. The keyword's Kind is cast to the OnOffKeyword enum.
			/// </summary>
			public Builder(Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent origin = default(Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent)) : base(origin) {
				if ((origin != null)) {
					if (origin.Comma.HasValue) {
						this.comma = new bool?(origin.Comma.HasValue);
					}
					// The cast assumes Keyword is set on origin; an error node without members
					// would have no Keyword to read.
					this.keyword = (Miberia.AnsiSql.AST.OnOffKeyword)origin.Keyword.Kind;
				}
			}
			public override int TypeId {
				get {
					return Miberia.Transact.Sql.Ast.TSqlConstants.PersistSamplePercent;
				}
			}
			/// <summary><c>true</c> if <c>[, ]</c> is included. If <c>false</c>, the element is not written. If <c>null</c>, the element is either taken from the original tree or rendered if the builder was created from scratch.</summary>
			public System.Nullable<bool> Comma {
				get {
					return this.comma;
				}
				// Setting the property marks the builder modified, which base-class build logic
				// can check.
				set {
					this.comma = value;
					this.SetModified();
				}
			}
			public Miberia.AnsiSql.AST.OnOffKeyword Keyword {
				get {
					return this.keyword;
				}
				// Also marks the builder modified, whether or not the value actually changed.
				set {
					this.keyword = value;
					this.SetModified();
				}
			}
			/// <summary>
			/// The keyword is always passed as non-null, so Copy always rebuilds it, even when
			/// unchanged. For example, an origin ", PERSIST_SAMPLE_PERCENT = ON" gives comma true
			/// and keyword ON, and Copy(true, ON) creates a fresh comma and ON keyword.
			/// </summary>
			protected override Miberia.Transact.Sql.Ast.TSqlPersistSamplePercent BuildImpl() {
				if ((this.Origin != null)) {
					return this.Origin.Copy(this.comma, new System.Nullable<Miberia.AnsiSql.AST.OnOffKeyword>(this.keyword), this.CopyTrackerToken);
				}
				else {
					try {
						// From scratch, TSqlEmit gets the enum keyword, the tri-state comma and
						// the builder's comments; a missing required member surfaces as
						// ArgumentNullException, which is converted below.
						return Miberia.Transact.Sql.Ast.TSqlEmit.Instance.PersistSamplePercent(this.keyword, this.comma, this.Comments);
					}
					catch (System.ArgumentNullException ex) {
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
