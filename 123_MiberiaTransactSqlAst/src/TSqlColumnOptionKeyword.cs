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
public class TSqlColumnOptionKeyword : TSqlCompound , ISqlColumnDefinitionOption {
	public const string NodeName = "ColumnOptionKeyword";
	private const long uniqueKey = 639276723842165251L;

	public readonly TSqlColumnOptionKeywords Keyword;
	#region INITIALIZATION

	internal TSqlColumnOptionKeyword(TSqlColumnOptionKeywords keyword)
		:this((MemberValidation(keyword))?keyword:null,0) {
	}

	static bool MemberValidation(TSqlColumnOptionKeywords keyword)
	{
		string name = null;
		if (keyword == null)
			name = "Keyword";
		if (name != null)
			throw new ArgumentNullException(name,"TSqlColumnOptionKeyword must not contain null members.");
		return true;
	}
	protected TSqlColumnOptionKeyword(TSqlColumnOptionKeywords keyword,int __filler)
		:base(0) {
		Keyword= keyword;
	}

	internal TSqlColumnOptionKeyword(TSqlColumnOptionKeywords keyword,ref LocationInfo locationInfo)
		:this(ref locationInfo,MemberValidation(keyword)?keyword:null) {
	}

	protected TSqlColumnOptionKeyword(ref LocationInfo locationInfo,TSqlColumnOptionKeywords keyword)
		:base(ref locationInfo,false) {
		Keyword= keyword;
	}

	protected TSqlColumnOptionKeyword(ref LocationInfo locationInfo,bool isError)
		:base(ref locationInfo,isError) {
	}

	protected internal TSqlColumnOptionKeyword(Sequence<PlainAtom> text)
		:base(text) {
	}

	protected internal TSqlColumnOptionKeyword(ref LocationInfo locationInfo)
		:base(ref locationInfo,true) {
	}

	protected TSqlColumnOptionKeyword(PlainAtom node)
		:base(node) {
	}
	#endregion
	#region SERIALIZATION

	[ExcludeFromCodeCoverage]
	[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<TSqlColumnOptionKeyword> {
		public override long Key { get { return uniqueKey; } }
		protected override void WriteChildren(TSqlColumnOptionKeyword node,Zenletia.Common.Serialization.SerializerContext ctx) {
			ctx.Write((TSqlColumnOptionKeywords)node.Keyword);
		}
		protected override TSqlColumnOptionKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
			return new TSqlColumnOptionKeyword((TSqlColumnOptionKeywords)ctx.Read(),0);
		}
	}
	#endregion
	protected override int AstType { get { return TSqlConstants.ColumnOptionKeyword; } }
	protected override int GetSlot(int index,ref Slot slot) {
		switch (index) {
			case 0: return slot.Fill(Keyword);
		}
		throw new ArgumentException("Index out of bounds");
	}
	protected override int SlotCount { get { return 1; } }
	#region FACTORY

	private class NodeFactory : Factory<TSqlColumnOptionKeyword,TSqlColumnOptionKeyword.Builder> {
		protected override TSqlColumnOptionKeyword CreateErrorNode(ref LocationInfo location)
		{
			return new TSqlColumnOptionKeyword(ref location);
		}
		protected override TSqlColumnOptionKeyword CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TSqlColumnOptionKeyword(text);
		}
		public override TSqlColumnOptionKeyword.Builder CreateBuilder(TSqlColumnOptionKeyword node)
		{
			return new TSqlColumnOptionKeyword.Builder(node);
		}
	}
	static NodeFactory factory = null;
	public static Factory<TSqlColumnOptionKeyword,TSqlColumnOptionKeyword.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
	#endregion
	#region Copy

	public TSqlColumnOptionKeyword Copy(TSqlColumnOptionKeywords keyword= null,Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource= null) 
	{
		var copy = TSqlEmit.Instance.CreateColumnOptionKeyword(keyword??Keyword);
		TrackCopy(copy,trackerTokenSource);
		return copy;
	}
	#endregion
	protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
		return TSqlEmit.Instance.CreateColumnOptionKeyword(ctx.Apply<TSqlColumnOptionKeywords>(Keyword));
	}
	#region BUILDER

	public new class Builder : CompoundBuilder<TSqlColumnOptionKeyword> {
		public Builder(TSqlColumnOptionKeyword origin=null)
			:base(origin) {
			if (origin != null)
			{
				keyword = origin.Keyword;
			}
		}
		public override int TypeId{ get{ return TSqlConstants.ColumnOptionKeyword; } }
		TSqlColumnOptionKeywords keyword= null;
		public TSqlColumnOptionKeywords Keyword { get{return keyword;} set{
			if (Origin==null && value == null)
				throw new ArgumentNullException("value","Keyword value can't be null.");
			keyword = value ;  SetModified();} }
		#region AstBuilder members

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override TSqlColumnOptionKeyword BuildImpl() {
			if (Origin != null)
				return Origin.Copy(keyword,CopyTrackerToken);
			
			try
			{
				return TSqlEmit.Instance.ColumnOptionKeyword(keyword);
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
