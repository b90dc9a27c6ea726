/*
 * Extends a column-name element with an optional Spark keyword stored next to the inherited
 * ColumnName. ColumnName is required and checked by the validating constructors, while Timeseries
 * is an Option that may be empty. Copy and Builder take a bool? instead of the keyword itself:
 * null keeps the current state, true means Keyword.Timeseries, and false means empty. Children are
 * exposed as slot 0 (ColumnName) and slot 1 (Timeseries), and the Serializer writes and reads them
 * in that order. Builder builds through Origin.Copy when it has an origin, and through SparkEmit
 * otherwise.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Spark.Sql.Ast
{
  public class SparkTimeSeriesColumnItem : SqlColumnNameElement
  {
    public const string NodeName = "TimeSeriesColumnItem";
    /// <summary>
    /// Empty when the keyword is absent. MemberValidation does not check it, so both states are
    /// accepted.
    /// </summary>
    public Option<SparkKeyword> Timeseries;
    private static readonly Zenletia.Common.Nil InitToken;
    private static NodeFactory factory;
    private const long uniqueKey = 639276723765180612L;
    #region Constructors & Members
    
    static SparkTimeSeriesColumnItem() {
      InitToken = SparkLanguageServices.InitToken;
    }
    
    /// <summary>
    /// Only columnName is validated: null throws ArgumentNullException naming "ColumnName" before
    /// the base constructor runs, while timeseries passes through as given.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SparkTimeSeriesColumnItem(SqlName columnName, Option<SparkKeyword> timeseries)
    : this(MemberValidation(columnName) ? columnName : null, timeseries, 0) { }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName columnName) {
      String paramName = (columnName == null) ? "ColumnName" : null;
      if (paramName != null)
        throw new System.ArgumentNullException(
             paramName, "SparkTimeSeriesColumnItem must not contain null members.");
      return true;
    }
    
    /// <summary>
    /// Non-validating overload, told apart by the int parameter. The Serializer uses it, so
    /// restored nodes skip the null check.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkTimeSeriesColumnItem(SqlName columnName, Option<SparkKeyword> timeseries, int __filler)
    : base(columnName, 0) {
      System.Object __dummy = InitToken;
      Timeseries = timeseries;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SparkTimeSeriesColumnItem(SqlName columnName, Option<SparkKeyword> timeseries, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(columnName) ? columnName : null, timeseries) { }
    
    /// <summary>
    /// The base receives the location and column name; only Timeseries is assigned here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkTimeSeriesColumnItem(ref LocationInfo locationInfo, SqlName columnName, Option<SparkKeyword> timeseries)
    : base(ref locationInfo, columnName) {
      System.Object __dummy = InitToken;
      Timeseries = timeseries;
    }
    
    /// <summary>
    /// Error constructor that assigns neither child, so Timeseries is left at its field default.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkTimeSeriesColumnItem(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {
      System.Object __dummy = InitToken;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SparkTimeSeriesColumnItem(Sequence<PlainAtom> text)
    : base(text) {
      System.Object __dummy = InitToken;
    }
    
    /// <summary>
    /// NodeFactory uses this for location-based error nodes, always passing isError as true.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SparkTimeSeriesColumnItem(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError: true) {
      System.Object __dummy = InitToken;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkTimeSeriesColumnItem(PlainAtom node)
    : base(node) {
      System.Object __dummy = InitToken;
    }
    #endregion
    #region IAstNode Members
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType {
      get {
        return SparkConstants.TimeSeriesColumnItem;
      }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Slot 1 is filled by the Option itself, which decides how an empty keyword appears in the
      // slot. Indexes above 1 throw, which matches SlotCount of 2.
      if (index == 0)
        return slot.Fill(ColumnName);
      if (index == 1)
        return Timeseries.Fill(ref slot);
      throw new System.ArgumentException("Index out of bounds");
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 2;
      }
    }
    #endregion
    #region Factory
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Factory<SparkTimeSeriesColumnItem, Builder> Factory {
      get {
        // Created on the first read and reused after that.
        return factory ?? (factory = new NodeFactory());
      }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SparkTimeSeriesColumnItem, Builder> {
      protected override SparkTimeSeriesColumnItem CreateErrorNode(ref LocationInfo location) {
        return new SparkTimeSeriesColumnItem(ref location);
      }
      
      protected override SparkTimeSeriesColumnItem CreateErrorNode(Sequence<PlainAtom> text) {
        return new SparkTimeSeriesColumnItem(text);
      }
      
      public override Builder CreateBuilder(SparkTimeSeriesColumnItem node) {
        return new Builder(node);
      }
    }
    #endregion
    #region Copy
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SqlColumnNameElement CopyColumnNameElement(SqlName columnName, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) {
      return Copy(columnName, trackerTokenSource: trackerTokenSource);
    }
    #endregion
    #region SparkTimeSeriesColumnItem Members
    /// <summary>
    /// Each null argument keeps the current value. For example, Copy() keeps both children,
    /// Copy(timeseries: true) sets Keyword.Timeseries, and Copy(timeseries: false) clears the
    /// keyword to Option.Empty even if it was present. The new node is recorded with TrackCopy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SparkTimeSeriesColumnItem Copy
      ( SqlName columnName = null
      , bool? timeseries = null
      , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
        var __result__ = SparkEmit.Instance.CreateTimeSeriesColumnItem(columnName: columnName ?? ColumnName, timeseries: timeseries == null ? Timeseries : timeseries.Value ? (Option<SparkKeyword>)Keyword.Timeseries : Option.Empty);
        TrackCopy(__result__, trackerTokenSource);
        return __result__;
      }
    #endregion
    #region Replace
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      // Applies the replacer to both children, the name and the optional keyword, before
      // rebuilding.
      return SparkEmit.Instance.CreateTimeSeriesColumnItem(ctx.Apply(ColumnName), ctx.Apply(Timeseries));
    }
    #endregion
    #region Services
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services {
      get {
        return SparkLanguageServices.Instance;
      }
    }
    #endregion
    #region Serializer
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal new class Serializer : CompoundSerializer<SparkTimeSeriesColumnItem> {
      public override long Key { get { return uniqueKey; } }
      
      protected override void WriteChildren(SparkTimeSeriesColumnItem node, SerializerContext ctx) {
        ctx.Write(node.ColumnName);
        node.Timeseries.Serialize(ctx);
      }
      
      protected override SparkTimeSeriesColumnItem CreateObject(SerializerContext ctx) {
        return new SparkTimeSeriesColumnItem(
                 (SqlName)ctx.Read()
      , Option<SparkKeyword>.Read(ctx)
      , 0
        );
      }
    }
    #endregion
    #region Builder
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SparkTimeSeriesColumnItem> {
      private Member<SqlName> columnName;
      /// <summary>
      /// Null means the flag was not set. The constructor only ever stores true, so false appears
      /// only when it is assigned through the property.
      /// </summary>
      private bool? timeseries;
      #region Constructors
      public Builder(SparkTimeSeriesColumnItem origin = null)
      : base(origin) {
          if (origin != null) {
            this.columnName.Value = origin.ColumnName;
            // HasValue is already true inside this branch, so the stored flag is true. An origin
            // without the keyword leaves the flag null rather than false.
            if (origin.Timeseries.HasValue) this.timeseries = origin.Timeseries.HasValue;
          }
      }
      #endregion
      #region IAstBuilder Members
      public override int TypeId { get { return SparkConstants.TimeSeriesColumnItem; } }
      #endregion
      #region Members
  public SqlName ColumnName {
    get {
      return this.columnName.Value;
    }
    set {
      this.columnName.SetValue(value ?? throw new System.ArgumentNullException("value", "ColumnName value can't be null."), this);
    }
  }
  public TBuilder GetColumnNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
  where TNode : global::Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
    return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.columnName);
  }
  public void SetColumnNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
  where TNode : global::Miberia.AnsiSql.AST.SqlName {
    this.columnName.SetBuilder(builder, this);
  }
  public Zenletia.Common.AST.MemberProxy<SqlName> GetColumnNameSlot() {
    return CreateMemberProxy(this, builder => ref builder.columnName);
  }
      /// <summary>
      /// Holds the bool? form of the keyword, which is translated to Keyword.Timeseries or
      /// Option.Empty only when a node is built.
      /// </summary>
      public bool? Timeseries {
        get {
          return this.timeseries;
        }
        // Accepts any value, null included, and marks the builder as modified.
        set {
          this.timeseries = value;
          SetModified();
        }
      }
      #endregion
      #region BuildImpl
      protected override SparkTimeSeriesColumnItem BuildImpl() {
        // With an origin, builds through Origin.Copy, so a null flag keeps the origin's keyword
        // state. CopyTrackerToken links the new node to its origin through TrackCopy.
        if (Origin != null) return Origin.Copy(this.columnName.GetValue(), this.timeseries, this.CopyTrackerToken);
        try {
          // Without an origin, the bool? flag and the builder's Comments go to SparkEmit. An
          // ArgumentNullException raised there becomes the exception GetMissingMemberException
          // returns.
          return SparkEmit.Instance.TimeSeriesColumnItem(columnName: this.columnName.GetValue(), timeseries: this.timeseries, comments: this.Comments);
        } catch (System.ArgumentNullException error) {
          throw GetMissingMemberException(error);
        }
      }
      #endregion
    }
    #endregion
  }
}
