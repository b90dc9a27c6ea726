/*
 * Represents a daily-frequency node in the InfPc syntax tree. It has three optional literal
 * children: hours, minutes and run-once. Such a node is made by the constructors, the nested
 * Builder, Copy, Replace, the binary Serializer, or ReadFrom from an XML element with HOURS,
 * MINUTES and RUNONCE attributes, and WriteTo writes that same element form back out. Slot access
 * and binary serialization visit the children in the fixed order Hours, Minutes, RunOnce, so
 * GetSlot, WriteChildren and CreateObject must keep that order in step.
 */
#pragma warning disable CS1591
#pragma warning disable CS0108
#nullable disable
namespace Snowflake.SnowConvert.InfPc.AST {

  using Zenletia.Common.AST;
  using System.Diagnostics.CodeAnalysis;

  public class InfPcDailyFrequency : InfPcCompound {
    /// <summary>
    /// An empty Option marks an absent child; WriteTo then omits its attribute, and ReadFrom
    /// produces Empty when the attribute is missing.
    /// </summary>
    public readonly Option<InfPcLiteral> Hours;
    public readonly Option<InfPcLiteral> Minutes;
    public readonly Option<InfPcLiteral> RunOnce;

    [ExcludeFromCodeCoverage]
    static bool MemberValidation() {
      var __nullRef = (string)null;
      return true
        ? __nullRef != null ? throw new System.ArgumentNullException(__nullRef, "InfPcDailyFrequency must not contain null members.") : true
        : true;
    }
    // Added: the forms InfPcEmit creates this node with (not in the first commit).
    internal InfPcDailyFrequency(Option<InfPcLiteral> hours, Option<InfPcLiteral> minutes, Option<InfPcLiteral> runOnce) : this(hours, minutes, runOnce, 0) { }
    /// <summary>
    /// Moves the location to the front so the ref-taking constructor is chosen, which hands it to
    /// the base with the error flag false.
    /// </summary>
    internal InfPcDailyFrequency(Option<InfPcLiteral> hours, Option<InfPcLiteral> minutes, Option<InfPcLiteral> runOnce, Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, hours, minutes, runOnce) { }

    /// <summary>
    /// The int parameter only tells this overload apart from the LocationInfo one; callers pass the
    /// literal 0, so nodes built this way get base(0) instead of a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcDailyFrequency(Option<InfPcLiteral> hours, Option<InfPcLiteral> minutes, Option<InfPcLiteral> runOnce, int __filler) : base(0) {
      Hours = hours;
      Minutes = minutes;
      RunOnce = runOnce;
    }

    [ExcludeFromCodeCoverage]
    protected InfPcDailyFrequency(ref LocationInfo locationInfo, Option<InfPcLiteral> hours, Option<InfPcLiteral> minutes, Option<InfPcLiteral> runOnce) : base(ref locationInfo, false) {
      Hours = hours;
      Minutes = minutes;
      RunOnce = runOnce;
    }

    /// <summary>
    /// The remaining constructors build nodes with no children; the location-only and text forms
    /// are the ones NodeFactory uses for error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcDailyFrequency(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal InfPcDailyFrequency(Sequence<PlainAtom> text) : base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected internal InfPcDailyFrequency(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected InfPcDailyFrequency(PlainAtom node) : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return InfPcConstants.DailyFrequency; } }
    /// <summary>
    /// Maps index 0, 1 and 2 to Hours, Minutes and RunOnce, and throws ArgumentException for any
    /// other index, so it must agree with SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0: return Hours.Fill(ref slot);
        case 1: return Minutes.Fill(ref slot);
        case 2: return RunOnce.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    public const string NodeName = "DailyFrequency";
    /// <summary>
    /// The factory is created on first access and cached in the static field below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<InfPcDailyFrequency, InfPcDailyFrequency.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<InfPcDailyFrequency, InfPcDailyFrequency.Builder> {
      [ExcludeFromCodeCoverage]
      protected override InfPcDailyFrequency CreateErrorNode(ref LocationInfo location) {
        return new InfPcDailyFrequency(ref location);
      }

      [ExcludeFromCodeCoverage]
      protected override InfPcDailyFrequency CreateErrorNode(Sequence<PlainAtom> text) {
        return new InfPcDailyFrequency(text);
      }

      [ExcludeFromCodeCoverage]
      public override Builder CreateBuilder(InfPcDailyFrequency node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Returned as the serializer's Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723730742854L;
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so a composition container can discover it
    /// without a direct reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<InfPcDailyFrequency> {
      [ExcludeFromCodeCoverage]
      public override long Key { get { return uniqueKey; } }
      [ExcludeFromCodeCoverage]
      protected override void WriteChildren(InfPcDailyFrequency node, Zenletia.Common.Serialization.SerializerContext ctx) {
        node.Hours.Serialize(ctx);
        node.Minutes.Serialize(ctx);
        node.RunOnce.Serialize(ctx);
      }
      /// <summary>
      /// Reads the three Options in the order WriteChildren wrote them and passes 0, so
      /// deserialized nodes carry no location.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override InfPcDailyFrequency CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
        return new InfPcDailyFrequency(Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// A parameter left null keeps the current child, while an explicit Option, even Empty,
    /// replaces it; for example Copy(minutes: Option&lt;InfPcLiteral&gt;.Empty) clears Minutes and
    /// keeps Hours and RunOnce. The result comes from InfPcEmit, and TrackCopy then records it
    /// against this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InfPcDailyFrequency Copy(Option<InfPcLiteral>? hours = null,
               Option<InfPcLiteral>? minutes = null,
               Option<InfPcLiteral>? runOnce = null,
               Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
      var result = InfPcEmit.Instance.CreateDailyFrequency(
        hours.HasValue ? hours.Value : Hours,
        minutes.HasValue ? minutes.Value : Minutes,
        runOnce.HasValue ? runOnce.Value : RunOnce
      );
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Applies the replacer context to each child in slot order and builds a fresh node from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      return InfPcEmit.Instance.CreateDailyFrequency(
        ctx.Apply(Hours),
        ctx.Apply(Minutes),
        ctx.Apply(RunOnce)
      );
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<InfPcDailyFrequency> {
      /// <summary>
      /// When an origin is given, copies only its present children into the member slots and leaves
      /// absent ones at their default.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public Builder(InfPcDailyFrequency origin = null) : base(origin) {
        if (origin != null) {
          if (origin.Hours.HasValue) {hours.Value = origin.Hours.Value;}
          if (origin.Minutes.HasValue) {minutes.Value = origin.Minutes.Value;}
          if (origin.RunOnce.HasValue) {runOnce.Value = origin.RunOnce.Value;}
        }
      }

      public override int TypeId { get { return InfPcConstants.DailyFrequency; } }

      /// <summary>
      /// Each member holds either a plain value or a child builder; BuildImpl prefers the child
      /// builder's output when one is set.
      /// </summary>
      private BaseBuilder.Member<InfPcLiteral> hours;
      public InfPcLiteral Hours {
        get { return hours.Value; }
        [System.Diagnostics.DebuggerStepThrough]
        set { hours.SetValue(value, this); }
      }
      /// <summary>
      /// Returns a child builder obtained through the factory and stores it in the hours slot, so
      /// the later Build uses it.
      /// </summary>
      public TBuilder GetHoursBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref hours);
      }
      [System.Diagnostics.DebuggerStepThrough]
      public void SetHoursBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
        hours.SetBuilder(builder, this);
      }
      /// <summary>
      /// Returns a proxy that reaches the hours member by reference, so edits through it change
      /// this builder.
      /// </summary>
      public MemberProxy<InfPcLiteral> GetHoursSlot() {
        return CreateMemberProxy(this, static x => ref x.hours);
      }

      private BaseBuilder.Member<InfPcLiteral> minutes;
      public InfPcLiteral Minutes {
        get { return minutes.Value; }
        [System.Diagnostics.DebuggerStepThrough]
        set { minutes.SetValue(value, this); }
      }
      public TBuilder GetMinutesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref minutes);
      }
      [System.Diagnostics.DebuggerStepThrough]
      public void SetMinutesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
        minutes.SetBuilder(builder, this);
      }
      public MemberProxy<InfPcLiteral> GetMinutesSlot() {
        return CreateMemberProxy(this, static x => ref x.minutes);
      }

      private BaseBuilder.Member<InfPcLiteral> runOnce;
      public InfPcLiteral RunOnce {
        get { return runOnce.Value; }
        [System.Diagnostics.DebuggerStepThrough]
        set { runOnce.SetValue(value, this); }
      }
      public TBuilder GetRunOnceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref runOnce);
      }
      [System.Diagnostics.DebuggerStepThrough]
      public void SetRunOnceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
        runOnce.SetBuilder(builder, this);
      }
      public MemberProxy<InfPcLiteral> GetRunOnceSlot() {
        return CreateMemberProxy(this, static x => ref x.runOnce);
      }


      /// <summary>
      /// With an origin, every child is passed to Copy wrapped in Option.New, so each one is
      /// replaced by the builder's current state. Without an origin, the values go to
      /// InfPcEmit.DailyFrequency instead.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override InfPcDailyFrequency BuildImpl() {
        if (Origin != null) {
          return Origin.Copy(
            hours: Option.New(hours.Builder?.Build() ?? hours.Value),
            minutes: Option.New(minutes.Builder?.Build() ?? minutes.Value),
            runOnce: Option.New(runOnce.Builder?.Build() ?? runOnce.Value),
            trackerTokenSource: CopyTrackerToken
          );
        }

        try {
          return InfPcEmit.Instance.DailyFrequency(
            hours.Builder?.Build() ?? hours.Value, 
            minutes.Builder?.Build() ?? minutes.Value, 
            runOnce.Builder?.Build() ?? runOnce.Value
          );
        } catch (System.ArgumentNullException e) {
          throw GetMissingMemberException(e);
        }
      }
    }

    /// <summary>
    /// Each attribute value is turned into a literal before its name is checked, and any name other
    /// than HOURS, MINUTES or RUNONCE throws InvalidOperationException. For example, an element
    /// with only HOURS="2" yields a node whose Hours is set and whose Minutes and RunOnce are
    /// Empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static InfPcDailyFrequency ReadFrom(System.Xml.XmlReader reader) {
      InfPcLiteral hours = null;
      InfPcLiteral minutes = null;
      InfPcLiteral runOnce = null;
      for (int i = 0; i < reader.AttributeCount; ++i) {
        reader.MoveToAttribute(i);
        var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
        switch (reader.Name) {
         case "HOURS": hours = value; break;
         case "MINUTES": minutes = value; break;
         case "RUNONCE": runOnce = value; break;
          default: throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
        }
      }

      // Returns the reader from the last attribute to the element itself, so IsEmptyElement
      // reports on the element.
      reader.MoveToElement();
      if (reader.IsEmptyElement) {
        reader.Read();
      }
      else {
        reader.ReadStartElement();
        reader.ReadEndElement();
      }

      // A null local becomes Option Empty; a non-null literal is converted to a present Option.
      return InfPcEmit.Instance.CreateDailyFrequency(hours != null ? hours : Option<InfPcLiteral>.Empty, minutes != null ? minutes : Option<InfPcLiteral>.Empty, runOnce != null ? runOnce : Option<InfPcLiteral>.Empty);
    }

    /// <summary>
    /// Writes an attribute only for each present child, using the literal's value as a string,
    /// which is the form ReadFrom parses back.
    /// </summary>
    public override void WriteTo(System.Xml.XmlWriter writer) {
      writer.WriteStartElement("DAILYFREQUENCY");
      Hours.IfSome(hours => writer.WriteAttributeString("HOURS", hours.Value.AsString()));
      Minutes.IfSome(minutes => writer.WriteAttributeString("MINUTES", minutes.Value.AsString()));
      RunOnce.IfSome(runOnce => writer.WriteAttributeString("RUNONCE", runOnce.Value.AsString()));
      writer.WriteEndElement();
    }
  }
}
