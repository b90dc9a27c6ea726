/*
 * Holds a keyword followed by a literal text expression as an immutable syntax-tree node and
 * supplies the pieces the tree framework works with: guarded and unguarded constructors, indexed
 * slot access, a serializer, copying and a builder. Copy, Replace and the builder's BuildImpl all
 * produce nodes through OrasEmit rather than calling the constructors here. The keyword stays
 * fixed once a node exists, except through Replace, while Text can be swapped through Copy or the
 * builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Serialization.SerializerContext;

namespace Miberia.Ora.Script.Ast
{
  using ScriptAst = Miberia.Ora.Script.Ast;

  public class OrasLikeClause : OrasCompound
  {
    /// <summary>
    /// Keyword child in slot 0. Copy passes it through unchanged, and the builder has no member for
    /// it.
    /// </summary>
    public readonly OrasKeyword Like;
    /// <summary>
    /// Text child in slot 1, and the only child the builder can change.
    /// </summary>
    public readonly OrasLiteralExpr Text;
    public const string NodeName = "LikeClause";
    private static NodeFactory factory;
    /// <summary>
    /// Served as the serializer's Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276724018023842L;

    #region CompilerAccessor

    [ExcludeFromCodeCoverage]
    internal OrasLikeClause(OrasKeyword like, OrasLiteralExpr text) : this(MemberValidation(like, text) ? like : null, text, 0) {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasKeyword like, OrasLiteralExpr text) {
      // Like is tested before Text, so the exception names Like when both children are null.
      var member = like == null ? nameof(Like) :
            text == null ? nameof(Text) : default;
      if (member != default)
        throw new ArgumentNullException(member, "OrasLikeClause must not contain null members.");
      return true;
    }
    #endregion

    #region Filler

    [ExcludeFromCodeCoverage]
    protected OrasLikeClause(OrasKeyword like, OrasLiteralExpr text, int __filler) : base(0) { Like = like; Text = text; }

    [ExcludeFromCodeCoverage]
    internal OrasLikeClause(OrasKeyword like, OrasLiteralExpr text, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(like, text) ? like : null, text) { }

    [ExcludeFromCodeCoverage]
    protected OrasLikeClause(ref LocationInfo locationInfo, OrasKeyword like, OrasLiteralExpr text) : base(ref locationInfo, default)
    {
      Like = like;
      Text = text;
    }

    [ExcludeFromCodeCoverage]
    protected OrasLikeClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary>
    /// The error-node constructors below hand the raw atoms or the location to the base class and
    /// leave both children null. The location-only form passes true as the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasLikeClause(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal OrasLikeClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected OrasLikeClause(PlainAtom node) : base(node) { }
    #endregion
    #region Copy

    [ExcludeFromCodeCoverage] 
    protected override int AstType => OrasConstants.LikeClause;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if(index == 0)
        return slot.Fill(Like);

      if(index == 1)
        return slot.Fill(Text);

      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;
    #endregion
    #region Factory

    [ExcludeFromCodeCoverage]
    public static Factory<OrasLikeClause, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OrasLikeClause, Builder>
    {
      protected override OrasLikeClause CreateErrorNode(ref LocationInfo location) => new OrasLikeClause(ref location);

      protected override OrasLikeClause CreateErrorNode(Sequence<PlainAtom> text) => new OrasLikeClause(text);

      public override Builder CreateBuilder(OrasLikeClause node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OrasLikeClause>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// Write order Like then Text must match the read order in CreateObject, which casts each
      /// value read back to its child type.
      /// </summary>
      protected override void WriteChildren(OrasLikeClause node, SerializerContext ctx)
      {
        ctx.Write(node.Like);
        ctx.Write(node.Text);
      }

      protected override OrasLikeClause CreateObject(SerializerContext ctx) => new OrasLikeClause((OrasKeyword)ctx.Read(), (OrasLiteralExpr)ctx.Read(), 0);
    }

    #endregion
    #region AstMutator

    [ExcludeFromCodeCoverage] 
    public OrasLikeClause Copy(OrasLiteralExpr text = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
      var copy = OrasEmit.Instance.CreateLikeClause(Like, text ?? Text);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage] 
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Both children pass through the replacer context, so Replace, unlike Copy, can also swap
      // the keyword.
      return OrasEmit.Instance.CreateLikeClause(ctx.Apply(Like), ctx.Apply(Text));
    }
    #endregion
    #region Builder

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<OrasLikeClause>
  {
        #region Constructor

    /// <summary>
    /// Only Text is carried over from origin. The keyword is taken from origin later, in BuildImpl
    /// via Copy.
    /// </summary>
    public Builder(OrasLikeClause origin = default) : base(origin) {
      if(origin != null) {
        text.Value = origin.Text;
      }
    }
    #endregion
    #region Properties

    public override int TypeId => OrasConstants.LikeClause;
    #endregion
    #region Members

    private BaseBuilder.Member<OrasLiteralExpr> text;

    public OrasLiteralExpr Text
    {
      get => text.Value;
      // Throws on null, so this setter can never clear an already assigned Text.
      set => text.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Text value can't be null."), this);
    }

    public TBuilder GetTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : OrasLiteralExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return GetBuilder(factory, ref text);
    }

    public void SetTextBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OrasLiteralExpr
    {
      text.SetBuilder(builder, this);
    }

    public MemberProxy<OrasLiteralExpr> GetTextSlot()
    {
      // The ref-returning lambda lets the proxy act directly on this builder's text field.
      return CreateMemberProxy<Builder, OrasLiteralExpr>(this, X => ref X.text);
    }
    #endregion
    #region BuildImpl

    protected override OrasLikeClause BuildImpl() {
      // When the builder has an origin, its Copy applies the current text. A null GetValue()
      // result falls back to the origin's Text.
      if(Origin != null) {
        return Origin.Copy(text: text.GetValue(), trackerTokenSource: CopyTrackerToken);
      }

      try {
                // A fresh clause is requested from OrasEmit with just text and comments. Its
                // ArgumentNullException is converted by GetMissingMemberException before being
                // rethrown.
                return OrasEmit.Instance.LikeClause(text: text.GetValue(), comments: Comments);
      }
      catch(ArgumentNullException ex) {
        throw GetMissingMemberException(ex);
      }
    }
    #endregion
    }
    #endregion
  }
}
