/*
 * Provides the abstract base for clauses held in a select body's clause sequence; it adds no
 * members, only constructors that pass a location, error flag, text or plain atom straight to
 * SqlCompound.
 */
namespace Miberia.AnsiSql.AST {
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  
  public abstract class SqlSelectBodyClause : SqlCompound, ISqlCompound, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, Miberia.AnsiSql.AST.ISql {
    public const string NodeName = "SelectBodyClause";
    
    /// <summary>
    /// The argument is ignored and the base receives 0.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected SqlSelectBodyClause(int __filler) : 
            base(0) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected SqlSelectBodyClause(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected SqlSelectBodyClause(Sequence<PlainAtom> text) : 
            base(text) {
    }
    
    /// <summary>
    /// Unlike the two-argument overload, this one always marks the node as an error.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected SqlSelectBodyClause(ref LocationInfo locationInfo) : 
            base(ref locationInfo, isError: true) {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected SqlSelectBodyClause(PlainAtom node) : 
            base(node) {
    }
  }
}
