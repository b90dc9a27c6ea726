/*
 * Represents a parenthesized set query as an expression node: a left parenthesis token, the inner
 * ISqlSetQuery, and a right parenthesis token, all required to be non-null by the validating
 * constructors. Instances come from SqlEmit.Instance through Copy, Replace or the nested Builder,
 * and the nested Serializer writes and reads the three children in the same order GetSlot exposes
 * them. The Builder tracks only the inner query; the parenthesis tokens are neither stored nor
 * passed by it.
 */
namespace Miberia.AnsiSql.AST {
  using System;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  using SnowFlake.Common.Script.Ast;
  
  public class SqlSelectExpr : SqlExpr, ISqlSetQuery, ISqlQuery, ISqlDml, ISqlTopLevelStatement, ISqlStatement, Zenletia.Common.AST.IStatement, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, ISqlCompound, Zenletia.Common.AST.ICompound, Miberia.AnsiSql.AST.ISql, SnowFlake.Common.Script.Ast.IScriptTopLevelElement, ISqlReturnValue {
    
    /// <summary>
    /// Opening parenthesis token; Copy reuses it unchanged.
    /// </summary>
    public readonly SqlPunctuator Lpar;
    
    /// <summary>
    /// The query inside the parentheses; the only child that Copy and the Builder can change.
    /// </summary>
    public readonly ISqlSetQuery Select;
    
    public readonly SqlPunctuator Rpar;
    
    public const string NodeName = "SelectExpr";
    
    private static NodeFactory factory;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int AstType {
      get {
        return SqlConstants.SelectExpr;
      }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public static Factory<SqlSelectExpr, Builder> Factory {
      get {
        return (factory ?? (factory = new NodeFactory()));
      }
    }
    
    /// <summary>
    /// Fixed at Unary for every instance, whatever query is inside.
    /// </summary>
    protected internal override Precedence Precedence {
      get {
        return Precedence.Unary;
      }
    }
    
    ///<summary>Internal constructor; created using SqlEmit.MemberValidation(); includes location info.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SqlSelectExpr(SqlPunctuator lpar, ISqlSetQuery select, SqlPunctuator rpar) : 
            this((MemberValidation(lpar, select, rpar) ? lpar : null), select, rpar, 0) {
    }
    
    /// <summary>
    /// Runs inside the chained constructor argument, before the base constructor; it throws on the
    /// first null member in the order Lpar, Select, Rpar, otherwise returns true so lpar passes
    /// through unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    private static bool MemberValidation(SqlPunctuator lpar, ISqlSetQuery select, SqlPunctuator rpar) {
      string memberName = (lpar == null ? "Lpar" : (select == null ? "Select" : (rpar == null ? "Rpar" : null)));
      if ((memberName != null)) {
        throw new ArgumentNullException(memberName, "SqlSelectExpr must not contain null members.");
      }
      return true;
    }
    
    ///<summary>Internal constructor; created using SqlEmit.MemberValidation(); includes dummy ignored argument.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected SqlSelectExpr(SqlPunctuator lpar, ISqlSetQuery select, SqlPunctuator rpar, int __filler) : 
            base(0) {
      // No validation on this path; the Serializer's CreateObject builds nodes through it.
      this.Lpar = lpar;
      this.Select = select;
      this.Rpar = rpar;
    }
    
    ///<summary>Internal constructor; created using SqlEmit.MemberValidation(); includes location info.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal SqlSelectExpr(SqlPunctuator lpar, ISqlSetQuery select, SqlPunctuator rpar, ref LocationInfo locationInfo) : 
            this(ref locationInfo, (MemberValidation(lpar, select, rpar) ? lpar : null), select, rpar) {
    }
    
    ///<summary>Protected constructor; includes location info.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected SqlSelectExpr(ref LocationInfo locationInfo, SqlPunctuator lpar, ISqlSetQuery select, SqlPunctuator rpar) : 
            base(ref locationInfo, isError: false) {
      this.Lpar = lpar;
      this.Select = select;
      this.Rpar = rpar;
    }
    
    ///<summary>Protected constructor for creating an error node.</summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected SqlSelectExpr(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal SqlSelectExpr(Sequence<PlainAtom> text) : 
            base(text) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal SqlSelectExpr(ref LocationInfo locationInfo) : 
            base(ref locationInfo, isError: true) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected SqlSelectExpr(PlainAtom node) : 
            base(node) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot) {
      // Slots 0 to 2 expose Lpar, Select and Rpar in source order; SlotCount must stay 3 to match.
      switch (index) {
        case 0:
            {
              return slot.Fill(this.Lpar);
            }
        
        case 1:
            {
              return slot.Fill(this.Select);
            }
        
        case 2:
            {
              return slot.Fill(this.Rpar);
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
        return 3;
      }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public SqlSelectExpr Copy(ISqlSetQuery select = default, ICopyTrackerTokenSource trackerTokenSource = default) {
      // Lpar and Rpar always come from this node; only a non-null select replaces the inner query,
      // so Copy() with no arguments rebuilds from the same three children and records the copy.
      SqlSelectExpr result = SqlEmit.Instance.CreateSelectExpr(this.Lpar, (select ?? this.Select), this.Rpar);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) {
      // Each child, parentheses included, goes through the replacer context before the node is
      // rebuilt.
      return SqlEmit.Instance.CreateSelectExpr(ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<ISqlSetQuery>(this.Select), ctx.Apply<SqlPunctuator>(this.Rpar));
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<SqlSelectExpr, Builder> {
      protected override SqlSelectExpr CreateErrorNode(ref LocationInfo location) {
        return new SqlSelectExpr(ref location);
      }
      
      protected override SqlSelectExpr CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlSelectExpr(text);
      }
      
      public override Builder CreateBuilder(SqlSelectExpr node) {
        return new Builder(node);
      }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlSelectExpr> {
      public override long Key {
        get {
          return SqlSelectExpr.uniqueKey;
        }
      }
      
      protected override void WriteChildren(SqlSelectExpr node, SerializerContext ctx) {
        // Order must match the three Read calls in CreateObject.
        ctx.Write<SqlPunctuator>(node.Lpar);
        ctx.Write<ISqlSetQuery>(node.Select);
        ctx.Write<SqlPunctuator>(node.Rpar);
      }
      
      protected override SqlSelectExpr CreateObject(SerializerContext ctx) {
        // The casts expect the stream to hold the children in written order; arguments evaluate
        // left to right, so each Read takes the next one.
        return new SqlSelectExpr(((SqlPunctuator)(ctx.Read())), ((ISqlSetQuery)(ctx.Read())), ((SqlPunctuator)(ctx.Read())), 0);
      }
    }
    
    private const long uniqueKey = 639276723486193740;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<SqlSelectExpr> {
      
      /// <summary>
      /// Holds either a finished ISqlSetQuery or a sub-builder for one, through the Member helper.
      /// </summary>
      private Zenletia.Common.AST.BaseBuilder.Member<ISqlSetQuery> select;
      
      public Builder(SqlSelectExpr origin = default) : 
              base(origin) {
        if ((origin != null)) {
          // Only the inner query is seeded from the origin; the parentheses come back through Copy
          // in BuildImpl.
          this.select.Value = origin.Select;
        }
      }
      
      public override int TypeId {
        get {
          return SqlConstants.SelectExpr;
        }
      }
      
      public ISqlSetQuery Select {
        get {
          return this.select.Value;
        }
        set {
          // Null is rejected at once with ArgumentNullException instead of failing later at build
          // time.
          this.select.SetValue(value ?? throw new ArgumentNullException("value", "Select value can't be null."), this);
        }
      }
      
      // Returns the Select sub-builder, creating it with the given factory.
      public TBuilder GetSelectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlSetQuery where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlSetQuery, TNode, TBuilder>(factory, ref this.select);
      }
      
      // Sets the builder used for Select.
      public void SetSelectBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlSetQuery {
        this.select.SetBuilder(builder, this);
      }
      
      // Get the select, or store a result to it.
      public Zenletia.Common.AST.MemberProxy<ISqlSetQuery> GetSelectSlot() {
        // The lambda returns a ref to the select field, so the proxy works on this builder's own
        // member rather than a copy of it.
        return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlSelectExpr.Builder, ISqlSetQuery>(this, builder => ref builder.select);
      }
      
      protected override SqlSelectExpr BuildImpl() {
        if ((this.Origin != null)) {
          // With an origin, the node is rebuilt by Copy, which keeps the origin's parentheses.
          return this.Origin.Copy(this.select.GetValue(), this.CopyTrackerToken);
        }
        try {
          // Without an origin only the inner query and the builder's Comments are passed; a
          // missing select raises ArgumentNullException, which is mapped to the missing-member
          // exception below.
          return SqlEmit.Instance.SelectExpr(this.select.GetValue(), this.Comments);
        }
        catch (ArgumentNullException exception) {
          throw this.GetMissingMemberException(exception);
        }
      }
    }
  }
}
