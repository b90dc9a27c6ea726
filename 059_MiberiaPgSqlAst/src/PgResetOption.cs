/*
 * Defines an immutable syntax-tree node that pairs a reset keyword with a value that is either a
 * keyword or an expression, and that can serve as a routine characteristic or a DDL option. The
 * internal constructors reject null members and then pass the members on to protected constructors
 * that only store them; further constructors build error nodes from a location or from raw text.
 * GetSlot, the serializer and Replace all visit Reset and then Value. The nested Builder keeps a
 * mutable Value and produces a node through Copy when it wraps an origin, or through PgEmit
 * otherwise.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast {
	public class PgResetOption : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption, IPgAst {
		public const string NodeName = "ResetOption";

		/// <summary>
		/// Set by the static constructor from PgLanguageServices.InitToken, so PgLanguageServices
		/// is initialized before the first node exists; every instance constructor reads it and
		/// discards the result.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Returned as the serializer's Key to tag this node type in serialized data, so it must
		/// differ from other node types' keys such as the one in PgSetSchema.
		/// </summary>
		private const long uniqueKey = 639276723731505905L;

		#region Fields
		public readonly PgKeyword Reset;
		public readonly Choice<SqlKeyword, SqlExpr> Value;
		#endregion

		#region Constructors
		static PgResetOption() {
			InitToken = PgLanguageServices.InitToken;
		}

		/// <summary>
		/// Validation sits inside the chaining call because nothing can run before `this(...)`; the
		/// conditional always yields reset, since MemberValidation either returns true or throws.
		/// </summary>
		internal PgResetOption(PgKeyword reset, 
		            Choice<SqlKeyword, SqlExpr> value): this(MemberValidation(reset, value) ? reset : null, value, 0) {}
		private static bool MemberValidation(PgKeyword reset, 
		            Choice<SqlKeyword, SqlExpr> value) {
			// Reset is checked first, so when both members are missing the exception names Reset.
			// Value is a struct, so a missing value is detected through its payload.
			var argName = reset == null ? nameof(Reset) :
			value.Value == null ? nameof(Value) :
			null;
			if (argName != null)
			    throw new ArgumentNullException(argName, "PgResetOption must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The `__filler` argument exists only to give this overload a different signature from the
		/// validating one; the deserializer calls it, so read nodes skip the null check.
		/// </summary>
		protected PgResetOption(PgKeyword reset, 
		            Choice<SqlKeyword, SqlExpr> value, int __filler): base(0) {
			_ = InitToken;
			Reset = reset;
			Value = value;
		}

		internal PgResetOption(PgKeyword reset, 
		            Choice<SqlKeyword, SqlExpr> value, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(reset, value) ? reset : null, value) {}
		
		protected PgResetOption(ref LocationInfo locationInfo, PgKeyword reset, 
		            Choice<SqlKeyword, SqlExpr> value): base(ref locationInfo, false) {
			_ = InitToken;
			Reset = reset;
			Value = value;
		}

		protected PgResetOption(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
			_ = InitToken;
		}

		protected internal PgResetOption(Sequence<PlainAtom> text): base(text) {
			_ = InitToken;
		}

		/// <summary>
		/// Used by NodeFactory for error nodes: isError is true, Reset stays null and Value keeps
		/// its default.
		/// </summary>
		protected internal PgResetOption(ref LocationInfo locationInfo): base(ref locationInfo, true) {
			_ = InitToken;
		}
		
		protected PgResetOption(PlainAtom node): base(node) {
			_ = InitToken;
		}
		#endregion


		#region Slots
		protected override int AstType { get { return PgConstants.ResetOption; } }
		
		/// <summary>
		/// Index 0 is Reset and index 1 is Value, matching SlotCount. The Choice fills the slot
		/// itself with whichever alternative it holds.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) return slot.Fill(Reset);
			if (index == 1) return Value.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}
		
		protected override int SlotCount { get { return 2; } }
		#endregion
		
		#region Factories
		private sealed class NodeFactory : Factory<PgResetOption, Builder> {
			protected override PgResetOption CreateErrorNode(ref LocationInfo location) {
				return new PgResetOption(ref location);
			}
			
			protected override PgResetOption CreateErrorNode(Sequence<PlainAtom> text) {
				return new PgResetOption(text);
			}
			
			public override Builder CreateBuilder(PgResetOption node) { return new Builder(node); }
		}

		private static Factory<PgResetOption, Builder> factory;
		
		public static Factory<PgResetOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		#endregion

		#region Copy / Update / Replace
		/// <summary>
		/// Create a copy of the current node with the provided members updated.
		/// </summary>
		public PgResetOption Copy(Choice<SqlKeyword, SqlExpr> value = new Choice<SqlKeyword, SqlExpr>(),
		            ICopyTrackerTokenSource? trackerTokenSource = null) {
			// Reset is always carried over. An empty Choice (Kind None, the default argument)
			// keeps the current Value.
			var res = PgEmit.Instance.CreateResetOption(
                Reset,
                value.Kind == ChoiceKind.None ? Value : value);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		protected override Compound Replace(ReplacerContext ctx) {
			return PgEmit.Instance.CreateResetOption(
			    ctx.Apply(Reset),
			    ctx.Apply(Value));
		}
		#endregion

		public override LanguageServices Services => PgLanguageServices.Instance;
		
		#region File-based Serialization
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgResetOption> {
			public override long Key => uniqueKey;
			/// <summary>
			/// The write order must match the read order in CreateObject: Reset first, then the
			/// Value choice.
			/// </summary>
			protected override void WriteChildren(PgResetOption node, SerializerContext ctx) {
				ctx.Write(node.Reset);
				node.Value.Serialize(ctx);
			}
			
			protected override PgResetOption CreateObject(SerializerContext ctx) {
				return new PgResetOption((PgKeyword)ctx.Read(), 
				            Choice<SqlKeyword, SqlExpr>.Read(ctx), 0);
			}
		}
		#endregion

		/// <summary>
		/// Provides an optional wrapper around <see cref="PgResetOption"/>
		///  with mutable members.
		/// </summary>
		public class Builder : CompoundBuilder<PgResetOption> {
			private Choice<SqlKeyword, SqlExpr> value;
			/// <summary>
			/// When this is non-null it overrides the value field at build time.
			/// </summary>
			private ChoiceBuilder<SqlKeyword, SqlExpr>? valueBuilder;

			public Builder(PgResetOption? origin = null): base(origin) {
				if (origin != null) {
					this.value = origin.Value;
				}
			}
			
			public override int TypeId { get { return PgConstants.ResetOption; } }
			
			public ChoiceBuilder<SqlKeyword, SqlExpr> ValueBuilder {
				get {
					return valueBuilder ?? (valueBuilder = CreateChoiceBuilder(value));
				}
			}
			
			/// <summary>
			/// Gets or sets the value of the Value member.
			/// </summary>
			public Choice<SqlKeyword, SqlExpr> Value {
				get {
					return value;
				}
				set {
					// The null check applies only to builders without an Origin. Assigning a value
					// discards any choice builder, so a stale builder cannot overwrite the new
					// value at build time.
					if (Origin == null && value.Value == null)
						throw new ArgumentNullException(nameof(value), "Value value can't be null.");
					this.value = value;
					SetModified();
					valueBuilder = null;
				}
			}
			
			protected override PgResetOption BuildImpl() {
				if (Origin != null) {
					// The built choice is stored back into value, so later reads of Value see it.
					// Copy keeps the origin's Reset keyword.
					return Origin.Copy(valueBuilder != null ? value = valueBuilder.Build() : value, CopyTrackerToken);
				}
				// No Reset is passed here. An ArgumentNullException about a missing member is
				// rethrown through GetMissingMemberException.
				try {
					return PgEmit.Instance.ResetOption(
					valueBuilder != null ? value = valueBuilder.Build() : value,
					Comments);
				} catch (ArgumentNullException exception) {
				    throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
