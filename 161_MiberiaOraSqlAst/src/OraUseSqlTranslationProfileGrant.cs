/*
 * Defines an immutable syntax-tree node for a grant made of two keywords and a translation-profile
 * object. Validating constructors refuse null children, unchecked and error constructors exist for
 * the serializer and the factory, and slot access, serialization and Replace share one child
 * order. The builder edits only the profile child. It keeps either a finished value or a nested
 * builder for it, and at build time a nested builder wins over the value. Built from an existing
 * node, it copies that node with the chosen profile. Built fresh, it sends the profile and the
 * comments to the emitter.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{

/// <summary>
/// Represents a AST node for 'Ora Use Sql Translation Profile Grant' declaration.
/// </summary>
public class OraUseSqlTranslationProfileGrant : OraCompound, ISqlGrant
{
  /// <summary>
  /// Slot 0. It is null only for error nodes or for nodes made by the unchecked constructors.
  /// </summary>
  public readonly SqlKeyword Use;
  public readonly SqlKeyword Any;
  public readonly OraSqlTranslationProfileObject TranslationProfile;
  public const string NodeName = "UseSqlTranslationProfileGrant";
  /// <summary>
  /// Lazily created by the Factory property and then shared.
  /// </summary>
  static OraUseSqlTranslationProfileGrant.NodeFactory factory;
  /// <summary>
  /// Serializer Key tagging this node type.
  /// </summary>
  private const long uniqueKey = 639276723779687824L;

  /// <summary>
  /// MemberValidation throws on the first null child, otherwise returns true, so use is always
  /// forwarded unchanged.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal OraUseSqlTranslationProfileGrant(SqlKeyword use, SqlKeyword any, OraSqlTranslationProfileObject translationProfile)
      : this(MemberValidation(use, any, translationProfile) ? use : null, any, translationProfile, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static Boolean MemberValidation(SqlKeyword use, SqlKeyword any, OraSqlTranslationProfileObject translationProfile)
  {
    // First null in field order wins. With Use present but Any and TranslationProfile both null,
    // the message names Any.
    var member = use == null ? "Use" : any == null ? "Any" : translationProfile == null ? "TranslationProfile" : null;
    if (member != null)
    {
      throw new ArgumentNullException(member, "OraUseSqlTranslationProfileGrant must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// Unused Int32 that separates this unchecked overload from the validating constructor. The
  /// serializer calls it with 0.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected OraUseSqlTranslationProfileGrant(SqlKeyword use, SqlKeyword any, OraSqlTranslationProfileObject translationProfile, Int32 __filler): base(0)
  {
    this.Use = use;
    this.Any = any;
    this.TranslationProfile = translationProfile;
  }

  [ExcludeFromCodeCoverage]
  internal OraUseSqlTranslationProfileGrant(SqlKeyword use, SqlKeyword any, OraSqlTranslationProfileObject translationProfile, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(use, any, translationProfile) ? use : null, any, translationProfile)
  {
  }

  /// <summary>
  /// Stores the children without checks. The internal location constructor validates before
  /// reaching it.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected OraUseSqlTranslationProfileGrant(ref LocationInfo locationInfo, SqlKeyword use, SqlKeyword any, OraSqlTranslationProfileObject translationProfile)
      :base(ref locationInfo, false)
  {
      this.Use = use;
      this.Any = any;
      this.TranslationProfile = translationProfile;
  }

  [ExcludeFromCodeCoverage]
  protected OraUseSqlTranslationProfileGrant(ref LocationInfo locationInfo, Boolean isError)
    : base(ref locationInfo, isError)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal OraUseSqlTranslationProfileGrant(Sequence<PlainAtom> text):base(text)
  {
  }

  /// <summary>
  /// Error node for a location. The base gets true, and every child remains null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal OraUseSqlTranslationProfileGrant(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected OraUseSqlTranslationProfileGrant(PlainAtom node) : base(node)
  {
  }

  [ExcludeFromCodeCoverage]
  protected override Int32 AstType
  {
    get { return OraConstants.UseSqlTranslationProfileGrant; }
  }

  /// <summary>
  /// 0 maps to Use, 1 to Any and 2 to TranslationProfile, consistent with SlotCount of 3. Other
  /// indexes throw ArgumentException.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Int32 GetSlot(Int32 index, ref Slot slot)
  {
    switch(index)
    {
    case 0:
      return slot.Fill(this.Use);
    case 1:
      return slot.Fill(this.Any);
    case 2:
      return slot.Fill(this.TranslationProfile);
    }
    throw new ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage]
  protected override Int32 SlotCount
  {
    get { return 3; }
  }


  [ExcludeFromCodeCoverage]
  public static Factory<OraUseSqlTranslationProfileGrant, Builder> Factory
  {
    get
    {
        return factory ?? (factory = new NodeFactory());
    }
  }

  /// <summary>
  /// A null translationProfile keeps the existing one. Use and Any are always reused, and TrackCopy
  /// links the result to this node.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public OraUseSqlTranslationProfileGrant Copy(OraSqlTranslationProfileObject translationProfile = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
  {
      var result = OraEmit.Instance.CreateUseSqlTranslationProfileGrant(this.Use, this.Any, translationProfile ?? this.TranslationProfile);
      this.TrackCopy(result, trackerTokenSource);
      return result;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
  {
      // The replacer context is applied to each child in slot order, and the emitter builds the
      // replacement node.
      return OraEmit.Instance.CreateUseSqlTranslationProfileGrant(ctx.Apply(this.Use), ctx.Apply(this.Any), ctx.Apply(this.TranslationProfile));
  }

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<OraUseSqlTranslationProfileGrant, Builder>
  {
    protected override OraUseSqlTranslationProfileGrant CreateErrorNode(ref LocationInfo location)
    {
      return new OraUseSqlTranslationProfileGrant(ref location);
    }

    protected override OraUseSqlTranslationProfileGrant CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new OraUseSqlTranslationProfileGrant(text);
    }

    public override Builder CreateBuilder(OraUseSqlTranslationProfileGrant node)
    {
      return new Builder(node);
    }
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<OraUseSqlTranslationProfileGrant>
  {
    public override Int64 Key
    {
      get { return uniqueKey; }
    }

    /// <summary>
    /// Writes children in slot order. CreateObject relies on the same order, since its Read calls
    /// run left to right as arguments.
    /// </summary>
    protected override void WriteChildren(OraUseSqlTranslationProfileGrant node, SerializerContext ctx)
    {
        ctx.Write(node.Use);
        ctx.Write(node.Any);
        ctx.Write(node.TranslationProfile);
    }
    
    protected override OraUseSqlTranslationProfileGrant CreateObject(SerializerContext ctx)
    {
      return new OraUseSqlTranslationProfileGrant(
        (SqlKeyword)ctx.Read(),
        (SqlKeyword)ctx.Read(),
        (OraSqlTranslationProfileObject)ctx.Read(),
        0);
    }
  }

  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<OraUseSqlTranslationProfileGrant>
  {
    /// <summary>
    /// Holds either a finished profile in Value or a nested builder in Builder. BuildImpl prefers
    /// the nested builder's output.
    /// </summary>
    private BaseBuilder.Member<OraSqlTranslationProfileObject> translationProfile;

    public Builder(OraUseSqlTranslationProfileGrant origin = null)
    : base(origin)
    {
      if (origin != null)
      {
        // Seeded straight into Value, so the setter's null check does not apply to the origin's
        // profile.
        this.translationProfile.Value = origin.TranslationProfile;
      }
    }

    public override Int32 TypeId
    {
      get { return OraConstants.UseSqlTranslationProfileGrant; }
    }

    public OraSqlTranslationProfileObject TranslationProfile
    {
      get { return this.translationProfile.Value;}
      // Unlike the origin seeding, every value assigned here must be non-null, even on a builder
      // opened over an existing node.
      set { this.translationProfile.SetValue(value ?? throw new ArgumentNullException("value", "TranslationProfile value can't be null."), this); }
    }

    /// <summary>
    /// Passes the member by reference, so the builder obtained through the factory is recorded in
    /// this builder's own field.
    /// </summary>
    public TBuilder GetTranslationProfileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : OraSqlTranslationProfileObject
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return this.GetBuilder<OraSqlTranslationProfileObject, TNode, TBuilder>(factory, ref this.translationProfile);
    }

    public void SetTranslationProfileBuilder<TNode>(IAstBuilder<TNode> builder) 
        where TNode : OraSqlTranslationProfileObject
    {
      this.translationProfile.SetBuilder(builder, this);
    }

    /// <summary>
    /// The static lambda returns the field by reference, so the proxy reads and writes this
    /// builder's member directly, not a copy.
    /// </summary>
    public MemberProxy<OraSqlTranslationProfileObject> GetTranslationProfileSlot()
    {
      return CreateMemberProxy<Builder, OraSqlTranslationProfileObject>(this, new MemberAccessor<OraSqlTranslationProfileObject, Builder>( static builder => ref builder.translationProfile));
    }

    /// <summary>
    /// The profile comes from building the nested builder if one is set, else from Value. With an
    /// origin, that profile goes into Copy. Otherwise it goes to the emitter with the comments, and
    /// any ArgumentNullException becomes the missing-member exception.
    /// </summary>
    protected override OraUseSqlTranslationProfileGrant BuildImpl()
    {
      if (this.Origin != null)
      {
          return this.Origin.Copy(this.translationProfile.Builder?.Build() ?? this.translationProfile.Value, this.CopyTrackerToken);
      }
      try
      {  
          return OraEmit.Instance.UseSqlTranslationProfileGrant(this.translationProfile.Builder?.Build() ?? this.translationProfile.Value, this.Comments);
      }
      catch(ArgumentNullException ex)
      {
          throw GetMissingMemberException(ex);
      }
      }
  }
}
}
