/*
 * Defines the syntax node for a Python for loop, optionally async and with an optional type
 * comment and else clause, as ten child members kept in source order. The internal constructors
 * check the six required members, and all construction then sets the same fields. GetSlot, the
 * Serializer and Replace walk those members in one fixed order, so a change to one of them must be
 * matched in the others. The nested Builder edits the members through optional flags and member
 * holders; BuildImpl then either copies an origin node through Copy or makes a new node through
 * the emitter.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Snowflake.SnowConvert.Python.AST
{
  /// <summary>
  /// The for-loop node; its members are readonly and set only by its constructors.
  /// </summary>
  public class PyFor : PyCompoundStat
  {
    public readonly Option<PyAsync> Async;
    public readonly PyKeyword For;
    public readonly PyStarTargets StarTargets;
    public readonly PyKeyword In;
    public readonly Option<PyPunctuator> BackSlash;
    public readonly PyStarExprs StarExprs;
    public readonly PyPunctuator Colon;
    public readonly Option<PyTypeComment> TypeComment;
    public readonly PyBlock Body;
    public readonly Option<PyElse> Else;
    public const string NodeName = "For";
    /// <summary>
    /// Built on first read of the Factory property and reused after that.
    /// </summary>
    private static Factory437 factory;
    private const long uniqueKey = 638309936253308460L;
    /// <summary>
    /// The node's name is the name of its loop target or targets; GetNames does the same for the
    /// full list.
    /// </summary>
    public override string GetName()
    {
      return StarTargets.GetName();
    }

    public override string[] GetNames()
    {
      return (StarTargets).GetNames();
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, PyStarExprs starExprs, PyPunctuator colon, PyBlock body)
    {
      // The first null member wins and gives the parameter name; a null @for reports the NodeName
      // value "For". For example, if @for is set but starTargets is null, param becomes
      // "StarTargets" and the check stops there.
      String param = @for == null? NodeName: starTargets == null? "StarTargets": @in == null? "In": starExprs == null? "StarExprs": colon == null? "Colon": body == null? "Body": null;
      if (param != null)
        throw new ArgumentNullException(param, "PyFor must not contain null members.");

      // Returning true lets the constructors call this check inside a conditional expression. The
      // check then runs before the chained constructor, and the default branch of that expression
      // is never taken.
      return (true);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyFor(Option<PyAsync> @async, PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, Option<PyPunctuator> backSlash, PyStarExprs starExprs, PyPunctuator colon, Option<PyTypeComment> typeComment, PyBlock body, Option<PyElse> @else) : this(MemberValidation(@for, starTargets, @in, starExprs, colon, body) ? @async : default, @for, starTargets, @in, backSlash, starExprs, colon, typeComment, body, @else, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyFor(Option<PyAsync> @async, PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, Option<PyPunctuator> backSlash, PyStarExprs starExprs, PyPunctuator colon, Option<PyTypeComment> typeComment, PyBlock body, Option<PyElse> @else, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@for, starTargets, @in, starExprs, colon, body) ? @async : default, @for, starTargets, @in, backSlash, starExprs, colon, typeComment, body, @else) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyFor(Option<PyAsync> @async, PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, Option<PyPunctuator> backSlash, PyStarExprs starExprs, PyPunctuator colon, Option<PyTypeComment> typeComment, PyBlock body, Option<PyElse> @else, int __filler) : base(0)
    {
      Async = @async;
      For = @for;
      StarTargets = starTargets;
      In = @in;
      BackSlash = backSlash;
      StarExprs = starExprs;
      Colon = colon;
      TypeComment = typeComment;
      Body = body;
      Else = @else;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyFor(ref LocationInfo locationInfo, Option<PyAsync> @async, PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, Option<PyPunctuator> backSlash, PyStarExprs starExprs, PyPunctuator colon, Option<PyTypeComment> typeComment, PyBlock body, Option<PyElse> @else) : base(ref locationInfo, false)
    {
      Async = @async;
      For = @for;
      StarTargets = starTargets;
      In = @in;
      BackSlash = backSlash;
      StarExprs = starExprs;
      Colon = colon;
      TypeComment = typeComment;
      Body = body;
      Else = @else;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyFor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyFor(Sequence<PlainAtom> text) : base(text)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal PyFor(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PyFor(PlainAtom node) : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return PyConstants.For;
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot indexes follow the order of the source text: async, for, targets, in, backslash,
      // iterable, colon, type comment, body, else. The optional members fill the slot through
      // their Option, and the required ones are passed straight to the slot.
      switch (index)
      {
        case 0:
        return Async.Fill(ref slot);
        case 1:
        return slot.Fill(For);
        case 2:
        return slot.Fill(StarTargets);
        case 3:
        return slot.Fill(In);
        case 4:
        return BackSlash.Fill(ref slot);
        case 5:
        return slot.Fill(StarExprs);
        case 6:
        return slot.Fill(Colon);
        case 7:
        return TypeComment.Fill(ref slot);
        case 8:
        return slot.Fill(Body);
        case 9:
        return Else.Fill(ref slot);
        default:
        throw new ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        // Must match the ten cases in GetSlot.
        return 10;
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<PyFor, Builder> Factory
    {
      get
      {
        // The shared factory creates error nodes from a location or from text, and it makes
        // builders.
        return factory ?? (factory = new Factory437());
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyFor Copy(bool? @async = null, PyStarTargets starTargets = null, bool? backSlash = null, PyStarExprs starExprs = null, Option<PyTypeComment>? typeComment = null, PyBlock body = null, Option<PyElse>? @else = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // For the bool? flags, null keeps the current member, true makes a fresh Async token or
      // BackSlash punctuator, and false clears it to empty. For the Option? arguments, null keeps
      // the current value and any given Option replaces it, even an empty one. For, In and Colon
      // always come from this node. For example, Copy(@async: false) gives the same loop without
      // async.
      var copy = PyEmit.Instance.CreateFor(@async.HasValue? @async.Value? PyEmit.Instance.Async(): Option.Empty: Async, For, starTargets ?? StarTargets, In, backSlash.HasValue? backSlash.Value? (PyPunctuator) Punctuator.BackSlash: Option.Empty: BackSlash, starExprs ?? StarExprs, Colon, typeComment.HasValue? typeComment.Value: TypeComment, body ?? Body, @else.HasValue? @else.Value: Else);
      // Copies are recorded through the given token source, so a copy can be traced back to this
      // node.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Passes each of the ten members through the context in slot order and builds the node again
      // with the results.
      return PyEmit.Instance.CreateFor(ctx.Apply(Async), ctx.Apply(For), ctx.Apply(StarTargets), ctx.Apply(In), ctx.Apply(BackSlash), ctx.Apply(StarExprs), ctx.Apply(Colon), ctx.Apply(TypeComment), ctx.Apply(Body), ctx.Apply(Else));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class Factory437 : Factory<PyFor, Builder>
    {
      protected override PyFor CreateErrorNode(ref LocationInfo location)
      {
        return new PyFor(ref location);
      }

      protected override PyFor CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PyFor(text);
      }

      public override Builder CreateBuilder(PyFor node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// The Export attribute registers this serializer as an ISerializerDelegate through MEF; Key
    /// tells apart the stream entries that belong to this node type.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Snowflake.SnowConvert.Python.AST.PyCompoundStat.CompoundSerializer<PyFor>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(PyFor node, SerializerContext ctx)
      {
        // The write order must be the same as the read order in CreateObject. Optional members
        // write themselves through their Option, and required members go through the context.
        node.Async.Serialize(ctx);
        ctx.Write(node.For);
        ctx.Write(node.StarTargets);
        ctx.Write(node.In);
        node.BackSlash.Serialize(ctx);
        ctx.Write(node.StarExprs);
        ctx.Write(node.Colon);
        node.TypeComment.Serialize(ctx);
        ctx.Write(node.Body);
        node.Else.Serialize(ctx);
      }

      protected override PyFor CreateObject(SerializerContext ctx)
      {
        // Reads back in the order that WriteChildren uses and calls the filler constructor, so no
        // null check happens here.
        return new PyFor(Option<PyAsync>.Read(ctx), (PyKeyword) ctx.Read(), (PyStarTargets) ctx.Read(), (PyKeyword) ctx.Read(), Option<PyPunctuator>.Read(ctx), (PyStarExprs) ctx.Read(), (PyPunctuator) ctx.Read(), Option<PyTypeComment>.Read(ctx), (PyBlock) ctx.Read(), Option<PyElse>.Read(ctx), 0);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<PyFor>
    {
      /// <summary>
      /// For async and backSlash, null means "leave as it is". The other members sit in Member
      /// holders, which can hold either a value or a nested builder.
      /// </summary>
      private bool? async;
      private Member<PyStarTargets> starTargets;
      private bool? backSlash;
      private Member<PyStarExprs> starExprs;
      private Member<PyTypeComment> typeComment;
      private Member<PyBlock> body;
      private Member<PyElse> @else;
      public Builder(PyFor origin = null) : base(origin)
      {
        if (origin != null)
        {
          // The flag is set only when the origin has the member, so it can only become true;
          // otherwise it stays null and Copy keeps the origin's value.
          if (origin.Async.HasValue)
            this.async = origin.Async.HasValue;
          this.starTargets.Value = origin.StarTargets;
          if (origin.BackSlash.HasValue)
            this.backSlash = origin.BackSlash.HasValue;
          this.starExprs.Value = origin.StarExprs;
          // The optional nodes are copied only when present, and the holder stays empty otherwise.
          if (origin.TypeComment.HasValue)
            this.typeComment.Value = origin.TypeComment.Value;
          this.body.Value = origin.Body;
          if (origin.Else.HasValue)
            this.@else.Value = origin.Else.Value;
        }
      }

      public override int TypeId
      {
        get
        {
          return PyConstants.For;
        }
      }

      public bool? Async
      {
        get
        {
          return async;
        }

        set
        {
          // Setting this flag to null later means the origin's value is kept, or with no origin
          // the value is left to the emitter.
          this.async = value;
          SetModified();
        }
      }

      public PyStarTargets StarTargets
      {
        get
        {
          return starTargets.Value;
        }

        set
        {
          // Required member, so a null value is refused here rather than at build time.
          starTargets.SetValue(value ?? throw new ArgumentNullException("value", "StarTargets value can't be null."), this);
        }
      }

      public TBuilder GetStarTargetsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)where TNode : PyStarTargets where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref starTargets);
      }

      public void SetStarTargetsBuilder<TNode>(IAstBuilder<TNode> builder)where TNode : PyStarTargets
      {
        starTargets.SetBuilder(builder, this);
      }

      public MemberProxy<PyStarTargets> GetStarTargetsSlot()
      {
        return CreateMemberProxy(this, v => ref v.starTargets);
      }

      public bool? BackSlash
      {
        get
        {
          return backSlash;
        }

        set
        {
          this.backSlash = value;
          SetModified();
        }
      }

      public PyStarExprs StarExprs
      {
        get
        {
          return starExprs.Value;
        }

        set
        {
          starExprs.SetValue(value ?? throw new ArgumentNullException("value", "StarExprs value can't be null."), this);
        }
      }

      public TBuilder GetStarExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)where TNode : PyStarExprs where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref starExprs);
      }

      public PyStarExprs.Builder GetStarExprsBuilder()
      {
        return this.GetStarExprsBuilder<PyStarExprs, PyStarExprs.Builder>(PyStarExprs.Factory);
      }

      public void SetStarExprsBuilder<TNode>(IAstBuilder<TNode> builder)where TNode : PyStarExprs
      {
        starExprs.SetBuilder(builder, this);
      }

      public MemberProxy<PyStarExprs> GetStarExprsSlot()
      {
        return CreateMemberProxy(this, v => ref v.starExprs);
      }

      public PyTypeComment TypeComment
      {
        get
        {
          return typeComment.Value;
        }

        set
        {
          // Optional member, so null is accepted and clears the value.
          typeComment.SetValue(value, this);
        }
      }

      public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)where TNode : PyTypeComment where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref typeComment);
      }

      public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder)where TNode : PyTypeComment
      {
        typeComment.SetBuilder(builder, this);
      }

      public MemberProxy<PyTypeComment> GetTypeCommentSlot()
      {
        return CreateMemberProxy(this, v => ref v.typeComment);
      }

      public PyBlock Body
      {
        get
        {
          return body.Value;
        }

        set
        {
          body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this);
        }
      }

      public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref body);
      }

      public PyBlock.Builder GetBodyBuilder()
      {
        return this.GetBodyBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);
      }

      public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)where TNode : PyBlock
      {
        body.SetBuilder(builder, this);
      }

      public MemberProxy<PyBlock> GetBodySlot()
      {
        return CreateMemberProxy(this, v => ref v.body);
      }

      public PyElse Else
      {
        get
        {
          return @else.Value;
        }

        set
        {
          // Optional, like TypeComment, so null is allowed.
          @else.SetValue(value, this);
        }
      }

      public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)where TNode : PyElse where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref @else);
      }

      public PyElse.Builder GetElseBuilder()
      {
        return this.GetElseBuilder<PyElse, PyElse.Builder>(PyElse.Factory);
      }

      public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder)where TNode : PyElse
      {
        @else.SetBuilder(builder, this);
      }

      public MemberProxy<PyElse> GetElseSlot()
      {
        return CreateMemberProxy(this, v => ref v.@else);
      }

      protected override PyFor BuildImpl()
      {
        // With an origin, the node is copied, and the tracker token links the new node to the old
        // one. For each node member a nested builder, if set, is built first, and otherwise the
        // stored value is used. The target list is read through the holder's GetValue instead.
        if (Origin != null)
          return Origin.Copy(async, starTargets.GetValue(), backSlash, ((IBuilder<PyStarExprs>) (this.starExprs.Builder))?.Build() ?? starExprs.Value, ((IBuilder<PyTypeComment>) (this.typeComment.Builder))?.Build() ?? typeComment.Value, ((IBuilder<PyBlock>) (this.body.Builder))?.Build() ?? body.Value, ((IBuilder<PyElse>) (this.@else.Builder))?.Build() ?? @else.Value, CopyTrackerToken);
        try
        {
          // With no origin, a new node is made from the builder's members and its Comments.
          return PyEmit.Instance.For(starTargets.GetValue(), @async, backSlash, ((IBuilder<PyStarExprs>) (this.starExprs.Builder))?.Build() ?? starExprs.Value, ((IBuilder<PyTypeComment>) (this.typeComment.Builder))?.Build() ?? typeComment.Value, ((IBuilder<PyBlock>) (this.body.Builder))?.Build() ?? body.Value, ((IBuilder<PyElse>) (this.@else.Builder))?.Build() ?? @else.Value, Comments);
        }
        catch (ArgumentNullException e)
        {
          // A required member that was never set shows up as an ArgumentNullException from the
          // emitter. Here it becomes the builder's missing-member exception.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
