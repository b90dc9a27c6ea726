/*
 * Represents a syntax tree node made of one required alternative, either an OraCacheReads node or
 * an OraCacheNoCacheKeyword, followed by an optional logging clause. Internal constructors
 * validate the required alternative and then delegate to protected constructors that only store
 * fields; the serializer and the error factory reach those protected paths directly. GetSlot and
 * SlotCount expose the two members by index, and Copy and Replace rebuild the node through
 * OraEmit. The nested Builder collects members, possibly seeded from an existing node, and
 * BuildImpl then either copies that origin or emits a fresh node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;

namespace Miberia.Ora.Sql.Ast
{
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "Reviewed.")]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter",
      Justification = "Reviewed.")]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1505:Avoid unmaintainable code")]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1510:Use ArgumentNullException throw helper")]
  public class OraCacheNoCacheCacheReads : OraLobParametersItem
  {
    /// <summary>
    /// Required member: exactly one of the two alternatives; the internal constructors reject a
    /// choice whose Value is null.
    /// </summary>
    public readonly Choice<OraCacheReads, OraCacheNoCacheKeyword> CacheReadsOrCacheNoCache;
    /// <summary>
    /// Optional member; an empty Option means the clause is absent, and slot 1 is still reported
    /// for it.
    /// </summary>
    public readonly Option<OraLoggingClause> LoggingClause;
    public const string NodeName = "CacheNoCacheCacheReads";
    /// <summary>
    /// Created on first access to Factory and reused afterwards.
    /// </summary>
    private static OraCacheNoCacheCacheReads.NodeFactory factory;
    /// <summary>
    /// Identifies this node type to the serializer through Serializer.Key, so it must stay distinct
    /// from every other node type's key.
    /// </summary>
    private const long uniqueKey = 639276723778586206L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(
      Choice<OraCacheReads, OraCacheNoCacheKeyword> cacheReadsOrCacheNoCache)
    {
      // Only the choice is checked; the logging clause may be empty. Returns true or throws, so
      // callers can use it inside a constructor initializer.
      string missingMemberName = null;
      if (cacheReadsOrCacheNoCache.Value == null)
        missingMemberName = "CacheReadsOrCacheNoCache";
      if (missingMemberName != null)
        throw new ArgumentNullException(missingMemberName, "" +
          "OraCacheNoCacheCacheReads must not contain null members.");
      return true;
    }

    /// <summary>
    /// The ternary runs MemberValidation before chaining; its false branch is never reached,
    /// because validation throws instead of returning false.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraCacheNoCacheCacheReads(Choice<OraCacheReads, OraCacheNoCacheKeyword> cacheReadsOrCacheNoCache, Option<OraLoggingClause> loggingClause) : this(MemberValidation(cacheReadsOrCacheNoCache) ? cacheReadsOrCacheNoCache : default, loggingClause, 0) { }

    /// <summary>
    /// Same validation as above, but the chained constructor also records the source location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraCacheNoCacheCacheReads(Choice<OraCacheReads, OraCacheNoCacheKeyword> cacheReadsOrCacheNoCache, Option<OraLoggingClause> loggingClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cacheReadsOrCacheNoCache) ? cacheReadsOrCacheNoCache : default, loggingClause) { }

    /// <summary>
    /// The int parameter only makes this signature distinct. This path skips MemberValidation, so
    /// the serializer can rebuild nodes without re-checking them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraCacheNoCacheCacheReads(Choice<OraCacheReads, OraCacheNoCacheKeyword> cacheReadsOrCacheNoCache, Option<OraLoggingClause> loggingClause, int __filler)
        : base(0)
    {
      this.CacheReadsOrCacheNoCache = cacheReadsOrCacheNoCache;

      this.LoggingClause = loggingClause;

    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraCacheNoCacheCacheReads(ref LocationInfo locationInfo, Choice<OraCacheReads, OraCacheNoCacheKeyword> cacheReadsOrCacheNoCache, Option<OraLoggingClause> loggingClause)
        : base(ref locationInfo, false)
    {
      this.CacheReadsOrCacheNoCache = cacheReadsOrCacheNoCache;

      this.LoggingClause = loggingClause;

    }

    /// <summary>
    /// Produces a node with no members assigned, for error recovery; the other error constructors
    /// feed into this one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraCacheNoCacheCacheReads(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {

    }

    /// <summary>
    /// Error node built from raw text, used by NodeFactory when the input could not be parsed into
    /// members.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal protected OraCacheNoCacheCacheReads(Sequence<PlainAtom> text)
        : base(text)
    { }

    /// <summary>
    /// Error node at a known location; passes isError true to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal protected OraCacheNoCacheCacheReads(ref LocationInfo locationInfo)
        : this(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected OraCacheNoCacheCacheReads(PlainAtom node)
        : base(node)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return OraConstants.CacheNoCacheCacheReads; }
    }

    /// <summary>
    /// Slot 0 is the choice and slot 1 the logging clause; any other index throws, so this must
    /// stay in step with SlotCount.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0)
        return this.CacheReadsOrCacheNoCache.Fill(ref slot);
      if (index == 1)
        return this.LoggingClause.Fill(ref slot);
      throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<OraCacheNoCacheCacheReads, Builder>
      Factory
    {
      // Lazily creates the single NodeFactory the first time the property is read.
      get { return factory ?? (factory = new NodeFactory()); }
    }


    /// <summary>
    /// A default choice (Kind None) or a null loggingClause keeps the current value. To drop the
    /// clause, pass a non-null empty Option, not null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraCacheNoCacheCacheReads Copy(
      Choice<OraCacheReads, OraCacheNoCacheKeyword> cacheReadsOrCacheNoCache = default(Choice<OraCacheReads, OraCacheNoCacheKeyword>),
      Option<OraLoggingClause>? loggingClause = default(Option<OraLoggingClause>?),

      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newNode = OraEmit.Instance.CreateCacheNoCacheCacheReads(
        cacheReadsOrCacheNoCache.Kind == ChoiceKind.None ? this.CacheReadsOrCacheNoCache : cacheReadsOrCacheNoCache,
        loggingClause.HasValue ? loggingClause.Value : this.LoggingClause
        );
      // Records the link from this node to the copy for the given tracker source.
      base.TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }

    /// <summary>
    /// Applies the context to each member and emits a new node from the results.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return OraEmit.Instance.CreateCacheNoCacheCacheReads(
        ctx.Apply(CacheReadsOrCacheNoCache),
        ctx.Apply(LoggingClause)
      );
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraCacheNoCacheCacheReads, Builder>
    {
      protected override OraCacheNoCacheCacheReads CreateErrorNode(
        ref LocationInfo location)
      {
        return new OraCacheNoCacheCacheReads(ref location);
      }

      protected override OraCacheNoCacheCacheReads CreateErrorNode(
        Sequence<PlainAtom> text)
      {
        return new OraCacheNoCacheCacheReads(text);
      }

      public override Builder CreateBuilder(OraCacheNoCacheCacheReads node)
      {
        return new Builder(node);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(
      typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer :
      Compound.CompoundSerializer<OraCacheNoCacheCacheReads>
    {
      /// <summary>
      /// Must match the key of no other node type, or deserialization would pick the wrong
      /// delegate.
      /// </summary>
      public override long Key => uniqueKey;

      /// <summary>
      /// The write order here must match the read order in CreateObject.
      /// </summary>
      protected override void WriteChildren(
        OraCacheNoCacheCacheReads node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        node.CacheReadsOrCacheNoCache.Serialize(ctx);
        node.LoggingClause.Serialize(ctx);
      }

      /// <summary>
      /// Reads the choice and then the option, and calls the filler constructor, so no null
      /// validation runs on deserialized data.
      /// </summary>
      protected override OraCacheNoCacheCacheReads CreateObject(
        Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new OraCacheNoCacheCacheReads(
        Choice<OraCacheReads, OraCacheNoCacheKeyword>.Read(ctx),
        Option<OraLoggingClause>.Read(ctx),
        0 /*internal ctor filler*/
      );
      }
    }


    /// <summary>In-place / Partial generic builder for <see
    /// cref="OraCacheNoCacheCacheReads"/>.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraCacheNoCacheCacheReads>
    {
      /// <summary>
      /// With an origin, the choice is copied directly, while the logging clause is copied only
      /// when present, leaving the member empty otherwise.
      /// </summary>
      public Builder(OraCacheNoCacheCacheReads origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          this.cacheReadsOrCacheNoCache = origin.CacheReadsOrCacheNoCache;

          if (origin.LoggingClause.HasValue)
            this.loggingClause.Value = origin.LoggingClause.Value;

        }
      }

      public override int TypeId => OraConstants.CacheNoCacheCacheReads;

      private Choice<OraCacheReads, OraCacheNoCacheKeyword> cacheReadsOrCacheNoCache;
      private ChoiceBuilder<OraCacheReads, OraCacheNoCacheKeyword> cacheReadsOrCacheNoCacheBuilder;
      public ChoiceBuilder<OraCacheReads, OraCacheNoCacheKeyword> CacheReadsOrCacheNoCacheBuilder
      {
        get
        {
          // Created lazily and seeded with the current choice; once it exists, BuildImpl takes its
          // result in preference to the field.
          return cacheReadsOrCacheNoCacheBuilder 
          ?? (cacheReadsOrCacheNoCacheBuilder = CreateChoiceBuilder(cacheReadsOrCacheNoCache));
        }
      }

      public Choice<OraCacheReads, OraCacheNoCacheKeyword> CacheReadsOrCacheNoCache
      {
        get { return cacheReadsOrCacheNoCache; }
        set
        {
          // A null alternative is rejected only when there is no origin. With an origin, a null
          // value is accepted and stored.
          if (Origin == null && value.Value == null)
            throw new ArgumentNullException(nameof(value), "" +
              "CacheReadsOrCacheNoCache value can't be null.");
          cacheReadsOrCacheNoCache = value;
          SetModified();
          // Drops any earlier sub-builder so that it cannot override the value just set when
          // BuildImpl runs.
          cacheReadsOrCacheNoCacheBuilder = null;
        }
      }
      private Member<OraLoggingClause> loggingClause;

      public OraLoggingClause LoggingClause
      {
        get { return loggingClause.Value; }
        set { loggingClause.SetValue(value, this); }
      }
      /// <summary>
      /// Returns a typed builder for the logging clause through the shared member storage, so edits
      /// made through it are picked up by BuildImpl.
      /// </summary>
      public TBuilder GetLoggingClauseBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : OraLoggingClause
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder<OraLoggingClause, TNode, TBuilder>(
          factory, ref loggingClause);
      }
      public void SetLoggingClauseBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : OraLoggingClause
      {
        // The cast narrows the typed builder to the member's declared type before it is stored.
        loggingClause.SetBuilder((IAstBuilder<OraLoggingClause>)builder, this);
      }
      /// <summary>
      /// Exposes the logging clause storage by reference, so generic code can read or replace it.
      /// </summary>
      public MemberProxy<OraLoggingClause> GetLoggingClauseSlot()
      {
        return CreateMemberProxy(this,

          b => ref b.loggingClause
        );
      }

      protected override OraCacheNoCacheCacheReads BuildImpl()
      {
        // Building from an origin goes through Copy, so copy tracking applies; a sub-builder's
        // result is also written back into the choice field.
        if (Origin != null)
          return Origin.Copy(
            cacheReadsOrCacheNoCacheBuilder != null ? cacheReadsOrCacheNoCache = cacheReadsOrCacheNoCacheBuilder.Build() : cacheReadsOrCacheNoCache, loggingClause: Option.New(
            loggingClause.Builder?.Build() ?? this.loggingClause.Value),

            trackerTokenSource: CopyTrackerToken);

        // Without an origin, the emitter may throw ArgumentNullException for a missing member.
        // That exception is turned into the builder's missing-member exception.
        try
        {
          return OraEmit.Instance.CacheNoCacheCacheReads(
          cacheReadsOrCacheNoCacheBuilder != null ? cacheReadsOrCacheNoCache = cacheReadsOrCacheNoCacheBuilder.Build() : cacheReadsOrCacheNoCache,
          loggingClause.Builder?.Build() ?? this.loggingClause.Value
          );
        }
        catch (ArgumentNullException x)
        {
          throw GetMissingMemberException(x);
        }
      }

    }
  }
}
