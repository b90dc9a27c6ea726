/*
 * Defines two syntax-tree nodes for a Dsx file: a record, which has fixed opening and closing
 * keywords around an ordered sequence of members, and a property, which is a named member of that
 * sequence. Each node checks its required members when built from parts, and lists its children as
 * numbered slots for traversal. Each also supplies a lazily created factory for error nodes and
 * builders, copy and replace operations that rebuild through the shared emitter, and a serializer
 * whose write order must match its read order. Each nested builder holds editable member values,
 * and its BuildImpl either copies the origin node or emits a new one.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Dsx.AST {
  using Tools = Zenletia.Common.Tools;
  // $[SECTION(IMPORTS)]
  // $[ENDSECTION(IMPORTS)]

  /// <summary>Element of an IBM Dsx file: Record</summary>
  [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Backwards compatibility")]
  public class DsxRecord : DsxCompound {
    // $[SECTION(DECLARATIVES: DsxRecord)]
    // $[ENDSECTION(DECLARATIVES: DsxRecord)]
    #region Members
    /// <summary>
    /// Begin <c>40 15</c>
    /// </summary>
    public readonly DsxKeyword Begin;
    /// <summary>
    /// DsRecord <c>DSRECORD</c>
    /// </summary>
    public readonly DsxKeyword DsRecord;
    /// <summary>
    /// Elements 
    /// </summary>
    public readonly Sequence<IDsxRecordMember> Elements;

    /// <summary>
    /// Content order in the sequence <c>Elements</c>
    /// </summary>
    public IEnumerable<IDsxRecordMember> Content => Elements;

    /// <summary>
    /// Access <c>DsxProperty</c> elements in the sequence <c>Elements</c>
    /// </summary>
    public IEnumerable<DsxProperty> Properties {
      // OfType filters lazily, so every enumeration walks Elements again and yields only
      // DsxProperty members, in their original order; sub-records and other member kinds are
      // skipped.
      get {
        return Elements.OfType<DsxProperty>();
      }
    }
    /// <summary>
    /// Access <c>DsxSubRecord</c> elements in the sequence <c>Elements</c>
    /// </summary>
    public IEnumerable<DsxSubRecord> SubRecords {
      get {
        // Filters the same sequence as Properties, so a caller that needs both kinds in document
        // order should enumerate Content instead of combining these two views.
        return Elements.OfType<DsxSubRecord>();
      }
    }
    /// <summary>
    /// End <c>40 16</c>
    /// </summary>
    public readonly DsxKeyword End;
    /// <summary>
    /// DsRecordEnd <c>DSRECORD END</c>
    /// </summary>
    public readonly DsxKeyword DsRecordEnd;
    #endregion
    #region Construction

    /// <summary>
    /// A constructor initializer cannot run statements, so validation runs inside the argument
    /// list: MemberValidation throws before any field is assigned and returns true otherwise, so
    /// begin passes through unchanged; the trailing 0 selects the protected overload that only
    /// assigns fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal DsxRecord(DsxKeyword begin, DsxKeyword dsRecord, Sequence<IDsxRecordMember> elements, DsxKeyword end, DsxKeyword dsRecordEnd)
      : this(DsxRecord.MemberValidation(begin, dsRecord, elements, end, dsRecordEnd) ? begin : null, dsRecord, elements, end, dsRecordEnd, 0) {
    }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(DsxKeyword begin, DsxKeyword dsRecord, Sequence<IDsxRecordMember> elements, DsxKeyword end, DsxKeyword dsRecordEnd) {
      // The chained conditional reports only the first null member in declaration order; for
      // example, if elements and end are both null, the exception names Elements.
      string paramName = begin is null ? nameof(Begin) : dsRecord is null ? nameof(DsRecord) : elements is null ? nameof(Elements) : end is null ? nameof(End) : dsRecordEnd is null ? nameof(DsRecordEnd) : null;
      if (paramName is not null)
        throw new System.ArgumentNullException(paramName, "DsxRecord must not contain null members.");
      return true;
    }
    // $[SECTION(ORIGINAL_CONSTRUCTOR: DsxRecord)]
    // $[ENDSECTION(ORIGINAL_CONSTRUCTOR: DsxRecord)]
    [ExcludeFromCodeCoverage]
    protected DsxRecord(DsxKeyword begin, DsxKeyword dsRecord, Sequence<IDsxRecordMember> elements, DsxKeyword end, DsxKeyword dsRecordEnd, int __filler) : base(0) {
      // This overload assigns without any null check; the serializer's CreateObject reaches it
      // directly, so deserialized records skip MemberValidation.
      Begin = begin;
      DsRecord = dsRecord;
      Elements = elements;
      End = end;
      DsRecordEnd = dsRecordEnd;
    }
    // $[SECTION(SECONDARY_CONSTRUCTOR: DsxRecord)]
    // $[ENDSECTION(SECONDARY_CONSTRUCTOR: DsxRecord)]
    [ExcludeFromCodeCoverage]
    internal DsxRecord(DsxKeyword begin, DsxKeyword dsRecord, Sequence<IDsxRecordMember> elements, DsxKeyword end, DsxKeyword dsRecordEnd, ref LocationInfo locationInfo)
      : this(ref locationInfo, DsxRecord.MemberValidation(begin, dsRecord, elements, end, dsRecordEnd) ? begin : null, dsRecord, elements, end, dsRecordEnd) {
    }
    /// <summary>
    /// Same field assignment as the filler overload, but it carries source location and tells the
    /// base the node is not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DsxRecord(ref LocationInfo locationInfo, DsxKeyword begin, DsxKeyword dsRecord, Sequence<IDsxRecordMember> elements, DsxKeyword end, DsxKeyword dsRecordEnd)
      : base(ref locationInfo, false) {
      Begin = begin;
      DsRecord = dsRecord;
      Elements = elements;
      End = end;
      DsRecordEnd = dsRecordEnd;
    }

    /// <summary>
    /// Leaves every member field null; the caller chooses the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DsxRecord(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    /// <summary>
    /// Builds an error node from raw text atoms; NodeFactory uses it when a record cannot be parsed
    /// into members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DsxRecord(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Location-only error node, with isError fixed to true, used by NodeFactory.CreateErrorNode;
    /// all members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DsxRecord(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected DsxRecord(PlainAtom node) : base(node) {
    }
    #endregion

    #region Attributes
    [ExcludeFromCodeCoverage]
    protected override int AstType => DsxConstants.Record;
    #endregion

    #region Traversing
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // The slot order Begin, DsRecord, Elements, End, DsRecordEnd matches the serializer's write
      // order and SlotCount; a new member needs matching changes here, in SlotCount,
      // WriteChildren, CreateObject, Replace and Copy.
      switch (index) {
        case 0: return slot.Fill(Begin);
        case 1: return slot.Fill(DsRecord);
        // The sequence fills the slot itself rather than being placed as a single child.
        case 2: return Elements.Fill(ref slot);
        case 3: return slot.Fill(End);
        case 4: return slot.Fill(DsRecordEnd);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }
    /// <summary>
    /// Must equal the number of non-default cases in GetSlot, or traversal would either miss
    /// members or reach the throwing default branch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;
    #endregion
    #region Factory
    /// <summary>
    /// Created on first access of Factory and then reused for the life of the process.
    /// </summary>
    static Factory<DsxRecord, Builder> factory;
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<DsxRecord, Builder> {
      /// <summary>
      /// Both CreateErrorNode overloads reach the error constructors, so the nodes they return have
      /// no keywords and no elements.
      /// </summary>
      protected override DsxRecord CreateErrorNode(ref LocationInfo location) {
        return new DsxRecord(ref location);
      }
      protected override DsxRecord CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) {
        return new DsxRecord(text);
      }
      public override Builder CreateBuilder(DsxRecord node) {
        return new Builder(node);
      }
    }
    [ExcludeFromCodeCoverage]
    public static new Factory<DsxRecord, Builder> Factory => factory ?? (factory = new NodeFactory());
    #endregion
    #region Staffing

    /// <summary>
    /// Creates a copy of this instance while it is possible to
    /// specify new node values for its members.
    /// </summary>
    /// <param name="elements">Node for the member <see cref="Elements"/>.</param>
    /// <param name="trackerTokenSource">A <see cref="ICopyTrackerTokenSource"/> instance for the copy operation.</param>
    /// <returns>A new node which is identical to this one except by the provided members.</returns>
    [ExcludeFromCodeCoverage]
    public DsxRecord Copy(Sequence<IDsxRecordMember> elements = default(Sequence<IDsxRecordMember>), ICopyTrackerTokenSource trackerTokenSource = null) {
      // Only Elements can be replaced; a null argument keeps the current sequence, and the four
      // keywords are always reused from this node.
      var copy = DsxEmit.Instance.CreateRecord(Begin, DsRecord, elements ?? Elements, End, DsRecordEnd);
      // Links the copy to this node through the optional token source before it is returned.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Every member, including the fixed keywords, goes through the replacer context, so a
      // replacement anywhere below this node produces a new record built through the emitter.
      return DsxEmit.Instance.CreateRecord(ctx.Apply(Begin), ctx.Apply(DsRecord), ctx.Apply(Elements), ctx.Apply(End), ctx.Apply(DsRecordEnd));
    }
    #endregion

    #region Serialization
    /// <summary> Node type identifier for serialization.</summary>
    public const string NodeName = "Record";
    /// <summary>
    /// The Serializer exposes this constant as its Key.
    /// </summary>
    private const long uniqueKey = 639276723401682757L;
    /// <summary>Serializer for class <c>DsxRecord</c>.</summary>
    [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
    internal class Serializer : Compound.CompoundSerializer<DsxRecord> {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(DsxRecord node, SerializerContext ctx) {
        // The write order must match the read order in CreateObject exactly, since the reader
        // consumes children positionally with casts.
        ctx.Write(node.Begin);
        ctx.Write(node.DsRecord);
        node.Elements.Serialize(ctx);
        ctx.Write(node.End);
        ctx.Write(node.DsRecordEnd);
      }
      protected override DsxRecord CreateObject(SerializerContext ctx) {
        // Arguments are evaluated left to right, so the reads happen in the same order as
        // WriteChildren; a mismatch would surface as an invalid cast.
        return new DsxRecord((DsxKeyword)ctx.Read(), (DsxKeyword)ctx.Read(), Zenletia.Common.AST.Sequence<IDsxRecordMember>.Read(ctx), (DsxKeyword)ctx.Read(), (DsxKeyword)ctx.Read(), 0);
      }
    }
    #endregion
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<DsxRecord> {
      #region Members
      Zenletia.Common.AST.Sequence<IDsxRecordMember> elements;
      SequenceBuilder<IDsxRecordMember> elementsBuilder;
      #endregion

      #region Construction
      /// <summary>
      /// With an origin, the builder starts from the origin's Elements; without one, elements stays
      /// null until it is set.
      /// </summary>
      public Builder(DsxRecord origin = null) : base(origin) {
        // $[SECTION(ORIGINAL_INIT: DsxRecord.Builder)]
        // $[ENDSECTION(ORIGINAL_INIT: DsxRecord.Builder)]
        if (origin is not null) {
          this.elements = origin.Elements;
        }
      }
      #endregion
      #region Attributes
      public override int TypeId => DsxConstants.Record;
      #endregion

  /// <summary>
  /// Content builder to perform mutations on <c>Elements</c>
  /// </summary>
  public SequenceBuilder<IDsxRecordMember> ElementsBuilder => elementsBuilder ??= CreateSequenceBuilder(elements);

      #region Sequence Members
      /// <summary>
      /// ElementsBuilder is created lazily from whatever elements holds at that moment, so editing
      /// it and assigning Elements are alternative ways to change the same member.
      /// </summary>
      public Zenletia.Common.AST.Sequence<IDsxRecordMember> Elements
      {
        get {
          return this.elements;
        }
        set
        {
          this.elements = value;
          SetModified();
          // Dropping the sequence builder makes the newly assigned sequence win, because BuildImpl
          // prefers a builder's output over the elements field.
          elementsBuilder = null;
        }
      }
      #endregion
      #region Building

      /// <summary>
      /// With an origin the result is a copy; if neither a builder nor a sequence was set, Copy
      /// receives null and keeps the origin's Elements.
      /// </summary>
      protected override DsxRecord BuildImpl() {
        if (this.Origin is not null) {
          return this.Origin.Copy(
            elementsBuilder?.Build() ?? elements,
            CopyTrackerToken
            );
        }
        try {
          // Only Elements and Comments are passed, so the emitter supplies the keywords; a null
          // element sequence surfaces as ArgumentNullException.
          return DsxEmit.Instance.Record(
            elementsBuilder?.Build() ?? elements,
            Comments);
        } catch (System.ArgumentNullException ex) {
          // The null-argument failure is rethrown as the builder's missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
      #endregion
    }
  }

  /// <summary>Element of an IBM Dsx file: Property</summary>
  [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Backwards compatibility")]
  public class DsxProperty : DsxCompound, IDsxRecordMember {
    // $[SECTION(DECLARATIVES: DsxProperty)]
    // $[ENDSECTION(DECLARATIVES: DsxProperty)]
    #region Members
    /// <summary>
    /// Name 
    /// </summary>
    public readonly DsxIdent Name;
    /// <summary>
    /// Terminator to content element
    /// </summary>
    public readonly Option<DsxTerminatorBlock> TerminatorBlock;
    /// <summary>
    /// True exactly when a terminator block is present; Value is independent of this flag.
    /// </summary>
    public bool IsMultiLine => TerminatorBlock.HasValue;
    /// <summary>
    /// Value 
    /// </summary>
    public readonly Option<DsxLiteral> Value;
    #endregion
    #region Construction

    [ExcludeFromCodeCoverage]
    internal DsxProperty(DsxIdent name, Option<DsxTerminatorBlock> terminatorBlock, Option<DsxLiteral> value)
      : this(DsxProperty.MemberValidation(name) ? name : null, terminatorBlock, value, 0) {
    }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(DsxIdent name) {
      // Only Name is validated; the terminator block and value are optional members.
      string paramName = name is null ? nameof(Name) : null;
      if (paramName is not null)
        throw new System.ArgumentNullException(paramName, "DsxProperty must not contain null members.");
      return true;
    }
    // $[SECTION(ORIGINAL_CONSTRUCTOR: DsxProperty)]
    // $[ENDSECTION(ORIGINAL_CONSTRUCTOR: DsxProperty)]
    [ExcludeFromCodeCoverage]
    protected DsxProperty(DsxIdent name, Option<DsxTerminatorBlock> terminatorBlock, Option<DsxLiteral> value, int __filler) : base(0) {
      // Assigns without validation; the serializer's CreateObject uses this overload.
      Name = name;
      TerminatorBlock = terminatorBlock;
      Value = value;
    }
    // $[SECTION(SECONDARY_CONSTRUCTOR: DsxProperty)]
    // $[ENDSECTION(SECONDARY_CONSTRUCTOR: DsxProperty)]
    [ExcludeFromCodeCoverage]
    internal DsxProperty(DsxIdent name, Option<DsxTerminatorBlock> terminatorBlock, Option<DsxLiteral> value, ref LocationInfo locationInfo)
      : this(ref locationInfo, DsxProperty.MemberValidation(name) ? name : null, terminatorBlock, value) {
    }
    [ExcludeFromCodeCoverage]
    protected DsxProperty(ref LocationInfo locationInfo, DsxIdent name, Option<DsxTerminatorBlock> terminatorBlock, Option<DsxLiteral> value)
      : base(ref locationInfo, false) {
      // Same assignments as the filler overload, with location recorded and the error flag false.
      Name = name;
      TerminatorBlock = terminatorBlock;
      Value = value;
    }

    [ExcludeFromCodeCoverage]
    protected DsxProperty(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected internal DsxProperty(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Error node with only location; every member stays at its default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DsxProperty(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected DsxProperty(PlainAtom node) : base(node) {
    }
    #endregion

    #region Attributes
    [ExcludeFromCodeCoverage]
    protected override int AstType => DsxConstants.Property;
    #endregion

    #region Traversing
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Slot order Name, TerminatorBlock, Value matches WriteChildren, CreateObject and SlotCount;
      // GetTerminatorBlockSlot relies on the terminator block being slot 1.
      switch (index) {
        case 0: return slot.Fill(Name);
        case 1: return TerminatorBlock.Fill(ref slot);
        case 2: return Value.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;
    #endregion
    #region Factory
    static Factory<DsxProperty, Builder> factory;
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<DsxProperty, Builder> {
      protected override DsxProperty CreateErrorNode(ref LocationInfo location) {
        return new DsxProperty(ref location);
      }
      protected override DsxProperty CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) {
        return new DsxProperty(text);
      }
      public override Builder CreateBuilder(DsxProperty node) {
        return new Builder(node);
      }
    }
    [ExcludeFromCodeCoverage]
    public static new Factory<DsxProperty, Builder> Factory => factory ?? (factory = new NodeFactory());
    #endregion
    #region Staffing

    /// <summary>
    /// Creates a copy of this instance while it is possible to
    /// specify new node values for its members.
    /// </summary>
    /// <param name="name">Node for the member <see cref="Name"/>.</param>
    /// <param name="terminatorBlock">Node for the member <see cref="TerminatorBlock"/>.</param>
    /// <param name="value">Node for the member <see cref="Value"/>.</param>
    /// <param name="trackerTokenSource">A <see cref="ICopyTrackerTokenSource"/> instance for the copy operation.</param>
    /// <returns>A new node which is identical to this one except by the provided members.</returns>
    [ExcludeFromCodeCoverage]
    public DsxProperty Copy(DsxIdent name = default(DsxIdent), Option<DsxTerminatorBlock>? terminatorBlock = null, Option<DsxLiteral>? value = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // Null arguments keep the current members, but any supplied Option replaces them even when
      // it is empty; for example, passing an empty terminatorBlock Option yields a copy whose
      // IsMultiLine is false.
      var copy = DsxEmit.Instance.CreateProperty(name is null ? Name : name, terminatorBlock ?? TerminatorBlock, value ?? Value);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Name and both optional members go through the replacer context before the property is
      // rebuilt by the emitter.
      return DsxEmit.Instance.CreateProperty(ctx.Apply(Name), ctx.Apply(TerminatorBlock), ctx.Apply(Value));
    }
    #endregion

    #region Serialization
    /// <summary> Node type identifier for serialization.</summary>
    public const string NodeName = "Property";
    /// <summary>
    /// The Serializer exposes this constant as its Key.
    /// </summary>
    private const long uniqueKey = 639276723401679980L;
    /// <summary>Serializer for class <c>DsxProperty</c>.</summary>
    [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
    internal class Serializer : Compound.CompoundSerializer<DsxProperty> {
      public override long Key { get { return uniqueKey; } }
      /// <summary>
      /// The options serialize themselves, so their presence is written along with any value;
      /// CreateObject must read them back in this order.
      /// </summary>
      protected override void WriteChildren(DsxProperty node, SerializerContext ctx) {
        ctx.Write(node.Name);
        node.TerminatorBlock.Serialize(ctx);
        node.Value.Serialize(ctx);
      }
      protected override DsxProperty CreateObject(SerializerContext ctx) {
        // Reads Name, then the terminator option, then the value option, matching WriteChildren,
        // and bypasses MemberValidation.
        return new DsxProperty((DsxIdent)ctx.Read(), Option<DsxTerminatorBlock>.Read(ctx), Option<DsxLiteral>.Read(ctx), 0);
      }
    }
    #endregion
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<DsxProperty> {
      #region Members
      DsxIdent name;
      /// <summary>
      /// Holds either a plain value or a nested builder for the terminator block; BuildImpl prefers
      /// the builder's output.
      /// </summary>
      BaseBuilder.Member<DsxTerminatorBlock> terminatorBlock;
      DsxLiteral value;
      #endregion

      #region Construction
      /// <summary>
      /// Absent options in the origin leave the matching fields at their defaults.
      /// </summary>
      public Builder(DsxProperty origin = null) : base(origin) {
        // $[SECTION(ORIGINAL_INIT: DsxProperty.Builder)]
        // $[ENDSECTION(ORIGINAL_INIT: DsxProperty.Builder)]
        if (origin is not null) {
          this.name = origin.Name;
          if (origin.TerminatorBlock.HasValue) {
            this.terminatorBlock.Value = origin.TerminatorBlock.Value;
          }
          if (origin.Value.HasValue) {
            this.value = origin.Value.Value;
          }
        }
      }
      #endregion
      #region Attributes
      public override int TypeId => DsxConstants.Property;
      #endregion

  /// <summary>
  /// Builder for the member <see cref="Name"/>.
  /// </summary>
  public DsxIdent Name
  {
    get {
      return name;
    }
    set
    {
      // Null is rejected only for builders with no origin; with an origin, a null name later makes
      // Copy keep the origin's Name.
      if (Origin is null && value is null)
        throw new System.ArgumentNullException(nameof(value), "Name value can't be null.");
      name = value;
      SetModified();
    }
  }

  /// <summary>
  /// Builder for the member <see cref="TerminatorBlock"/>.
  /// </summary>
  public DsxTerminatorBlock TerminatorBlock
  {
    get {
      return terminatorBlock.Value;
    }
    set
    {
      // Setting a value goes through the member wrapper rather than assigning a field, so the
      // builder stays in step with it.
      terminatorBlock.SetValue(value, this);
    }
  }

  /// <summary>
  /// Factory method for <see cref="TerminatorBlock"/> to access its builder.
  /// </summary>
  /// <param name="factory">Builder factory for type TNode.</param>
  public TBuilder GetTerminatorBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
    where TNode : DsxTerminatorBlock
    where TBuilder : BaseBuilder, IAstBuilder<TNode>
  {
    // Returns the nested builder for the terminator block, stored in the same member wrapper.
    return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DsxTerminatorBlock, TNode, TBuilder>(factory, ref terminatorBlock);
  }

  /// <summary>
  /// Sets a builder for the member <see cref="TerminatorBlock"/>.
  /// </summary>
  /// <param name="builder">Builder for type TNode.</param>
  public void SetTerminatorBlockBuilder<TNode>(IAstBuilder<TNode> builder)
    where TNode : DsxTerminatorBlock
  {
    terminatorBlock.SetBuilder(builder, this);
  }

  /// <summary>
  /// Proxy for slot #1.
  /// </summary>
  public MemberProxy<DsxTerminatorBlock> GetTerminatorBlockSlot()
  {
    // The proxy gives by-reference access to the terminator member.
    return CreateMemberProxy(this, _n => ref _n.terminatorBlock);
  }

      /// <summary>
      /// Builder for the member <see cref="Value"/>.
      /// </summary>
  public DsxLiteral Value
  {
    get {
      return this.value;
    }
    set
    {
      // No null check is made here, unlike Name.
      this.value = value;
      SetModified();
    }
  }
      #region Building

      /// <summary>
      /// With an origin, a null name keeps the origin's Name in Copy; the terminator and value are
      /// always wrapped in Options, so they always replace the origin's.
      /// </summary>
      protected override DsxProperty BuildImpl() {
        if (this.Origin is not null) {
          return this.Origin.Copy(
            name,
            Option.New(terminatorBlock.Builder?.Build() ?? terminatorBlock.Value),
            (Option<DsxLiteral>)value,
            CopyTrackerToken
            );
        }
        try {
          // Without an origin, the emitter receives the raw members; a missing name surfaces as
          // ArgumentNullException.
          return DsxEmit.Instance.Property(
            name,
            terminatorBlock.Builder?.Build() ?? terminatorBlock.Value,
            value);
        } catch (System.ArgumentNullException ex) {
          // The null-argument failure is rethrown as the builder's missing-member exception.
          throw GetMissingMemberException(ex);
        }
      }
      #endregion
    }
  }
}
