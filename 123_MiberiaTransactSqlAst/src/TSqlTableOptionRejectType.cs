/*
 * Models a table option as an immutable syntax-tree node with three children: a keyword, an
 * operator and a name, exposed through numbered slots. Nodes come from the validating internal
 * constructors, from the nested Builder, or from the Serializer, which reads the children back in
 * the order it wrote them. The Builder edits only the name child. Starting from an existing node,
 * building copies that node with the new name; otherwise it asks TSqlEmit to create the whole
 * node. The NodeFactory supplies error nodes and builders, and is made once and then cached in a
 * static field.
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
	public class TSqlTableOptionRejectType : TSqlTableOption {
		/// <summary>
		/// Slot 0. It is never null on nodes made through the validating constructors.
		/// </summary>
		public readonly TSqlKeyword Reject_Type;
		public readonly AnsiSql.SqlOperator Equals;
		public readonly AnsiSql.SqlName Value;
		
		public const string NodeName = "TableOptionRejectType";
		private static NodeFactory factory = null;
		/// <summary>
		/// Returned as the Serializer's Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723842136148L;
		
		/// <summary>
		/// Validation runs inside the chained-constructor argument, so it happens before the base
		/// constructor. MemberValidation either throws or returns true, so the conditional always
		/// passes reject_Type through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlTableOptionRejectType(TSqlKeyword reject_Type, AnsiSql.SqlOperator equals, AnsiSql.SqlName value)
				: this((MemberValidation(reject_Type, equals, value) ? reject_Type : null), equals, value, 0) {
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TSqlKeyword reject_Type, AnsiSql.SqlOperator equals, AnsiSql.SqlName value) {
			// Checks Reject_Type, then Equals, then Value, and names only the first null one. For
			// example, with equals and value both null, the exception names Equals.
			string paramName =
			((reject_Type == null) ? "Reject_Type" 
			: (equals == null) ? "Equals" 
			: (value == null) ? "Value" 
			: null);
			if (paramName != null)
				throw new ArgumentNullException(paramName, "TSqlTableOptionRejectType must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Assigns the children without checking them; the unused int only keeps this signature
		/// apart from the validating one. The Serializer calls this constructor directly, so
		/// deserialized nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionRejectType(TSqlKeyword reject_Type, AnsiSql.SqlOperator equals, AnsiSql.SqlName value, int __filler) : base(0) {
			this.Reject_Type = reject_Type;
			this.Equals = equals;
			this.Value = value;
		}

		/// <summary>
		/// Same validation as the plain internal constructor, but the source location is passed on
		/// to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlTableOptionRejectType(TSqlKeyword reject_Type, AnsiSql.SqlOperator equals, AnsiSql.SqlName value, ref LocationInfo locationInfo)
				: this(ref locationInfo, (MemberValidation(reject_Type, equals, value) ? reject_Type : null), equals, value) {
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionRejectType(ref LocationInfo locationInfo, TSqlKeyword reject_Type, AnsiSql.SqlOperator equals, AnsiSql.SqlName value)
				: base(ref locationInfo, false)
 {
			this.Reject_Type = reject_Type;
			this.Equals = equals;
			this.Value = value;
		}
		
		/// <summary>
		/// Carries a location and the isError flag but leaves all three children null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionRejectType(ref LocationInfo locationInfo, bool isError)
				: base(ref locationInfo, isError) {
		}
		
		/// <summary>
		/// NodeFactory uses this for error nodes made from raw text; the children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlTableOptionRejectType(Sequence<PlainAtom> text)
				: base(text) {
		}
		
		/// <summary>
		/// NodeFactory uses this for error nodes; it passes isError as true and leaves the children
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlTableOptionRejectType(ref LocationInfo locationInfo)
				: base(ref locationInfo, true) {
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlTableOptionRejectType(PlainAtom node) : base(node) {
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return TSqlConstants.TableOptionRejectType;
			}
		}
		
		/// <summary>
		/// Slot order is the same as the constructor and serializer order: 0 is the keyword, 1 the
		/// operator, 2 the name. Any other index throws, and SlotCount reports the 3 valid indexes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(Reject_Type);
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
		/// Created on first read and kept in the static field, so later reads return the same
		/// instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlTableOptionRejectType, TSqlTableOptionRejectType.Builder> Factory {
			get {
				return (factory ?? (factory = new NodeFactory()));
			}
		}

		/// <summary>
		/// A null value keeps the current Value, so this call can't clear the name, and the keyword
		/// and operator are always reused. The copy and the optional token source are then handed
		/// to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlTableOptionRejectType Copy(AnsiSql.SqlName value = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var __result__________________ = TSqlEmit.Instance.CreateTableOptionRejectType(Reject_Type, Equals, value ?? Value);
			TrackCopy(__result__________________, trackerTokenSource);
			return __result__________________;
		}
		
		/// <summary>
		/// Rebuilds through TSqlEmit with each child passed through ctx.Apply, so a replacement can
		/// reach any of the three slots.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return TSqlEmit.Instance.CreateTableOptionRejectType(ctx.Apply(Reject_Type), ctx.Apply(Equals), ctx.Apply(Value));
		}
		
		//________________________________________
		// Node factory class
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlTableOptionRejectType, TSqlTableOptionRejectType.Builder> {
			
			protected override TSqlTableOptionRejectType CreateErrorNode(ref LocationInfo location) {
				return new TSqlTableOptionRejectType(ref location);
			}
			
			protected override TSqlTableOptionRejectType CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlTableOptionRejectType(text);
			}
			
			public override TSqlTableOptionRejectType.Builder CreateBuilder(TSqlTableOptionRejectType node) {
				return new TSqlTableOptionRejectType.Builder(node);
			}
		}
		
		//________________________________________
		// Serializer class
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TSqlTableOptionRejectType> {
			
			public override long Key {
				get {
					return TSqlTableOptionRejectType.uniqueKey;
				}
			}
			/// <summary>
			/// Keyword, then operator, then name; CreateObject reads them back in this same order.
			/// </summary>
			protected override void WriteChildren(TSqlTableOptionRejectType node, SerializerContext ctx) {
				ctx.Write(node.Reject_Type);
				ctx.Write(node.Equals);
				ctx.Write(node.Value);
			}
			
			/// <summary>
			/// Goes through the filler constructor, which does no null check, so the children come
			/// back exactly as they were read.
			/// </summary>
			protected override TSqlTableOptionRejectType CreateObject(SerializerContext ctx) {
				return new TSqlTableOptionRejectType((TSqlKeyword)ctx.Read(), (AnsiSql.SqlOperator)ctx.Read(), (AnsiSql.SqlName)ctx.Read(), 0);
			}
		}
		
		//________________________________________
		// Builder class
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlTableOptionRejectType> {
			#pragma warning disable 109
			
			/// <summary>
			/// Only the name child is held here. The keyword and operator come from Origin or from
			/// TSqlEmit, so a builder can't change them.
			/// </summary>
			private new BaseBuilder.Member<AnsiSql.SqlName> value;
			
			/// <summary>
			/// Seeds the name from origin, so an unchanged builder rebuilds the same name.
			/// </summary>
			public Builder(TSqlTableOptionRejectType origin = null) : base(origin) {
				if (origin != null) {
					value.Value = origin.Value;
				}
			}
			
			public override int TypeId {
				get {
					return TSqlConstants.TableOptionRejectType;
				}
			}
			
			public AnsiSql.SqlName Value {
				get {
					return value.Value;
				} set {
					// Null is refused here, so a missing name can only surface at build time, when
					// it was never set.
					this.value.SetValue((value ?? throw new ArgumentNullException("value", "Value value can't be null.")), this);
				}
			}
			
			/// <summary>
			/// Returns a nested builder for the name slot; the base GetBuilder works on the field
			/// by ref.
			/// </summary>
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : AnsiSql.SqlName
					where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return this.GetBuilder<AnsiSql.SqlName, TNode, TBuilder>(factory, ref value);
			}
			
			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.SqlName {
				value.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// The proxy reaches the value field through a ref-returning lambda, so its changes
			/// land in this builder.
			/// </summary>
			public MemberProxy<AnsiSql.SqlName> GetValueSlot() {
				return CreateMemberProxy<TSqlTableOptionRejectType.Builder, AnsiSql.SqlName>(this, builder => ref builder.value);
			}
			
			/// <summary>
			/// With an Origin, building copies it with the current name. Without one, a fresh node
			/// is made from the name and the collected Comments.
			/// </summary>
			protected override TSqlTableOptionRejectType BuildImpl() {
				if ((Origin != null))
					return Origin.Copy(value.GetValue(), CopyTrackerToken);
				try {
					return TSqlEmit.Instance.TableOptionRejectType(value.GetValue(), Comments);
				} catch (ArgumentNullException __ex__) {
					throw GetMissingMemberException(__ex__);
				}
			}
		}
	}
}
