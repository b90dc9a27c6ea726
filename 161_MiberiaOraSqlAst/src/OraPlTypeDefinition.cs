/*
 * Abstract base for PL/SQL type-definition nodes, such as SUBTYPE. It holds the three members
 * every such definition shares: the defining keyword, the type name and IS. It reports the node as
 * a declaration with category "TYPE" and gives TypeName as the element's name. Copy with only a
 * new type name goes through the abstract CopyPlTypeDefinition, which each subclass overrides with
 * its own full Copy. Every constructor reads the static InitToken, which the static constructor
 * takes from OraLanguageServices, so the language services are set up before any instance exists.
 */
namespace Miberia.Ora.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

using SnowFlake.Common.Script.Ast;

public abstract class OraPlTypeDefinition:SqlCompound, ISqlDeclarationItem, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptTopLevelElement, IOraAst, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement
{
    /// <summary>
    /// Keyword that starts the definition. Subclasses may expose it under a more specific name, as
    /// Subtype does.
    /// </summary>
    public readonly OraKeyword Type;
    public readonly SqlName TypeName;
    public readonly SqlKeyword Is;
    /// <summary>
    /// Set once by the static constructor; each constructor reads it only to force that
    /// initialization.
    /// </summary>
    private static readonly Nil InitToken;

    public const string NodeName = "PlTypeDefinition";

    /// <summary>
    /// Subclasses implement this; a null typeName there means keep the current name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected abstract OraPlTypeDefinition CopyPlTypeDefinition(SqlName typeName, ICopyTrackerTokenSource trackerTokenSource);

    public string CodeUnitCategory
    {
        get
        {
            return "TYPE";
        }

    }

    public ElementKind GetElementKind()
    {
        return ElementKind.Declare;
    }

    /// <summary>
    /// The type name serves as this element's name for lookups by name.
    /// </summary>
    public ISqlName GetName()
    {
        return this.TypeName;
    }

    /// <summary>
    /// Creates a copy of this node based upon the provided parameters.
    /// </summary>
    [SuppressMessage("AstNodes", "AST010:Optional copy parameters are given nullable types", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    public OraPlTypeDefinition Copy( SqlName typeName = null, ICopyTrackerTokenSource trackerTokenSource = null )
    {
        // Gives callers a Copy on the base type that still returns the subclass's node, since the
        // subclass handles the call.
        return this.CopyPlTypeDefinition(typeName, trackerTokenSource);
    }

    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    protected OraPlTypeDefinition( OraKeyword type, SqlName typeName, SqlKeyword @is, int __filler )
        : base( 0 )
        {
            // The value is thrown away; only the read matters, because it ties construction to the
            // type's static initialization.
            var dummy = InitToken;
            this.Type = type;
            this.TypeName = typeName;
            this.Is = @is;
        }

    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    protected OraPlTypeDefinition( ref LocationInfo locationInfo, OraKeyword type, SqlName typeName, SqlKeyword @is )
        : base( ref locationInfo, false )
        {
            var dummy = InitToken;
            this.Type = type;
            this.TypeName = typeName;
            this.Is = @is;
        }
    /// <summary>
    /// Constructor for the nodes of type "OraPlTypeDefinition"
    /// <param name = "isError">Value to assign to the property <see cref = "IAst.IsError"/> </param> 
    /// This indicates whether or not this node is a Error Node
    /// </summary>
    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    protected OraPlTypeDefinition( ref LocationInfo locationInfo, bool isError ):base( ref locationInfo, isError )
    {
        // Error nodes take the same InitToken read even though they set no members.
        var dummy = InitToken;
    }

    [SuppressMessage("AstNodes", "AST003:EmptyCtorShouldBeInternal", Justification = "Auto Genned", Scope = "Constructor")]
    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    protected OraPlTypeDefinition( Sequence<PlainAtom> text )
		: base( text )
		{
    			var dummy = InitToken;
    }

    [SuppressMessage("AstNodes", "AST003:EmptyCtorShouldBeInternal", Justification = "Auto Genned", Scope = "Constructor")]
    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    protected OraPlTypeDefinition( ref LocationInfo locationInfo )
		: base( ref locationInfo, true )
		{
    			var dummy = InitToken;
    }

    [SuppressMessage("AstNodes", "AST003:EmptyCtorShouldBeInternal", Justification = "Auto Genned", Scope = "Constructor")]
    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Method")]
    [ExcludeFromCodeCoverage]
    protected OraPlTypeDefinition( PlainAtom node ):base( node )
        {
            var dummy = InitToken;
        }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get
        {
            // Every type-definition node reports the Oracle language services, whatever its
            // subclass.
            return OraLanguageServices.Instance;
        }

    }

    [SuppressMessage("AstNodes", "AST001:BodyOfConstructionShouldBeG", Justification = "Auto Genned", Scope = "Constructor")]
    [ExcludeFromCodeCoverage]
    static OraPlTypeDefinition()
    {
        // Copied from OraLanguageServices when the type is first used, before any instance
        // constructor reads it.
        InitToken = OraLanguageServices.InitToken;
    }
}
