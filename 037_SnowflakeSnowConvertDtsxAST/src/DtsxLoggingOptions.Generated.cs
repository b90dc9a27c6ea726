/*
 * Represents one XML LoggingOptions element as an immutable tree node, and moves it between XML,
 * the tree, a binary serializer and a mutable builder. ReadFrom collects the Property and
 * PropertyExpression children, an optional SelectedLogProviders child and three optional
 * attributes, then passes them to DtsxEmit.Instance.LoggingOptions. WriteTo turns the node back
 * into the same element. The six members have one fixed order (Properties, PropertyExpressions,
 * SelectedLogProviders, LoggingMode, FilterKind, EventFilter), and GetSlot, Replace, WriteChildren
 * and CreateObject all follow it. Copy, Replace and Builder.BuildImpl never change a node; they
 * create a new one through the emitter.
 */
using System.Linq;
using System.Xml;
using Zenletia.Common.AST;

using Snowflake.SnowConvert.Dtsx.Tools;
using static Snowflake.SnowConvert.Dtsx.AST.DtsxConstants;

namespace Snowflake.SnowConvert.Dtsx.AST
{
  /// <summary>
  /// Node for a LoggingOptions element. The two sequences must be non-null on the validating
  /// constructors but may be empty. The four Option members may be empty.
  /// </summary>
  public class DtsxLoggingOptions : DtsxCompound
  {
    /// <summary>
    /// Null only on error nodes, whose constructors leave every field at its default. Otherwise the
    /// internal constructors reject null here.
    /// </summary>
    public readonly Sequence<DtsxLoggingOptionsProperty> Properties;
    public readonly Sequence<DtsxPropertyExpression> PropertyExpressions;
    public readonly Option<DtsxSelectedLogProviders> SelectedLogProviders;
    public readonly Option<DtsxLiteral> LoggingMode;
    public readonly Option<DtsxLiteral> FilterKind;
    public readonly Option<DtsxLiteral> EventFilter;

    /// <summary>
    /// Element name that WriteTo emits. ReadFrom does not compare the incoming element's name
    /// against it.
    /// </summary>
    public const string NodeName = "LoggingOptions";

    /// <summary>
    /// Filled the first time the Factory property is read, then reused.
    /// </summary>
    static DtsxLoggingOptions.NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to tag the serialized records of this node type.
    /// </summary>
    const long uniqueKey = 639276723910286107L;

    /// <summary>
    /// A child element that is missing gives an empty array, and a missing attribute gives null
    /// before the emitter call. For example, an element with LoggingMode set and two Property
    /// children yields two properties, no expressions and null for FilterKind and EventFilter.
    /// Attribute text is kept as a literal string and is not parsed.
    /// </summary>
    public static DtsxLoggingOptions ReadFrom(System.Xml.Linq.XElement element)
    {
      var properties = element.Elements("Property").Select(DtsxLoggingOptionsProperty.ReadFrom).ToArray();
      var propertyExpressions = element.Elements("PropertyExpression").Select(DtsxPropertyExpression.ReadFrom).ToArray();
      // Element returns only the first matching child, so any further SelectedLogProviders
      // elements are dropped.
      var selectedLogProviders = element.Element("SelectedLogProviders")?.Let(DtsxSelectedLogProviders.ReadFrom);
      // The null-conditional ?. skips Let when the attribute is absent, so the result is null and
      // not an empty literal.
      var loggingMode = element.Attribute("LoggingMode")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var filterKind = element.Attribute("FilterKind")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      var eventFilter = element.Attribute("EventFilter")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
      return DtsxEmit.Instance.LoggingOptions(properties, propertyExpressions, selectedLogProviders, loggingMode, filterKind, eventFilter);
    }

    /// <summary>
    /// Writes the attributes first, because XmlWriter accepts attributes only while the start tag
    /// is still open. After them come all Property children, then all PropertyExpression children,
    /// then SelectedLogProviders. Because ReadFrom collects the children by name, input where
    /// Property and PropertyExpression elements are interleaved comes back out grouped.
    /// </summary>
    public override void WriteTo(XmlWriter writer)
    {
      writer.WriteStartElement(NodeName);
      // An empty Option writes no attribute at all, so an absent attribute survives a read and
      // write without change.
      LoggingMode.IfSome(attr => writer.WriteAttributeString("LoggingMode", attr.Value.AsString()));
      FilterKind.IfSome(attr => writer.WriteAttributeString("FilterKind", attr.Value.AsString()));
      EventFilter.IfSome(attr => writer.WriteAttributeString("EventFilter", attr.Value.AsString()));
      foreach (var item0 in Properties) item0.WriteTo(writer);
      foreach (var item1 in PropertyExpressions) item1.WriteTo(writer);
      SelectedLogProviders.IfSome(providers => providers.WriteTo(writer));
      writer.WriteEndElement();
    }
    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes properties
    /// through unchanged. The trailing 0 picks the overload that calls base(0).
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal DtsxLoggingOptions(Zenletia.Common.AST.Sequence<DtsxLoggingOptionsProperty> properties, Zenletia.Common.AST.Sequence<DtsxPropertyExpression> propertyExpressions, Zenletia.Common.AST.Option<DtsxSelectedLogProviders> selectedLogProviders, Zenletia.Common.AST.Option<DtsxLiteral> loggingMode, Zenletia.Common.AST.Option<DtsxLiteral> filterKind, Zenletia.Common.AST.Option<DtsxLiteral> eventFilter) : this(MemberValidation(properties, propertyExpressions) ? properties : null, propertyExpressions, selectedLogProviders, loggingMode, filterKind, eventFilter, 0) { }

    /// <summary>
    /// Checks Properties before PropertyExpressions and reports only the first null it finds. If
    /// both are null, the exception's parameter name is "Properties".
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(Sequence<DtsxLoggingOptionsProperty> properties, Sequence<DtsxPropertyExpression> propertyExpressions)
    {
      string argument =
                properties == null ? "Properties" : propertyExpressions == null ? "PropertyExpressions" : null;
      if (argument != null) {
        throw new System.ArgumentNullException(argument, "DtsxLoggingOptions must not contain null members.");
      }

      return true;
    }
    /// <summary>
    /// Does not validate. CreateObject in the serializer calls it directly with whatever it has
    /// read. The __filler parameter only sets this signature apart from the internal one.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected DtsxLoggingOptions(Zenletia.Common.AST.Sequence<DtsxLoggingOptionsProperty> properties, Zenletia.Common.AST.Sequence<DtsxPropertyExpression> propertyExpressions, Zenletia.Common.AST.Option<DtsxSelectedLogProviders> selectedLogProviders, Zenletia.Common.AST.Option<DtsxLiteral> loggingMode, Zenletia.Common.AST.Option<DtsxLiteral> filterKind, Zenletia.Common.AST.Option<DtsxLiteral> eventFilter, int __filler) : base(0)
    {
      this.Properties = properties;
      this.PropertyExpressions = propertyExpressions;
      this.SelectedLogProviders = selectedLogProviders;
      this.LoggingMode = loggingMode;
      this.FilterKind = filterKind;
      this.EventFilter = eventFilter;
    }
    /// <summary>
    /// Same checks as the other internal constructor, but it keeps the source location by passing
    /// it by ref to the base.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal DtsxLoggingOptions(Zenletia.Common.AST.Sequence<DtsxLoggingOptionsProperty> properties, Zenletia.Common.AST.Sequence<DtsxPropertyExpression> propertyExpressions, Zenletia.Common.AST.Option<DtsxSelectedLogProviders> selectedLogProviders, Zenletia.Common.AST.Option<DtsxLiteral> loggingMode, Zenletia.Common.AST.Option<DtsxLiteral> filterKind, Zenletia.Common.AST.Option<DtsxLiteral> eventFilter, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(properties, propertyExpressions) ? properties : null, propertyExpressions, selectedLogProviders, loggingMode, filterKind, eventFilter) { }

    /// <summary>
    /// Passes isError false, so the node counts as well-formed while still keeping its location.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected DtsxLoggingOptions(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<DtsxLoggingOptionsProperty> properties, Zenletia.Common.AST.Sequence<DtsxPropertyExpression> propertyExpressions, Zenletia.Common.AST.Option<DtsxSelectedLogProviders> selectedLogProviders, Zenletia.Common.AST.Option<DtsxLiteral> loggingMode, Zenletia.Common.AST.Option<DtsxLiteral> filterKind, Zenletia.Common.AST.Option<DtsxLiteral> eventFilter) : base(ref locationInfo, false)
    {
      this.Properties = properties;
      this.PropertyExpressions = propertyExpressions;
      this.SelectedLogProviders = selectedLogProviders;
      this.LoggingMode = loggingMode;
      this.FilterKind = filterKind;
      this.EventFilter = eventFilter;
    }
    /// <summary>
    /// Leaves every member at its default value, so callers must not assume the sequences are
    /// non-null on nodes built this way.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected DtsxLoggingOptions(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }
    /// <summary>
    /// Error node built from raw text atoms. All six members keep their default values.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal DtsxLoggingOptions(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
    }
    /// <summary>
    /// NodeFactory.CreateErrorNode uses this overload. It passes isError true and leaves the
    /// members at their defaults.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal DtsxLoggingOptions(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }
    /// <summary>
    /// Wraps a single PlainAtom through the base constructor. No members are set.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected DtsxLoggingOptions(Zenletia.Common.AST.PlainAtom node) : base(node)
    {
    }
    /// <summary>
    /// Returns the LoggingOptions constant imported statically from DtsxConstants. Builder.TypeId
    /// returns the same value, so a node and its builder report the same type.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return LoggingOptions;
      }
    }
    /// <summary>
    /// Indexes 0 to 5 follow the member order shared with Replace and the serializer. Any other
    /// index throws ArgumentException.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index) {
        case 0:
          return Properties.Fill(ref slot);
        case 1:
          return PropertyExpressions.Fill(ref slot);
        case 2:
          return SelectedLogProviders.Fill(ref slot);
        case 3:
          return LoggingMode.Fill(ref slot);
        case 4:
          return FilterKind.Fill(ref slot);
        case 5:
          return EventFilter.Fill(ref slot);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }
    /// <summary>
    /// Has to equal the number of cases GetSlot handles; if they differ, a walker would hit the
    /// exception in the default branch.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 6;
      }
    }
    /// <summary>
    /// Creates the NodeFactory the first time it is read and returns the cached instance after
    /// that.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<DtsxLoggingOptions, DtsxLoggingOptions.Builder> Factory
    {
      get
      {
        return factory ?? (factory = new DtsxLoggingOptions.NodeFactory());
      }
    }
    /// <summary>
    /// A null sequence argument, or a nullable Option argument without a value, keeps the current
    /// member. To clear an option, pass an empty Option explicitly; Copy cannot set a sequence to
    /// null. For example, Copy(loggingMode: Option.New(x)) replaces only LoggingMode and keeps the
    /// other five members. TrackCopy then registers the new node with the given token source.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public DtsxLoggingOptions Copy(Zenletia.Common.AST.Sequence<DtsxLoggingOptionsProperty> properties = null, Zenletia.Common.AST.Sequence<DtsxPropertyExpression> propertyExpressions = null, Zenletia.Common.AST.Option<DtsxSelectedLogProviders>? selectedLogProviders = default(Zenletia.Common.AST.Option<DtsxSelectedLogProviders>?), Zenletia.Common.AST.Option<DtsxLiteral>? loggingMode = default(Zenletia.Common.AST.Option<DtsxLiteral>?), Zenletia.Common.AST.Option<DtsxLiteral>? filterKind = default(Zenletia.Common.AST.Option<DtsxLiteral>?), Zenletia.Common.AST.Option<DtsxLiteral>? eventFilter = default(Zenletia.Common.AST.Option<DtsxLiteral>?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = DtsxEmit.Instance.CreateLoggingOptions((properties ?? Properties), (propertyExpressions ?? PropertyExpressions), (selectedLogProviders.HasValue ? selectedLogProviders.Value : SelectedLogProviders), (loggingMode.HasValue ? loggingMode.Value : LoggingMode), (filterKind.HasValue ? filterKind.Value : FilterKind), (eventFilter.HasValue ? eventFilter.Value : EventFilter));
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Runs the replacer context over each member in slot order and builds a fresh node, even if
      // nothing was replaced.
      return DtsxEmit.Instance.CreateLoggingOptions(ctx.Apply(Properties), ctx.Apply(PropertyExpressions), ctx.Apply(SelectedLogProviders), ctx.Apply(LoggingMode), ctx.Apply(FilterKind), ctx.Apply(EventFilter));
    }
    /// <summary>
    /// Lets generic tree code create error nodes and builders for this type without naming the type
    /// directly.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory : Factory<DtsxLoggingOptions, DtsxLoggingOptions.Builder>
    {
      protected override DtsxLoggingOptions CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
      {
        return new DtsxLoggingOptions(ref location);
      }
      protected override DtsxLoggingOptions CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
      {
        return new DtsxLoggingOptions(text);
      }
      public override DtsxLoggingOptions.Builder CreateBuilder(DtsxLoggingOptions node)
      {
        return new DtsxLoggingOptions.Builder(node);
      }
    }
    /// <summary>
    /// The MEF Export attribute publishes this class as an ISerializerDelegate, so a composition
    /// container can find it without an explicit registration.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DtsxLoggingOptions>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }
      /// <summary>
      /// Writes the members in slot order. CreateObject has to read them back in exactly this
      /// order, or the values land in the wrong members.
      /// </summary>
      protected override void WriteChildren(DtsxLoggingOptions node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        node.Properties.Serialize(ctx);
        node.PropertyExpressions.Serialize(ctx);
        node.SelectedLogProviders.Serialize(ctx);
        node.LoggingMode.Serialize(ctx);
        node.FilterKind.Serialize(ctx);
        node.EventFilter.Serialize(ctx);
      }
      protected override DtsxLoggingOptions CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Reads in the same order that WriteChildren wrote, and goes through the non-validating
        // constructor.
        return new DtsxLoggingOptions(Sequence<DtsxLoggingOptionsProperty>.Read(ctx), Sequence<DtsxPropertyExpression>.Read(ctx), Option<DtsxSelectedLogProviders>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), 0);
      }
    }

    /// <summary>
    /// For each sequence it holds either a plain value or a lazily made SequenceBuilder, and the
    /// builder wins at build time. Each optional member is held in a Member that carries either a
    /// value or a nested builder.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxLoggingOptions>
    {
      Sequence<DtsxLoggingOptionsProperty> properties;
      SequenceBuilder<DtsxLoggingOptionsProperty> propertiesBuilder;
      Sequence<DtsxPropertyExpression> propertyExpressions;
      SequenceBuilder<DtsxPropertyExpression> propertyExpressionsBuilder;
      Member<DtsxSelectedLogProviders> selectedLogProviders;
      Member<DtsxLiteral> loggingMode;
      Member<DtsxLiteral> filterKind;
      Member<DtsxLiteral> eventFilter;

      /// <summary>
      /// Copies the origin's members into the builder. Options that are empty in the origin leave
      /// the matching Member at its default.
      /// </summary>
      public Builder(DtsxLoggingOptions origin = null) : base(origin)
      {
        if (origin != null) {
          this.properties = origin.Properties;
          this.propertyExpressions = origin.PropertyExpressions;
          if (origin.SelectedLogProviders.HasValue) {
            selectedLogProviders.Value = origin.SelectedLogProviders.Value;
          }

          if (origin.LoggingMode.HasValue) {
            loggingMode.Value = origin.LoggingMode.Value;
          }

          if (origin.FilterKind.HasValue) {
            filterKind.Value = origin.FilterKind.Value;
          }

          if (origin.EventFilter.HasValue) {
            eventFilter.Value = origin.EventFilter.Value;
          }
        }
      }
      public override int TypeId
      {
        get
        {
          return LoggingOptions;
        }
      }

      /// <summary>
      /// Seeded from the current properties value. Once it exists, BuildImpl uses its output and
      /// ignores the properties field.
      /// </summary>
      public SequenceBuilder<DtsxLoggingOptionsProperty> PropertiesBuilder
      {
        get
        {
          return propertiesBuilder ?? (propertiesBuilder = CreateSequenceBuilder(properties));
        }
      }
      public Sequence<DtsxLoggingOptionsProperty> Properties
      {
        get
        {
          return properties;
        }
        // Discards any existing sequence builder, so edits made through a stale builder cannot
        // override the value just assigned.
        set
        {
          properties = value;
          SetModified();
          propertiesBuilder = null;
        }
      }

      /// <summary>
      /// Works the same way as PropertiesBuilder, but for property expressions.
      /// </summary>
      public SequenceBuilder<DtsxPropertyExpression> PropertyExpressionsBuilder
      {
        get
        {
          return propertyExpressionsBuilder ?? (propertyExpressionsBuilder = CreateSequenceBuilder(propertyExpressions));
        }
      }
      public Sequence<DtsxPropertyExpression> PropertyExpressions
      {
        get
        {
          return propertyExpressions;
        }
        // Drops the expressions builder for the same reason the Properties setter drops its own.
        set
        {
          propertyExpressions = value;
          SetModified();
          propertyExpressionsBuilder = null;
        }
      }

      public DtsxSelectedLogProviders SelectedLogProviders
      {
        get
        {
          return selectedLogProviders.Value;
        }
        set
        {
          selectedLogProviders.SetValue(value, this);
        }
      }
      /// <summary>
      /// Gets or creates a nested builder for SelectedLogProviders through the given factory, and
      /// stores it in the member by ref.
      /// </summary>
      public TBuilder GetSelectedLogProvidersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxSelectedLogProviders where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref selectedLogProviders);
      }
      /// <summary>
      /// Convenience overload that uses the default factory of DtsxSelectedLogProviders.
      /// </summary>
      public DtsxSelectedLogProviders.Builder GetSelectedLogProvidersBuilder()
      {
        return GetSelectedLogProvidersBuilder(DtsxSelectedLogProviders.Factory);
      }
      public void SetSelectedLogProvidersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxSelectedLogProviders
      {
        selectedLogProviders.SetBuilder(builder, this);
      }
      /// <summary>
      /// The ref-returning lambda gives the proxy direct access to the selectedLogProviders field
      /// inside this builder.
      /// </summary>
      public Zenletia.Common.AST.MemberProxy<DtsxSelectedLogProviders> GetSelectedLogProvidersSlot()
      {
        return CreateMemberProxy(this, (builder) => ref builder.selectedLogProviders);
      }

      public DtsxLiteral LoggingMode
      {
        get
        {
          return loggingMode.Value;
        }
        set
        {
          loggingMode.SetValue(value, this);
        }
      }
      /// <summary>
      /// Same pattern as GetSelectedLogProvidersBuilder, applied to the loggingMode member.
      /// </summary>
      public TBuilder GetLoggingModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref loggingMode);
      }
      public void SetLoggingModeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
      {
        loggingMode.SetBuilder(builder, this);
      }
      public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetLoggingModeSlot()
      {
        return CreateMemberProxy(this, (builder) => ref builder.loggingMode);
      }

      public DtsxLiteral FilterKind
      {
        get
        {
          return filterKind.Value;
        }
        set
        {
          filterKind.SetValue(value, this);
        }
      }
      /// <summary>
      /// Same pattern, applied to the filterKind member.
      /// </summary>
      public TBuilder GetFilterKindBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref filterKind);
      }
      public void SetFilterKindBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
      {
        filterKind.SetBuilder(builder, this);
      }
      public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetFilterKindSlot()
      {
        return CreateMemberProxy(this, (builder) => ref builder.filterKind);
      }

      public DtsxLiteral EventFilter
      {
        get
        {
          return eventFilter.Value;
        }
        set
        {
          eventFilter.SetValue(value, this);
        }
      }
      /// <summary>
      /// Same pattern, applied to the eventFilter member.
      /// </summary>
      public TBuilder GetEventFilterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref eventFilter);
      }
      public void SetEventFilterBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
      {
        eventFilter.SetBuilder(builder, this);
      }
      public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetEventFilterSlot()
      {
        return CreateMemberProxy(this, (builder) => ref builder.eventFilter);
      }
      /// <summary>
      /// For each member a nested builder, if there is one, takes priority over the stored value.
      /// With an origin, the result comes from Origin.Copy, and wrapping each option in Option.New
      /// makes all six overrides explicit.
      /// </summary>
      protected override DtsxLoggingOptions BuildImpl()
      {
        if (Origin != null) {
          return Origin.Copy(propertiesBuilder?.Build() ?? properties, propertyExpressionsBuilder?.Build() ?? propertyExpressions, Option.New(selectedLogProviders.Builder?.Build() ?? selectedLogProviders.Value), Option.New(loggingMode.Builder?.Build() ?? loggingMode.Value), Option.New(filterKind.Builder?.Build() ?? filterKind.Value), Option.New(eventFilter.Builder?.Build() ?? eventFilter.Value), CopyTrackerToken);
        }

        // Without an origin, an ArgumentNullException raised during the build, for example because
        // Properties was never set, is rethrown as whatever GetMissingMemberException returns for
        // it.
        try {
          return DtsxEmit.Instance.LoggingOptions(propertiesBuilder?.Build() ?? properties, propertyExpressionsBuilder?.Build() ?? propertyExpressions, selectedLogProviders.Builder?.Build() ?? selectedLogProviders.Value, loggingMode.Builder?.Build() ?? loggingMode.Value, filterKind.Builder?.Build() ?? filterKind.Value, eventFilter.Builder?.Build() ?? eventFilter.Value);
        } catch (System.ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
