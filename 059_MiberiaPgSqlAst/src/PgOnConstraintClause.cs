/*
 * Represents an ON CONSTRAINT clause, an update option made of the ON keyword and a constraint
 * name, as an immutable tree node. The validating constructors reject a null keyword or name,
 * while the serializer uses an unchecked constructor. GetSlot, the Serializer, Copy and Replace
 * all handle the two children in the same order. The static constructor reads
 * PgLanguageServices.InitToken, which makes PgLanguageServices initialize before the first
 * instance is built, and Services returns that language's instance. The nested Builder holds only
 * the constraint name and builds through Copy or PgEmit.
 */
#pragma warning disable
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using static Zenletia.Common.AST.BaseBuilder;

namespace Miberia.Pg.Sql.Ast {
	public class PgOnConstraintClause : SqlUpdateOption {
		public readonly SqlKeyword On;
		public readonly SqlConstraintNameDefinition ConstraintName;
		public const string NodeName = "OnConstraintClause";

		/// <summary>
		/// Assigned once by the static constructor. Each instance constructor reads it into a local
		/// whose value is not kept.
		/// </summary>
		private readonly static Nil InitToken;

		private static PgOnConstraintClause.NodeFactory factory;
		private const long uniqueKey = 639276723732096886L;

		/// <summary>
		/// Validation runs in the chaining argument before the storing constructor. ConstraintName
		/// is checked only when On is non-null, so if both are null the exception names On.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgOnConstraintClause(SqlKeyword on, SqlConstraintNameDefinition constraintName) : this(MemberValidation(on, constraintName) ? on : null, constraintName, 0) {
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword on, SqlConstraintNameDefinition constraintName) {
			string __node_name = null;
			if (on == null) __node_name = "On";
			else if (constraintName == null) __node_name = "ConstraintName";
			if (__node_name != null) throw new ArgumentNullException(__node_name, "PgOnConstraintClause must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected PgOnConstraintClause(SqlKeyword on, SqlConstraintNameDefinition constraintName, int __filler) : base(0) {
			var token = PgOnConstraintClause.InitToken;
			this.On = (on);
			this.ConstraintName = (constraintName);
		}

		[ExcludeFromCodeCoverage]
		internal PgOnConstraintClause(SqlKeyword on, SqlConstraintNameDefinition constraintName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(on, constraintName) ? on : null, constraintName) {
		}

		[ExcludeFromCodeCoverage]
		protected PgOnConstraintClause(ref LocationInfo locationInfo, SqlKeyword on, SqlConstraintNameDefinition constraintName) : base(ref locationInfo, false) {
			var token = PgOnConstraintClause.InitToken;
			this.On = (on);
			this.ConstraintName = (constraintName);
		}

		[ExcludeFromCodeCoverage]
		protected PgOnConstraintClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
			var token = PgOnConstraintClause.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal PgOnConstraintClause(Sequence<PlainAtom> text) : base(text) {
			var token = PgOnConstraintClause.InitToken;
		}

		/// <summary>
		/// Passes isError true to the base. NodeFactory builds error nodes through this constructor
		/// and the text constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgOnConstraintClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
			var token = PgOnConstraintClause.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected PgOnConstraintClause(PlainAtom node) : base(node) {
			var token = PgOnConstraintClause.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.OnConstraintClause; } }

		/// <summary>
		/// Index 0 is On and index 1 is ConstraintName, matching SlotCount 2. Any other index, such
		/// as 2 or -1, throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) return slot.Fill(this.On);
			if (index == 1) return slot.Fill(this.ConstraintName);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PgOnConstraintClause, PgOnConstraintClause.Builder> Factory {
			get {
				return PgOnConstraintClause.factory ?? (PgOnConstraintClause.factory = new PgOnConstraintClause.NodeFactory());
			}
		}

		/// <summary>
		/// On always comes from this node. A null constraintName keeps the current name, so Copy
		/// cannot clear it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgOnConstraintClause Copy(SqlConstraintNameDefinition constraintName = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var result = PgEmit.Instance.CreateOnConstraintClause(On, constraintName ?? this.ConstraintName);
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Unlike Copy, this also sends On through the replacer context.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return PgEmit.Instance.CreateOnConstraintClause(
				ctx.Apply<SqlKeyword>(this.On), 
				ctx.Apply<SqlConstraintNameDefinition>(this.ConstraintName));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			get {
				return PgLanguageServices.Instance;
			}
		}

		/// <summary>
		/// Because the class has an explicit static constructor, the runtime runs it before any
		/// instance constructor or static member access, and reading PgLanguageServices.InitToken
		/// here initializes PgLanguageServices first.
		/// </summary>
		static PgOnConstraintClause() {
			InitToken = PgLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<PgOnConstraintClause, PgOnConstraintClause.Builder> {
			protected override PgOnConstraintClause CreateErrorNode(ref LocationInfo location) {
				return new PgOnConstraintClause(ref location);
			}

			protected override PgOnConstraintClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new PgOnConstraintClause(text);
			}

			public override PgOnConstraintClause.Builder CreateBuilder(PgOnConstraintClause node) {
				return new PgOnConstraintClause.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgOnConstraintClause> {
			public override long Key { get { return PgOnConstraintClause.uniqueKey; } }

			/// <summary>
			/// The write order On, then ConstraintName, must match the casts in CreateObject.
			/// </summary>
			protected override void WriteChildren(PgOnConstraintClause node, SerializerContext ctx) {
				ctx.Write<SqlKeyword>(node.On);
				ctx.Write<SqlConstraintNameDefinition>(node.ConstraintName);
			}

			protected override PgOnConstraintClause CreateObject(SerializerContext ctx) {
				return new PgOnConstraintClause((SqlKeyword)ctx.Read(), (SqlConstraintNameDefinition)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<PgOnConstraintClause> {
			private Member<SqlConstraintNameDefinition> constraintName;

			/// <summary>
			/// The name is copied from the origin without a null check.
			/// </summary>
			public Builder(PgOnConstraintClause origin = null) : base(origin) {
				if (origin != null) {
					 this.constraintName.Value = origin.ConstraintName;
				}
			}

			public override int TypeId { 
				get {
					return PgConstants.OnConstraintClause; 
				}
			}

			public SqlConstraintNameDefinition ConstraintName {
				get {
					return this.constraintName.Value; 
				}
				set { 
					// Null is rejected here with the parameter named "value".
					this.constraintName.SetValue(value ?? throw new ArgumentNullException("value", "ConstraintName value can't be null."), this);
				}
			}

			/// <summary>Gets builder object corresponding to property ConstraintName.</summary>
			public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlConstraintNameDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode> { 
				return base.GetBuilder<SqlConstraintNameDefinition, TNode, TBuilder>(factory, ref this.constraintName);
			}

			/// <summary>Assigns a builder object to property ConstraintName.</summary>
			public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlConstraintNameDefinition { 
				this.constraintName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlConstraintNameDefinition> GetConstraintNameSlot() { 
				return BaseBuilder.CreateMemberProxy<PgOnConstraintClause.Builder, SqlConstraintNameDefinition>(this, (__builder) => ref __builder.constraintName);
			}

			/// <summary>
			/// With an origin, only the name can change, and On is kept from the origin through
			/// Copy. Otherwise PgEmit.OnConstraintClause receives the name and Comments, and any
			/// ArgumentNullException it raises is replaced by the exception from
			/// GetMissingMemberException.
			/// </summary>
			protected override PgOnConstraintClause BuildImpl() {
				if (this.Origin != null) {
					return this.Origin.Copy(
						constraintName: this.constraintName.GetValue(), 
						trackerTokenSource: this.CopyTrackerToken);
				}
				try {
					return PgEmit.Instance.OnConstraintClause(this.constraintName.GetValue(), Comments);
				} catch (ArgumentNullException __ex) {
					throw GetMissingMemberException(__ex);
				}
			}
		}
	}
}
