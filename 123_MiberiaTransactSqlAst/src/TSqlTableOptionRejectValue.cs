/*
 * Models a table option as an immutable syntax-tree node with three children: a keyword, an
 * operator and an expression, exposed through numbered slots. It is built the same three ways as
 * the name-valued option: validating internal constructors, the nested Builder, or the Serializer,
 * which restores the children in write order. The Builder changes only the expression. With an
 * origin node it copies that node and swaps in the expression; without one it asks TSqlEmit for a
 * new node. A lazily made NodeFactory, cached in a static field, provides error nodes and
 * builders.
 */
#pragma warning disable 109
#pragma warning restore 109
namespace Miberia.Transact.Sql.Ast {
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Tools = Zenletia.Common.Tools;
	using AST = Zenletia.Common.AST;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using System.ComponentModel.Composition;
	using Zenletia.Common;
	using AnsiSql = Miberia.AnsiSql.AST;
	
	//________________________________________________________________________________
	public class TSqlTableOptionRejectValue : TSqlTableOption {
		/// <summary>
		/// Slot 0. It is non-null whenever MemberValidation has run.
		/// </summary>
		public readonly TSqlKeyword Reject_Value;
		public readonly AnsiSql.SqlOperator Equals;
		public readonly AnsiSql.SqlExpr Value;
		
		public const string NodeName = "TableOptionRejectValue";
		private static NodeFactory factory = null;
		/// <summary>
		/// Returned as the Serializer's Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723842137332L;
		
		/// <summary>
		/// MemberValidation runs in the chaining argument before the base constructor. It throws on
		/// a null child or else returns true, so reject_Value always passes through as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlTableOptionRejectValue(TSqlKeyword reject_Value, AnsiSql.SqlOperator equals, AnsiSql.SqlExpr value)
				: this((MemberValidation(reject_Value, equals, value) ? reject_Value : null), equals, value, 0) {
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TSqlKeyword reject_Value, AnsiSql.SqlOperator equals, AnsiSql.SqlExpr value) {
			// Tests Reject_Value, then Equals, then Value, and reports only the first null. For
			// example, if all three are null, the exception names Reject_Value.
			string paramName =
			((reject_Value == null) ? "Reject_Value" 
			: (equals == null) ? "Equals" 
			: (value == null) ? "Value" 
			: null);
			if (paramName != null)
				throw new ArgumentNullException(paramName, "TSqlTableOptionRejectValue must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// No checks here; the int parameter only separates this overload from the validating one.
		/// The Serializer calls it directly, so restored nodes bypass MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionRejectValue(TSqlKeyword reject_Value, AnsiSql.SqlOperator equals, AnsiSql.SqlExpr value, int __filler) : base(0) {
			this.Reject_Value = reject_Value;
			this.Equals = equals;
			this.Value = value;
		}

		/// <summary>
		/// Validates like the plain internal constructor, then passes the location to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlTableOptionRejectValue(TSqlKeyword reject_Value, AnsiSql.SqlOperator equals, AnsiSql.SqlExpr value, ref LocationInfo locationInfo)
				: this(ref locationInfo, (MemberValidation(reject_Value, equals, value) ? reject_Value : null), equals, value) {
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionRejectValue(ref LocationInfo locationInfo, TSqlKeyword reject_Value, AnsiSql.SqlOperator equals, AnsiSql.SqlExpr value)
				: base(ref locationInfo, false)
 {
			this.Reject_Value = reject_Value;
			this.Equals = equals;
			this.Value = value;
		}
		
		/// <summary>
		/// Keeps the location and the isError flag; all three children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionRejectValue(ref LocationInfo locationInfo, bool isError)
				: base(ref locationInfo, isError) {
		}
		
		/// <summary>
		/// NodeFactory builds text-based error nodes with this; no children are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlTableOptionRejectValue(Sequence<PlainAtom> text)
				: base(text) {
		}
		
		/// <summary>
		/// NodeFactory's location-based error node: isError is true and the children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlTableOptionRejectValue(ref LocationInfo locationInfo)
				: base(ref locationInfo, true) {
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionRejectValue(PlainAtom node) : base(node) {
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return TSqlConstants.TableOptionRejectValue;
			}
		}
		
		/// <summary>
		/// Index 0 is the keyword, 1 the operator, 2 the expression, matching constructor and
		/// serializer order. Any index outside 0 to 2 throws, and SlotCount reports 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(Reject_Value);
				case 1: return slot.Fill(Equals);
				case 2: return slot.Fill(Value);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 3;
			}
		}
		
		/// <summary>
		/// The first read creates the factory and stores it, so every later read gets that same
		/// instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlTableOptionRejectValue, TSqlTableOptionRejectValue.Builder> Factory {
			get {
				return (factory ?? (factory = new NodeFactory()));
			}
		}

		/// <summary>
		/// Passing null keeps the existing Value, so the expression can't be cleared this way, and
		/// the keyword and operator are carried over as they are. TrackCopy receives the copy and
		/// the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlTableOptionRejectValue Copy(AnsiSql.SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var __result__________________ = TSqlEmit.Instance.CreateTableOptionRejectValue(Reject_Value, Equals, value ?? Value);
			TrackCopy(__result__________________, trackerTokenSource);
			return __result__________________;
		}
		
		/// <summary>
		/// Each child goes through ctx.Apply before TSqlEmit rebuilds the node, so any slot can be
		/// replaced.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return TSqlEmit.Instance.CreateTableOptionRejectValue(ctx.Apply(Reject_Value), ctx.Apply(Equals), ctx.Apply(Value));
		}
		
		//________________________________________
		// Node factory class
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlTableOptionRejectValue, TSqlTableOptionRejectValue.Builder> {
			
			protected override TSqlTableOptionRejectValue CreateErrorNode(ref LocationInfo location) {
				return new TSqlTableOptionRejectValue(ref location);
			}
			
			protected override TSqlTableOptionRejectValue CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlTableOptionRejectValue(text);
			}
			
			public override TSqlTableOptionRejectValue.Builder CreateBuilder(TSqlTableOptionRejectValue node) {
				return new TSqlTableOptionRejectValue.Builder(node);
			}
		}
		
		//________________________________________
		// Serializer class
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TSqlTableOptionRejectValue> {
			
			public override long Key {
				get {
					return TSqlTableOptionRejectValue.uniqueKey;
				}
			}
			/// <summary>
			/// The order is keyword, operator, expression, and CreateObject reads in exactly this
			/// order.
			/// </summary>
			protected override void WriteChildren(TSqlTableOptionRejectValue node, SerializerContext ctx) {
				ctx.Write(node.Reject_Value);
				ctx.Write(node.Equals);
				ctx.Write(node.Value);
			}
			
			/// <summary>
			/// The filler constructor skips null checks, so the children are restored exactly as
			/// read.
			/// </summary>
			protected override TSqlTableOptionRejectValue CreateObject(SerializerContext ctx) {
				return new TSqlTableOptionRejectValue((TSqlKeyword)ctx.Read(), (AnsiSql.SqlOperator)ctx.Read(), (AnsiSql.SqlExpr)ctx.Read(), 0);
			}
		}
		
		//________________________________________
		// Builder class
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlTableOptionRejectValue> {
			#pragma warning disable 109
			
			/// <summary>
			/// Only the expression child lives in the builder. The keyword and operator come from
			/// Origin or from TSqlEmit and can't be set here.
			/// </summary>
			private new BaseBuilder.Member<AnsiSql.SqlExpr> value;
			
			/// <summary>
			/// Starts from origin's expression, so building without edits yields the same
			/// expression.
			/// </summary>
			public Builder(TSqlTableOptionRejectValue origin = null) : base(origin) {
				if (origin != null) {
					value.Value = origin.Value;
				}
			}
			
			public override int TypeId {
				get {
					return TSqlConstants.TableOptionRejectValue;
				}
			}
			
			public AnsiSql.SqlExpr Value {
				get {
					return value.Value;
				} set {
					// Null is rejected on assignment, so a null expression at build time means it
					// was never set.
					this.value.SetValue((value ?? throw new ArgumentNullException("value", "Value value can't be null.")), this);
				}
			}
			
			/// <summary>
			/// Gives a nested builder for the expression slot; the base GetBuilder works on the
			/// field by ref.
			/// </summary>
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : AnsiSql.SqlExpr
					where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return this.GetBuilder<AnsiSql.SqlExpr, TNode, TBuilder>(factory, ref value);
			}
			
			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.SqlExpr {
				value.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// A ref-returning lambda lets the proxy read and write this builder's value field in
			/// place.
			/// </summary>
			public MemberProxy<AnsiSql.SqlExpr> GetValueSlot() {
				return CreateMemberProxy<TSqlTableOptionRejectValue.Builder, AnsiSql.SqlExpr>(this, builder => ref builder.value);
			}
			
			/// <summary>
			/// Copies Origin with the current expression when there is one. Otherwise TSqlEmit
			/// makes a new node from the expression and the Comments.
			/// </summary>
			protected override TSqlTableOptionRejectValue BuildImpl() {
				if ((Origin != null))
					return Origin.Copy(value.GetValue(), CopyTrackerToken);
				try {
					return TSqlEmit.Instance.TableOptionRejectValue(value.GetValue(), Comments);
				} catch (ArgumentNullException __ex__) {
					throw GetMissingMemberException(__ex__);
				}
			}
		}
	}
}
