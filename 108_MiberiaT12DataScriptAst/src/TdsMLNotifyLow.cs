/*
 * Defines a syntax-tree node with two children: a keyword, and a three-way choice between an exit
 * node, a message node and a queue node. It follows the same pattern as the high-or-medium notify
 * node, with validating and unchecked constructors, slot access, a lazily created factory, a
 * fixed-order serializer, and Copy, Replace and a Builder. Unlike that node, Copy and the Builder
 * can change only the choice; the keyword can be replaced only through Replace.
 */
namespace Miberia.T12Data.Script.Ast
{
  using System;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  using System.Diagnostics.CodeAnalysis;

  public class TdsMLNotifyLow : TdsMLNotifyMode
  {
    /// <summary>
    /// First child, at slot index 0; the validating constructors reject null, and Copy always
    /// carries it over unchanged.
    /// </summary>
    public readonly TdsKeyword Low;
    /// <summary>
    /// Second child; a choice whose Value is null fails validation, and a choice of kind None
    /// passed to Copy means keep the current value.
    /// </summary>
    public readonly Choice<TdsMLExit, TdsMLMsg, TdsMLQueue> ExitOrMsgOrQueque;
    public const string NodeName = "MLNotifyLow";
    private static NodeFactory factory = null;
    /// <summary>
    /// Returned as the nested Serializer's Key for this node type.
    /// </summary>
    const long uniqueKey = 639276723739034613L;
    /// <summary>
    /// MemberValidation throws on the first null member; otherwise it returns true, so the keyword
    /// passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsMLNotifyLow(TdsKeyword low, Choice<TdsMLExit, TdsMLMsg, TdsMLQueue> exitOrMsgOrQueque) :
      this(
        MemberValidation(low, exitOrMsgOrQueque) ? low : null
        , exitOrMsgOrQueque
        , 0
      )
    {}
    /// <summary>
    /// Checks Low first, then the choice; for example, a null keyword together with an empty choice
    /// is reported as Low.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword low, Choice<TdsMLExit, TdsMLMsg, TdsMLQueue> exitOrMsgOrQueque)
    {
      var membersWithNulls =
        low is null ? "Low" :
        exitOrMsgOrQueque.Value is null ? "ExitOrMsgOrQueque" :
        null
      ;
      if (membersWithNulls is not null)
        throw new ArgumentNullException(membersWithNulls,
          "TdsMLNotifyLow must not contain null members.");
      return true;
    }
    /// <summary>
    /// Unchecked constructor used by CreateObject; the int argument only picks the overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsMLNotifyLow(TdsKeyword low, Choice<TdsMLExit, TdsMLMsg, TdsMLQueue> exitOrMsgOrQueque, int __filler)
      : base(0)
    {
      this.Low = low;
      this.ExitOrMsgOrQueque = exitOrMsgOrQueque;
    }
    /// <summary>
    /// Validating constructor that also records the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsMLNotifyLow(TdsKeyword low, Choice<TdsMLExit, TdsMLMsg, TdsMLQueue> exitOrMsgOrQueque, ref LocationInfo locationInfo) :
      this(
        ref locationInfo
        , MemberValidation(low, exitOrMsgOrQueque) ? low : null
        , exitOrMsgOrQueque
      )
    {}
    /// <summary>
    /// Passes false as isError, giving a located, well-formed node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsMLNotifyLow(ref LocationInfo locationInfo, TdsKeyword low, Choice<TdsMLExit, TdsMLMsg, TdsMLQueue> exitOrMsgOrQueque)
      : base(ref locationInfo, false)
    {
      this.Low = low;
      this.ExitOrMsgOrQueque = exitOrMsgOrQueque;
    }
    [ExcludeFromCodeCoverage]
    protected TdsMLNotifyLow(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {}
    /// <summary>
    /// Error-node constructor over raw text, used by NodeFactory; both children stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsMLNotifyLow(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Location-only error node with isError set to true and no children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsMLNotifyLow(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected TdsMLNotifyLow(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.MLNotifyLow; } }
    /// <summary>
    /// Index 0 yields the keyword and index 1 whichever alternative the choice holds; any other
    /// index throws, consistent with SlotCount of 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0) return slot.Fill(Low);
      if (index == 1) return ExitOrMsgOrQueque.Fill(ref slot);
      throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }
    /// <summary>
    /// Creates the NodeFactory once, on first access, and reuses it afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdsMLNotifyLow, Builder> Factory { get { return factory is null ? (factory = new NodeFactory()) : factory; } }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsMLNotifyLow, Builder>
    {
      protected override TdsMLNotifyLow CreateErrorNode(ref LocationInfo location)
      { return new TdsMLNotifyLow(ref location); }
      protected override TdsMLNotifyLow CreateErrorNode(Sequence<PlainAtom> text)
      { return new TdsMLNotifyLow(text); }
      public override Builder CreateBuilder(TdsMLNotifyLow node)
      { return new Builder(node); }
    }

    /// <summary>
    /// Writes the keyword and then the choice; CreateObject must read them back in exactly that
    /// order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsMLNotifyLow>
    {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(TdsMLNotifyLow node, SerializerContext ctx)
      {
        ctx.Write<TdsKeyword>(node.Low);
        node.ExitOrMsgOrQueque.Serialize(ctx);
      }

      /// <summary>
      /// Deserialized children go through the filler constructor, so they skip the null check.
      /// </summary>
      protected override TdsMLNotifyLow CreateObject(SerializerContext ctx)
      {
        return new TdsMLNotifyLow(
          low : (TdsKeyword)ctx.Read()
          , exitOrMsgOrQueque : Choice<TdsMLExit, TdsMLMsg, TdsMLQueue>.Read(ctx)
          , 0
        );
      }
    }

    /// <summary>
    /// Only the choice can be swapped here; the keyword always comes from this node. A choice of
    /// kind None keeps ExitOrMsgOrQueque, and the new node is registered through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsMLNotifyLow Copy(Choice<TdsMLExit, TdsMLMsg, TdsMLQueue> exitOrMsgOrQueque = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var clone8 = TdsEmit.Instance.CreateMLNotifyLow(Low, exitOrMsgOrQueque.Kind == ChoiceKind.None ? ExitOrMsgOrQueque : exitOrMsgOrQueque);
      this.TrackCopy(clone8, trackerTokenSource);
      return clone8;
    }
    /// <summary>
    /// Applies the replacer to both children, including the keyword, and builds a new node from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdsEmit.Instance.CreateMLNotifyLow(ctx.Apply(Low), ctx.Apply(ExitOrMsgOrQueque));
    }


    /// <summary>
    /// Stages only the choice and has no keyword field; with an origin, the keyword comes from it
    /// through Copy, and without one, no keyword is passed to TdsEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsMLNotifyLow>
    {
      private Choice<TdsMLExit, TdsMLMsg, TdsMLQueue> exitOrMsgOrQueque;
      private ChoiceBuilder<TdsMLExit, TdsMLMsg, TdsMLQueue> exitOrMsgOrQuequeBuilder;

      public Builder(TdsMLNotifyLow origin = null) : base(origin)
      {
        if (origin is not null)
        {
          this.exitOrMsgOrQueque = origin.ExitOrMsgOrQueque;
        }
      }

      public override int TypeId { get { return TdsConstants.MLNotifyLow; } }
      /// <summary>
      /// Created on first use from the current choice; if it exists at build time, its result
      /// replaces the stored choice.
      /// </summary>
      public ChoiceBuilder<TdsMLExit, TdsMLMsg, TdsMLQueue> ExitOrMsgOrQuequeBuilder
      {
        get
        {
          return
            exitOrMsgOrQuequeBuilder
            ??
            (exitOrMsgOrQuequeBuilder = CreateChoiceBuilder(exitOrMsgOrQueque))
          ;
        }
      }
      public Choice<TdsMLExit, TdsMLMsg, TdsMLQueue> ExitOrMsgOrQueque
      {
        get { return exitOrMsgOrQueque; }
        set
        {
          // Null is refused only when there is no origin node to fall back on.
          if (Origin is null && value.Value is null)
            throw new ArgumentNullException("value"
              , "ExitOrMsgOrQueque value can't be null.");
          exitOrMsgOrQueque = value;
          SetModified();
          // Discards the choice builder so it cannot overwrite the value just set.
          exitOrMsgOrQuequeBuilder = null;
        }
      }

      /// <summary>
      /// With an origin, builds through Copy so the origin's keyword is reused; a pending choice
      /// builder's result is also stored back in the field.
      /// </summary>
      protected override TdsMLNotifyLow BuildImpl()
      {
        if (Origin is not null)
        {
          var clone9 = Origin;
          return clone9.Copy(exitOrMsgOrQuequeBuilder is not null ? exitOrMsgOrQueque = exitOrMsgOrQuequeBuilder.Build() : exitOrMsgOrQueque, CopyTrackerToken);
        }
        // Without an origin, creates the node from the choice and the builder's Comments,
        // rethrowing an ArgumentNullException as the missing-member exception.
        try
        {
          return TdsEmit.Instance.MLNotifyLow(exitOrMsgOrQuequeBuilder is not null ? exitOrMsgOrQueque = exitOrMsgOrQuequeBuilder.Build() : exitOrMsgOrQueque
            , Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
