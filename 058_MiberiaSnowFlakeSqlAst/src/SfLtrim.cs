/*
 * Represents one LTRIM call in a SnowFlake SQL syntax tree as an immutable node holding the
 * keyword, both parentheses, the source expression and an optional comma and literal pair. The
 * public constructors check the four required members and then chain to protected ones that only
 * assign fields. Error nodes built from a location or raw text leave the fields unset. GetSlot,
 * SlotCount and the nested Serializer all visit the six children in the same source order. Copy,
 * Replace and the Builder never mutate a node; they produce new ones through SfEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.SnowFlake.Sql.Ast {
  public class SfLtrim : SqlStringValueFunctionExpr {

    public readonly SfKeyword Ltrim;

    public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;

    public readonly Miberia.AnsiSql.AST.SqlExpr Source;

    /// <summary>
    /// Optional comma between Source and Character. Copy and the Builder reduce it to a bool and
    /// rebuild it from Punctuator.Comma.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> Comma;

    /// <summary>
    /// Optional literal after the comma; it is exposed as slot 4.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteralExpr> Character;

    public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

    public const string NodeName = "Ltrim";

    /// <summary>
    /// Copies the shared token from SfLanguageServices when the type is first initialized; every
    /// instance constructor then reads it.
    /// </summary>
    static SfLtrim() {
      InitToken = SfLanguageServices.InitToken;
    }

    /// <summary>
    /// MemberValidation runs inside the chained-constructor argument, so a null member throws
    /// before any base constructor runs. The ternary always yields ltrim, because the check either
    /// returns true or throws. The trailing 0 selects the protected overload. Comma and Character
    /// are Options and are not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfLtrim(SfKeyword ltrim, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr source, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteralExpr> character, Miberia.AnsiSql.AST.SqlPunctuator rpar) : this(MemberValidation(ltrim, lpar, source, rpar) ? ltrim : null, lpar, source, comma, character, rpar, 0) {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SfKeyword ltrim, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr source, Miberia.AnsiSql.AST.SqlPunctuator rpar) {
      // The keyword is reported under NodeName ("Ltrim"), which matches the field name, while the
      // others use literal field names.
      if (ltrim == null)
        throw new ArgumentNullException(NodeName, "SfLtrim must not contain null members.");
      if (lpar == null)
        throw new ArgumentNullException("Lpar", "SfLtrim must not contain null members.");
      if (source == null)
        throw new ArgumentNullException("Source", "SfLtrim must not contain null members.");
      if (rpar == null)
        throw new ArgumentNullException("Rpar", "SfLtrim must not contain null members.");
      return true;
    }

    /// <summary>
    /// Assigns the members without validation and calls base(0). Serializer.CreateObject uses this
    /// overload, so deserialized nodes skip the null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfLtrim(SfKeyword ltrim, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr source, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteralExpr> character, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler) : base(0) {
      var initToken = InitToken;
      Ltrim = ltrim;
      Lpar = lpar;
      Source = source;
      Comma = comma;
      Character = character;
      Rpar = rpar;
    }

    /// <summary>
    /// Same validation as the location-free constructor, but the source location is passed on to
    /// the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfLtrim(SfKeyword ltrim, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr source, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteralExpr> character, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(ltrim, lpar, source, rpar) ? ltrim : null, lpar, source, comma, character, rpar) {}

    [ExcludeFromCodeCoverage]
    protected SfLtrim(ref LocationInfo locationInfo, SfKeyword ltrim, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr source, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteralExpr> character, Miberia.AnsiSql.AST.SqlPunctuator rpar) : base(ref locationInfo, false) {
      var initToken = InitToken;
      Ltrim = ltrim;
      Lpar = lpar;
      Source = source;
      Comma = comma;
      Character = character;
      Rpar = rpar;
    }

    /// <summary>
    /// Lets a subclass choose the error flag explicitly; the members stay unassigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfLtrim(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
      var initToken = InitToken;
    }

    /// <summary>
    /// Error node built from raw text; NodeFactory uses it when only the text is available.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfLtrim(Sequence<PlainAtom> text) : base(text) {
      var initToken = InitToken;
    }

    /// <summary>
    /// Location-only node that passes true as the error flag; NodeFactory.CreateErrorNode uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfLtrim(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
      var initToken = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfLtrim(PlainAtom node) : base(node) {
      var initToken = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return SfConstants.Ltrim;
      }
    }

    /// <summary>
    /// Maps indexes 0 to 5 to the children in source order. The optional members delegate to their
    /// Option's own Fill. The cases must stay in step with SlotCount (6); any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(Ltrim);
        case 1:
          return slot.Fill(Lpar);
        case 2:
          return slot.Fill(Source);
        case 3:
          return Comma.Fill(ref slot);
        case 4:
          return Character.Fill(ref slot);
        case 5:
          return slot.Fill(Rpar);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 6;
      }
    }

    /// <summary>
    /// The factory is created on first access and cached in the factory field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SfLtrim, Builder> Factory {
      get {
        return factory ?? (factory = new NodeFactory());
      }
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfLtrim, Builder> {
      protected override SfLtrim CreateErrorNode(ref LocationInfo location) {
        return new SfLtrim(ref location);
      }

      protected override SfLtrim CreateErrorNode(Sequence<PlainAtom> text) {
        return new SfLtrim(text);
      }

      public override Builder CreateBuilder(SfLtrim node) {
        return new Builder(node);
      }
    }

    /// <summary>
    /// A null argument keeps the current value. For comma, true builds a Comma punctuator, false
    /// gives Option.Empty, and null keeps Comma. For example, Copy(comma: false) on LTRIM(x, ' ')
    /// drops the comma but keeps Character. Ltrim, Lpar and Rpar are always reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfLtrim Copy(Miberia.AnsiSql.AST.SqlExpr source = null, bool? comma = null, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteralExpr>? character = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var node = SfEmit.Instance.CreateLtrim(Ltrim, Lpar, source ?? Source, comma.HasValue ? (comma.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)Zenletia.Common.AST.Option.Empty) : Comma, character ?? Character, Rpar);
      // Records the new node as a copy of this one, using the supplied token source.
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    /// <summary>
    /// Passes every child, including the keyword and punctuators, through the context and rebuilds
    /// the node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return SfEmit.Instance.CreateLtrim(ctx.Apply(Ltrim), ctx.Apply(Lpar), ctx.Apply(Source), ctx.Apply(Comma), ctx.Apply(Character), ctx.Apply(Rpar));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services {
      get {
        return SfLanguageServices.Instance;
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SfLtrim> {
      public override long Key {
        get {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(SfLtrim node, SerializerContext ctx) {
        ctx.Write(node.Ltrim);
        ctx.Write(node.Lpar);
        ctx.Write(node.Source);
        node.Comma.Serialize(ctx);
        node.Character.Serialize(ctx);
        ctx.Write(node.Rpar);
      }

      protected override SfLtrim CreateObject(SerializerContext ctx) {
        // Uses the unvalidated __filler constructor, so null children in the stream are not
        // rejected here.
        return new SfLtrim((SfKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteralExpr>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), __filler: 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SfLtrim> {
      /// <summary>
      /// Keeps only the editable parts: Source, the comma flag and Character. Ltrim, Lpar and Rpar
      /// are taken from the origin again in BuildImpl. When the origin has no comma, the flag stays
      /// null, meaning "keep".
      /// </summary>
      public Builder(SfLtrim origin = null) : base(origin) {
        if (origin == null)
          return ;
        source.Value = origin.Source;
        if (origin.Comma.HasValue) {
          comma = origin.Comma.HasValue;
        }

        if (origin.Character.HasValue) {
          character.Value = origin.Character.Value;
        }
      }

      public override int TypeId {
        get {
          return SfConstants.Ltrim;
        }
      }

      public Miberia.AnsiSql.AST.SqlExpr Source {
        get {
          return source.Value;
        }
        set {
          // Source is required, so assigning null throws immediately rather than at build time.
          source.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Source value can't be null."), this);
        }
      }

      Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> source;
      public TBuilder GetSourceBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref source);
      }
      public void SetSourceBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr {
        source.SetBuilder(builder, this);
      }
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetSourceSlot() {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (self) => ref self.source);
      }

      /// <summary>
      /// The comma flag has three states. It stays null until set, and null means "unchanged" when
      /// building from an origin.
      /// </summary>
      public bool? Comma {
        get {
          return comma;
        }
        set {
          comma = value;
          SetModified();
        }
      }

      bool? comma;
    
      public Miberia.AnsiSql.AST.SqlLiteralExpr Character {
        get {
          return character.Value;
        }
        set {
          // Accepts null, unlike Source, because Character is optional.
          character.SetValue(value, this);
        }
      }

      Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlLiteralExpr> character;
      public TBuilder GetCharacterBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref character);
      }
      public void SetCharacterBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr {
        character.SetBuilder(builder, this);
      }
      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlLiteralExpr> GetCharacterSlot() {
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (self) => ref self.character);
      }

      /// <summary>
      /// With an origin, the builder delegates to Copy. A pending Character builder is built and
      /// takes precedence over a stored Character value. Without an origin, SfEmit.Ltrim creates
      /// the node together with the collected comments. An ArgumentNullException, for example when
      /// Source was never set, is turned into a missing-member exception.
      /// </summary>
      protected override SfLtrim BuildImpl() {
        if (Origin != null) {
          return Origin.Copy(source.GetValue(), comma, Zenletia.Common.AST.Option.New(character.Builder?.Build() ?? character.Value), CopyTrackerToken);
        }
        try {
          return SfEmit.Instance.Ltrim(source.GetValue(), comma, character.Builder?.Build() ?? character.Value, Comments);
        } catch (ArgumentNullException x) {
          throw GetMissingMemberException(x);
        }
      }
    }

    /// <summary>
    /// Key returned by the Serializer to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276724022917699L;

    protected override Precedence Precedence {
      get {
        return (Precedence)1;
      }
    }

    /// <summary>
    /// Assigned only in the static constructor and read in each instance constructor.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;
  }

}
