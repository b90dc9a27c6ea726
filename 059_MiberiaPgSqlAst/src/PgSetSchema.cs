/*
 * Defines an immutable syntax-tree node made of two keywords followed by a new name, usable as an
 * alter-statement action. The internal constructors reject a null Set, Schema or NewName before
 * the protected constructors store them; the other constructors create error nodes from a location
 * or from text. GetSlot, the serializer and Replace all visit the children in the same order: Set,
 * Schema, NewName. The nested Builder tracks only NewName, as either a value or a nested builder.
 * Set and Schema come from the origin through Copy, and without an origin they are left to
 * PgEmit.SetSchema.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast {
	public class PgSetSchema : PgCompound, ISqlAlterStatementAction {
		public const string NodeName = "SetSchema";

		/// <summary>
		/// Serializer key for this node type; it must not collide with other node types' keys.
		/// </summary>
		private const long uniqueKey = 639276723731507689L;

		#region Fields
		public readonly SqlKeyword Set;
		public readonly SqlKeyword Schema;
		public readonly SqlName NewName;
		#endregion

		#region Constructors
		/// <summary>
		/// The check runs inside the chaining call, which can hold no statements; the conditional
		/// always yields set or throws.
		/// </summary>
		internal PgSetSchema(SqlKeyword set, 
		            SqlKeyword schema, 
		            SqlName newName): this(MemberValidation(set, schema, newName) ? set : null, schema, newName, 0) {}
		private static bool MemberValidation(SqlKeyword set, 
		            SqlKeyword schema, 
		            SqlName newName) {
			// Members are checked in declaration order, and the exception names the first null
			// one.
			var argName = set == null ? nameof(Set) :
			schema == null ? nameof(Schema) :
			newName == null ? nameof(NewName) :
			null;
			if (argName != null)
			    throw new ArgumentNullException(argName, "PgSetSchema must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The `__filler` argument only separates this unchecked overload from the validating one;
		/// the deserializer uses it.
		/// </summary>
		protected PgSetSchema(SqlKeyword set, 
		            SqlKeyword schema, 
		            SqlName newName, int __filler): base(0) {
			Set = set;
			Schema = schema;
			NewName = newName;
		}

		internal PgSetSchema(SqlKeyword set, 
		            SqlKeyword schema, 
		            SqlName newName, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(set, schema, newName) ? set : null, schema, newName) {}
		
		protected PgSetSchema(ref LocationInfo locationInfo, SqlKeyword set, 
		            SqlKeyword schema, 
		            SqlName newName): base(ref locationInfo, false) {
			Set = set;
			Schema = schema;
			NewName = newName;
		}

		/// <summary>
		/// The error constructors leave all three members null.
		/// </summary>
		protected PgSetSchema(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
		}

		protected internal PgSetSchema(Sequence<PlainAtom> text): base(text) {
		}

		protected internal PgSetSchema(ref LocationInfo locationInfo): base(ref locationInfo, true) {
		}
		
		protected PgSetSchema(PlainAtom node): base(node) {
		}
		#endregion


		#region Slots
		protected override int AstType { get { return PgConstants.SetSchema; } }
		
		/// <summary>
		/// The indices follow field order and must agree with SlotCount 3 and the serializer order.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(Set);
				case 1: return slot.Fill(Schema);
				case 2: return slot.Fill(NewName);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		protected override int SlotCount { get { return 3; } }
		#endregion
		
		#region Factories
		private sealed class NodeFactory : Factory<PgSetSchema, Builder> {
			protected override PgSetSchema CreateErrorNode(ref LocationInfo location) {
				return new PgSetSchema(ref location);
			}
			
			protected override PgSetSchema CreateErrorNode(Sequence<PlainAtom> text) {
				return new PgSetSchema(text);
			}
			
			public override Builder CreateBuilder(PgSetSchema node) { return new Builder(node); }
		}

		private static Factory<PgSetSchema, Builder> factory;
		
		public static Factory<PgSetSchema, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		#endregion

		#region Copy / Update / Replace
		/// <summary>
		/// Create a copy of the current node with the provided members updated.
		/// </summary>
		public PgSetSchema Copy(SqlName? newName = null,
		            ICopyTrackerTokenSource? trackerTokenSource = null) {
			// Set and Schema are reused as they are; a null newName keeps the current NewName.
			var res = PgEmit.Instance.CreateSetSchema(
                Set,
                Schema,
                newName ?? NewName);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		/// <summary>
		/// Each child goes through the context, so a replacement can change any of the three
		/// members.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx) {
			return PgEmit.Instance.CreateSetSchema(
			    ctx.Apply(Set),
			    ctx.Apply(Schema),
			    ctx.Apply(NewName));
		}
		#endregion
		
		#region File-based Serialization
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgSetSchema> {
			public override long Key => uniqueKey;
			protected override void WriteChildren(PgSetSchema node, SerializerContext ctx) {
				ctx.Write(node.Set);
				ctx.Write(node.Schema);
				ctx.Write(node.NewName);
			}
			
			/// <summary>
			/// Reads three children in the same order WriteChildren wrote them; a mismatched type
			/// fails at the cast.
			/// </summary>
			protected override PgSetSchema CreateObject(SerializerContext ctx) {
				return new PgSetSchema((SqlKeyword)ctx.Read(), 
				            (SqlKeyword)ctx.Read(), 
				            (SqlName)ctx.Read(), 0);
			}
		}
		#endregion

		/// <summary>
		/// Provides an optional wrapper around <see cref="PgSetSchema"/>
		///  with mutable members.
		/// </summary>
		public class Builder : CompoundBuilder<PgSetSchema> {
			/// <summary>
			/// A Member can hold either a plain value or a nested builder; GetValue resolves it at
			/// build time.
			/// </summary>
			private BaseBuilder.Member<SqlName?> newName;

			public Builder(PgSetSchema? origin = null): base(origin) {
				if (origin != null) {
					this.newName.Value = origin.NewName;
				}
			}
			
			public override int TypeId { get { return PgConstants.SetSchema; } }
			
			/// <summary>
			/// Gets or sets the value of the NewName member.
			/// </summary>
			public SqlName? NewName {
				get {
					return newName.Value;
				}
				set {
					// The throw expression rejects null before SetValue runs, whether or not the
					// builder has an Origin.
					newName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NewName value can't be null."), this);
				}
			}
			/// <summary>
			/// The member is passed by ref so the shared GetBuilder helper can read and update this
			/// builder's NewName slot.
			/// </summary>
			public TBuilder GetNewNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			        where TNode : SqlName
			        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
			    return GetBuilder(factory, ref newName);
			}
			
			public void SetNewNameBuilder<TNode>(IAstBuilder<TNode> builder)
			        where TNode : SqlName
			         => newName.SetBuilder(builder, this);
			
			/// <summary>
			/// The static lambda returns a ref to the field, so the proxy reaches newName without
			/// capturing state.
			/// </summary>
			public MemberProxy<SqlName?> GetNewNameSlot()
			    => CreateMemberProxy(this, static p => ref p.newName);
			
			protected override PgSetSchema BuildImpl() {
				if (Origin != null) {
					// Set and Schema come from the origin; only NewName is replaced.
					return Origin.Copy(newName.GetValue(), CopyTrackerToken);
				}
				// With no origin, a missing NewName surfaces as ArgumentNullException and is
				// converted by GetMissingMemberException.
				try {
					return PgEmit.Instance.SetSchema(
					newName.GetValue(),
					Comments);
				} catch (ArgumentNullException exception) {
				    throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
