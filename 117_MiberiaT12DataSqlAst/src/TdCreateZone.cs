/*
 * Defines an immutable syntax-tree node holding the keywords Create and Zone, a required name, and
 * an optional TdZoneRoot wrapped in Option, together with its error-node factory, serializer and
 * mutable builder. The internal constructors validate only the three required children; ZoneRoot
 * is stored as given. GetSlot exposes the four children by position, and the optional child fills
 * its own slot through Option. Copy, Replace and Builder.BuildImpl each get a new node from
 * TdEmit.Instance. The serializer writes the three required children and then the option, and
 * reads them back in that order.
 */
using System;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
  public class TdCreateZone : SqlDataDefinitionLanguage, IT12DataAst
  {
    #region Members

    public readonly SqlKeyword Create;
    public readonly SqlKeyword Zone;
    public readonly SqlName Name;
    /// <summary>
    /// An Option rather than a nullable reference, so slot filling, serialization and replacement
    /// each go through the Option's own methods.
    /// </summary>
    public readonly Option<TdZoneRoot> ZoneRoot;

    #endregion

    public const String NodeName = "CreateZone";

    static readonly Nil InitToken;

    static NodeFactory factory;

    /// <summary>
    /// Returned as the Serializer's Key to pick this type's serializer.
    /// </summary>
    private const Int64 uniqueKey = 639276723624000062L;

    /// <summary>
    /// Reading TdLanguageServices.InitToken runs that type's static initialization before any
    /// TdCreateZone is created.
    /// </summary>
    static TdCreateZone()
    {
      InitToken = TdLanguageServices.InitToken;
    }

    #region Constructors and Factory

    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always forwards create
    /// unchanged; zoneRoot is not checked.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdCreateZone(
      SqlKeyword create,
      SqlKeyword zone,
      SqlName name,
      Option<TdZoneRoot> zoneRoot)
      : this(
        MemberValidation(create, zone, name) ? create : null,
        zone,
        name,
        zoneRoot,
        0)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword create, SqlKeyword zone, SqlName name)
    {
      // Returns the name of the first null among Create, Zone and Name in that order; with zone
      // and name both null, the exception names Zone.
      String paramName
        = create == null ? "Create"
        : zone == null ? "Zone"
        : name == null ? "Name"
        : null;

      if (paramName != null)
        throw new ArgumentNullException(paramName, "TdCreateZone must not contain null members.");

      return true;
    }

    /// <summary>
    /// The __filler argument only separates this unvalidated overload; the serializer uses it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCreateZone(
      SqlKeyword create,
      SqlKeyword zone,
      SqlName name,
      Option<TdZoneRoot> zoneRoot,
      Int32 __filler)
      : base(0)
    {
      _ = InitToken;
      Create = create;
      Zone = zone;
      Name = name;
      ZoneRoot = zoneRoot;
    }

    /// <summary>
    /// Validates in the same way, then chains to the located constructor, which passes isError
    /// false.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdCreateZone(
      SqlKeyword create,
      SqlKeyword zone,
      SqlName name,
      Option<TdZoneRoot> zoneRoot,
      ref LocationInfo locationInfo)
      : this(
        ref locationInfo,
        MemberValidation(create, zone, name) ? create : null,
        zone,
        name,
        zoneRoot)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCreateZone(
      ref LocationInfo locationInfo,
      SqlKeyword create,
      SqlKeyword zone,
      SqlName name,
      Option<TdZoneRoot> zoneRoot)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      Create = create;
      Zone = zone;
      Name = name;
      ZoneRoot = zoneRoot;
    }
    
    /// <summary>
    /// The error-node constructors set no children, so the three references are null and ZoneRoot
    /// is the Option default.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCreateZone(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdCreateZone(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdCreateZone(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdCreateZone(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Int32 AstType { get { return TdConstants.CreateZone; } }

    /// <summary>
    /// Slots 0 to 2 are the required children; slot 3 lets the Option fill the slot, and any other
    /// index throws, matching SlotCount 4.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Int32 GetSlot(Int32 index, ref Slot slot)
    {
      switch (index)
      {
      case 0:
        return slot.Fill(Create);
      case 1:
        return slot.Fill(Zone);
      case 2:
        return slot.Fill(Name);
      case 3:
        return ZoneRoot.Fill(ref slot);
      default:
        throw new ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Int32 SlotCount { get { return 4; } }

    #endregion

    #region Node Building Methods
    
    /// <summary>
    /// Created on first read, then reused.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdCreateZone, TdCreateZone.Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdCreateZone, TdCreateZone.Builder>
    {
      protected override TdCreateZone CreateErrorNode(ref LocationInfo location)
      {
        return new TdCreateZone(ref location);
      }

      protected override TdCreateZone CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdCreateZone(text);
      }

      public override TdCreateZone.Builder CreateBuilder(TdCreateZone node)
      {
        return new TdCreateZone.Builder(node);
      }
    }

    /// <summary>
    /// Create and Zone are always kept. A null name keeps Name. A null Nullable zoneRoot keeps
    /// ZoneRoot, while any Option passed in, including an empty one, replaces it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdCreateZone Copy(
      SqlName name = null,
      Option<TdZoneRoot>? zoneRoot = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdCreateZone result = 
        TdEmit.Instance.CreateCreateZone(
          Create,
          Zone,
          name ?? Name,
          zoneRoot.HasValue ? zoneRoot.Value : ZoneRoot);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Every child goes through the context, and the optional one is passed as an Option.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdEmit.Instance.CreateCreateZone(
        ctx.Apply(Create),
        ctx.Apply(Zone),
        ctx.Apply(Name),
        ctx.Apply(ZoneRoot));
    }
    
    #endregion

    #region Serializer
    
    /// <summary>
    /// Registered through MEF as an ISerializerDelegate.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdCreateZone>
    {
      public override Int64 Key { get { return uniqueKey; } }

      protected override void WriteChildren(TdCreateZone node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Create);
        ctx.Write(node.Zone);
        ctx.Write(node.Name);
        
        // The option serializes itself after the three required children, and CreateObject reads
        // it back with Option.Read at the same position.
        node.ZoneRoot.Serialize(ctx);
      }

      protected override TdCreateZone CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new TdCreateZone(
          (SqlKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (SqlName)ctx.Read(),
          Option<TdZoneRoot>.Read(ctx),
          0);
      }
    }
    
    #endregion

    #region Node Builder Class
    
    /// <summary>
    /// The new modifier hides a Builder inherited from the base class. This one tracks only Name
    /// and ZoneRoot; Create and Zone survive only through Origin.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdCreateZone>
    {
      Member<SqlName> name;
      Member<TdZoneRoot> zoneRoot;

      public Builder(TdCreateZone origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          this.name.Value = origin.Name;

          // An empty ZoneRoot leaves the member unset instead of storing a value.
          if (origin.ZoneRoot.HasValue)
            this.zoneRoot.Value = origin.ZoneRoot.Value;
        }
      }

      public override Int32 TypeId
      {
        get { return TdConstants.CreateZone; }
      }

      #region Name
		
      public SqlName Name
      {
        get { return this.name.Value; }
        // Name cannot be null, but the ZoneRoot setter below accepts null, which fits an optional
        // child.
        set
        {
          this.name.SetValue(
            value ?? throw new ArgumentNullException("value", "Name value can't be null."),
            this);
        }
      }

      /// <summary>
      /// Returns a child builder bound to the name member so the name can be edited in place.
      /// </summary>
      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder(factory, ref this.name);
      }
      
      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlName
      {
        this.name.SetBuilder(builder, this);
      }
      
      /// <summary>
      /// The proxy reaches the member field by reference.
      /// </summary>
      public MemberProxy<SqlName> GetNameSlot()
      {
        return CreateMemberProxy<Builder, SqlName>(
          this,
          builder => ref builder.name);
      }

      #endregion

      #region ZoneRoot
		
      public TdZoneRoot ZoneRoot
      {
        get { return this.zoneRoot.Value; }
        set
        {
          this.zoneRoot.SetValue(value, this);
        }
      }

      public TBuilder GetZoneRootBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TdZoneRoot
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Binds a child builder to the zoneRoot member in the same way as for the name.
        return this.GetBuilder(factory, ref this.zoneRoot);
      }
      
      public void SetZoneRootBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TdZoneRoot
      {
        this.zoneRoot.SetBuilder(builder, this);
      }
      
      public MemberProxy<TdZoneRoot> GetZoneRootSlot()
      {
        return CreateMemberProxy<Builder, TdZoneRoot>(
          this,
          builder => ref builder.zoneRoot);
      }

      #endregion

#region Building

      /// <summary>
      /// A zoneRoot child builder, when present, is cast to TdZoneRoot.Builder and built; otherwise
      /// its stored Value is used. On the Origin path, that result is wrapped with Option.New and
      /// passed to Copy, so it always replaces the origin's ZoneRoot. Without an origin, a missing
      /// name surfaces as an ArgumentNullException and is turned into a missing-member exception.
      /// </summary>
      protected override TdCreateZone BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(
            this.name.GetValue(),
            Option.New(((TdZoneRoot.Builder)this.zoneRoot.Builder)?.Build() ?? this.zoneRoot.Value),
            this.CopyTrackerToken);
        }
        else
        {
          try
          {
            return 
              TdEmit.Instance.CreateZone(
                this.name.GetValue(),
                ((TdZoneRoot.Builder)this.zoneRoot.Builder)?.Build() ?? this.zoneRoot.Value,
                Comments);
          }
          catch (ArgumentNullException e)
          {
            throw GetMissingMemberException(e);
          }
        }
      }

#endregion
    }
    
    #endregion

    #region Semantic Methods

    /// <summary>
    /// Links this node to the same TdLanguageServices instance used by the other nodes in this file
    /// set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

    #endregion
  }
}
