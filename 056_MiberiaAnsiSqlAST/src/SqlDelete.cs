/*
 * Defines the syntax-tree nodes for a SQL DELETE statement: an abstract base holding the DELETE
 * keyword and the optional WHERE and USING clauses, and a concrete statement that adds an optional
 * FROM clause. The concrete node exposes its four children by slot index, rebuilds itself through
 * SqlEmit when copied or when a ReplacerContext is applied, and round-trips through a serializer
 * that writes and reads the children in a fixed order. A nested mutable Builder can start from an
 * existing node and produce a new one, either as a tracked copy of that origin or as a fresh
 * statement. The base class reports the statement's DML category, lineage relation, element kind
 * and coverage data, and takes its write target from the table name that each subclass supplies.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// Base node for the DELETE statement.
/// </summary>
public abstract class SqlDelete
    : SqlDataManipulationLanguage, ISqlCodeUnit, ISqlCoverableElement
{
    #region Attributos
    /// <summary>
    /// Constante usada para identificar este nodo, cuando se trabaja a nivel AST.
    /// </summary>
    public const string NodeName = "Delete";
    #endregion

    #region Constructors
#pragma warning disable CS1591

    /// <summary>
    /// Builds a valid node with no location information; base(0) is passed a literal zero, and the
    /// trailing int only separates this overload's signature, with its value unused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDelete(SqlKeyword delete, Option<SqlWhereClause> where, Option<SqlUsing> @using, int __filler)
        :base(0)
    {   
        this.Delete = delete;
        this.Where = where;
        this.Using = @using;
    }

    /// <summary>
    /// Builds a node with a source location; the false passed to the base marks it as not being an
    /// error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDelete(ref LocationInfo locationInfo, SqlKeyword delete, Option<SqlWhereClause> where, Option<SqlUsing> @using)
        : base(ref locationInfo, false)
    {
        this.Delete = delete;
        this.Where = where;
        this.Using = @using;
    }

    /// <summary>
    /// Leaves Delete, Where and Using unassigned, so these constructors suit nodes whose children
    /// are not known, such as error nodes built from a location or raw text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDelete(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected SqlDelete(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Always marks the node as an error, since true is passed as the isError flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDelete(ref LocationInfo locationInfo) : base (ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected SqlDelete(PlainAtom node) : base (node) { }

#pragma warning restore CS1591
    #endregion

    #region Miembros
    #region Propiedades

    /// <summary>DELETE keyword.</summary>
    public readonly SqlKeyword Delete;

    /// <summary> Where clause. </summary>
    public readonly Option<SqlWhereClause> Where;

    /// <summary> Using clause. </summary>
    public readonly Option<SqlUsing> Using;

    /// CodeUnitCategory para el proyecto SQL.
    public string CodeUnitCategory => "DML";

    /// <summary>
    /// Lineage relation kind of the DELETE statement.
    /// </summary>
    public SnowFlake.Common.Script.Ast.RelationKind RelationKind => SnowFlake.Common.Script.Ast.RelationKind.Delete;

    /// <summary>
    /// Retrieves the statement's element kind.
    /// </summary>
    /// <returns>The element kind associated with the statement.</returns>
    public ElementKind GetElementKind() => ElementKind.Delete;

    /// <summary>
    /// Coverage data reports every DELETE node as a DML delete that writes to a table.
    /// </summary>
    public CoverageKind? CoverageKind => Miberia.AnsiSql.AST.CoverageKind.DML_DELETE;

    public CoverageTraits CoverageTraits => Miberia.AnsiSql.AST.CoverageTraits.WritesTable;

    /// <summary>
    /// The write target comes from the subclass's GetTableName, so a subclass that returns null
    /// there leaves the write target null as well.
    /// </summary>
    public ISqlName? GetWriteTarget() => GetTableName();

    #endregion

    #region Methods

    /// <summary> Returns the name of the table associated with the delete statement. </summary>
    /// <returns> The name of the table associated with the delete statement. </returns>
    public abstract ISqlName? GetTableName();

    /// <summary> Returns the name of the from clauses associated with the delete statement. </summary>
    /// <returns> List of the clauses. </returns>
    public abstract SqlFromClause GetFromClause();

    /// <summary>
    /// A null argument means "keep this node's current clause"; a non-null Option, even an empty
    /// one, replaces it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected abstract SqlDelete CopyDelete(Option<SqlWhereClause>? where,
      Option<SqlUsing>? @using,
      ICopyTrackerTokenSource trackerTokenSource);

    #endregion

    /// <summary>
    /// Lets callers holding only a SqlDelete copy it with a new WHERE or USING; the concrete
    /// subclass decides how the copy is made and keeps its own extra clauses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlDelete Copy(Option<SqlWhereClause>? where = default,
      Option<SqlUsing>? @using = default,
      ICopyTrackerTokenSource trackerTokenSource = default)
    {
      return CopyDelete(where, @using, trackerTokenSource);
    }
    #endregion
}

/// <summary>
/// DELETE statement node with an optional FROM clause.
/// </summary>
[Category("DML")]
[GrammarElement("DELETE")]
public class SqlDeleteStatement : SqlDelete
{
  #region Attributos
  /// <summary>
  /// Constante usada para identificar este nodo, cuando se trabaja a nivel AST.
  /// </summary>
  public new const string NodeName = "DeleteStatement";

  /// <summary> From clause. </summary>
  [After(SqlDelete.NodeName)]
  public readonly Option<SqlFromClause> FromClause;
  #endregion

  #region Constructors

#pragma warning disable CS1591

  /// <summary>
  /// Runs the null check on the DELETE keyword before chaining. MemberValidation either throws or
  /// returns true, so the null branch of the conditional is never taken and the keyword passes
  /// through unchanged.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal SqlDeleteStatement(SqlKeyword delete,
      Option<SqlFromClause> fromClause,
      Option<SqlWhereClause> where, Option<SqlUsing> @using)
      : this(MemberValidation(delete) ? delete : null, fromClause, where, @using, __filler: 0)
  { }

  /// <summary>
  /// Throws ArgumentNullException, with the base node name as the parameter name, when the keyword
  /// is null; otherwise it returns true so that it can sit inside a constructor-chaining
  /// expression.
  /// </summary>
  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SqlKeyword delete)
  {
    if (delete is null)
      throw new ArgumentNullException(SqlDelete.NodeName, "SqlDeleteStatement must not contain null members.");
    return true;
  }

  /// <summary>
  /// The int parameter keeps this protected overload apart from the internal one whose other four
  /// parameters are identical; its value is not used.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SqlDeleteStatement(SqlKeyword delete,
      Option<SqlFromClause> fromClause,
      Option<SqlWhereClause> where,
      Option<SqlUsing> @using, int __filler)
      : base(delete, where, @using, __filler: 0)
  {
    this.FromClause = fromClause;
  }

  /// <summary>
  /// The located form of the validating constructor: the keyword is checked first, then the located
  /// protected constructor stores the clauses.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal SqlDeleteStatement(SqlKeyword delete,
                        Option<SqlFromClause> fromClause,
                        Option<SqlWhereClause> where,
                        Option<SqlUsing> @using, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(delete) ? delete : null, fromClause, where, @using)
  { }

  [ExcludeFromCodeCoverage] protected SqlDeleteStatement(ref LocationInfo locationInfo,
     SqlKeyword delete,
     Option<SqlFromClause> fromClause,
     Option<SqlWhereClause> where,
     Option<SqlUsing> @using)
    : base(ref locationInfo, delete, where, @using)
  {
    this.FromClause = fromClause;
  }

  /// <summary>
  /// These error-node constructors leave FromClause at its default value, as well as the base
  /// members.
  /// </summary>
  [ExcludeFromCodeCoverage] protected SqlDeleteStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

  [ExcludeFromCodeCoverage] protected internal SqlDeleteStatement(Sequence<PlainAtom> text) : base(text) { }

  [ExcludeFromCodeCoverage] protected internal SqlDeleteStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

  [ExcludeFromCodeCoverage] protected SqlDeleteStatement(PlainAtom node) : base(node) { }

#pragma warning restore CS1591

#endregion Constructors

#region Miembros del nodo

#pragma warning disable CS1591
  /// <summary>
  /// Ties this node to the DeleteStatement constant, which the Builder also reports as its TypeId.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int AstType => SqlConstants.DeleteStatement;

  /// <summary>
  /// Child order is DELETE (0), FROM (1), WHERE (2), USING (3). This order must agree with
  /// SlotCount and with the serializer's write and read order. An index outside 0 to 3 throws
  /// ArgumentException.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
  {
    switch (index)
    {
      case 0: return slot.Fill(Delete);
      // Optional clauses fill the slot through the Option itself rather than through slot.Fill,
      // which is used only for the required keyword.
      case 1: return FromClause.Fill(ref slot);
      case 2: return Where.Fill(ref slot);
      case 3: return Using.Fill(ref slot);
      default: throw new ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 4;

  /// <summary>
  /// Created on first access of Factory and then cached in this static field.
  /// </summary>
  private static NodeFactory factory;

  [ExcludeFromCodeCoverage]
  public static new Factory<SqlDeleteStatement, Builder> Factory => factory ?? (factory = new NodeFactory());
#pragma warning restore CS1591
#endregion

#region Constructors similar to copy
  /// <summary>
  /// Routes the base-class copy to this type's Copy without a fromClause argument, so the FROM
  /// clause of the original is kept.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override SqlDelete CopyDelete(Option<SqlWhereClause>? where,
    Option<SqlUsing>? @using,
    ICopyTrackerTokenSource trackerTokenSource)
  {
    return Copy(where: where, @using: @using, trackerTokenSource: trackerTokenSource);
  }
  /// <summary>
  /// Every argument left null keeps the current child. For example, Copy(where: Option.New(w))
  /// builds a statement with this node's DELETE keyword, its FROM and its USING, plus the new WHERE
  /// w.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public SqlDeleteStatement Copy(Option<SqlFromClause>? fromClause = default,
    Option<SqlWhereClause>? where = default,
    Option<SqlUsing>? @using = default,
    ICopyTrackerTokenSource trackerTokenSource = default)
  {
    // The DELETE keyword is always carried over from this node, because no parameter can replace
    // it.
    var copy = SqlEmit.Instance.CreateDeleteStatement(this.Delete, fromClause.HasValue ? fromClause.Value : this.FromClause,
                                                        where.HasValue ? where.Value : this.Where, @using.HasValue ? @using.Value : this.Using);
    // The copy is registered against this node with the given tracker token source only after
    // SqlEmit has created it.
    this.TrackCopy(copy, trackerTokenSource);
    return copy;
  }
#endregion

#region Métodos copy
#pragma warning disable CS1591
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {

    // Passes each child, including the keyword, through the replacer context and then builds a new
    // node from the results, so any replacements inside the children appear in the returned
    // statement.
    return SqlEmit.Instance.CreateDeleteStatement(ctx.Apply(Delete), ctx.Apply(FromClause), ctx.Apply(Where), ctx.Apply(Using));
  }
#pragma warning restore CS1591
#endregion

#region Builder
  /// <summary>
  /// Supplies the error-node constructors and the builder factory behind the static Factory
  /// property.
  /// </summary>
  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<SqlDeleteStatement, Builder>
  {
    /// <summary>
    /// Error nodes built from a location go through the constructor that passes isError true to the
    /// base.
    /// </summary>
    protected override SqlDeleteStatement CreateErrorNode(ref LocationInfo location) { return new SqlDeleteStatement(ref location); }

    protected override SqlDeleteStatement CreateErrorNode(Sequence<PlainAtom> text) { return new SqlDeleteStatement(text); }

    public override Builder CreateBuilder(SqlDeleteStatement node)
    {
      return new Builder(node);
    }
  }

  /// <summary>The builder for the <see cref= "SqlDeleteStatement" /> nodes.</summary>
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<SqlDeleteStatement>
  {
    /// <summary>
    /// Seeds each member only from options that hold a value, so clauses absent on the origin stay
    /// unset in the builder.
    /// </summary>
    public Builder(SqlDeleteStatement origin = null)
      : base(origin)
    {
      if (origin != null)
      {
        if (origin.FromClause.HasValue)
        {
          this.fromClause.Value = origin.FromClause.Value;
        }

        if (origin.Where.HasValue)
        {
          this.where.Value = origin.Where.Value;
        }

        if (origin.Using.HasValue)
        {
          this.@using.Value = origin.Using.Value;
        }
      }
    }

    /// <summary>
    /// Matches the node's AstType, so the builder and the node report the same type identifier.
    /// </summary>
    public override int TypeId => SqlConstants.DeleteStatement;

    private Member<SqlFromClause> fromClause;

    /// <summary>The "from" child of the builder.</summary>
    public SqlFromClause FromClause
    {
      get => this.fromClause.Value;

      set => this.fromClause.SetValue(value, this);
    }

    /// <inheritdoc cref="GetFromClauseBuilder(IBuilderFactory)" />
    public TBuilder GetFromClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlFromClause
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      // Hands the member by ref to the base GetBuilder, which fills it through the supplied
      // factory for building the FROM clause.
      return GetBuilder(factory, ref this.fromClause);
    }

    /// <inheritdoc cref="GetFromClauseBuilder(IBuilderFactory)" />
    public SqlFromClause.Builder GetFromClauseBuilder()
    {
      // Convenience overload that uses SqlFromClause's own factory and builder type.
      return GetFromClauseBuilder<SqlFromClause, SqlFromClause.Builder>(SqlFromClause.Factory);
    }

    /// <inheritdoc cref="CompoundBuilder.SetBuilder{TNode}(string, IAstBuilder{TNode})" />
    public void SetFromClauseBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SqlFromClause
    {
      this.fromClause.SetBuilder(builder, this);
    }

    /// <summary>Gets a proxy for the slot of the child builder..</summary>
    public MemberProxy<SqlFromClause> GetFromClauseSlot()
    {
      // The proxy reaches the member through a ref-returning lambda, so it works on the builder's
      // field itself and not on a copy of the struct.
      return CreateMemberProxy(this, m => ref m.fromClause);
    }

    private Member<SqlWhereClause> @where;

    /// <summary>The "where" child of the builder.</summary>
    public SqlWhereClause Where
    {
      get => this.@where.Value;

      set => this.@where.SetValue(value, this);
    }

    /// <inheritdoc cref="GetWhereBuilder(IBuilderFactory)" />
    public TBuilder GetWhereBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlWhereClause
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return GetBuilder(factory, ref this.@where);
    }

    /// <inheritdoc cref="CompoundBuilder.SetBuilder{TNode}(string, IAstBuilder{TNode})" />
    public void SetWhereBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SqlWhereClause
    {
      this.@where.SetBuilder(builder, this);
    }

    /// <summary>Gets a proxy for the slot of the child builder..</summary>
    public MemberProxy<SqlWhereClause> GetWhereSlot()
    {
      // Same ref-lambda pattern as the FROM slot, applied to the WHERE member.
      return CreateMemberProxy(this, m => ref m.@where);
    }

    private Member<SqlUsing> @using;

    /// <summary>The "using" child of the builder.</summary>
    public SqlUsing Using
    {
      get => this.@using.Value;

      set => this.@using.SetValue(value, this);
    }

    /// <inheritdoc cref="GetUsingBuilder(IBuilderFactory)" />
    public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlUsing
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return GetBuilder(factory, ref this.@using);
    }

    /// <inheritdoc cref="GetUsingBuilder(IBuilderFactory)" />
    public SqlUsing.Builder GetUsingBuilder()
    {
      return GetUsingBuilder<SqlUsing, SqlUsing.Builder>(SqlUsing.Factory);
    }

    /// <inheritdoc cref="CompoundBuilder.SetBuilder{TNode}(string, IAstBuilder{TNode})" />
    public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SqlUsing
    {
      this.@using.SetBuilder(builder, this);
    }

    /// <summary>Gets a proxy for the slot of the child builder..</summary>
    public MemberProxy<SqlUsing> GetUsingSlot()
    {
      return CreateMemberProxy(this, m => ref m.@using);
    }

    /// <inheritdoc />
    protected override SqlDeleteStatement BuildImpl()
    {
      // With an origin, the result is a tracked copy that keeps the origin's DELETE keyword;
      // without one, a new statement is emitted from the members alone.
      if (this.Origin != null)
      {
        // For each clause, a child builder takes priority over a stored value: when one is present
        // it is built, otherwise the stored value is used. The result is wrapped in Option.New and
        // passed to Copy, so every clause is replaced.
        return this.Origin.Copy(
          fromClause: Option.New(this.fromClause.Builder?.Build() ?? this.fromClause.Value),
          where: Option.New(this.@where.Builder?.Build() ?? this.@where.Value),
          @using: Option.New(this.@using.Builder?.Build() ?? this.@using.Value),
          trackerTokenSource: this.CopyTrackerToken);
      }
      else
      {
        try
        {
          // No DELETE keyword is passed here; the builder's comments are forwarded to the new
          // statement.
          return SqlEmit.Instance.DeleteStatement(
            this.fromClause.Builder?.Build() ?? this.fromClause.Value,
            this.@where.Builder?.Build() ?? this.@where.Value,
            this.@using.Builder?.Build() ?? this.@using.Value,
            comments: this.Comments);
        }
        catch (ArgumentNullException e)
        {
          // A null-argument failure from SqlEmit is turned into the builder's missing-member
          // exception.
          throw this.GetMissingMemberException(e);
        }
      }
    }
  }
  #endregion

  #region Serialization
  /// <summary>The node serializer.</summary>
  [ExcludeFromCodeCoverage]
  [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<SqlDeleteStatement>
  {
    /// <summary>
    /// Writes the keyword directly and each optional clause through its Option; CreateObject must
    /// read them back in this same order.
    /// </summary>
    protected override void WriteChildren(SqlDeleteStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
    {
      ctx.Write(node.Delete);
      node.FromClause.Serialize(ctx);
      node.Where.Serialize(ctx);
      node.Using.Serialize(ctx);
    }

    protected override SqlDeleteStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
    {
      // Reads the four children in the order WriteChildren wrote them and passes 0 as the
      // constructor's unused int argument.
      return new SqlDeleteStatement((SqlKeyword)ctx.Read(), Option<SqlFromClause>.Read(ctx), Option<SqlWhereClause>.Read(ctx), Option<SqlUsing>.Read(ctx), 0);
    }

    /// <summary>
    /// Identifies this node type's entries in a serialized stream, so it must stay unique among the
    /// serializers.
    /// </summary>
    public override long Key => uniqueKey;
  }
#endregion

#region Constants

  /// <summary>Used to identify serialized data stream.</summary>
  private const long uniqueKey = 639276723485634770L;

#endregion

  /// <inheritdoc />
  public override ISqlName? GetTableName()
  {
    // Always returns null here, so GetWriteTarget on this node is null as well.
    return default;
  }

  /// <inheritdoc />
  public override SqlFromClause GetFromClause()
  {
    // Returns the stored value of the optional FROM clause.
    return this.FromClause.Value;
  }
}
