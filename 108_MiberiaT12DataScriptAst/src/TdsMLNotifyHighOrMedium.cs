/*
 * Defines a syntax-tree node with two children: a high-or-medium keyword, and a choice between an
 * exit node and a message node. Nodes are built either through the internal constructors, which
 * validate their input, or through unchecked constructors used by deserialization and error
 * recovery. The nested serializer writes and reads the two children in one fixed order. Copy,
 * Replace and the nested Builder always produce new nodes through TdsEmit.Instance and never
 * change the readonly fields of an existing node.
 */
namespace Miberia.T12Data.Script.Ast
{
  using System;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  using System.Diagnostics.CodeAnalysis;

  public class TdsMLNotifyHighOrMedium : TdsMLNotifyMode
  {
    /// <summary>
    /// First child, returned by GetSlot at index 0 and written first by the serializer; the
    /// validating constructors never let it be null.
    /// </summary>
    public readonly TdsMLHighOrMediumKeyword HighOrMediumKeyword;
    /// <summary>
    /// Second child, whose Value holds either an exit or a message node; the validating
    /// constructors reject a choice whose Value is null, and Copy treats a choice of kind None as
    /// unset.
    /// </summary>
    public readonly Choice<TdsMLExit, TdsMLMsg> ExitOrMsg;
    public const string NodeName = "MLNotifyHighOrMedium";
    private static NodeFactory factory = null;
    /// <summary>
    /// Returned as the nested Serializer's Key, which ties serialized data to this node type.
    /// </summary>
    const long uniqueKey = 639276723739033386L;
    /// <summary>
    /// MemberValidation runs inside the argument list, so it throws before any field is set;
    /// because it only ever returns true, the ternary always passes the keyword through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsMLNotifyHighOrMedium(TdsMLHighOrMediumKeyword highOrMediumKeyword, Choice<TdsMLExit, TdsMLMsg> exitOrMsg) :
      this(
        MemberValidation(highOrMediumKeyword, exitOrMsg) ? highOrMediumKeyword : null
        , exitOrMsg
        , 0
      )
    {}
    /// <summary>
    /// Checks the members in declaration order and reports only the first null one; for example, if
    /// both are null, the ArgumentNullException names HighOrMediumKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsMLHighOrMediumKeyword highOrMediumKeyword, Choice<TdsMLExit, TdsMLMsg> exitOrMsg)
    {
      var membersWithNulls =
        highOrMediumKeyword is null ? "HighOrMediumKeyword" :
        exitOrMsg.Value is null ? "ExitOrMsg" :
        null
      ;
      if (membersWithNulls is not null)
        throw new ArgumentNullException(membersWithNulls,
          "TdsMLNotifyHighOrMedium must not contain null members.");
      return true;
    }
    /// <summary>
    /// Stores the children without any null check; the int argument only selects this overload, and
    /// CreateObject uses it so deserialized children are not revalidated.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsMLNotifyHighOrMedium(TdsMLHighOrMediumKeyword highOrMediumKeyword, Choice<TdsMLExit, TdsMLMsg> exitOrMsg, int __filler)
      : base(0)
    {
      this.HighOrMediumKeyword = highOrMediumKeyword;
      this.ExitOrMsg = exitOrMsg;
    }
    /// <summary>
    /// Applies the same validation as the two-argument form but keeps the source location by
    /// forwarding to the protected location constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsMLNotifyHighOrMedium(TdsMLHighOrMediumKeyword highOrMediumKeyword, Choice<TdsMLExit, TdsMLMsg> exitOrMsg, ref LocationInfo locationInfo) :
      this(
        ref locationInfo
        , MemberValidation(highOrMediumKeyword, exitOrMsg) ? highOrMediumKeyword : null
        , exitOrMsg
      )
    {}
    /// <summary>
    /// Passes false as isError to the base, so the node counts as well-formed and located, unlike
    /// the error-node constructors below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsMLNotifyHighOrMedium(ref LocationInfo locationInfo, TdsMLHighOrMediumKeyword highOrMediumKeyword, Choice<TdsMLExit, TdsMLMsg> exitOrMsg)
      : base(ref locationInfo, false)
    {
      this.HighOrMediumKeyword = highOrMediumKeyword;
      this.ExitOrMsg = exitOrMsg;
    }
    /// <summary>
    /// Builds a located node with no children; whether it counts as an error is left to the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsMLNotifyHighOrMedium(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {}
    /// <summary>
    /// Error-node constructor over raw text, used by NodeFactory.CreateErrorNode; both children
    /// stay null here, so code reading them must allow for that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsMLNotifyHighOrMedium(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Location-only error node: passes true as isError and, like the text form, leaves both
    /// children null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsMLNotifyHighOrMedium(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected TdsMLNotifyHighOrMedium(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.MLNotifyHighOrMedium; } }
    /// <summary>
    /// Index 0 fills the slot with the keyword, and index 1 lets the choice fill it with whichever
    /// alternative it holds; any other index throws, matching SlotCount of 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0) return slot.Fill(HighOrMediumKeyword);
      if (index == 1) return ExitOrMsg.Fill(ref slot);
      throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }
    /// <summary>
    /// Creates the NodeFactory on first access and returns that same instance afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdsMLNotifyHighOrMedium, Builder> Factory { get { return factory is null ? (factory = new NodeFactory()) : factory; } }

    /// <summary>
    /// Error nodes come from the text or location-only constructors, and builders start from an
    /// existing node as their origin.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsMLNotifyHighOrMedium, Builder>
    {
      protected override TdsMLNotifyHighOrMedium CreateErrorNode(ref LocationInfo location)
      { return new TdsMLNotifyHighOrMedium(ref location); }
      protected override TdsMLNotifyHighOrMedium CreateErrorNode(Sequence<PlainAtom> text)
      { return new TdsMLNotifyHighOrMedium(text); }
      public override Builder CreateBuilder(TdsMLNotifyHighOrMedium node)
      { return new Builder(node); }
    }

    /// <summary>
    /// WriteChildren and CreateObject must handle the keyword and the choice in the same order, or
    /// each stored value would be read back into the wrong child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsMLNotifyHighOrMedium>
    {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(TdsMLNotifyHighOrMedium node, SerializerContext ctx)
      {
        ctx.Write<TdsMLHighOrMediumKeyword>(node.HighOrMediumKeyword);
        node.ExitOrMsg.Serialize(ctx);
      }

      /// <summary>
      /// Reads the keyword first, then the choice, and uses the filler constructor, so deserialized
      /// children get no null check.
      /// </summary>
      protected override TdsMLNotifyHighOrMedium CreateObject(SerializerContext ctx)
      {
        return new TdsMLNotifyHighOrMedium(
          highOrMediumKeyword : (TdsMLHighOrMediumKeyword)ctx.Read()
          , exitOrMsg : Choice<TdsMLExit, TdsMLMsg>.Read(ctx)
          , 0
        );
      }
    }

    /// <summary>
    /// Each argument left at its default keeps this node's value: a null keyword keeps
    /// HighOrMediumKeyword, and a choice of kind None keeps ExitOrMsg. The new node is then
    /// registered with TrackCopy against the given token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsMLNotifyHighOrMedium Copy(TdsMLHighOrMediumKeyword highOrMediumKeyword = default, Choice<TdsMLExit, TdsMLMsg> exitOrMsg = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var clone8 = TdsEmit.Instance.CreateMLNotifyHighOrMedium(highOrMediumKeyword is null ? HighOrMediumKeyword : highOrMediumKeyword, exitOrMsg.Kind == ChoiceKind.None ? ExitOrMsg : exitOrMsg);
      this.TrackCopy(clone8, trackerTokenSource);
      return clone8;
    }
    /// <summary>
    /// Applies the replacer context to each child and builds a fresh node from the results, leaving
    /// this node unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdsEmit.Instance.CreateMLNotifyHighOrMedium(ctx.Apply(HighOrMediumKeyword), ctx.Apply(ExitOrMsg));
    }


    /// <summary>
    /// Stages member values, starting from the origin's children when one is given; BuildImpl
    /// either copies the origin with the staged values or creates a new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsMLNotifyHighOrMedium>
    {
      private TdsMLHighOrMediumKeyword highOrMediumKeyword;
      private Choice<TdsMLExit, TdsMLMsg> exitOrMsg;
      private ChoiceBuilder<TdsMLExit, TdsMLMsg> exitOrMsgBuilder;

      public Builder(TdsMLNotifyHighOrMedium origin = null) : base(origin)
      {
        if (origin is not null)
        {
          this.highOrMediumKeyword = origin.HighOrMediumKeyword;
          this.exitOrMsg = origin.ExitOrMsg;
        }
      }

      public override int TypeId { get { return TdsConstants.MLNotifyHighOrMedium; } }
      public TdsMLHighOrMediumKeyword HighOrMediumKeyword
      {
        get { return highOrMediumKeyword; }
        set
        {
          // Null is rejected only when there is no origin; with an origin, a null keyword reaches
          // Copy, which then keeps the origin's keyword.
          if (Origin is null && value is null)
            throw new ArgumentNullException("value",
              "HighOrMediumKeyword value can't be null.");
          highOrMediumKeyword = value;
          SetModified();
        }
      }
      public ChoiceBuilder<TdsMLExit, TdsMLMsg> ExitOrMsgBuilder
      {
        get
        {
          // Created on first use from the current choice and kept until ExitOrMsg is set again;
          // while it exists, BuildImpl takes the choice from it instead of from the stored field.
          return
            exitOrMsgBuilder
            ??
            (exitOrMsgBuilder = CreateChoiceBuilder(exitOrMsg))
          ;
        }
      }
      public Choice<TdsMLExit, TdsMLMsg> ExitOrMsg
      {
        get { return exitOrMsg; }
        set
        {
          if (Origin is null && value.Value is null)
            throw new ArgumentNullException("value"
              , "ExitOrMsg value can't be null.");
          exitOrMsg = value;
          SetModified();
          // Drops any existing choice builder, so an older builder cannot override the value just
          // set when the node is built.
          exitOrMsgBuilder = null;
        }
      }

      protected override TdsMLNotifyHighOrMedium BuildImpl()
      {
        // With an origin, the staged values go through Copy, so unset members fall back to the
        // origin's; a pending choice builder is built first and its result is stored back in
        // exitOrMsg.
        if (Origin is not null)
        {
          var clone9 = Origin;
          return clone9.Copy(highOrMediumKeyword, exitOrMsgBuilder is not null ? exitOrMsg = exitOrMsgBuilder.Build() : exitOrMsg, CopyTrackerToken);
        }
        // Without an origin, nothing fills gaps, so an ArgumentNullException raised while creating
        // the node is rethrown as the builder's missing-member exception.
        try
        {
          return TdsEmit.Instance.MLNotifyHighOrMedium(highOrMediumKeyword, exitOrMsgBuilder is not null ? exitOrMsg = exitOrMsgBuilder.Build() : exitOrMsg);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
