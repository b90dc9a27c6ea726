/*
 * Defines the parenthesized form of an iteration control: a node with one child of type
 * OraPlIterationValue. The parentheses in the grammar rule are not stored as members. The
 * structure matches the expression form: validating and unvalidated constructors, a single slot,
 * Copy and Replace, a serializer keyed by uniqueKey, and a Builder. Copies, replacements and built
 * nodes are all produced through OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using System.ComponentModel.Composition;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;

	/*<table path="A.1 Syntax Tree Nodes/Grouped by Node Type">
		<tr><th>PL_ITERATION_CONTROL</th></tr>
		<tr><th>LEFT_PAREN PL_ITERATION_VALUE RIGHT_PAREN</th></tr>
	</table>*/
	public class OraPlIterationOfControlParenthesize : OraPlIterationOfControlValue
	{
		/// <summary>
		/// The only child; it is null on error nodes, because their constructors do not assign it.
		/// </summary>
		public readonly OraPlIterationValue Value;
		public new const string NodeName = "PlIterationOfControlParenthesize";
		private static OraPlIterationOfControlParenthesize.NodeFactory factory;
		/// <summary>
		/// The Serializer reports this as its Key, so serialized data names this node type by it.
		/// </summary>
		private new const long uniqueKey = 639276723780514485L;
		
		/// <summary>
		/// Validation runs before chaining, because a constructor initializer cannot hold
		/// statements; a null value throws ArgumentNullException named "Value".
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		internal OraPlIterationOfControlParenthesize(OraPlIterationValue value):
			this(MemberValidation(value)? value : default(OraPlIterationValue), 0){
		}
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraPlIterationValue value){
			string missingMemeberName;
			missingMemeberName = value == null? "Value" : null;
			if (missingMemeberName != null)
				throw new ArgumentNullException(missingMemeberName, "OraPlIterationOfControlParenthesize must not contain null members.");
			return true;
		}
		/// <summary>
		/// The int parameter exists only to give this overload a distinct signature. The
		/// deserializer uses it, so no null check happens on that path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlIterationOfControlParenthesize(OraPlIterationValue value,
		                                              int __filler): base(0){
			Value = value;
		}
		[ExcludeFromCodeCoverage]
		
		internal OraPlIterationOfControlParenthesize(OraPlIterationValue value, ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(value)? value : default(OraPlIterationValue)){
		}
		/// <summary>
		/// Used by the validating location overload; it sends isError as false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlIterationOfControlParenthesize(ref LocationInfo locationInfo,
		                                              OraPlIterationValue value):
			base(ref locationInfo, false){
			Value = value;
		}
		[ExcludeFromCodeCoverage]
		protected OraPlIterationOfControlParenthesize(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError){}
		[ExcludeFromCodeCoverage]
		
		protected internal OraPlIterationOfControlParenthesize(Sequence<PlainAtom> text): base(text){}
		/// <summary>
		/// Creates an error node at a location; the base receives isError as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected internal OraPlIterationOfControlParenthesize(ref LocationInfo locationInfo): base(ref locationInfo, true){}
		[ExcludeFromCodeCoverage]
		protected OraPlIterationOfControlParenthesize(PlainAtom node): base(node){}
		[ExcludeFromCodeCoverage]
		protected override int AstType{get{return OraConstants.PlIterationOfControlParenthesize;}}
		/// <summary>
		/// Only index 0 is accepted, in line with SlotCount returning 1, and Fill receives Value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected override int GetSlot(int index, ref Slot slot){
			if (index != 0)
				throw new System.ArgumentException("Index out of bounds");
			return slot.Fill(Value);
		}
		[ExcludeFromCodeCoverage]
		
		protected override int SlotCount{
			get{
				return 1;
			}
		}
		/// <summary>
		/// The NodeFactory is created on the first read of this property and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		public new static Factory<OraPlIterationOfControlParenthesize, OraPlIterationOfControlParenthesize.Builder> Factory{
			get{
				return factory ?? (factory = new OraPlIterationOfControlParenthesize.NodeFactory());
			}
		}
		/// <summary>
		/// For example, Copy() keeps Value, while Copy(v) gives a node whose child is v. Because of
		/// the null-coalescing, passing null cannot clear the child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		public OraPlIterationOfControlParenthesize Copy(OraPlIterationValue value = null, ICopyTrackerTokenSource trackerTokenSource = null){
			var copy = OraEmit.Instance.CreatePlIterationOfControlParenthesize(value ?? Value);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		/// <summary>
		/// ctx.Apply maps the current child, and a new node is emitted around the result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected override Compound Replace(ReplacerContext ctx){
			return OraEmit.Instance.CreatePlIterationOfControlParenthesize(ctx.Apply(Value));
		}
		/// <summary>
		/// Error nodes from a location or from raw text go straight to the protected constructors,
		/// skipping MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraPlIterationOfControlParenthesize, OraPlIterationOfControlParenthesize.Builder>{
			protected override OraPlIterationOfControlParenthesize CreateErrorNode(ref LocationInfo location){
				return new OraPlIterationOfControlParenthesize(ref location);
			}
			protected override OraPlIterationOfControlParenthesize CreateErrorNode(Sequence<PlainAtom> text){
				return new OraPlIterationOfControlParenthesize(text);
			}
			public override Builder CreateBuilder(OraPlIterationOfControlParenthesize node){
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraPlIterationOfControlParenthesize>{
			public override long Key{
				get { return OraPlIterationOfControlParenthesize.uniqueKey; }
			}
			/// <summary>
			/// One Write here pairs with one Read in CreateObject; the read result is cast to
			/// OraPlIterationValue.
			/// </summary>
			protected override void WriteChildren(OraPlIterationOfControlParenthesize node, SerializerContext ctx) {
				ctx.Write(node.Value);
			}
			protected override OraPlIterationOfControlParenthesize CreateObject(SerializerContext ctx) {
				return new OraPlIterationOfControlParenthesize((OraPlIterationValue)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public new class Builder: CompoundBuilder<OraPlIterationOfControlParenthesize>{
			/// <summary>
			/// Holds the child for the build: a value set through the property, or a nested builder
			/// set through SetValueBuilder.
			/// </summary>
			BaseBuilder.Member<OraPlIterationValue>AstValue;
			public Builder(OraPlIterationOfControlParenthesize origin = default(OraPlIterationOfControlParenthesize)): base(origin){
				if (origin != null){
					AstValue.Value = origin.Value;
				}
			}
			public override int TypeId{get{return OraConstants.PlIterationOfControlParenthesize;}}
			
			public OraPlIterationValue Value{
				get{
					return AstValue.Value;
				}
				set{
					// A null assignment throws at once, instead of failing later at build time.
					AstValue.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
				}
			}
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OraPlIterationValue where TBuilder: BaseBuilder, IAstBuilder<TNode>{
				return GetBuilder(factory, ref AstValue);
			}
			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraPlIterationValue{
				AstValue.SetBuilder(builder, this);
			}
			public MemberProxy<OraPlIterationValue> GetValueSlot(){
				return CreateMemberProxy<Builder, OraPlIterationValue>(this, (Builder builder) => ref builder.AstValue);
			}
			/// <summary>
			/// An origin makes BuildImpl return Origin.Copy with the current member and
			/// CopyTrackerToken. Without one, OraEmit creates the node, and an
			/// ArgumentNullException becomes the exception from GetMissingMemberException.
			/// </summary>
			protected override OraPlIterationOfControlParenthesize BuildImpl(){
				if(base.Origin != null){
					return base.Origin.Copy(AstValue.GetValue(), base.CopyTrackerToken);
				}
				try{
					return OraEmit.Instance.PlIterationOfControlParenthesize(AstValue.GetValue());
				}
				catch(ArgumentNullException error){
					throw GetMissingMemberException(error);
				}
			}
		}
	}
}
