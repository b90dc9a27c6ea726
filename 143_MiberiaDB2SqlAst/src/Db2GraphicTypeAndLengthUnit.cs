/*
 * Defines two immutable DB2 SQL syntax-tree nodes: a GRAPHIC data type with an optional size and
 * an optional CcsiClause, and a length unit that wraps one codeunits keyword. Each node gets its
 * children from internal constructors that reject a null required keyword, and exposes them
 * through numbered slots. Its nested serializer writes and reads the children in that same slot
 * order. Copy and Replace build new nodes through Db2Emit rather than changing the node. A nested
 * Builder either starts empty and emits a fresh node, or starts from an existing node and produces
 * a Copy with only the changed members replaced.
 */
namespace Miberia.DB2.Sql.Ast {
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Immutable;
	using System.ComponentModel.Composition;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;


	#region DBNode: Db2GraphicType
	[SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated code.")]
	public class Db2GraphicType : Miberia.AnsiSql.AST.SqlDataType {
		/// <summary>
		/// Required keyword child. The validating constructors reject null here, but the error-node
		/// constructors never assign it.
		/// </summary>
		public readonly Db2Keyword GRAPHIC;
		/// <summary>
		/// Optional size child. GetSize reads its Value directly and does not check HasValue first.
		/// </summary>
		public readonly Option<SqlDataTypeSize> Size;
		public readonly Option<Db2CcsiClause> CcsiClause;

		public const string NodeName = "GraphicType";

		/// <summary>
		/// Copied from Db2LanguageServices in the static constructor, so Db2LanguageServices is
		/// initialized before the first node of this type is created.
		/// </summary>
		private static readonly Nil InitToken;

		static Db2GraphicType() {
			InitToken = Db2LanguageServices.InitToken;
		}

		#region Factory

		private static NodeFactory factory;


		[ExcludeFromCodeCoverage]
		public static Factory<Db2GraphicType,  Db2GraphicType.Builder> Factory {
			// Created on first access and reused afterwards. Callers get error nodes and builders
			// from this factory.
			get { return Db2GraphicType.factory ?? (Db2GraphicType.factory = new NodeFactory()); }
		}


		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2GraphicType,  Db2GraphicType.Builder> {
			protected override Db2GraphicType CreateErrorNode(ref LocationInfo location) {
				return new Db2GraphicType(ref location);
			}

			protected override Db2GraphicType CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2GraphicType(text);
			}

			public override Db2GraphicType.Builder CreateBuilder(Db2GraphicType node) {
				return new Db2GraphicType.Builder(node);
			}
		}
		#endregion

		public override SqlType Value {
			// Reported as NChar no matter what Size or CcsiClause hold.
			get { return SqlType.NChar; }
		}

		public override String GetName(NameFormat format) {
			// The name is fixed and ignores the requested format.
			return "GRAPHIC";
		}

		public override ITypeSize GetSize() {
			return this.Size.Value;
		}

		#region Constructors
		/// <summary>
		/// The Serializer reports this as its Key. Changing it changes how serialized nodes of this
		/// type are identified.
		/// </summary>
		private const long uniqueKey = 639276723740275714;

		/// <summary>
		/// MemberValidation runs inside the constructor-chaining expression, so a null keyword
		/// throws before the base constructor runs. When it returns, the ternary always passes
		/// gRAPHIC through. The trailing 0 only selects the non-validating protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2GraphicType(Db2Keyword gRAPHIC, Option<SqlDataTypeSize> size, Option<Db2CcsiClause> ccsiClause) 
			: this(MemberValidation(gRAPHIC) ? gRAPHIC : null, size, ccsiClause, 0) {

		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword gRAPHIC) {
			// arg0 holds the name of the missing member for the exception, or null when nothing is
			// missing.
			String arg0 = gRAPHIC == null ? "GRAPHIC" : null;
			if(arg0 != null) {
				throw new System.ArgumentNullException(arg0, "Db2GraphicType must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Does no null check. The serializer's CreateObject reaches it directly, so deserialized
		/// data is not validated.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2GraphicType(Db2Keyword gRAPHIC, Option<SqlDataTypeSize> size, Option<Db2CcsiClause> ccsiClause, int __filler) 
			:base(0) {
			Nil initToken = Db2GraphicType.InitToken;
			this.GRAPHIC = gRAPHIC;
			this.Size = size;
			this.CcsiClause = ccsiClause;
		}

		/// <summary>
		/// Validates, then chains to the location-aware constructor with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2GraphicType(Db2Keyword gRAPHIC, Option<SqlDataTypeSize> size, Option<Db2CcsiClause> ccsiClause, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(gRAPHIC) ? gRAPHIC : null, size, ccsiClause) {

		}

		[ExcludeFromCodeCoverage]
		protected Db2GraphicType(ref LocationInfo locationInfo, Db2Keyword gRAPHIC, Option<SqlDataTypeSize> size, Option<Db2CcsiClause> ccsiClause) : base(ref locationInfo, false) {
			Nil initToken = Db2GraphicType.InitToken;
			this.GRAPHIC = gRAPHIC;
			this.Size = size;
			this.CcsiClause = ccsiClause;
		}

		/// <summary>
		/// Leaves all three members unassigned. Callers choose whether the node is flagged as an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2GraphicType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
			Nil initToken = Db2GraphicType.InitToken;

		}

		[ExcludeFromCodeCoverage]
		protected internal Db2GraphicType(Sequence<PlainAtom> text) : base(text) {
			Nil initToken = Db2GraphicType.InitToken;

		}

		/// <summary>
		/// Error node at a location. NodeFactory uses it, so GRAPHIC, Size and CcsiClause stay
		/// unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2GraphicType(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
			Nil initToken = Db2GraphicType.InitToken;

		}

		[ExcludeFromCodeCoverage]
		protected Db2GraphicType(PlainAtom node) : base(node) {
			Nil initToken = Db2GraphicType.InitToken;

		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return Db2Constants.GraphicType; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(this.GRAPHIC);
				case 1: return this.Size.Fill(ref slot);
				case 2: return this.CcsiClause.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			get { return Db2LanguageServices.Instance; }
		}

		#region Serializer
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated code.")]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2GraphicType> {
			public override long Key {
				get { return Db2GraphicType.uniqueKey; }
			}

			/// <summary>
			/// The write order (keyword, Size, CcsiClause) must match the read order in
			/// CreateObject, or children would load into the wrong members.
			/// </summary>
			protected override void WriteChildren(Db2GraphicType node, SerializerContext ctx) {
				ctx.Write<Db2Keyword>(node.GRAPHIC);
				node.Size.Serialize(ctx);
				node.CcsiClause.Serialize(ctx);
			}

			protected override Db2GraphicType CreateObject(SerializerContext ctx) {
				// Arguments are evaluated left to right, which matches the order they were written
				// in. The filler 0 picks the non-validating constructor.
				return new Db2GraphicType((Db2Keyword)ctx.Read(), Option<SqlDataTypeSize>.Read(ctx), Option<Db2CcsiClause>.Read(ctx), 0);
			}
		}


		#endregion

		#region Copy
		/// <summary>
		/// Makes a copy of this Db2GraphicType, overriding the parameters with new values provided.
		/// </summary>
		/// <returns>The new copy of this Db2GraphicType.</returns>
		[ExcludeFromCodeCoverage]
		public Db2GraphicType Copy(Option<SqlDataTypeSize>? size = null, Option<Db2CcsiClause>? ccsiClause = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// The parameters are nullable Options, so null means keep the current member, while a
			// supplied Option, even an empty one, replaces it. Copy(size: s) keeps CcsiClause
			// unchanged. GRAPHIC is always carried over. TrackCopy links the result to this node
			// through the optional token source.
			Db2GraphicType result = Db2Emit.Instance.CreateGraphicType(this.GRAPHIC, size != null ? size.Value : this.Size, ccsiClause != null ? ccsiClause.Value : this.CcsiClause);
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Runs each child, optional ones included, through the replacer context and emits a
			// new node from the results.
			return Db2Emit.Instance.CreateGraphicType(ctx.Apply<Db2Keyword>(this.GRAPHIC), ctx.Apply<SqlDataTypeSize>(this.Size), ctx.Apply<Db2CcsiClause>(this.CcsiClause));
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2GraphicType> {
			/// <summary>
			/// Each member holds either a plain value or a nested builder. BuildImpl prefers the
			/// nested builder's output.
			/// </summary>
			private BaseBuilder.Member<SqlDataTypeSize> size;
			private BaseBuilder.Member<Db2CcsiClause> ccsiClause;

			/// <summary>
			/// Only the Options that hold a value are copied into the members. GRAPHIC is not
			/// stored, because Copy takes it from the origin.
			/// </summary>
			public Builder(Db2GraphicType origin = null) : base(origin) {
				if (origin != null) {
					if (origin.Size.HasValue) {
						this.size.Value = origin.Size.Value;
					}
					if (origin.CcsiClause.HasValue) {
						this.ccsiClause.Value = origin.CcsiClause.Value;
					}
				}
			}

			public override int TypeId {
				get { return Db2Constants.GraphicType; }
			}

			public SqlDataTypeSize Size {
				get { return this.size.Value; }
				set { this.size.SetValue(value, this); }
			}

			public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSize where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				// Obtains a nested builder from the given factory and keeps it in the size member,
				// so BuildImpl builds it later.
				return GetBuilder<SqlDataTypeSize, TNode, TBuilder>(factory, ref this.size);
			}

			public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize {
				this.size.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataTypeSize> GetSizeSlot() {
				// The ref-returning lambda gives the proxy direct access to this builder's size
				// field, so writes through the proxy change this builder.
				return BaseBuilder.CreateMemberProxy<Builder, SqlDataTypeSize>(this, (Builder builder) => ref builder.size);
			}

			public Db2CcsiClause CcsiClause {
				get { return this.ccsiClause.Value; }
				set { this.ccsiClause.SetValue(value, this); }
			}

			public TBuilder GetCcsiClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2CcsiClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder<Db2CcsiClause, TNode, TBuilder>(factory, ref this.ccsiClause);
			}

			/// <summary>
			/// Shortcut that uses Db2CcsiClause's own factory and builder type.
			/// </summary>
			public Db2CcsiClause.Builder GetCcsiClauseBuilder() {
				return this.GetCcsiClauseBuilder<Db2CcsiClause, Db2CcsiClause.Builder>(Db2CcsiClause.Factory);
			}

			public void SetCcsiClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2CcsiClause {
				this.ccsiClause.SetBuilder(builder, this);
			}

			public MemberProxy<Db2CcsiClause> GetCcsiClauseSlot() {
				return BaseBuilder.CreateMemberProxy<Builder, Db2CcsiClause>(this, (Builder builder) => ref builder.ccsiClause);
			}

			#region Build
			/// <summary>
			/// With an origin, builds through Copy, so untouched members come from the origin and
			/// the copy is tracked. Without an origin, emits a new node with this builder's
			/// Comments.
			/// </summary>
			protected override Db2GraphicType BuildImpl() {
				if (Origin != null) {
					return base.Origin.Copy(Option.New<SqlDataTypeSize>((this.size.Builder)?.Build() ?? this.size.Value), Option.New<Db2CcsiClause>((this.ccsiClause.Builder)?.Build() ?? this.ccsiClause.Value), base.CopyTrackerToken);
				}
				try {
					return Db2Emit.Instance.GraphicType((this.size.Builder)?.Build() ?? this.size.Value, (this.ccsiClause.Builder)?.Build() ?? this.ccsiClause.Value, this.Comments);
				} catch (ArgumentNullException e) {
					// An ArgumentNullException from a missing required member is turned into the
					// builder's missing-member exception.
					throw this.GetMissingMemberException(e);
				}
			}
			#endregion
		}
		#endregion
	}
	#endregion
	#region DBNode: Db2LengthUnit
	[SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated code.")]
	public class Db2LengthUnit : Miberia.AnsiSql.AST.SqlLengthUnitBase {
		/// <summary>
		/// Required single child. The validating constructors reject null, and the error-node
		/// constructors leave it unset.
		/// </summary>
		public readonly Db2CodeunitsKeyword Keyword;

		public const string NodeName = "LengthUnit";

		private static readonly Nil InitToken;

		static Db2LengthUnit() {
			InitToken = Db2LanguageServices.InitToken;
		}

		#region Factory

		private static NodeFactory factory;


		[ExcludeFromCodeCoverage]
		public static Factory<Db2LengthUnit,  Db2LengthUnit.Builder> Factory {
			get { return Db2LengthUnit.factory ?? (Db2LengthUnit.factory = new NodeFactory()); }
		}


		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2LengthUnit,  Db2LengthUnit.Builder> {
			protected override Db2LengthUnit CreateErrorNode(ref LocationInfo location) {
				return new Db2LengthUnit(ref location);
			}

			protected override Db2LengthUnit CreateErrorNode(Sequence<PlainAtom> text) {
				return new Db2LengthUnit(text);
			}

			public override Db2LengthUnit.Builder CreateBuilder(Db2LengthUnit node) {
				return new Db2LengthUnit.Builder(node);
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Key reported by the nested Serializer for this node type.
		/// </summary>
		private const long uniqueKey = 639276723740277241;

		/// <summary>
		/// Same validation pattern as Db2GraphicType: a null keyword throws before the base
		/// constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2LengthUnit(Db2CodeunitsKeyword keyword) 
			: this(MemberValidation(keyword) ? keyword : null, 0) {

		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2CodeunitsKeyword keyword) {
			String arg0 = keyword == null ? "Keyword" : null;
			if(arg0 != null) {
				throw new System.ArgumentNullException(arg0, "Db2LengthUnit must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected Db2LengthUnit(Db2CodeunitsKeyword keyword, int __filler) 
			:base(0) {
			Nil initToken = Db2LengthUnit.InitToken;
			this.Keyword = keyword;
		}

		[ExcludeFromCodeCoverage]
		internal Db2LengthUnit(Db2CodeunitsKeyword keyword, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(keyword) ? keyword : null) {

		}

		[ExcludeFromCodeCoverage]
		protected Db2LengthUnit(ref LocationInfo locationInfo, Db2CodeunitsKeyword keyword) : base(ref locationInfo, false) {
			Nil initToken = Db2LengthUnit.InitToken;
			this.Keyword = keyword;
		}

		[ExcludeFromCodeCoverage]
		protected Db2LengthUnit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
			Nil initToken = Db2LengthUnit.InitToken;

		}

		[ExcludeFromCodeCoverage]
		protected internal Db2LengthUnit(Sequence<PlainAtom> text) : base(text) {
			Nil initToken = Db2LengthUnit.InitToken;

		}

		[ExcludeFromCodeCoverage]
		protected internal Db2LengthUnit(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
			Nil initToken = Db2LengthUnit.InitToken;

		}

		[ExcludeFromCodeCoverage]
		protected Db2LengthUnit(PlainAtom node) : base(node) {
			Nil initToken = Db2LengthUnit.InitToken;

		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return Db2Constants.LengthUnit; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Only slot 0 exists, matching SlotCount 1. Any other index throws.
			switch (index) {
				case 0: return slot.Fill(this.Keyword);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			get { return Db2LanguageServices.Instance; }
		}

		#region Serializer
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Generated code.")]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2LengthUnit> {
			public override long Key {
				get { return Db2LengthUnit.uniqueKey; }
			}

			protected override void WriteChildren(Db2LengthUnit node, SerializerContext ctx) {
				// The single child is written here and read back by CreateObject in the same
				// position.
				ctx.Write<Db2CodeunitsKeyword>(node.Keyword);
			}

			protected override Db2LengthUnit CreateObject(SerializerContext ctx) {
				// Rebuilds through the non-validating constructor.
				return new Db2LengthUnit((Db2CodeunitsKeyword)ctx.Read(), 0);
			}
		}


		#endregion

		#region Copy
		/// <summary>
		/// Makes a copy of this Db2LengthUnit, overriding the parameters with new values provided.
		/// </summary>
		/// <returns>The new copy of this Db2LengthUnit.</returns>
		[ExcludeFromCodeCoverage]
		public Db2LengthUnit Copy(Db2CodeunitsKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// A null argument keeps the current keyword, so Copy cannot clear it.
			Db2LengthUnit result = Db2Emit.Instance.CreateLengthUnit(keyword ?? this.Keyword);
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return Db2Emit.Instance.CreateLengthUnit(ctx.Apply<Db2CodeunitsKeyword>(this.Keyword));
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2LengthUnit> {
			/// <summary>
			/// A plain field, because this member has no nested builder.
			/// </summary>
			private Db2CodeunitsKeyword keyword;

			public Builder(Db2LengthUnit origin = null) : base(origin) {
				if (origin != null) {
					this.keyword = origin.Keyword;
				}
			}

			public override int TypeId {
				get { return Db2Constants.LengthUnit; }
			}

			public Db2CodeunitsKeyword Keyword {
				get { return this.keyword; }
				// Null is rejected only when there is no origin. With an origin, setting null is
				// allowed, and BuildImpl's Copy then falls back to the origin's keyword through
				// ??. SetModified records the change.
				set { if (Origin == null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null."); this.keyword = value; this.SetModified(); }
			}

			#region Build
			protected override Db2LengthUnit BuildImpl() {
				// With an origin, copies with the possibly replaced keyword and the tracking
				// token.
				if (Origin != null) {
					return base.Origin.Copy(this.keyword, base.CopyTrackerToken);
				}
				try {
					return Db2Emit.Instance.LengthUnit(this.keyword);
				} catch (ArgumentNullException e) {
					// A null keyword on a fresh builder surfaces here as the missing-member
					// exception rather than a raw ArgumentNullException.
					throw this.GetMissingMemberException(e);
				}
			}
			#endregion
		}
		#endregion
	}
	#endregion
}
