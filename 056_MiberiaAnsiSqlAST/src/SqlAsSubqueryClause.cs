/*
 * Holds the AS-subquery part of a table definition as an immutable syntax node with four members:
 * an optional column name list, an optional AS keyword, a required subquery and an optional
 * data-filling option. Construction checks only that the subquery is not null. The four members
 * are exposed in a fixed order through slots, rebuilt through SqlEmit by Copy and Replace, and
 * written and read by a serializer in that same order. The nested Builder holds editable members;
 * on build it either copies an origin node with the changes applied or asks SqlEmit for a new
 * node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
  [Category("DDL Content", true, false)]
  [GrammarElement("TABLE AS query_expr", true, false)]
  public class SqlAsSubqueryClause : SqlTableContentsSource,
    ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption,
    ISqlAsSubquery
  {
    #region Accessor Fields

    /// <summary>
    /// Optional parts are Option values, so an absent part is an empty Option rather than null.
    /// Only TableSubquery is required and checked against null.
    /// </summary>
    public readonly Option<SqlColumnNameList> ColumnNameList;
    public readonly Option<SqlKeyword> Aas;
    public readonly SqlSubQuery TableSubquery;
    public readonly Option<SqlDataFillingOption> WithOrWithoutData;

    #endregion

    #region Node Constraints

    /// <summary>
    /// Returns true or throws, so it can run inside a constructor's this(...) argument list before
    /// the chained constructor. Because it never returns false, the ': default' branch in its
    /// callers is never taken.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(
      SqlSubQuery tableSubquery)
    {
      // Only the subquery is checked, because the other three members are Option values that may
      // be empty.
      string nullParameterName =
        null == tableSubquery ? "TableSubquery" :
        null;
      if (null != nullParameterName)
        throw new ArgumentNullException(
          nullParameterName, "SqlAsSubqueryClause must not contain null members.");

      return true;
    }

    #endregion

    #region Construction

    /// <summary>
    /// Validates the subquery first, then chains to the filler constructor. The trailing 0 only
    /// selects that overload.
    /// </summary>
    internal SqlAsSubqueryClause(Option<SqlColumnNameList> columnNameList, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData) : this(MemberValidation(tableSubquery) ? columnNameList : default, aas, tableSubquery, withOrWithoutData, 0) { }

    /// <summary>
    /// Does the same check as the constructor above but keeps the source location by chaining to
    /// the LocationInfo constructor.
    /// </summary>
    internal SqlAsSubqueryClause(Option<SqlColumnNameList> columnNameList, Option<SqlKeyword> aas, SqlSubQuery tableSubquery, Option<SqlDataFillingOption> withOrWithoutData, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableSubquery) ? columnNameList : default, aas, tableSubquery, withOrWithoutData) { }

    /// <summary>
    /// Assigns the members without validation. Serializer.CreateObject calls this constructor
    /// directly, so deserialized nodes skip MemberValidation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlAsSubqueryClause(
      Option<SqlColumnNameList> columnNameList,
      Option<SqlKeyword> aas,
      SqlSubQuery tableSubquery,
      Option<SqlDataFillingOption> withOrWithoutData,
      int __filler) :
      base(0)
    {
        ColumnNameList = columnNameList;
        Aas = aas;
        TableSubquery = tableSubquery;
        WithOrWithoutData = withOrWithoutData;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlAsSubqueryClause(
      ref LocationInfo locationInfo,
      Option<SqlColumnNameList> columnNameList,
      Option<SqlKeyword> aas,
      SqlSubQuery tableSubquery,
      Option<SqlDataFillingOption> withOrWithoutData) :
      base(ref locationInfo, false)
    {
        ColumnNameList = columnNameList;
        Aas = aas;
        TableSubquery = tableSubquery;
        WithOrWithoutData = withOrWithoutData;
    }

    /// <summary>
    /// These error-node constructors set no members, so TableSubquery stays null on such nodes.
    /// NodeFactory uses the location and text forms.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlAsSubqueryClause(
      ref LocationInfo locationInfo, bool isError) :
      base(ref locationInfo, isError) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlAsSubqueryClause(
      Sequence<PlainAtom> text) : base(text) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlAsSubqueryClause(
      ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlAsSubqueryClause(PlainAtom node) : base(node) { }

    #endregion

    #region Expression Members

    #region AstType entry
    /// <inheritdoc/>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return SqlConstants.AsSubqueryClause; }
    }
    #endregion // AstType entry
    #region Slots entry
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Slots run 0 ColumnNameList, 1 Aas, 2 TableSubquery, 3 WithOrWithoutData, which matches
      // SlotCount 4. Optional members fill through Option.Fill and the required one through
      // slot.Fill. Any other index, such as 4, throws ArgumentException.
      switch(index) {
        case 0: return ColumnNameList.Fill(ref slot);
        case 1: return Aas.Fill(ref slot);
        case 2: return slot.Fill(TableSubquery);
        case 3: return WithOrWithoutData.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 4; }
    }
    #endregion // Slots entry
    #region Factory entry

    /// <summary>
    /// Created on the first read of Factory and reused on later reads.
    /// </summary>
    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SqlAsSubqueryClause, Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : 
      Factory<SqlAsSubqueryClause, Builder> {
      
      #region Error Node Creation
      /// <summary> Creates an error node with the specified location. </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override SqlAsSubqueryClause CreateErrorNode(
        ref LocationInfo location) {
        return new SqlAsSubqueryClause(ref location);
      }

      /// <summary> Creates an error node with the specified text. </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override SqlAsSubqueryClause CreateErrorNode(
        Sequence<PlainAtom> text) {
        return new SqlAsSubqueryClause(text);
      }
      #endregion // Error Node Creation
      #region CreateBuilder
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public override Builder CreateBuilder(SqlAsSubqueryClause node) {
        return new Builder(node);
      }
      #endregion // CreateBuilder
    }
    #endregion // Factory entry
    #region Copy member
    /// <summary>
    /// A null argument keeps the current member, so a copy can never clear TableSubquery. aas is a
    /// flag rather than a keyword: true puts in Keyword.Aas, false empties it, and null keeps Aas.
    /// For example, Copy(aas: false) returns a node that matches this one except that it has no AS
    /// keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlAsSubqueryClause Copy(
      Option<SqlColumnNameList>? columnNameList = null,
      bool? aas = null,
      SqlSubQuery tableSubquery = null,
      Option<SqlDataFillingOption>? withOrWithoutData = null,
      Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {

      SqlAsSubqueryClause newNode = SqlEmit.Instance.CreateAsSubqueryClause(
        columnNameList.HasValue ? columnNameList.Value : ColumnNameList,
        aas.HasValue ? (aas.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Aas : (Option<SqlKeyword>)Option.Empty) : Aas,
        tableSubquery ?? TableSubquery,
        withOrWithoutData.HasValue ? withOrWithoutData.Value : WithOrWithoutData);
      // Links the new node to this one through TrackCopy and the optional tracker token source
      // before returning it.
      TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }
    #endregion // Copy member
    #region ReplaceImpl member
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      // Each child passes through ctx.Apply in slot order, and SqlEmit builds the replacement node
      // from the results.
      return SqlEmit.Instance.CreateAsSubqueryClause(
          ctx.Apply(ColumnNameList),
          ctx.Apply(Aas),
          ctx.Apply(TableSubquery),
          ctx.Apply(WithOrWithoutData));
    }
    #endregion // ReplaceImpl member
    #endregion // Expression Members

    #region Serialization Members

    #region Serialize members

    public const string NodeName = "AsSubqueryClause";

    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723485390078L;

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate, so composition discovers it instead of other
    /// code referencing it by name.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlAsSubqueryClause>
    {
      public override long Key
      {
        get { return SqlAsSubqueryClause.uniqueKey; }
      }

      protected override void WriteChildren(SqlAsSubqueryClause node, SerializerContext ctx)
      {
        // The write order must match the read order in CreateObject: column list, Aas, subquery,
        // then data option. The optional parts serialize themselves so that an empty Option can be
        // read back.
        node.ColumnNameList.Serialize(ctx);
        node.Aas.Serialize(ctx);
        ctx.Write(node.TableSubquery);
        node.WithOrWithoutData.Serialize(ctx);

      }

      protected override SqlAsSubqueryClause CreateObject(SerializerContext ctx)
      {
        // Reads the members back in the order they were written and uses the filler constructor,
        // so MemberValidation does not run here.
        return new SqlAsSubqueryClause(
        Option<SqlColumnNameList>.Read(ctx),
        Option<SqlKeyword>.Read(ctx),
        (SqlSubQuery)ctx.Read(),
        Option<SqlDataFillingOption>.Read(ctx),
        0
        );
      }
    }

    #endregion

    #region Builder

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlAsSubqueryClause>
    {
      #region Fields

      /// <summary>
      /// Member wrappers can hold either a finished node or a child builder, set through SetValue
      /// or SetBuilder. Aas is kept only as a nullable flag.
      /// </summary>
      private BaseBuilder.Member<SqlColumnNameList> columnNameList;
      private bool? aas;
      private BaseBuilder.Member<SqlSubQuery> tableSubquery;
      private BaseBuilder.Member<SqlDataFillingOption> withOrWithoutData;

      #endregion

      #region Constructor

      public Builder(SqlAsSubqueryClause origin = null) : base(origin)
      {
        if (origin != null)
        {
          // Optional members are copied only when present; otherwise the builder fields stay
          // empty. aas becomes true when the origin has the keyword and stays null when it does
          // not.
          if (origin.ColumnNameList.HasValue)
          {
            this.columnNameList.Value = origin.ColumnNameList.Value;
          }
          if (origin.Aas.HasValue)
          {
            this.aas = origin.Aas.HasValue;
          }
          // The subquery is required, so it is always copied from the origin.
          this.tableSubquery.Value = origin.TableSubquery;
          if (origin.WithOrWithoutData.HasValue)
          {
            this.withOrWithoutData.Value = origin.WithOrWithoutData.Value;
          }
        }
      }

      #endregion

      #region Properties

      public override int TypeId => SqlConstants.AsSubqueryClause;

      public SqlColumnNameList ColumnNameList
      {
        get
        {
          return this.columnNameList.Value;
        }
        set
        {
          this.columnNameList.SetValue(value, this);
        }
      }

      /// <summary>
      /// Passes a ref to columnNameList to the base GetBuilder, so the child builder it returns is
      /// kept in that member.
      /// </summary>
      public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlColumnNameList
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlColumnNameList, TNode, TBuilder>(factory, ref this.columnNameList);
      }

      /// <summary>
      /// Uses SqlColumnNameList.Factory for the plain node type.
      /// </summary>
      public SqlColumnNameList.Builder GetColumnNameListBuilder()
      {
        return GetColumnNameListBuilder<SqlColumnNameList, SqlColumnNameList.Builder>(SqlColumnNameList.Factory);
      }

      public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlColumnNameList
      {
        this.columnNameList.SetBuilder((IAstBuilder<SqlColumnNameList>)builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<SqlColumnNameList> GetColumnNameListSlot()
      {
        // The ref-returning lambda lets the proxy read and write this builder's columnNameList
        // field in place.
        return CreateMemberProxy<Builder, SqlColumnNameList>(this, builder => ref builder.columnNameList);
      }

      public bool? Aas
      {
        get
        {
          return this.aas;
        }
        set
        {
          // aas is a plain field rather than a Member, so the setter calls SetModified itself.
          this.aas = value;
          SetModified();
        }
      }

      public SqlSubQuery TableSubquery
      {
        get
        {
          return this.tableSubquery.Value;
        }
        set
        {
          // A null value is rejected at once because the subquery is required.
          this.tableSubquery.SetValue(
            value ?? throw new ArgumentNullException("value", "TableSubquery value can't be null."), this);
        }
      }

      public TBuilder GetTableSubqueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlSubQuery
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSubQuery, TNode, TBuilder>(factory, ref this.tableSubquery);
      }

      public void SetTableSubqueryBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlSubQuery
      {
        this.tableSubquery.SetBuilder((IAstBuilder<SqlSubQuery>)builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<SqlSubQuery> GetTableSubquerySlot()
      {
        return CreateMemberProxy<Builder, SqlSubQuery>(this, builder => ref builder.tableSubquery);
      }

      public SqlDataFillingOption WithOrWithoutData
      {
        get
        {
          return this.withOrWithoutData.Value;
        }
        set
        {
          this.withOrWithoutData.SetValue(value, this);
        }
      }

      public TBuilder GetWithOrWithoutDataBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlDataFillingOption
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Works the same way as GetColumnNameListBuilder, but on the withOrWithoutData member.
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataFillingOption, TNode, TBuilder>(factory, ref this.withOrWithoutData);
      }

      public void SetWithOrWithoutDataBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlDataFillingOption
      {
        this.withOrWithoutData.SetBuilder((IAstBuilder<SqlDataFillingOption>)builder, this);
      }

      public Zenletia.Common.AST.MemberProxy<SqlDataFillingOption> GetWithOrWithoutDataSlot()
      {
        return CreateMemberProxy<Builder, SqlDataFillingOption>(this, builder => ref builder.withOrWithoutData);
      }
      #endregion

      #region Build
      protected override SqlAsSubqueryClause BuildImpl()
      {
        // With an origin, the build is a Copy of that origin. For each member, a child builder's
        // Build result is used before the stored value. Option.New gives Copy a non-null argument,
        // so the column list and data option are always replaced. A null aas keeps the origin's AS
        // keyword.
        if (this.Origin != null)
        {
          return this.Origin.Copy(
            columnNameList: Option.New(this.columnNameList.Builder?.Build() ?? this.columnNameList.Value),
            aas: this.aas,
            tableSubquery: this.tableSubquery.GetValue(),
            withOrWithoutData: Option.New(this.withOrWithoutData.Builder?.Build() ?? this.withOrWithoutData.Value),
            trackerTokenSource: this.CopyTrackerToken
            );
        }
        else
        {
          try
          {
            // Without an origin, SqlEmit receives the subquery first, then the other members and
            // the builder's comments. An ArgumentNullException from this call is rethrown as the
            // exception from GetMissingMemberException.
            return SqlEmit.Instance.AsSubqueryClause(
              this.tableSubquery.GetValue(),
              this.columnNameList.Builder?.Build() ?? this.columnNameList.Value,
              this.aas,
              this.withOrWithoutData.Builder?.Build() ?? this.withOrWithoutData.Value,
              this.Comments
              );
          }
          catch (ArgumentNullException ex)
          {
            throw GetMissingMemberException(ex);
          }
        }
      }
      #endregion
    }
    #endregion
    #endregion //Serialization
  }
}
