using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
  public abstract class SfConstraintAction : SfAlterTableAction
  {
    public const string NodeName = "ConstraintAction";
    [ExcludeFromCodeCoverage]
    protected SfConstraintAction(int __filler) : base(0)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SfConstraintAction (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SfConstraintAction(Sequence<PlainAtom> text) : base(text)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SfConstraintAction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SfConstraintAction(PlainAtom node) : base(node)
    {
    }
  }
  
  public class SfCreateTableLikeClause : SqlTableContentsSource, ISfAst
  {
    public readonly SqlTableLikeClause Like;

    public const string NodeName = "CreateTableLikeClause";

    [ExcludeFromCodeCoverage]
    internal SfCreateTableLikeClause(SqlTableLikeClause like)
      : this (MemberValidation(like) ? like : null, 0)
    {
    }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlTableLikeClause like)
    {
      string parameterName = null;
      if (like is null)
        parameterName = "Like";
      if (!(parameterName is null))
        throw new ArgumentNullException(parameterName, "SfCreateTableLikeClause must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected SfCreateTableLikeClause(SqlTableLikeClause like, int __filler) : base(0)
    {
      _ = InitToken;
      Like = like;
    }
    [ExcludeFromCodeCoverage]
    internal SfCreateTableLikeClause (SqlTableLikeClause like, ref LocationInfo locationInfo)
      : this (ref locationInfo, MemberValidation(like) ? like : null)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SfCreateTableLikeClause (ref LocationInfo locationInfo, SqlTableLikeClause like) : base (ref locationInfo, false)
    {
      _ = InitToken;
      Like = like;
    }
    [ExcludeFromCodeCoverage]
    protected SfCreateTableLikeClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal SfCreateTableLikeClause(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal SfCreateTableLikeClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected SfCreateTableLikeClause(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return SfConstants.CreateTableLikeClause; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
        return slot.Fill(Like);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<SfCreateTableLikeClause, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public SfCreateTableLikeClause Copy(
      SqlName sourceTable = null,
      Sequence<SqlTableLikeClauseOption> likeClauseOptions = null,
      ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
      var ret = SfEmit.Instance.CreateCreateTableLikeClause(
         this.Like.Copy(sourceTable, likeClauseOptions, trackerTokenSource)
      );
      TrackCopy(ret, trackerTokenSource);
      return ret;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SfEmit.Instance.CreateCreateTableLikeClause(
        ctx.Apply(Like)
      );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return SfLanguageServices.Instance; }
    }


    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<SfCreateTableLikeClause, Builder>
    {
      protected override SfCreateTableLikeClause CreateErrorNode (ref LocationInfo location)
      {
        return new SfCreateTableLikeClause(ref location);
      }
      
      protected override SfCreateTableLikeClause CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SfCreateTableLikeClause(text);
      }
      
      public override Builder CreateBuilder(SfCreateTableLikeClause node)
      {
        return new Builder (node);
      }
    }
    
    [ExcludeFromCodeCoverage] [Export (typeof (ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfCreateTableLikeClause>
    {
      public override long Key { get { return uniqueKey; } }
      
      protected override void WriteChildren(SfCreateTableLikeClause node, SerializerContext ctx)
      {
        ctx.Write(node.Like);
      }
      
      protected override SfCreateTableLikeClause CreateObject(SerializerContext ctx)
      {
        return new SfCreateTableLikeClause(
          (SqlTableLikeClause) ctx.Read(),
          0);
      }
    }

    private static readonly Nil InitToken = SfLanguageServices.InitToken;
    private static NodeFactory factory;
    private const long uniqueKey = 639276724022821341L;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfCreateTableLikeClause>
    {
      private BaseBuilder.Member<SqlTableLikeClause>
        like;


      public Builder(SfCreateTableLikeClause origin = null) : base (origin)
      {
        if (origin != null)
        {
          like.Value = origin.Like;
        }
      }


      public override int TypeId { get { return SfConstants.CreateTableLikeClause; } }


      public SqlTableLikeClause Like
      {
        get { return like.Value; }
        set { like.SetValue(value ?? throw new ArgumentNullException("value", "Like value can't be null."), this); }
      }

      public TBuilder GetLikeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlTableLikeClause
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref like);
      }
      
      public SqlTableLikeClause.Builder GetLikeBuilder()
      {
        return GetLikeBuilder(SqlTableLikeClause.Factory);
      }
      
      public void SetLikeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableLikeClause
      {
        like.SetBuilder(builder, this);
      }
      
      public MemberProxy<SqlTableLikeClause> GetLikeSlot()
      {
        return CreateMemberProxy(this, static (Builder b) => ref b.like);
      }
      

      protected override SfCreateTableLikeClause BuildImpl()
      {
        try 
        {
          return SfEmit.Instance.CreateTableLikeClause (
            like.GetValue()
          );
        }
        catch (ArgumentNullException x)
        {
          throw GetMissingMemberException(x);
        }
      }
    }
  }
}
