/*
 * Defines a syntax-tree node with exactly one child, a SqlExpr, as one concrete kind of
 * OraPlIterationOfControlValue. The validating constructors reject a null child. The error
 * constructors and the serializer path skip that check. Generic tree code reaches the child
 * through a single slot, and Copy and Replace rebuild the node around a new child. The nested
 * Serializer writes and reads the child, and the nested Builder edits it; its BuildImpl either
 * copies the origin node or asks OraEmit for a new one.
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
		<tr><th>EXPR</th></tr>
	</table>*/
	public class OraPlIterationOfControlExpr : OraPlIterationOfControlValue
	{
		/// <summary>
		/// The only child; nodes made by the error constructors leave it null because they never
		/// assign it.
		/// </summary>
		public readonly SqlExpr Expr;
		public new const string NodeName = "PlIterationOfControlExpr";
		private static OraPlIterationOfControlExpr.NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, tying serialized data to this node type.
		/// </summary>
		private new const long uniqueKey = 639276723780512516L;
		
		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null expr throws
		/// ArgumentNullException before the field is set. The false branch is never reached, since
		/// the check either throws or returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		internal OraPlIterationOfControlExpr(SqlExpr expr):
			this(MemberValidation(expr)? expr : default(SqlExpr), 0){
		}
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlExpr expr){
			string missingMemeberName;
			missingMemeberName = expr == null? "Expr" : null;
			if (missingMemeberName != null)
				throw new ArgumentNullException(missingMemeberName, "OraPlIterationOfControlExpr must not contain null members.");
			return true;
		}
		/// <summary>
		/// The unused int only separates this signature from the validating one.
		/// Serializer.CreateObject calls it directly, so deserialized children bypass
		/// MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlIterationOfControlExpr(SqlExpr expr,
		                                      int __filler): base(0){
			Expr = expr;
		}
		[ExcludeFromCodeCoverage]
		
		internal OraPlIterationOfControlExpr(SqlExpr expr, ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(expr)? expr : default(SqlExpr)){
		}
		/// <summary>
		/// Passing false as isError marks a well-formed node carrying a source location; the
		/// validating location overload above chains here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlIterationOfControlExpr(ref LocationInfo locationInfo,
		                                      SqlExpr expr):
			base(ref locationInfo, false){
			Expr = expr;
		}
		[ExcludeFromCodeCoverage]
		protected OraPlIterationOfControlExpr(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError){}
		[ExcludeFromCodeCoverage]
		
		protected internal OraPlIterationOfControlExpr(Sequence<PlainAtom> text): base(text){}
		/// <summary>
		/// Error node: isError is passed as true and Expr stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected internal OraPlIterationOfControlExpr(ref LocationInfo locationInfo): base(ref locationInfo, true){}
		[ExcludeFromCodeCoverage]
		protected OraPlIterationOfControlExpr(PlainAtom node): base(node){}
		[ExcludeFromCodeCoverage]
		protected override int AstType{get{return OraConstants.PlIterationOfControlExpr;}}
		/// <summary>
		/// Index 0 is the only valid index, matching SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected override int GetSlot(int index, ref Slot slot){
			if (index != 0)
				throw new System.ArgumentException("Index out of bounds");
			return slot.Fill(Expr);
		}
		[ExcludeFromCodeCoverage]
		
		protected override int SlotCount{
			get{
				return 1;
			}
		}
		[ExcludeFromCodeCoverage]
		
		public new static Factory<OraPlIterationOfControlExpr, OraPlIterationOfControlExpr.Builder> Factory{
			get{
				return factory ?? (factory = new OraPlIterationOfControlExpr.NodeFactory());
			}
		}
		/// <summary>
		/// A null expr keeps the current Expr, so Copy() with no arguments yields a node with the
		/// same child. The copy and the token source are then handed to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		public OraPlIterationOfControlExpr Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null){
			var copy = OraEmit.Instance.CreatePlIterationOfControlExpr(expr ?? Expr);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		/// <summary>
		/// Builds a new node from whatever ctx.Apply returns for the child; this node is not
		/// changed, since Expr is readonly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		
		protected override Compound Replace(ReplacerContext ctx){
			return OraEmit.Instance.CreatePlIterationOfControlExpr(ctx.Apply(Expr));
		}
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraPlIterationOfControlExpr, OraPlIterationOfControlExpr.Builder>{
			protected override OraPlIterationOfControlExpr CreateErrorNode(ref LocationInfo location){
				return new OraPlIterationOfControlExpr(ref location);
			}
			protected override OraPlIterationOfControlExpr CreateErrorNode(Sequence<PlainAtom> text){
				return new OraPlIterationOfControlExpr(text);
			}
			public override Builder CreateBuilder(OraPlIterationOfControlExpr node){
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraPlIterationOfControlExpr>{
			public override long Key{
				get { return OraPlIterationOfControlExpr.uniqueKey; }
			}
			/// <summary>
			/// Writes one child, and CreateObject reads exactly one back, so the two must keep the
			/// same count and order.
			/// </summary>
			protected override void WriteChildren(OraPlIterationOfControlExpr node, SerializerContext ctx) {
				ctx.Write(node.Expr);
			}
			protected override OraPlIterationOfControlExpr CreateObject(SerializerContext ctx) {
				return new OraPlIterationOfControlExpr((SqlExpr)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public new class Builder: CompoundBuilder<OraPlIterationOfControlExpr>{
			BaseBuilder.Member<SqlExpr>AstExpr;
			public Builder(OraPlIterationOfControlExpr origin = default(OraPlIterationOfControlExpr)): base(origin){
				if (origin != null){
					AstExpr.Value = origin.Expr;
				}
			}
			public override int TypeId{get{return OraConstants.PlIterationOfControlExpr;}}
			
			public SqlExpr Expr{
				get{
					return AstExpr.Value;
				}
				set{
					AstExpr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
				}
			}
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>{
				return GetBuilder(factory, ref AstExpr);
			}
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr{
				AstExpr.SetBuilder(builder, this);
			}
			public MemberProxy<SqlExpr> GetExprSlot(){
				// The lambda returns the field by reference, so the proxy reaches this builder's
				// own AstExpr.
				return CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.AstExpr);
			}
			protected override OraPlIterationOfControlExpr BuildImpl(){
				// With an origin, the result is a copy of it with the current member value and the
				// builder's copy-tracker token. Otherwise a fresh node is emitted, and an
				// ArgumentNullException for a missing member is rethrown as the exception from
				// GetMissingMemberException.
				if(base.Origin != null){
					return base.Origin.Copy(AstExpr.GetValue(), base.CopyTrackerToken);
				}
				try{
					return OraEmit.Instance.PlIterationOfControlExpr(AstExpr.GetValue());
				}
				catch(ArgumentNullException error){
					throw GetMissingMemberException(error);
				}
			}
		}
	}
}
