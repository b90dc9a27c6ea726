using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
namespace Miberia.Ora.Sql.Ast {
	/// <summary>
	/// Summary description for AST-XML: OraRejectLimitValue
	/// </summary>
	public class OraRejectLimitValue: OraRejectLimit {
		public readonly Choice<SqlLiteral, OraKeyword> Value;

		#region ctors
		 /// <summary>
		/// Constructor used by parser in abscence of declared hint for internal use only 
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraRejectLimitValue(OraKeyword reject, SqlKeyword limit, Choice<SqlLiteral, OraKeyword> value) : 
				this((MemberValidation(reject, limit, value) ? reject : null), limit, value, 0) {}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword reject, SqlKeyword limit, Choice<SqlLiteral, OraKeyword> value) {
			// All three members are required; these checks run before the field-setting
			// constructor via the conditional in the constructor call.
			if (reject == null) { throw new System.ArgumentNullException("Reject", "OraRejectLimitValue must not contain null members."); }
			if (limit == null) { throw new System.ArgumentNullException("Limit", "OraRejectLimitValue must not contain null members."); }
			if (value.Value == null) { throw new System.ArgumentNullException("Value", "OraRejectLimitValue must not contain null members."); }
			return true;
		}

		/// <summary>
		/// Constructor used by factory - should be protected
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRejectLimitValue(OraKeyword reject, SqlKeyword limit, Choice<SqlLiteral, OraKeyword> value, int __filler): base(reject, limit, 0) { 
			this.Value = value;
		}


		/// <summary>
		/// Parser-time factory method for internal use
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraRejectLimitValue(OraKeyword reject, SqlKeyword limit, Choice<SqlLiteral, OraKeyword> value, ref LocationInfo locationInfo): this(ref locationInfo, (MemberValidation(reject, limit, value) ? reject : null), limit, value) {}
		
		/// <summary>
		/// Constructor used by factory - should be protected
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRejectLimitValue(ref LocationInfo locationInfo, OraKeyword reject, SqlKeyword limit, Choice<SqlLiteral, OraKeyword> value): base(ref locationInfo, reject, limit) { 
			this.Value = value;
		}


		/// <summary>
		/// Constructor used by parser for iferror
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRejectLimitValue(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { 
		}

		/// <summary>
		/// Constructor used by Error class
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraRejectLimitValue(Sequence<PlainAtom> text): base(text) {
		}

		/// <summary>
		/// Constructor used by Leftover class
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraRejectLimitValue(ref LocationInfo locationInfo): base(ref locationInfo, true) {
		}

		/// <summary>
		/// for copy operation
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRejectLimitValue(PlainAtom node) : base(node) {
		}
		#endregion

		#region Properties
		/// <summary>
		/// Same as <c>GetType().GetHashCode()</c>, but accessible from derived classes
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.RejectLimitValue; } }

		/// <summary>
		/// Fills the slot with the direct child at the given index
		/// </summary>
		/// <param name="index"></param>
		/// <param name="slot"></param>
		/// <returns></returns>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Child order 0..2 must agree with SlotCount and with the serializer's write order.
			switch (index) {
				case 0: return slot.Fill(Reject);
				case 1: return slot.Fill(Limit);
				case 2: return Value.Fill(ref slot);
			}
			// Valid indices are 0 to SlotCount - 1.
			throw new System.ArgumentException("Index out of bounds");
		}


		/// <summary>
		/// Gets the count of direct children
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// For deduction of the factory being used
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraRejectLimitValue, OraRejectLimitValue.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		#endregion

		#region Methods
		/// <summary>
		/// Factory method used by copy operation
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override OraRejectLimit CopyRejectLimit(ICopyTrackerTokenSource trackerTokenSource) {
			var ts = trackerTokenSource;
			return Copy(default, ts);
		}
		
		[ExcludeFromCodeCoverage]
		public OraRejectLimitValue Copy(Choice<SqlLiteral, OraKeyword> value = default, ICopyTrackerTokenSource trackerTokenSource = null) {
			// A default Choice has Kind 0, meaning "not given"; Copy(default) keeps the current
			// Value. So an empty choice can't be passed to clear Value.
			var result= OraEmit.Instance.CreateRejectLimitValue(Reject, Limit, value.Kind == 0 ? Value : value);
			TrackCopy(result, trackerTokenSource);
			return result;
		}


		/// <summary>
		/// Basic replace, no dispatch
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Each child goes through the replacer; the result is a new node, not this one
			// changed.
			return OraEmit.Instance.CreateRejectLimitValue(ctx.Apply(Reject), ctx.Apply(Limit), ctx.Apply(Value));
		}

		/// <summary>
		/// Nodes created here see the special treatment by NodeFactory
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraRejectLimitValue, OraRejectLimitValue.Builder>   {
			protected override OraRejectLimitValue CreateErrorNode(ref LocationInfo location) { return new OraRejectLimitValue(ref location); }
			protected override OraRejectLimitValue CreateErrorNode(Sequence<PlainAtom> text) { return new OraRejectLimitValue(text); }
			public override OraRejectLimitValue.Builder CreateBuilder(OraRejectLimitValue node) { return new OraRejectLimitValue.Builder(node); }
		};
		#endregion
		#region Serializer & NodeFactory related
		/// <summary>
		/// Element name this node uses in serialized form.
		/// </summary>
		public const string NodeName = "RejectLimitValue";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723778658831L;
		/// <summary>
		/// Serializer for OraRejectLimitValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof (ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraRejectLimitValue> {
			/// <summary>
			/// Identifies this node type in serialized data; changing it breaks reading data
			/// written before.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraRejectLimitValue node, SerializerContext ctx) {
				ctx.Write(node.Reject);
				ctx.Write(node.Limit);
				// The choice serializes itself so its active alternative can be restored by
				// Choice.Read.
				node.Value.Serialize(ctx);
			}

			protected override OraRejectLimitValue CreateObject(SerializerContext ctx) {
				// Reads must follow the order WriteChildren writes: Reject, Limit, then the Value
				// choice. Uses the protected constructor, so no null check runs on deserialized
				// data.
				return new OraRejectLimitValue((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Choice<SqlLiteral, OraKeyword>.Read(ctx), 0);
			}
		}
		#endregion
		#region Builder class
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraRejectLimitValue> {
			Choice<SqlLiteral, OraKeyword> value;
			ChoiceBuilder<SqlLiteral, OraKeyword> valueBuilder;
	
			#region Constructors
			public Builder(OraRejectLimitValue origin = null) :  base(origin) {
				if (origin != null) {
					value = origin.Value;
				}
			}
			#endregion

			#region Properties
			public override int TypeId { get { return OraConstants.RejectLimitValue; } }

			public ChoiceBuilder<SqlLiteral, OraKeyword> ValueBuilder {
				// Created lazily from the current value; once it exists, BuildImpl builds from it
				// instead of reading value.
				get { return valueBuilder ?? (valueBuilder = CreateChoiceBuilder(value)); }
			}

			public Choice<SqlLiteral, OraKeyword> Value {
				get { return value; }
				set {
					// Null is rejected only for a fresh builder. With an origin set, an empty
					// value is accepted and BuildImpl's Copy then keeps the origin's Value.
					if (Origin == null && value.Value == null) { throw new System.ArgumentNullException("value", "Value value can't be null."); }
					this.value = value;
					SetModified();
					// Dropping the cached choice builder makes BuildImpl use the value just set
					// instead of a stale builder result.
					valueBuilder = null;
				}
			}
			#endregion

			protected override OraRejectLimitValue BuildImpl() {
				if (Origin != null) { 
					// Building from an origin goes through Copy, so Reject, Limit and location
					// come from the origin; only Value can change. A value built by valueBuilder
					// is stored back into value, so a later build sees it.
					return Origin.Copy(valueBuilder == null ? value : (value = valueBuilder.Build()), CopyTrackerToken);
				}
				try {
					// A missing required member shows up as ArgumentNullException from the emitter
					// and is rethrown as a missing-member error.
					return OraEmit.Instance.RejectLimitValue(valueBuilder == null ? value : (value = valueBuilder.Build()), Comments);
				} catch (System.ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}
}
