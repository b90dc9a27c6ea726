/*
 * Models a column-alteration action as an immutable tree node holding Set, Masking and Policy
 * keywords, a policy name and an optional using clause. The internal constructors reject null for
 * the four required members, while the filler and error constructors assign without checks. Every
 * constructor path reads InitToken, so SfLanguageServices.InitToken has been evaluated before any
 * instance exists. Tree walkers see five slots in the order the nested Serializer writes them. The
 * nested Builder edits only PolicyName and UsingClause and produces a new node, through Copy when
 * it started from an existing node and through SfEmit otherwise.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{

  public class SfSetMaskingPolicy : SqlAlterColumnAction, ISfAst
  {
    public const string NodeName = "SetMaskingPolicy";

    public readonly SqlKeyword Set;
    public readonly SfKeyword Masking;
    public readonly SqlKeyword Policy;
    public readonly SqlName PolicyName;
    public readonly Option<SqlUsing> UsingClause;




    /// <summary>
    /// MemberValidation runs in the initializer and throws for a null required member. usingClause
    /// is not checked because an absent clause is carried by the Option itself.
    /// </summary>
    internal SfSetMaskingPolicy(SqlKeyword set, SfKeyword masking, SqlKeyword policy, SqlName policyName, Option<SqlUsing> usingClause)
        : this(MemberValidation(set, masking, policy, policyName) ? set : null, masking, policy, policyName, usingClause, 0)
    {
    }
    /// <summary>
    /// The order of the checks decides which name is reported: set, then masking, then policy, then
    /// policyName. For example, if both policy and policyName are null, the exception names Policy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword set, SfKeyword masking, SqlKeyword policy, SqlName policyName)
    {
        string argument = null;
        if (set == null)
        {
            argument = nameof(Set);
        } else
        if (masking == null)
        {
            argument = nameof(Masking);
        } else
        if (policy == null)
        {
            argument = nameof(Policy);
        } else
        if (policyName == null)
        {
            argument = nameof(PolicyName);
        }

        if (argument != null)
        {
          throw new ArgumentNullException(argument, "SfSetMaskingPolicy must not contain null members.");
        }
        return true;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SfSetMaskingPolicy(SqlKeyword set, SfKeyword masking, SqlKeyword policy, SqlName policyName, Option<SqlUsing> usingClause, int __filler)
        : base(0)
    {
      // Reading the static InitToken forces this class's static initializer to run before the
      // members are assigned, and with it SfLanguageServices.InitToken.
      _ = InitToken;
      Set = set;
      Masking = masking;
      Policy = policy;
      PolicyName = policyName;
      UsingClause = usingClause;
    }

    /// <summary>
    /// Location-aware path: validated like the constructor above, then handed to the protected
    /// overload that marks the node as not in error.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SfSetMaskingPolicy(SqlKeyword set, SfKeyword masking, SqlKeyword policy, SqlName policyName, Option<SqlUsing> usingClause, ref LocationInfo locationInfo)
        :
        this(ref locationInfo, MemberValidation(set, masking, policy, policyName) ? set : null, masking, policy, policyName, usingClause)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SfSetMaskingPolicy(ref LocationInfo locationInfo, SqlKeyword set, SfKeyword masking, SqlKeyword policy, SqlName policyName, Option<SqlUsing> usingClause)
        :
        base(ref locationInfo, false)
    {
      _ = InitToken;
      Set = set;
      Masking = masking;
      Policy = policy;
      PolicyName = policyName;
      UsingClause = usingClause;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SfSetMaskingPolicy(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Error node built from raw text atoms; no members are assigned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SfSetMaskingPolicy(Sequence<PlainAtom> text)
        : base(text)
    {
      _ = InitToken;
    }
    /// <summary>
    /// Error node from a location only: isError is true and all members remain unset.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SfSetMaskingPolicy(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
      _ = InitToken;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SfSetMaskingPolicy(PlainAtom node)
        : base(node)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.SetMaskingPolicy;

    /// <summary>
    /// Slots 0–3 are filled directly from fields. Slot 4 lets the Option fill the slot itself, so
    /// an absent using clause is handled by Option rather than here. Any index outside 0–4 throws,
    /// matching SlotCount 5.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
            return slot.Fill(Set);
        case 1:
            return slot.Fill(Masking);
        case 2:
            return slot.Fill(Policy);
        case 3:
            return slot.Fill(PolicyName);
        case 4:
            return UsingClause.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    /// <summary>
    /// Created on first access and cached in the static factory field.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SfSetMaskingPolicy, SfSetMaskingPolicy.Builder> Factory => factory ??= new NodeFactory();

    static NodeFactory factory;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfSetMaskingPolicy, SfSetMaskingPolicy.Builder>
    {
      protected override SfSetMaskingPolicy CreateErrorNode(ref LocationInfo location)
      {
        return new SfSetMaskingPolicy(ref location);
      }
      protected override SfSetMaskingPolicy CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SfSetMaskingPolicy(text);
      }
      public override SfSetMaskingPolicy.Builder CreateBuilder(SfSetMaskingPolicy node)
      {
        return new SfSetMaskingPolicy.Builder(node);
      }
    }

    /// <summary>
    /// A null argument keeps the current value. For policyName that is PolicyName. Because
    /// usingClause is a nullable Option, passing null keeps UsingClause while passing any Option
    /// replaces it. The three keywords are always reused from this node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SfSetMaskingPolicy Copy(SqlName policyName = null, Option<SqlUsing>? usingClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var new_node = SfEmit.Instance.CreateSetMaskingPolicy(Set, Masking, Policy, policyName ?? PolicyName, usingClause ?? UsingClause);
        this.TrackCopy(new_node, trackerTokenSource);
        return new_node;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each of the five children, including the Option, passes through the replacer context
        // before a new node is emitted.
        return SfEmit.Instance.CreateSetMaskingPolicy(ctx.Apply(Set), ctx.Apply(Masking), ctx.Apply(Policy), ctx.Apply(PolicyName), ctx.Apply(UsingClause));
    }

    /// <summary>
    /// Ties this node to SfLanguageServices, the same class that supplies InitToken.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services => SfLanguageServices.Instance;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SfSetMaskingPolicy>
    {
      public override long Key => uniqueKey;
      protected override void WriteChildren(SfSetMaskingPolicy node, SerializerContext ctx)
      {
            ctx.Write(node.Set);
            ctx.Write(node.Masking);
            ctx.Write(node.Policy);
            ctx.Write(node.PolicyName);
            // The optional clause serializes itself, and CreateObject reads it back at the same
            // position with Option<SqlUsing>.Read.
            node.UsingClause.Serialize(ctx);
        }
      protected override SfSetMaskingPolicy CreateObject(SerializerContext ctx)
      {
        SqlKeyword set = (SqlKeyword)ctx.Read();
        SfKeyword masking = (SfKeyword)ctx.Read();
        SqlKeyword policy = (SqlKeyword)ctx.Read();
        SqlName policyName = (SqlName)ctx.Read();
        Option<SqlUsing> usingClause = Option<SqlUsing>.Read(ctx);
        // Assigns the read children through the filler constructor, which skips MemberValidation.
        return new SfSetMaskingPolicy(set, masking, policy, policyName, usingClause, 0);
      }
    }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfSetMaskingPolicy>
    {
      /// <summary>
      /// Only the two replaceable members have storage here. The keywords always come from the
      /// origin or from SfEmit.
      /// </summary>
      private BaseBuilder.Member<SqlName> policyName;
      private BaseBuilder.Member<SqlUsing> usingClause;

      /// <summary>
      /// Seeds the editable members from origin. The using clause is copied only when the origin
      /// has one; otherwise that member stays unset.
      /// </summary>
      public Builder(SfSetMaskingPolicy origin = null)
          : base(origin)
      {
          if (origin != null)
          {
              policyName.Value = origin.PolicyName;
              if (origin.UsingClause.HasValue)
                  usingClause.Value = origin.UsingClause.Value;
          }
      }

      public override int TypeId => SfConstants.SetMaskingPolicy;
      public SqlName PolicyName
      {
        get { return policyName.Value; }
        // Required member: a null value is rejected when it is assigned, not later at build time.
        set { policyName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PolicyName value can't be null."), this); }
      }
      public TBuilder GetPolicyNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return base.GetBuilder<SqlName, TNode, TBuilder>(factory, ref policyName);
      }
      public void SetPolicyNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
      {
        policyName.SetBuilder(builder, this);
      }
      public MemberProxy<SqlName> GetPolicyNameSlot()
      {
        // The static lambda returns a reference to the builder's own field, so the proxy reads and
        // writes the same storage as the PolicyName property.
        return CreateMemberProxy(this, static (Builder builder) => ref builder.policyName);
      }
      public SqlUsing UsingClause
      {
        get { return usingClause.Value; }
        // Optional member, so null is accepted and means there is no using clause.
        set { usingClause.SetValue(value, this); }
      }
      public TBuilder GetUsingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUsing where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return base.GetBuilder<SqlUsing, TNode, TBuilder>(factory, ref usingClause);
      }
      /// <summary>
      /// Convenience overload that uses the standard SqlUsing factory.
      /// </summary>
      public SqlUsing.Builder GetUsingClauseBuilder()
      {
        return GetUsingClauseBuilder(SqlUsing.Factory);
      }
      public void SetUsingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
      {
        usingClause.SetBuilder(builder, this);
      }
      public MemberProxy<SqlUsing> GetUsingClauseSlot()
      {
        return CreateMemberProxy(this, static (Builder builder) => ref builder.usingClause);
      }

      protected override SfSetMaskingPolicy BuildImpl()
      {
        // With an origin, the using clause is always wrapped with Option.New and passed as a
        // non-null argument. Copy's fallback to the origin's UsingClause therefore never applies,
        // and the builder's current value, set or not, decides.
        if (Origin != null) return Origin.Copy(policyName.GetValue(), Option.New(usingClause.GetValueOrDefault()), CopyTrackerToken);
        try
        {
            // Without an origin, SfEmit constructs the node. An ArgumentNullException for a
            // missing required member becomes the builder's missing-member exception.
            return SfEmit.Instance.SetMaskingPolicy(policyName.GetValue(), usingClause.GetValueOrDefault(), Comments);
        } catch (ArgumentNullException anx)
        {
          throw this.GetMissingMemberException(anx);
        }
      }
    }

    /// <summary>
    /// Read by each constructor; its initializer evaluates SfLanguageServices.InitToken the first
    /// time this class is used.
    /// </summary>
    static readonly Nil InitToken = SfLanguageServices.InitToken;
    /// <summary>
    /// Key returned by Serializer to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276724022832279L;
  }
}
