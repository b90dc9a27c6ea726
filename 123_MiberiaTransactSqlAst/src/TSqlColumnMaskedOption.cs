#nullable enable
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
#pragma warning disable
[ExcludeFromCodeCoverage]
public class TSqlColumnMaskedOption : TSqlCompound , ISqlColumnDefinitionOption {
	public const string NodeName = "ColumnMaskedOption";
	private const long uniqueKey = 639276723842164244L;

	public readonly TSqlKeyword Masked;
	public readonly Option<SqlKeyword> With;
	public readonly Option<SqlPunctuator> Lpar;
	public readonly Option<SqlKeyword> Function;
	public readonly Option<SqlOperator> Equal;
	public readonly Option<SqlExpr> MaskFunction;
	public readonly Option<SqlPunctuator> Rpar;
	#region INITIALIZATION

	internal TSqlColumnMaskedOption(TSqlKeyword masked,Option<SqlKeyword> with,Option<SqlPunctuator> lpar,Option<SqlKeyword> function,Option<SqlOperator> equal,Option<SqlExpr> maskFunction,Option<SqlPunctuator> rpar)
		:this((MemberValidation(masked))?masked:null,with,lpar,function,equal,maskFunction,rpar,0) {
	}

	static bool MemberValidation(TSqlKeyword masked)
	{
		string name = null;
		if (masked == null)
			name = "Masked";
		if (name != null)
			throw new ArgumentNullException(name,"TSqlColumnMaskedOption must not contain null members.");
		return true;
	}
	protected TSqlColumnMaskedOption(TSqlKeyword masked,Option<SqlKeyword> with,Option<SqlPunctuator> lpar,Option<SqlKeyword> function,Option<SqlOperator> equal,Option<SqlExpr> maskFunction,Option<SqlPunctuator> rpar,int __filler)
		:base(0) {
		Masked= masked;
		With= with;
		Lpar= lpar;
		Function= function;
		Equal= equal;
		MaskFunction= maskFunction;
		Rpar= rpar;
	}

	internal TSqlColumnMaskedOption(TSqlKeyword masked,Option<SqlKeyword> with,Option<SqlPunctuator> lpar,Option<SqlKeyword> function,Option<SqlOperator> equal,Option<SqlExpr> maskFunction,Option<SqlPunctuator> rpar,ref LocationInfo locationInfo)
		:this(ref locationInfo,MemberValidation(masked)?masked:null,with,lpar,function,equal,maskFunction,rpar) {
	}

	protected TSqlColumnMaskedOption(ref LocationInfo locationInfo,TSqlKeyword masked,Option<SqlKeyword> with,Option<SqlPunctuator> lpar,Option<SqlKeyword> function,Option<SqlOperator> equal,Option<SqlExpr> maskFunction,Option<SqlPunctuator> rpar)
		:base(ref locationInfo,false) {
		Masked= masked;
		With= with;
		Lpar= lpar;
		Function= function;
		Equal= equal;
		MaskFunction= maskFunction;
		Rpar= rpar;
	}

	protected TSqlColumnMaskedOption(ref LocationInfo locationInfo,bool isError)
		:base(ref locationInfo,isError) {
	}

	protected internal TSqlColumnMaskedOption(Sequence<PlainAtom> text)
		:base(text) {
	}

	protected internal TSqlColumnMaskedOption(ref LocationInfo locationInfo)
		:base(ref locationInfo,true) {
	}

	protected TSqlColumnMaskedOption(PlainAtom node)
		:base(node) {
	}
	#endregion
	#region SERIALIZATION

	[ExcludeFromCodeCoverage]
	[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<TSqlColumnMaskedOption> {
		public override long Key { get { return uniqueKey; } }
		protected override void WriteChildren(TSqlColumnMaskedOption node,Zenletia.Common.Serialization.SerializerContext ctx) {
			ctx.Write((TSqlKeyword)node.Masked);
			node.With.Serialize(ctx);
			node.Lpar.Serialize(ctx);
			node.Function.Serialize(ctx);
			node.Equal.Serialize(ctx);
			node.MaskFunction.Serialize(ctx);
			node.Rpar.Serialize(ctx);
		}
		protected override TSqlColumnMaskedOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
			return new TSqlColumnMaskedOption((TSqlKeyword)ctx.Read(),Option<SqlKeyword>.Read(ctx),Option<SqlPunctuator>.Read(ctx),Option<SqlKeyword>.Read(ctx),Option<SqlOperator>.Read(ctx),Option<SqlExpr>.Read(ctx),Option<SqlPunctuator>.Read(ctx),0);
		}
	}
	#endregion
	protected override int AstType { get { return TSqlConstants.ColumnMaskedOption; } }
	protected override int GetSlot(int index,ref Slot slot) {
		switch (index) {
			case 0: return slot.Fill(Masked);
			case 1: return With.Fill(ref slot);
			case 2: return Lpar.Fill(ref slot);
			case 3: return Function.Fill(ref slot);
			case 4: return Equal.Fill(ref slot);
			case 5: return MaskFunction.Fill(ref slot);
			case 6: return Rpar.Fill(ref slot);
		}
		throw new ArgumentException("Index out of bounds");
	}
	protected override int SlotCount { get { return 7; } }
	#region FACTORY

	private class NodeFactory : Factory<TSqlColumnMaskedOption,TSqlColumnMaskedOption.Builder> {
		protected override TSqlColumnMaskedOption CreateErrorNode(ref LocationInfo location)
		{
			return new TSqlColumnMaskedOption(ref location);
		}
		protected override TSqlColumnMaskedOption CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TSqlColumnMaskedOption(text);
		}
		public override TSqlColumnMaskedOption.Builder CreateBuilder(TSqlColumnMaskedOption node)
		{
			return new TSqlColumnMaskedOption.Builder(node);
		}
	}
	static NodeFactory factory = null;
	public static Factory<TSqlColumnMaskedOption,TSqlColumnMaskedOption.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
	#endregion
	#region Copy

	public TSqlColumnMaskedOption Copy(bool? with= null,bool? lpar= null,bool? function= null,bool? equal= null,Option<SqlExpr>? maskFunction= null,bool? rpar= null,Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource= null) 
	{
		var copy = TSqlEmit.Instance.CreateColumnMaskedOption(Masked,with!=null? (with.Value? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.With:Option.Empty):With,lpar!=null? (lpar.Value? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar:Option.Empty):Lpar,function!=null? (function.Value? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Function:Option.Empty):Function,equal!=null? (equal.Value? (Option<SqlOperator>)(SqlOperator)Miberia.AnsiSql.AST.Operator.Equal:Option.Empty):Equal,maskFunction!=null? maskFunction.Value:MaskFunction,rpar!=null? (rpar.Value? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar:Option.Empty):Rpar);
		TrackCopy(copy,trackerTokenSource);
		return copy;
	}
	#endregion
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
		return TSqlEmit.Instance.CreateColumnMaskedOption(ctx.Apply<TSqlKeyword>(Masked),ctx.Apply<SqlKeyword>(With),ctx.Apply<SqlPunctuator>(Lpar),ctx.Apply<SqlKeyword>(Function),ctx.Apply<SqlOperator>(Equal),ctx.Apply<SqlExpr>(MaskFunction),ctx.Apply<SqlPunctuator>(Rpar));
	}
	#region BUILDER

	public new class Builder : CompoundBuilder<TSqlColumnMaskedOption> {
		public Builder(TSqlColumnMaskedOption origin=null)
			:base(origin) {
			if (origin != null)
			{
				if (origin.With.HasValue)
					@with = origin.With.HasValue;
				if (origin.Lpar.HasValue)
					lpar = origin.Lpar.HasValue;
				if (origin.Function.HasValue)
					function = origin.Function.HasValue;
				if (origin.Equal.HasValue)
					equal = origin.Equal.HasValue;
				if (origin.MaskFunction.HasValue)
					maskFunction.Value = origin.MaskFunction.Value;
				if (origin.Rpar.HasValue)
					rpar = origin.Rpar.HasValue;
			
			}
		}
		public override int TypeId{ get{ return TSqlConstants.ColumnMaskedOption; } }
		bool? with;
		public bool? With { get{return @with;} set{@with = value ;  SetModified();} }
		bool? lpar;
		public bool? Lpar { get{return lpar;} set{lpar = value ;  SetModified();} }
		bool? function;
		public bool? Function { get{return function;} set{function = value ;  SetModified();} }
		bool? equal;
		public bool? Equal { get{return equal;} set{equal = value ;  SetModified();} }
		Member<SqlExpr> maskFunction;
		public SqlExpr MaskFunction { get{ return maskFunction.Value; } set{ maskFunction.SetValue(value,this); }}
		public TBuilder GetMaskFunctionBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
			where TNode:SqlExpr
			where TBuilder:BaseBuilder,IAstBuilder<TNode> 
		{
			return ((IBaseBuilder)this).GetBuilder<SqlExpr,TNode,TBuilder>(factory,ref maskFunction);
		}
		public void SetMaskFunctionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlExpr {
			maskFunction.SetBuilder((IAstBuilder<SqlExpr>)builder,this);
		}
		public MemberProxy<SqlExpr> GetMaskFunctionSlot() { return CreateMemberProxy<Builder,SqlExpr>(this,builder=>ref builder.maskFunction); } 
		bool? rpar;
		public bool? Rpar { get{return rpar;} set{rpar = value ;  SetModified();} }
		#region AstBuilder members

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TSqlColumnMaskedOption BuildImpl() {
			if (Origin != null)
				return Origin.Copy(with,lpar,function,equal,Option.New<SqlExpr>(
					((IBuilder<SqlExpr>)maskFunction.Builder)?.Build()??maskFunction.Value
					),rpar,CopyTrackerToken);
			
			try
			{
				return TSqlEmit.Instance.ColumnMaskedOption(with,lpar,function,equal,
					((IBuilder<SqlExpr>)maskFunction.Builder)?.Build()??maskFunction.Value
					,rpar,Comments);
			}
			catch (ArgumentNullException e)
			{  
				throw GetMissingMemberException(e);
			}
		}
		#endregion
	}
	#endregion
}
} // namespace
#pragma warning restore
