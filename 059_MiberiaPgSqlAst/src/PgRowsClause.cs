/*
 * Defines a syntax-tree node for a rows clause: a keyword (Rows) followed by a signed numeric
 * literal (ResultRows). The node is typed as a routine characteristic and as a DDL option.
 * Validating constructors reject a null member with ArgumentNullException before any field is set,
 * while error constructors create placeholder nodes from a location or from raw text. Tree walkers
 * see the members as slots 0 and 1, and the serializer writes and reads them in that order. Copy,
 * Replace and the nested Builder create new nodes through PgEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Pg.Sql.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using SnowFlake.Common.Script.Ast;






namespace Miberia.Pg.Sql.Ast {
  public class PgRowsClause : SqlCompound,
    ISqlRoutineCharacteristic,
    ISqlDdlOption,
    ISqlOrderSensitiveOption {
    
    /// <summary>
    /// Implicit constant storing the name of the node.
    /// </summary>
    public new const string NodeName = "RowsClause";
    
    /// <summary>
    /// Keyword member. It is slot 0, is serialized first and is never replaced by Copy.
    /// </summary>
    public readonly SqlKeyword Rows;
    
    /// <summary>
    /// Numeric literal member. It is slot 1 and the only member the Builder and Copy can change.
    /// </summary>
    public readonly SqlSignedNumericLiteral ResultRows;
    
    /// <summary>
    /// Every instance constructor reads and discards this field. The static constructor fills it
    /// from PgLanguageServices.InitToken, so PgLanguageServices is initialized first.
    /// </summary>
    private static readonly Nil InitToken;
    
    /// <summary>
    /// Created on first access to the Factory property and cached for later calls.
    /// </summary>
    private static NodeFactory factory;
    
    /// <summary>
    /// Returned as Serializer.Key to identify this node type during serialization.
    /// </summary>
    private const long uniqueKey = 639276723731694257L;
    
    
    #region Construction
    
    /// <summary>
    /// MemberValidation either throws or returns true, so rows always reaches the chained
    /// constructor unchanged. The trailing 0 picks the overload that takes no location.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal PgRowsClause(SqlKeyword rows, SqlSignedNumericLiteral resultRows) : 
        this(((MemberValidation(rows, resultRows)
            ? rows
            : null)), resultRows, 0) {
    }
    
    [ExcludeFromCodeCoverage()]
    private static bool MemberValidation(SqlKeyword rows, SqlSignedNumericLiteral resultRows) {
      // Rows is checked before ResultRows. If both are null, the exception names Rows.
      string nullField = ((rows == null)
          ? "Rows"
          : ((resultRows == null)
              ? "ResultRows"
              : null));
      if ((nullField != null)) {
        throw new System.ArgumentNullException(nullField, "PgRowsClause must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// Sets the fields without null checks. CreateObject in the serializer relies on this, so
    /// deserialized nodes are not validated.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected PgRowsClause(SqlKeyword rows, SqlSignedNumericLiteral resultRows, int __filler) : 
        base(0) {
      _ = InitToken;
      this.Rows = rows;
      this.ResultRows = resultRows;
    }
    
    /// <summary>
    /// Uses the same validate-then-chain pattern as the constructor without a location, and passes
    /// the location through by reference.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal PgRowsClause(SqlKeyword rows, SqlSignedNumericLiteral resultRows, ref LocationInfo locationInfo) : 
        this(ref locationInfo, ((MemberValidation(rows, resultRows)
            ? rows
            : null)), resultRows) {
    }
    
    [ExcludeFromCodeCoverage()]
    protected PgRowsClause(ref LocationInfo locationInfo, SqlKeyword rows, SqlSignedNumericLiteral resultRows) : 
        base(ref locationInfo, false) {
      _ = InitToken;
      this.Rows = rows;
      this.ResultRows = resultRows;
    }
    
    /// <summary>
    /// Creates a node with no members, marked as an error or not according to isError.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected PgRowsClause(ref LocationInfo locationInfo, bool isError) : 
        base(ref locationInfo, isError) {
      _ = InitToken;
    }
    
    /// <summary>
    /// Creates an error node that holds raw text atoms in place of members. NodeFactory uses it.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal PgRowsClause(Sequence<PlainAtom> text) : 
        base(text) {
      _ = InitToken;
    }
    
    
    /// <summary>
    /// Creates an error node at a location, with the error flag fixed to true.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected internal PgRowsClause(ref LocationInfo locationInfo) : 
        base(ref locationInfo, true) {
      _ = InitToken;
    }
    
    #endregion
    
    #region Copy & replace
    
    [ExcludeFromCodeCoverage()]
    protected PgRowsClause(PlainAtom node) : 
        base(node) {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage()]
    protected override int AstType {
      get {
        return PgConstants.RowsClause;
      }
    }
    
    /// <summary>
    /// Valid indexes are 0 and 1, matching SlotCount. Any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(this.Rows);
        case 1:
          return slot.Fill(this.ResultRows);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }
    
    [ExcludeFromCodeCoverage()]
    protected override int SlotCount {
      get {
        return 2;
      }
    }
    
    #endregion
    
    #region Factory
    
    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<PgRowsClause, Builder> {
      
      protected override PgRowsClause CreateErrorNode(ref LocationInfo location) {
        return new PgRowsClause(ref location);
      }
      
      protected override PgRowsClause CreateErrorNode(Sequence<PlainAtom> text) {
        return new PgRowsClause(text);
      }
      
      public override Builder CreateBuilder(PgRowsClause node) {
        return new Builder(node);
      }
    }
    
    /// <summary>
    /// Implicit factory.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public static Factory<PgRowsClause, Builder> Factory {
      get {
        return factory ?? (factory = new NodeFactory());
      }
    }
    
    #endregion
    
    #region Copy
    
    /// <summary>
    /// Node copy method
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public PgRowsClause Copy(SqlSignedNumericLiteral resultRows = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // A null resultRows keeps the current literal, and the Rows keyword is always reused.
      PgRowsClause copy = PgEmit.Instance.CreateRowsClause(this.Rows, (resultRows ?? this.ResultRows));
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    
    /// <summary>
    /// Replacer method used during tree rewriting.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) {
      // Both members pass through ctx.Apply, and a new node is created whether or not either one
      // changed.
      return PgEmit.Instance.CreateRowsClause(ctx.Apply(this.Rows), ctx.Apply(this.ResultRows));
    }
    
    #endregion
    
    #region Services
    
    /// <summary>
    /// 'Language services' contract.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public override LanguageServices Services {
      get {
        return PgLanguageServices.Instance;
      }
    }
    
    #endregion
    
    static PgRowsClause() {
      InitToken = PgLanguageServices.InitToken;
    }
    
    #region Serialization
    
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage()]
    internal class Serializer : Compound.CompoundSerializer<PgRowsClause> {
      
      public override long Key {
        get {
          return uniqueKey;
        }
      }
      
      /// <summary>
      /// This write order must match the read order in CreateObject.
      /// </summary>
      protected override void WriteChildren(PgRowsClause node, SerializerContext ctx) {
        ctx.Write(node.Rows);
        ctx.Write(node.ResultRows);
      }
      
      protected override PgRowsClause CreateObject(SerializerContext ctx) {
        // Arguments are evaluated left to right, so the keyword is read before the literal. The
        // constructor used here does not validate.
        return new PgRowsClause(((SqlKeyword)(ctx.Read())), ((SqlSignedNumericLiteral)(ctx.Read())), 0);
      }
    }
    #endregion
    #region Builder
    
    /// <summary>
    /// Builder for <see cref="PgRowsClause"/> AST Node.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<PgRowsClause> {
      
      /// <summary>
      /// Holds either a ResultRows value or a builder for it; see SetResultRowsBuilder and
      /// GetResultRowsBuilder. Rows has no entry here, so a builder with an origin keeps the
      /// origin's keyword through Copy.
      /// </summary>
      private Member<SqlSignedNumericLiteral> resultRows;
      
      /// <summary>
      /// Default constructor.
      /// </summary>
      public Builder(PgRowsClause origin = null) : 
          base(origin) {
        if ((origin != null)) {
          // Assigns Value directly, which skips the null check in the ResultRows setter.
          this.resultRows.Value = origin.ResultRows;
        }
      }
      
      /// <summary>
      /// Id of newly built nodes.
      /// </summary>
      public override int TypeId {
        get {
          return PgConstants.RowsClause;
        }
      }
      
      /// <summary>
      /// Gets or sets the value of the 'ResultRows' child of the node being built.
      /// </summary>
      public SqlSignedNumericLiteral ResultRows {
        get {
          return this.resultRows.Value;
        }
        set {
          // Rejects null at assignment, so a missing literal is caught when it is set rather than
          // at build time.
          this.resultRows.SetValue((value ?? throw new System.ArgumentNullException("value", "ResultRows value can't be null.")), this);
        }
      }
      
      /// <summary>
      /// Gets a builder of type TBuilder for ResultRows through the base builder, which is given
      /// the field by reference.
      /// </summary>
      public TBuilder GetResultRowsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlSignedNumericLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode> {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSignedNumericLiteral, TNode, TBuilder>(factory, ref this.resultRows);
      }
      
      /// <summary>
      /// Attaches a literal builder to ResultRows instead of a finished value.
      /// </summary>
      public void SetResultRowsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlSignedNumericLiteral {
        this.resultRows.SetBuilder(builder, this);
      }
      
      /// <summary>
      /// Wraps access to resultRows in a proxy that goes through AmResultRows.
      /// </summary>
      public MemberProxy<SqlSignedNumericLiteral> GetResultRowsSlot() {
        return CreateMemberProxy(this, new MemberAccessor<SqlSignedNumericLiteral, Builder>(AmResultRows));
      }
      
      /// <summary>
      /// Returns the field by reference, so the proxy reads and writes this builder's own Member
      /// struct rather than a copy of it.
      /// </summary>
      private static ref Member<SqlSignedNumericLiteral> AmResultRows(Builder builder) {
        return ref builder.resultRows;
      }
      
      protected override PgRowsClause BuildImpl() {
        if ((this.Origin != null)) {
          // With an origin, the node is built through Copy, which keeps the Rows keyword. If
          // GetValue yields null, Copy falls back to the origin's ResultRows.
          return this.Origin.Copy(this.resultRows.GetValue(), this.CopyTrackerToken);
        }
        try {
          // Without an origin, only ResultRows and comments are passed to PgEmit. An
          // ArgumentNullException for a missing member is rethrown through
          // GetMissingMemberException.
          return PgEmit.Instance.RowsClause(this.resultRows.GetValue(), this.Comments);
        }
        catch (System.ArgumentNullException e) {
          throw base.GetMissingMemberException(e);
        }
      }
    }
    #endregion
  }
}
