/*
 * Holds a single required SqlCommentClause as an alter-column action, with no other members of its
 * own. Nodes come from the validating internal constructors, from the error constructors that
 * NodeFactory uses, from the Serializer, or from Builder, which passes the collected clause to
 * SparkEmit.Instance.AlterColumnComment. Copy and Replace also rebuild through SparkEmit instead
 * of calling constructors. The one child is exposed to tree walkers as slot 0. The Serializer
 * writes and reads it in that same single position, so the two sides stay aligned.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Spark.Sql.Ast
{
  public class SparkAlterColumnComment : SqlAlterColumnAction
  {
    public const string NodeName = "AlterColumnComment";
    /// <summary>
    /// Required child. The validating constructors reject null, it is slot 0 for tree walkers, and
    /// it is the only child that is serialized.
    /// </summary>
    public readonly SqlCommentClause Comment;
    private static readonly Zenletia.Common.Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key as this node type's serializer key.
    /// </summary>
    private const long uniqueKey = 639276723765182287L;
    #region Constructors & Members
    
    /// <summary>
    /// Reading SparkLanguageServices.InitToken here makes that type initialize before any instance
    /// of this node is created.
    /// </summary>
    static SparkAlterColumnComment() {
      InitToken = SparkLanguageServices.InitToken;
    }
    
    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null comment throws
    /// ArgumentNullException naming "Comment" before the base constructor runs.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SparkAlterColumnComment(SqlCommentClause comment)
    : this(MemberValidation(comment) ? comment : null, 0) { }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlCommentClause comment) {
      String paramName = (comment == null) ? "Comment" : null;
      if (paramName != null)
        throw new System.ArgumentNullException(
             paramName, "SparkAlterColumnComment must not contain null members.");
      return true;
    }
    
    /// <summary>
    /// The int parameter only separates this overload from the validating one. It skips the null
    /// check, and the Serializer uses it when it rebuilds a node from stored data.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkAlterColumnComment(SqlCommentClause comment, int __filler)
    : base(0) {
      System.Object __dummy = InitToken;
      Comment = comment;
    }
    
    /// <summary>
    /// Same null check as the first internal constructor, but it also records the given source
    /// location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SparkAlterColumnComment(SqlCommentClause comment, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(comment) ? comment : null) { }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkAlterColumnComment(ref LocationInfo locationInfo, SqlCommentClause comment)
    : base(ref locationInfo, false) {
      System.Object __dummy = InitToken;
      Comment = comment;
    }
    
    /// <summary>
    /// Error constructor that never assigns Comment, so Comment stays null on nodes built this way.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkAlterColumnComment(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {
      System.Object __dummy = InitToken;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SparkAlterColumnComment(Sequence<PlainAtom> text)
    : base(text) {
      System.Object __dummy = InitToken;
    }
    
    /// <summary>
    /// NodeFactory.CreateErrorNode uses this to make an error node at a location; the base is
    /// always told isError is true.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SparkAlterColumnComment(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError: true) {
      System.Object __dummy = InitToken;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkAlterColumnComment(PlainAtom node)
    : base(node) {
      System.Object __dummy = InitToken;
    }
    #endregion
    #region IAstNode Members
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return SparkConstants.AlterColumnComment;
      }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      if (index == 0)
        return slot.Fill(Comment);
      throw new System.ArgumentException("Index out of bounds");
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 1;
      }
    }
    #endregion
    #region Factory
    /// <summary>
    /// Created on first access and then cached in the static field, so later reads return the same
    /// NodeFactory.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Factory<SparkAlterColumnComment, Builder> Factory {
      get {
        return factory ?? (factory = new NodeFactory());
      }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SparkAlterColumnComment, Builder> {
      protected override SparkAlterColumnComment CreateErrorNode(ref LocationInfo location) {
        return new SparkAlterColumnComment(ref location);
      }
      
      protected override SparkAlterColumnComment CreateErrorNode(Sequence<PlainAtom> text) {
        return new SparkAlterColumnComment(text);
      }
      
      public override Builder CreateBuilder(SparkAlterColumnComment node) {
        return new Builder(node);
      }
    }
    #endregion
    #region SparkAlterColumnComment Members
    /// <summary>
    /// Copies through Comment.Copy, forwarding literal and the tracker source to it. It then wraps
    /// that copy in a new node from SparkEmit and records the pairing with TrackCopy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SparkAlterColumnComment Copy
      ( SqlLiteralExpr literal = null
      , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
        var __result__ = SparkEmit.Instance.CreateAlterColumnComment(Comment.Copy(literal: literal, trackerTokenSource: trackerTokenSource));
        TrackCopy(__result__, trackerTokenSource);
        return __result__;
      }
    #endregion
    #region Replace
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      // Rebuilds the node with the replacer context applied to its single child.
      return SparkEmit.Instance.CreateAlterColumnComment(ctx.Apply(Comment));
    }
    #endregion
    #region Services
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services {
      get {
        return SparkLanguageServices.Instance;
      }
    }
    #endregion
    #region Serializer
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal new class Serializer : CompoundSerializer<SparkAlterColumnComment> {
      public override long Key { get { return uniqueKey; } }
      
      protected override void WriteChildren(SparkAlterColumnComment node, SerializerContext ctx) {
        ctx.Write(node.Comment);
      }
      
      protected override SparkAlterColumnComment CreateObject(SerializerContext ctx) {
        // Uses the non-validating constructor, so a null child read back is not rejected here.
        return new SparkAlterColumnComment(
                 (SqlCommentClause)ctx.Read()
      , 0
        );
      }
    }
    #endregion
    #region Builder
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SparkAlterColumnComment> {
      private Member<SqlCommentClause> comment;
      #region Constructors
      /// <summary>
      /// With an origin, the builder starts from the origin's Comment, so only members that change
      /// need to be set.
      /// </summary>
      public Builder(SparkAlterColumnComment origin = null)
      : base(origin) {
          if (origin != null) {
            this.comment.Value = origin.Comment;
          }
      }
      #endregion
      #region IAstBuilder Members
      public override int TypeId { get { return SparkConstants.AlterColumnComment; } }
      #endregion
      #region Members
  public SqlCommentClause Comment {
    get {
      return this.comment.Value;
    }
    set {
      // Null is rejected when it is assigned, not later in BuildImpl.
      this.comment.SetValue(value ?? throw new System.ArgumentNullException("value", "Comment value can't be null."), this);
    }
  }
  public TBuilder GetCommentBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
  where TNode : global::Miberia.AnsiSql.AST.SqlCommentClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
    return GetBuilder<SqlCommentClause, TNode, TBuilder>(factory, ref this.comment);
  }
  public void SetCommentBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
  where TNode : global::Miberia.AnsiSql.AST.SqlCommentClause {
    this.comment.SetBuilder(builder, this);
  }
  public Zenletia.Common.AST.MemberProxy<SqlCommentClause> GetCommentSlot() {
    return CreateMemberProxy(this, builder => ref builder.comment);
  }
      #endregion
      #region BuildImpl
      /// <summary>
      /// Always builds a fresh node through SparkEmit, whether or not an origin was given. Any
      /// ArgumentNullException raised there is rethrown as the exception GetMissingMemberException
      /// returns.
      /// </summary>
      protected override SparkAlterColumnComment BuildImpl() {
        try {
          return SparkEmit.Instance.AlterColumnComment(comment: this.comment.GetValue());
        } catch (System.ArgumentNullException error) {
          throw GetMissingMemberException(error);
        }
      }
      #endregion
    }
    #endregion
  }
}
