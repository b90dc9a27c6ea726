/*
 * Extends the ANSI SQL trim operands node with an optional character set that sits between the
 * optional specification and the required source expression. Children are exposed as three slots
 * in this order: specification, charset, source. The Serializer and Replace follow the same order.
 * Only the source is checked for null, and both options may be absent. The Builder stores the
 * charset as a nullable CharacterSetKeyword and converts it back to a TdCharacterSetKeyword
 * through Copy. The Builder gives the specification and source the same member handling as the
 * other builders. New nodes come from TdEmit.Instance, and every constructor reads InitToken,
 * which the static constructor copies from TdLanguageServices.
 */
namespace Miberia.T12Data.Sql.Ast
{
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

public class TdTrimOperands : Miberia.AnsiSql.AST.SqlTrimOperands, IT12DataAst
{
  /// <summary>
  /// The After attribute names Specification, which matches the charset being slot 1, right after
  /// the specification in slot 0.
  /// </summary>
  [Compound.After("Specification")]
  public readonly Option<TdCharacterSetKeyword> Charset;
  public const string NodeName = "TrimOperands";
  /// <summary>
  /// Set once in the static constructor from TdLanguageServices.InitToken.
  /// </summary>
  private static readonly Nil InitToken;
  private static NodeFactory factory;
  /// <summary>
  /// Returned as Serializer.Key to identify this node type to the serialization context.
  /// </summary>
  private const long uniqueKey = 639276723624321428L;
  
  /// <summary>
  /// Only the source is required. If it is null this throws ArgumentNullException naming "Source",
  /// and otherwise it returns true.
  /// </summary>
  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr source)
  {
    var memberWithError =
      source == null ? "Source" :
      null;
    if(memberWithError != null)
      throw new ArgumentNullException(memberWithError, "TdTrimOperands must not contain null members.");
    return true;
  }
  
  /// <summary>
  /// Runs MemberValidation inside the argument list, so the check happens before chaining. The
  /// default branch is never reached because the check either throws or returns true.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TdTrimOperands(Option<Miberia.AnsiSql.AST.SqlTrimOperandsSpec> specification, Option<TdCharacterSetKeyword> charset, Miberia.AnsiSql.AST.SqlExpr source) : this(MemberValidation(source) ? specification : default, charset, source, 0) { }

  [ExcludeFromCodeCoverage]
  internal TdTrimOperands(Option<Miberia.AnsiSql.AST.SqlTrimOperandsSpec> specification, Option<TdCharacterSetKeyword> charset, Miberia.AnsiSql.AST.SqlExpr source, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(source) ? specification : default, charset, source) { }

  /// <summary>
  /// Passes specification and source to the base node without any null check. The int parameter
  /// only tells this overload apart from the others, and Serializer.CreateObject uses it.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TdTrimOperands(Option<Miberia.AnsiSql.AST.SqlTrimOperandsSpec> specification, 
      Option<TdCharacterSetKeyword> charset, 
      Miberia.AnsiSql.AST.SqlExpr source, 
      int __filler)
    : base(
          specification,
          source,
          0)
  {
    // Every constructor reads InitToken, so building any instance depends on the static
    // constructor having copied the token.
    _ = InitToken;
    this.Charset = charset;
  }
  
  [ExcludeFromCodeCoverage]
  protected TdTrimOperands(ref Zenletia.Common.AST.LocationInfo locationInfo, Option<Miberia.AnsiSql.AST.SqlTrimOperandsSpec> specification, Option<TdCharacterSetKeyword> charset, Miberia.AnsiSql.AST.SqlExpr source)
    : base(ref locationInfo,
          specification,
          source)
  {
    _ = InitToken;
    this.Charset = charset;
  }
  
  /// <summary>
  /// Error-node constructor: only location and error flag are set, so Charset keeps its default
  /// value.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TdTrimOperands(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
    _ = InitToken;
  }
  
  [ExcludeFromCodeCoverage]
  protected internal TdTrimOperands(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
    : base(text)
  {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected internal TdTrimOperands(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
  {
    _ = InitToken;
  }
  
  [ExcludeFromCodeCoverage]
  protected TdTrimOperands(PlainAtom node)
    : base(node)
  {
    _ = InitToken;
  }
  
  [ExcludeFromCodeCoverage]
  protected override int AstType => TdConstants.TrimOperands;
  
  /// <summary>
  /// Slot 0 is the specification and slot 1 the charset, and both fill through their Option. Slot 2
  /// is the source. Any index of 3 or more throws, which matches SlotCount of 3.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
  {
    switch(index)
    {
      case 0:
          return Specification.Fill(ref slot);
      case 1:
          return this.Charset.Fill(ref slot);
      case 2:
          return slot.Fill(Source);
      default:
        throw new ArgumentException("Index out of bounds");
    }
  }
  
  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 3;

  [ExcludeFromCodeCoverage]
  public new static Factory<TdTrimOperands, Builder> Factory {
      get {
          return TdTrimOperands.factory = TdTrimOperands.factory ?? new NodeFactory();
      }
  }
  
  /// <summary>
  /// A null argument means "keep the current value". A non-null specification may still carry an
  /// absent Option and so clear the specification. A non-null charset is converted from
  /// CharacterSetKeyword to TdCharacterSetKeyword, while a null one keeps this.Charset. For
  /// example, Copy(source: s) keeps both options and swaps only the source.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public new TdTrimOperands Copy(Option<Miberia.AnsiSql.AST.SqlTrimOperandsSpec>? specification = null, 
      CharacterSetKeyword? charset = null, 
      Miberia.AnsiSql.AST.SqlExpr source = null, 
      Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
  {
    var node = TdEmit.Instance.CreateTrimOperands(
        specification != null ? specification.Value : this.Specification,
        charset != null ? (Option<TdCharacterSetKeyword>)(TdCharacterSetKeyword)charset.Value : this.Charset,
        source ?? this.Source);
    TrackCopy(node, trackerTokenSource);
    return node;
  }
  
  /// <summary>
  /// Each child goes through the replacer context in slot order, and TdEmit creates the result.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
    => TdEmit.Instance.CreateTrimOperands(
        ctx.Apply<Miberia.AnsiSql.AST.SqlTrimOperandsSpec>(this.Specification),
        ctx.Apply<TdCharacterSetKeyword>(this.Charset),
        ctx.Apply((Miberia.AnsiSql.AST.SqlExpr)this.Source) );  
  
  /// <summary>
  /// Returns TdLanguageServices.Instance as this node's language services.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public override LanguageServices Services
      => TdLanguageServices.Instance;
  
  /// <summary>
  /// Runs before the first instance is created or any static member is used.
  /// </summary>
  static TdTrimOperands()
  {
      InitToken = TdLanguageServices.InitToken;
  }
  
  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<TdTrimOperands, Builder>
  {
      protected override TdTrimOperands CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
          => new TdTrimOperands(ref location);
      protected override TdTrimOperands CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
          => new TdTrimOperands(text);
      public override Builder CreateBuilder(TdTrimOperands node)
          => new Builder(node);
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  internal class Serializer : Compound.CompoundSerializer<TdTrimOperands>
  {
      public override long Key => uniqueKey;
      
      /// <summary>
      /// The write order must match CreateObject: specification, charset, source.
      /// </summary>
      protected override void WriteChildren(TdTrimOperands node, SerializerContext ctx)
      {
        node.Specification.Serialize(ctx);
        node.Charset.Serialize(ctx);
        ctx.Write(node.Source);
      }
      
      /// <summary>
      /// Reads the two options and then the source, and uses the unchecked constructor.
      /// </summary>
      protected override TdTrimOperands CreateObject(SerializerContext ctx)
      {
          return new TdTrimOperands(
              Option<Miberia.AnsiSql.AST.SqlTrimOperandsSpec>.Read(ctx),
              Option<TdCharacterSetKeyword>.Read(ctx),
              (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),
              0);
      }
  }

  [ExcludeFromCodeCoverage]
  public new class Builder : CompoundBuilder<TdTrimOperands>
  {
    private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlTrimOperandsSpec> specification;
    /// <summary>
    /// A plain nullable field rather than a Member, so there is no nested builder for the charset.
    /// </summary>
    private CharacterSetKeyword? charset;
    private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> source;

    /// <summary>
    /// Copies only the options that are present. The charset is converted from the keyword's Kind
    /// into CharacterSetKeyword.
    /// </summary>
    public Builder(TdTrimOperands origin = null) : base(origin)
    {
      if(origin == null) return;
      if(origin.Specification.HasValue) this.specification.Value = origin.Specification.Value;
      if(origin.Charset.HasValue) charset = (CharacterSetKeyword)origin.Charset.Value.Kind;
      source.Value = origin.Source;
    }


    public override int TypeId => TdConstants.TrimOperands;

    public Miberia.AnsiSql.AST.SqlTrimOperandsSpec Specification
    {
        get => specification.Value;
        set => this.specification.SetValue(value, this);
    }
    public TBuilder GetSpecificationBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlTrimOperandsSpec where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        => base.GetBuilder<Miberia.AnsiSql.AST.SqlTrimOperandsSpec, TNode, TBuilder>(factory, ref specification);
    public void SetSpecificationBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlTrimOperandsSpec
        => specification.SetBuilder(builder, this);
    public MemberProxy<Miberia.AnsiSql.AST.SqlTrimOperandsSpec> GetSpecificationSlot() => this.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlTrimOperandsSpec>(_ => ref _.specification);

    public CharacterSetKeyword? Charset
    {
        get => charset;
        // The field is not a Member, so the setter has to call SetModified itself.
        set
        {
            charset = value;
            this.SetModified();
        }
    }
    public Miberia.AnsiSql.AST.SqlExpr Source
    {
        get => source.Value;
        // Null is rejected as soon as it is assigned, since the source is the only required child.
        set => this.source.SetValue(value ?? throw new ArgumentNullException("value", "Source value can't be null."), this);
    }
    public TBuilder GetSourceBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        => base.GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref source);
    public void SetSourceBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
        => source.SetBuilder(builder, this);
    public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetSourceSlot() => this.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(_ => ref _.source);

    /// <summary>
    /// With an origin node, the specification comes from its nested builder if one is set, and
    /// otherwise from the stored value. It is wrapped with Option.New and passed to Copy together
    /// with the charset. A null charset here keeps the origin's charset. Without an origin,
    /// TdEmit.TrimOperands receives the source first and also gets the builder's Comments.
    /// </summary>
    protected override TdTrimOperands BuildImpl()
    {
      if (this.Origin != null) return this.Origin.Copy(
          Option.New((this.specification.Builder?.Build() ?? this.specification.Value)),
          this.charset,
          this.source.GetValue(), 
          this.CopyTrackerToken);
      try {
        return TdEmit.Instance.TrimOperands(
            source.GetValue(),
            (this.specification.Builder?.Build() ?? this.specification.Value),
            this.charset,
            this.Comments);
      }
      catch (ArgumentNullException e)
      {
        // Turns the null-argument failure from TdEmit into the builder's missing-member error.
        throw this.GetMissingMemberException(e);
      }
    }
  }
}

}
