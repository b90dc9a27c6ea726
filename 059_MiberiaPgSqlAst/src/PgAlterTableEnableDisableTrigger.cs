/*
 * Models an enable/disable trigger clause as two immutable syntax-tree nodes. The outer node holds
 * an enable/disable keyword, an optional replica/always keyword, a trigger keyword and an optional
 * target node. The inner node holds a choice between a SqlName and a PgAllUserKeyword. Each node
 * exposes its members as ordered slots, and its serializer writes and reads them in that same
 * order. Modified copies come from Copy or Replace, which both call PgEmit.Instance, or from the
 * nested Builder classes. The outer builder holds the inner node or its builder in its Value
 * member and builds that child before the parent.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;


namespace Miberia.Pg.Sql.Ast {
	/// <summary>
	/// The outer node adds Trigger and Value to the EnableDisable and ReplicaAlways members it
	/// inherits, and reports itself as a code unit in the TRIGGER category.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class PgAlterTableEnableDisableTrigger : PgEnableDisableReplicaAlways, ISqlCodeUnit {
		#region NodeName

		/// <summary>
		/// Name of this node type as defined in the schema.
		/// </summary>
		public new const string NodeName = "AlterTableEnableDisableTrigger";

		#endregion


		#region Members

		/// <summary>
		/// KEYWORD rule result.
		/// </summary>
		/// <seealso cref="Miberia.AnsiSql.AST.SqlKeyword"/>
		public readonly SqlKeyword Trigger;

		/// <summary>
		/// node rule result.
		/// </summary>
		/// <seealso cref="PgAlterTableEnableDisableTriggerValue"/>
		public readonly Option<PgAlterTableEnableDisableTriggerValue> Value;

		/// <summary>
		/// Never read; it exists so the static constructor can touch PgLanguageServices before this
		/// type is used.
		/// </summary>
		private static readonly Nil InitToken;
		#endregion


		#region Constructors
		/// <summary>
		/// MemberValidation runs while the arguments are evaluated, so null required members throw
		/// before the base constructor runs. The trailing 0 selects the filler constructor below.
		/// </summary>
		internal PgAlterTableEnableDisableTrigger(SqlEnableDisableKeyword enableDisable, Option<PgReplicaAlwaysKeyword> replicaAlways, SqlKeyword trigger, Option<PgAlterTableEnableDisableTriggerValue> value)
			: this(MemberValidation(enableDisable, trigger) ? enableDisable : null, replicaAlways, trigger, value, 0) {
		}

		/// <summary>
		/// Returns true only so it can sit inside a constructor-chain conditional; on failure it
		/// throws instead of returning false.
		/// </summary>
		static bool MemberValidation(SqlEnableDisableKeyword enableDisable, SqlKeyword trigger) {
			// EnableDisable is tested first, so when both members are null the exception names
			// EnableDisable.
			string errKey = enableDisable == null ? "EnableDisable" : trigger == null ? "Trigger" : null;
			if (errKey != null) {
				throw new System.ArgumentNullException(errKey, "PgAlterTableEnableDisableTrigger must not contain null members.");
			}
			return true;
		}

		///<remarks>Do not use directly!</remarks>
		[Obsolete("Explicit support for processor overloading")]
		protected PgAlterTableEnableDisableTrigger(SqlEnableDisableKeyword enableDisable, Option<PgReplicaAlwaysKeyword> replicaAlways, SqlKeyword trigger, Option<PgAlterTableEnableDisableTriggerValue> value, int __filler)
			: base(enableDisable, replicaAlways, 0) {
			// The filler overload assigns without any null check; callers that need validation
			// must go through the internal constructor above.
			Trigger = trigger;
			Value = value;
		}

		/// <summary>
		/// Same validation as the first internal constructor, but keeps the source location passed
		/// by reference.
		/// </summary>
		internal PgAlterTableEnableDisableTrigger(SqlEnableDisableKeyword enableDisable, Option<PgReplicaAlwaysKeyword> replicaAlways, SqlKeyword trigger, Option<PgAlterTableEnableDisableTriggerValue> value
			, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(enableDisable, trigger) ? enableDisable : null, replicaAlways, trigger, value) {
		}
		///<remarks>Do not use directly!</remarks>
		protected PgAlterTableEnableDisableTrigger(ref LocationInfo locationInfo, SqlEnableDisableKeyword enableDisable, Option<PgReplicaAlwaysKeyword> replicaAlways, SqlKeyword trigger, Option<PgAlterTableEnableDisableTriggerValue> value)
				: base(ref locationInfo, enableDisable, replicaAlways) {
			Trigger = trigger;
			Value = value;
		}

		///<remarks>Do not use directly!</remarks>
		protected PgAlterTableEnableDisableTrigger(ref LocationInfo locationInfo, bool isError)
				: base(ref locationInfo, isError) {
		}

		///<remarks>Do not use directly!</remarks>
		protected internal PgAlterTableEnableDisableTrigger(Sequence<PlainAtom> text)
				: base(text) {
		}

		///<remarks>Do not use directly!</remarks>
		protected internal PgAlterTableEnableDisableTrigger(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
		}

		///<remarks>Do not use directly!</remarks>
		protected PgAlterTableEnableDisableTrigger(PlainAtom node)
				: base(node) {
		}
		#endregion

		protected override int AstType {
			get {
				return PgConstants.AlterTableEnableDisableTrigger;
			}
		}

		public string CodeUnitCategory {
			get {
				return "TRIGGER";
			}
		}

		/// <summary>
		/// Maps the keyword kind to an element kind: a DISABLE keyword gives Disable, and every
		/// other kind, ENABLE included, gives Enable.
		/// </summary>
		public ElementKind GetElementKind() {
			return EnableDisable.Kind == AnsiSql.AST.Keyword.Disable ? 
				ElementKind.Disable : ElementKind.Enable;
		}

		/// <summary>
		/// Slot indexes 0 to 3 follow the member order EnableDisable, ReplicaAlways, Trigger,
		/// Value, which matches SlotCount and the serializer order; optional members fill their
		/// slot through Option.Fill.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:
					return slot.Fill(EnableDisable);
				case 1:
					return ReplicaAlways.Fill(ref slot);
				case 2:
					return slot.Fill(Trigger);
				case 3:
					return Value.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount {
			get {
				return 4;
			}
		}

		#region Node Factory Members

		/// <summary>
		/// Created on first read of Factory and cached in this static field.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// The factory builds error nodes from a location or from raw text, and seeds builders from
		/// existing nodes.
		/// </summary>
		private class NodeFactory : Factory<PgAlterTableEnableDisableTrigger, PgAlterTableEnableDisableTrigger.Builder> {
			protected override PgAlterTableEnableDisableTrigger CreateErrorNode(ref LocationInfo location) {
				return new PgAlterTableEnableDisableTrigger(ref location);
			}
			protected override PgAlterTableEnableDisableTrigger CreateErrorNode(Sequence<PlainAtom> text) {
				return new PgAlterTableEnableDisableTrigger(text);
			}
			public override PgAlterTableEnableDisableTrigger.Builder CreateBuilder(PgAlterTableEnableDisableTrigger node) {
				return new PgAlterTableEnableDisableTrigger.Builder(node);
			}
		}

		/// <summary>
		/// Creates a builder from this node.
		/// </summary>
		/// <returns>A builder of <see cref="PgAlterTableEnableDisableTrigger"/>.</returns>
		public static Factory<PgAlterTableEnableDisableTrigger, PgAlterTableEnableDisableTrigger.Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#endregion

		#region Serializer
		/// <summary>
		/// Serializer key returned by Key; the inner class in this file uses a different constant.
		/// </summary>
		private const long uniqueKey = 639276723731458318L;

		/// <summary>
		/// Custom serializer for <see cref="PgAlterTableEnableDisableTrigger"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgAlterTableEnableDisableTrigger> {
			public override long Key {
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes members in slot order; CreateObject must read them back in exactly this
			/// order, with optional members going through their Option serializers.
			/// </summary>
			protected override void WriteChildren(PgAlterTableEnableDisableTrigger node, SerializerContext ctx) {
				ctx.Write(node.EnableDisable);
				node.ReplicaAlways.Serialize(ctx);
				ctx.Write(node.Trigger);
				node.Value.Serialize(ctx);
			}

			/// <summary>
			/// Rebuilds through the filler constructor, so deserialized nodes skip the null checks
			/// of MemberValidation.
			/// </summary>
			protected override PgAlterTableEnableDisableTrigger CreateObject(SerializerContext ctx) {
				return new PgAlterTableEnableDisableTrigger(
					/* 0: EnableDisable */ (SqlEnableDisableKeyword)ctx.Read(),
					/* 1: ReplicaAlways */ Option<PgReplicaAlwaysKeyword>.Read(ctx),
					/* 2: Trigger */ (SqlKeyword)ctx.Read(),
					/* 3: Value */ Option<PgAlterTableEnableDisableTriggerValue>.Read(ctx),
					0
				);
			}
		}
		#endregion

		#region Rewriting Support
		/// <summary>
		/// Overrides the base-class copy hook so copies made through the base type keep this
		/// derived type, along with its Trigger and Value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected override PgEnableDisableReplicaAlways CopyEnableDisableReplicaAlways(
			SqlEnableDisableKeyword enableDisable, ReplicaAlwaysKeyword? replicaAlways, ICopyTrackerTokenSource trackerTokenSource)
			=> Copy(enableDisable: enableDisable, replicaAlways: replicaAlways, trackerTokenSource: trackerTokenSource);

		/// <summary>
		/// Returns a derived node that includes the change specified.
		/// </summary>
		/// <param name="enableDisable">Pass different value matching type EnableDisable to replace value of property.</param>
		/// <param name="replicaAlways">Pass different value matching type ReplicaAlways to replace value of property.</param>
		/// <param name="value">Pass different value matching type Value to replace value of property.</param>
		/// <param name="trackerTokenSource">Required. Controls the copy tracking through all members.</param>
		/// <returns> A new node with the changes requested.</returns>
		/// <exception cref="System.ArgumentNullException">Can't assign null value to enableDisable.</exception>
		public PgAlterTableEnableDisableTrigger Copy(SqlEnableDisableKeyword enableDisable = null, ReplicaAlwaysKeyword? replicaAlways = null, 
			Option<PgAlterTableEnableDisableTriggerValue>? value = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// A null argument means keep the current member. Trigger is always copied from this
			// node, and a passed ReplicaAlwaysKeyword is converted into the node keyword type.
			// Because null means keep, Copy cannot clear an existing ReplicaAlways or Value.
			PgAlterTableEnableDisableTrigger result = PgEmit.Instance.CreateAlterTableEnableDisableTrigger(enableDisable == null ? this.EnableDisable : enableDisable, replicaAlways != null ? (Option<PgReplicaAlwaysKeyword>)(PgReplicaAlwaysKeyword)replicaAlways.Value : ReplicaAlways, this.Trigger, value != null ? value.Value : this.Value);
			// Registers the finished node with the caller's tracker token source.
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		#endregion

		#region BaseAst Member
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Applies the replacer context to each member in slot order and emits a new node from
			// the results.
			return PgEmit.Instance.CreateAlterTableEnableDisableTrigger(
					ctx.Apply(EnableDisable), 
					ctx.Apply(ReplicaAlways), 
					ctx.Apply(Trigger), 
					ctx.Apply(Value));
		}

		public override LanguageServices Services {
			[ExcludeFromCodeCoverage]
			get { return PgLanguageServices.Instance; }
		}

		/// <summary>
		/// Reading PgLanguageServices.InitToken forces that class's static initialization to run
		/// before any member of this class is first used.
		/// </summary>
		static PgAlterTableEnableDisableTrigger() {
			InitToken = PgLanguageServices.InitToken;
		}
		#endregion


		#region Builder Class

		/// <summary>
		/// Mutable counterpart of the node. It has no Trigger field, so built nodes get the trigger
		/// keyword from PgEmit or from the origin.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgAlterTableEnableDisableTrigger> {

			SqlEnableDisableKeyword enableDisable;
			/// <summary>
			/// The builder stores the replica/always choice as a nullable enum rather than a node;
			/// null means absent.
			/// </summary>
			ReplicaAlwaysKeyword? replicaAlways;
			/// <summary>
			/// Holds either a plain Value node or a child builder for it; BuildImpl prefers the
			/// child builder when one exists.
			/// </summary>
			BaseBuilder.Member<PgAlterTableEnableDisableTriggerValue> value;


			/// <summary>
			/// With an origin, the builder starts from that node's members, converting the
			/// ReplicaAlways node's Kind to the enum. Without one, every member starts empty.
			/// </summary>
			public Builder(PgAlterTableEnableDisableTrigger origin = null)
				: base(origin) {
				if (origin != null) {
					this.enableDisable = origin.EnableDisable;
					if (origin.ReplicaAlways.HasValue)
						this.replicaAlways = (ReplicaAlwaysKeyword)origin.ReplicaAlways.Value.Kind;
					if ((origin.Value.HasValue))
						this.value.Value = origin.Value.Value;
				}
			}


			[ExcludeFromCodeCoverage]
			public override int TypeId {
				get { return PgConstants.AlterTableEnableDisableTrigger; }
			}

			/// <summary>
			/// See <see cref="PgAlterTableEnableDisableTrigger.EnableDisable"/>.
			/// </summary>
			public SqlEnableDisableKeyword EnableDisable {
				get { return this.enableDisable; }
				set { 
					// Null is refused only for a builder without an origin; with an origin, null
					// makes Copy keep the origin's EnableDisable.
					if( Origin == null && value == null ) {
						throw new ArgumentNullException("value", "EnableDisable value can't be null.");
					}
					this.enableDisable = value; 
					SetModified();
				}
			}

			/// <summary>
			/// See <see cref="PgAlterTableEnableDisableTrigger.ReplicaAlways"/>.
			/// </summary>
			public ReplicaAlwaysKeyword? ReplicaAlways {
				get { return this.replicaAlways; }
				set { this.replicaAlways = value; SetModified(); }
			}

			/// <summary>
			/// See <see cref="PgAlterTableEnableDisableTrigger.Value"/>.
			/// </summary>
			public PgAlterTableEnableDisableTriggerValue Value {
				get { return value.Value; }
				// SetValue is given this builder so the member can mark the builder modified.
				set { this.value.SetValue(value, this); }
			}
			
			/// <summary>
			/// Retrieves the builder for child PgAlterTableEnableDisableTriggerValue held in the Value.
			/// </summary>
			/// <returns>Builder instance which if modified can be assigned back into this object.</returns>
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: PgAlterTableEnableDisableTriggerValue where TBuilder: BaseBuilder, IAstBuilder<TNode> {
				// Returns a child builder over the value member, created through the given
				// factory; edits to it are built into Value by BuildImpl.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref value);
			}

			public PgAlterTableEnableDisableTriggerValue.Builder GetValueBuilder() {
				return GetValueBuilder(PgAlterTableEnableDisableTriggerValue.Factory);
			}
			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: PgAlterTableEnableDisableTriggerValue {
				value.SetBuilder(builder, this);
			}
			/// <summary>
			/// The proxy reaches the private value field through a ref-returning lambda, so writes
			/// through the proxy land in this builder.
			/// </summary>
			public MemberProxy<PgAlterTableEnableDisableTriggerValue> GetValueSlot() {
				return BaseBuilder.CreateMemberProxy<Builder, PgAlterTableEnableDisableTriggerValue>(this, builder => ref builder.value);
			}

			/// <summary>
			/// With an origin, BuildImpl copies that node with the builder's members and
			/// copy-tracker token; otherwise it emits a new node, including the builder's comments.
			/// </summary>
			protected override PgAlterTableEnableDisableTrigger BuildImpl() {
				if (Origin != null) {
					// The Value argument is always wrapped in an Option, so Copy treats it as
					// given rather than as keep-current.
					return Origin.Copy(enableDisable, replicaAlways, Option.New((value.Builder?.Build() ?? value.Value)), this.CopyTrackerToken);
				}
				try {
					return PgEmit.Instance.AlterTableEnableDisableTrigger( 
						enableDisable,
						replicaAlways,
						(value.Builder?.Build() ?? value.Value)
						, Comments);
				} catch( ArgumentNullException ex ) {
					// A null required member, such as a missing EnableDisable, is reported as the
					// framework's missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Inner node holding the target of the trigger clause as a two-way choice.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class PgAlterTableEnableDisableTriggerValue : PgCompound {
		#region NodeName

		/// <summary>
		/// Name of this node type as defined in the schema.
		/// </summary>
		public const string NodeName = "AlterTableEnableDisableTriggerValue";

		#endregion

		#region Members

		/// <summary>
		/// node rule result.
		/// </summary>
		/// <seealso cref="Miberia.AnsiSql.AST.SqlName"/>
		/// <seealso cref="PgAllUserKeyword"/>
		public readonly Choice<SqlName, PgAllUserKeyword> Value;
		#endregion


		#region Constructors
		/// <summary>
		/// A Choice whose held value is null, including a default Choice, is rejected.
		/// </summary>
		static bool MemberValidation(Choice<SqlName, PgAllUserKeyword> value) {
			string errKey = value.Value == null ? "Value" : null;
			if (errKey != null) {
				throw new System.ArgumentNullException(errKey, "PgAlterTableEnableDisableTriggerValue must not contain null members.");
			}
			return true;
		}

		///<remarks>Do not use directly!</remarks>
		[ExcludeFromCodeCoverage]
		internal PgAlterTableEnableDisableTriggerValue(Choice<SqlName, PgAllUserKeyword> value) : this(MemberValidation(value) ? value : default, 0) { }

		/// <summary>
		/// The validating constructor that also keeps the source location; it marks the node as not
		/// an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgAlterTableEnableDisableTriggerValue(Choice<SqlName, PgAllUserKeyword> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : default) { }

		/// <summary>
		/// Assigns without validation; the serializer uses it to rebuild nodes.
		/// </summary>
		[Obsolete("Explicit support for processor overloading")]
		protected PgAlterTableEnableDisableTriggerValue(Choice<SqlName, PgAllUserKeyword> value, int __filler)
				: base(0) {
			Value = value;
		}

		///<remarks>Do not use directly!</remarks>
		protected PgAlterTableEnableDisableTriggerValue(ref LocationInfo locationInfo, Choice<SqlName, PgAllUserKeyword> value)
				: base(ref locationInfo, false) {
			Value = value;
		}

		///<remarks>Do not use directly!</remarks>
		protected PgAlterTableEnableDisableTriggerValue(ref LocationInfo locationInfo, bool isError)
				: base(ref locationInfo, isError) {
		}

		///<remarks>Do not use directly!</remarks>
		protected internal PgAlterTableEnableDisableTriggerValue(Sequence<PlainAtom> text)
				: base(text) {
		}

		///<remarks>Do not use directly!</remarks>
		protected internal PgAlterTableEnableDisableTriggerValue(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
		}

		///<remarks>Do not use directly!</remarks>
		protected PgAlterTableEnableDisableTriggerValue(PlainAtom node)
				: base(node) {
		}
		#endregion

		protected override int AstType {
			get {
				return PgConstants.AlterTableEnableDisableTriggerValue;
			}
		}

		/// <summary>
		/// This node has a single slot, index 0, holding the choice; any other index throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:
					return Value.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount {
			get {
				return 1;
			}
		}

		#region Node Factory Members

		private static NodeFactory factory;

		private class NodeFactory : Factory<PgAlterTableEnableDisableTriggerValue, PgAlterTableEnableDisableTriggerValue.Builder> {
			protected override PgAlterTableEnableDisableTriggerValue CreateErrorNode(ref LocationInfo location) {
				return new PgAlterTableEnableDisableTriggerValue(ref location);
			}
			protected override PgAlterTableEnableDisableTriggerValue CreateErrorNode(Sequence<PlainAtom> text) {
				return new PgAlterTableEnableDisableTriggerValue(text);
			}
			public override PgAlterTableEnableDisableTriggerValue.Builder CreateBuilder(PgAlterTableEnableDisableTriggerValue node) {
				return new PgAlterTableEnableDisableTriggerValue.Builder(node);
			}
		}

		/// <summary>
		/// Creates a builder from this node.
		/// </summary>
		/// <returns>A builder of <see cref="PgAlterTableEnableDisableTriggerValue"/>.</returns>
		public static Factory<PgAlterTableEnableDisableTriggerValue, PgAlterTableEnableDisableTriggerValue.Builder> Factory {
			// Created on first read and cached in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#endregion

		#region Serializer
		/// <summary>
		/// Serializer key for the inner node, different from the outer node's key.
		/// </summary>
		private const long uniqueKey = 639276723731459973L;

		/// <summary>
		/// Custom serializer for <see cref="PgAlterTableEnableDisableTriggerValue"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgAlterTableEnableDisableTriggerValue> {
			public override long Key {
				get { return uniqueKey; }
			}

			protected override void WriteChildren(PgAlterTableEnableDisableTriggerValue node, SerializerContext ctx) {
				node.Value.Serialize(ctx);
			}

			/// <summary>
			/// Reads the choice and uses the unvalidated filler constructor, mirroring
			/// WriteChildren.
			/// </summary>
			protected override PgAlterTableEnableDisableTriggerValue CreateObject(SerializerContext ctx) {
				return new PgAlterTableEnableDisableTriggerValue(
					/* 0: Value */ Choice<SqlName, PgAllUserKeyword>.Read(ctx),
					0
				);
			}
		}
		#endregion

		#region Rewriting Support
		/// <summary>
		/// Returns a derived node that includes the change specified.
		/// </summary>
		/// <param name="value">Pass different value matching type Value to replace value of property.</param>
		/// <param name="trackerTokenSource">Required. Controls the copy tracking through all members.</param>
		/// <returns> A new node with the changes requested.</returns>
		/// <exception cref="System.ArgumentNullException">Can't assign null value to value.</exception>
		public PgAlterTableEnableDisableTriggerValue Copy(Choice<SqlName, PgAllUserKeyword> value = default(Choice<SqlName, PgAllUserKeyword>), ICopyTrackerTokenSource trackerTokenSource = null) {
			// A choice whose Kind is 0, which is the default parameter value, means keep the
			// current Value; any other choice replaces it.
			PgAlterTableEnableDisableTriggerValue result = PgEmit.Instance.CreateAlterTableEnableDisableTriggerValue(value.Kind == 0 ? this.Value : value);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		#endregion

		#region BaseAst Member
		/// <summary>
		/// Applies the replacer context to the single choice member and emits a new node from the
		/// result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return PgEmit.Instance.CreateAlterTableEnableDisableTriggerValue(
					ctx.Apply(Value));
		}
		#endregion


		#region Builder Class

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgAlterTableEnableDisableTriggerValue> {

			Choice<SqlName, PgAllUserKeyword> value;
			/// <summary>
			/// Created lazily from value by ValueBuilder. When present, it takes precedence over
			/// value at build time.
			/// </summary>
			ChoiceBuilder<SqlName, PgAllUserKeyword> valueBuilder;


			public Builder(PgAlterTableEnableDisableTriggerValue origin = null)
				: base(origin) {
				if (origin != null) {
					this.value = origin.Value;
				}
			}


			[ExcludeFromCodeCoverage]
			public override int TypeId {
				get { return PgConstants.AlterTableEnableDisableTriggerValue; }
			}

			/// <summary>
			/// Access to Value node as a Builder. Instantiates it if necessary.
			/// </summary>
			/// <remarks>Lock the builder during reference to keep valueBuilder synchronized with value.</remarks>
			public ChoiceBuilder<SqlName, PgAllUserKeyword> ValueBuilder {
				// The first read creates the choice builder from the current value; later reads
				// return that same builder.
				get { return valueBuilder ?? (valueBuilder = CreateChoiceBuilder(value)); }
			}

			/// <summary>
			/// See <see cref="PgAlterTableEnableDisableTriggerValue.Value"/>.
			/// </summary>
			public Choice<SqlName, PgAllUserKeyword> Value {
				get { return this.value; }
				set { 
					// Null is refused only without an origin; with an origin, a default choice
					// makes Copy keep the origin's Value.
					if( Origin == null && value.Value == null ) {
						throw new ArgumentNullException("value", "Value value can't be null.");
					}
					this.value = value; 
					// Discards the choice builder so that a later build uses the value just
					// assigned instead of stale builder state.
					SetModified();valueBuilder = null;
				}
			}

			protected override PgAlterTableEnableDisableTriggerValue BuildImpl() {
				if (Origin != null) {
					// The built choice is also written back into the value field, so the builder
					// keeps the value it last built.
					return Origin.Copy(this.value = (this.valueBuilder != null ? this.valueBuilder.Build() : this.value),this.CopyTrackerToken);
				}
				try {
					return PgEmit.Instance.AlterTableEnableDisableTriggerValue(
						this.value = (this.valueBuilder != null ? this.valueBuilder.Build() : this.value)
						);
				} catch( ArgumentNullException ex ) {
					// A null choice from a builder without an origin is reported as the
					// framework's missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}

} // Miberia.Pg.Sql.Ast
