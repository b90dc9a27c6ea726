/*
 * Models a T-SQL END CONVERSATION statement as an immutable syntax node with three required
 * children (the END and CONVERSATION keywords and the conversation handle) and two optional
 * clauses. The validating constructors reject null required children, while the error and text
 * constructors build nodes whose children stay unset. Children are exposed as slots 0 to 4 in
 * declaration order, and the serializer writes and reads them in that same order. Copy and Replace
 * build new nodes through TSqlEmit. The nested Builder gathers the handle and the optional
 * clauses, then either emits a fresh node or copies its origin.
 */
namespace Miberia.Transact.Sql.Ast {
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Visitor;
  using Zenletia.Common.Tools;
  using global::System;
  using global::System.Reflection;
  using global::System.Runtime.Serialization;
  using global::System.Collections.Immutable;
  using global::System.Collections.Generic;
  using global::System.ComponentModel.Composition;
  using global::System.Diagnostics.CodeAnalysis;
  using Slot = Zenletia.Common.AST.Slot;
  using Sql = global::Miberia.AnsiSql;
  using AssessmentCategoryAttribute = global::Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute;
  using AssessmentGrammarElementAttribute = global::Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute;


  // ast node TSqlEndConversationStatement

  #pragma warning disable 1591
  [AssessmentCategory("DML", true, false)]
  [AssessmentGrammarElement("END CONVERSATION", true, false)]
  public class TSqlEndConversationStatement : Sql.AST.SqlStat, Sql.AST.ISqlTopLevelStatement, Sql.AST.ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, Sql.AST.ISqlCompound, ICompound, Sql.AST.ISql, SnowFlake.Common.Script.Ast.IScriptTopLevelElement {

    public const string NodeName = "EndConversationStatement";

    /// <summary>
    /// Each constructor reads this field with a discard, so the class's static initializer, which
    /// reads TSqlLanguageServices.InitToken, has run before any instance exists.
    /// </summary>
    private readonly static Nil InitToken = TSqlLanguageServices.InitToken;

    /// <summary>
    /// The validating constructors guarantee that End_, Conversation and ConversationHandle are
    /// non-null. Nodes from the error, text and PlainAtom constructors leave all five fields at
    /// their defaults.
    /// </summary>
    public readonly Sql.AST.SqlKeyword End_;
    public readonly TSqlKeyword Conversation;
    public readonly Sql.AST.SqlName ConversationHandle;
    public readonly Option<TSqlEndConversationWith> EndConversationWith;
    public readonly Option<TSqlWithCleanupStatement> WithCleanup;

    #region Factory

    /// <summary>
    /// Supplies the shared Factory base with error nodes and builders. A location gives an error
    /// node with isError true, and raw text gives a text-backed node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlEndConversationStatement, TSqlEndConversationStatement.Builder> {
      protected override TSqlEndConversationStatement CreateErrorNode(ref LocationInfo location) {
        return new TSqlEndConversationStatement(ref location);
      }
      protected override TSqlEndConversationStatement CreateErrorNode(Sequence<PlainAtom> text) {
        return new TSqlEndConversationStatement(text);
      }
      public override TSqlEndConversationStatement.Builder CreateBuilder(TSqlEndConversationStatement node) {
        return new TSqlEndConversationStatement.Builder(node);
      }
    }

    /// <summary>
    /// Created on the first read of Factory and reused on every later read.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static new Factory<TSqlEndConversationStatement, TSqlEndConversationStatement.Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Validation runs inside the argument list because that is the only place code can run before
    /// chaining. MemberValidation either throws or returns true, so the conditional always passes
    /// end_ through. The trailing 0 selects the protected, non-validating overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlEndConversationStatement(Sql.AST.SqlKeyword end_, TSqlKeyword conversation, Sql.AST.SqlName conversationHandle, Option<TSqlEndConversationWith> endConversationWith, Option<TSqlWithCleanupStatement> withCleanup)
       : this(MemberValidation(end_, conversation, conversationHandle) ? end_ : null,/* required*/
              conversation,/* required*/
              conversationHandle,/* required*/
              endConversationWith,
              withCleanup,
              0 /* dummy*/) {
    }

    /// <summary>
    /// Checks the required members in the order End_, Conversation, ConversationHandle and reports
    /// only the first null. For example, if end_ and conversationHandle are both null, the
    /// exception names "End_". The optional clauses are never checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sql.AST.SqlKeyword end_, TSqlKeyword conversation, Sql.AST.SqlName conversationHandle) {
      String paramName = null;
      if (end_ == null) paramName = "End_";
      else {
        if (conversation == null) paramName = "Conversation";
        else {
          if (conversationHandle == null) paramName = "ConversationHandle";
        }
      }
      if (paramName != null) throw new ArgumentNullException(paramName, "TSqlEndConversationStatement must not contain null members.");
      return true;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlEndConversationStatement(Sql.AST.SqlKeyword end_, TSqlKeyword conversation, Sql.AST.SqlName conversationHandle, Option<TSqlEndConversationWith> endConversationWith, Option<TSqlWithCleanupStatement> withCleanup, int @__filler) : base(0) {
      _ = InitToken;
      this.End_ = end_;
      this.Conversation = conversation;
      this.ConversationHandle = conversationHandle;
      this.EndConversationWith = endConversationWith;
      this.WithCleanup = withCleanup;
    }

    /// <summary>
    /// The same validate-then-chain pattern for a node with a source location. It forwards to the
    /// protected overload, which passes isError false to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlEndConversationStatement(Sql.AST.SqlKeyword end_, TSqlKeyword conversation, Sql.AST.SqlName conversationHandle, Option<TSqlEndConversationWith> endConversationWith, Option<TSqlWithCleanupStatement> withCleanup, ref LocationInfo locationInfo) : this(ref locationInfo,
              MemberValidation(end_, conversation, conversationHandle) ? end_ : null,/* required*/
              conversation,/* required*/
              conversationHandle,/* required*/
              endConversationWith,
              withCleanup) {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlEndConversationStatement(ref LocationInfo locationInfo, Sql.AST.SqlKeyword end_, TSqlKeyword conversation, Sql.AST.SqlName conversationHandle, Option<TSqlEndConversationWith> endConversationWith, Option<TSqlWithCleanupStatement> withCleanup) : base(ref locationInfo, false) {
      _ = InitToken;
      this.End_ = end_;
      this.Conversation = conversation;
      this.ConversationHandle = conversationHandle;
      this.EndConversationWith = endConversationWith;
      this.WithCleanup = withCleanup;
    }

    /// <summary>
    /// The caller chooses the error flag; every child field keeps its default value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlEndConversationStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
      _ = InitToken;
    }

    /// <summary>
    /// Used by NodeFactory.CreateErrorNode(text); the node holds raw text and has no typed
    /// children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlEndConversationStatement(Sequence<PlainAtom> text) : base(text) {
      _ = InitToken;
    }

    /// <summary>
    /// Always marks the node as an error (isError true). NodeFactory uses it for the error node at
    /// a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlEndConversationStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlEndConversationStatement(PlainAtom node) : base(node) {
      _ = InitToken;
    }

    #endregion

    #region AstType

    /// <summary>
    /// Returns the same constant as Builder.TypeId, so a node and its builder report one type id.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get { return TSqlConstants.EndConversationStatement; }
    }

    #endregion

    #region Slot

    /// <summary>
    /// Slot order must stay equal to the field order, to SlotCount and to the serializer's write
    /// order. Optional clauses delegate to Option.Fill. Any index outside 0 to 4 throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0: return slot.Fill(End_);
        case 1: return slot.Fill(Conversation);
        case 2: return slot.Fill(ConversationHandle);
        case 3: return EndConversationWith.Fill(ref slot);
        case 4: return WithCleanup.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 5; }
    }

    #endregion

    #region Copy

    /// <summary>
    /// End_ and Conversation are always carried over, so they cannot change here. A null
    /// conversationHandle keeps the current one. For each nullable Option, null keeps the existing
    /// clause, while any supplied Option replaces it, and an empty one removes the clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlEndConversationStatement Copy(Sql.AST.SqlName conversationHandle = null, Option<TSqlEndConversationWith>? endConversationWith = default(Option<TSqlEndConversationWith>?), Option<TSqlWithCleanupStatement>? withCleanup = default(Option<TSqlWithCleanupStatement>?), ICopyTrackerTokenSource trackerTokenSource = null) {
      var copy = TSqlEmit.Instance.CreateEndConversationStatement(End_, Conversation, conversationHandle ?? ConversationHandle, endConversationWith.HasValue ? endConversationWith.Value : EndConversationWith, withCleanup.HasValue ? withCleanup.Value : WithCleanup);
      // Tracking runs on the finished copy so the tracked node is the one returned.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Unlike Copy, this passes all five children through the context, including both keywords, and
    /// rebuilds the node from the results in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return TSqlEmit.Instance.CreateEndConversationStatement(
        ctx.Apply<Sql.AST.SqlKeyword>(End_),
        ctx.Apply<TSqlKeyword>(Conversation),
        ctx.Apply<Sql.AST.SqlName>(ConversationHandle),
        ctx.Apply<TSqlEndConversationWith>(EndConversationWith),
        ctx.Apply<TSqlWithCleanupStatement>(WithCleanup));
    }

    #endregion

    #region Services

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services {
      get { return TSqlLanguageServices.Instance; }
    }

    #endregion

    #region Builder

    /// <summary>
    /// Holds only the handle and the two optional clauses. End_ and Conversation are not builder
    /// members: they come from Origin when copying, and they are not passed at all when emitting a
    /// new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : 
      CompoundBuilder<TSqlEndConversationStatement> {
      #region Constructor

      /// <summary>
      /// Prefills members from origin. Optional clauses are set only when present, so an absent
      /// clause stays unset.
      /// </summary>
      public Builder(TSqlEndConversationStatement origin = null) : base(origin) {
        if (origin != null) {
          conversationHandle.Value = origin.ConversationHandle;
          if (origin.EndConversationWith.HasValue) {
            endConversationWith.Value = origin.EndConversationWith.Value; /*reg simple*/
          }
          if (origin.WithCleanup.HasValue) {
            withCleanup.Value = origin.WithCleanup.Value; /*reg simple*/
          }
        }
      }

      #endregion

      #region TypeId

      public override int TypeId {
        get { return TSqlConstants.EndConversationStatement; }
      }

      #endregion

      #region Members

      private BaseBuilder.Member<Sql.AST.SqlName> conversationHandle;
      private BaseBuilder.Member<TSqlEndConversationWith> endConversationWith;
      private BaseBuilder.Member<TSqlWithCleanupStatement> withCleanup;

      public Sql.AST.SqlName ConversationHandle {
        get { return conversationHandle.Value; }
        // Rejects null because the handle is required. The optional clause setters accept null.
        set { conversationHandle.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ConversationHandle value can't be null."), this); }
      }

      /// <summary>
      /// Returns a builder for the handle created through the given factory, so BuildImpl can build
      /// the handle from it later.
      /// </summary>
      public TBuilder GetConversationHandleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Sql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref conversationHandle);
      }

      public void SetConversationHandleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Sql.AST.SqlName {
        conversationHandle.SetBuilder(builder, this);
      }

      public MemberProxy<Sql.AST.SqlName> GetConversationHandleSlot() {
        // The ref-returning lambda lets the proxy read and write the builder's own field rather
        // than a copy of it.
        return CreateMemberProxy(this, (builder) => ref builder.conversationHandle);
      }

      public TSqlEndConversationWith EndConversationWith {
        get { return endConversationWith.Value; }
        set { endConversationWith.SetValue(value, this); }
      }

      public TBuilder GetEndConversationWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlEndConversationWith where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref endConversationWith);
      }

      public void SetEndConversationWithBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlEndConversationWith {
        endConversationWith.SetBuilder(builder, this);
      }

      public MemberProxy<TSqlEndConversationWith> GetEndConversationWithSlot() {
        return CreateMemberProxy(this, (builder) => ref builder.endConversationWith);
      }

      public TSqlWithCleanupStatement WithCleanup {
        get { return withCleanup.Value; }
        set { withCleanup.SetValue(value, this); }
      }

      public TBuilder GetWithCleanupBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlWithCleanupStatement where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref withCleanup);
      }

      public void SetWithCleanupBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWithCleanupStatement {
        withCleanup.SetBuilder(builder, this);
      }

      public MemberProxy<TSqlWithCleanupStatement> GetWithCleanupSlot() {
        return CreateMemberProxy(this, (builder) => ref builder.withCleanup);
      }



      #endregion

      #region Build

      /// <summary>
      /// Each optional clause comes from its nested builder if one is set, otherwise from its
      /// stored value. On the no-origin path, an ArgumentNullException from the emit call is
      /// rethrown through GetMissingMemberException.
      /// </summary>
      protected override TSqlEndConversationStatement BuildImpl() {
        if (Origin == null) {
          try {
            return TSqlEmit.Instance.EndConversationStatement(conversationHandle.GetValue(),
                                  endConversationWith.Builder is IBuilder<TSqlEndConversationWith> bNodeBSymb_EndConversationWithWait8
                                      ? bNodeBSymb_EndConversationWithWait8.Build()
                                      : endConversationWith.Value,
                                  withCleanup.Builder is IBuilder<TSqlWithCleanupStatement> bNodeBSymb_WithCleanupWait8
                                      ? bNodeBSymb_WithCleanupWait8.Build()
                                      : withCleanup.Value, Comments);
          }
          catch (ArgumentNullException ex) {
            throw GetMissingMemberException(ex);
          }
        }

        // Option.New always produces a supplied value for Copy's nullable parameters. The
        // builder's clause state therefore always replaces the origin's clauses, even when unset.
        // If the handle's value is null, Copy keeps the origin's handle.
        return Origin.Copy(
                conversationHandle.GetValue(),
                Option.New(endConversationWith.Builder is IBuilder<TSqlEndConversationWith> bNodeBSymb_EndConversationWithSelect8
                               ? bNodeBSymb_EndConversationWithSelect8.Build()
                               : endConversationWith.Value  /*reg option*/),
                Option.New(withCleanup.Builder is IBuilder<TSqlWithCleanupStatement> bNodeBSymb_WithCleanupSelect8
                               ? bNodeBSymb_WithCleanupSelect8.Build()
                               : withCleanup.Value  /*reg option*/),
                      CopyTrackerToken
        );
      }

      #endregion
    }

    #endregion

    #region Serializer

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so a serializer can be found by its Key.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S101:Types should be named in camel case", Justification = "Serializer is generated code, cannot change the Node name.")]
    internal class Serializer : CompoundSerializer<TSqlEndConversationStatement> {
      /// <summary>
      /// Returns the class-level uniqueKey constant; changing it changes the key this serializer
      /// reports.
      /// </summary>
      public override long Key {
        get { return uniqueKey; }
      }

      /// <summary>
      /// The write order must match the read order in CreateObject: three required children, then
      /// the two Options.
      /// </summary>
      protected override void WriteChildren(TSqlEndConversationStatement node, SerializerContext ctx) {
        ctx.Write(node.End_);
        ctx.Write(node.Conversation);
        ctx.Write(node.ConversationHandle);
        node.EndConversationWith.Serialize(ctx);
        node.WithCleanup.Serialize(ctx);
      }

      /// <summary>
      /// Uses the protected constructor with filler 0, so deserialized nodes skip MemberValidation
      /// and accept null children.
      /// </summary>
      protected override TSqlEndConversationStatement CreateObject(SerializerContext ctx) {
        return new TSqlEndConversationStatement(
              (Sql.AST.SqlKeyword) ctx.Read(),
              (TSqlKeyword) ctx.Read(),
              (Sql.AST.SqlName) ctx.Read(),
              Option<TSqlEndConversationWith>.Read(ctx),
              Option<TSqlWithCleanupStatement>.Read(ctx),
              0);
      }
    }
    #endregion


    /// <summary>
    /// The value reported by Serializer.Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723842405815L;
  }
  #pragma warning restore 1591
}
