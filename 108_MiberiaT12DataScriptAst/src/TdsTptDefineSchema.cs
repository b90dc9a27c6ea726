/*
 * Represents a define-schema statement as a syntax tree node with readonly children: two keywords,
 * a name, three optional clauses, a choice between a schema element list and a
 * from-table-or-select source, and a closing semicolon. The internal constructors check the
 * required children and then hand off to protected constructors that only assign fields. The error
 * constructors build placeholder nodes. GetSlot, Replace and the serializer all visit the children
 * in the same fixed order. Copy, Replace and the nested Builder never change an existing node;
 * each builds a new one through TdsEmit.
 */
namespace Miberia.T12Data.Script.Ast {
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using SnowFlake.Common.Script.Ast;
  using System;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  using IScriptTopLevelElement = SnowFlake.Common.Script.Ast.IScriptTopLevelElement;

  /// <summary>
  /// TptDefineSchema represents the instance of:
  /// <list type="bullet">
  /// <item>TptDefineSchema</item>
  /// </list>
  /// </summary>
  public class TdsTptDefineSchema : TdsStat, ITptAst, ITdsScriptTopLevelStatement {
    #region Members

    /// <summary>
    /// The constructor parameter keyword denoting the 1st child.
    /// </summary>
    public readonly TdsKeyword Define;

    /// <summary>
    /// The constructor parameter keyword denoting the 2nd child.
    /// </summary>
    public readonly TdsKeyword Schema;

    /// <summary>
    /// The constructor parameter keyword denoting the 3rd child.
    /// </summary>
    public readonly TdsSingleAccess Name;

    /// <summary>
    /// The constructor parameter keyword denoting the 4th child.
    /// </summary>
    public readonly Option<TdsTptAdjustUnicode> AdjustUnicode;

    /// <summary>
    /// The constructor parameter keyword denoting the 5th child.
    /// </summary>
    public readonly Option<TdsTptDescription> Description;

    /// <summary>
    /// The constructor parameter keyword denoting the 6th child.
    /// </summary>
    public readonly Option<TdsTptDefaultMacrocharset> DefaultMacrocharset;

    /// <summary>
    /// The constructor parameter keyword denoting the 7th child.
    /// </summary>
    public readonly Choice<TdsTptSchemaElementList, TdsTptFromTableOrSelect> ColumnsOrFrom;

    /// <summary>
    /// The constructor parameter keyword denoting the 8th child.
    /// </summary>
    public readonly TdsPunctuator Semicolon;

    #endregion Members

    #region Constructors
    /// <summary>
    /// A `: this(...)` initializer cannot run statements first, so validation is placed inside the
    /// argument list: MemberValidation either throws or returns true, and the conditional then
    /// always passes `define` on. The trailing 0 only selects the protected overload, which has the
    /// same parameters plus that int.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDefineSchema(TdsKeyword define, TdsKeyword schema, TdsSingleAccess name, Option<TdsTptAdjustUnicode> adjustUnicode, Option<TdsTptDescription> description, Option<TdsTptDefaultMacrocharset> defaultMacrocharset, Choice<TdsTptSchemaElementList, TdsTptFromTableOrSelect> columnsOrFrom, TdsPunctuator semicolon) : this(MemberValidation(define, schema, name, columnsOrFrom, semicolon) ? define : null, schema, name, adjustUnicode, description, defaultMacrocharset, columnsOrFrom, semicolon, 0) { }

    /// <summary>
    /// Checks only the required children, and returns true whenever it does not throw. The optional
    /// clauses are never checked. ColumnsOrFrom is checked through its Value, so a default, empty
    /// Choice is rejected just like a null keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword define, TdsKeyword schema, TdsSingleAccess name, Choice<TdsTptSchemaElementList, TdsTptFromTableOrSelect> columnsOrFrom, TdsPunctuator semicolon) {
      // The first null in declaration order names the exception parameter. For example, if both
      // schema and semicolon are null, the parameter name is "Schema" and the semicolon is never
      // reported.
      var message =
        define == null ? "Define" :
        schema == null ? "Schema" :
        name == null ? "Name" :
        columnsOrFrom.Value == null ? "ColumnsOrFrom" :
        semicolon == null ? "Semicolon" :
        null;
      if (message != null)
        throw new ArgumentNullException(message, "TdsTptDefineSchema must not contain null members.");
      return true;
    }

    /// <summary>
    /// Assigns the children without any null checks. The serializer calls this overload directly
    /// (passing __filler: 0), so deserialized nodes skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptDefineSchema(TdsKeyword define, TdsKeyword schema, TdsSingleAccess name, Option<TdsTptAdjustUnicode> adjustUnicode, Option<TdsTptDescription> description, Option<TdsTptDefaultMacrocharset> defaultMacrocharset, Choice<TdsTptSchemaElementList, TdsTptFromTableOrSelect> columnsOrFrom, TdsPunctuator semicolon, int __filler) : base(0) {
      this.Define = define;
      this.Schema = schema;
      this.Name = name;
      this.AdjustUnicode = adjustUnicode;
      this.Description = description;
      this.DefaultMacrocharset = defaultMacrocharset;
      this.ColumnsOrFrom = columnsOrFrom;
      this.Semicolon = semicolon;
    }

    /// <summary>
    /// Uses the same validate-in-the-argument trick as the location-free constructor. The location
    /// moves to the first parameter of the target overload, which is what distinguishes the two
    /// signatures.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptDefineSchema(TdsKeyword define, TdsKeyword schema, TdsSingleAccess name, Option<TdsTptAdjustUnicode> adjustUnicode, Option<TdsTptDescription> description, Option<TdsTptDefaultMacrocharset> defaultMacrocharset, Choice<TdsTptSchemaElementList, TdsTptFromTableOrSelect> columnsOrFrom, TdsPunctuator semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(define, schema, name, columnsOrFrom, semicolon) ? define : null, schema, name, adjustUnicode, description, defaultMacrocharset, columnsOrFrom, semicolon) { }

    /// <summary>
    /// Assigns the children unchecked, and the base receives isError false, so this is the path for
    /// well-formed nodes that have a source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptDefineSchema(ref LocationInfo locationInfo, TdsKeyword define, TdsKeyword schema, TdsSingleAccess name, Option<TdsTptAdjustUnicode> adjustUnicode, Option<TdsTptDescription> description, Option<TdsTptDefaultMacrocharset> defaultMacrocharset, Choice<TdsTptSchemaElementList, TdsTptFromTableOrSelect> columnsOrFrom, TdsPunctuator semicolon) : base(ref locationInfo, false) {
      this.Define = define;
      this.Schema = schema;
      this.Name = name;
      this.AdjustUnicode = adjustUnicode;
      this.Description = description;
      this.DefaultMacrocharset = defaultMacrocharset;
      this.ColumnsOrFrom = columnsOrFrom;
      this.Semicolon = semicolon;
    }

    /// <summary>
    /// No children are assigned here, so every reference field stays null and each Option and
    /// Choice keeps its default; only the location and error flag reach the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptDefineSchema(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(text) to wrap raw text as an error node; the
        /// children stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptDefineSchema(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(location); it always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptDefineSchema(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        /// <summary>
        /// Builds the node from a single atom through the base, leaving all eight children at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptDefineSchema(PlainAtom node) : base(node) { }
        #endregion Constructors
        #region IAst Implementation

    /// <summary>
    /// This is the same constant that Builder.TypeId returns, so a node and its builder report the
    /// same kind.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.TptDefineSchema;

    /// <summary>
    /// Maps indexes 0 to 7 to the children in constructor order. The Option and Choice children
    /// fill the slot through their own Fill, so how an absent clause shows up is decided there. Any
    /// other index throws ArgumentException. This order must stay in step with SlotCount and the
    /// serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(Define);
        case 1:
          return slot.Fill(Schema);
        case 2:
          return slot.Fill(Name);
        case 3:
          return AdjustUnicode.Fill(ref slot);
        case 4:
          return Description.Fill(ref slot);
        case 5:
          return DefaultMacrocharset.Fill(ref slot);
        case 6:
          return ColumnsOrFrom.Fill(ref slot);
        case 7:
          return slot.Fill(Semicolon);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must equal the number of cases GetSlot accepts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 8;

    /// <summary>
    /// The first access creates the NodeFactory and stores it in the static field; later accesses
    /// return that stored instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdsTptDefineSchema, Builder> Factory => factory ?? (factory = new NodeFactory());
    #endregion IAst Implementation
    /// <summary>
    /// Any argument left at its default keeps the current child. The nullable Option parameters
    /// make "not given" (null) different from an explicit Option, and a Choice whose Kind is 0 also
    /// means "keep". Define, Schema and Semicolon are always reused. For example, Copy(name: n)
    /// returns a node with n and every other child taken from this one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptDefineSchema Copy(TdsSingleAccess name = null, Option<TdsTptAdjustUnicode>? adjustUnicode = null, Option<TdsTptDescription>? description = null, Option<TdsTptDefaultMacrocharset>? defaultMacrocharset = null, Choice<TdsTptSchemaElementList, TdsTptFromTableOrSelect> columnsOrFrom = default(Choice<TdsTptSchemaElementList, TdsTptFromTableOrSelect>), ICopyTrackerTokenSource trackerTokenSource = null) {
      var node = TdsEmit.Instance.CreateTptDefineSchema(this.Define, this.Schema, name ?? this.Name, adjustUnicode.HasValue ? adjustUnicode.Value : this.AdjustUnicode, description.HasValue ? description.Value : this.Description, defaultMacrocharset.HasValue ? defaultMacrocharset.Value : this.DefaultMacrocharset, columnsOrFrom.Kind == 0? this.ColumnsOrFrom : columnsOrFrom, this.Semicolon);
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    /// <summary>
    /// Applies the context to all eight children, including the keywords and semicolon, and
    /// rebuilds the node through TdsEmit instead of changing this one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return TdsEmit.Instance.CreateTptDefineSchema(ctx.Apply(this.Define), ctx.Apply(this.Schema), ctx.Apply(this.Name), ctx.Apply(this.AdjustUnicode), ctx.Apply(this.Description), ctx.Apply(this.DefaultMacrocharset), ctx.Apply(this.ColumnsOrFrom), ctx.Apply(this.Semicolon));
    }

    /// <summary>
    /// Supplies error nodes through the two error constructors, and builders seeded with an
    /// existing node as their origin.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsTptDefineSchema, Builder> {
      protected override TdsTptDefineSchema CreateErrorNode(ref LocationInfo location) => new TdsTptDefineSchema(ref location);
      protected override TdsTptDefineSchema CreateErrorNode(Sequence<PlainAtom> text) => new TdsTptDefineSchema(text);
      public override Builder CreateBuilder(TdsTptDefineSchema node) => new Builder(node);
    }

    /// <summary>
    /// Exported as an ISerializerDelegate so composition can find it. Key returns uniqueKey, which
    /// identifies records of this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsTptDefineSchema> {
      #region implemented abstract members of Serializer

      public override long Key => uniqueKey;

      /// <summary>
      /// The write order here must match the read order in CreateObject, or the children will be
      /// read back into the wrong fields.
      /// </summary>
      protected override void WriteChildren(TdsTptDefineSchema node, SerializerContext ctx) {
        ctx.Write(node.Define);
        ctx.Write(node.Schema);
        ctx.Write(node.Name);
        node.AdjustUnicode.Serialize(ctx);
        node.Description.Serialize(ctx);
        node.DefaultMacrocharset.Serialize(ctx);
        node.ColumnsOrFrom.Serialize(ctx);
        ctx.Write(node.Semicolon);
      }

      /// <summary>
      /// C# evaluates arguments in the order they are written, so each ctx.Read matches the
      /// WriteChildren order. The call goes to the protected overload, which skips
      /// MemberValidation.
      /// </summary>
      protected override TdsTptDefineSchema CreateObject(SerializerContext ctx) {
        return new TdsTptDefineSchema(define: (TdsKeyword)ctx.Read(), schema: (TdsKeyword)ctx.Read(), name: (TdsSingleAccess)ctx.Read(), adjustUnicode: Option<TdsTptAdjustUnicode>.Read(ctx), description: Option<TdsTptDescription>.Read(ctx), defaultMacrocharset: Option<TdsTptDefaultMacrocharset>.Read(ctx), columnsOrFrom: Choice<TdsTptSchemaElementList, TdsTptFromTableOrSelect>.Read(ctx), semicolon: (TdsPunctuator)ctx.Read(), __filler: 0);
      }
      #endregion //implemented abstract members of Serializer
    }

    #region CompoundBuilder

    /// <summary>
    /// Only Name, the three optional clauses and ColumnsOrFrom can be edited. Define, Schema and
    /// Semicolon come from the origin in Copy, or are left to TdsEmit.TptDefineSchema when there is
    /// no origin.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsTptDefineSchema> {
      #region Members

      /// <summary>
      /// Each member holds either a plain value or a nested builder; when both are present,
      /// BuildImpl prefers the builder's result.
      /// </summary>
      BaseBuilder.Member<TdsSingleAccess> name;
      BaseBuilder.Member<TdsTptAdjustUnicode> adjustUnicode;
      BaseBuilder.Member<TdsTptDescription> description;
      BaseBuilder.Member<TdsTptDefaultMacrocharset> defaultMacrocharset;
      #endregion Members

      #region Constructors

      public Builder(TdsTptDefineSchema origin = null)
        : base(origin) {

        // An optional clause is copied only when the origin has it, so an absent clause leaves the
        // member empty instead of storing a value.
        if (origin != null) {
          this.name.Value = origin.Name;
          if (origin.AdjustUnicode.HasValue)
            this.adjustUnicode.Value = origin.AdjustUnicode.Value;
          if (origin.Description.HasValue)
            this.description.Value = origin.Description.Value;
          if (origin.DefaultMacrocharset.HasValue)
            this.defaultMacrocharset.Value = origin.DefaultMacrocharset.Value;
          this.columnsOrFrom = origin.ColumnsOrFrom;
        }
      }
      #endregion Constructors

      #region Children Properties

      public override int TypeId => TdsConstants.TptDefineSchema;

      public TdsSingleAccess Name {
        get { return this.name.Value; }
        // Unlike the optional setters, this one rejects null, so the required name cannot be
        // cleared.
        set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
      }

      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsSingleAccess where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        // The member is passed by ref so that the nested builder is stored in this builder's own
        // field rather than in a copy.
        return this.GetBuilder(factory, ref this.name);
      }

      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsSingleAccess {
        this.name.SetBuilder(builder, this);
      }
      

      public MemberProxy<TdsSingleAccess> GetNameSlot() {
        // The static lambda returns a ref to the field, so the proxy reads and writes this
        // builder's member directly and captures no state.
        return CreateMemberProxy<Builder, TdsSingleAccess>(this, new MemberAccessor<TdsSingleAccess, Builder>(static (builder) => ref builder.name));
      }

      public TdsTptAdjustUnicode AdjustUnicode {
        get { return this.adjustUnicode.Value; }
        // There is no null check here, unlike Name, because this clause is optional.
        set { this.adjustUnicode.SetValue(value, this); }
      }

      public TBuilder GetAdjustUnicodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptAdjustUnicode where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return this.GetBuilder(factory, ref this.adjustUnicode);
      }

      public void SetAdjustUnicodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptAdjustUnicode {
        this.adjustUnicode.SetBuilder(builder, this);
      }
      

      public MemberProxy<TdsTptAdjustUnicode> GetAdjustUnicodeSlot() {
        return CreateMemberProxy<Builder, TdsTptAdjustUnicode>(this, new MemberAccessor<TdsTptAdjustUnicode, Builder>(static (builder) => ref builder.adjustUnicode));
      }

      public TdsTptDescription Description {
        get { return this.description.Value; }
        set { this.description.SetValue(value, this); }
      }

      public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptDescription where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return this.GetBuilder(factory, ref this.description);
      }

      public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptDescription {
        this.description.SetBuilder(builder, this);
      }
      

      public MemberProxy<TdsTptDescription> GetDescriptionSlot() {
        return CreateMemberProxy<Builder, TdsTptDescription>(this, new MemberAccessor<TdsTptDescription, Builder>(static (builder) => ref builder.description));
      }

      public TdsTptDefaultMacrocharset DefaultMacrocharset {
        get { return this.defaultMacrocharset.Value; }
        set { this.defaultMacrocharset.SetValue(value, this); }
      }

      public TBuilder GetDefaultMacrocharsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptDefaultMacrocharset where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return this.GetBuilder(factory, ref this.defaultMacrocharset);
      }

      public void SetDefaultMacrocharsetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptDefaultMacrocharset {
        this.defaultMacrocharset.SetBuilder(builder, this);
      }
      

      public MemberProxy<TdsTptDefaultMacrocharset> GetDefaultMacrocharsetSlot() {
        return CreateMemberProxy<Builder, TdsTptDefaultMacrocharset>(this, new MemberAccessor<TdsTptDefaultMacrocharset, Builder>(static (builder) => ref builder.defaultMacrocharset));
      }

      /// <summary>
      /// The choice is kept as a raw value alongside a separate, lazily created builder instead of
      /// a Member wrapper.
      /// </summary>
      Choice<TdsTptSchemaElementList, TdsTptFromTableOrSelect> columnsOrFrom;
      ChoiceBuilder<TdsTptSchemaElementList, TdsTptFromTableOrSelect> columnsOrFromBuilder;

      /// <summary>
      /// The builder is seeded from the current choice. Once it exists, BuildImpl uses its Build
      /// result in place of the stored value.
      /// </summary>
      public ChoiceBuilder<TdsTptSchemaElementList, TdsTptFromTableOrSelect> ColumnsOrFromBuilder => this.columnsOrFromBuilder ?? (this.columnsOrFromBuilder = this.CreateChoiceBuilder<TdsTptSchemaElementList, TdsTptFromTableOrSelect>(this.columnsOrFrom));

      public Choice<TdsTptSchemaElementList, TdsTptFromTableOrSelect> ColumnsOrFrom {
        get { return this.columnsOrFrom; }
        set {
          // Null is refused only when there is no origin. With an origin, the value goes through
          // to Copy, where a Kind of 0 keeps the origin's choice.
          if (this.Origin == null && value.Value == null)
            throw new ArgumentNullException("value", "ColumnsOrFrom value can't be null.");

          this.columnsOrFrom = value;
          SetModified();
          // Discarding any existing choice builder makes the newly assigned value win in
          // BuildImpl; otherwise the old builder's output would replace it.
          this.columnsOrFromBuilder = null;
        }
      }

      #endregion Children Properties

      /// <summary>
      /// Two paths: with an origin, edit a copy of it; without one, emit a brand-new node.
      /// </summary>
      protected override TdsTptDefineSchema BuildImpl() {
        // Each optional result is wrapped with Option.New so that Copy treats it as given. The
        // built choice is written back into columnsOrFrom, so the field holds what was actually
        // used.
        if (Origin != null)
          return Origin.Copy(this.name.GetValue(), adjustUnicode: Option.New<TdsTptAdjustUnicode>(adjustUnicode.Builder?.Build() ?? adjustUnicode.Value), description: Option.New<TdsTptDescription>(description.Builder?.Build() ?? description.Value), defaultMacrocharset: Option.New<TdsTptDefaultMacrocharset>(defaultMacrocharset.Builder?.Build() ?? defaultMacrocharset.Value), columnsOrFrom: columnsOrFromBuilder == null? this.columnsOrFrom : (columnsOrFrom = columnsOrFromBuilder.Build()), trackerTokenSource: this.CopyTrackerToken);
        // The keywords and semicolon are not passed on this path, and the builder's Comments are
        // attached to the new node.
        try {
              return TdsEmit.Instance.TptDefineSchema(
                name: this.name.GetValue(),
                columnsOrFrom: columnsOrFromBuilder == null? this.columnsOrFrom : (columnsOrFrom = columnsOrFromBuilder.Build()),
                adjustUnicode: adjustUnicode.Builder?.Build() ?? adjustUnicode.Value,
                description: description.Builder?.Build() ?? description.Value,
                defaultMacrocharset: defaultMacrocharset.Builder?.Build() ?? defaultMacrocharset.Value,
                comments: Comments);
        } catch (System.ArgumentNullException e) {
           // A null from a missing required member is rethrown as the builder's missing-member
           // exception.
           throw this.GetMissingMemberException(e);
        }
      }
    }
    #endregion //CompoundBuilder

    #region Properties

    /// <summary>
    /// <see cref=" Miberia.T12Data.Sql.Ast.ITdsScriptStatement"/>
    /// </summary>
    public const string NodeName = "TptDefineSchema";
    /// <summary>
    /// Holds the instance handed out by the Factory property.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to tag serialized records of this node type.
    /// </summary>
    const long uniqueKey = 639276723739166989;
    #endregion //Properties
  }

}
