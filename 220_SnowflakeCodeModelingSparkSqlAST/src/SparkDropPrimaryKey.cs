/*
 * Models the Spark ALTER TABLE DROP PRIMARY KEY action as an immutable node. It holds the required
 * PRIMARY and KEY keywords, the if-exists clause inherited from SparkDropAction, and an optional
 * CASCADE or RESTRICT keyword. The internal constructors check that both keywords are present
 * before chaining to the protected ones, which assign the fields without checks. Copy, Replace and
 * the nested Builder produce new nodes through SparkEmit.Instance. GetSlot and the Serializer
 * expose and store the four children in one fixed order: Primary, Key, IfExist, CascadeOrRestrict.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST {
	[GrammarElement("ALTER TABLE DROP PRIMARY KEY", true, false)]
	public class SparkDropPrimaryKey : SparkDropAction {
		/// <summary>
		/// Validation runs inside the argument expression, so it happens before the chained
		/// constructor. MemberValidation either returns true, leaving primary unchanged, or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkDropPrimaryKey(SqlKeyword primary, SqlKeyword key, Option<SqlIfNotExists> ifExist, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict) : this((MemberValidation(primary, key) ? primary : null), key, ifExist, cascadeOrRestrict, 0) { }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword primary, SqlKeyword key) {
			String memberName = null;
			if (primary == null) {
				memberName = "Primary";
			}
			else if (key == null) {
				memberName = "Key";
			}
			if (memberName != null) {
				throw new ArgumentNullException(memberName, "SparkDropPrimaryKey must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// These ordering attributes place Primary first, Key after it, and CascadeOrRestrict after
		/// the inherited IfExist, matching the slot and serialization order.
		/// </summary>
		[Zenletia.Common.AST.Compound.FirstAttribute]
		public readonly SqlKeyword Primary;
		[Zenletia.Common.AST.Compound.AfterAttribute("Primary")]
		public readonly SqlKeyword Key;
		[Zenletia.Common.AST.Compound.AfterAttribute("IfExist")]
		public readonly Option<SqlCascadeRestrictKeyword> CascadeOrRestrict;
		public const string NodeName = "DropPrimaryKey";
		private static Factory1100 factory;
		private const long uniqueKey = 638386732321192970L;
		/// <summary>
		/// Assigns the fields without validation. The Serializer calls this overload directly with
		/// filler 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkDropPrimaryKey(SqlKeyword primary, SqlKeyword key, Option<SqlIfNotExists> ifExist, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict, int __filler) : base(ifExist, __filler) {
			Primary = primary;
			Key = key;
			CascadeOrRestrict = cascadeOrRestrict;
		}
		/// <summary>
		/// Runs the same validation as the location-free internal constructor, then forwards the
		/// location to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkDropPrimaryKey(SqlKeyword primary, SqlKeyword key, Option<SqlIfNotExists> ifExist, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(primary, key) ? primary : null), key, ifExist, cascadeOrRestrict) { }
		[ExcludeFromCodeCoverage]
		protected SparkDropPrimaryKey(ref LocationInfo locationInfo, SqlKeyword primary, SqlKeyword key, Option<SqlIfNotExists> ifExist, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict) : base(ref locationInfo, ifExist) {
			Primary = primary;
			Key = key;
			CascadeOrRestrict = cascadeOrRestrict;
		}
		[ExcludeFromCodeCoverage]
		protected SparkDropPrimaryKey(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected internal SparkDropPrimaryKey(Sequence<PlainAtom> text) : base(text) { }
		/// <summary>
		/// Error-node constructor used by Factory1100. It passes isError true and leaves this
		/// class's fields unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkDropPrimaryKey(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		[ExcludeFromCodeCoverage]
		protected SparkDropPrimaryKey(PlainAtom node) : base(node) { }
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SparkConstants.DropPrimaryKey; }
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:
					return slot.Fill(this.Primary);
				case 1:
					return slot.Fill(this.Key);
				case 2:
					return this.IfExist.Fill(ref slot);
				case 3:
					return this.CascadeOrRestrict.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 4; }
		}
		[ExcludeFromCodeCoverage]
		public static Factory<SparkDropPrimaryKey, SparkDropPrimaryKey.Builder> Factory {
			get { return factory ?? (factory = new Factory1100()); }
		}
		[ExcludeFromCodeCoverage]
		protected override SparkDropAction CopyDropAction(Option<SqlIfNotExists>? ifExist, ICopyTrackerTokenSource trackerTokenSource) {
			// Passes null for the cascade choice, which Copy treats as keep, so only the if-exists
			// clause can change through this path.
			return Copy(ifExist, null, trackerTokenSource);
		}
		[ExcludeFromCodeCoverage]
		public SparkDropPrimaryKey Copy(Option<SqlIfNotExists>? ifExist = null, CascadeRestrictKeyword? cascadeOrRestrict = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// Primary and Key are always carried over unchanged. A non-null cascadeOrRestrict is
			// converted to a keyword node and replaces the current one, while null keeps the
			// existing option.
			var result = SparkEmit.Instance.CreateDropPrimaryKey(Primary, Key, ifExist ?? IfExist, cascadeOrRestrict.HasValue ? (Option<SqlCascadeRestrictKeyword>)(SqlCascadeRestrictKeyword)cascadeOrRestrict.Value : CascadeOrRestrict);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Rebuilds the node with all four children passed through the replacer context,
			// including Primary and Key, which Copy never changes.
			return SparkEmit.Instance.CreateDropPrimaryKey(ctx.Apply(Primary), ctx.Apply(Key), ctx.Apply(IfExist), ctx.Apply(CascadeOrRestrict));
		}
		[ExcludeFromCodeCoverage]
		private class Factory1100 : Zenletia.Common.AST.Factory<SparkDropPrimaryKey, SparkDropPrimaryKey.Builder> {
			protected override SparkDropPrimaryKey CreateErrorNode(ref LocationInfo location) {
				return new SparkDropPrimaryKey(ref location);
			}
			protected override SparkDropPrimaryKey CreateErrorNode(Sequence<PlainAtom> text) {
				return new SparkDropPrimaryKey(text);
			}
			public override SparkDropPrimaryKey.Builder CreateBuilder(SparkDropPrimaryKey node) {
				return new SparkDropPrimaryKey.Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkDropPrimaryKey> {
			public override long Key {
				get { return uniqueKey; }
			}
			protected override void WriteChildren(SparkDropPrimaryKey node, SerializerContext ctx) {
				// Primary and Key are written as plain objects and read back with casts in
				// CreateObject, in the same order.
				ctx.Write(node.Primary);
				ctx.Write(node.Key);
				node.IfExist.Serialize(ctx);
				node.CascadeOrRestrict.Serialize(ctx);
			}
			protected override SparkDropPrimaryKey CreateObject(SerializerContext ctx) {
				// Reads the four children in write order and calls the protected constructor,
				// which skips MemberValidation.
				return new SparkDropPrimaryKey(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					Option<SqlIfNotExists>.Read(ctx),
					Option<SqlCascadeRestrictKeyword>.Read(ctx),
					0);
			}
		}
		[ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<SparkDropPrimaryKey> {
			private BaseBuilder.Member<SqlIfNotExists> ifExist;
			/// <summary>
			/// The cascade choice is stored as the enum kind, not the keyword node. When building
			/// from an origin, null means no change.
			/// </summary>
			private CascadeRestrictKeyword? cascadeOrRestrict;
			public Builder(SparkDropPrimaryKey origin = null)
				: base(origin) {
				if (origin != null) {
					if (origin.IfExist.HasValue) {
						this.ifExist.Value = origin.IfExist.Value;
					}
					if (origin.CascadeOrRestrict.HasValue) {
						// Converts the existing keyword's Kind to the enum, so building from this
						// origin without edits passes the same choice back into Copy.
						this.cascadeOrRestrict = (CascadeRestrictKeyword)origin.CascadeOrRestrict.Value.Kind;
					}
				}
			}
			public override int TypeId {
				get { return SparkConstants.DropPrimaryKey; }
			}
			public SqlIfNotExists IfExist {
				get { return this.ifExist.Value; }
				set { this.ifExist.SetValue(value, this); }
			}
			public TBuilder GetIfExistBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlIfNotExists
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExist);
			}
			public void SetIfExistBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists {
				this.ifExist.SetBuilder(builder, this);
			}
			public MemberProxy<SqlIfNotExists> GetIfExistSlot() {
				return CreateMemberProxy<SparkDropPrimaryKey.Builder, SqlIfNotExists>(this, (SparkDropPrimaryKey.Builder builder) => ref builder.ifExist);
			}
			public CascadeRestrictKeyword? CascadeOrRestrict {
				get { return this.cascadeOrRestrict; }
				set {
					this.cascadeOrRestrict = value;
					base.SetModified();
				}
			}
			/// <summary>
			/// The builder holds no Primary or Key. With an origin, they come from it through Copy,
			/// and the copy is tracked with the builder's token. Without an origin, SparkEmit
			/// builds the node from the if-exists clause, the cascade choice and the comments. An
			/// ArgumentNullException is turned into the base's missing-member exception.
			/// </summary>
			protected override SparkDropPrimaryKey BuildImpl() {
				if (base.Origin != null) {
					return base.Origin.Copy((Option<SqlIfNotExists>)(((IBuilder<SqlIfNotExists>)this.ifExist.Builder)?.Build() ?? this.ifExist.Value), this.cascadeOrRestrict, base.CopyTrackerToken);
				} else {
					try {
						return SparkEmit.Instance.DropPrimaryKey(((IBuilder<SqlIfNotExists>)this.ifExist.Builder)?.Build() ?? this.ifExist.Value, this.cascadeOrRestrict, base.Comments);
					} catch (ArgumentNullException ex) {
						throw base.GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
