/*
 * Adds an optional ON NULL part after the BY and DEFAULT keywords that the base SqlByDefault node
 * holds. The internal constructors check that both keywords are present, then pass to protected
 * constructors that give them to the base and store OnNull. The error constructors cover a
 * location or raw text. Every constructor reads InitToken, which the static constructor copies
 * from OraLanguageServices. Three slots, the serializer and Replace all use the order By, Default,
 * OnNull. The nested Builder exposes only OnNull; build either copies its origin or asks OraEmit
 * for a new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
  /// <summary>
  /// Represents BY DEFAULT.
  /// </summary>
  public class OraByDefault: SqlByDefault
	{
    public const string NodeName = "ByDefault";
    
    readonly static Nil InitToken;

    private static NodeFactory factory;

    private const long uniqueKey = 639276723779960799L;
    
    [ExcludeFromCodeCoverage]
    internal OraByDefault(SqlKeyword by, SqlKeyword @default, Option<OraOnNull> onNull) : this(MemberValidation(by, @default) ? by : null, @default, onNull, 0)
    {}
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword by, SqlKeyword @default)
    {
      // By is checked first, so when both keywords are null the reported parameter is "By".
      var parameterName = by == null ? "By" : @default == null ? "Default" : null;
      
      if (parameterName != null)
      {
        throw new ArgumentNullException(parameterName, "OraByDefault must not contain null members.");
      }
      return true;
    }
    
    [ExcludeFromCodeCoverage]
    protected OraByDefault(SqlKeyword by, SqlKeyword @default, Option<OraOnNull> onNull, int __filler) : base(by, @default, 0)
    {
      _ = InitToken;
      this.OnNull = onNull;
    }
    
    [ExcludeFromCodeCoverage]
    internal OraByDefault(SqlKeyword by, SqlKeyword @default, Option<OraOnNull> onNull, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(by, @default) ? by : null, @default, onNull) {}
    
    [ExcludeFromCodeCoverage]
    protected OraByDefault(ref LocationInfo locationInfo, SqlKeyword by, SqlKeyword @default, Option<OraOnNull> onNull) : base(ref locationInfo, by, @default)
    {
      _ = InitToken;
      this.OnNull = onNull;
    }

    [ExcludeFromCodeCoverage]
    protected OraByDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal OraByDefault(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal OraByDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected OraByDefault(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return OraConstants.ByDefault;
      }
    }
    
    [AfterAttribute("Default")]
    public readonly Option<OraOnNull> OnNull;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        // Slot order By, Default, OnNull; the first two come from the base class, and SlotCount is
        // 3.
        case 0: return slot.Fill(By);
        case 1: return slot.Fill(Default);
        case 2: return OnNull.Fill(ref slot);
        // Any index outside 0 to 2 is rejected.
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 3; }
    }
    
    [ExcludeFromCodeCoverage]
    public static Factory<OraByDefault, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    [ExcludeFromCodeCoverage]
    public OraByDefault Copy(Nullable<Option<OraOnNull>> onNull = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // By and Default are always kept. A null onNull keeps the current value; any supplied Option
      // replaces it, so an empty Option removes ON NULL.
      var __result = OraEmit.Instance.CreateByDefault(
          By,
          Default,
          onNull.HasValue ? onNull.Value : OnNull
      );
      TrackCopy(__result, trackerTokenSource);
      return __result;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // The replacer reaches the inherited keywords as well as OnNull.
      return OraEmit.Instance.CreateByDefault(
          ctx.Apply<SqlKeyword>(By),
          ctx.Apply<SqlKeyword>(Default),
          ctx.Apply<OraOnNull>(OnNull)
      );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      // Tells callers that this node belongs to the Ora language services, not to the base SQL
      // ones.
      get { return OraLanguageServices.Instance; }
    }

    /// <summary>
    /// Reading OraLanguageServices.InitToken here makes sure that class is initialized before the
    /// first OraByDefault is created or any of its static members is used.
    /// </summary>
    static OraByDefault()
    {
      InitToken = OraLanguageServices.InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OraByDefault, Builder>
    {
      protected override OraByDefault CreateErrorNode(ref LocationInfo location)
      {
        return new OraByDefault(ref location);
      }

      protected override OraByDefault CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraByDefault(text);
      }
    
      public override Builder CreateBuilder(OraByDefault node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: Compound.CompoundSerializer<OraByDefault>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(OraByDefault node, SerializerContext ctx)
      {
        // Must match the read order in CreateObject: By, Default, then the optional OnNull.
        ctx.Write(node.By);
        ctx.Write(node.Default);
        node.OnNull.Serialize(ctx);
      }

      protected override OraByDefault CreateObject(SerializerContext ctx)
      {
        return new OraByDefault((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<OraOnNull>.Read(ctx), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<OraByDefault>
    {
      private Member<OraOnNull> onNull;
      
      public Builder(OraByDefault origin = null): base(origin)
      {
        if (origin != null)
        {
          // OnNull is copied only when the origin has one, so the member otherwise stays unset.
          if (origin.OnNull.HasValue)
          {
            onNull.Value = origin.OnNull.Value;
          }
        }
      }
      
      public override int TypeId
      {
        get { return OraConstants.ByDefault; }
      }
      
      public OraOnNull OnNull
      {
        get { return onNull.Value; }
        
        // Unlike the Alias setter in OraAsAlias, a null value is not rejected here.
        set { onNull.SetValue(value, this); }
      }
      
      public TBuilder GetOnNullBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode: OraOnNull
          where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref onNull);
      }

      public void SetOnNullBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode: OraOnNull
      {
        onNull.SetBuilder(builder, this);
      }
      
      public MemberProxy<OraOnNull> GetOnNullSlot()
      {
        return CreateMemberProxy<Builder, OraOnNull>(this, builder => ref builder.onNull);
      }
      
      protected override OraByDefault BuildImpl()
      {
        if (Origin != null)
        {
          // A pending sub-builder wins over the stored value. The result reaches Copy as a set
          // Nullable, so it always replaces the origin's OnNull while By and Default come from the
          // origin.
          return Origin.Copy(Option.New<OraOnNull>(onNull.Builder?.Build() ?? onNull.Value), CopyTrackerToken);
        }

        try
        {
          // Only OnNull and the comments are passed to the emitter; a null member raised there
          // becomes a missing-member error.
          return OraEmit.Instance.ByDefault(onNull.Builder?.Build() ?? onNull.Value, Comments);
        }
        catch (ArgumentNullException exception)
        {
          throw GetMissingMemberException(exception);
        }
      }
    }
  }
}
