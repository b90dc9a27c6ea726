/*
 * Abstract base for Oracle CREATE statements with a wrapped body. It holds the CREATE keyword, the
 * optional OR and REPLACE tokens, an optional editionable keyword and the object name. Subclasses
 * supply the element kind, the partial grammar text and the concrete copy logic. Copy only
 * forwards to CopyCreateWrappedElement, so each subclass rebuilds its own concrete type. The
 * member-setting constructors fill all five fields, while the error and text constructors leave
 * them at their defaults.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
  public abstract class OraCreateWrappedElement : SqlDataDefinitionLanguage, IOraAst, IOraWrappedElement, IPartialGrammarElement
  {
    public readonly SqlKeyword Create;
    public readonly Option<SqlOperator> Or;
    public readonly Option<SqlKeyword> REPLACE;
    public readonly Option<OraNonEditionableKeyword> EditionableKeyword;
    public readonly SqlName Name;
    public new const string NodeName = "CreateWrappedElement";
    
    /// <summary>
    /// Set once in the static constructor from OraLanguageServices. Every instance constructor
    /// asserts it is non-null, so debug builds stop at node creation if that token was missing.
    /// </summary>
    private static readonly Nil InitToken;
    
    static OraCreateWrappedElement()
    {
      InitToken = OraLanguageServices.InitToken;
    }
    
    public abstract Miberia.AnsiSql.AST.Keyword GetKind();
    public abstract string GetPartialGrammarElement(IElementsContext context);
    public abstract ElementKind GetElementKind();
    
    /// <summary>
    /// Takes presence flags for OR and REPLACE rather than tokens; how a null argument is treated
    /// is left to each subclass.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected abstract OraCreateWrappedElement CopyCreateWrappedElement(Boolean? or, Boolean? rEPLACE, Option<OraNonEditionableKeyword>? editionableKeyword, SqlName name, ICopyTrackerTokenSource trackerTokenSource);
    
    /// <summary>
    /// The int parameter is never read here; it only gives this overload its own signature, and 0
    /// is passed to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraCreateWrappedElement(
      SqlKeyword create,
      Option<SqlOperator> or,
      Option<SqlKeyword> rEPLACE,
      Option<OraNonEditionableKeyword> editionableKeyword,
      SqlName name,
      int __filler) :
      base(0)
    {
      Debug.Assert(InitToken != null);
      this.Create = create;
      this.Or = or;
      this.REPLACE = rEPLACE;
      this.EditionableKeyword = editionableKeyword;
      this.Name = name;
    }

    [ExcludeFromCodeCoverage]
    protected OraCreateWrappedElement(
      ref LocationInfo locationInfo,
      SqlKeyword create,
      Option<SqlOperator> or,
      Option<SqlKeyword> rEPLACE,
      Option<OraNonEditionableKeyword> editionableKeyword,
      SqlName name) :
      base(ref locationInfo, false)
    {
      Debug.Assert(InitToken != null);
      this.Create = create;
      this.Or = or;
      this.REPLACE = rEPLACE;
      this.EditionableKeyword = editionableKeyword;
      this.Name = name;
    }
    
    /// <summary>
    /// Error-node constructor: Create, Name and the Option fields stay at their default values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraCreateWrappedElement(ref LocationInfo locationInfo, bool isError) :
      base(ref locationInfo, isError)
    {
      Debug.Assert(InitToken != null);
    }
    
    [ExcludeFromCodeCoverage]
    protected OraCreateWrappedElement(Sequence<PlainAtom> text) :
      base(text)
    {
      Debug.Assert(InitToken != null);
    }
    
    /// <summary>
    /// Always builds an error node, because it passes true as isError to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraCreateWrappedElement(ref LocationInfo locationInfo) :
      base(ref locationInfo, true)
    {
      Debug.Assert(InitToken != null);
    }

    [ExcludeFromCodeCoverage]
    protected OraCreateWrappedElement(PlainAtom node) :
      base(node)
    {
      Debug.Assert(InitToken != null);
    }
    
    /// <summary>
    /// All arguments default to null and are passed through unchanged, so the subclass override
    /// decides what a null means.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCreateWrappedElement Copy(Boolean? or = null, Boolean? rEPLACE = null, Option<OraNonEditionableKeyword>? editionableKeyword = null, SqlName name = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      return this.CopyCreateWrappedElement(or, rEPLACE, editionableKeyword, name, trackerTokenSource);
    }
    
    [ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services { get { return OraLanguageServices.Instance; } }
  }
}
