/*
 * Models an optional AS keyword followed by a required name as an AST node with two readonly
 * members. Nodes come from three places: internal constructors that reject a null name, Copy,
 * which rebuilds through SqlEmit and tracks the copy, and the nested Builder, which collects
 * values and then calls Copy or SqlEmit. GetSlot and SlotCount expose the members in a fixed
 * order, Aas then Name, and the nested Serializer writes and reads them in that same order. A
 * static NodeFactory, made on first use, creates error nodes and builders.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

using System.ComponentModel.Composition;
using List = Sequence<PlainAtom>;

/// <summary>
/// Represents AsClause non terminal of ANSI SQL
/// </summary>
public class SqlAsClause : SqlSelectBodyClause, ISqlDataControlStatementOption, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption, ISqlSelectBodyStartOption
{
  /// <inheritdoc/>
  public readonly Zenletia.Common.AST.Option<SqlKeyword> Aas;

  /// <inheritdoc/>
  public readonly SqlName Name;

  /// <inheritdoc/>
  public const string NodeName = "AsClause";

  /// <summary>
  /// Stays null until Factory is first read, and is then reused.
  /// </summary>
  private static NodeFactory factory;

  /// <summary>
  /// Returned as Key by the nested Serializer.
  /// </summary>
  private const long uniqueKey = 639276723486211579L;

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Required for AST type overload resolution")]
  private static bool MemberValidation(SqlName name)
  {
    string member;
    // Only Name is checked, because Aas is an Option and may be empty; a null name puts "Name"
    // into the exception.
    member = name is null ? "Name" : null;

    if (member is not null)
      throw new ArgumentNullException(member, "SqlAsClause must not contain null members.");

    // Reaching this line means the check passed, so callers can use the result inside a ternary
    // and still pass their real arguments on.
    return true;
  }

  /// <inheritdoc/>
  internal SqlAsClause(Zenletia.Common.AST.Option<SqlKeyword> aas, SqlName name) : this(MemberValidation(name) ? aas : default, name, 0) { }

  /// <summary>
  /// The ternary runs MemberValidation before chaining, since no statement can run ahead of a
  /// this(...) initializer; it either throws or returns true, so default is never passed.
  /// </summary>
  internal SqlAsClause(Zenletia.Common.AST.Option<SqlKeyword> aas, SqlName name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? aas : default, name) { }

  /// <summary>
  /// Stores the members with no null check; the int parameter only separates this overload from the
  /// validating one, and the Serializer rebuilds nodes through it.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Required for overload resolution")]
  protected SqlAsClause(Zenletia.Common.AST.Option<SqlKeyword> aas, SqlName name, int __filler)
    : base(0)
  {
    this.Aas = aas;
    this.Name = name;
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlAsClause(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<SqlKeyword> aas, SqlName name)
    : base(ref locationInfo, false)
  {
    this.Aas = aas;
    this.Name = name;
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlAsClause(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal SqlAsClause(List text)
    : base(text)
  {
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal SqlAsClause(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError: true)
  {
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlAsClause(PlainAtom node)
    : base(node)
  {
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int AstType => SqlConstants.AsClause;

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {    
    // Index 0 is the optional keyword, filled through its Option; index 1 is the name, and the
    // number of indexes handled must stay equal to SlotCount.
    if (index == 0)
      return this.Aas.Fill(ref slot);

    if (index == 1)
      return slot.Fill(this.Name);

    // Any index other than 0 or 1, negatives included, throws.
    throw new System.ArgumentException("Index out of bounds");
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int SlotCount => 2;

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public static Factory<SqlAsClause, Builder> Factory
  {
    // Builds the NodeFactory on first access and stores it in the static field for later calls.
    get { return factory ?? (factory = new NodeFactory()); }
  }

  /// <inheritdoc/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0046:Convert to conditional expression", Justification = "Fix on duplicated-AST-ctor-true-for-error template.")]
  public SqlAsClause Copy(bool? aas = null, SqlName name = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // aas has three states: null keeps this node's Aas, true puts in the AS keyword, and false
    // gives an empty Option. For example, Copy(aas: false) on a node with AS returns a node with
    // no keyword and the same Name. A null name also keeps this.Name, so Name can't be cleared
    // through Copy.
    SqlAsClause result = SqlEmit.Instance.CreateAsClause(aas is null ? this.Aas : (aas.GetValueOrDefault() ? (SqlKeyword)Keyword.Aas : Zenletia.Common.AST.Option.Empty), name ?? this.Name);

    // Links the new node to this one through TrackCopy with the given token source, which may be
    // null.
    this.TrackCopy(result, trackerTokenSource);
    
    return result;
  }
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
  {
    // Builds a new node from each member after ctx.Apply, in the same Aas then Name order as the
    // slots.
    return SqlEmit.Instance.CreateAsClause(ctx.Apply(this.Aas), ctx.Apply(this.Name));
  }
  
  /// <inheritdoc cref="Artinsoft.Common.AST.Factory{T, TBuilder}" />
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<SqlAsClause, Builder>
  {
    protected override SqlAsClause CreateErrorNode(ref LocationInfo location)
    {
      // Uses the constructor that marks the node as an error at the given location and sets no
      // members.
      return new SqlAsClause(ref location);
    }

    protected override SqlAsClause CreateErrorNode(List text)
    {
      return new SqlAsClause(text);
    }

    public override Builder CreateBuilder(SqlAsClause node)
    {
      return new Builder(node);
    }
  }
  
  /// <inheritdoc cref="Artinsoft.Common.Serialization.ISerializerDelegate" />
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<SqlAsClause>
  {
    public override long Key => uniqueKey;

    protected override void WriteChildren(SqlAsClause node, Zenletia.Common.Serialization.SerializerContext ctx)
    {
      // The write order must match the read order in CreateObject: Aas first, then Name.
      node.Aas.Serialize(ctx);
      ctx.Write(node.Name);
    }

    protected override SqlAsClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
    {
      // Reads in the written order and uses the filler constructor, so MemberValidation doesn't
      // run on the name that was read.
      return new SqlAsClause(Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), 0);
    }
  }

  /// <inheritdoc cref="Artinsoft.Common.AST.Builder"/>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<SqlAsClause>
  {
    /// <summary>
    /// Null means not set: when the builder has an origin, Copy then keeps the origin's keyword.
    /// </summary>
    private bool? aas;
    private Member<SqlName> name;
    
    /// <inheritdoc />
    public Builder(SqlAsClause origin = null)
      : base(origin)
    {
      if (origin is not null)
      {
        // aas is assigned only when the origin has the keyword, so it becomes true; otherwise it
        // stays null, not false.
        if (origin.Aas.HasValue)
          this.aas = origin.Aas.HasValue;
        this.name.Value = origin.Name;
      }
    }

    /// <inheritdoc />
    public override int TypeId
    {
      get { return SqlConstants.AsClause; }
    }

    /// <inheritdoc cref="bool"/>
    public bool? Aas
    {
      get { return this.aas; }
      set
      {
        this.aas = value;
        // Marks the builder as changed after any assignment, including null.
        SetModified();
      }
    }

    /// <inheritdoc cref="SqlName"/>
    public SqlName Name
    {
      get { return this.name.Value; }
      // Null is rejected at once because Name is required; other values are stored through
      // SetValue, which is given this builder.
      set { this.name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this); }
    }

    /// <summary>
    /// Creates and sets a builder using the provided factory for the Name member.
    /// </summary>
    /// <typeparam name="TNode">The AST type being created and built.</typeparam>
    /// <typeparam name="TBuilder">The builder type of the AST type being provided.</typeparam>
    /// <param name="factory">The factory that was providing the builder instance.</param>
    /// <returns>The builder instance created from the provided parameter factory.</returns>
    public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlName
      where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
      => this.GetBuilder(factory, ref this.name);

    /// <summary>
    /// Sets the Name member to the provided builder.
    /// </summary>
    /// <typeparam name="TNode">The AST type being built by the provided builder.</typeparam>
    /// <param name="builder">The builder instance to use in this Name property builder.</param>
    public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
      => this.SetBuilder(builder, ref this.name);

    /// <summary>
    /// Gets a proxy class to update the Name member using more member-specific syntax.
    /// </summary>
    /// <returns>The proxy instance pointing to the Name member.</returns>
    public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot()
      => CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);

    /// <inheritdoc />
    protected override SqlAsClause BuildImpl()
    {
      // With an origin, the node comes from Copy, so a null aas keeps the origin's keyword and the
      // copy is tracked with CopyTrackerToken.
      if (this.Origin is not null)
        return this.Origin.Copy((bool?)this.aas, this.name.GetValue(), CopyTrackerToken);

      try
      {
        // Without an origin, SqlEmit gets the name first, then aas and the builder's Comments.
        return SqlEmit.Instance.AsClause(this.name.GetValue(), (bool?)this.aas, Comments);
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
