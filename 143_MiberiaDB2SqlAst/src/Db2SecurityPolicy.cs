/*
 * Defines an immutable syntax-tree node for a DB2 SECURITY POLICY clause, made of two keywords and
 * a policy name. It implements the create-table option, create-table property and DDL option
 * interfaces. Validating constructors reject any null child, and the serializer writes and reads
 * the children in slot order. The builder holds only the policy name: it either copies an origin
 * node with that name or asks Db2Emit to create a new node. Copy and Replace both rebuild nodes
 * through Db2Emit.CreateSecurityPolicy.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.DB2.Sql.Ast;

namespace Miberia.DB2.Sql.Ast
{
  public class Db2SecurityPolicy : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, IDb2Ast
  {
    /// <summary>
    /// Slot 0 and the first child serialized. It is followed by Policy (slot 1) and PolicyName
    /// (slot 2). GetSlot, WriteChildren and CreateObject must keep this order.
    /// </summary>
    public readonly SqlKeyword Security;
    public readonly SqlKeyword Policy;
    public readonly SqlName PolicyName;
    public const string NodeName = "SecurityPolicy";
    /// <summary>
    /// Set once by the static constructor from Db2LanguageServices.InitToken. Each instance
    /// constructor reads it and throws the value away.
    /// </summary>
    private static readonly Nil InitToken;

    static Db2SecurityPolicy()
    {
      InitToken = Db2LanguageServices.InitToken;
    }

    #region Factory
    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Factory to create instances of Db2SecurityPolicy.
    /// </summary>
    public static new Factory<Db2SecurityPolicy, Db2SecurityPolicy.Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    private class NodeFactory : Factory<Db2SecurityPolicy, Db2SecurityPolicy.Builder>
    {      

      /// <summary>
      /// Error node from a location only: the constructor it calls passes isError true to the base
      /// and sets no children.
      /// </summary>
      protected override Db2SecurityPolicy CreateErrorNode(ref LocationInfo location)
      {
        return new Db2SecurityPolicy(ref location);
      }

      protected override Db2SecurityPolicy CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new Db2SecurityPolicy(text);        
      }
      
      public override Db2SecurityPolicy.Builder CreateBuilder(Db2SecurityPolicy node)
      {
        return new Db2SecurityPolicy.Builder(node);
      }
    }
    #endregion

    #region Serialization

    /// <summary>
    /// Returned by Key so the serialization framework can match stored data to this serializer.
    /// </summary>
    private const long uniqueKey = 639276723740189588L;

    /// <summary>
    /// Serializer engine for Db2SecurityPolicy.
    /// </summary>
    [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<Db2SecurityPolicy>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(Db2SecurityPolicy node, SerializerContext ctx)
      {
        ctx.Write(node.Security);
        ctx.Write(node.Policy);
        ctx.Write(node.PolicyName);
      }

      protected override Db2SecurityPolicy CreateObject(SerializerContext ctx)
      {
        // Arguments are evaluated left to right, so the three reads fill Security, Policy and
        // PolicyName in the order WriteChildren wrote them. The int overload skips the null
        // checks.
        return new Db2SecurityPolicy((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
      }
    }

    #endregion

    [ExcludeFromCodeCoverage]
    internal Db2SecurityPolicy(SqlKeyword security, SqlKeyword policy, SqlName policyName)
      : this (MemberValidation(security, policy, policyName) ?     security : null, policy, policyName, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword security, SqlKeyword policy, SqlName policyName)
    {
      // Only the first null child is named, checked in the order Security, Policy, PolicyName. For
      // example, if both policy and policyName are null, ParamName is "Policy".
      string nullName = null;
      if (security == null)
      {
        nullName = "Security";
      }
      else      if (policy == null)
      {
        nullName = "Policy";
      }
      else      if (policyName == null)
      {
        nullName = "PolicyName";
      }

      if (nullName != null)
        throw new ArgumentNullException(nullName, "Db2SecurityPolicy must not contain null members.");

      return true;
    }

    [ExcludeFromCodeCoverage]
    protected Db2SecurityPolicy(SqlKeyword security, SqlKeyword policy, SqlName policyName, int __filler) : base(0)
    {
      _ = InitToken;
      this.Security = security;
      this.Policy = policy;
      this.PolicyName = policyName;
    }

    [ExcludeFromCodeCoverage]
    internal Db2SecurityPolicy(SqlKeyword security, SqlKeyword policy, SqlName policyName, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(security, policy, policyName) ?     security : null, policy, policyName)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2SecurityPolicy(ref LocationInfo locationInfo, SqlKeyword security, SqlKeyword policy, SqlName policyName )
      : base (ref locationInfo, false)
    {
      _ = InitToken;
      this.Security = security;
      this.Policy = policy;
      this.PolicyName = policyName;
    }

    [ExcludeFromCodeCoverage]
    protected Db2SecurityPolicy(ref LocationInfo locationInfo, bool isError)
      : base (ref locationInfo, isError)
    {
      _ = InitToken;
    }

    #region Partial Tree Constructors

    [ExcludeFromCodeCoverage]
    protected internal Db2SecurityPolicy(Sequence<PlainAtom> text) : base (text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2SecurityPolicy(ref LocationInfo locationInfo)
      : base (ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected Db2SecurityPolicy(PlainAtom node)
      : base (node)
    {
      _ = InitToken;
    }    
    #endregion    

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      { return Db2Constants.SecurityPolicy; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot indexes 0 to 2 match SlotCount and the serializer order. Any other index throws.
      switch (index)
      {
        case 0:
          return slot.Fill(Security);
        case 1:
          return slot.Fill(Policy);
        case 2:
          return slot.Fill(PolicyName);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 3;
      }
    }

    
    /// <summary>
    /// Creates a copy SourceAST instance identical to this one.
    /// </summary>
    /// <param name="trackerTokenSource">
    ///   Optional token to track the copy progress.
    /// </param>
    [ExcludeFromCodeCoverage]
    public Db2SecurityPolicy Copy(SqlName policyName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null policyName keeps the current name, so Copy() gives an equal node and Copy(newName)
      // changes only the name. Both keywords are always reused.
      Db2SecurityPolicy copy = Db2Emit.Instance.CreateSecurityPolicy(this.Security, this.Policy, policyName ?? this.PolicyName);
      TrackCopy(copy, trackerTokenSource);
      return copy;      
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child goes through the replacer separately, and a new node is built from the three
      // results.
      return Db2Emit.Instance.CreateSecurityPolicy(ctx.Apply(this.Security), ctx.Apply(this.Policy), ctx.Apply(this.PolicyName));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get
      {
        // Tells callers that this node belongs to the DB2 language services.
        return Db2LanguageServices.Instance;
      }
    }
    
    #region Builder class

    /// <summary>
    /// Builder for creating new instances of Db2SecurityPolicy.
    /// </summary>
    ///
    /// From the Ast definition:
    ///
    /// partial group SecurityPolicy'Db2SecurityPolicy' ^ISqlDdlOption ^ISqlCreateTableProperty ^ISqlCreateTableOption (
    ///	  SECURITY = SelfOrSqlKeyword
    ///	  POLICY = SelfOrSqlKeyword
    ///	  PolicyName = SelfOrSqlName
    ///)'PartialInit'
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2SecurityPolicy>
    {
      public Builder(Db2SecurityPolicy origin = null)
        : base (origin)
      {
        // The builder starts with the origin's policy name, so building without changes copies the
        // origin as it is.
        if (origin != null)
        {
          this.policyName.Value = origin.PolicyName;
        }
      }

      public override int TypeId
      {
        get { return Db2Constants.SecurityPolicy; }
      }

      private BaseBuilder.Member<SqlName> policyName;
      public SqlName PolicyName
      {
        get { return policyName.Value; }
        // Null is rejected here, so a missing name can only come from never setting it.
        set { this.policyName.SetValue(value ?? throw new ArgumentNullException("value", "PolicyName value can't be null."), this); }
      }
      public TBuilder GetPolicyNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref policyName);
      }
      public void SetPolicyNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
      {
        this.policyName.SetBuilder(builder, this);
      }
      public MemberProxy<SqlName> GetPolicyNameSlot()
      {
        // Returns a proxy bound to the policyName member by reference, so writes through it reach
        // this builder.
        return CreateMemberProxy(this, ((builder) => ref builder.policyName));
      }
      protected override Db2SecurityPolicy BuildImpl()
      {
        if (Origin != null)
        {
          // With an origin, the builder's current name (possibly changed) replaces the origin's
          // name in a copy that keeps the origin's keywords.
          return Origin.Copy(policyName.GetValue(), this.CopyTrackerToken);
        }

        try
        {
          // Without an origin, only the policy name and comments are passed to Db2Emit.
          return Db2Emit.Instance.SecurityPolicy(
            policyName.GetValue(), 
            comments: Comments);
        }
        catch(ArgumentNullException ex)
        {
          // Turns a null-argument failure, such as an unset policy name, into the builder's
          // missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }
} // namespace Miberia.DB2.Sql.Ast
