/*
 * Defines the syntax tree node for the opening of a procedure definition that starts with a Define
 * keyword. Unlike the function form, the node keeps its start options in its own StartOptions
 * field instead of passing them to the base class. Internal constructors check all three members
 * for null and then chain to protected constructors that only assign fields, while error
 * constructors leave the members unset. Slots, serialization, copy and replace all visit the
 * children as Define, StartOptions, Procedure, and the builder edits only StartOptions.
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

  public class SfDefineProcedureStart : SqlProcedureStart {
    public readonly SfKeyword Define;
    public readonly Sequence<SqlStartOption> StartOptions;
    public readonly SqlKeyword Procedure;

    public const string NodeName = "DefineProcedureStart";

    /// <summary>
    /// MemberValidation throws on a null member and otherwise returns true, so define reaches the
    /// four-argument constructor unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfDefineProcedureStart(
        SfKeyword define,
        Sequence<SqlStartOption> startOptions,
        SqlKeyword procedure)
        : this(
            MemberValidation(define, startOptions, procedure) ? define : default,
            startOptions,
            procedure,
            default(int)) { }

    /// <summary>
    /// Only the first null member is named, checked as Define, StartOptions, Procedure; a null
    /// define with a null procedure throws with parameter name "Define".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        SfKeyword define,
        Sequence<SqlStartOption> startOptions,
        SqlKeyword procedure) {
      var name =
          define == null
          ? "Define"
          : startOptions == null
          ? "StartOptions"
          : procedure == null
          ? "Procedure"
          : default(string);

      if (name != null) {
        throw new System.ArgumentNullException(name, "SfDefineProcedureStart must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// The int parameter is never read; it separates this overload from the validating one so the
    /// serializer can skip validation, and the base gets only 0, since StartOptions is stored here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfDefineProcedureStart(
        SfKeyword define,
        Sequence<SqlStartOption> startOptions,
        SqlKeyword procedure,
        int __filler)
        : base(0) {
      // Reading the static InitToken makes sure SfLanguageServices.InitToken has been read before
      // the fields are assigned.
      _ = InitToken;
      Define = define;
      StartOptions = startOptions;
      Procedure = procedure;
    }

    [ExcludeFromCodeCoverage]
    internal SfDefineProcedureStart(
        SfKeyword define,
        Sequence<SqlStartOption> startOptions,
        SqlKeyword procedure,
        ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(define, startOptions, procedure) ? define : default,
            startOptions,
            procedure) { }

    /// <summary>
    /// Passes false to the same base overload the error constructors call with an isError flag, so
    /// this located node is built as a normal node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfDefineProcedureStart(
        ref LocationInfo locationInfo,
        SfKeyword define,
        Sequence<SqlStartOption> startOptions,
        SqlKeyword procedure)
        : base(
            ref locationInfo,
            false) {
      _ = InitToken;
      Define = define;
      StartOptions = startOptions;
      Procedure = procedure;
    }

    [ExcludeFromCodeCoverage]
    protected SfDefineProcedureStart(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal SfDefineProcedureStart(Sequence<PlainAtom> text)
        : base(text) {
      _ = InitToken;
    }

    /// <summary>
    /// Error node at a location: the base receives true for isError, and Define, StartOptions and
    /// Procedure remain null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfDefineProcedureStart(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfDefineProcedureStart(PlainAtom node)
        : base(node) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.DefineProcedureStart;

    /// <summary>
    /// Index 1 delegates to the StartOptions sequence, so the whole list fills one slot; indexes 0
    /// to 2 match SlotCount and the serializer order, and any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0: return slot.Fill(Define);
        case 1: return StartOptions.Fill(ref slot);
        case 2: return slot.Fill(Procedure);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfDefineProcedureStart, Builder> {
      protected override SfDefineProcedureStart CreateErrorNode(ref LocationInfo location) =>
          new SfDefineProcedureStart(ref location);

      protected override SfDefineProcedureStart CreateErrorNode(Sequence<PlainAtom> text) =>
          new SfDefineProcedureStart(text);

      public override Builder CreateBuilder(SfDefineProcedureStart node) => new Builder(node);
    }

    /// <summary>
    /// Lazily creates the factory on first access and caches it in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SfDefineProcedureStart, Builder> Factory =>
        factory ?? (factory = new NodeFactory());

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfDefineProcedureStart> {
      public override long Key => uniqueKey;

      /// <summary>
      /// The order written here is the order CreateObject reads back, so both must change together.
      /// </summary>
      protected override void WriteChildren(SfDefineProcedureStart node, SerializerContext ctx) {
        ctx.Write(node.Define);
        node.StartOptions.Serialize(ctx);
        ctx.Write(node.Procedure);
      }

      /// <summary>
      /// Rebuilds through the filler constructor, bypassing the null check.
      /// </summary>
      protected override SfDefineProcedureStart CreateObject(SerializerContext ctx) =>
          new SfDefineProcedureStart(
              (SfKeyword)ctx.Read(),
              Sequence<SqlStartOption>.Read(ctx),
              (SqlKeyword)ctx.Read(), default(int));
    }

    /// <summary>
    /// A null startOptions keeps the current list; Define and Procedure are reused, and TrackCopy
    /// records the new node as a copy of this one through the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfDefineProcedureStart Copy(
        Sequence<SqlStartOption> startOptions = null,
        ICopyTrackerTokenSource trackerTokenSource = null) {
      var emit = SfEmit.Instance.CreateDefineProcedureStart(
          Define,
          startOptions ?? StartOptions,
          Procedure
        );
      TrackCopy(emit, trackerTokenSource);
      return emit;
    }

    /// <summary>
    /// Each child goes through the replacer context before a new node is emitted from the three
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        SfEmit.Instance.CreateDefineProcedureStart(
            ctx.Apply(Define),
            ctx.Apply(StartOptions),
            ctx.Apply(Procedure)
          );

    private const long uniqueKey = 639314067891458806L;

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => SfLanguageServices.Instance;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfDefineProcedureStart> {
      private Sequence<SqlStartOption> startOptions;
      private SequenceBuilder<SqlStartOption> startOptionsBuilder;

      /// <summary>
      /// Starting from an origin's StartOptions means building without edits yields the same list.
      /// </summary>
      public Builder(SfDefineProcedureStart origin = null)
          : base(origin) {
        if (origin != null) {
          startOptions = origin.StartOptions;
        }
      }

      public override int TypeId => SfConstants.DefineProcedureStart;

      /// <summary>
      /// The sequence builder is made from the current StartOptions on first access and reused
      /// until StartOptions is reassigned.
      /// </summary>
      public SequenceBuilder<SqlStartOption> StartOptionsBuilder =>
          startOptionsBuilder ?? (startOptionsBuilder = CreateSequenceBuilder(startOptions));
      public Sequence<SqlStartOption> StartOptions {
        get => startOptions;
        // Clearing the sequence builder lets the assigned list take effect, since BuildImpl
        // prefers a builder's output when one exists.
        set {
          startOptions = value;
          SetModified();
          startOptionsBuilder = null;
        }
      }

      protected override SfDefineProcedureStart BuildImpl() {
        // For an edited origin, only StartOptions changes in the copy, and the builder's
        // copy-tracker token is passed along.
        if (Origin != null) {
          return Origin.Copy(startOptionsBuilder?.Build() ?? startOptions, CopyTrackerToken);
        }

        // A new node gets only the start options and comments; an ArgumentNullException from a
        // missing member is rethrown through GetMissingMemberException.
        try {
          return SfEmit.Instance.DefineProcedureStart(
              startOptionsBuilder?.Build() ?? startOptions,
              Comments);
        } catch (System.ArgumentNullException e) {
          throw GetMissingMemberException(e);
        }
      }
    }

    private static readonly Nil InitToken = SfLanguageServices.InitToken;
  }
}
