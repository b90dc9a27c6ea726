using System.ComponentModel.Composition ;
using Zenletia.Common.Serialization ;
using Zenletia.Common.AST ;

namespace Snowflake.Ds.DsBasicExpr.AST
{
    /// <summary>
    /// Represents the 'Expression' node in the compiler' AST.
    /// </summary>
    public abstract class DsBasicExprExpression : DsBasicExprCompound
    {
  		 /// <summary>
		 /// Name of the Expression node type.
		 /// </summary>
         public const string NodeName = "Expression";

  	    #region Constructors
  	    /// <summary>
  	    /// Constructor for clone
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected DsBasicExprExpression(int __filler)
  	        : base(default(int))
  	    {
  	    }

  	    /// <summary>
  	    /// Constructor for internal subtype construction
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected DsBasicExprExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
  	    {
  	    }

  	    /// <summary>
  	    /// Builder's error constructor
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected DsBasicExprExpression(ref LocationInfo locationInfo)
  	        : base(ref locationInfo, true)
  	    {
  	    }
        #endregion

  	    #region Plain Atom Constructors
  	    /// <summary>
  	    /// Constructor to preserve text in sequences of plain atoms
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected DsBasicExprExpression(Sequence<PlainAtom> text)
  	        : base(text) { }
  	   
  	    /// <summary>
  	    /// Constructor of the PlainAtom variation of the node
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected DsBasicExprExpression(PlainAtom node)
  	        : base(node) { }
  	    #endregion
    }
}
