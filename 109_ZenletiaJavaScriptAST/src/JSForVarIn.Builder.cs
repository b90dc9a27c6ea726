/*
 * Mutable builder for a for-in loop node. It either starts empty or is seeded from an existing
 * node (the origin), collects the keyword and the three child members, and produces an immutable
 * node in BuildImpl. With an origin, building copies that node and replaces only what was set.
 * Without one, every member must be supplied, and the node is created through JSEmit with the
 * builder's comments.
 */
using Zenletia.Common.AST;

namespace Zenletia.JavaScript.AST;

public partial class JSForVarIn
{
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<JSForVarIn>
  {
    /// <summary>
    /// Null means not set. BuildImpl passes it through to Origin.Copy, where null keeps the
    /// origin's keyword.
    /// </summary>
    private VarDeclarationKeyword? varDeclarationKeyword;

    private Member<JSVarDecl> iterationVar;
    private Member<JSExpr> collectionExpr;
    private Member<JSStat> body;

    public Builder(JSForVarIn origin = null)
            : base(origin)
    {
      if (origin != null)
      {
        // Only the token's Kind is kept, so building from an origin makes Copy recreate the
        // keyword token from this value.
        varDeclarationKeyword = (VarDeclarationKeyword)origin.VarDeclarationKeyword.Kind;
        iterationVar.Value = origin.IterationVar;
        collectionExpr.Value = origin.CollectionExpr;
        body.Value = origin.Body;
      }
    }

    public override int TypeId => JSConstants.ForVarIn;

    public VarDeclarationKeyword VarDeclarationKeyword
    {
      // Returns the type's default value when nothing has been set, so an unset keyword cannot be
      // told apart from a default one here.
      get => varDeclarationKeyword.GetValueOrDefault();
      set
      {
        if (Origin == null && value == null)
        {
          throw new System.ArgumentNullException("value", "VarDeclarationKeyword value can't be null.");
        }

        varDeclarationKeyword = value;
        this.SetModified();
      }
    }

    public JSVarDecl IterationVar
    {
      get => iterationVar.Value;
      set => iterationVar.SetValue(value ?? throw new System.ArgumentNullException("value", "IterationVar value can't be null."), this);
    }
    public TBuilder GetIterationVarBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : JSVarDecl
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      => GetBuilder(factory, ref iterationVar);

    public void SetIterationVarBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : JSVarDecl
      => iterationVar.SetBuilder(builder, this);

    /// <summary>
    /// The static lambda hands back the field by ref, giving the proxy access to this builder's own
    /// slot rather than to a copy of the struct.
    /// </summary>
    public MemberProxy<JSVarDecl> GetIterationVarSlot()
      => CreateMemberProxy(this, static (JSForVarIn.Builder builder) => ref builder.iterationVar);
    public JSExpr CollectionExpr
    {
      get => collectionExpr.Value;
      set => collectionExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "CollectionExpr value can't be null."), this);
    }
    public TBuilder GetCollectionExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : JSExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      => GetBuilder(factory, ref collectionExpr);

    public void SetCollectionExprBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : JSExpr
      => collectionExpr.SetBuilder(builder, this);

    public MemberProxy<JSExpr> GetCollectionExprSlot()
      => CreateMemberProxy(this, static (JSForVarIn.Builder builder) => ref builder.collectionExpr);
    public JSStat Body
    {
      get => body.Value;
      set => body.SetValue(value ?? throw new System.ArgumentNullException("value", "Body value can't be null."), this);
    }
    public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : JSStat
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      => GetBuilder(factory, ref body);

    public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : JSStat
      => body.SetBuilder(builder, this);

    public MemberProxy<JSStat> GetBodySlot()
      => CreateMemberProxy(this, static (JSForVarIn.Builder builder) => ref builder.body);

    protected override JSForVarIn BuildImpl()
    {
      // With an origin, Copy keeps the origin's value for any member left unset here, and
      // CopyTrackerToken is passed on for copy tracking.
      if (Origin != null)
      {
        return Origin.Copy(
            varDeclarationKeyword,
            iterationVar.GetValue(),
            collectionExpr.GetValue(),
            body.GetValue(),
            CopyTrackerToken);
      }

      // Without an origin, an unset keyword throws here. That exception, and any other
      // ArgumentNullException from the call, is rethrown as the exception
      // GetMissingMemberException returns.
      try
      {
        return JSEmit.Instance.ForVarIn(
            varDeclarationKeyword ?? throw new System.ArgumentNullException("VarDeclarationKeyword"),
            iterationVar.GetValue(),
            collectionExpr.GetValue(),
            body.GetValue(),
            Comments);
      }
      catch (System.ArgumentNullException ex)
      {
        throw GetMissingMemberException(ex);
      }
    }
  }
}
