/*
 * A syntax-tree expression node with thirteen child members in a fixed order: keyword and
 * punctuator tokens, two required expressions, a keyword choice and three optional parts. The
 * internal constructors first run MemberValidation, which rejects any null required member, and
 * only then store fields through the protected constructors. Error constructors build a node
 * without members. GetSlot, the Serializer and Replace all walk the members in the same order,
 * index 0 to 12. Copy and the nested Builder produce changed nodes: a Builder with an origin goes
 * through Copy, and one without an origin goes through TdEmit.Instance.XmlValidate.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Ast {

  public class TdXmlValidate : SqlExpr, IT12DataAst {

    /// <summary>
    /// Declaration order here matches GetSlot indexes 0 to 12,
    /// Serializer.WriteChildren/CreateObject and Replace; a new or reordered member must be changed
    /// in all four places and in SlotCount.
    /// </summary>
    public readonly TdKeyword XmlValidate;
    public readonly SqlPunctuator Lpar;
    /// <summary>
    /// A Choice between two keyword types; MemberValidation checks keyword.Value rather than the
    /// Choice itself.
    /// </summary>
    public readonly Choice<TdDocumentContentSequenceKeyword, SqlKeyword> Keyword;
    public readonly SqlExpr XmlValueExpr;
    public readonly TdKeyword According;
    public readonly SqlKeyword To;
    public readonly TdKeyword XmlSchema;
    public readonly SqlKeyword Value;
    public readonly SqlExpr XmlValueExpr2;
    /// <summary>
    /// The three Option members may be empty; they are the only members MemberValidation does not
    /// check.
    /// </summary>
    public readonly Option<TdNamespaceOrNo> NamespaceValue;
    public readonly Option<SqlKeyword> Element;
    public readonly Option<SqlExpr> XmlValidName;
    public readonly SqlPunctuator Rpar;

    /// <summary>
    /// MemberValidation runs inside the argument list, so a null required member throws before any
    /// field is stored. The `? xmlValidate : null` branch cannot yield null, because validation
    /// either returns true or throws. The trailing 0 selects the protected overload that ends in
    /// the int __filler parameter, whose parameter list otherwise matches this one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "xmlValidate")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "lpar")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "keyword")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "xmlValueExpr")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "according")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "to")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "xmlSchema")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "value")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "xmlValueExpr2")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "rpar")]
    internal TdXmlValidate(
        TdKeyword xmlValidate,
        SqlPunctuator lpar,
        Choice<TdDocumentContentSequenceKeyword, SqlKeyword> keyword,
        SqlExpr xmlValueExpr,
        TdKeyword according,
        SqlKeyword to,
        TdKeyword xmlSchema,
        SqlKeyword value,
        SqlExpr xmlValueExpr2,
        Option<TdNamespaceOrNo> namespaceValue,
        Option<SqlKeyword> element,
        Option<SqlExpr> xmlValidName,
        SqlPunctuator rpar) : this(
            MemberValidation(
                xmlValidate,
                lpar,
                keyword,
                xmlValueExpr,
                according,
                to,
                xmlSchema,
                value,
                xmlValueExpr2,
                rpar) ? xmlValidate : null,
            lpar,
            keyword,
            xmlValueExpr,
            according,
            to,
            xmlSchema,
            value,
            xmlValueExpr2,
            namespaceValue,
            element,
            xmlValidName,
            rpar,
            0) {
    }

    /// <summary>
    /// Returns true or throws; it never returns false. The three Option members are not checked,
    /// and neither is whether a required member's value fits the grammar.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        TdKeyword xmlValidate,
        SqlPunctuator lpar,
        Choice<TdDocumentContentSequenceKeyword, SqlKeyword> keyword,
        SqlExpr xmlValueExpr,
        TdKeyword according,
        SqlKeyword to,
        TdKeyword xmlSchema,
        SqlKeyword value,
        SqlExpr xmlValueExpr2,
        SqlPunctuator rpar)
    {
      // The chain tests members in field order, so the first null wins. For example, with both
      // lpar and to null, paramName is "Lpar". A null xmlValidate reports NodeName, "XmlValidate".
      var paramName =
          xmlValidate == null ? NodeName :
          lpar == null ? "Lpar" :
          keyword.Value == null ? "Keyword" :
          xmlValueExpr == null ? "XmlValueExpr" :
          according == null ? "According" :
          to == null ? "To" :
          xmlSchema == null ? "XmlSchema" :
          value == null ? "Value" :
          xmlValueExpr2 == null ? "XmlValueExpr2" :
          rpar == null ? "Rpar" :
                     null;

      if (paramName != null) {
        throw new ArgumentNullException(paramName, "TdXmlValidate must not contain null members.");
      }

      return true;
    }

    /// <summary>
    /// Stores members without validation and calls base(0). Serializer.CreateObject calls this
    /// overload directly through its trailing 0, so deserialized nodes do not pass through
    /// MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
    protected TdXmlValidate(
        TdKeyword xmlValidate,
        SqlPunctuator lpar,
        Choice<TdDocumentContentSequenceKeyword, SqlKeyword> keyword,
        SqlExpr xmlValueExpr,
        TdKeyword according,
        SqlKeyword to,
        TdKeyword xmlSchema,
        SqlKeyword value,
        SqlExpr xmlValueExpr2,
        Option<TdNamespaceOrNo> namespaceValue,
        Option<SqlKeyword> element,
        Option<SqlExpr> xmlValidName,
        SqlPunctuator rpar,
        int __filler) : base(0) {

      // Reads the static InitToken, which the static constructor copies from
      // TdLanguageServices.InitToken; the value itself is discarded.
      _ = InitToken;

      XmlValidate = xmlValidate;
      Lpar = lpar;
      Keyword = keyword;
      XmlValueExpr = xmlValueExpr;
      According = according;
      To = to;
      XmlSchema = xmlSchema;
      Value = value;
      XmlValueExpr2 = xmlValueExpr2;
      NamespaceValue = namespaceValue;
      Element = element;
      XmlValidName = xmlValidName;
      Rpar = rpar;
    }

    /// <summary>
    /// The same validation as the first internal constructor, but it carries source location. It
    /// chains to the overload that takes locationInfo as its first parameter, and that position is
    /// what tells the two protected overloads apart.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "xmlValidate")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "lpar")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "keyword")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "xmlValueExpr")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "according")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "to")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "xmlSchema")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "value")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "xmlValueExpr2")]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "rpar")]
    internal TdXmlValidate(
        TdKeyword xmlValidate,
        SqlPunctuator lpar,
        Choice<TdDocumentContentSequenceKeyword, SqlKeyword> keyword,
        SqlExpr xmlValueExpr,
        TdKeyword according,
        SqlKeyword to,
        TdKeyword xmlSchema,
        SqlKeyword value,
        SqlExpr xmlValueExpr2,
        Option<TdNamespaceOrNo> namespaceValue,
        Option<SqlKeyword> element,
        Option<SqlExpr> xmlValidName,
        SqlPunctuator rpar,
        ref LocationInfo locationInfo) : this(
            ref locationInfo,
            MemberValidation(
                xmlValidate,
                lpar,
                keyword,
                xmlValueExpr,
                according,
                to,
                xmlSchema,
                value,
                xmlValueExpr2,
                rpar) ? xmlValidate : null,
            lpar,
            keyword,
            xmlValueExpr,
            according,
            to,
            xmlSchema,
            value,
            xmlValueExpr2,
            namespaceValue,
            element,
            xmlValidName,
            rpar) {
    }

    /// <summary>
    /// Passes false for isError to the base, as the (ref LocationInfo, bool isError) constructor
    /// below shows, so nodes made here are non-error nodes at the given location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
    protected TdXmlValidate(
        ref LocationInfo locationInfo,
        TdKeyword xmlValidate,
        SqlPunctuator lpar,
        Choice<TdDocumentContentSequenceKeyword, SqlKeyword> keyword,
        SqlExpr xmlValueExpr,
        TdKeyword according,
        SqlKeyword to,
        TdKeyword xmlSchema,
        SqlKeyword value,
        SqlExpr xmlValueExpr2,
        Option<TdNamespaceOrNo> namespaceValue,
        Option<SqlKeyword> element,
        Option<SqlExpr> xmlValidName,
        SqlPunctuator rpar) : base(ref locationInfo, false) {

      _ = InitToken;

      XmlValidate = xmlValidate;
      Lpar = lpar;
      Keyword = keyword;
      XmlValueExpr = xmlValueExpr;
      According = according;
      To = to;
      XmlSchema = xmlSchema;
      Value = value;
      XmlValueExpr2 = xmlValueExpr2;
      NamespaceValue = namespaceValue;
      Element = element;
      XmlValidName = xmlValidName;
      Rpar = rpar;
    }

    /// <summary>
    /// Sets only the base state; every member field stays null or default, whatever isError says.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdXmlValidate(
        ref LocationInfo locationInfo,
        bool isError) : base(ref locationInfo, isError) {
      _ = InitToken;
    }

    /// <summary>
    /// Used by NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;); the node keeps the raw text
    /// and leaves every member unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdXmlValidate(Sequence<PlainAtom> text) : base(text) {
      _ = InitToken;
    }

    /// <summary>
    /// Passes true for isError. NodeFactory.CreateErrorNode(ref LocationInfo) uses this
    /// constructor, so its members stay null or default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdXmlValidate(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdXmlValidate(PlainAtom node) : base(node) {
      _ = InitToken;
    }

    /// <summary>
    /// Returns the same constant as Builder.TypeId.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return TdConstants.XmlValidate;
      }
    }

    /// <summary>
    /// Plain members fill the slot through slot.Fill. The Choice and the Options fill it through
    /// their own Fill(ref slot), so an empty Option handles its slot itself. Any index outside 0 to
    /// 12 throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(XmlValidate);
        case 1:
          return slot.Fill(Lpar);
        case 2:
          return Keyword.Fill(ref slot);
        case 3:
          return slot.Fill(XmlValueExpr);
        case 4:
          return slot.Fill(According);
        case 5:
          return slot.Fill(To);
        case 6:
          return slot.Fill(XmlSchema);
        case 7:
          return slot.Fill(Value);
        case 8:
          return slot.Fill(XmlValueExpr2);
        case 9:
          return NamespaceValue.Fill(ref slot);
        case 10:
          return Element.Fill(ref slot);
        case 11:
          return XmlValidName.Fill(ref slot);
        case 12:
          return slot.Fill(Rpar);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must equal the number of cases in GetSlot; index 12 (Rpar) is the last one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 13;
      }
    }

    /// <summary>
    /// Creates one NodeFactory on the first read and keeps it in the static factory field for later
    /// reads.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<TdXmlValidate, Builder> Factory {
      get {
        return factory ?? (factory = new NodeFactory());
      }
    }

    /// <summary>
    /// Only six members can be replaced; the tokens XmlValidate, Lpar, According, To, XmlSchema,
    /// Value and Rpar are always taken from this node. A null or default argument means "keep the
    /// current member". For example, Copy(xmlValueExpr: e) changes only XmlValueExpr.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdXmlValidate Copy(
        Choice<TdDocumentContentSequenceKeyword, SqlKeyword> keyword = default,
        SqlExpr xmlValueExpr = null,
        SqlExpr xmlValueExpr2 = null,
        Zenletia.Common.AST.Option<TdNamespaceOrNo>? namespaceValue = null,
        bool? element = null,
        Zenletia.Common.AST.Option<SqlExpr>? xmlValidName = null,
        ICopyTrackerTokenSource trackerTokenSource = null) {

      var copy = TdEmit.Instance.CreateXmlValidate(
          xmlValidate: this.XmlValidate,
          lpar: this.Lpar,
          keyword: keyword.Kind == 0 ? this.Keyword : keyword,
          xmlValueExpr: xmlValueExpr == null ? this.XmlValueExpr : xmlValueExpr,
          according: this.According,
          to: this.To,
          xmlSchema: this.XmlSchema,
          value: this.Value,
          xmlValueExpr2: xmlValueExpr2 == null ? this.XmlValueExpr2 : xmlValueExpr2,
          namespaceValue: namespaceValue.HasValue ? namespaceValue.Value : this.NamespaceValue,
          element: element == null ? this.Element : element.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Element : (Option<SqlKeyword>)Option.Empty,
          xmlValidName: xmlValidName.HasValue ? xmlValidName.Value : this.XmlValidName,
          rpar: this.Rpar);

      // The copy is tracked with the optional trackerTokenSource before it is returned.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Passes each of the thirteen members through ctx.Apply in slot order and builds the result
    /// through TdEmit.Instance.CreateXmlValidate, so the positional arguments must keep the
    /// constructor's parameter order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return TdEmit.Instance.CreateXmlValidate(
          ctx.Apply(this.XmlValidate),
          ctx.Apply(this.Lpar),
          ctx.Apply(this.Keyword),
          ctx.Apply(this.XmlValueExpr),
          ctx.Apply(this.According),
          ctx.Apply(this.To),
          ctx.Apply(this.XmlSchema),
          ctx.Apply(this.Value),
          ctx.Apply(this.XmlValueExpr2),
          ctx.Apply(this.NamespaceValue),
          ctx.Apply(this.Element),
          ctx.Apply(this.XmlValidName),
          ctx.Apply(this.Rpar));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services {
      get { return TdLanguageServices.Instance; }
    }


    public const string NodeName = "XmlValidate";

    /// <summary>
    /// Set once in the static constructor and read by every instance constructor.
    /// </summary>
    private static readonly Nil InitToken;

    static TdXmlValidate() {
      InitToken = TdLanguageServices.InitToken;
    }

    /// <summary>
    /// Error nodes made here use the constructors that leave all members unset. CreateBuilder wraps
    /// an existing node as the origin of a Builder.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TdXmlValidate, Builder> {
      protected override TdXmlValidate CreateErrorNode(ref LocationInfo location) {
        return new TdXmlValidate(ref location);
      }

      protected override TdXmlValidate CreateErrorNode(Sequence<PlainAtom> text) {
        return new TdXmlValidate(text);
      }

      public override Builder CreateBuilder(TdXmlValidate node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Registered as an ISerializerDelegate through the Composition Export attribute. Its Key is
    /// the uniqueKey constant.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdXmlValidate> {
      public override long Key {
        get { return uniqueKey; }
      }

      /// <summary>
      /// Optional and Choice members serialize themselves, while plain members go through
      /// ctx.Write. This write order must match the read order in CreateObject exactly.
      /// </summary>
      protected override void WriteChildren(TdXmlValidate node, SerializerContext ctx) {
        ctx.Write(node.XmlValidate);
        ctx.Write(node.Lpar);
        node.Keyword.Serialize(ctx);
        ctx.Write(node.XmlValueExpr);
        ctx.Write(node.According);
        ctx.Write(node.To);
        ctx.Write(node.XmlSchema);
        ctx.Write(node.Value);
        ctx.Write(node.XmlValueExpr2);
        node.NamespaceValue.Serialize(ctx);
        node.Element.Serialize(ctx);
        node.XmlValidName.Serialize(ctx);
        ctx.Write(node.Rpar);
      }

      /// <summary>
      /// Reads members in the same order as WriteChildren. The final 0 selects the protected,
      /// non-validating constructor.
      /// </summary>
      protected override TdXmlValidate CreateObject(SerializerContext ctx) {
        return new TdXmlValidate(
            (TdKeyword)ctx.Read(),
            (SqlPunctuator)ctx.Read(),
            Choice<TdDocumentContentSequenceKeyword, SqlKeyword>.Read(ctx),
            (SqlExpr)ctx.Read(),
            (TdKeyword)ctx.Read(),
            (SqlKeyword)ctx.Read(),
            (TdKeyword)ctx.Read(),
            (SqlKeyword)ctx.Read(),
            (SqlExpr)ctx.Read(),
            Option<TdNamespaceOrNo>.Read(ctx),
            Option<SqlKeyword>.Read(ctx),
            Option<SqlExpr>.Read(ctx),
            (SqlPunctuator)ctx.Read(),
            0);
      }
    }

    private static NodeFactory factory;

    /// <summary>
    /// The constant returned by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723623669417L;

    /// <summary>
    /// Reports Unary precedence for this expression node.
    /// </summary>
    protected override Precedence Precedence {
      get {
        return Precedence.Unary;
      }
    }

    /// <summary>
    /// The mutable counterpart of the node. Only Keyword, the two expressions, NamespaceValue,
    /// Element and XmlValidName can be set; the fixed tokens come from the origin node or from
    /// TdEmit.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<TdXmlValidate> {
      /// <summary>
      /// With an origin, the editable members are preloaded from it. The optional ones are copied
      /// only when present, so an absent optional stays unset in the builder.
      /// </summary>
      public Builder(TdXmlValidate origin = null) : base(origin) {
        if (origin != null) {
          this.keyword = origin.Keyword;
          xmlValueExpr.Value = origin.XmlValueExpr;
          xmlValueExpr2.Value = origin.XmlValueExpr2;
          if (origin.NamespaceValue.HasValue) {
            namespaceValue.Value = origin.NamespaceValue.Value;
          }
          if (origin.Element.HasValue) {
            // Inside this branch HasValue is true, so element becomes true. When the origin has no
            // Element keyword, element stays null, and Copy then keeps the origin's empty Option.
            element = origin.Element.HasValue;
          }
          if (origin.XmlValidName.HasValue) {
            xmlValidName.Value = origin.XmlValidName.Value;
          }
        }
      }

      public override int TypeId {
        get {
          return TdConstants.XmlValidate;
        }
      }

      /// <summary>
      /// Created on first use from the current keyword. The Keyword setter discards it, so a
      /// builder made before a later set is not reused.
      /// </summary>
      public Zenletia.Common.AST.ChoiceBuilder<TdDocumentContentSequenceKeyword, SqlKeyword> KeywordBuilder
      {
        get
        {
          return keywordBuilder ??
              (keywordBuilder = CreateChoiceBuilder(keyword));
        }
      }

      public Choice<TdDocumentContentSequenceKeyword, SqlKeyword> Keyword
      {
        get { return this.keyword; }
        set
        {
          // The null check applies only without an Origin; with an Origin, a Choice whose Value is
          // null is stored without this check.
          if (this.Origin == null && value.Value == null)
          {
            throw new ArgumentNullException("value", "Keyword value can't be null.");
          }
          this.keyword = value;
          SetModified();
          // Dropping keywordBuilder stops BuildImpl from overwriting the value just set with a
          // stale nested build.
          keywordBuilder = null;
        }
      }

      public SqlExpr XmlValueExpr
      {
        get { return this.xmlValueExpr.Value; }
        // Required member: null throws at once, and SetValue records the new value against this
        // builder.
        set { xmlValueExpr.SetValue(value ?? throw new ArgumentNullException("value", "XmlValueExpr value can't be null."), this); }
      }

      public TBuilder GetXmlValueExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.xmlValueExpr);
      }

      public void SetXmlValueExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr {
        xmlValueExpr.SetBuilder(builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<SqlExpr> GetXmlValueExprSlot() {
        return CreateMemberProxy(this, static b => ref b.xmlValueExpr);
      }

      public SqlExpr XmlValueExpr2
      {
        get { return this.xmlValueExpr2.Value; }
        set { xmlValueExpr2.SetValue(value ?? throw new ArgumentNullException("value", "XmlValueExpr2 value can't be null."), this); }
      }

      public TBuilder GetXmlValueExpr2Builder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.xmlValueExpr2);
      }

      public void SetXmlValueExpr2Builder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr {
        xmlValueExpr2.SetBuilder(builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<SqlExpr> GetXmlValueExpr2Slot() {
        return CreateMemberProxy(this, static b => ref b.xmlValueExpr2);
      }

      public TdNamespaceOrNo NamespaceValue
      {
        get { return this.namespaceValue.Value; }
        // Optional member, so null is accepted here, unlike the two required expressions.
        set { namespaceValue.SetValue(value, this); }
      }

      public TBuilder GetNamespaceValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdNamespaceOrNo where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TdNamespaceOrNo, TNode, TBuilder>(factory, ref this.namespaceValue);
      }

      public void SetNamespaceValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdNamespaceOrNo {
        namespaceValue.SetBuilder(builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<TdNamespaceOrNo> GetNamespaceValueSlot() {
        return CreateMemberProxy(this, static b => ref b.namespaceValue);
      }

      /// <summary>
      /// null means "no change" when building from an origin. true adds the Element keyword and
      /// false removes it, following Copy's element argument.
      /// </summary>
      public bool? Element
      {
        get
        {
          return element;
        }
        set
        {
          this.element = value;
          SetModified();
        }
      }

      public SqlExpr XmlValidName
      {
        get { return this.xmlValidName.Value; }
        set { xmlValidName.SetValue(value, this); }
      }

      public TBuilder GetXmlValidNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.xmlValidName);
      }

      public void SetXmlValidNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr {
        xmlValidName.SetBuilder(builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<SqlExpr> GetXmlValidNameSlot() {
        return CreateMemberProxy(this, static b => ref b.xmlValidName);
      }


      /// <summary>
      /// Two paths share one rule: a nested builder's Build result takes priority over the stored
      /// value. With an Origin the node is produced by Origin.Copy, with Option.New wrapping the
      /// optional parts; without one, TdEmit.Instance.XmlValidate creates a fresh node with the
      /// builder's Comments.
      /// </summary>
      [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
      protected override TdXmlValidate BuildImpl() {
        if (Origin != null) {
          var origin = Origin;
          // The assignment writes the built Choice back into keyword, so the field holds the value
          // actually used.
          var builtKeyword = keyword = this.keywordBuilder != null ? keywordBuilder.Build() : keyword;
          return origin.Copy(
              keyword: builtKeyword,
              xmlValueExpr: xmlValueExpr.GetValue(),
              xmlValueExpr2: xmlValueExpr2.GetValue(),
              namespaceValue: Option.New(((IBuilder<TdNamespaceOrNo>)this.namespaceValue.Builder)?.Build() ?? namespaceValue.Value),
              element: this.element,
              xmlValidName: Option.New(((IBuilder<SqlExpr>)this.xmlValidName.Builder)?.Build() ?? xmlValidName.Value),
              trackerTokenSource: CopyTrackerToken);
        }

        // This path has no origin tokens to reuse, so every required member must have been set
        // through this builder.
        try {
          return TdEmit.Instance.XmlValidate(
              keyword: this.keywordBuilder != null ? keyword = keywordBuilder.Build() : keyword, 
              xmlValueExpr: xmlValueExpr.GetValue(), 
              xmlValueExpr2: xmlValueExpr2.GetValue(), 
              namespaceValue: ((IBuilder<TdNamespaceOrNo>)this.namespaceValue.Builder)?.Build() ?? namespaceValue.Value, 
              element: this.element, 
              xmlValidName: ((IBuilder<SqlExpr>)this.xmlValidName.Builder)?.Build() ?? xmlValidName.Value, 
              comments: Comments);
        } catch (ArgumentNullException e) {
          // An ArgumentNullException from a required member left unset is turned into the base
          // builder's missing-member exception.
          throw GetMissingMemberException(e);
        }
      }

      /// <summary>
      /// A cache that the Keyword setter clears; BuildImpl builds from it when present.
      /// </summary>
      private Zenletia.Common.AST.ChoiceBuilder<TdDocumentContentSequenceKeyword, SqlKeyword> keywordBuilder;
      /// <summary>
      /// The tri-state Element flag; its meaning is described on the Element property.
      /// </summary>
      private bool? element;
      private Choice<TdDocumentContentSequenceKeyword, SqlKeyword> keyword;
      private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> xmlValueExpr;
      private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> xmlValueExpr2;
      private Zenletia.Common.AST.BaseBuilder.Member<TdNamespaceOrNo> namespaceValue;
      private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> xmlValidName;
    }
  }
}
