/*
 * Models an AST node for an optional AS keyword followed by an optional correlation name, so
 * either member may be empty. Nodes come from internal constructors, from Copy, which rebuilds
 * through SqlEmit and tracks the copy, or from the nested Builder, which calls Copy when it has an
 * origin and SqlEmit when it doesn't. GetSlot exposes the two members in order, and the nested
 * Serializer writes and reads them in that same order. A static NodeFactory, made on first use,
 * creates error nodes and builders.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

using System.ComponentModel.Composition;
using List = Sequence<PlainAtom>;

/// <summary>
/// Represents AsCorrelationName non terminal of ANSI SQL
/// <para/>
/// Grammar: AS? correlationName 
/// </summary>
[Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("Set Operator", true, false)]
[Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("EXCEPT", true, false)]
public class SqlAsCorrelationName : SqlCompound, ISqlTableFactorOption
{
  /// <inheritdoc/>
  public readonly Zenletia.Common.AST.Option<SqlKeyword> Aas;

  /// <inheritdoc/>
  public readonly Zenletia.Common.AST.Option<SqlName> CorrelationName;

  /// <inheritdoc/>
  public const string NodeName = "AsCorrelationName";

  /// <summary>
  /// Stays null until Factory is first read, and is then reused.
  /// </summary>
  private static NodeFactory factory;

  /// <summary>
  /// Returned as Key by the nested Serializer.
  /// </summary>
  private const long uniqueKey = 639276723486212927L;

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Required for AST type overload resolution")]
  private static bool MemberValidation()
  {
    string member;
    // No member is required here, so member stays null, the check can't throw, and the method
    // returns true.
    member = null;

    if (member is not null)
      throw new ArgumentNullException(member, "SqlAsCorrelationName must not contain null members.");

    return true;
  }

  /// <inheritdoc/>
  internal SqlAsCorrelationName(Zenletia.Common.AST.Option<SqlKeyword> aas, Zenletia.Common.AST.Option<SqlName> correlationName) : this(MemberValidation() ? aas : default, correlationName, 0) { }

  /// <summary>
  /// The ternary runs MemberValidation before the this(...) chain, in the same shape as nodes that
  /// have required members.
  /// </summary>
  internal SqlAsCorrelationName(Zenletia.Common.AST.Option<SqlKeyword> aas, Zenletia.Common.AST.Option<SqlName> correlationName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? aas : default, correlationName) { }

  /// <summary>
  /// Stores both Options with no check; the int parameter only separates this overload, and the
  /// Serializer rebuilds nodes through it.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Required for overload resolution")]
  protected SqlAsCorrelationName(Zenletia.Common.AST.Option<SqlKeyword> aas, Zenletia.Common.AST.Option<SqlName> correlationName, int __filler)
    : base(0)
  {
    this.Aas = aas;
    this.CorrelationName = correlationName;
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlAsCorrelationName(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<SqlKeyword> aas, Zenletia.Common.AST.Option<SqlName> correlationName)
    : base(ref locationInfo, false)
  {
    this.Aas = aas;
    this.CorrelationName = correlationName;
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlAsCorrelationName(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal SqlAsCorrelationName(List text)
    : base(text)
  {
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal SqlAsCorrelationName(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError: true)
  {
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlAsCorrelationName(PlainAtom node)
    : base(node)
  {
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int AstType => SqlConstants.AsCorrelationName;

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {    
    // Both slots are filled through their Option: index 0 is the keyword and index 1 is the
    // correlation name; the count handled must stay equal to SlotCount.
    if (index == 0)
      return this.Aas.Fill(ref slot);

    if (index == 1)
      return this.CorrelationName.Fill(ref slot);

    // Any index other than 0 or 1 throws.
    throw new System.ArgumentException("Index out of bounds");
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int SlotCount => 2;

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public static Factory<SqlAsCorrelationName, Builder> Factory
  {
    // Builds the NodeFactory on first access and stores it for later calls.
    get { return factory ?? (factory = new NodeFactory()); }
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0046:Convert to conditional expression", Justification = "Fix on duplicated-AST-ctor-true-for-error template.")]
  public SqlAsCorrelationName Copy(bool? aas = null, Zenletia.Common.AST.Option<SqlName>? correlationName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // aas works as in three states: null keeps this.Aas, true gives AS, and false gives an empty
    // Option. correlationName is a nullable Option, so null keeps this node's value while any
    // supplied Option, even an empty one, replaces it. For example, Copy(aas: true) on a node
    // without AS returns AS plus the same correlation name.
    SqlAsCorrelationName result = SqlEmit.Instance.CreateAsCorrelationName(aas is null ? this.Aas : (aas.GetValueOrDefault() ? (SqlKeyword)Keyword.Aas : Zenletia.Common.AST.Option.Empty), correlationName is null ? this.CorrelationName : correlationName.GetValueOrDefault());

    // Links the new node to this one through TrackCopy; the token source may be null.
    this.TrackCopy(result, trackerTokenSource);
    
    return result;
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
  {
    // Rebuilds the node from each member after ctx.Apply, in slot order.
    return SqlEmit.Instance.CreateAsCorrelationName(ctx.Apply(this.Aas), ctx.Apply(this.CorrelationName));
  }
  
  /// <inheritdoc cref="Artinsoft.Common.AST.Factory{T, TBuilder}" />
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<SqlAsCorrelationName, Builder>
  {
    protected override SqlAsCorrelationName CreateErrorNode(ref LocationInfo location)
    {
      // Uses the constructor that marks the node as an error at the location and sets no members.
      return new SqlAsCorrelationName(ref location);
    }

    protected override SqlAsCorrelationName CreateErrorNode(List text)
    {
      return new SqlAsCorrelationName(text);
    }

    public override Builder CreateBuilder(SqlAsCorrelationName node)
    {
      return new Builder(node);
    }
  }
  
  /// <inheritdoc cref="Artinsoft.Common.Serialization.ISerializerDelegate" />
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<SqlAsCorrelationName>
  {
    public override long Key => uniqueKey;

    protected override void WriteChildren(SqlAsCorrelationName node, Zenletia.Common.Serialization.SerializerContext ctx)
    {
      // The write order must match CreateObject: Aas, then CorrelationName.
      node.Aas.Serialize(ctx);
      node.CorrelationName.Serialize(ctx);
    }

    protected override SqlAsCorrelationName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
    {
      // Reads both Options in the written order and builds through the filler constructor.
      return new SqlAsCorrelationName(Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), Zenletia.Common.AST.Option<SqlName>.Read(ctx), 0);
    }
  }

  /// <inheritdoc cref="Artinsoft.Common.AST.Builder"/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<SqlAsCorrelationName>
  {
    /// <summary>
    /// Null means not set, so Copy keeps the origin's keyword.
    /// </summary>
    private bool? aas;
    /// <summary>
    /// Holds either a stored SqlName in Value or a child builder, and BuildImpl prefers the child
    /// builder's result.
    /// </summary>
    private Member<SqlName> correlationName;
    
    /// <inheritdoc />
    public Builder(SqlAsCorrelationName origin = null)
      : base(origin)
    {
      if (origin is not null)
      {
        // aas is set only when the origin has the keyword, so it becomes true; otherwise it stays
        // null.
        if (origin.Aas.HasValue)
          this.aas = origin.Aas.HasValue;
        // The name is copied only when present, so an origin without a correlation name leaves
        // this member unset.
        if (origin.CorrelationName.HasValue)
          this.correlationName.Value = origin.CorrelationName.Value;
      }
    }

    /// <inheritdoc />
    public override int TypeId
    {
      get { return SqlConstants.AsCorrelationName; }
    }

    /// <inheritdoc cref="bool"/>
    public bool? Aas
    {
      get { return this.aas; }
      set
      {
        this.aas = value;
        // Marks the builder as changed after any assignment, null included.
        SetModified();
      }
    }

    /// <inheritdoc cref="Artinsoft.Common.AST.Option{T}"/>
    public SqlName CorrelationName
    {
      get { return this.correlationName.Value; }
      // Null is accepted here because the correlation name is optional.
      set { this.correlationName.SetValue(value, this); }
    }

    /// <summary>
    /// Creates and sets a builder using the provided factory for the CorrelationName member.
    /// </summary>
    /// <typeparam name="TNode">The AST type being created and built.</typeparam>
    /// <typeparam name="TBuilder">The builder type of the AST type being provided.</typeparam>
    /// <param name="factory">The factory that was providing the builder instance.</param>
    /// <returns>The builder instance created from the provided parameter factory.</returns>
    public TBuilder GetCorrelationNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlName
      where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      => this.GetBuilder(factory, ref this.correlationName);

    /// <summary>
    /// Sets the CorrelationName member to the provided builder.
    /// </summary>
    /// <typeparam name="TNode">The AST type being built by the provided builder.</typeparam>
    /// <param name="builder">The builder instance to use in this CorrelationName property builder.</param>
    public void SetCorrelationNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
      => this.SetBuilder(builder, ref this.correlationName);

    /// <summary>
    /// Gets a proxy class to update the CorrelationName member using more member-specific syntax.
    /// </summary>
    /// <returns>The proxy instance pointing to the CorrelationName member.</returns>
    public Zenletia.Common.AST.MemberProxy<SqlName> GetCorrelationNameSlot()
      => CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.correlationName);

    /// <inheritdoc />
    protected override SqlAsCorrelationName BuildImpl()
    {
      // The built or stored name is wrapped by Option.New and passed as a non-null nullable
      // Option, so Copy uses it instead of the origin's value. A child builder's Build result
      // takes priority over Value.
      if (this.Origin is not null)
        return this.Origin.Copy(this.aas, Zenletia.Common.AST.Option.New(this.correlationName.Builder?.Build() ?? this.correlationName.Value), CopyTrackerToken);

      try
      {
        // Without an origin, SqlEmit gets aas, the child builder's result or the stored Value, and
        // the builder's Comments.
        return SqlEmit.Instance.AsCorrelationName(this.aas, this.correlationName.Builder?.Build() ?? this.correlationName.Value, Comments);
      }
      catch (System.ArgumentNullException nre)
      {
        // A null-argument failure is rethrown as the exception that GetMissingMemberException
        // builds from it.
        throw GetMissingMemberException(nre);
      }
    }    
  }
}
