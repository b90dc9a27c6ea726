/*
 * Models a Python try statement with except clauses as an immutable node that holds the try
 * keyword, the colon, the body block, a sequence of except clauses, and optional else and finally
 * parts. The public constructors check the four required members and then store all six. Other
 * constructors make error nodes from a location or from raw text. The slots expose the members in
 * one fixed order, and the serializer writes them in that same order. Copy, Replace and the nested
 * Builder all produce new nodes through the shared emitter instead of changing this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Python.AST {
using System.ComponentModel.Composition;

public class PyTryExcepts : PyTry {
  public readonly PyKeyword Try;
  public readonly PyPunctuator Colon;
  public readonly PyBlock Body;
  /// <summary>
  /// Required: the validating constructors reject a null sequence.
  /// </summary>
  public readonly Sequence<PyExcept> Excepts;
  /// <summary>
  /// Else and Finally are Options and are never null-checked, so a missing clause is an empty
  /// Option rather than null.
  /// </summary>
  public readonly Option<PyElse> Else;
  public readonly Option<PyFinally> Finally;
    public const string NodeName = "TryExcepts";
    private static Factory440 factory;
    /// <summary>
    /// Returned as the serializer's Key, so that written data can be matched back to this node
    /// type.
    /// </summary>
    private const long uniqueKey = 638309936253312150L;
    /// <summary>
    /// The node's name is taken from its Body; it is null when there is no Body.
    /// </summary>
    public override string GetName() => Body?.GetName();
    [ExcludeFromCodeCoverage]
    internal PyTryExcepts(PyKeyword @try, PyPunctuator colon, PyBlock body, Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally)
      : this(MemberValidation(@try, colon, body, excepts) ? @try : default(PyKeyword), colon, body, excepts, @else, @finally, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(PyKeyword @try, PyPunctuator colon, PyBlock body, Sequence<PyExcept> excepts) {
      // Checks the members in the order Try, Colon, Body, Excepts and reports only the first null
      // one. For example, if both colon and body are null, the exception names "Colon".
      var message = @try == null ? "Try" : colon == null ? "Colon" : body == null ? "Body" : excepts == null ? "Excepts" : null;
      if (message != null) throw new ArgumentNullException(message, "PyTryExcepts must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected PyTryExcepts(PyKeyword @try, PyPunctuator colon, PyBlock body, Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally, int __filler) : base(0) {
      this.Try = @try;
      this.Colon = colon;
      this.Body = body;
      this.Excepts = excepts;
      this.Else = @else;
      this.Finally = @finally;
    }
    [ExcludeFromCodeCoverage]
    internal PyTryExcepts(PyKeyword @try, PyPunctuator colon, PyBlock body, Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(@try, colon, body, excepts) ? @try : default(PyKeyword), colon, body, excepts, @else, @finally) { }
    [ExcludeFromCodeCoverage]
    protected PyTryExcepts(ref LocationInfo locationInfo, PyKeyword @try, PyPunctuator colon, PyBlock body, Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally) : base(ref locationInfo, false) {
      this.Try = @try;
      this.Colon = colon;
      this.Body = body;
      this.Excepts = excepts;
      this.Else = @else;
      this.Finally = @finally;
    }
    [ExcludeFromCodeCoverage]
    protected PyTryExcepts(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }
    [ExcludeFromCodeCoverage]
    protected internal PyTryExcepts(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal PyTryExcepts(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected PyTryExcepts(PlainAtom node) : base(node) { }
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.TryExcepts;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch(index) {
        case 0: return slot.Fill(Try);
        case 1: return slot.Fill(Colon);
        case 2: return slot.Fill(Body);
        case 3: return Excepts.Fill(ref slot);
        case 4: return Else.Fill(ref slot);
        case 5: return Finally.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;
    [ExcludeFromCodeCoverage]
    public static Factory<PyTryExcepts, Builder> Factory { get => factory ?? (factory = new Factory440()); }
    [ExcludeFromCodeCoverage]
    public PyTryExcepts Copy(PyBlock body = null, Sequence<PyExcept> excepts = null, Option<PyElse>? @else = null, Option<PyFinally>? @finally = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      var newNode = PyEmit.Instance.CreateTryExcepts(this.Try, this.Colon, body ?? this.Body, excepts ?? this.Excepts, @else.HasValue ? @else.Value : this.Else, @finally.HasValue ? @finally.Value : this.Finally);
      TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      // Runs each member through the replacer context and rebuilds the node from the results, so
      // replacements reach every child, including the tokens.
      return PyEmit.Instance.CreateTryExcepts(ctx.Apply(this.Try), ctx.Apply(this.Colon), ctx.Apply(this.Body), ctx.Apply(this.Excepts), ctx.Apply(this.Else), ctx.Apply(this.Finally));
    }
    [ExcludeFromCodeCoverage]
    private class Factory440 : Factory<PyTryExcepts, Builder> {
      protected override PyTryExcepts CreateErrorNode(ref LocationInfo location) => new PyTryExcepts(ref location);
      protected override PyTryExcepts CreateErrorNode(Sequence<PlainAtom> text) => new PyTryExcepts(text);
      public override Builder CreateBuilder(PyTryExcepts node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyTryExcepts> {
      public override long Key => uniqueKey;
      /// <summary>
      /// The write order must match the read order in CreateObject exactly, or members would be
      /// read into the wrong positions.
      /// </summary>
      protected override void WriteChildren(PyTryExcepts node, Zenletia.Common.Serialization.SerializerContext ctx) {
        ctx.Write(node.Try);
        ctx.Write(node.Colon);
        ctx.Write(node.Body);
        node.Excepts.Serialize(ctx);
        node.Else.Serialize(ctx);
        node.Finally.Serialize(ctx);
      }
      protected override PyTryExcepts CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        // Goes through the non-validating constructor, so null members in the data are not
        // rejected at this point.
        return new PyTryExcepts((PyKeyword)ctx.Read(), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), Sequence<PyExcept>.Read(ctx), Option<PyElse>.Read(ctx), Option<PyFinally>.Read(ctx), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyTryExcepts> {
      private Member<PyBlock> body;
      private Sequence<PyExcept> excepts;
      private Member<PyElse> @else;
      private Member<PyFinally> @finally;
      /// <summary>
      /// Else and Finally are copied only when the origin has them, so an absent clause leaves the
      /// builder member empty.
      /// </summary>
      public Builder(PyTryExcepts origin = null) : base(origin) {
        if (origin != null) {
          body.Value = origin.Body;
          excepts = origin.Excepts;
          if (origin.Else.HasValue) this.@else.Value = origin.Else.Value;
          if (origin.Finally.HasValue) this.@finally.Value = origin.Finally.Value;
        }
      }
      public override int TypeId => PyConstants.TryExcepts;
      public PyBlock Body {
        get => body.Value;
        // Null is rejected at once, because Body is required when the node is built.
        set => body.SetValue((value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null.")), this);
      }
      public TBuilder GetBodyBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<PyBlock, TNode, TBuilder>(factory, ref body);
      public PyBlock.Builder GetBodyBuilder () => GetBodyBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);
      public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock => this.body.SetBuilder(builder, this);
      public MemberProxy<PyBlock> GetBodySlot() => CreateMemberProxy<Builder, PyBlock>(this, (Builder builder) => ref builder.body);
      private SequenceBuilder<PyExcept> exceptsBuilder;
      /// <summary>
      /// Created lazily from whatever sequence is stored at the time of first access.
      /// </summary>
      public SequenceBuilder<PyExcept> ExceptsBuilder => exceptsBuilder ?? (exceptsBuilder = CreateSequenceBuilder(excepts));
      public Sequence<PyExcept> Excepts {
        get => excepts;
        // Dropping exceptsBuilder keeps a stale sequence builder from overriding the newly
        // assigned sequence when Build runs.
        set { excepts = value; SetModified(); exceptsBuilder = null; }
      }
      public PyElse Else {
        get => @else.Value;
        set => @else.SetValue(value, this);
      }
      public TBuilder GetElseBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : PyElse where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<PyElse, TNode, TBuilder>(factory, ref @else);
      public PyElse.Builder GetElseBuilder () => GetElseBuilder<PyElse, PyElse.Builder>(PyElse.Factory);
      public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyElse => this.@else.SetBuilder(builder, this);
      public MemberProxy<PyElse> GetElseSlot() => CreateMemberProxy<Builder, PyElse>(this, (Builder builder) => ref builder.@else);
      public PyFinally Finally {
        get => @finally.Value;
        set => @finally.SetValue(value, this);
      }
      public TBuilder GetFinallyBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : PyFinally where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<PyFinally, TNode, TBuilder>(factory, ref @finally);
      public PyFinally.Builder GetFinallyBuilder () => GetFinallyBuilder<PyFinally, PyFinally.Builder>(PyFinally.Factory);
      public void SetFinallyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFinally => this.@finally.SetBuilder(builder, this);
      public MemberProxy<PyFinally> GetFinallySlot() => CreateMemberProxy<Builder, PyFinally>(this, (Builder builder) => ref builder.@finally);
      /// <summary>
      /// For each member, the result of its child builder is used when one exists; otherwise the
      /// stored value is used.
      /// </summary>
      protected override PyTryExcepts BuildImpl() {
        // With an origin, Copy keeps the origin's Try and Colon tokens and passes the tracker
        // token so the copy can be traced back.
        if (Origin != null)
          return Origin.Copy(body.Builder?.Build() ?? body.Value, exceptsBuilder?.Build() ?? excepts, @else.Builder?.Build() ?? @else.Value, @finally.Builder?.Build() ?? @finally.Value, CopyTrackerToken);
        // Without an origin, a fresh node is made with the builder's comments. A null required
        // member surfaces as ArgumentNullException and is rethrown as a missing-member error.
        try {
          return PyEmit.Instance.TryExcepts(body.Builder?.Build() ?? body.Value, exceptsBuilder?.Build() ?? excepts, @else.Builder?.Build() ?? @else.Value, @finally.Builder?.Build() ?? @finally.Value, this.Comments);
        } catch(ArgumentNullException ex) { throw GetMissingMemberException(ex); }
      }
    }
  }
}
