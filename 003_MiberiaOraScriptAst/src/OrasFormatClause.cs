/*
 * Represents a clause made of a keyword followed by a literal text expression as an immutable
 * syntax-tree node, together with its construction, slot access, serialization, copying and a
 * mutable builder. The validating constructors reject null children, while the filler and
 * error-node constructors assign values without any checks. The serializer writes the two children
 * in a fixed order and reads them back in that same order. The builder turns edits back into a
 * node, either by copying an origin node or by asking OrasEmit for a new one.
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

  public class OrasFormatClause : OrasCompound
  {
    /// <summary>
    /// Keyword child, exposed as slot 0. Copy reuses it unchanged, and the builder offers no member
    /// for setting it.
    /// </summary>
    public readonly OrasKeyword Format;
    public readonly OrasLiteralExpr Text;
    public const string NodeName = "FormatClause";
    /// <summary>
    /// The Factory property creates this on its first read and returns the same instance on every
    /// later read.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key, this value tags this node type in the serialization machinery.
    /// </summary>
    private const long uniqueKey = 639276724018021157L;

    #region CompilerAccessor

    /// <summary>
    /// A constructor initializer cannot run statements, so validation is folded into an argument
    /// instead. MemberValidation either throws or returns true, so the conditional always passes
    /// format on to the filler constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OrasFormatClause(OrasKeyword format, OrasLiteralExpr text) : this(MemberValidation(format, text) ? format : default, text, 0) {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasKeyword format, OrasLiteralExpr text) {
      var member = format == null ? nameof(Format) :
            text == null ? nameof(Text) : default;
      if (member != default)
        throw new ArgumentNullException(member, "OrasFormatClause must not contain null members.");
      return true;
    }
    #endregion

    #region Filler

    [ExcludeFromCodeCoverage]
    protected OrasFormatClause(OrasKeyword format, OrasLiteralExpr text, int __filler) : base(0) { Format = format; Text = text; }

    [ExcludeFromCodeCoverage]
    internal OrasFormatClause(OrasKeyword format, OrasLiteralExpr text, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(format, text) ? format : default, text) { }

    [ExcludeFromCodeCoverage]
    protected OrasFormatClause(ref LocationInfo locationInfo, OrasKeyword format, OrasLiteralExpr text) : base(ref locationInfo, default)
    {
      Format = format;
      Text = text;
    }

    [ExcludeFromCodeCoverage]
    protected OrasFormatClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal OrasFormatClause(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal OrasFormatClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected OrasFormatClause(PlainAtom node) : base(node) { }
    #endregion
    #region Copy

    [ExcludeFromCodeCoverage] 
    protected override int AstType => OrasConstants.FormatClause;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if(index == 0)
        return slot.Fill(Format);

      if(index == 1)
        return slot.Fill(Text);

      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;
    #endregion
    #region Factory

    [ExcludeFromCodeCoverage]
    public static Factory<OrasFormatClause, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OrasFormatClause, Builder>
    {
      protected override OrasFormatClause CreateErrorNode(ref LocationInfo location) => new OrasFormatClause(ref location);

      protected override OrasFormatClause CreateErrorNode(Sequence<PlainAtom> text) => new OrasFormatClause(text);

      /// <summary>
      /// Builders created through the factory start from the given node, so building them goes
      /// through Origin.Copy.
      /// </summary>
      public override Builder CreateBuilder(OrasFormatClause node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OrasFormatClause>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// Writes Format before Text. CreateObject reads them in that same order, so the two methods
      /// must change together.
      /// </summary>
      protected override void WriteChildren(OrasFormatClause node, SerializerContext ctx)
      {
        ctx.Write(node.Format);
        ctx.Write(node.Text);
      }

      protected override OrasFormatClause CreateObject(SerializerContext ctx) => new OrasFormatClause((OrasKeyword)ctx.Read(), (OrasLiteralExpr)ctx.Read(), 0);
    }

    #endregion
    #region AstMutator

    [ExcludeFromCodeCoverage] 
    public OrasFormatClause Copy(OrasLiteralExpr text = default, ICopyTrackerTokenSource trackerTokenSource = default)
    {
      var copy = OrasEmit.Instance.CreateFormatClause(Format, text ?? Text);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage] 
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Unlike Copy, this lets the replacer context substitute both children, including the
      // keyword.
      return OrasEmit.Instance.CreateFormatClause(ctx.Apply(Format), ctx.Apply(Text));
    }
    #endregion
    #region Builder

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<OrasFormatClause>
  {
        #region Constructor

    /// <summary>
    /// Seeds the Text member from origin. With no origin, Text stays unset until it is assigned.
    /// </summary>
    public Builder(OrasFormatClause origin = default) : base(origin) {
      if(origin != null) {
        text.Value = origin.Text;
      }
    }
    #endregion
    #region Properties

    public override int TypeId => OrasConstants.FormatClause;
    #endregion
    #region Members

    private BaseBuilder.Member<OrasLiteralExpr> text;

    public OrasLiteralExpr Text
    {
      get => text.Value;
      // Null is rejected here, so an unset Text can only come from never assigning it.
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
      // The lambda returns a ref to the field, so the proxy reads and writes this builder's own
      // text member rather than a copy of it.
      return CreateMemberProxy<Builder, OrasLiteralExpr>(this, X => ref X.text);
    }
    #endregion
    #region BuildImpl

    protected override OrasFormatClause BuildImpl() {
      // With an origin, text.GetValue() is passed to Copy. If that yields null, Copy keeps the
      // origin's Text.
      if(Origin != null) {
        return Origin.Copy(text: text.GetValue(), trackerTokenSource: CopyTrackerToken);
      }

      try {
                // Without an origin, only Text and Comments are supplied. An ArgumentNullException
                // raised by OrasEmit is rethrown as the exception from GetMissingMemberException.
                return OrasEmit.Instance.FormatClause(text: text.GetValue(), comments: Comments);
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
