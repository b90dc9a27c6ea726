/*
 * Defines the syntax-tree node for a Python for statement (with optional async, type comment and
 * else parts) and the machinery to create, copy, rewrite, serialize and incrementally build it.
 * PyFor holds nine readonly children, and GetSlot, Replace, the Serializer and the Builder all
 * handle them in the same order: Async, For, StarTargets, In, StarExprs, Colon, TypeComment, Body,
 * Else. The internal constructors run MemberValidation before storing anything. Copy and
 * Builder.BuildImpl produce new nodes through PyEmit.Instance instead of mutating the existing
 * one.
 */
using System;

using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST {
  /// <summary>
  /// Abstract base for compound statements; it only forwards each constructor form to PyStat.
  /// </summary>
  public abstract class PyCompoundStat : PyStat {
    public const string NodeName = "CompoundStat";

    /// <summary>
    /// The int parameter only selects this overload; its value is ignored and 0 is passed upward.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyCompoundStat (int __filler) : base(0) {}

    [ExcludeFromCodeCoverage]
    protected PyCompoundStat (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected PyCompoundStat (Sequence<PlainAtom> text) : base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected PyCompoundStat (ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected PyCompoundStat (PlainAtom node) : base(node) {
    }
  }

  /// <summary>
  /// The six non-Option members are required, and the three Option members may be empty.
  /// </summary>
  public class PyFor : PyCompoundStat {
    public readonly Option<PyAsync> Async;
    public readonly PyKeyword For;
    public readonly PyStarTargets StarTargets;
    public readonly PyKeyword In;
    public readonly PyStarExprs StarExprs;
    public readonly PyPunctuator Colon;
    public readonly Option<PyTypeComment> TypeComment;
    public readonly PyBlock Body;
    public readonly Option<PyElse> Else;

    public const string NodeName = "For";
    /// <summary>
    /// Cached NodeFactory, created on first read of the Factory property.
    /// </summary>
    static NodeFactory factory;
    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    const long uniqueKey = 637834768861800138L;

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, PyStarExprs starExprs, PyPunctuator colon, PyBlock body) {
      // Checks the required members in declaration order, so the first null one found is reported.
      // A null keyword is reported under NodeName ("For"), not under its own parameter name.
      var nullArg = @for == null ? NodeName :
        starTargets == null ? "StarTargets" :
        @in == null ? "In" :
        starExprs == null ? "StarExprs" :
        colon == null ? "Colon" :
        body == null ? "Body" : (string)null;
      // MemberValidation never returns false; it either throws here or returns true.
      if (nullArg != null) throw new ArgumentNullException(nullArg, $"PyFor must not contain null members.");
      return true;
    }

    [ExcludeFromCodeCoverage]
    internal PyFor(Option<PyAsync> @async, PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, PyStarExprs starExprs, PyPunctuator colon, Option<PyTypeComment> typeComment, PyBlock body, Option<PyElse> @else) : this(MemberValidation(@for, starTargets, @in, starExprs, colon, body) ? @async : default, @for, starTargets, @in, starExprs, colon, typeComment, body, @else, 0) { }

    /// <summary>
    /// Same as the constructor above, but it also records a source location and marks the node as
    /// not an error (isError false in the target constructor).
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyFor(Option<PyAsync> @async, PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, PyStarExprs starExprs, PyPunctuator colon, Option<PyTypeComment> typeComment, PyBlock body, Option<PyElse> @else, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@for, starTargets, @in, starExprs, colon, body) ? @async : default, @for, starTargets, @in, starExprs, colon, typeComment, body, @else) { }

    /// <summary>
    /// This constructor and the one below do no null checks. Only the internal constructors
    /// validate, and the Serializer calls this one directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyFor (Option<PyAsync> @async, PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, PyStarExprs starExprs, PyPunctuator colon, Option<PyTypeComment> typeComment, PyBlock body, Option<PyElse> @else, int __filler) : base(0) {
      Async =  @async;
      For =  @for;
      StarTargets =  starTargets;
      In =  @in;
      StarExprs =  starExprs;
      Colon =  colon;
      TypeComment =  typeComment;
      Body =  body;
      Else =  @else;
    }

    [ExcludeFromCodeCoverage]
    protected PyFor (ref LocationInfo locationInfo, Option<PyAsync> @async, PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, PyStarExprs starExprs, PyPunctuator colon, Option<PyTypeComment> typeComment, PyBlock body, Option<PyElse> @else) : base(ref locationInfo, false) {
      Async =  @async;
      For =  @for;
      StarTargets =  starTargets;
      In =  @in;
      StarExprs =  starExprs;
      Colon =  colon;
      TypeComment =  typeComment;
      Body =  body;
      Else =  @else;
    }

    /// <summary>
    /// Creates a node with no children; callers choose whether it is flagged as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyFor (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected internal PyFor (Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Used by NodeFactory for error nodes. It always passes isError true and leaves every member
    /// unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PyFor (ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected PyFor (PlainAtom node) : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.For;

    /// <summary>
    /// The slot index is the child's position in the fixed member order. Options fill the slot
    /// through their own Fill, so an empty Async, TypeComment or Else still takes up an index. Any
    /// index outside 0 to 8 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot (int index, ref Slot slot) {
      switch (index) {
        case 0: return Async.Fill(ref slot);
        case 1: return slot.Fill(For);
        case 2: return slot.Fill(StarTargets);
        case 3: return slot.Fill(In);
        case 4: return slot.Fill(StarExprs);
        case 5: return slot.Fill(Colon);
        case 6: return TypeComment.Fill(ref slot);
        case 7: return slot.Fill(Body);
        case 8: return Else.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must match the number of cases in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 9;

    [ExcludeFromCodeCoverage]
    public static Factory<PyFor, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Arguments left null keep this node's values. The For and In keywords and the Colon
    /// punctuator are always reused. For async, null keeps the current Async, true creates a fresh
    /// PyAsync, and false removes it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyFor Copy (
      Boolean? async = null,
      PyStarTargets starTargets = null,
      PyStarExprs starExprs = null,
      Option<PyTypeComment>? typeComment = null,
      PyBlock body = null,
      Option<PyElse>? @else = null,
      ICopyTrackerTokenSource trackerTokenSource = null
    ) {
      // Passing an explicit empty Option for typeComment or @else clears that part, while null
      // keeps it. For example, Copy(@else: Option.Empty) gives a loop without an else clause.
      var node = PyEmit.Instance.CreateFor(async: async.HasValue ? async.Value ? PyEmit.Instance.Async() : (Option<PyAsync>)Option.Empty : Async, @for: For, starTargets: starTargets ?? StarTargets, @in: In, starExprs: starExprs ?? StarExprs, colon: Colon, typeComment: typeComment ?? TypeComment, body: body ?? Body, @else: @else ?? Else);
      // Records the new node as a copy of this one, using the optional token source.
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    /// <summary>
    /// Runs the replacer context over all nine children in slot order and creates a new node from
    /// the results, so token children can be replaced here, unlike in Copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateFor(
      ctx.Apply(Async),
      ctx.Apply(For),
      ctx.Apply(StarTargets),
      ctx.Apply(In),
      ctx.Apply(StarExprs),
      ctx.Apply(Colon),
      ctx.Apply(TypeComment),
      ctx.Apply(Body),
      ctx.Apply(Else)
    );

    /// <summary>
    /// Connects the generic factory to PyFor's error-node constructors and its Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<PyFor, Builder> {
      protected override PyFor CreateErrorNode(ref LocationInfo location) => new PyFor(ref location);
      protected override PyFor CreateErrorNode(Sequence<PlainAtom> text) => new PyFor(text);
      public override Builder CreateBuilder(PyFor node) => new Builder(node);
    }

    /// <summary>
    /// Exported as an ISerializerDelegate so it can be found through composition. The uniqueKey
    /// identifies PyFor data in serialized output.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyFor> {
      public override long Key => uniqueKey;

      /// <summary>
      /// The write order must match the read order in CreateObject exactly; Options write through
      /// their own Serialize.
      /// </summary>
      protected override void WriteChildren(PyFor node, SerializerContext ctx) {
        node.Async.Serialize(ctx);
        ctx.Write(node.For);
        ctx.Write(node.StarTargets);
        ctx.Write(node.In);
        ctx.Write(node.StarExprs);
        ctx.Write(node.Colon);
        node.TypeComment.Serialize(ctx);
        ctx.Write(node.Body);
        node.Else.Serialize(ctx);
      }

      protected override PyFor CreateObject(SerializerContext ctx) {
        // Reads the children in the same order they were written and uses the filler constructor,
        // so deserialized nodes skip MemberValidation.
        var node = new PyFor(Option<PyAsync>.Read(ctx), (PyKeyword)ctx.Read(), (PyStarTargets)ctx.Read(), (PyKeyword)ctx.Read(), (PyStarExprs)ctx.Read(), (PyPunctuator)ctx.Read(), Option<PyTypeComment>.Read(ctx), (PyBlock)ctx.Read(), Option<PyElse>.Read(ctx), 0);
        return node;
      }
    }

    /// <summary>
    /// Collects changes as members or as nested builders and produces a new node in BuildImpl.
    /// Keyword and colon tokens have no setters here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyFor> {
      /// <summary>
      /// A null value means "keep the origin's Async" when building from an origin.
      /// </summary>
      Boolean? async;
      Member<PyStarTargets> starTargets;
      Member<PyStarExprs> starExprs;
      Member<PyTypeComment> typeComment;
      Member<PyBlock> body;
      Member<PyElse> @else;

      public Builder (PyFor origin = null) : base(origin) {
        if (origin != null) {
          // Only stores true when the origin has Async. Otherwise the value stays null, which
          // BuildImpl treats as unchanged.
          if (origin.Async.HasValue) this.async = origin.Async.HasValue;
          this.starTargets.Value = origin.StarTargets;
          this.starExprs.Value = origin.StarExprs;
          // Optional parts are copied only when present, so an absent TypeComment or Else leaves
          // its member unset.
          if (origin.TypeComment.HasValue) this.typeComment.Value = origin.TypeComment.Value;
          this.body.Value = origin.Body;
          if (origin.Else.HasValue) this.@else.Value = origin.Else.Value;
        }
      }

      public override int TypeId => PyConstants.For;

      public Boolean? @Async {
        get => async;
        set {
          this.async = value;
          SetModified();
        }
      }

      public PyStarTargets StarTargets {
        get => starTargets.Value;
        // Required members reject null when set, unlike TypeComment and Else below.
        set => starTargets.SetValue(value ?? throw new ArgumentNullException("value", "StarTargets value can't be null."), this);
      }
      public TBuilder GetStarTargetsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarTargets where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<PyStarTargets, TNode, TBuilder>(factory, ref starTargets);
      public void SetStarTargetsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarTargets => starTargets.SetBuilder(builder, this);
      public MemberProxy<PyStarTargets> GetStarTargetsSlot()
        => CreateMemberProxy(this, static (Builder builder) => ref builder.starTargets);

      public PyStarExprs StarExprs {
        get => starExprs.Value;
        set => starExprs.SetValue(value ?? throw new ArgumentNullException("value", "StarExprs value can't be null."), this);
      }
      public TBuilder GetStarExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarExprs where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<PyStarExprs, TNode, TBuilder>(factory, ref starExprs);
      public PyStarExprs.Builder GetStarExprsBuilder() => GetStarExprsBuilder<PyStarExprs, PyStarExprs.Builder>(PyStarExprs.Factory);
      public void SetStarExprsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarExprs => starExprs.SetBuilder(builder, this);
      public MemberProxy<PyStarExprs> GetStarExprsSlot()
        => CreateMemberProxy(this, static (Builder builder) => ref builder.starExprs);

      public PyTypeComment TypeComment {
        get => typeComment.Value;
        // No null check, in contrast to StarTargets, StarExprs and Body.
        set => typeComment.SetValue(value, this);
      }
      public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTypeComment where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<PyTypeComment, TNode, TBuilder>(factory, ref typeComment);
      public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTypeComment => typeComment.SetBuilder(builder, this);
      public MemberProxy<PyTypeComment> GetTypeCommentSlot()
        => CreateMemberProxy(this, static (Builder builder) => ref builder.typeComment);

      public PyBlock Body {
        get => body.Value;
        set => body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this);
      }
      public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<PyBlock, TNode, TBuilder>(factory, ref body);
      public PyBlock.Builder GetBodyBuilder() => GetBodyBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);
      public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock => body.SetBuilder(builder, this);
      public MemberProxy<PyBlock> GetBodySlot()
        => CreateMemberProxy(this, static (Builder builder) => ref builder.body);

      public PyElse Else {
        get => @else.Value;
        set => @else.SetValue(value, this);
      }
      public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyElse where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<PyElse, TNode, TBuilder>(factory, ref @else);
      public PyElse.Builder GetElseBuilder() => GetElseBuilder<PyElse, PyElse.Builder>(PyElse.Factory);
      public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyElse => @else.SetBuilder(builder, this);
      public MemberProxy<PyElse> GetElseSlot()
        => CreateMemberProxy(this, static (Builder builder) => ref builder.@else);

      /// <summary>
      /// For StarExprs, TypeComment, Body and Else, a nested builder, if one was set, takes
      /// precedence over the stored value.
      /// </summary>
      protected override PyFor BuildImpl() {
        // With an origin, Copy reuses the origin's tokens and keeps any member left null.
        // Null-member exceptions from this path are not converted.
        if (Origin != null) return Origin.Copy(@async, starTargets.GetValue(), starExprs.Builder?.Build() ?? starExprs.Value, typeComment.Builder?.Build() ?? typeComment.Value, body.Builder?.Build() ?? body.Value, @else.Builder?.Build() ?? @else.Value, CopyTrackerToken);
        else try {
          // Without an origin the node is emitted fresh, and the builder's Comments are passed
          // along as well.
          return PyEmit.Instance.For(starTargets.GetValue(), @async, starExprs.Builder?.Build() ?? starExprs.Value, typeComment.Builder?.Build() ?? typeComment.Value, body.Builder?.Build() ?? body.Value, @else.Builder?.Build() ?? @else.Value, Comments);
        }
        catch (ArgumentNullException e) {
          // A null required member from a fresh build is rethrown as the builder's missing-member
          // exception.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
