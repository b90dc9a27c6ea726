/*
 * Represents a procedure call statement as an immutable syntax node with a required Name and an
 * optional argument list. Validated construction goes through the internal constructors, while the
 * serializer and the error-node factory use protected constructors that skip the null check. Tree
 * walkers read the two children through GetSlot in a fixed order. Copy and Replace produce new
 * nodes through TSqlEmit. The nested Builder collects member values or child builders and turns
 * them into a node in BuildImpl, either as a copy of an origin node or as a new call.
 */
using System;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class TSqlProcedureCall : SqlStat, ITSqlAst
  {
    public readonly Miberia.AnsiSql.AST.SqlName Name;
    public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlArgumentList> ParameterList;
    
    public new const string NodeName = "ProcedureCall";
    
    /// <summary>
    /// Filled by the static constructor from TSqlLanguageServices.InitToken, so that type's static
    /// initialization runs before any instance is created; each instance constructor reads it again
    /// and discards the value.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;
    
    static TSqlProcedureCall()
    {
      InitToken = TSqlLanguageServices.InitToken;
    }
    
    /// <summary>
    /// Checks Name before delegating: MemberValidation either throws or returns true, so the null
    /// branch of the conditional is never taken. The trailing 0 selects the protected overload that
    /// assigns the fields.
    /// </summary>
    internal TSqlProcedureCall(Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlArgumentList> parameterList) : 
            this(MemberValidation(name) ? name : null, parameterList, 0)
    {
    }
    
    /// <summary>
    /// Throws ArgumentNullException naming Name when it is null; ParameterList is an Option value
    /// and is not checked here.
    /// </summary>
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlName name)
    {
      string memberName = (null == name 
                  ? "Name"
                  : null);
      if (null != memberName)
      {
          throw new System.ArgumentNullException(memberName, "TSqlProcedureCall must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// Assigns members without validation; __filler only tells this overload apart from the
    /// internal two-argument constructor. The serializer uses it to rebuild a node from stored
    /// data.
    /// </summary>
    protected TSqlProcedureCall(Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlArgumentList> parameterList, int __filler) : 
            base(0)
    {
      _ = InitToken;
      this.Name = name;
      this.ParameterList = parameterList;
    }
    
    /// <summary>
    /// Runs the same null check as the other internal constructor, then records the source
    /// location, with isError false passed to the base.
    /// </summary>
    internal TSqlProcedureCall(Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlArgumentList> parameterList, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(name) ? name : null, parameterList)
    {
    }
    
    protected TSqlProcedureCall(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlArgumentList> parameterList) : 
            base(ref locationInfo, false)
    {
      _ = InitToken;
      this.Name = name;
      this.ParameterList = parameterList;
    }
    
    protected TSqlProcedureCall(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
      _ = InitToken;
    }
    
    /// <summary>
    /// Error node built from raw text and used by NodeFactory; Name and ParameterList are left
    /// unassigned.
    /// </summary>
    protected internal TSqlProcedureCall(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
            base(text)
    {
      _ = InitToken;
    }
    
    /// <summary>
    /// Error node at a location: isError is true and the members are left unassigned.
    /// </summary>
    protected internal TSqlProcedureCall(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
      _ = InitToken;
    }
    
    protected TSqlProcedureCall(Zenletia.Common.AST.PlainAtom node) : 
            base(node)
    {
      _ = InitToken;
    }
    
    protected override int AstType
    {
      get
      {
        return TSqlConstants.ProcedureCall;
      }
    }
    
    /// <summary>
    /// Slot 0 is Name and slot 1 is ParameterList; any other index throws, so this must stay in
    /// step with SlotCount.
    /// </summary>
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      if ((0 == index))
      {
          return slot.Fill(this.Name);
      }
      if ((1 == index))
      {
          // The Option fills the slot itself, which covers the case where no argument list is
          // present.
          return this.ParameterList.Fill(ref slot);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }
    
    private static NodeFactory factory;
    
    /// <summary>
    /// Created on first access and cached in factory afterwards.
    /// </summary>
    public static Zenletia.Common.AST.Factory<TSqlProcedureCall, Builder> Factory
    {
      get
      {
        return (factory ?? (factory = new NodeFactory()));
      }
    }

    /// <summary>
    /// Identifies this node type to the serializer through Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723842545106L;

    /// <summary>
    /// Arguments left null keep the current values. Because parameterList is a nullable Option,
    /// passing an empty Option replaces the argument list, while passing null keeps it. Example:
    /// Copy(name: n) keeps ParameterList and replaces only Name. The result comes from TSqlEmit and
    /// is then registered with TrackCopy against the optional token source.
    /// </summary>
    public TSqlProcedureCall Copy(
                Miberia.AnsiSql.AST.SqlName name = null,
                System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlArgumentList>> parameterList = null,
                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TSqlProcedureCall result = TSqlEmit.Instance.CreateProcedureCall(
        (name ?? this.Name),
        (parameterList.HasValue ? parameterList.Value : this.ParameterList));
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }
    
    /// <summary>
    /// Builds a new node with each child passed through the replacer context, Name first, then
    /// ParameterList.
    /// </summary>
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return TSqlEmit.Instance.CreateProcedureCall(
                  ctx.Apply<Miberia.AnsiSql.AST.SqlName>(this.Name),
                  ctx.Apply<Miberia.AnsiSql.AST.SqlArgumentList>(this.ParameterList));
    }

    public override Zenletia.Common.AST.LanguageServices Services
    {
      get
      {
        return TSqlLanguageServices.Instance;
      }
    }

    public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlProcedureCall>
    {
      /// <summary>
      /// When started from an origin, copies Name, and copies ParameterList only if the origin has
      /// one, so the member stays unset otherwise.
      /// </summary>
      public Builder(TSqlProcedureCall origin = null) : base(origin)
      {
        if ((null != origin))
        {
          this.name.Value = origin.Name;
          if (origin.ParameterList.HasValue)
          {
            this.parameterList.Value = origin.ParameterList.Value;
          }
        }
      }
      
      public override int TypeId
      {
        get
        {
          return TSqlConstants.ProcedureCall;
        }
      }
      
      private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;
      
      public Miberia.AnsiSql.AST.SqlName Name
      {
        get
        {
          return this.name.Value;
        }
        set
        {
          // Null is rejected here, unlike the ParameterList setter, which accepts null for the
          // optional list.
          this.name.SetValue(
                      (value ?? throw new System.ArgumentNullException("value", "Name value can't be null.")),
                      this);
        }
      }
      
      public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                  where TNode : Miberia.AnsiSql.AST.SqlName
                  where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return this.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.name);
      }
      
      public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
      {
        this.name.SetBuilder(builder, this);
      }
      
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
      {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TSqlProcedureCall.Builder, Miberia.AnsiSql.AST.SqlName>(
                    this,
                    builder => ref builder.name);
      }
      
      private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlArgumentList> parameterList;
      
      public Miberia.AnsiSql.AST.SqlArgumentList ParameterList
      {
        get
        {
          return this.parameterList.Value;
        }
        set
        {
          this.parameterList.SetValue(
                      value,
                      this);
        }
      }
      
      public TBuilder GetParameterListBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                  where TNode : Miberia.AnsiSql.AST.SqlArgumentList
                  where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return this.GetBuilder<Miberia.AnsiSql.AST.SqlArgumentList, TNode, TBuilder>(factory, ref this.parameterList);
      }
      
      /// <summary>
      /// Shortcut that creates the child builder with the default SqlArgumentList factory.
      /// </summary>
      public Miberia.AnsiSql.AST.SqlArgumentList.Builder GetParameterListBuilder()
      {
        return this.GetParameterListBuilder(Miberia.AnsiSql.AST.SqlArgumentList.Factory);
      }
      
      public void SetParameterListBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlArgumentList
      {
        this.parameterList.SetBuilder(builder, this);
      }
      
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlArgumentList> GetParameterListSlot()
      {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TSqlProcedureCall.Builder, Miberia.AnsiSql.AST.SqlArgumentList>(
                    this,
                    builder => ref builder.parameterList);
      }
      
      /// <summary>
      /// A child builder for the argument list, when set, takes priority over a directly assigned
      /// value. With an origin, the result is a Copy carrying the copy tracker token, and a null
      /// Name from GetValue falls back to the origin's Name inside Copy. Without an origin, an
      /// ArgumentNullException from TSqlEmit is rethrown as the builder's missing member exception.
      /// </summary>
      protected override TSqlProcedureCall BuildImpl()
      {
        if ((null != this.Origin))
        {
          return this.Origin.Copy(
                      this.name.GetValue(),
                      Zenletia.Common.AST.Option.New(this.parameterList.Builder?.Build() ?? this.parameterList.Value),
                      this.CopyTrackerToken);
        }
        else
        {
          try
          {
            return TSqlEmit.Instance.ProcedureCall(
                     this.name.GetValue(),
                     this.parameterList.Builder?.Build() ?? this.parameterList.Value);
          }
          catch (System.ArgumentNullException exception)
          {
            throw this.GetMissingMemberException(exception);
          }
        }
      }
    }

    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlProcedureCall>
    {
      public override long Key
      {
        get
        {
          return TSqlProcedureCall.uniqueKey;
        }
      }
      
      /// <summary>
      /// Writes Name, then ParameterList; CreateObject reads them back in the same order, so the
      /// two methods must change together.
      /// </summary>
      protected override void WriteChildren(TSqlProcedureCall node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write<Miberia.AnsiSql.AST.SqlName>(node.Name);
        node.ParameterList.Serialize(ctx);
      }
      
      protected override TSqlProcedureCall CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Uses the unvalidated constructor, so a stored node is rebuilt exactly as it was written.
        return new TSqlProcedureCall(
                    ((Miberia.AnsiSql.AST.SqlName)(ctx.Read())),
                    Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlArgumentList>.Read(ctx), 0);
      }
    }
    
    private class NodeFactory : Zenletia.Common.AST.Factory<TSqlProcedureCall, Builder>
    {
      /// <summary>
      /// Builds error nodes, at a location or over raw text, through the protected error
      /// constructors.
      /// </summary>
      protected override TSqlProcedureCall CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        return new TSqlProcedureCall(ref location);
      }
      
      protected override TSqlProcedureCall CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new TSqlProcedureCall(text);
      }
      
      public override Builder CreateBuilder(TSqlProcedureCall node)
      {
        return new Builder(node);
      }
    }
  }
}
