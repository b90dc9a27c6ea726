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
  public partial class Db2InsertStatement
	: SqlInsertStatement
  {
	public const string NodeName = "InsertStatement";
	public readonly Option<Db2IsolationClause> IsolationClause;

	static readonly Nil InitToken;
	static Db2InsertStatement.NodeFactory factory;

	const long uniqueKey = 639276723740659063L;

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal Db2InsertStatement(SqlInsertStatementStart insertStart, SqlInsertStatementBody body, Option<Db2IsolationClause> isolationClause)
	  : this(MemberValidation(insertStart, body)
			  ? insertStart
			  : null
			, body
			, isolationClause
			, 0)

	{
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	static bool MemberValidation(SqlInsertStatementStart insertStart, SqlInsertStatementBody body)
	{
	  String arg = insertStart == null ? "InsertStart" : body == null ? "Body" : null;
	  if (arg != null)
	  {
		throw new ArgumentNullException(
		  arg
		  , "Db2InsertStatement must not contain null members.");
	  }
	  return true;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected Db2InsertStatement(SqlInsertStatementStart insertStart, SqlInsertStatementBody body, Option<Db2IsolationClause> isolationClause, Int32 __filler)
		: base(
			insertStart, body, 0
			)
	{
	  _ = InitToken;
	  this.IsolationClause = isolationClause;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal Db2InsertStatement(SqlInsertStatementStart insertStart, SqlInsertStatementBody body, Option<Db2IsolationClause> isolationClause, ref LocationInfo locationInfo)
		: this(
		  ref locationInfo,
		MemberValidation(insertStart, body)
			  ? insertStart
			  : null
		, body
		, isolationClause
		)

	{
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected Db2InsertStatement(ref LocationInfo locationInfo, SqlInsertStatementStart insertStart, SqlInsertStatementBody body, Option<Db2IsolationClause> isolationClause)
		: base(
			ref locationInfo,
			insertStart, body)
	{
	  _ = InitToken;
	  this.IsolationClause = isolationClause;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected Db2InsertStatement(ref LocationInfo locationInfo, Boolean isError)
		: base(
			ref locationInfo,
			isError)
	{
	  _ = InitToken;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal Db2InsertStatement(Sequence<PlainAtom> text)
		: base(
			text)
	{
	  _ = InitToken;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal Db2InsertStatement(ref LocationInfo locationInfo)
		: base(
			ref locationInfo,
			true)
	{
	  _ = InitToken;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected Db2InsertStatement(PlainAtom node)
		: base(
			node)
	{
	  _ = InitToken;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Int32 AstType
	{ get { return Db2Constants.InsertStatement; } }

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Int32 GetSlot(Int32 index, ref Slot slot)
	{
	  switch (index)
	  {
		case 0: return slot.Fill(this.InsertStart);
		case 1: return slot.Fill(this.Body);
		case 2: return this.IsolationClause.Fill(ref slot);
	  }
	  throw new ArgumentException("Index out of bounds");
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Int32 SlotCount
	{ get { return 3; } }

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Factory<Db2InsertStatement, Db2InsertStatement.Builder> Factory
	{
	  get { return Db2InsertStatement.factory ?? (Db2InsertStatement.factory = new NodeFactory()); }
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public Db2InsertStatement Copy(
		SqlInsertStatementStart insertStart = null
		, SqlInsertStatementBody body = null
		, Option<Db2IsolationClause>? isolationClause = null
		, ICopyTrackerTokenSource trackerTokenSource = null)
	{
	  var result =
		Db2Emit.Instance.CreateInsertStatement(
		  insertStart ?? this.InsertStart
		  , body ?? this.Body
		  , isolationClause ?? this.IsolationClause
		);
	  this.TrackCopy(result, trackerTokenSource);
	  return result;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
	  return
		Db2Emit.Instance.CreateInsertStatement(
			ctx.Apply(this.InsertStart)
		  , ctx.Apply(this.Body)
		  , ctx.Apply(this.IsolationClause)
		)
		;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public override LanguageServices Services
	{
	  get { return Db2LanguageServices.Instance; }
	}

	static Db2InsertStatement()
	{
	  Db2InsertStatement.InitToken = Db2LanguageServices.InitToken;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	class NodeFactory : Factory<Db2InsertStatement, Db2InsertStatement.Builder>
	{
	  protected override Db2InsertStatement CreateErrorNode(ref LocationInfo location)
	  {
		return new Db2InsertStatement(ref location);
	  }

	  protected override Db2InsertStatement CreateErrorNode(
		  Sequence<PlainAtom> text)
	  {
		return new Db2InsertStatement(text);
	  }
	  public override Db2InsertStatement.Builder CreateBuilder(Db2InsertStatement node)
	  {
		return new Db2InsertStatement.Builder(node);
	  }
	}
	#region Serialization
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2InsertStatement>
	{
	  public override long Key
	  {
		get { return Db2InsertStatement.uniqueKey; }
	  }

	  protected override void WriteChildren(Db2InsertStatement node,
			 SerializerContext ctx)
	  {
		ctx.Write(node.InsertStart);
		ctx.Write(node.Body);
		node.IsolationClause.Serialize(ctx);
	  }

	  protected override Db2InsertStatement CreateObject(SerializerContext ctx)
	  {
		return new Db2InsertStatement(
			  (SqlInsertStatementStart)ctx.Read()
			  , (SqlInsertStatementBody)ctx.Read()
			  , Option<Db2IsolationClause>.Read(ctx)
			  , 0);
	  }
	}
	#endregion

	#region Builder
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder
	   : Zenletia.Common.AST.CompoundBuilder<Db2InsertStatement>

	{
	  private Zenletia.Common.AST.BaseBuilder.Member<SqlInsertStatementStart> insertStart;
	  private Zenletia.Common.AST.BaseBuilder.Member<SqlInsertStatementBody> body;
	  private Zenletia.Common.AST.BaseBuilder.Member<Db2IsolationClause> isolationClause;

	  public Builder(Db2InsertStatement origin = null)
		: base(
		  origin)
	  {
		if (origin != null)
		{
		  this.insertStart.Value = origin.InsertStart;
		  this.body.Value = origin.Body;
		  if (origin.IsolationClause.HasValue) { this.isolationClause.Value = origin.IsolationClause.Value; }
		}
	  }

	  public override Int32 TypeId
	  { get { return Db2Constants.InsertStatement; } }

	  public SqlInsertStatementStart InsertStart
	  {
		get
		{
		  return this.insertStart.Value;
		}
		set
		{
		  this.insertStart.SetValue(value
		   ?? throw new System.ArgumentNullException("value",
				   "InsertStart value can't be null."), this);
		}
	  }
	  public TBuilder GetInsertStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		where TNode : SqlInsertStatementStart
		 where TBuilder : BaseBuilder, IAstBuilder<TNode>
	  {
		return this.GetBuilder(
			  factory,
			  ref this.insertStart);
	  }

	  public void SetInsertStartBuilder<TNode>(IAstBuilder<TNode> builder)
		where TNode : SqlInsertStatementStart
	  {
		this.insertStart.SetBuilder(builder, this);
	  }

	  public MemberProxy<SqlInsertStatementStart> GetInsertStartSlot()
	  {
		return CreateMemberProxy(
			  this,
			new MemberAccessor<SqlInsertStatementStart, Builder>(
				(Builder builder) => { return ref builder.insertStart; }));
	  }
	  public SqlInsertStatementBody Body
	  {
		get
		{
		  return this.body.Value;
		}
		set
		{
		  this.body.SetValue(value
		   ?? throw new System.ArgumentNullException("value",
				   "Body value can't be null."), this);
		}
	  }
	  public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		where TNode : SqlInsertStatementBody
		 where TBuilder : BaseBuilder, IAstBuilder<TNode>
	  {
		return this.GetBuilder(
			  factory,
			  ref this.body);
	  }

	  public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
		where TNode : SqlInsertStatementBody
	  {
		this.body.SetBuilder(builder, this);
	  }

	  public MemberProxy<SqlInsertStatementBody> GetBodySlot()
	  {
		return CreateMemberProxy(
			  this,
			new MemberAccessor<SqlInsertStatementBody, Builder>(
				(Builder builder) => { return ref builder.body; }));
	  }
	  public Db2IsolationClause IsolationClause
	  {
		get
		{
		  return this.isolationClause.Value;
		}
		set
		{
		  this.isolationClause.SetValue(value, this);
		}
	  }
	  public TBuilder GetIsolationClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		where TNode : Db2IsolationClause
		 where TBuilder : BaseBuilder, IAstBuilder<TNode>
	  {
		return this.GetBuilder(
			  factory,
			  ref this.isolationClause);
	  }

	  public void SetIsolationClauseBuilder<TNode>(IAstBuilder<TNode> builder)
		where TNode : Db2IsolationClause
	  {
		this.isolationClause.SetBuilder(builder, this);
	  }

	  public MemberProxy<Db2IsolationClause> GetIsolationClauseSlot()
	  {
		return CreateMemberProxy(
			  this,
			new MemberAccessor<Db2IsolationClause, Builder>(
				(Builder builder) => { return ref builder.isolationClause; }));
	  }

	  protected override Db2InsertStatement BuildImpl()
	  {
		if (this.Origin != null)
		{
		  return
			this.Origin.Copy(
				  insertStart: this.insertStart.GetValue()
				, body: this.body.GetValue()
				, isolationClause: Zenletia.Common.AST.Option.New(this.isolationClause.Builder is null ? this.isolationClause.Value : (Db2IsolationClause)this.isolationClause.Builder.Build())
			  , trackerTokenSource: this.CopyTrackerToken
			);
		}
		try
		{
		  return Db2Emit.Instance.InsertStatement(
			  insertStart: this.insertStart.GetValue()
			  , body: this.body.GetValue()
			  , isolationClause: this.isolationClause.Builder is null ? this.isolationClause.Value : (Db2IsolationClause)this.isolationClause.Builder.Build()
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
