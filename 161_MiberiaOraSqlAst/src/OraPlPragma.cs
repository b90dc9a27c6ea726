namespace Miberia.Ora.Sql.Ast;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

using SnowFlake.Common.Script.Ast;

public abstract class OraPlPragma:OraCompound, ISqlDeclarationItem, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptTopLevelElement, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement
{
    public readonly OraKeyword Pragma;
    public const string NodeName = "PlPragma";

    [ExcludeFromCodeCoverage]
    protected abstract OraPlPragma CopyPlPragma(ICopyTrackerTokenSource trackerTokenSource);

    public ElementKind GetElementKind()
    {
        return ElementKind.Pragma;
    }

    public string CodeUnitCategory
    {
        get
        {
            return "PRAGMA";
        }

    }

    /// <summary>
    /// Builds a node with no location; the unused int argument only keeps this signature apart from
    /// the other constructors.
    /// </summary>
    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    protected OraPlPragma( OraKeyword pragma, int __filler )
        : base( 0 )
        {
            this.Pragma = pragma;
        }

    /// <summary>
    /// The base receives false here, so a node built from a location and a keyword is never marked
    /// as an error node.
    /// </summary>
    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    protected OraPlPragma( ref LocationInfo locationInfo, OraKeyword pragma )
        : base( ref locationInfo, false )
        {
            this.Pragma = pragma;
        }
    /// <summary>
    /// Constructor for the nodes of type "OraPlPragma"
    /// <param name = "isError">Value to assign to the property <see cref = "IAst.IsError"/> </param> 
    /// This indicates whether or not this node is a Error Node
    /// </summary>
    [SuppressMessage("AstNodes", "AST003:EmptyCtorShouldBeInternal", Justification = "Auto Genned", Scope = "Constructor")]
    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    protected OraPlPragma( ref LocationInfo locationInfo, bool isError ): base( ref locationInfo, isError )
	{
    }

    [SuppressMessage("AstNodes", "AST003:EmptyCtorShouldBeInternal", Justification = "Auto Genned", Scope = "Constructor")]
    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    protected OraPlPragma( Sequence<PlainAtom> text )
		: base( text )
		{
    }

    [SuppressMessage("AstNodes", "AST003:EmptyCtorShouldBeInternal", Justification = "Auto Genned", Scope = "Constructor")]
    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    protected OraPlPragma( ref LocationInfo locationInfo )
		: base( ref locationInfo, true )
		{
    }

    [SuppressMessage("AstNodes", "AST003:EmptyCtorShouldBeInternal", Justification = "Auto Genned", Scope = "Constructor")]
    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    protected OraPlPragma( PlainAtom node ):base( node )
        {
        }

    /// <summary>
    /// Creates a copy of this node based upon the provided parameters.
    /// </summary>
    [SuppressMessage("AstNodes", "AST010:Optional copy parameters are given nullable types", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    public OraPlPragma Copy( ICopyTrackerTokenSource trackerTokenSource = null )
    {
        // The tracker token source is passed along unchanged; null is the default when the caller
        // does not track copies.
        return this.CopyPlPragma(trackerTokenSource);
    }
}
