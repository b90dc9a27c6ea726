/*
 * Defines syntax tree nodes for a script language: an empty statement, a statement paired with an
 * optional semicolon, a unit holding a sequence of statements, and the source document that wraps
 * a root node. Each node keeps its children in readonly fields and exposes them to the generic
 * tree machinery through AstType, SlotCount and GetSlot. Copy and Replace produce new nodes
 * through SparksEmit.Instance and never mutate the original. Each node nests a Serializer that
 * writes children in slot order and reads them back in that same order, and a Builder that either
 * copies its origin node or asks SparksEmit for a fresh node. Lazily cached factories supply error
 * nodes and builders, while SparksSource and SparksSourceInstance create each other.
 */
#pragma warning disable 1591

namespace Snowflake.CodeModeling.Spark.Script.AST {

  /// <summary>
  /// Statement node whose only child is an optional semicolon, so it has exactly one slot.
  /// </summary>
  public class SparksEmptyStat : SparksStat
    {
    #region Members

    /// <summary>
    /// Holds no value when the statement has no semicolon token; a Copy with semicolon set to false
    /// produces that empty state.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<SparksPunctuator> Semicolon;

    public const string NodeName = @"EmptyStat";

    /// <summary>
    /// Private to the class and read only through the nested Serializer's Key property.
    /// </summary>
    private const long uniqueKey = 638366911394854080L;

    #endregion Members

    #region Constructors

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal  SparksEmptyStat(Zenletia.Common.AST.Option<SparksPunctuator> semicolon): this (semicolon, 0)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal  SparksEmptyStat(Zenletia.Common.AST.Option<SparksPunctuator> semicolon, ref Zenletia.Common.AST.LocationInfo locationInfo): this (ref locationInfo, semicolon)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private static bool MemberValidation()
    {
      if (null != null)
      {
        throw new System.ArgumentNullException(null, @"SparksEmptyStat must not contain null members.");
      }
      return true;
    }


    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected  SparksEmptyStat(Zenletia.Common.AST.Option<SparksPunctuator> semicolon, int __filler): base (0)
    {
      this.Semicolon = semicolon;
    }
    


    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected  SparksEmptyStat(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<SparksPunctuator> semicolon): base (ref locationInfo, false)
    {
      this.Semicolon = semicolon;
    }


    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected  SparksEmptyStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base (ref locationInfo, isError)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SparksEmptyStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SparksEmptyStat(ref Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true)
    {

    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected  SparksEmptyStat(Zenletia.Common.AST.PlainAtom node): base(node)
    {
    }

    #endregion Constructors

    #region Properties

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int AstType
    {
      get
      {
        return SparksConstants.EmptyStat;
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      if (index == 0) return Semicolon.Fill(ref slot);

      throw new System.ArgumentException("Index out of bounds");
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int SlotCount
    {
      get
      {
        return 1;
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private class Factory1186: Zenletia.Common.AST.Factory<SparksEmptyStat, Builder>
    {
      protected override SparksEmptyStat CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
       => new SparksEmptyStat(ref location);


      protected override SparksEmptyStat CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
       => new SparksEmptyStat(text);

      public override SparksEmptyStat.Builder CreateBuilder(SparksEmptyStat node)
        => new Builder(node);
    }

    /// <summary>
    /// Cached instance, created on the first read of Factory and reused afterwards.
    /// </summary>
    private static Factory1186 factory;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public static Zenletia.Common.AST.Factory<SparksEmptyStat, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new Factory1186());
      }
    }
    #endregion Properties

    #region Methods

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public SparksEmptyStat Copy(bool? semicolon = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = SparksEmit.Instance.CreateEmptyStat(semicolon.HasValue? semicolon.Value? (SparksPunctuator)Punctuator.Semicolon :Zenletia.Common.AST.Option.Empty: this.Semicolon);

      TrackCopy(result, trackerTokenSource);
      return result;
    }
  
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return SparksEmit.Instance.CreateEmptyStat(ctx.Apply<SparksPunctuator>(this.Semicolon));
    }
    #endregion Methods

    #region Nested Types

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparksEmptyStat>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(SparksEmptyStat node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        node.Semicolon.Serialize(ctx);
      }

      protected override SparksEmptyStat CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Uses the filler constructor, so a deserialized node gets no location info.
        return new SparksEmptyStat(Zenletia.Common.AST.Option<SparksPunctuator>.Read(ctx), 0);
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SparksEmptyStat>
    {
      bool? semicolon;

      /// <summary>
      /// Only records presence: an origin with a semicolon sets the flag to true, while an origin
      /// without one leaves it null, which Copy treats as keeping the origin's empty option.
      /// </summary>
      public Builder(SparksEmptyStat origin = null): base (origin)
      {
        if (origin != null)
        {
          if (origin.Semicolon.HasValue)
          {
            this.semicolon = origin.Semicolon.HasValue;
          }
        }
      }

      public override int TypeId
      {
        get
        {
          return SparksConstants.EmptyStat;
        }
      }

      public bool? Semicolon
      {
        get
        {
          return this.semicolon;
        }
        set
        {
          this.semicolon = value;
          this.SetModified();
        }
      }

      /// <summary>
      /// With an origin, the node is built by Copy, so an unset flag keeps the origin's semicolon
      /// and CopyTrackerToken links the copy. Without an origin, SparksEmit.EmptyStat receives the
      /// flag and the collected comments, and any ArgumentNullException is rethrown as the
      /// builder's missing-member exception.
      /// </summary>
      protected override SparksEmptyStat BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(semicolon, this.CopyTrackerToken);
        }

        try
        {
          return SparksEmit.Instance.EmptyStat(this.semicolon, this.Comments);
        }
        catch(System.ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
    #endregion Nested Types
  }

  /// <summary>
  /// Document of the AST
  /// </summary>
  public class SparksSource : Zenletia.Common.AST.AstSource
  {
    /// <summary>
    /// Read by the nested Serializer's Key through SparksSource.uniqueKey; the nested class may
    /// read this private constant.
    /// </summary>
    private const long uniqueKey = 638366750981487330L;

    #region Constructors
    /// <summary>
    /// The base gets the metadata; the root argument becomes the source's root.
    /// </summary>
    internal SparksSource(in Zenletia.Common.AST.AstSourceMetadata md, Zenletia.Common.AST.Compound root): base(in md)
    {
      // ScriptContent later returns this same root.
      Root = root;
    }

    /// <summary>
    /// SparksSourceInstance derives from AstSourceBuilder, so the as cast always yields the same
    /// builder reference.
    /// </summary>
    internal SparksSource(SparksSourceInstance builder) : base(builder as Zenletia.Common.AST.AstSourceBuilder)
    {
    }

    /// <summary>
    /// Parameterless so Serializer.CreateObject can create an empty instance, which deserialization
    /// then fills.
    /// </summary>
    private SparksSource()
    {
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Returns Root itself, so it reflects whatever root the base holds.
    /// </summary>
    public Zenletia.Common.AST.Compound ScriptContent
    {
      get
      {
        return this.Root;
      }
    }

    public override string Language
    {
      get
      {
        return "Spark Scripts";
      }
    }

    public override Zenletia.Common.AST.LanguageServices Services
    {
      get
      {
        // Returns the shared language services instance, not a new object per source.
        return SparksLanguageServices.Instance;
      }
    }

    #endregion Properties   
	
    #region Methods

    /// <summary>
    /// Wraps this source in a SparksSourceInstance; that builder's CreateSource turns it back into
    /// a new SparksSource.
    /// </summary>
    protected override Zenletia.Common.Store.RepositoryItemBuilder CreateBuilder()
    {
      return new SparksSourceInstance(this);
    }

    [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    protected class Serializer : Zenletia.Common.AST.AstSource.Serializer<SparksSource>
    {
      protected override SparksSource CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new SparksSource();
      }

      protected override void SerializeSourceImpl(SparksSource node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
      }

      protected override void DeserializeSourceImpl(SparksSource node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
      }

      public override long Key
      {
        get
        {
          return SparksSource.uniqueKey;
        }
      }
    }

    #endregion Methods
  }

  /// <summary>
  /// Builder for SparksSource, started either from a name and text encoding or from an existing
  /// source.
  /// </summary>
  public class SparksSourceInstance : Zenletia.Common.AST.AstSourceBuilder
  {
    public SparksSourceInstance(string name, System.Text.Encoding encoding): base(name, encoding)
    {
    }

    public SparksSourceInstance(SparksSource source): base(source)
    {
    }

    /// <summary>
    /// Passes itself to the internal SparksSource constructor, which hands it to the base as an
    /// AstSourceBuilder.
    /// </summary>
    protected override Zenletia.Common.AST.AstSource CreateSource()
    {
      return new SparksSource(this);
    }
  }

  /// <summary>
  /// Statement
  /// </summary>
  public abstract class SparksStat : SparksCompound, SnowFlake.Common.Script.Ast.IScriptStat
    {
    #region Members

    /// <summary>
    /// Also used as the parameter name in SparksStatWithTermination's ArgumentNullException.
    /// </summary>
    public const string NodeName = @"Stat";

    #endregion Members

    #region Constructors

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected  SparksStat(int __filler): base (0)
    {
    }



    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected  SparksStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base (ref locationInfo, isError)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SparksStat(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SparksStat(ref Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true)
    {

    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected  SparksStat(Zenletia.Common.AST.PlainAtom node): base(node)
    {
    }

    #endregion Constructors
  }

  /// <summary>
  /// Statement node that pairs an inner top-level element with an optional semicolon, in two slots:
  /// the element first, then the semicolon.
  /// </summary>
  public class SparksStatWithTermination : SparksStat, SnowFlake.Common.Script.Ast.IScriptStatWithTermination, Miberia.AnsiSql.AST.ITopLevelElement
    {
    #region Members

    /// <summary>
    /// Non-null for nodes created through the validating internal constructors; error and text
    /// constructors leave it unassigned.
    /// </summary>
    public readonly Miberia.AnsiSql.AST.ITopLevelElement Stat;

    public readonly Zenletia.Common.AST.Option<SparksPunctuator> Semicolon;

    public const string NodeName = @"StatWithTermination";

    private const long uniqueKey = 638366750981471730L;

    #endregion Members

    #region Constructors

    /// <summary>
    /// Gets the stat.
    /// </summary>
    /// <returns></returns>
    public Miberia.AnsiSql.AST.ITopLevelElement GetStat()
    {
      return Stat;
    }

    /// <summary>
    /// The as cast returns null when Stat does not implement IScriptTopLevelElement, so callers
    /// through this interface can receive null.
    /// </summary>
    SnowFlake.Common.Script.Ast.IScriptTopLevelElement SnowFlake.Common.Script.Ast.IScriptStatWithTermination.GetStat() => Stat as SnowFlake.Common.Script.Ast.IScriptTopLevelElement;

    public SnowFlake.Common.Script.Ast.RelationKind RelationKind => SnowFlake.Common.Script.Ast.RelationKind.SqlStatement;

    /// <summary>
    /// True exactly when the semicolon option holds a value.
    /// </summary>
    public bool HasTerminationToken() => Semicolon.HasValue;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal  SparksStatWithTermination(Miberia.AnsiSql.AST.ITopLevelElement stat, Zenletia.Common.AST.Option<SparksPunctuator> semicolon): this (MemberValidation(stat)?stat:null, semicolon, 0)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private static bool MemberValidation(Miberia.AnsiSql.AST.ITopLevelElement stat)
    {
      if (null == stat)
      {
        throw new System.ArgumentNullException(SparksStat.NodeName, @"SparksStatWithTermination must not contain null members.");
      }
      return true;
    }


    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected  SparksStatWithTermination(Miberia.AnsiSql.AST.ITopLevelElement stat, Zenletia.Common.AST.Option<SparksPunctuator> semicolon, int __filler): base (0)
    {
      this.Stat = stat;
      this.Semicolon = semicolon;
    }
    


    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal  SparksStatWithTermination(Miberia.AnsiSql.AST.ITopLevelElement stat, Zenletia.Common.AST.Option<SparksPunctuator> semicolon, ref Zenletia.Common.AST.LocationInfo locationInfo): this (ref locationInfo, MemberValidation(stat)?stat:null, semicolon)
    {
    }


    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected  SparksStatWithTermination(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.ITopLevelElement stat, Zenletia.Common.AST.Option<SparksPunctuator> semicolon): base (ref locationInfo, false)
    {
      this.Stat = stat;
      this.Semicolon = semicolon;
    }


    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected  SparksStatWithTermination(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base (ref locationInfo, isError)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SparksStatWithTermination(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SparksStatWithTermination(ref Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true)
    {

    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected  SparksStatWithTermination(Zenletia.Common.AST.PlainAtom node): base(node)
    {
    }

    #endregion Constructors

    #region Properties

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int AstType
    {
      get
      {
        return SparksConstants.StatWithTermination;
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      if (index == 0) return slot.Fill(Stat);
      if (index == 1) return Semicolon.Fill(ref slot);

      throw new System.ArgumentException("Index out of bounds");
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private class Factory1187: Zenletia.Common.AST.Factory<SparksStatWithTermination, Builder>
    {
      protected override SparksStatWithTermination CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
       => new SparksStatWithTermination(ref location);


      protected override SparksStatWithTermination CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
       => new SparksStatWithTermination(text);

      public override SparksStatWithTermination.Builder CreateBuilder(SparksStatWithTermination node)
        => new Builder(node);
    }

    private static Factory1187 factory;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public static Zenletia.Common.AST.Factory<SparksStatWithTermination, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new Factory1187());
      }
    }
    #endregion Properties

    #region Methods

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public SparksStatWithTermination Copy(Miberia.AnsiSql.AST.ITopLevelElement stat = null, bool? semicolon = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = SparksEmit.Instance.CreateStatWithTermination(stat ?? this.Stat, semicolon.HasValue? semicolon.Value? (SparksPunctuator)Punctuator.Semicolon :Zenletia.Common.AST.Option.Empty: this.Semicolon);

      TrackCopy(result, trackerTokenSource);
      return result;
    }
  
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Applies the replacer to both children in slot order and builds a new node from the
      // results.
      return SparksEmit.Instance.CreateStatWithTermination(ctx.Apply<Miberia.AnsiSql.AST.ITopLevelElement>(this.Stat), ctx.Apply<SparksPunctuator>(this.Semicolon));
    }
    #endregion Methods

    #region Nested Types

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparksStatWithTermination>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      /// <summary>
      /// Writes the element, then the semicolon; CreateObject reads them in the same order and
      /// casts the first value, so a stored object that is not an ITopLevelElement throws
      /// InvalidCastException.
      /// </summary>
      protected override void WriteChildren(SparksStatWithTermination node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Stat);
        node.Semicolon.Serialize(ctx);
      }

      protected override SparksStatWithTermination CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new SparksStatWithTermination((Miberia.AnsiSql.AST.ITopLevelElement)ctx.Read(), Zenletia.Common.AST.Option<SparksPunctuator>.Read(ctx), 0);
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SparksStatWithTermination>
    {
      /// <summary>
      /// Member wrapper that can hold either a finished element or a nested builder, set through
      /// SetValue or SetBuilder.
      /// </summary>
      Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.ITopLevelElement> stat;
      bool? semicolon;

      public Builder(SparksStatWithTermination origin = null): base (origin)
      {
        if (origin != null)
        {
          // Seeds the member with the origin's element, so BuildImpl sees the original statement
          // unless it is replaced.
          this.stat.Value = origin.Stat;
          if (origin.Semicolon.HasValue)
          {
            this.semicolon = origin.Semicolon.HasValue;
          }
        }
      }

      public override int TypeId
      {
        get
        {
          return SparksConstants.StatWithTermination;
        }
      }

      public Miberia.AnsiSql.AST.ITopLevelElement Stat
      {
        get
        {
          return this.stat.Value;
        }
        set
        {
          // Rejecting null here keeps the builder from storing a missing statement through this
          // setter.
          if(value == null)
          {
            throw new System.ArgumentNullException("value", "Stat value can't be null.");
          }
          this.stat.SetValue(value, this);
        }
      }

      /// <summary>
      /// Gets a nested builder for the statement through the base builder interface; the field is
      /// passed by ref so that builder can replace the member's content.
      /// </summary>
      public TBuilder GetStatBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : class, Miberia.AnsiSql.AST.ITopLevelElement where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.stat);
      }
      
      public void SetStatBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : class, Miberia.AnsiSql.AST.ITopLevelElement
      {
        this.stat.SetBuilder(builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.ITopLevelElement> GetStatSlot()
      {
        // The static lambda returns a ref to this builder's own field, so the proxy reads and
        // writes the member in place without capturing state.
        return CreateMemberProxy(this, static builder => ref builder.stat);
      }

      public bool? Semicolon
      {
        get
        {
          return this.semicolon;
        }
        set
        {
          this.semicolon = value;
          this.SetModified();
        }
      }

      /// <summary>
      /// With an origin, Copy receives the member's value, and Copy's ?? keeps the origin's element
      /// if that value is null. Without an origin, SparksEmit.StatWithTermination gets the element,
      /// the semicolon flag and the comments, and any ArgumentNullException, such as one for a
      /// missing statement, is rethrown as the builder's missing-member exception.
      /// </summary>
      protected override SparksStatWithTermination BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(this.stat.GetValue(), this.semicolon, this.CopyTrackerToken);
        }

        try
        {
          return SparksEmit.Instance.StatWithTermination(this.stat.GetValue(), this.semicolon, this.Comments);
        }
        catch(System.ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
    #endregion Nested Types
  }

  /// <summary>
  /// Unit
  /// </summary>
  public class SparksUnit : SparksCompound, SnowFlake.Common.Script.Ast.IScriptUnit
    {
    #region Members

    public readonly Zenletia.Common.AST.Sequence<SparksStat> Stats;

    public const string NodeName = @"Unit";

    private const long uniqueKey = 638366750981472910L;

    #endregion Members

    #region Constructors

    /// <summary>
    /// Returns the same Stats object through a reference conversion, so enumeration sees the node's
    /// own sequence rather than a copy.
    /// </summary>
    public System.Collections.Generic.IEnumerable<SnowFlake.Common.Script.Ast.IScriptStat> GetStatements()
    {
      return this.Stats;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal  SparksUnit(Zenletia.Common.AST.Sequence<SparksStat> stats): this (MemberValidation(stats)?stats:null, 0)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private static bool MemberValidation(Zenletia.Common.AST.Sequence<SparksStat> stats)
    {
      if (null == stats)
      {
        throw new System.ArgumentNullException(nameof(Stats), @"SparksUnit must not contain null members.");
      }
      return true;
    }


    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected  SparksUnit(Zenletia.Common.AST.Sequence<SparksStat> stats, int __filler): base (0)
    {
      this.Stats = stats;
    }
    


    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal  SparksUnit(Zenletia.Common.AST.Sequence<SparksStat> stats, ref Zenletia.Common.AST.LocationInfo locationInfo): this (ref locationInfo, MemberValidation(stats)?stats:null)
    {
    }


    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected  SparksUnit(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<SparksStat> stats): base (ref locationInfo, false)
    {
      this.Stats = stats;
    }


    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected  SparksUnit(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base (ref locationInfo, isError)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SparksUnit(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text)
    {
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SparksUnit(ref Zenletia.Common.AST.LocationInfo locationInfo): base(ref locationInfo, true)
    {

    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected  SparksUnit(Zenletia.Common.AST.PlainAtom node): base(node)
    {
    }

    #endregion Constructors

    #region Properties

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int AstType
    {
      get
      {
        return SparksConstants.Unit;
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      // The whole sequence occupies slot 0 and fills it through its own Fill; other indices throw.
      if (index == 0) return Stats.Fill(ref slot);

      throw new System.ArgumentException("Index out of bounds");
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int SlotCount
    {
      get
      {
        return 1;
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    private class Factory1188: Zenletia.Common.AST.Factory<SparksUnit, Builder>
    {
      protected override SparksUnit CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
       => new SparksUnit(ref location);


      protected override SparksUnit CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
       => new SparksUnit(text);

      public override SparksUnit.Builder CreateBuilder(SparksUnit node)
        => new Builder(node);
    }

    private static Factory1188 factory;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public static Zenletia.Common.AST.Factory<SparksUnit, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new Factory1188());
      }
    }
    #endregion Properties

    #region Methods

    /// <summary>
    /// A null stats keeps the current sequence, while any non-null one, even an empty one, replaces
    /// it; for example, Copy(empty) yields a unit with no statements.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public SparksUnit Copy(Zenletia.Common.AST.Sequence<SparksStat> stats = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = SparksEmit.Instance.CreateUnit(stats ?? this.Stats);

      TrackCopy(result, trackerTokenSource);
      return result;
    }
  
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // The replacer is applied to the sequence as a whole, and a new unit is built from its
      // result.
      return SparksEmit.Instance.CreateUnit(ctx.Apply<SparksStat>(this.Stats));
    }
    #endregion Methods

    #region Nested Types

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparksUnit>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(SparksUnit node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        node.Stats.Serialize(ctx);
      }

      protected override SparksUnit CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Reads the sequence written by WriteChildren and uses the filler constructor, so no null
        // check or location info applies.
        return new SparksUnit(Zenletia.Common.AST.Sequence<SparksStat>.Read(ctx), 0);
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SparksUnit>
    {
      /// <summary>
      /// The sequence can be held in two forms: a plain sequence, and a lazily created sequence
      /// builder, which takes precedence in BuildImpl once it exists.
      /// </summary>
      Zenletia.Common.AST.Sequence<SparksStat> stats;

      private Zenletia.Common.AST.SequenceBuilder<SparksStat> statsBuilder;

      public Builder(SparksUnit origin = null): base (origin)
      {
        if (origin != null)
        {
          this.stats = origin.Stats;
        }
      }

      public override int TypeId
      {
        get
        {
          return SparksConstants.Unit;
        }
      }

      public Zenletia.Common.AST.SequenceBuilder<SparksStat> StatsBuilder
      {
        get
        {
          // Created on first access from the current stats, so edits made through it start from
          // that sequence.
          return this.statsBuilder ?? (this.statsBuilder = base.CreateSequenceBuilder(this.stats));
        }
      }

      public Zenletia.Common.AST.Sequence<SparksStat> Stats
      {
        get
        {
          return this.stats;
        }
        set
        {
          this.stats = value;
          this.SetModified();
          // Dropping the sequence builder makes the newly set sequence win; for example, reading
          // StatsBuilder, adding a statement, then assigning Stats = s builds from s, and the
          // added statement is lost.
          this.statsBuilder = null;
        }
      }

      /// <summary>
      /// Uses the sequence builder's result when one exists, otherwise the plain sequence. With an
      /// origin, Copy keeps the origin's statements when that value is null.
      /// </summary>
      protected override SparksUnit BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(this.statsBuilder?.Build() ?? stats, this.CopyTrackerToken);
        }

        try
        {
          // Without an origin, the unit is created through SparksEmit.Unit, and any
          // ArgumentNullException is rethrown as the builder's missing-member exception.
          return SparksEmit.Instance.Unit(this.statsBuilder?.Build() ?? stats);
        }
        catch(System.ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
    #endregion Nested Types
  }
}
#pragma warning restore 1591
