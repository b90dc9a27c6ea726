/*
 * Models the body of a SQL SELECT as an immutable tree node holding three child sequences: start
 * options, comma-separated column expressions, and the trailing clauses. Typed accessors such as
 * WhereClause or FromClause search the clause sequence for the first clause of a given type, and
 * GetName derives an optional name from a single INTO target. New nodes come from
 * SqlEmit.Instance, either directly, via Copy, via Replace, or via the nested Builder, which keeps
 * each child either as a finished sequence or as a lazily created sequence builder. The nested
 * Serializer writes and reads the three children in a fixed order that matches GetSlot.
 */
namespace Miberia.AnsiSql.AST {
  using System;
  using System.Linq;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  using Miberia.AnsiSql.AST.Interfaces;
  using Snowflake.SnowConvert.Testbed.Contracts;
  using SnowFlake.Common.Script.Ast;
  
  /// <summary>
  /// Clauses are not stored in named fields; every clause lookup goes through SelectBodyClauses, so
  /// a clause type absent from that sequence reads back as null.
  /// </summary>
  public class SqlSelectBody : SqlCompound, ISqlVariableValue, ISqlCompound, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, Miberia.AnsiSql.AST.ISql, Miberia.AnsiSql.AST.Interfaces.ISqlNamedCompound, SnowFlake.Common.Script.Ast.IScriptLineageRelation {
    /// <summary>
    /// Options written before the column list; the validating constructors reject a null value
    /// here.
    /// </summary>
    public readonly Sequence<ISqlSelectBodyStartOption> StartOptions;
    
    /// <summary>
    /// Column expressions with their separating comma tokens kept alongside them.
    /// </summary>
    public readonly Sequence<SqlExpr, SqlComma> Columns;
    
    /// <summary>
    /// Clauses in source order; that order decides which clause a typed accessor returns when a
    /// clause type appears more than once.
    /// </summary>
    public readonly Sequence<SqlSelectBodyClause> SelectBodyClauses;
    
    public const string NodeName = "SelectBody";
    
    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int AstType {
      get {
        return SqlConstants.SelectBody;
      }
    }
    
    public Miberia.AnsiSql.AST.SqlAsClause AsClause {
      get {
        // Linear scan that returns the first clause that is a SqlAsClause, or null when none is
        // present; the other clause accessors below follow the same pattern, each with its own
        // clause type.
        return ((Miberia.AnsiSql.AST.SqlAsClause)(this.SelectBodyClauses.FirstOrDefault(clause => (clause is SqlAsClause))));
      }
    }
    
    public Miberia.AnsiSql.AST.SqlFetchFirstClause FecthFirstClause {
      get {
        return ((Miberia.AnsiSql.AST.SqlFetchFirstClause)(this.SelectBodyClauses.FirstOrDefault(clause => (clause is SqlFetchFirstClause))));
      }
    }
    
    public Miberia.AnsiSql.AST.SqlForUpdate ForUpdateClause {
      get {
        return ((Miberia.AnsiSql.AST.SqlForUpdate)(this.SelectBodyClauses.FirstOrDefault(clause => (clause is SqlForUpdate))));
      }
    }
    
    public Miberia.AnsiSql.AST.SqlFromClause FromClause {
      get {
        return ((Miberia.AnsiSql.AST.SqlFromClause)(this.SelectBodyClauses.FirstOrDefault(clause => (clause is SqlFromClause))));
      }
    }
    
    public Miberia.AnsiSql.AST.SqlGroupBy GroupByClause {
      get {
        return ((Miberia.AnsiSql.AST.SqlGroupBy)(this.SelectBodyClauses.FirstOrDefault(clause => (clause is SqlGroupBy))));
      }
    }
    
    public Miberia.AnsiSql.AST.SqlHavingClause HavingClause {
      get {
        return ((Miberia.AnsiSql.AST.SqlHavingClause)(this.SelectBodyClauses.FirstOrDefault(clause => (clause is SqlHavingClause))));
      }
    }
    
    public Miberia.AnsiSql.AST.SqlHierarchicalQueryClause HierarchicalClause {
      get {
        return ((Miberia.AnsiSql.AST.SqlHierarchicalQueryClause)(this.SelectBodyClauses.FirstOrDefault(clause => (clause is SqlHierarchicalQueryClause))));
      }
    }
    
    public Miberia.AnsiSql.AST.SqlInto IntoClause {
      get {
        return ((Miberia.AnsiSql.AST.SqlInto)(this.SelectBodyClauses.FirstOrDefault(clause => (clause is SqlInto))));
      }
    }
    
    public Miberia.AnsiSql.AST.SqlOrderBy OrderByClause {
      get {
        return ((Miberia.AnsiSql.AST.SqlOrderBy)(this.SelectBodyClauses.FirstOrDefault(clause => (clause is SqlOrderBy))));
      }
    }
    
    public Miberia.AnsiSql.AST.SqlLimitClause LimitClause {
      get {
        return ((Miberia.AnsiSql.AST.SqlLimitClause)(this.SelectBodyClauses.FirstOrDefault(clause => (clause is SqlLimitClause))));
      }
    }
    
    public Miberia.AnsiSql.AST.SqlResultOffsetClause ResultOffsetClause {
      get {
        return ((Miberia.AnsiSql.AST.SqlResultOffsetClause)(this.SelectBodyClauses.FirstOrDefault(clause => (clause is SqlResultOffsetClause))));
      }
    }
    
    public Miberia.AnsiSql.AST.SqlUsing UsingClause {
      get {
        return ((Miberia.AnsiSql.AST.SqlUsing)(this.SelectBodyClauses.FirstOrDefault(clause => (clause is SqlUsing))));
      }
    }
    
    public Miberia.AnsiSql.AST.SqlWindowClause WindowsClause {
      get {
        return ((Miberia.AnsiSql.AST.SqlWindowClause)(this.SelectBodyClauses.FirstOrDefault(clause => (clause is SqlWindowClause))));
      }
    }
    
    public Miberia.AnsiSql.AST.SqlWhereClause WhereClause {
      get {
        return ((Miberia.AnsiSql.AST.SqlWhereClause)(this.SelectBodyClauses.FirstOrDefault(clause => (clause is SqlWhereClause))));
      }
    }
    
    public bool HasName {
      get {
        // True only when GetName finds a name, so it follows the same single-INTO-target rule.
        return (this.GetName() != null);
      }
    }
    
    public RelationKind RelationKind {
      get {
        // Fixed for every instance, whatever clauses are present.
        return RelationKind.SelectColumn;
      }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public static Factory<SqlSelectBody, Builder> Factory {
      get {
        return (factory ?? (factory = new NodeFactory()));
      }
    }
    
    public Miberia.AnsiSql.AST.ISqlName GetName() {
      Miberia.AnsiSql.AST.SqlInto intoClause = this.IntoClause;
      // A name is only derived for exactly one INTO target; for example INTO a, b has two
      // arguments and yields null, as does a body with no INTO clause.
      if (((intoClause != null) && (intoClause.Arguments.Count == 1))) {
        // The first argument may be some other node type; the as-cast then gives null and the
        // method falls through to return null.
        Miberia.AnsiSql.AST.SqlArgument argument = (intoClause.Arguments.First as Miberia.AnsiSql.AST.SqlArgument);
        if ((argument != null)) {
          return argument.GetName();
        }
      }
      return null;
    }
    
    ///<summary>Internal constructor; created using SqlEmit.MemberValidation(); includes location info.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SqlSelectBody(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses) : 
            this((MemberValidation(startOptions, columns, selectBodyClauses) ? startOptions : null), columns, selectBodyClauses, 0) {
    }
    
    /// <summary>
    /// Called inside the constructor-chaining argument so the null check runs before any base
    /// constructor; it either throws or returns true, so the conditional in the caller always
    /// passes startOptions through.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    private static bool MemberValidation(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses) {
      // Checks run in member order, so when several members are null the exception names the
      // first, e.g. StartOptions before Columns.
      string memberName = (startOptions == null ? "StartOptions" : (columns == null ? "Columns" : (selectBodyClauses == null ? "SelectBodyClauses" : null)));
      if ((memberName != null)) {
        throw new ArgumentNullException(memberName, "SqlSelectBody must not contain null members.");
      }
      return true;
    }
    
    ///<summary>Internal constructor; created using SqlEmit.MemberValidation(); includes dummy ignored argument.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected SqlSelectBody(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses, int __filler) : 
            base(0) {
      // The base receives 0 instead of a location, and this path sets the fields with no null
      // check; the Serializer rebuilds nodes through it.
      this.StartOptions = startOptions;
      this.Columns = columns;
      this.SelectBodyClauses = selectBodyClauses;
    }
    
    ///<summary>Internal constructor; created using SqlEmit.MemberValidation(); includes location info.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SqlSelectBody(Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses, ref LocationInfo locationInfo) : 
            this(ref locationInfo, (MemberValidation(startOptions, columns, selectBodyClauses) ? startOptions : null), columns, selectBodyClauses) {
    }
    
    ///<summary>Protected constructor; includes location info.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected SqlSelectBody(ref LocationInfo locationInfo, Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses) : 
            base(ref locationInfo, isError: false) {
      // Same assignments as the filler constructor, but the base node records the location and is
      // marked as not an error.
      this.StartOptions = startOptions;
      this.Columns = columns;
      this.SelectBodyClauses = selectBodyClauses;
    }
    
    ///<summary>Protected constructor for creating an error node.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected SqlSelectBody(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal SqlSelectBody(Sequence<PlainAtom> text) : 
            base(text) {
    }
    
    /// <summary>
    /// Error node: only a location is kept, the base is told isError is true, and the three child
    /// sequences are left unassigned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal SqlSelectBody(ref LocationInfo locationInfo) : 
            base(ref locationInfo, isError: true) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected SqlSelectBody(PlainAtom node) : 
            base(node) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
      // Indexes 0, 1 and 2 map to StartOptions, Columns and SelectBodyClauses; each sequence fills
      // the slot itself and its result is returned.
      switch (index) {
        case 0:
            {
              return this.StartOptions.Fill(ref slot);
            }
        
        case 1:
            {
              return this.Columns.Fill(ref slot);
            }
        
        case 2:
            {
              return this.SelectBodyClauses.Fill(ref slot);
            }
        
        default:
            {
              throw new ArgumentException("Index out of bounds");
            }
      }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int SlotCount {
      get {
        // Must equal the number of indexes handled in GetSlot.
        return 3;
      }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SqlSelectBody Copy(Sequence<ISqlSelectBodyStartOption> startOptions = default, Sequence<SqlExpr, SqlComma> columns = default, Sequence<SqlSelectBodyClause> selectBodyClauses = default, ICopyTrackerTokenSource trackerTokenSource = default) {
      // A null argument means keep the current child, so Copy cannot clear a sequence to null;
      // e.g. Copy(columns: c) keeps this node's StartOptions and SelectBodyClauses and swaps in c.
      SqlSelectBody result = SqlEmit.Instance.CreateSelectBody((startOptions ?? this.StartOptions), (columns ?? this.Columns), (selectBodyClauses ?? this.SelectBodyClauses));
      // Links the new node to this one through the optional tracker token source.
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) {
      // Rebuilds the node from each child as transformed by the replacer context, in the same
      // three-member order.
      return SqlEmit.Instance.CreateSelectBody(ctx.Apply<ISqlSelectBodyStartOption>(this.StartOptions), ctx.Apply<SqlExpr, SqlComma>(this.Columns), ctx.Apply<SqlSelectBodyClause>(this.SelectBodyClauses));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<SqlSelectBody, Builder> {
      /// <summary>
      /// Builds an error node from a location alone, leaving the children unset.
      /// </summary>
      protected override SqlSelectBody CreateErrorNode(ref LocationInfo location) {
        return new SqlSelectBody(ref location);
      }
      
      /// <summary>
      /// Builds a node from plain text atoms only, through the base text constructor.
      /// </summary>
      protected override SqlSelectBody CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlSelectBody(text);
      }
      
      public override Builder CreateBuilder(SqlSelectBody node) {
        return new Builder(node);
      }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlSelectBody> {
      public override long Key {
        get {
          // Ties serialized data for this node type to this serializer.
          return SqlSelectBody.uniqueKey;
        }
      }
      
      protected override void WriteChildren(SqlSelectBody node, SerializerContext ctx) {
        // Write order here must match the read order in CreateObject: start options, columns,
        // clauses.
        SequenceExt.Serialize<ISqlSelectBodyStartOption>(node.StartOptions, ctx);
        SequenceExt.Serialize<SqlExpr, SqlComma>(node.Columns, ctx);
        SequenceExt.Serialize<SqlSelectBodyClause>(node.SelectBodyClauses, ctx);
      }
      
      protected override SqlSelectBody CreateObject(SerializerContext ctx) {
        // C# evaluates arguments left to right, so the three Read calls consume the sequences in
        // the written order; the filler constructor skips the null check and location.
        return new SqlSelectBody(Sequence<ISqlSelectBodyStartOption>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), Sequence<SqlSelectBodyClause>.Read(ctx), 0);
      }
    }
    
    private const long uniqueKey = 639276723486192269;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<SqlSelectBody> {
      /// <summary>
      /// Each child is held twice, as a finished sequence and as an optional sequence builder;
      /// BuildImpl prefers the builder when one exists.
      /// </summary>
      private Sequence<ISqlSelectBodyStartOption> startOptions;
      
      private SequenceBuilder<ISqlSelectBodyStartOption> startOptionsBuilder;
      
      private Sequence<SqlExpr, SqlComma> columns;
      
      private SequenceBuilder<SqlExpr, SqlComma> columnsBuilder;
      
      private Sequence<SqlSelectBodyClause> selectBodyClauses;
      
      private SequenceBuilder<SqlSelectBodyClause> selectBodyClausesBuilder;
      
      public Builder(SqlSelectBody origin = default) : 
              base(origin) {
        // Without an origin all three sequences start null, so a build that never sets them ends
        // in the missing-member exception in BuildImpl.
        if ((origin != null)) {
          this.startOptions = origin.StartOptions;
          this.columns = origin.Columns;
          this.selectBodyClauses = origin.SelectBodyClauses;
        }
      }
      
      public override int TypeId {
        get {
          return SqlConstants.SelectBody;
        }
      }
      
      public SequenceBuilder<ISqlSelectBodyStartOption> StartOptionsBuilder {
        get {
          // Created on first access, seeded from the current startOptions; later edits go to this
          // builder rather than the stored sequence.
          return (this.startOptionsBuilder ?? (this.startOptionsBuilder = this.CreateSequenceBuilder<ISqlSelectBodyStartOption>(this.startOptions)));
        }
      }
      
      public Sequence<ISqlSelectBodyStartOption> StartOptions {
        get {
          return this.startOptions;
        }
        set {
          // Assigning a sequence marks the builder modified and drops any sequence builder, so
          // edits made through StartOptionsBuilder before this assignment are lost; Columns and
          // SelectBodyClauses follow the same rule.
          this.startOptions = value;
          this.SetModified();
          this.startOptionsBuilder = null;
        }
      }
      
      public SequenceBuilder<SqlExpr, SqlComma> ColumnsBuilder {
        get {
          return (this.columnsBuilder ?? (this.columnsBuilder = this.CreateSequenceBuilder<SqlExpr, SqlComma>(this.columns)));
        }
      }
      
      public Sequence<SqlExpr, SqlComma> Columns {
        get {
          return this.columns;
        }
        set {
          this.columns = value;
          this.SetModified();
          this.columnsBuilder = null;
        }
      }
      
      public SequenceBuilder<SqlSelectBodyClause> SelectBodyClausesBuilder {
        get {
          return (this.selectBodyClausesBuilder ?? (this.selectBodyClausesBuilder = this.CreateSequenceBuilder<SqlSelectBodyClause>(this.selectBodyClauses)));
        }
      }
      
      public Sequence<SqlSelectBodyClause> SelectBodyClauses {
        get {
          return this.selectBodyClauses;
        }
        set {
          this.selectBodyClauses = value;
          this.SetModified();
          this.selectBodyClausesBuilder = null;
        }
      }
      
      protected override SqlSelectBody BuildImpl() {
        // With an origin the result is a Copy of it, where a null child still falls back to the
        // origin's value.
        if ((this.Origin != null)) {
          return this.Origin.Copy(this.startOptionsBuilder?.Build() ?? this.startOptions, this.columnsBuilder?.Build() ?? this.columns, this.selectBodyClausesBuilder?.Build() ?? this.selectBodyClauses, this.CopyTrackerToken);
        }
        try {
          // Without an origin, each child comes from its sequence builder if one was created, else
          // from the stored sequence.
          return SqlEmit.Instance.SelectBody(this.startOptionsBuilder?.Build() ?? this.startOptions, this.columnsBuilder?.Build() ?? this.columns, this.selectBodyClausesBuilder?.Build() ?? this.selectBodyClauses);
        }
        catch (ArgumentNullException exception) {
          // A null child surfaces as ArgumentNullException and is turned into the builder's
          // missing-member exception.
          throw this.GetMissingMemberException(exception);
        }
      }
    }
  }
}
