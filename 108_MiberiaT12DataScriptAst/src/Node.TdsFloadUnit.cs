using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
  /// <summary>
  /// Provides the definition of a Terdata Fast Load FLOAD unit. 
  /// </summary>
  /// <remarks>The FLOAD statement(s) are grammar dependent.</remarks>
  public class TdsFloadUnit : TdsUnit, ISqlCodeUnit
  {
    /// <summary>
    /// String representation of the AST node name. 
    /// </summary>
    public const string NodeName = "FloadUnit";
    /// <summary>
    ///  A copy of the Factory for <see cref="TdsFloadUnit"/>, created lazily.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// The factory for <see cref="TdsFloadUnit"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsFloadUnit, Builder>
    {
      protected override TdsFloadUnit CreateErrorNode(ref LocationInfo location)
      {
        return new TdsFloadUnit(ref location);
      }
      protected override TdsFloadUnit CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsFloadUnit(text);
      }
      public override Builder CreateBuilder(TdsFloadUnit node)
      {
        return new Builder(node);
      }
    }

    // Compile time constant value to uniquely identify
    // a class type of this particular derivation of IAstNode
    // This value is used during the serialization process to
    // uniquely identify classes.
    private const long uniqueKey = 639276723738947906L;

    /// <summary>
    /// Category of this code unit.
    /// </summary>
    public string CodeUnitCategory
    {
      get { return "SCRIPT"; }
    }

    /// <summary>
    /// Returns the element kind of this code unit.
    /// </summary>
    public ElementKind GetElementKind()
    {
      return ElementKind.Fload;
    }

    #region Constructors

    [ExcludeFromCodeCoverage]
    internal TdsFloadUnit(Sequence<IScriptStat> stats) : this(MemberValidation(stats) ? stats : null, 0) { }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(Sequence<IScriptStat> stats)
    {
      string reason = stats is null ? ("Stats") : (null);
      if (reason != null)
        throw new ArgumentNullException(reason, "TdsFloadUnit must not contain null members.");
      return true;
    }
    /// <summary>
    /// Constructs a <see cref="TdsFloadUnit"/> node from its children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsFloadUnit(Sequence<IScriptStat> stats, int __filler) : base(stats, 0) { }
    [ExcludeFromCodeCoverage]
    internal TdsFloadUnit(Sequence<IScriptStat> stats, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(stats) ? stats : null) { }
    [ExcludeFromCodeCoverage]
    protected TdsFloadUnit(ref LocationInfo locationInfo, Sequence<IScriptStat> stats) : base(ref locationInfo, stats) { }
    [ExcludeFromCodeCoverage]
    protected TdsFloadUnit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected internal TdsFloadUnit(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal TdsFloadUnit(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected TdsFloadUnit(PlainAtom node) : base(node) { }

    #endregion

    #region Visitable/ Conditional Compilation

    #endregion

    #region Compound Members

    #endregion

    #region Rebinding/Reconciling

    #endregion

    #region SetAt/Slots

    #endregion

    #region IAstNode implementors

    /// <summary>
    /// <see cref="IAstNode.Kind"/>
    /// </summary>	
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    protected override int AstType
    {
      get { return TdsConstants.FloadUnit; }
    }
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0) return Stats.Fill(ref slot);
      throw new ArgumentException("Index out of bounds");
    }
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    protected override int SlotCount
    {
      get { return 1; }
    }
    #endregion

    #region accesses/Factory
    /// <summary>
    /// Returns a factory instance for creating and accessing <see cref="TdsFloadUnit"/> AST nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdsFloadUnit, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    #endregion

    #region Copy/Conversion
    #endregion

    #region Builder
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    protected override TdsUnit CopyUnit(Sequence<IScriptStat> stats, ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(stats, trackerTokenSource);
    }
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    public TdsFloadUnit Copy(Sequence<IScriptStat> stats = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdsFloadUnit node = TdsEmit.Instance.CreateFloadUnit(stats=stats ?? Stats);
      TrackCopy(node, trackerTokenSource);
      return node;
    }
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdsEmit.Instance.CreateFloadUnit(ctx.Apply(Stats));
    }
    #endregion

    #region Serialization
    /// <summary>
    /// A serializer delegate for <see cref="TdsFloadUnit"/>
    /// </summary>
    /// <remarks>
    /// <para>MEF (Managed Extensibility Framework) is used at run time to discover instances 
    /// of this type (which implements <see cref="ISerializerDelegate"/>).</para>
    /// <para>The knowledge of how to serialize and deserialize this node is contained here and 
    /// not within the node itself.</para> 
    /// </remarks>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<TdsFloadUnit>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }
      protected override void WriteChildren(TdsFloadUnit node, SerializerContext ctx)
      {
        node.Stats.Serialize(ctx);
      }
      protected override TdsFloadUnit CreateObject(SerializerContext ctx)
      {
        return new TdsFloadUnit(Sequence<IScriptStat>.Read(ctx), 0);
      }
    }
    #endregion

    #region Builder

    /// <summary>
    /// A builder class for <see cref="TdsFloadUnit"/> which implements <see cref="IBuilder"/> .
    /// </summary>

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsFloadUnit>
    {

      /// <summary>
      /// Creates a new builder: Builder of new <see cref="TdsFloadUnit"/>
      /// </summary>
      public Builder(TdsFloadUnit origin = null)
        : base(origin)
      {
        if (origin is not null)
        {
          stats = origin.Stats;
        }
      }

      #region Accessor methods

      public override int TypeId
      {
        get { return TdsConstants.FloadUnit; }
      }




      Sequence<IScriptStat> stats;
      SequenceBuilder<IScriptStat> statsBuilder;
      public SequenceBuilder<IScriptStat> StatsBuilder
      {
        get { return statsBuilder ?? (statsBuilder = CreateSequenceBuilder(stats)); }
      }
      public Sequence<IScriptStat> Stats
      {
        get
        {
          return stats;
        }
        set
        {
          stats = value;
          SetModified();
          statsBuilder = null;
        }
      }

      #endregion
      protected override TdsFloadUnit BuildImpl()
      {
        if (Origin is not null)
          return Origin.Copy(statsBuilder?.Build() ?? stats, CopyTrackerToken);
        try
        {
          return TdsEmit.Instance.FloadUnit(statsBuilder?.Build() ?? stats);
        }
        catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
      }
    }
    #endregion
  }

  /// <summary>
  /// Provides the definition of a Terdata Fast Load FLOAD 'OS' statement (a derivation from <see cref="TdsStat"/> )
  /// </summary>
  [GrammarElement("OS", true, false)]
  [Category("Fast Load", true, false)]
  public class TdsFLOs : TdsStat, IFLoadAst
  {
    /// <summary>
    /// Property <see cref="Os"/> 
    /// </summary>
    public readonly TdsKeyword Os;
    /// <summary>
    /// String representation of the AST node name. 
    /// </summary>
    public const string NodeName = "FLOs";
    /// <summary>
    ///  A copy of the Factory for <see cref="TdsFLOs"/>, created lazily.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// The factory for <see cref="TdsFLOs"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsFLOs, Builder>
    {
      protected override TdsFLOs CreateErrorNode(ref LocationInfo location)
      {
        return new TdsFLOs(ref location);
      }
      protected override TdsFLOs CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsFLOs(text);
      }
      public override Builder CreateBuilder(TdsFLOs node)
      {
        return new Builder(node);
      }
    }

    // Compile time constant value to uniquely identify
    // a class type of this particular derivation of IAstNode
    // This value is used during the serialization process to
    // uniquely identify classes.
    private const long uniqueKey = 639276723738949093L;

    #region Constructors

    [ExcludeFromCodeCoverage]
    internal TdsFLOs(TdsKeyword os) : this(MemberValidation(os) ? os : null, 0) { }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TdsKeyword os)
    {
      string reason = os is null ? ("Os") : (null);
      if (reason != null)
        throw new ArgumentNullException(reason, "TdsFLOs must not contain null members.");
      return true;
    }
    /// <summary>
    /// Constructs a <see cref="TdsFLOs"/> node from its children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsFLOs(TdsKeyword os, int __filler) : base(0)
    {
      Os = os;
    }
    [ExcludeFromCodeCoverage]
    internal TdsFLOs(TdsKeyword os, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(os) ? os : null) { }
    [ExcludeFromCodeCoverage]
    protected TdsFLOs(ref LocationInfo locationInfo, TdsKeyword os) : base(ref locationInfo, false)
    {
      Os = os;
    }
    [ExcludeFromCodeCoverage]
    protected TdsFLOs(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected internal TdsFLOs(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal TdsFLOs(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected TdsFLOs(PlainAtom node) : base(node) { }

    #endregion

    #region Visitable/ Conditional Compilation

    #endregion

    #region Compound Members

    #endregion

    #region Rebinding/Reconciling

    #endregion

    #region SetAt/Slots

    #endregion

    #region IAstNode implementors

    /// <summary>
    /// <see cref="IAstNode.Kind"/>
    /// </summary>	
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    protected override int AstType
    {
      get { return TdsConstants.FLOs; }
    }
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0) return slot.Fill(Os);
      throw new ArgumentException("Index out of bounds");
    }
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    protected override int SlotCount
    {
      get { return 1; }
    }
    #endregion

    #region accesses/Factory
    /// <summary>
    /// Returns a factory instance for creating and accessing <see cref="TdsFLOs"/> AST nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdsFLOs, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    #endregion

    #region Copy/Conversion
    #endregion

    #region Builder
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    public TdsFLOs Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdsFLOs node = TdsEmit.Instance.CreateFLOs(Os);
      TrackCopy(node, trackerTokenSource);
      return node;
    }
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdsEmit.Instance.CreateFLOs(ctx.Apply(Os));
    }
    #endregion

    #region Serialization
    /// <summary>
    /// A serializer delegate for <see cref="TdsFLOs"/>
    /// </summary>
    /// <remarks>
    /// <para>MEF (Managed Extensibility Framework) is used at run time to discover instances 
    /// of this type (which implements <see cref="ISerializerDelegate"/>).</para>
    /// <para>The knowledge of how to serialize and deserialize this node is contained here and 
    /// not within the node itself.</para> 
    /// </remarks>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<TdsFLOs>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }
      protected override void WriteChildren(TdsFLOs node, SerializerContext ctx)
      {
        ctx.Write(node.Os);
      }
      protected override TdsFLOs CreateObject(SerializerContext ctx)
      {
        return new TdsFLOs((TdsKeyword)ctx.Read(), 0);
      }
    }
    #endregion

    #region Builder

    /// <summary>
    /// A builder class for <see cref="TdsFLOs"/> which implements <see cref="IBuilder"/> .
    /// </summary>

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsFLOs>
    {

      /// <summary>
      /// Creates a new builder: Builder of new <see cref="TdsFLOs"/>
      /// </summary>
      public Builder(TdsFLOs origin = null)
        : base(origin)
      {
      }

      #region Accessor methods

      public override int TypeId
      {
        get { return TdsConstants.FLOs; }
      }




      #endregion
      protected override TdsFLOs BuildImpl()
      {
        if (Origin is not null)
          return Origin.Copy(CopyTrackerToken);
        try
        {
          return TdsEmit.Instance.FLOs(Comments);
        }
        catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
      }
    }
    #endregion
  }

  /// <summary>
  /// Defines a <c>QUEUE</c> fast load machibe property
  /// </summary>
  public class TdsFLQueue : TdsCompound, IFLoadAst
  {
    public readonly TdsKeyword Queue;
    public readonly Option<TdsLiteralExpr> Value;
    /// <summary>
    /// String representation of the AST node name. 
    /// </summary>
    public const string NodeName = "FLQueue";
    /// <summary>
    ///  A copy of the Factory for <see cref="TdsFLQueue"/>, created lazily.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// The factory for <see cref="TdsFLQueue"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsFLQueue, Builder>
    {
      protected override TdsFLQueue CreateErrorNode(ref LocationInfo location)
      {
        return new TdsFLQueue(ref location);
      }
      protected override TdsFLQueue CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsFLQueue(text);
      }
      public override Builder CreateBuilder(TdsFLQueue node)
      {
        return new Builder(node);
      }
    }

    // Compile time constant value to uniquely identify
    // a class type of this particular derivation of IAstNode
    // This value is used during the serialization process to
    // uniquely identify classes.
    private const long uniqueKey = 639276723738950225L;

    #region Constructors

    [ExcludeFromCodeCoverage]
    internal TdsFLQueue(TdsKeyword queue, Option<TdsLiteralExpr> value) : this(MemberValidation(queue) ? queue : null, value, 0) { }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(TdsKeyword queue)
    {
      string reason = queue is null ? ("Queue") : (null);
      if (reason != null)
        throw new ArgumentNullException(reason, "TdsFLQueue must not contain null members.");
      return true;
    }
    /// <summary>
    /// Constructs a <see cref="TdsFLQueue"/> node from its children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsFLQueue(TdsKeyword queue, Option<TdsLiteralExpr> value, int __filler) : base(0)
    {
      Queue = queue;
      Value = value;
    }
    [ExcludeFromCodeCoverage]
    internal TdsFLQueue(TdsKeyword queue, Option<TdsLiteralExpr> value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(queue) ? queue : null, value) { }
    [ExcludeFromCodeCoverage]
    protected TdsFLQueue(ref LocationInfo locationInfo, TdsKeyword queue, Option<TdsLiteralExpr> value) : base(ref locationInfo, false)
    {
      Queue = queue;
      Value = value;
    }
    [ExcludeFromCodeCoverage]
    protected TdsFLQueue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    [ExcludeFromCodeCoverage]
    protected internal TdsFLQueue(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal TdsFLQueue(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected TdsFLQueue(PlainAtom node) : base(node) { }

    #endregion

    #region Visitable/ Conditional Compilation

    #endregion

    #region Compound Members

    #endregion

    #region Rebinding/Reconciling

    #endregion

    #region SetAt/Slots

    #endregion

    #region IAstNode implementors

    /// <summary>
    /// <see cref="IAstNode.Kind"/>
    /// </summary>	
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    protected override int AstType
    {
      get { return TdsConstants.FLQueue; }
    }
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0) return slot.Fill(Queue);
      if (index == 1) return Value.Fill(ref slot);
      throw new ArgumentException("Index out of bounds");
    }
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    protected override int SlotCount
    {
      get { return 2; }
    }
    #endregion

    #region accesses/Factory
    /// <summary>
    /// Returns a factory instance for creating and accessing <see cref="TdsFLQueue"/> AST nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdsFLQueue, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    #endregion

    #region Copy/Conversion
    #endregion

    #region Builder
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    public TdsFLQueue Copy(Option<TdsLiteralExpr>? value = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdsFLQueue node = TdsEmit.Instance.CreateFLQueue(Queue, value.HasValue?value.Value:Value);
      TrackCopy(node, trackerTokenSource);
      return node;
    }
#if CLR2 || WIN8_64 || NETSTANDARD || NET5_0_OR_GREATER
    [ExcludeFromCodeCoverage]
#endif
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdsEmit.Instance.CreateFLQueue(ctx.Apply(Queue), ctx.Apply(Value));
    }
    #endregion

    #region Serialization
    /// <summary>
    /// A serializer delegate for <see cref="TdsFLQueue"/>
    /// </summary>
    /// <remarks>
    /// <para>MEF (Managed Extensibility Framework) is used at run time to discover instances 
    /// of this type (which implements <see cref="ISerializerDelegate"/>).</para>
    /// <para>The knowledge of how to serialize and deserialize this node is contained here and 
    /// not within the node itself.</para> 
    /// </remarks>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<TdsFLQueue>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }
      protected override void WriteChildren(TdsFLQueue node, SerializerContext ctx)
      {
        ctx.Write(node.Queue);
        node.Value.Serialize(ctx);
      }
      protected override TdsFLQueue CreateObject(SerializerContext ctx)
      {
        return new TdsFLQueue((TdsKeyword)ctx.Read(), Option<TdsLiteralExpr>.Read(ctx), 0);
      }
    }
    #endregion

    #region Builder

    /// <summary>
    /// A builder class for <see cref="TdsFLQueue"/> which implements <see cref="IBuilder"/> .
    /// </summary>

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsFLQueue>
    {

      /// <summary>
      /// Creates a new builder: Builder of new <see cref="TdsFLQueue"/>
      /// </summary>
      public Builder(TdsFLQueue origin = null)
        : base(origin)
      {
        if (origin is not null)
        {
          if (origin.Value.HasValue)
          {
            value.Value = origin.Value.Value;
          }
        }
      }

      #region Accessor methods

      public override int TypeId
      {
        get { return TdsConstants.FLQueue; }
      }




      Member<TdsLiteralExpr> value;

      public TdsLiteralExpr Value
      {
        get { return value.Value; }
        set
        {
          this.value.SetValue(value, this);
        }
      }
      public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                      where TNode : TdsLiteralExpr
                      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref value);
      }
      public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : TdsLiteralExpr
      {
        value.SetBuilder(builder, this);
      }
      public MemberProxy<TdsLiteralExpr> GetValueSlot() { return CreateMemberProxy(this, x => ref x.value); }
      #endregion
      protected override TdsFLQueue BuildImpl()
      {
        if (Origin is not null)
          return Origin.Copy(Option.New(value.Builder?.Build() ?? value.Value),
 CopyTrackerToken);
        try
        {
          return TdsEmit.Instance.FLQueue(value.Builder?.Build() ?? value.Value, Comments);
        }
        catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
      }
    }
    #endregion
  }


}
