/*
 * Defines an immutable syntax node for a SET statement that assigns a literal to a named variable.
 * The node holds the SET keyword, the name, the = operator and the literal in that fixed order.
 * Internal constructors reject null members before storing them, while protected ones store
 * whatever they receive, including the error nodes made from a location or raw text. The four
 * members reach generic tree code through numbered slots, a serializer writes and reads them in
 * the same order, and Copy and Replace rebuild the node through DrEmit. A Builder edits only the
 * name and the literal.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Druid.Sql.Ast
{
    /// <summary>
    /// Reports kind 37 through AstType. The four public fields are readonly, so they are set once
    /// in a constructor and cannot change afterwards.
    /// </summary>
    public class DrSetVariableStatement 
		: SqlTransactionControlLanguage, IDrAst
	{	
		/// <summary>
		/// SQL's <b>SET</b>
		/// </summary>
		public readonly SqlKeyword Set;
		
		/// <summary>
		/// The name of the contextual variable to be changed
		/// </summary>
		public readonly SqlName Key;
		
		/// <summary>
		/// Token <b>=</b>
		/// </summary>
		public readonly SqlOperator Equals;
		
		/// <summary>
		/// Literal expression
		/// </summary>
		public readonly SqlLiteralExpr Value;
		
		public const string NodeName = "SetVariableStatement";
		
		/// <summary>
		/// Filled by the static constructor and read, with the result discarded, at the start of
		/// every instance constructor.
		/// </summary>
		private static readonly Nil InitToken;
		
		/// <summary>
		/// Returned by Serializer.Key as that serializer's identifying key.
		/// </summary>
		private const long uniqueKey = 639276723716813503L;
		
		[ExcludeFromCodeCoverage]
		internal DrSetVariableStatement(SqlKeyword @set, SqlName key, SqlOperator equals, SqlLiteralExpr value) 
            : this(MemberValidation(@set, key, equals, value) ? @set : null, key, equals, value, 0) 
        { }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @set, SqlName key, SqlOperator equals, SqlLiteralExpr value) {
            // Members are checked in field order, so when both key and value are null the
            // exception names Key, the first one found.
            string member =
                @set == null ? "Set" :
                key == null ? "Key" :
                equals == null ? "Equals" :
                value == null ? "Value" :
                null;
            if(member != null)
                throw new ArgumentNullException(member, "DrSetVariableStatement must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The int parameter is not read. It only gives this unvalidated constructor a signature
        /// distinct from the internal one, which takes the same four member types. The Serializer
        /// calls this form with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrSetVariableStatement(SqlKeyword @set, SqlName key, SqlOperator equals, SqlLiteralExpr value, int __filler) 
			: base(0)
		{
			_ = InitToken;
			this.Set = @set;
			this.Key = key;
			this.Equals = equals;
			this.Value = value;
		}
		
		[ExcludeFromCodeCoverage]
		internal DrSetVariableStatement(SqlKeyword @set, SqlName key, SqlOperator equals, SqlLiteralExpr value, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(@set, key, equals, value) ? @set : null, key, equals, value) 
		{ }
		
		/// <summary>
		/// Passes false as the error flag to the base. The single-argument location constructor
		/// passes true instead and leaves all four members null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrSetVariableStatement(ref LocationInfo locationInfo, SqlKeyword @set, SqlName key, SqlOperator equals, SqlLiteralExpr value) 
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Set = @set;
			this.Key = key;
			this.Equals = equals;
			this.Value = value;
		}
		
		[ExcludeFromCodeCoverage]
		protected DrSetVariableStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
			_ = InitToken;
		}
		
		/// <summary>
		/// NodeFactory uses this constructor for error nodes built from raw text; all four members
		/// stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DrSetVariableStatement(Sequence<PlainAtom> text) : base(text) {
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal DrSetVariableStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected DrSetVariableStatement(PlainAtom node) : base(node) {
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return DrConstants.SetVariableStatement; }
		}
		
		/// <summary>
		/// Indexes 0 to 3 follow field order, the same order the serializer and Replace use.
		/// SlotCount must stay 4 to match, and any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch(index) {
				case 0: return slot.Fill(Set);
				case 1: return slot.Fill(Key);
				case 2: return slot.Fill(Equals);
				case 3: return slot.Fill(Value);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 4; }
		}
		
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory = null;
		
		/// <summary>
		/// Enables the creation of <see cref="DrSetVariableStatement"/>s
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<DrSetVariableStatement, Builder> Factory {
			get { return DrSetVariableStatement.factory ?? (DrSetVariableStatement.factory = new NodeFactory()); }
		}
		
		/// <summary>Node Factory</summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<DrSetVariableStatement, Builder> {
			/// <summary>
			/// Error nodes come from the location or text constructors, so none of their members
			/// are set.
			/// </summary>
			protected override DrSetVariableStatement CreateErrorNode(ref LocationInfo location) {
				return new DrSetVariableStatement(ref location);
			}
			protected override DrSetVariableStatement CreateErrorNode(Sequence<PlainAtom> text) {
				return new DrSetVariableStatement(text);
			}
			public override Builder CreateBuilder(DrSetVariableStatement node) {
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// The MEF Export attribute publishes this serializer as an ISerializerDelegate so that
		/// composition can discover it.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<DrSetVariableStatement> {
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(DrSetVariableStatement node, SerializerContext ctx) {
				ctx.Write(node.Set);
				ctx.Write(node.Key);
				ctx.Write(node.Equals);
				ctx.Write(node.Value);
			}
			/// <summary>
			/// Reads the children in the order WriteChildren wrote them, then calls the protected
			/// constructor, which skips the null checks. A child of the wrong type fails at its
			/// cast with InvalidCastException.
			/// </summary>
			protected override DrSetVariableStatement CreateObject(SerializerContext ctx) {
				return new DrSetVariableStatement((SqlKeyword)ctx.Read()
				                          	, (SqlName)ctx.Read()
				                          	, (SqlOperator)ctx.Read()
				                          	, (SqlLiteralExpr)ctx.Read(), 0);
			}
		}
		
		/// <summary>
		/// Constructor token for mutable <see cref="DrSetVariableStatement"/>s.
		/// </summary>
		[SuppressMessage("Gendarme.Rules.Design", "UsableTypesRule",
            Justification="This class is publicly exposed, it doesn't need further constructors.")]
		[SuppressMessage("Gendarme.Rules.Maintainability", "AvoidLackOfCohesionOfMethodsRule",
		    Justification="Class contains a subset of overloaded methods...")]
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<DrSetVariableStatement> {
			/// <summary>
			/// Only the name and the literal are tracked. Set and Equals come from the origin node
			/// when copying and are not passed to DrEmit when building without one.
			/// </summary>
			private Member<SqlName> key;
			private Member<SqlLiteralExpr> value;
			
			/// <summary>
			/// With an origin, the current name and literal are preloaded, so members left
			/// untouched carry over into BuildImpl.
			/// </summary>
			public Builder(DrSetVariableStatement origin = default(DrSetVariableStatement)) : base(origin) {
				if (origin != null) {
					this.key.Value = origin.Key;
					this.value.Value = origin.Value;
				}
			}
			
			public override int TypeId {
				get { return DrConstants.SetVariableStatement; }
			}
			
			public SqlName Key {
				get { return this.key.Value; }
				// A null assignment throws before the member is changed.
				set { this.key.SetValue(value ?? throw new ArgumentNullException("value", "Key value can't be null."), this); }
			}
			public TBuilder GetKeyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				where TNode : SqlName
				=> ((IBaseBuilder)this).GetBuilder(factory, ref this.key);
			public void SetKeyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
				=> this.key.SetBuilder(builder, this);
			/// <summary>
			/// The lambda is static and returns the field by reference, so it captures nothing from
			/// the builder it is given.
			/// </summary>
			public MemberProxy<SqlName> GetKeySlot()
				=> CreateMemberProxy(this, static builder => ref builder.key);
			
			public SqlLiteralExpr Value {
				get { return this.value.Value; }
				set { this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this); }
			}
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				where TNode : SqlLiteralExpr
				=> ((IBaseBuilder)this).GetBuilder(factory, ref this.value);
			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlLiteralExpr
				=> this.value.SetBuilder(builder, this);
			public MemberProxy<SqlLiteralExpr> GetValueSlot()
				=> CreateMemberProxy(this, static builder => ref builder.value);
			
			/// <summary>
			/// With an origin, the result is a Copy of it that keeps its Set and Equals and passes
			/// CopyTrackerToken along. Without one, DrEmit builds the node from the key, the value
			/// and the collected comments.
			/// </summary>
			protected override DrSetVariableStatement BuildImpl() {
				if(this.Origin != null) {
					return this.Origin.Copy(
						key: this.key.GetValue(),
						value: this.value.GetValue(),
						trackerTokenSource: this.CopyTrackerToken
					);
				}
				try {
					return DrEmit.Instance.SetVariableStatement(
						key: this.key.GetValue(),
						value: this.value.GetValue(),
					   	comments: this.Comments
					);
				} catch(ArgumentNullException e) {
					// An ArgumentNullException from DrEmit is rethrown as the builder's
					// missing-member exception.
					throw this.GetMissingMemberException(e);
				}
			}
		}
		
		/// <summary>
		/// Null arguments fall back to this node's members, so Copy cannot set a member to null,
		/// and Set and Equals are always reused. The new node is made by
		/// CreateSetVariableStatement, and TrackCopy then records it with the optional token
		/// source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DrSetVariableStatement Copy(
			  SqlName key = default(SqlName)
			, SqlLiteralExpr value = default(SqlLiteralExpr)
			, ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)
		) {
			var result = DrEmit.Instance.CreateSetVariableStatement(
				set: this.Set,
				key: key ?? this.Key,
				equals: this.Equals,
				value: value ?? this.Value
			);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Applies the replacer context to each of the four members and builds a new node from
			// the results; this node itself is left unchanged.
			return DrEmit.Instance.CreateSetVariableStatement(
				  set: ctx.Apply(this.Set)
				, key: ctx.Apply(this.Key)
				, equals: ctx.Apply(this.Equals)
				, value: ctx.Apply(this.Value)
			);
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			get { return DrLanguageServices.Instance; }
		}
		
		/// <summary>
		/// Runs once, before the first instance is created or a static member is used, and copies
		/// the shared token from DrLanguageServices.
		/// </summary>
		static DrSetVariableStatement() {
			InitToken = DrLanguageServices.InitToken;
		}
	}
}
