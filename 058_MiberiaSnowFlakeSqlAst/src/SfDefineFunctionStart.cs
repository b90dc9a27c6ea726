/*
 * Defines the syntax tree node for the opening of a function definition that starts with a Define
 * keyword. The node holds Define, a sequence of start options kept by the base class, and a
 * Function keyword. Public construction goes through the internal constructors, which check for
 * nulls and then chain to protected ones that only assign fields. The serializer, copy, replace
 * and builder paths all handle the three children in the same order: Define, Options, Function.
 * The builder edits only the options sequence and reuses Define and Function from its origin node.
 */
namespace Miberia.SnowFlake.Sql.Ast {
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using static Zenletia.Common.AST.Compound;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;

  public class SfDefineFunctionStart : SqlFunctionDefinitionStart {
    [FirstAttribute]
    public readonly SfKeyword Define;
    [AfterAttribute("Options")]
    public readonly SqlKeyword Function;

    public const string NodeName = "DefineFunctionStart";

    /// <summary>
    /// Validates before delegating: MemberValidation either throws or returns true, so the
    /// conditional always passes define through unchanged to the four-argument constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfDefineFunctionStart(
        SfKeyword define,
        Sequence<SqlStartOption> options,
        SqlKeyword function)
        : this(
            MemberValidation(define, options, function) ? define : default,
            options,
            function,
            default(int)) { }

    /// <summary>
    /// Reports only the first null member, checked in the order Define, Options, Function; for
    /// example, null options with a null function throws with parameter name "Options".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        SfKeyword define,
        Sequence<SqlStartOption> options,
        SqlKeyword function) {
      var name =
          define == null
          ? "Define"
          : options == null
          ? "Options"
          : function == null
          ? "Function"
          : default(string);

      if (name != null) {
        throw new System.ArgumentNullException(name, "SfDefineFunctionStart must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// The unused int parameter only gives this overload a signature distinct from the internal
    /// three-argument one, so callers such as the serializer can build a node without the null
    /// check; options goes to the base, which exposes it as Options.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfDefineFunctionStart(
        SfKeyword define,
        Sequence<SqlStartOption> options,
        SqlKeyword function,
        int __filler)
        : base(options, 0) {
      // Reading the static InitToken makes sure SfLanguageServices.InitToken has been read before
      // any field of this node is set.
      _ = InitToken;
      Define = define;
      Function = function;
    }

    [ExcludeFromCodeCoverage]
    internal SfDefineFunctionStart(
        SfKeyword define,
        Sequence<SqlStartOption> options,
        SqlKeyword function,
        ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(define, options, function) ? define : default,
            options,
            function) { }

    /// <summary>
    /// Same as the filler constructor, but also records source location; the base receives both the
    /// location and the options.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfDefineFunctionStart(
        ref LocationInfo locationInfo,
        SfKeyword define,
        Sequence<SqlStartOption> options,
        SqlKeyword function)
        : base(
            ref locationInfo,
            options) {
      _ = InitToken;
      Define = define;
      Function = function;
    }

    [ExcludeFromCodeCoverage]
    protected SfDefineFunctionStart(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal SfDefineFunctionStart(Sequence<PlainAtom> text)
        : base(text) {
      _ = InitToken;
    }

    /// <summary>
    /// Builds an error node at the given location, passing true as the base's isError flag; Define
    /// and Function stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfDefineFunctionStart(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfDefineFunctionStart(PlainAtom node)
        : base(node) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.DefineFunctionStart;

    /// <summary>
    /// Each index maps to one child, and the index order must match SlotCount and the serializer's
    /// write order; index 1 hands the whole options sequence to its own Fill, and any index outside
    /// 0 to 2 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0: return slot.Fill(Define);
        case 1: return Options.Fill(ref slot);
        case 2: return slot.Fill(Function);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfDefineFunctionStart, Builder> {
      protected override SfDefineFunctionStart CreateErrorNode(ref LocationInfo location) =>
          new SfDefineFunctionStart(ref location);

      protected override SfDefineFunctionStart CreateErrorNode(Sequence<PlainAtom> text) =>
          new SfDefineFunctionStart(text);

      public override Builder CreateBuilder(SfDefineFunctionStart node) => new Builder(node);
    }

    /// <summary>
    /// The factory is created on first access and cached in the static field below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SfDefineFunctionStart, Builder> Factory =>
        factory ?? (factory = new NodeFactory());

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfDefineFunctionStart> {
      public override long Key => uniqueKey;

      /// <summary>
      /// Children are written in slot order, and CreateObject must read them back in exactly this
      /// order.
      /// </summary>
      protected override void WriteChildren(SfDefineFunctionStart node, SerializerContext ctx) {
        ctx.Write(node.Define);
        node.Options.Serialize(ctx);
        ctx.Write(node.Function);
      }

      /// <summary>
      /// Uses the filler constructor, so a deserialized node does not go through the null check.
      /// </summary>
      protected override SfDefineFunctionStart CreateObject(SerializerContext ctx) =>
          new SfDefineFunctionStart(
              (SfKeyword)ctx.Read(),
              Sequence<SqlStartOption>.Read(ctx),
              (SqlKeyword)ctx.Read(), default(int));
    }

    /// <summary>
    /// Lets code that only knows the base definition-start type copy with new options through the
    /// typed Copy below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SqlFunctionDefinitionStart CopyFunctionDefinitionStart(
        Sequence<SqlStartOption> options,
        ICopyTrackerTokenSource trackerTokenSource) =>
        Copy(options, trackerTokenSource);

    /// <summary>
    /// A null options argument keeps the current Options; Define and Function are always reused,
    /// and TrackCopy links the new node to this one through the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfDefineFunctionStart Copy(
        Sequence<SqlStartOption> options = null,
        ICopyTrackerTokenSource trackerTokenSource = null) {
      var emit = SfEmit.Instance.CreateDefineFunctionStart(
          Define,
          options ?? Options,
          Function
        );
      TrackCopy(emit, trackerTokenSource);
      return emit;
    }

    /// <summary>
    /// Runs the replacer context over each of the three children and emits a fresh node from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        SfEmit.Instance.CreateDefineFunctionStart(
            ctx.Apply(Define),
            ctx.Apply(Options),
            ctx.Apply(Function)
          );

    private const long uniqueKey = 639314067891455713L;

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => SfLanguageServices.Instance;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfDefineFunctionStart> {
      private Sequence<SqlStartOption> options;
      private SequenceBuilder<SqlStartOption> optionsBuilder;

      /// <summary>
      /// With an origin, the builder starts from that node's options so an unedited build
      /// reproduces it.
      /// </summary>
      public Builder(SfDefineFunctionStart origin = null)
          : base(origin) {
        if (origin != null) {
          options = origin.Options;
        }
      }

      public override int TypeId => SfConstants.DefineFunctionStart;

      /// <summary>
      /// Created on demand from the current options value and kept until Options is assigned again.
      /// </summary>
      public SequenceBuilder<SqlStartOption> OptionsBuilder =>
          optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));
      public Sequence<SqlStartOption> Options {
        get => options;
        // Dropping the sequence builder makes the assigned value win; otherwise BuildImpl would
        // prefer the stale builder's output.
        set {
          options = value;
          SetModified();
          optionsBuilder = null;
        }
      }

      protected override SfDefineFunctionStart BuildImpl() {
        // An edited origin is copied with only the options replaced, carrying the builder's
        // copy-tracker token.
        if (Origin != null) {
          return Origin.Copy(optionsBuilder?.Build() ?? options, CopyTrackerToken);
        }

        // Without an origin, only options and comments are supplied; a null member surfaces as
        // ArgumentNullException and is rethrown as the builder's missing-member exception.
        try {
          return SfEmit.Instance.DefineFunctionStart(
              optionsBuilder?.Build() ?? options,
              Comments);
        } catch (System.ArgumentNullException e) {
          throw GetMissingMemberException(e);
        }
      }
    }

    private static readonly Nil InitToken = SfLanguageServices.InitToken;
  }
}
