/*
 * A syntax-tree node for a WAITFOR statement whose parameter is GET CONVERSATION GROUP. It holds
 * three keywords, a group id name and a from clause, between optional parentheses. The
 * public-facing constructors run MemberValidation before chaining, so a null member throws before
 * any field is set. GetSlot, the Serializer and Replace all visit the seven children in one order:
 * Lpar, Get, Conversation, Group, GroupId, FromClause, Rpar. Copy, Replace and the nested Builder
 * never change a node; they produce new ones through TSqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// Base class for all the nodes representing a WaitForStatement with a parameter Conversation group
  /// <para>Node Name in Grammar: WaitForStatementGetConversationGroup</para>
  /// </summary>
  [CategoryAttribute("DML", true, false)]
  [GrammarElementAttribute("GET CONVERSATION GROUP", true, false)]
  public class TSqlWaitForStatementGetConversationGroup : TSqlWaitForStatement
  {
    /// <summary>
    /// Of the five members, only GroupId and FromClause can be replaced through Copy or the
    /// Builder. Get, Conversation and Group are carried over unchanged.
    /// </summary>
    [AfterAttribute("Lpar")]
    public readonly SqlKeyword Get;
    /// <summary>
    /// This member is a TSqlKeyword while Get and Group are SqlKeyword, and the Serializer casts
    /// each read value to match.
    /// </summary>
    public readonly TSqlKeyword Conversation;
    public readonly SqlKeyword Group;
    public readonly SqlName GroupId;
    public readonly SqlFromClause FromClause;

    public const string NodeName = "WaitForStatementGetConversationGroup";

    #region Constructors

    /// <summary>
    /// Constructs a new compound with its slots initialized with the given values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlWaitForStatementGetConversationGroup(Option<SqlPunctuator> lpar, SqlKeyword get, TSqlKeyword conversation, SqlKeyword group, SqlName groupId, SqlFromClause fromClause, Option<SqlPunctuator> rpar) : this(MemberValidation(get, conversation, group, groupId, fromClause) ? lpar : default, get, conversation, group, groupId, fromClause, rpar, 0) { }

    /// <summary>
    /// MemberValidation either returns true or throws, so the conditional always passes lpar on. It
    /// exists to run the null check inside the constructor initializer, before the chained
    /// constructor and the base constructor. This overload forwards to the protected location
    /// constructor, which takes locationInfo first.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlWaitForStatementGetConversationGroup(Option<SqlPunctuator> lpar, SqlKeyword get, TSqlKeyword conversation, SqlKeyword group, SqlName groupId, SqlFromClause fromClause, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(get, conversation, group, groupId, fromClause) ? lpar : default, get, conversation, group, groupId, fromClause, rpar) { }

    /// <summary>
    /// The unused int parameter separates this overload from the internal one with the same leading
    /// parameters. This overload skips validation, and Serializer.CreateObject reaches it by
    /// passing 0.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    protected TSqlWaitForStatementGetConversationGroup(Option<SqlPunctuator> lpar, SqlKeyword get, TSqlKeyword conversation, SqlKeyword group, SqlName groupId, SqlFromClause fromClause, Option<SqlPunctuator> rpar, int __filler)
        : base(lpar, rpar, 0)
    {
      // Fields are assigned without null checks, so callers of this constructor must already have
      // validated the members.
      Get = get;
      Conversation = conversation;
      Group = group;
      GroupId = groupId;
      FromClause = fromClause;
    }

    /// <summary>
    /// Constructs a new compound with its location information and slots initialized with the given values.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    protected TSqlWaitForStatementGetConversationGroup(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, SqlKeyword get, TSqlKeyword conversation, SqlKeyword group, SqlName groupId, SqlFromClause fromClause, Option<SqlPunctuator> rpar)
        : base(ref locationInfo, lpar, rpar)
    {
      Get = get;
      Conversation = conversation;
      Group = group;
      GroupId = groupId;
      FromClause = fromClause;
    }

    /// <summary>
    /// Constructs an error node at a given location.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    protected TSqlWaitForStatementGetConversationGroup(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Constructs an invalid member node.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    protected internal TSqlWaitForStatementGetConversationGroup(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Constructs a new compound with its location information initialized with the given values.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    protected internal TSqlWaitForStatementGetConversationGroup(ref LocationInfo locationInfo)
        : this(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Constructs a new compound with its slots initialized with the given values.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    protected TSqlWaitForStatementGetConversationGroup(PlainAtom node)
        : base(node)
    {
    }
    #endregion // Constructors

    #region // Validation

    /// <summary>
    /// Checks that no member of the node is <b>null</b>.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    static bool MemberValidation(SqlKeyword get, TSqlKeyword conversation, SqlKeyword group, SqlName groupId, SqlFromClause fromClause)
    {
      // The chained conditional picks the first null member in declaration order. For example, if
      // both groupId and fromClause are null, the result is "GroupId". The chosen name becomes the
      // exception's parameter name, not its message.
      string message =
          get == null ? "Get" :
          conversation == null ? "Conversation" :
          group == null ? "Group" :
          groupId == null ? "GroupId" :
          fromClause == null ? "FromClause" :
          null;
      if (message != null)
      {
        throw new ArgumentNullException(message, "TSqlWaitForStatementGetConversationGroup must not contain null members.");
      }
      // The method returns true only so it can be used as a condition inside constructor
      // initializers; every failure exits by throwing.
      return true;
    }
    #endregion //Validation

    /// <summary>
    /// Integer type of the node, it corresponds to the numerical value of the enumeration TSqlConstants 
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    protected override int AstType => TSqlConstants.WaitForStatementGetConversationGroup;

    /// <summary>
    /// Get a child node by its index.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Valid indexes are 0 to 6, matching SlotCount of 7. Any other index throws
      // ArgumentException.
      switch (index)
      {
        // Parentheses are Option values and fill the slot through Option.Fill, while the required
        // members fill it directly.
        case 0: return Lpar.Fill(ref slot);
        case 1: return slot.Fill(Get);
        case 2: return slot.Fill(Conversation);
        case 3: return slot.Fill(Group);
        case 4: return slot.Fill(GroupId);
        case 5: return slot.Fill(FromClause);
        case 6: return Rpar.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Count of internal non-empty slots.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    protected override int SlotCount => 7;

    /// <summary>
    /// Gets a factory associated with this node type.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    public static Factory<TSqlWaitForStatementGetConversationGroup, TSqlWaitForStatementGetConversationGroup.Builder> Factory
    {
      get
      {
        // The factory is created on first access and cached in the static field below.
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// The factory builds error nodes either from a location or from raw text, and creates Builders
    /// seeded from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    private class NodeFactory : Factory<TSqlWaitForStatementGetConversationGroup, TSqlWaitForStatementGetConversationGroup.Builder>
    {
      protected override TSqlWaitForStatementGetConversationGroup CreateErrorNode(ref LocationInfo location)
      {
        // This constructor chains to the error constructor with isError set to true.
        return new TSqlWaitForStatementGetConversationGroup(ref location);
      }

      protected override TSqlWaitForStatementGetConversationGroup CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlWaitForStatementGetConversationGroup(text);
      }

      public override TSqlWaitForStatementGetConversationGroup.Builder CreateBuilder(TSqlWaitForStatementGetConversationGroup node)
      {
        return new TSqlWaitForStatementGetConversationGroup.Builder(node);
      }
    }
    private static NodeFactory factory;

    #region Serialization
    /// <summary>
    /// Unique key in the serialize table.
    /// </summary>
    /// <remarks>
    /// <see cref="Serializer"/> relies on this key being unique.
    /// </remarks>
    const long uniqueKey = 639276723842415154L;
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate. Key ties this serializer to the node type in
    /// the serialize table. The order written in WriteChildren must match the order read in
    /// CreateObject.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    [ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlWaitForStatementGetConversationGroup>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(TSqlWaitForStatementGetConversationGroup node, SerializerContext ctx)
      {
        node.Lpar.Serialize(ctx);
        ctx.Write(node.Get);
        ctx.Write(node.Conversation);
        ctx.Write(node.Group);
        ctx.Write(node.GroupId);
        ctx.Write(node.FromClause);
        node.Rpar.Serialize(ctx);
      }
      protected override TSqlWaitForStatementGetConversationGroup CreateObject(SerializerContext ctx)
      {
        // Deserialization uses the filler constructor, so members read back are not null-checked.
        return new TSqlWaitForStatementGetConversationGroup(
            Option<SqlPunctuator>.Read(ctx),
            (SqlKeyword)ctx.Read(),
            (TSqlKeyword)ctx.Read(),
            (SqlKeyword)ctx.Read(),
            (SqlName)ctx.Read(),
            (SqlFromClause)ctx.Read(),
            Option<SqlPunctuator>.Read(ctx),
           0);
      }
    }
    #endregion //Serialization
    #region Copy/Update

    /// <summary>
    /// Forwards only the parenthesis choices to Copy. The null groupId and fromClause keep the
    /// current values.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    protected override TSqlWaitForStatement CopyWaitForStatement(bool? lpar = null, bool? rpar = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
      return Copy(lpar, null, null, rpar, trackerTokenSource);
    }

    /// <summary>
    /// Copies the node modifying the given values.
    /// </summary>
    [ExcludeFromCodeCoverageAttribute]
    public TSqlWaitForStatementGetConversationGroup Copy(bool? lpar = null, SqlName? groupId = null, SqlFromClause? fromClause = null, bool? rpar = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
      // Each parenthesis flag has three states: null keeps the current Option, true inserts a
      // fresh punctuator, and false empties it. For example, Copy(lpar: false) yields the same
      // statement without its opening parenthesis.
      var result = TSqlEmit.Instance.CreateWaitForStatementGetConversationGroup(
        lpar is bool clpar1 ? (clpar1 ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : (Option<SqlPunctuator>)Option.Empty) : this.Lpar,
        Get,
        Conversation,
        Group,
        groupId ?? this.GroupId,
        fromClause ?? this.FromClause,
        rpar is bool crpar1 ? (crpar1 ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : (Option<SqlPunctuator>)Option.Empty) : this.Rpar
      );
      // Records the link between this node and the copy, using the given tracker token source.
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverageAttribute]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Unlike Copy, every slot passes through ctx.Apply, including the fixed keywords and the
      // optional parentheses.
      return TSqlEmit.Instance.CreateWaitForStatementGetConversationGroup(ctx.Apply(this.Lpar), ctx.Apply(this.Get), ctx.Apply(this.Conversation),
        ctx.Apply(this.Group), ctx.Apply(this.GroupId), ctx.Apply(this.FromClause), ctx.Apply(this.Rpar));
    }
    #endregion Copy/Update

    #region Builder

    [ExcludeFromCodeCoverageAttribute]
    public class Builder : CompoundBuilder<TSqlWaitForStatementGetConversationGroup>
    {
      /// <summary>
      /// A null value means the builder has no explicit choice, which BuildImpl passes to Copy as
      /// "keep the origin's parenthesis".
      /// </summary>
      bool? lpar;
      Member<SqlName> groupId;
      Member<SqlFromClause> fromClause;
      bool? rpar;

      public Builder(TSqlWaitForStatementGetConversationGroup? origin = null)
        : base(origin)
      {
        if (origin == null)
          return;

        // The flag is set only when the parenthesis exists. A node without one therefore leaves
        // lpar null rather than false, and rebuilding keeps it absent.
        if (origin.Lpar.HasValue) this.lpar = origin.Lpar.HasValue;
        groupId.Value = origin.GroupId;
        fromClause.Value = origin.FromClause;
        if (origin.Rpar.HasValue) this.rpar = origin.Rpar.HasValue;
      }
      /// <summary>
      /// Integer type of the node, it corresponds to the numerical value of the enumeration TSqlConstants
      /// </summary>
      public override int TypeId => TSqlConstants.WaitForStatementGetConversationGroup;

      #region lpar
      public bool? Lpar
      {
        get
        {
           return lpar;
        }
        set
        {
          // Setting the flag marks the builder modified, including when it is set to null.
          lpar = value;
          this.SetModified();
        }
      }
      #endregion lpar

      #region GroupId
      public SqlName GroupId
      {
        get
        {
          return groupId.Value;
        }
        set
        {
          // A null is rejected at assignment rather than at build time. SetValue receives the
          // builder so the member can mark it modified.
          this.groupId.SetValue(value ?? throw new ArgumentNullException(nameof(value), "GroupId value can't be null."), this);
        }
      }

      public TBuilder GetGroupIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Returns a nested builder for the group id slot, created through the given factory.
        return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.groupId);
      }

      public void SetGroupIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
      {
        groupId.SetBuilder(builder, this);
      }

    public MemberProxy<SqlName?> GetGroupIdSlot()
    {
      // The static lambda returns a reference to the field, so the proxy reads and writes this
      // builder's slot directly.
      return CreateMemberProxy(this, static (builder) => ref builder.groupId);
    }
      #endregion GroupId

      #region FromClause
      public SqlFromClause FromClause
      {
        get
        {
          return fromClause.Value;
        }
        set
        {
          this.fromClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FromClause value can't be null."), this);
        }
      }

      public TBuilder GetFromClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlFromClause
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder<SqlFromClause, TNode, TBuilder>(factory, ref this.fromClause);
      }

      /// <summary>
      /// This convenience overload is bound to SqlFromClause.Factory; GroupId has no such shortcut.
      /// </summary>
      public SqlFromClause.Builder GetFromClauseBuilder() => GetFromClauseBuilder<SqlFromClause, SqlFromClause.Builder>(SqlFromClause.Factory);
      public void SetFromClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFromClause
      {
        fromClause.SetBuilder(builder, this);
      }

    public MemberProxy<SqlFromClause?> GetFromClauseSlot()
    {
      return CreateMemberProxy(this, static (builder) => ref builder.fromClause);
    }
      #endregion FromClause

      #region rpar
      public bool? Rpar
      {
        get
        {
           return rpar;
        }
        set
        {
          rpar = value;
          this.SetModified();
        }
      }
      #endregion rpar

      protected override TSqlWaitForStatementGetConversationGroup BuildImpl()
      {
        if (this.Origin is not null)
        {
          // With an origin, the node is rebuilt through Copy. A nested FromClause builder, when
          // present, is built and takes precedence over the stored value.
          return this.Origin.Copy(this.lpar, this.groupId.GetValue(), (fromClause.Builder as IBuilder<SqlFromClause?>)?.Build() ?? fromClause.Value, rpar, this.CopyTrackerToken);
        }
        try
        {
          // Without an origin, a fresh node is emitted with the builder's comments. Note that
          // groupId is passed before lpar here.
          return TSqlEmit.Instance.WaitForStatementGetConversationGroup(groupId.GetValue(), lpar, (fromClause.Builder as IBuilder<SqlFromClause?>)?.Build() ?? fromClause.Value, rpar, this.Comments);
        }
        catch (ArgumentNullException e)
        {
          // An ArgumentNullException from a missing member is turned into the builder's
          // missing-member exception.
          throw GetMissingMemberException(e);
        }
      }
    }
    #endregion Builder
  }
}
