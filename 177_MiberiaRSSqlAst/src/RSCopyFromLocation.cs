/*
 * An immutable syntax node for a COPY statement: a target name, an optional column list, a
 * location given as either a literal or a name, and a sequence of copy options, along with the two
 * keyword tokens. Public constructors validate the required members and then hand off to protected
 * ones that store them. GetSlot exposes the six members by index in the same order the Serializer
 * writes and reads them. A node is never changed in place: Copy, Replace or a Builder produce a
 * new one. A Builder seeded from an existing node builds through Copy, while a fresh Builder
 * builds through RSEmit.Instance.CopyFromLocation.
 */
namespace Miberia.RS.Sql.Ast {
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.ComponentModel.Composition;
  using System.Runtime.CompilerServices;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  using Miberia.Assessment.AssessmentMode.Attributes;

  /// <summary>
  ///   <para>Represents a CopyFromLocation.</para>
  /// </summary>
  [GrammarElement("COPY TABLE", true, false)]
  public class RSCopyFromLocation : Miberia.AnsiSql.AST.SqlStat, IRSAst {

    // Fields
    /// <summary>
    ///   <para>Gets the Copy_.</para>
    /// </summary>
    public readonly Miberia.AnsiSql.AST.SqlKeyword Copy_;

    /// <summary>
    ///   <para>Gets the TargetName.</para>
    /// </summary>
    public readonly Miberia.AnsiSql.AST.SqlName TargetName;

    /// <summary>
    ///   <para>Gets the Columns.</para>
    /// </summary>
    public readonly Option<RSCopyColumnList> Columns;

    /// <summary>
    ///   <para>Gets the From.</para>
    /// </summary>
    public readonly Miberia.AnsiSql.AST.SqlKeyword From;

    /// <summary>
    ///   <para>Gets the Location.</para>
    /// </summary>
    public readonly Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> Location;

    /// <summary>
    ///   <para>Gets the sequence CopyOptions.</para>
    /// </summary>
    public readonly Sequence<IRSCopyOption> CopyOptions;
    /// <summary>
    ///   <para>Gets the syntax element name for RSCopyFromLocation.</para>
    /// </summary>
    public const string NodeName = "CopyFromLocation";

    /// <summary>
    /// Set once by the static constructor from RSLanguageServices.InitToken; every instance
    /// constructor reads it and discards the value.
    /// </summary>
    private static readonly Nil InitToken;

    /// <summary>
    ///   <para>Gets the factory associated to RSCopyFromLocation.</para>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<RSCopyFromLocation, Builder> Factory {
      get {
        // Created on first access and cached in the static factory field declared further down.
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Validation runs inside the this(...) argument list, so a null member throws before any field
    /// is stored; MemberValidation either throws or returns true, so the conditional always passes
    /// copy_ on. The trailing 0 selects the filler overload, which takes no location info.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSCopyFromLocation(Miberia.AnsiSql.AST.SqlKeyword copy_, Miberia.AnsiSql.AST.SqlName targetName, Option<RSCopyColumnList> columns, Miberia.AnsiSql.AST.SqlKeyword from, Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> location, Sequence<IRSCopyOption> copyOptions)
        : this(MemberValidation(copy_, targetName, from, location, copyOptions) ? copy_ : null, targetName, columns, from, location, copyOptions, 0) {
    }
    
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword copy_, Miberia.AnsiSql.AST.SqlName targetName, Miberia.AnsiSql.AST.SqlKeyword from, Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> location, Sequence<IRSCopyOption> copyOptions) {
      // Members are checked in field order, and only the first null one is named; for example,
      // with copy_ set but targetName and from both null, the exception names "TargetName".
      // Columns is not checked because it is an Option, and Location counts as missing when its
      // Value is null.
      string token = copy_ == null ? "Copy_" : targetName == null ? "TargetName" : from == null ? "From" : location.Value == null ? "Location" : copyOptions == null ? "CopyOptions" : null;
      if (token != null) {
        throw new System.ArgumentNullException(token, "RSCopyFromLocation must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// __filler only gives this constructor a distinct signature from the validating one. It stores
    /// the members without checks and is what the Serializer calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSCopyFromLocation(Miberia.AnsiSql.AST.SqlKeyword copy_, Miberia.AnsiSql.AST.SqlName targetName, Option<RSCopyColumnList> columns, Miberia.AnsiSql.AST.SqlKeyword from, Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> location, Sequence<IRSCopyOption> copyOptions, int __filler)
        : base(0) {
      _ = InitToken;
      this.Copy_ = copy_;
      this.TargetName = targetName;
      this.Columns = columns;
      this.From = from;
      this.Location = location;
      this.CopyOptions = copyOptions;
    }

    /// <summary>
    /// Same validation as the overload above, but the node also records the given source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSCopyFromLocation(Miberia.AnsiSql.AST.SqlKeyword copy_, Miberia.AnsiSql.AST.SqlName targetName, Option<RSCopyColumnList> columns, Miberia.AnsiSql.AST.SqlKeyword from, Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> location, Sequence<IRSCopyOption> copyOptions, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(copy_, targetName, from, location, copyOptions) ? copy_ : null, targetName, columns, from, location, copyOptions) {
    }

    /// <summary>
    /// Stores the members unchecked after the base records locationInfo as a non-error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSCopyFromLocation(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword copy_, Miberia.AnsiSql.AST.SqlName targetName, Option<RSCopyColumnList> columns, Miberia.AnsiSql.AST.SqlKeyword from, Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> location, Sequence<IRSCopyOption> copyOptions)
        : base(ref locationInfo, false) {
      _ = InitToken;
      this.Copy_ = copy_;
      this.TargetName = targetName;
      this.Columns = columns;
      this.From = from;
      this.Location = location;
      this.CopyOptions = copyOptions;
    }

    /// <summary>
    /// Leaves every member at its default, so the node carries only a location and the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSCopyFromLocation(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {
      _ = InitToken;
    }

    /// <summary>
    /// Used by NodeFactory for error nodes built from raw text; no members are assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSCopyFromLocation(Sequence<PlainAtom> text)
        : base(text) {
      _ = InitToken;
    }

    /// <summary>
    /// Always builds an error node from a location alone; NodeFactory uses it for
    /// CreateErrorNode(ref location).
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSCopyFromLocation(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected RSCopyFromLocation(PlainAtom node)
        : base(node) {
      _ = InitToken;
    }

    // Overrides
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return RSConstants.CopyFromLocation; } }

    /// <summary>
    /// Index order matches the constructor parameters and the Serializer order. The Option, Choice
    /// and Sequence members fill the slot through their own Fill, which handles an absent or empty
    /// value. Any index outside 0 to 5 throws, and SlotCount must stay equal to the number of
    /// cases.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
      case 0: return slot.Fill(this.Copy_);
      case 1: return slot.Fill(this.TargetName);
      case 2: return this.Columns.Fill(ref slot);
      case 3: return slot.Fill(this.From);
      case 4: return this.Location.Fill(ref slot);
      case 5: return this.CopyOptions.Fill(ref slot);
      default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 6; } }

    
    /// <summary>
    /// The Copy_ and From keywords are always reused from this node. A null or default argument
    /// keeps the current member, so a default Choice (Kind None) keeps Location. Columns is a
    /// nullable Option, so passing an empty Option clears the column list, while passing null keeps
    /// it. The new node is registered with TrackCopy before it is returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCopyFromLocation Copy(Miberia.AnsiSql.AST.SqlName targetName = null, Option<RSCopyColumnList>? columns = null, Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> location = new Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName>(), Sequence<IRSCopyOption> copyOptions = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var copy = RSEmit.Instance.CreateCopyFromLocation(this.Copy_, targetName ?? this.TargetName, columns.HasValue ? columns.Value : this.Columns, this.From, location.Kind != ChoiceKind.None ? location : this.Location, copyOptions ?? this.CopyOptions);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Every member, the keywords included, is passed through ctx.Apply, and the results are
    /// rebuilt into a new node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return RSEmit.Instance.CreateCopyFromLocation(ctx.Apply(this.Copy_), ctx.Apply(this.TargetName), ctx.Apply(this.Columns), ctx.Apply(this.From), ctx.Apply<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName>(this.Location), ctx.Apply(this.CopyOptions));
    }
    
    /// <summary>
    /// Backing cache for the Factory property.
    /// </summary>
    private static NodeFactory factory;
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<RSCopyFromLocation, Builder> {
      protected override RSCopyFromLocation CreateErrorNode(ref LocationInfo location) {
        return new RSCopyFromLocation(ref location);
      }
      protected override RSCopyFromLocation CreateErrorNode(Sequence<PlainAtom> text) {
        return new RSCopyFromLocation(text);
      }
      public override Builder CreateBuilder(RSCopyFromLocation node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Returned as Serializer.Key to identify this node type's serialized form.
    /// </summary>
    private const long uniqueKey = 639276723832737932L;

    /// <summary>
    ///   <para>Provides serialization methods for RSCopyFromLocation.</para>
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<RSCopyFromLocation> {
      
      // Properties
      public override long Key { get { return RSCopyFromLocation.uniqueKey; } }

      // Methods
      protected override void WriteChildren(RSCopyFromLocation node, SerializerContext ctx) {
        // This write order must match the read order in CreateObject: keyword, name, option,
        // keyword, choice, sequence.
        ctx.Write(node.Copy_);
        ctx.Write(node.TargetName);
        node.Columns.Serialize(ctx);
        ctx.Write(node.From);
        node.Location.Serialize(ctx);
        node.CopyOptions.Serialize(ctx);
      }

      protected override RSCopyFromLocation CreateObject(SerializerContext ctx) {
        // Reads the members back in write order and uses the filler constructor, so no null
        // validation runs on deserialized data.
        return new RSCopyFromLocation((Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), (Miberia.AnsiSql.AST.SqlName) ctx.Read(), Option<RSCopyColumnList>.Read(ctx), (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName>.Read(ctx), Sequence<IRSCopyOption>.Read(ctx), 0);
      }
    }

    /// <summary>
    ///   <para> Represents a builder for nodes of the RSCopyFromLocation class.</para>
    /// </summary>
  	[ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSCopyFromLocation> {
      
      // Fields
      Member<Miberia.AnsiSql.AST.SqlName> targetName;
      /// <summary>
      /// Holds either a direct value or a child builder; an origin's Columns Option is unwrapped
      /// into it.
      /// </summary>
      Member<RSCopyColumnList> columns;
      /// <summary>
      /// Current Location value; locationBuilder is created from it on demand and dropped when
      /// Location is set.
      /// </summary>
      Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> location;
      
      /// <summary>
      /// Built lazily by LocationBuilder; when present, BuildImpl uses its result instead of the
      /// stored value.
      /// </summary>
      ChoiceBuilder<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> locationBuilder;
      Sequence<IRSCopyOption> copyOptions;
      
      /// <summary>
      /// Built lazily by CopyOptionsBuilder; when present, BuildImpl uses its result instead of the
      /// copyOptions field.
      /// </summary>
      SequenceBuilder<IRSCopyOption> copyOptionsBuilder;

      // Constructors
      public Builder(RSCopyFromLocation origin = null)
          : base(origin) {
        // Copy_ and From are not captured here: with an origin they come back through Copy, and a
        // fresh build does not pass them to emit.
        if (origin != null) {
          this.targetName.Value = origin.TargetName;
          // An empty Option leaves the member unset.
          if (origin.Columns.HasValue) {
            this.columns.Value = origin.Columns.Value;
          }
          this.location = origin.Location;
          this.copyOptions = origin.CopyOptions;
        }
      }

      // Properties
      public override int TypeId { get { return RSConstants.CopyFromLocation; } }
      
      public Miberia.AnsiSql.AST.SqlName TargetName {
        get {
          return this.targetName.Value;
        }
        set {
          // A null is rejected at once instead of at build time.
          this.targetName.SetValue(value ?? throw new System.ArgumentNullException("value", "TargetName value can't be null."), this);
        }
      }

      public TBuilder GetTargetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode: Miberia.AnsiSql.AST.SqlName
          where TBuilder: BaseBuilder, IAstBuilder<TNode> {
        // Passes the field by ref so that the child builder returned is also stored in the
        // targetName member.
        return ((BaseBuilder.IBaseBuilder) this).GetBuilder(factory, ref this.targetName);
      }

      public void SetTargetNameBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode: Miberia.AnsiSql.AST.SqlName {
        this.targetName.SetBuilder(builder, this);
      }

      public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetTargetNameSlot() {
        // The proxy reaches the member through a ref-returning lambda, so it reads and writes this
        // builder's field directly.
        return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, (Builder builder) => ref builder.targetName);
      }
      
      public RSCopyColumnList Columns {
        get {
          return this.columns.Value;
        }
        set {
          // Unlike TargetName, null is accepted here because the column list is optional.
          this.columns.SetValue(value, this);
        }
      }

      public TBuilder GetColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode: RSCopyColumnList
          where TBuilder: BaseBuilder, IAstBuilder<TNode> {
        return ((BaseBuilder.IBaseBuilder) this).GetBuilder(factory, ref this.columns);
      }

      public RSCopyColumnList.Builder GetColumnsBuilder() {
        return GetColumnsBuilder<RSCopyColumnList, RSCopyColumnList.Builder>(RSCopyColumnList.Factory);
      }

      public void SetColumnsBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode: RSCopyColumnList {
        this.columns.SetBuilder(builder, this);
      }

      public MemberProxy<RSCopyColumnList> GetColumnsSlot() {
        return CreateMemberProxy<Builder, RSCopyColumnList>(this, (Builder builder) => ref builder.columns);
      }
      
      public ChoiceBuilder<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> LocationBuilder {
        get {
          // Created on first access, seeded with whatever Location holds at that moment.
          return this.locationBuilder ?? (this.locationBuilder = CreateChoiceBuilder(this.location));
        }
      }

      public Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> Location {
        get {
          return this.location;
        }
        set {
          // An empty choice is rejected only for a fresh builder; with an origin it is accepted
          // and passed on to Copy.
          if (this.Origin == null && value.Value == null) {
            throw new System.ArgumentNullException("value", "Location value can't be null.");
          }
          this.location = value;
          SetModified();
          // Drops any existing choice builder so a later build uses the value just set rather than
          // that builder's result.
          this.locationBuilder = null;
        }
      }
      public SequenceBuilder<IRSCopyOption> CopyOptionsBuilder {
        get {
          // Created on first access, seeded with the current CopyOptions sequence.
          return this.copyOptionsBuilder ?? (this.copyOptionsBuilder = CreateSequenceBuilder(this.copyOptions));
        }
      }
      public Sequence<IRSCopyOption> CopyOptions {
        get {
          return this.copyOptions;
        }
        set {
          // No null check: with an origin, a null makes Copy keep the origin's options.
          this.copyOptions = value;
          SetModified();
          this.copyOptionsBuilder = null;
        }
      }
            
      // Methods
      protected override RSCopyFromLocation BuildImpl() {
        // With an origin, each member prefers its child builder's result, then a value set on this
        // builder, then the origin's value, and the new node is made through Copy so the copy
        // tracker token is applied.
        if (this.Origin != null) {
          var origin = this.Origin;
          var targetName = this.targetName.GetValue() ?? origin.TargetName;
          var columns = Option.New(this.columns.Builder?.Build() ?? this.columns.Value);
          // A built Location is written back to the location field, so the Location getter
          // reflects it afterwards.
          var location = this.locationBuilder != null ? (this.location = ((BaseBuilder<Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName>>) this.locationBuilder).Build()) : this.location;
          var copyOptions = ((BaseBuilder<Sequence<IRSCopyOption>>) this.copyOptionsBuilder)?.Build() ?? this.copyOptions;
          return origin.Copy(targetName, columns, location, copyOptions, this.CopyTrackerToken);
        }
        // Without an origin, the members go straight to the emitter, which does not take the
        // keywords; note that it takes location before columns and also receives the builder's
        // Comments.
        try {
          var emit = RSEmit.Instance;
          var targetName = this.targetName.GetValue();
          var location = this.locationBuilder != null ? (this.location = ((BaseBuilder<Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName>>) this.locationBuilder).Build()) : this.location;
          var columns = this.columns.Builder?.Build() ?? this.columns.Value;
          var copyOptions = ((BaseBuilder<Sequence<IRSCopyOption>>) this.copyOptionsBuilder)?.Build() ?? this.copyOptions;
          return emit.CopyFromLocation(targetName, location, columns, copyOptions, this.Comments);
        } catch (ArgumentNullException e) {
          // An ArgumentNullException for a missing required member is rethrown in the form
          // produced by GetMissingMemberException.
          throw this.GetMissingMemberException(e);
        }
      }
    }

    /// <summary>
    /// Returns the shared RSLanguageServices instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return RSLanguageServices.Instance; } }

    /// <summary>
    /// Runs before any instance exists, so the InitToken reads in the constructors always find it
    /// assigned.
    /// </summary>
    static RSCopyFromLocation() {
      InitToken = RSLanguageServices.InitToken;
    }
  }
}
