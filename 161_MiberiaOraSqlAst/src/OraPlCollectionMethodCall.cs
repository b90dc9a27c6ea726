/*
 * Abstract base for collection method call statement nodes, holding an optional collection
 * variable, an optional index, a collection name, optional outer and inner element indexes, and a
 * Dot operator. Two constructors store all six fields without checking them, and the others create
 * error nodes from a location, a flag or raw text. Copy forwards its arguments unchanged to the
 * abstract CopyPlCollectionMethodCall, so each subclass decides how the copy is built and how
 * omitted arguments are filled.
 */
namespace Miberia.Ora.Sql.Ast;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

[Category("Statement", true, false)]
[GrammarElement("COLLECTION METHOD CALL", true, false)]
public abstract class OraPlCollectionMethodCall : SqlStat {
    public readonly Option<SqlName> CollectionVariable;
    public readonly Option<OraPlCollectionMethodIndex> Index;
    public readonly SqlName CollectionName;
    public readonly Option<SqlParenthesizedExpr> OuterElementIndex;
    public readonly Option<SqlParenthesizedExpr> ElementIndex;
    /// <summary>
    /// Not a parameter of Copy, so a copy cannot be given a different Dot through that method.
    /// </summary>
    public readonly SqlOperator Dot;
    public const string NodeName = "PlCollectionMethodCall";
    /// <summary>
    /// Set in the static constructor from OraLanguageServices.InitToken and read, then discarded,
    /// by every constructor.
    /// </summary>
    private static readonly Nil InitToken;

    /// <summary>
    /// Implemented by each concrete subclass; receives the Copy arguments exactly as passed,
    /// including nulls and defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected abstract OraPlCollectionMethodCall CopyPlCollectionMethodCall(
        Option<SqlName>? collectionVariable,
        Option<OraPlCollectionMethodIndex>? index,
        SqlName collectionName,
        Option<SqlParenthesizedExpr>? outerElementIndex,
        Option<SqlParenthesizedExpr>? elementIndex,
        ICopyTrackerTokenSource trackerTokenSource);

    /// <summary>
    /// No member is validated here, so null or empty values are stored as given; the trailing int
    /// only selects this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlCollectionMethodCall(Option<SqlName> collectionVariable, Option<OraPlCollectionMethodIndex> index, SqlName collectionName, Option<SqlParenthesizedExpr> outerElementIndex, Option<SqlParenthesizedExpr> elementIndex, SqlOperator dot, int __filler) : base(0) {
        _ = InitToken;
        CollectionVariable = collectionVariable;
        Index = index;
        CollectionName = collectionName;
        OuterElementIndex = outerElementIndex;
        ElementIndex = elementIndex;
        Dot = dot;
    }

    /// <summary>
    /// Same assignments as above, plus source location, with isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlCollectionMethodCall(ref LocationInfo locationInfo, Option<SqlName> collectionVariable, Option<OraPlCollectionMethodIndex> index, SqlName collectionName, Option<SqlParenthesizedExpr> outerElementIndex, Option<SqlParenthesizedExpr> elementIndex, SqlOperator dot) : base(ref locationInfo, false) {
        _ = InitToken;
        CollectionVariable = collectionVariable;
        Index = index;
        CollectionName = collectionName;
        OuterElementIndex = outerElementIndex;
        ElementIndex = elementIndex;
        Dot = dot;
    }

    /// <summary>
    /// This and the following error-node constructors leave all six fields at their defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlCollectionMethodCall(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlCollectionMethodCall(Sequence<PlainAtom> text) : base(text) {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlCollectionMethodCall(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlCollectionMethodCall(PlainAtom node) : base(node) {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    public OraPlCollectionMethodCall Copy(
        Option<SqlName>? collectionVariable = default,
        Option<OraPlCollectionMethodIndex>? index = default,
        SqlName collectionName = null,
        Option<SqlParenthesizedExpr>? outerElementIndex = default,
        Option<SqlParenthesizedExpr>? elementIndex = default,
        ICopyTrackerTokenSource trackerTokenSource = null) {
        // Dot is not forwarded, so any change to it must come from the subclass implementation.
        return CopyPlCollectionMethodCall(collectionVariable, index, collectionName, outerElementIndex, elementIndex, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services {
        get {
            return OraLanguageServices.Instance;
        }
    }

    static OraPlCollectionMethodCall() {
        InitToken = OraLanguageServices.InitToken;
    }
}
