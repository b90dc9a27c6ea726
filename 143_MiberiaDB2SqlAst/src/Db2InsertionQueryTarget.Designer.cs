namespace Miberia.DB2.Sql.Ast
{
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using global::System;
  using global::System.Collections.Generic;
  using global::System.ComponentModel.Composition;
  using global::System.Diagnostics.CodeAnalysis;
  using Miberia.AnsiSql.AST;

  #region Node
  public partial class Db2InsertionQueryTarget
	: SqlInsertionTarget, IDb2Ast
  {
	public const string NodeName = "InsertionQueryTarget";
	public readonly ISqlSetQuery Query;

	static readonly Nil InitToken;
	static Db2InsertionQueryTarget.NodeFactory factory;

	const long uniqueKey = 639276723740657760L;

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal Db2InsertionQueryTarget(ISqlSetQuery query)
	  : this(MemberValidation(query)
			  ? query
			  : null
			, 0)

	{
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	static bool MemberValidation(ISqlSetQuery query)
	{
	  String arg = query == null ? "Query" : null;
	  if (arg != null)
	  {
		throw new ArgumentNullException(
		  arg
		  , "Db2InsertionQueryTarget must not contain null members.");
	  }
	  return true;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected Db2InsertionQueryTarget(ISqlSetQuery query, Int32 __filler)
		: base(
			0
			)
	{
	  _ = InitToken;
	  this.Query = query;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal Db2InsertionQueryTarget(ISqlSetQuery query, ref LocationInfo locationInfo)
		: this(
		  ref locationInfo,
		MemberValidation(query)
			  ? query
			  : null
		  )

	{
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected Db2InsertionQueryTarget(ref LocationInfo locationInfo, ISqlSetQuery query)
		: base(
			ref locationInfo,
			false)
	{
	  _ = InitToken;
	  this.Query = query;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected Db2InsertionQueryTarget(ref LocationInfo locationInfo, Boolean isError)
		: base(
			ref locationInfo,
			isError)
	{
	  _ = InitToken;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal Db2InsertionQueryTarget(Sequence<PlainAtom> text)
		: base(
			text)
	{
	  _ = InitToken;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal Db2InsertionQueryTarget(ref LocationInfo locationInfo)
		: base(
			ref locationInfo,
			true)
	{
	  _ = InitToken;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected Db2InsertionQueryTarget(PlainAtom node)
		: base(
			node)
	{
	  _ = InitToken;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Int32 AstType
	{ get { return Db2Constants.InsertionQueryTarget; } }

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Int32 GetSlot(Int32 index, ref Slot slot)
	{
	  switch (index)
	  {
		case 0: return slot.Fill(this.Query);
	  }
	  throw new ArgumentException("Index out of bounds");
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Int32 SlotCount
	{ get { return 1; } }

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Factory<Db2InsertionQueryTarget, Db2InsertionQueryTarget.Builder> Factory
	{
	  get { return Db2InsertionQueryTarget.factory ?? (Db2InsertionQueryTarget.factory = new NodeFactory()); }
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public Db2InsertionQueryTarget Copy(
		ISqlSetQuery query = null
		, ICopyTrackerTokenSource trackerTokenSource = null)
	{
	  var result =
		Db2Emit.Instance.CreateInsertionQueryTarget(
		  query ?? this.Query
		);
	  this.TrackCopy(result, trackerTokenSource);
	  return result;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
	  return
		Db2Emit.Instance.CreateInsertionQueryTarget(
			ctx.Apply(this.Query)
		)
		;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public override LanguageServices Services
	{
	  get { return Db2LanguageServices.Instance; }
	}

	static Db2InsertionQueryTarget()
	{
	  Db2InsertionQueryTarget.InitToken = Db2LanguageServices.InitToken;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	class NodeFactory : Factory<Db2InsertionQueryTarget, Db2InsertionQueryTarget.Builder>
	{
	  protected override Db2InsertionQueryTarget CreateErrorNode(ref LocationInfo location)
	  {
		return new Db2InsertionQueryTarget(ref location);
	  }

	  protected override Db2InsertionQueryTarget CreateErrorNode(
		  Sequence<PlainAtom> text)
	  {
		return new Db2InsertionQueryTarget(text);
	  }
	  public override Db2InsertionQueryTarget.Builder CreateBuilder(Db2InsertionQueryTarget node)
	  {
		return new Db2InsertionQueryTarget.Builder(node);
	  }
	}
	#region Serialization
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2InsertionQueryTarget>
	{
	  public override long Key
	  {
		get { return Db2InsertionQueryTarget.uniqueKey; }
	  }

	  protected override void WriteChildren(Db2InsertionQueryTarget node,
			 SerializerContext ctx)
	  {
		ctx.Write(node.Query);
	  }

	  protected override Db2InsertionQueryTarget CreateObject(SerializerContext ctx)
	  {
		return new Db2InsertionQueryTarget(
			  (ISqlSetQuery)ctx.Read()
			  , 0);
	  }
	}
	#endregion

	#region Builder
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder
	   : Zenletia.Common.AST.CompoundBuilder<Db2InsertionQueryTarget>

	{
	  private Zenletia.Common.AST.BaseBuilder.Member<ISqlSetQuery> query;

	  public Builder(Db2InsertionQueryTarget origin = null)
		: base(
		  origin)
	  {
		if (origin != null)
		{
		  this.query.Value = origin.Query;
		}
	  }

	  public override Int32 TypeId
	  { get { return Db2Constants.InsertionQueryTarget; } }

	  public ISqlSetQuery Query
	  {
		get
		{
		  return this.query.Value;
		}
		set
		{
		  this.query.SetValue(value
		   ?? throw new System.ArgumentNullException("value",
				   "Query value can't be null."), this);
		}
	  }
	  public TBuilder GetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		where TNode : class, ISqlSetQuery
		 where TBuilder : BaseBuilder, IAstBuilder<TNode>
	  {
		return this.GetBuilder(
			  factory,
			  ref this.query);
	  }

	  public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder)
		where TNode : class, ISqlSetQuery
	  {
		this.query.SetBuilder(builder, this);
	  }

	  public MemberProxy<ISqlSetQuery> GetQuerySlot()
	  {
		return CreateMemberProxy(
			  this,
			new MemberAccessor<ISqlSetQuery, Builder>(
				(Builder builder) => { return ref builder.query; }));
	  }

	  protected override Db2InsertionQueryTarget BuildImpl()
	  {
		if (this.Origin != null)
		{
		  return
			this.Origin.Copy(
				  query: this.query.GetValue()
			  , trackerTokenSource: this.CopyTrackerToken
			);
		}
		try
		{
		  return Db2Emit.Instance.InsertionQueryTarget(
			  query: this.query.GetValue()
			);
		}
		catch (ArgumentNullException ex)
		{
		  throw GetMissingMemberException(ex);
		}
	  }
	}
	#endregion
  }
  #endregion
}
