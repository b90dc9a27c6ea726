/*
 * Represents a PostgreSQL ON CONFLICT clause as an immutable tree node. The node holds the ON and
 * CONFLICT keywords, an optional conflict target and a required conflict action. The public
 * constructors check that the three required members are non-null before storing them, while the
 * serializer stores whatever it reads. GetSlot exposes the children by index, the Serializer
 * writes and reads them in one fixed order, and Copy and Replace rebuild nodes through PgEmit. The
 * nested Builder gathers the target and action, either from an existing node or from scratch, and
 * BuildImpl turns them into a node through Copy or PgEmit.
 */
#pragma warning disable
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using static Zenletia.Common.AST.BaseBuilder;

namespace Miberia.Pg.Sql.Ast {
	public class PgOnConflictClause : PgCompound {
		public readonly SqlKeyword On;
		public readonly PgKeyword Conflict;
		/// <summary>
		/// This is the only member MemberValidation leaves unchecked, so an absent target is a
		/// normal state that GetSlot, the serializer and the builder each handle through the
		/// Option.
		/// </summary>
		public readonly Option<PgConflictTarget> ConflictTarget;
		public readonly PgConflictAction ConflictAction;
		public const string NodeName = "OnConflictClause";

		private static PgOnConflictClause.NodeFactory factory;
		/// <summary>
		/// Returned as this node type's Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723732094958L;

		/// <summary>
		/// MemberValidation runs inside the constructor-chain argument, so the check happens before
		/// the storing constructor runs. The ternary always yields on, because validation either
		/// returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgOnConflictClause(SqlKeyword on, PgKeyword conflict, Option<PgConflictTarget> conflictTarget, PgConflictAction conflictAction) : this(MemberValidation(on, conflict, conflictAction) ? on : null, conflict, conflictTarget, conflictAction, 0) {
		}

		/// <summary>
		/// Checks members in the order On, Conflict, ConflictAction and reports only the first null
		/// one. For example, with on set and both conflict and conflictAction null, the exception
		/// names Conflict.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword on, PgKeyword conflict, PgConflictAction conflictAction) {
			string __node_name = null;
			if (on == null) __node_name = "On";
			else if (conflict == null) __node_name = "Conflict";
			else if (conflictAction == null) __node_name = "ConflictAction";
			if (__node_name != null) throw new ArgumentNullException(__node_name, "PgOnConflictClause must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the members without any validation. The int parameter only selects this overload
		/// over the validating one, and the serializer's CreateObject calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgOnConflictClause(SqlKeyword on, PgKeyword conflict, Option<PgConflictTarget> conflictTarget, PgConflictAction conflictAction, int __filler) : base(0) {
			this.On = (on);
			this.Conflict = (conflict);
			this.ConflictTarget = (conflictTarget);
			this.ConflictAction = (conflictAction);
		}

		/// <summary>
		/// Performs the same validation as the first constructor, but hands the source location to
		/// the base instead of 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgOnConflictClause(SqlKeyword on, PgKeyword conflict, Option<PgConflictTarget> conflictTarget, PgConflictAction conflictAction, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(on, conflict, conflictAction) ? on : null, conflict, conflictTarget, conflictAction) {
		}

		[ExcludeFromCodeCoverage]
		protected PgOnConflictClause(ref LocationInfo locationInfo, SqlKeyword on, PgKeyword conflict, Option<PgConflictTarget> conflictTarget, PgConflictAction conflictAction) : base(ref locationInfo, false) {
			this.On = (on);
			this.Conflict = (conflict);
			this.ConflictTarget = (conflictTarget);
			this.ConflictAction = (conflictAction);
		}

		[ExcludeFromCodeCoverage]
		protected PgOnConflictClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		[ExcludeFromCodeCoverage]
		protected internal PgOnConflictClause(Sequence<PlainAtom> text) : base(text) {
		}

		/// <summary>
		/// Passes isError true to the base. NodeFactory uses this constructor and the text
		/// constructor to create error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgOnConflictClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected PgOnConflictClause(PlainAtom node) : base(node) {
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.OnConflictClause; } }

		/// <summary>
		/// The index order 0 On, 1 Conflict, 2 ConflictTarget, 3 ConflictAction must agree with
		/// SlotCount 4. The target slot is filled through the Option, so an absent target is
		/// handled there.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
			case 0: return slot.Fill(this.On);
			case 1: return slot.Fill(this.Conflict);
			case 2: return this.ConflictTarget.Fill(ref slot);
			case 3: return slot.Fill(this.ConflictAction);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		/// <summary>
		/// The factory is created on first access and then reused from the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<PgOnConflictClause, PgOnConflictClause.Builder> Factory {
			get {
				return PgOnConflictClause.factory ?? (PgOnConflictClause.factory = new PgOnConflictClause.NodeFactory());
			}
		}

		/// <summary>
		/// Only the target and action can be replaced; On and Conflict always come from this node.
		/// A null argument keeps the current value, so Copy() reproduces both. Copy(conflictTarget:
		/// someOption) replaces the target even when someOption is empty, because the nullable
		/// wrapper, not the Option, signals "keep". The copy is registered with TrackCopy before it
		/// is returned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgOnConflictClause Copy(
			Option<PgConflictTarget>? conflictTarget = null, 
			PgConflictAction conflictAction = null, 
			ICopyTrackerTokenSource trackerTokenSource = null
		) {
			var result = PgEmit.Instance.CreateOnConflictClause(
				On, Conflict, 
				conflictTarget.HasValue ? conflictTarget.Value : this.ConflictTarget, 
				conflictAction ?? this.ConflictAction);
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Unlike Copy, this passes all four members, the keywords included, through the replacer
		/// context.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return PgEmit.Instance.CreateOnConflictClause(
				ctx.Apply<SqlKeyword>(this.On), 
				ctx.Apply<PgKeyword>(this.Conflict), 
				ctx.Apply<PgConflictTarget>(this.ConflictTarget), 
				ctx.Apply<PgConflictAction>(this.ConflictAction));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<PgOnConflictClause, PgOnConflictClause.Builder> {
			protected override PgOnConflictClause CreateErrorNode(ref LocationInfo location) {
				return new PgOnConflictClause(ref location);
			}

			protected override PgOnConflictClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new PgOnConflictClause(text);
			}

			public override PgOnConflictClause.Builder CreateBuilder(PgOnConflictClause node) {
				return new PgOnConflictClause.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgOnConflictClause> {
			public override long Key { get { return PgOnConflictClause.uniqueKey; } }

			/// <summary>
			/// The write order On, Conflict, target, action must match the read order in
			/// CreateObject, or every field after the first mismatch is read as the wrong member.
			/// </summary>
			protected override void WriteChildren(PgOnConflictClause node, SerializerContext ctx) {
				ctx.Write<SqlKeyword>(node.On);
				ctx.Write<PgKeyword>(node.Conflict);
				node.ConflictTarget.Serialize(ctx);
				ctx.Write<PgConflictAction>(node.ConflictAction);
			}

			/// <summary>
			/// Goes through the filler constructor, so deserialized members are stored without null
			/// checks.
			/// </summary>
			protected override PgOnConflictClause CreateObject(SerializerContext ctx) {
				return new PgOnConflictClause((SqlKeyword)ctx.Read(), (PgKeyword)ctx.Read(), Option<PgConflictTarget>.Read(ctx), (PgConflictAction)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Holds only the target and the action; the keywords are not builder members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<PgOnConflictClause> {
			private Member<PgConflictTarget> conflictTarget;
			private Member<PgConflictAction> conflictAction;

			/// <summary>
			/// When seeded from a node, the target is copied only if present, otherwise its member
			/// stays unset. The action is always copied.
			/// </summary>
			public Builder(PgOnConflictClause origin = null) : base(origin) {
				if (origin != null) {
					if (origin.ConflictTarget.HasValue) this.conflictTarget.Value = origin.ConflictTarget.Value;
					 this.conflictAction.Value = origin.ConflictAction;
				}
			}

			public override int TypeId { 
				get {
					return PgConstants.OnConflictClause; 
				}
			}

			public PgConflictTarget ConflictTarget {
				get {
					return this.conflictTarget.Value; 
				}
				set { 
					this.conflictTarget.SetValue(value, this);
				}
			}

			/// <summary>Gets builder object corresponding to property ConflictTarget.</summary>
			public TBuilder GetConflictTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgConflictTarget where TBuilder : BaseBuilder, IAstBuilder<TNode> { 
				return base.GetBuilder<PgConflictTarget, TNode, TBuilder>(factory, ref this.conflictTarget);
			}

			/// <summary>Assigns a builder object to property ConflictTarget.</summary>
			public void SetConflictTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgConflictTarget { 
				this.conflictTarget.SetBuilder(builder, this);
			}

			public MemberProxy<PgConflictTarget> GetConflictTargetSlot() { 
				return BaseBuilder.CreateMemberProxy<PgOnConflictClause.Builder, PgConflictTarget>(this, (__builder) => ref __builder.conflictTarget);
			}

			public PgConflictAction ConflictAction {
				get {
					return this.conflictAction.Value; 
				}
				set { 
					// Rejects null here, whereas the ConflictTarget setter accepts any value.
					this.conflictAction.SetValue(value ?? throw new ArgumentNullException("value", "ConflictAction value can't be null."), this);
				}
			}

			/// <summary>Gets builder object corresponding to property ConflictAction.</summary>
			public TBuilder GetConflictActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgConflictAction where TBuilder : BaseBuilder, IAstBuilder<TNode> { 
				return base.GetBuilder<PgConflictAction, TNode, TBuilder>(factory, ref this.conflictAction);
			}

			/// <summary>Gets builder object corresponding to property ConflictAction.</summary>
			public PgConflictAction.Builder GetConflictActionBuilder() {
				return GetConflictActionBuilder<PgConflictAction, PgConflictAction.Builder>(PgConflictAction.Factory);
			}

			/// <summary>Assigns a builder object to property ConflictAction.</summary>
			public void SetConflictActionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgConflictAction { 
				this.conflictAction.SetBuilder(builder, this);
			}

			public MemberProxy<PgConflictAction> GetConflictActionSlot() { 
				return BaseBuilder.CreateMemberProxy<PgOnConflictClause.Builder, PgConflictAction>(this, (__builder) => ref __builder.conflictAction);
			}

			/// <summary>
			/// A builder attached to the target takes precedence over a plain target value. With an
			/// origin, the result comes from Origin.Copy, so the origin's keywords are kept.
			/// Without one, PgEmit.OnConflictClause receives the action, the target and Comments,
			/// and any ArgumentNullException it raises is replaced by the exception from
			/// GetMissingMemberException.
			/// </summary>
			protected override PgOnConflictClause BuildImpl() {
				if (this.Origin != null) {
					return this.Origin.Copy(
						Option.New<PgConflictTarget>(this.conflictTarget.Builder?.Build() ?? this.conflictTarget.Value), 
						conflictAction: this.conflictAction.GetValue(), 
						trackerTokenSource: this.CopyTrackerToken);
				}
				try {
					return PgEmit.Instance.OnConflictClause(this.conflictAction.GetValue(), this.conflictTarget.Builder?.Build() ?? this.conflictTarget.Value, Comments);
				} catch (ArgumentNullException __ex) {
					throw GetMissingMemberException(__ex);
				}
			}
		}
	}
}
