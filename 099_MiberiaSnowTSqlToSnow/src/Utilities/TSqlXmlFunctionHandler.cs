using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Parser;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.TSqlToSnow.PreProcessRules;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Transpiles the XML method calls of T-SQL <c>xml</c> columns to native Snowflake
/// <c>VARIANT</c> navigation: <c>query</c>, <c>value</c> and <c>exist</c> map onto path
/// navigation rebased within the receiver expression.
/// </summary>
[Export(typeof(TSqlXmlFunctionHandler))]
public class TSqlXmlFunctionHandler
{
    private static SqlEmit Sql => SqlEmit.Instance;

    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Whether a <c>query()</c> path argument is claimed: a path without a namespace declaration
    /// that is anchored at the root or at the context item.
    /// </summary>
    public bool CheckArgumentForQuery(SqlLiteralExpr firstArgument)
    {
        if (!ClaimsPathLiteral(firstArgument))
        {
            return false;
        }

        return IsRootAnchored(firstArgument);
    }

    /// <summary>
    /// Whether a <c>value()</c> path argument is claimed: any path without a namespace declaration.
    /// </summary>
    public bool CheckArgumentForValue(SqlLiteralExpr firstArgument)
    {
        return ClaimsPathLiteral(firstArgument);
    }

    /// <summary>
    /// Whether an <c>exist()</c> path argument is claimed: the context item, or an absolute path
    /// with at least one step.
    /// </summary>
    public bool CheckArgumentForExist(SqlLiteralExpr firstArgument)
    {
        if (!ClaimsPathLiteral(firstArgument))
        {
            return false;
        }

        var path = TSqlXmlPathParser.Parse(firstArgument.Literal.Text);
        if (path == null)
        {
            return false;
        }
        return path.IsContextItem || (path.IsAbsolute && path.Steps.Count > 0);
    }

    /// <summary>
    /// Builds the comparison side of an XML attribute predicate. A declared variable follows the
    /// normal T-SQL/helper contract; a quoted value remains source backslash text.
    /// </summary>
    public static SqlExpr BuildAttributeComparedValue(
        string? variableName,
        string? literalValue,
        TSqlToSnowContext ctx,
        ITSqlProcedureVariableTransformationProvider variableTransformationProvider)
    {
        if (variableName != null)
        {
            var reference = TSqlEmit.Instance.AtNameExpr(variableName);
            return TSqlAtNameReferenceBuilder.Build(reference, ctx, variableTransformationProvider);
        }
        // SQL Server SINGLE_QUOTE escaping leaves XML path backslashes untouched; Snowflake string
        // literals need backslashes doubled to preserve that same SQL-layer cancellation.
        var source = (literalValue ?? string.Empty)
            .Replace("\\", "\\\\", StringComparison.Ordinal)
            .Replace("'", "''", StringComparison.Ordinal);
        return Sql.LiteralExpr(source);
    }

    /// <summary>
    /// Returns the string-literal argument at <paramref name="index"/>, whether it was written as a
    /// plain string literal or an <c>N'...'</c> N-literal, or null when the argument is absent or
    /// not a literal at all.
    /// </summary>
    public static SqlLiteralExpr? TryGetLiteralArgument(Sequence<SqlArgumentBase, SqlComma> arguments, int index)
    {
        if (arguments.Count <= index)
        {
            return null;
        }
        if (arguments[index] is SqlArgument { Expr: SqlLiteralExpr literal })
        {
            return literal;
        }
        if (arguments[index] is SqlArgument { Expr: SqlNLiteralExpr nLiteral })
        {
            return Sql.LiteralExpr(Sql.NlString(nLiteral.GetLiteral()));
        }
        return null;
    }

    /// <summary>
    /// Resolves a path that references a prefix bound by an enclosing WITH XMLNAMESPACES clause.
    /// Returns null when the path does not use the prolog, or when it is an attribute value read
    /// without a numeric declared type.
    /// </summary>
    public TSqlXmlNamespacedPath? TryResolveNamespacedPath(
        SqlLiteralExpr pathArgument, SqlLiteralExpr? typeArgument,
        TSqlXmlNamespaceBindings bindings, bool isExist)
    {
        var path = TSqlXmlNamespacedPathParser.Parse(pathArgument.Literal.Text, bindings, isExist);
        if (path == null || !path.UsesProlog)
        {
            return null;
        }
        // An attribute value read continues only when the declared type is numeric.
        if (!isExist && path.AttributeName != null && (typeArgument == null || !IsNumericDeclaredType(typeArgument)))
        {
            return null;
        }
        return path;
    }

    /// <summary>
    /// Retrieves the serialize-time prolog metadata for a namespace-bearing XML read style node and
    /// resolves it against its path argument. Returns null when there is no metadata (a plain read)
    /// or the path does not qualify for the namespace path helper.
    /// </summary>
    public TSqlXmlNamespacedPath? TryGetNamespacedPath(
        ICompound originalNode, SqlLiteralExpr pathArgument, SqlLiteralExpr? typeArgument,
        bool isExist, TSqlToSnowContext ctx)
    {
        var payload = TSqlDecorations.GetXmlNamespaceBindings(originalNode, ctx.ItemInstance);
        if (payload == null)
        {
            return null;
        }
        var bindings = TSqlXmlNamespaceBindings.Decode(payload);
        return TryResolveNamespacedPath(pathArgument, typeArgument, bindings, isExist);
    }

    /// <summary>
    /// Emits a namespaced <c>value()</c> read: the namespace path helper selects the addressed node
    /// from the document text, which is parsed again and read as its string value; an attribute
    /// read GETs the attribute from the parsed node.
    /// </summary>
    public SqlExpr TransformNamespacedValue(
        TSqlXmlNamespacedPath path, SqlLiteralExpr? typeArgument, SqlExpr receiver, TSqlToSnowContext ctx)
    {
        ctx.NeedsXmlNamespacePathHelper = true;
        var helperCall = TSqlXmlNamespacePathHelper.Call(
            EmitDocumentText(receiver), path);
        var parsed = TSqlXmlNodeEmit.Function("PARSE_XML", helperCall);

        if (path.AttributeName == null)
        {
            return FinishStringValueRead(
                TSqlXmlLexicalStringValueEmit.EmitXPathStringValue(parsed),
                typeArgument,
                ctx,
                path.Steps.Count == 1,
                false);
        }

        var attributeValue = EmitGetScalar(parsed, path.AttributeName);
        if (typeArgument != null && IsNumericDeclaredType(typeArgument))
        {
            // A numeric-typed attribute read casts the attribute value directly.
            return EmitDeclaredCast(ctx, typeArgument, attributeValue);
        }
        return FinishStringValueRead(attributeValue, typeArgument, ctx, false);
    }

    /// <summary>
    /// Emits a namespaced <c>exist()</c>: whether the prefixed path addresses an existing node in
    /// the serialized document, NULL for a NULL receiver.
    /// </summary>
    public SqlExpr TransformNamespacedExist(
        TSqlXmlNamespacedPath path, Func<SqlExpr> receiver, TSqlToSnowContext ctx)
    {
        ctx.NeedsXmlNamespacePathHelper = true;
        var helperCall = TSqlXmlNamespacePathHelper.Call(
            EmitDocumentText(receiver()), path);
        // The helper returns NULL when the prefixed path addresses no node, so presence is tested
        // as NOT NULL.
        var present = Sql.NullPredicate(helperCall,
            Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
        return EmitTriStateExist(receiver, present);
    }

    /// <summary>
    /// Emits an anywhere-attribute <c>.exist</c> through its helper, NULL for a NULL receiver.
    /// </summary>
    public SqlExpr TransformDescendantAttributeExist(TSqlXmlDescendantAttributePath path, Func<SqlExpr> receiver,
        SqlExpr value, TSqlToSnowContext ctx)
    {
        var helperCall = TSqlXmlDescendantAttributeExistHelper.Call(EmitDocumentText(receiver()), path, value, ctx);
        return EmitTriStateExist(receiver, helperCall);
    }

    /// <summary>
    /// Emits 1 or 0 for the comparison of one attribute of a shredded context node with a value:
    /// numerically when the attribute text has the xs:double lexical form, otherwise as text.
    /// </summary>
    public SqlExpr TransformShreddedAttributeComparison(
        TSqlXmlContextAttributeComparisonPath path, TSqlXmlShreddedAttributeComparison comparison,
        Func<SqlExpr> contextNode, SqlExpr value)
    {
        // This is a local function, so every use builds a fresh GET expression rather than sharing
        // one node between two places in the tree.
        SqlExpr AttributeText() => Sql.ExplicitCast(
            TSqlXmlNodeEmit.Function("GET", contextNode(), Sql.LiteralExpr($"@{path.AttributeName}")),
            Sf.StringType());
        SqlExpr match;
        if (comparison == TSqlXmlShreddedAttributeComparison.Number)
        {
            // TRY_TO_DOUBLE alone would also accept text that is not in xs:double form. The
            // REGEXP_LIKE guard limits the numeric comparison to that lexical form, and any other
            // text compares as false.
            match = Sql.And(
                TSqlXmlNodeEmit.Function("REGEXP_LIKE", AttributeText(), Sql.LiteralExpr(XsDoubleLexicalPattern)),
                Sql.Eql(TSqlXmlNodeEmit.Function("TRY_TO_DOUBLE", AttributeText()), value));
        }
        else
        {
            match = Sql.Eql(AttributeText(), value);
        }
        return TSqlXmlNodeEmit.Function("IFF", match, Sql.LiteralExpr(1), Sql.LiteralExpr(0));
    }

    /// <summary>
    /// Parses an exist() path under the enclosing namespace declaration, or returns null when the
    /// node carries no namespace bindings.
    /// </summary>
    public TSqlXmlNamespacedFilterPath? TryGetNamespacedFilterPath(ICompound originalNode,
        SqlLiteralExpr pathArgument, TSqlToSnowContext ctx)
    {
        var payload = TSqlDecorations.GetXmlNamespaceBindings(originalNode, ctx.ItemInstance);
        return payload == null
            ? null
            : TSqlXmlNamespacedFilterPathParser.ParseExist(
                pathArgument.Literal.Text, TSqlXmlNamespaceBindings.Decode(payload));
    }

    /// <summary>
    /// Emits the filtered lookup rebased to the receiver: true when the namespace select helper
    /// selects any element, NULL for a NULL receiver.
    /// </summary>
    public SqlExpr TransformNamespacedFilterExist(TSqlXmlNamespacedFilterPath path, Func<SqlExpr> receiver,
        Func<string, SqlExpr> variableReference, TSqlToSnowContext ctx)
    {
        var selected = EmitNamespacedSelect(path, receiver(), variableReference,
            TSqlXmlNamespaceSelection.FirstElement, ctx);
        // The helper's JSON result is an array, and exist() is true when at least one element was
        // selected.
        var present = Sql.Gt(TSqlXmlNodeEmit.Function("ARRAY_SIZE", selected), Sql.LiteralExpr(0));
        return EmitTriStateExist(receiver, present);
    }

    public SqlExpr EmitNamespacedSelect(TSqlXmlNamespacedFilterPath path, SqlExpr receiver,
        Func<string, SqlExpr> variableReference, TSqlXmlNamespaceSelection selection, TSqlToSnowContext ctx)
    {
        // Attribute selection and element selection need different helper functions, so each sets
        // its own flag on the context.
        if (selection == TSqlXmlNamespaceSelection.Attributes)
            ctx.NeedsXmlNamespaceAttributesHelper = true;
        else
            ctx.NeedsXmlNamespaceSelectHelper = true;
        var helperCall = TSqlXmlNamespaceSelectHelper.Call(
            EmitDocumentText(receiver), path, variableReference, selection);
        return TSqlXmlNodeEmit.Function("PARSE_JSON", helperCall);
    }

    public SqlExpr TransformNamespacedShredAttributeRead(SqlLiteralExpr typeArgument, string uri, string localName,
        SqlExpr attributes)
    {
        SqlExpr expr = Sql.ExplicitCast(
            TSqlXmlNamespaceSelectHelper.AttributeRead(attributes, uri, localName), Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)));
        // Without an explicit length, the VARCHAR attribute value is returned whole.
        if (!TryGetStringDeclaredLength(typeArgument, out var length, out _))
            return expr;
        return TSqlXmlNodeEmit.Function("LEFT", expr, Sql.LiteralExpr(length));
    }

    /// <summary>
    /// This matches only types written starting with "varchar(" or "nvarchar(" and ending in
    /// "(max)" or carrying a plain length.
    /// </summary>
    public bool IsNamespacedShredReadType(SqlLiteralExpr typeArgument) =>
        DeclaredTypeStartsWithAny(typeArgument, VaryingCharacterTypePrefixes)
            && (IsMaxLengthDeclaredType(typeArgument)
                || TryGetStringDeclaredLength(typeArgument, out _, out _));

    public SqlExpr TransformNamespacedShredRead(SqlLiteralExpr typeArgument, SqlExpr contextNode)
    {
        SqlExpr expr = TSqlXmlLexicalStringValueEmit.EmitXPathStringValue(contextNode, true);
        if (!TryGetStringDeclaredLength(typeArgument, out var length, out _))
            return expr;
        return TSqlXmlNodeEmit.Function("LEFT", expr, Sql.LiteralExpr(length));
    }

    /// <summary>
    /// Recognizes a namespaced exist path whose predicate compares against a variable declared
    /// with a varying character type. Returns null when another construct owns the path.
    /// </summary>
    public TSqlXmlPredicatedExistPath? TryResolvePredicatedExist(SqlLiteralExpr pathArgument,
        TSqlXmlNamespaceBindings bindings, IAnsiSymbolResolver symbolResolver)
    {
        // When the bindings have no default namespace, an anywhere-attribute path is left for
        // TransformDescendantAttributeExist. With a default namespace, the path is still tried
        // here.
        if (bindings.DefaultUri == null && TSqlXmlDescendantAttributePath.TryParse(
                pathArgument.Literal.Text, out _))
        {
            // Without a default namespace, an anywhere-attribute path belongs to the
            // descendant-attribute route.
            return null;
        }
        var path = TSqlXmlPredicatedExistPathParser.Parse(pathArgument.Literal.Text, bindings);
        if (path == null)
        {
            return null;
        }
        var variable = TSqlEmit.Instance.AtNameExpr(path.VariableName);
        var declaredType = TSqlTypeSolver.Instance.GetType(variable,
            key => symbolResolver.GetSymbol(key, null, default), null, false);
        // Only a variable whose resolved type is one of the varying character types qualifies.
        // Fixed-width, unresolved and non-character variables return null.
        if (declaredType == null || !VaryingCharacterTypes.Contains(declaredType.Value))
        {
            return null;
        }
        return path;
    }

    /// <summary>
    /// Whether the predicated-exist variable can be referenced here: outside dynamic SQL and
    /// embedded procedural blocks, when the variable is converted, and not below a cursor
    /// declaration or a cursor SET.
    /// </summary>
    public static bool IsPredicatedExistVariableBound(string variableName, TSqlToSnowContext ctx)
    {
        if (ctx.IsInsideDynamicSqlBlock || ctx.IsEmbeddedInProceduralBlock)
        {
            return false;
        }
        if (!TSqlAtNameReferenceBuilder.IsConverted(TSqlEmit.Instance.AtNameExpr(variableName), ctx))
        {
            return false;
        }
        var parents = ctx.GetParents();
        // Any cursor declaration or cursor SET among the ancestors blocks the variable reference,
        // whatever the nesting depth.
        return !parents.Any(ctx, (context, parent) =>
            parent is SqlCursorDeclare || parent is TSqlSetCursor);
    }

    /// <summary>
    /// Whether the namespace prologue is dropped: it is marked as dropped and every variable it
    /// binds can be referenced at this point.
    /// </summary>
    public static bool IsNamespacePrologueDropped(ICompound prolog, TSqlToSnowContext ctx)
    {
        if (!TSqlDecorations.IsXmlNamespacePrologueDropped(prolog, ctx.ItemInstance))
        {
            return false;
        }
        var variables = TSqlDecorations.GetXmlNamespacePrologueBoundVariables(prolog, ctx.ItemInstance);
        // A null variable list counts as bound. A prologue that binds no variables needs only the
        // dropped mark.
        return variables == null || variables.All(variableName => IsPredicatedExistVariableBound(variableName, ctx));
    }

    /// <summary>
    /// Emits a predicated <c>exist()</c>: 1 when the helper matches the path with its predicates
    /// evaluated against the value, 0 when it does not, and NULL when the receiver is NULL.
    /// </summary>
    public SqlExpr TransformPredicatedExist(
        TSqlXmlPredicatedExistPath path, Func<SqlExpr> receiver, SqlExpr value, TSqlToSnowContext ctx)
    {
        var matches = TSqlXmlPathPredicateExistHelper.Call(EmitDocumentText(receiver()), path, value, ctx);
        return TSqlXmlNodeEmit.Function("IFF",
            Sql.NullPredicate(receiver(), Sql.NullPredicateIsNotNull()),
            Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)),
            TSqlXmlNodeEmit.Function("IFF", matches, Sql.LiteralExpr(1), Sql.LiteralExpr(0)));
    }

    /// <summary>
    /// Emits the Snowflake navigation for an XQuery <c>value()</c> call, or null when a construct
    /// does not satisfy that path's exact subset gate; the caller then preserves its LIMITATION.
    /// </summary>
    public SqlExpr? TransformValue(SqlLiteralExpr pathArgument, SqlLiteralExpr? typeArgument,
        SqlExpr receiver, TSqlToSnowContext ctx)
    {
        var path = TSqlXmlPathParser.Parse(pathArgument.Literal.Text);
        if (path == null || path.UsesAttributeValuePredicate || path.IsDescendantAxis)
        {
            return null;
        }
        if (IsUnsatisfiableAbsoluteRootInstance(path))
        {
            return EmitStaticNullValue(typeArgument, ctx);
        }

        SqlExpr navigationRoot;
        IReadOnlyList<TSqlXmlPathStep> stepsToWalk;
        var queryValueChainNavigation =
            TryGetQueryValueChainNavigation(path, ctx, out var chainRoot, out var chainSteps);
        if (queryValueChainNavigation)
        {
            // When the chain route is claimed but no steps were set, the relative value path's
            // first step did not name the query leaf. No node can match, so the read is a typed
            // NULL.
            if (chainSteps == null)
            {
                return EmitStaticNullValue(typeArgument, ctx);
            }
            // The chain route was taken but gave no root to walk from. Returning null leaves the
            // call to the caller.
            if (chainRoot == null)
            {
                return null;
            }
            navigationRoot = chainRoot;
            stepsToWalk = chainSteps;
        }
        else
        {
            navigationRoot = UnwrapSerialization(receiver);
            // An absolute path over a subquery, or over a receiver that is itself the document of
            // a chained query(), cannot be walked from its root. Returning null keeps the
            // LIMITATION.
            if (path.IsAbsolute && !IsWalkableNodeReceiver(navigationRoot, receiver, ctx))
            {
                return null;
            }
            // An absolute path names its root under the document node and predicates a root
            // occurrence: the step chain walks the first named child, and unequal root names
            // produce the empty sequence T-SQL's value() defines.
            if (path.IsAbsolute && path.Steps.Count > 0)
            {
                // The root-name guard wraps the navigation root, not the final chain. A wrong root
                // name therefore makes every later XMLGET return NULL.
                navigationRoot = TSqlXmlNodeEmit.NullUnlessTagMatches(navigationRoot, path.Steps[0].Name);
            }
            stepsToWalk = path.StepsToEmit();
        }

        var stepChain = EmitStepChainFromSteps(stepsToWalk, navigationRoot);
        if (path.IsContextItem && path.AttributeName == null)
        {
            return FinishStringValueRead(
                TSqlXmlLexicalStringValueEmit.EmitXPathStringValue(navigationRoot),
                typeArgument,
                ctx,
                skipDeclaredLength: true);
        }
        if (path.AttributeName == null)
        {
            if (path.HasTextTerminal)
            {
                // GET's positional form counts ALL children, but SQL Server's [N] counts only
                // matched nodes of the given kind; filter to text nodes, then index.
                var textNodes = EmitFilterTextNodes(TSqlXmlNodeEmit.ChildrenArray(stepChain));
                var textNode = TSqlXmlNodeEmit.Function("GET", textNodes,
                    Sql.LiteralExpr(path.TextSequenceIndex.GetValueOrDefault()));
                return FinishStringValueRead(TSqlXmlLexicalStringValueEmit.EmitTextNodeValue(textNode), typeArgument, ctx, false, false);
            }
            // A residual element index is handled only on the plain receiver route. On the chain
            // route the steps were already rebased, so the index does not apply there.
            if (!queryValueChainNavigation && path.ElementSequenceIndex is { } residualElementIndex)
            {
                var residualElementNode = EmitSparseElementNode(path, navigationRoot, residualElementIndex);
                return FinishStringValueRead(
                    TSqlXmlLexicalStringValueEmit.EmitXPathStringValue(residualElementNode), typeArgument, ctx,
                    false, false);
            }
            if (IsDocumentElementStringValue(path))
            {
                return FinishStringValueRead(
                    TSqlXmlLexicalStringValueEmit.EmitXPathStringValue(navigationRoot),
                    typeArgument,
                    ctx,
                    skipDeclaredLength: true);
            }
            return FinishStringValueRead(
                TSqlXmlLexicalStringValueEmit.EmitXPathStringValue(stepChain), typeArgument, ctx, false, false);
        }
        if (path.AttributeSequenceIndex is { } attributeSequenceIndex)
        {
            // With no element steps, the attribute is read from the receiver itself, which has
            // only one occurrence of each attribute. Any index above 0 therefore reads as a typed
            // NULL.
            if (path.StepsToEmit().Count == 0 && attributeSequenceIndex > 0)
            {
                return EmitStaticNullValue(typeArgument, ctx);
            }
            // The indexed attribute is read from the (index+1)-th sibling with the final step's
            // tag that actually carries the attribute. Siblings without it are not counted.
            if (path.Steps.Count > 0)
            {
                var residualAttributeParent = EmitSparseAttributeElementNode(
                    path, navigationRoot, attributeSequenceIndex);
                var residualAttributeOwnerName = path.Steps[^1].Name;
                var residualAttributeNameWithoutAt = path.AttributeName![1..];
                SqlExpr residualLexical = TSqlXmlLexicalStringValueEmit.EmitAttributeLexicalValue(
                    residualAttributeParent, residualAttributeOwnerName, residualAttributeNameWithoutAt);
                // Numeric declared types skip length handling and cast the lexical value directly.
                if (typeArgument != null && IsNumericDeclaredType(typeArgument))
                {
                    return EmitDeclaredCast(ctx, typeArgument, residualLexical);
                }
                return FinishStringValueRead(residualLexical, typeArgument, ctx, skipDeclaredLength: false, truncateWithLeft: true);
            }
        }
        if (typeArgument != null && IsNumericDeclaredType(typeArgument))
        {
            // A numeric-typed attribute read casts the attribute value directly to the declared type.
            var attributeValue = EmitGetScalar(stepChain, path.AttributeName!);
            return EmitDeclaredCast(ctx, typeArgument, attributeValue);
        }
        // With no element steps, the attribute is a direct GET on the receiver. It is not
        // truncated with LEFT; a declared character length is applied by a VARCHAR(n) cast
        // instead.
        if (path.StepsToEmit().Count == 0 && path.AttributeName != null)
        {
            var value = EmitGetScalar(stepChain, path.AttributeName);
            return FinishStringValueRead(value, typeArgument, ctx, false, truncateWithLeft: false);
        }
        // A fixed character type, or a varying character type narrower than 10, reads the raw
        // attribute value instead of the lexical projection.
        if (!ShouldUseLexicalAttributeExtraction(typeArgument))
        {
            var attributeSourceValue = EmitGetScalar(stepChain, path.AttributeName!);
            return FinishStringValueRead(attributeSourceValue, typeArgument, ctx, false, truncateWithLeft: true);
        }

        var attributeOwnerName = path.Steps[^1].Name;
        var attributeNameWithoutAt = path.AttributeName![1..];
        var lexicalAttribute = TSqlXmlLexicalStringValueEmit.EmitAttributeLexicalValue(
            stepChain, attributeOwnerName, attributeNameWithoutAt);
        // The lexical value passes skipDeclaredLength, so the declared character length is not
        // applied on this branch.
        return FinishStringValueRead(lexicalAttribute, typeArgument, ctx, true, truncateWithLeft: true);
    }

    /// <summary>
    /// Emits the <c>value()</c> of a context-rooted text() node of a shredded node: character types
    /// (sysname included) keep their declared length, numeric types are cast. Returns null when the
    /// path or the declared type is not covered.
    /// </summary>
    public SqlExpr? TransformShreddedTextNodeValue(
        SqlLiteralExpr pathArgument, SqlLiteralExpr? typeArgument, SqlExpr shreddedNode, TSqlToSnowContext ctx)
    {
        if (typeArgument == null || !TSqlXmlPathParser.TryParseContextTextNode(
                pathArgument.Literal.Text, out var textIndex))
        {
            return null;
        }

        var declaredDataType = ParseDeclaredType(typeArgument);
        var hasStringLength = TryGetDeclaredCharacterFit(
            declaredDataType, out var declaredLength, out var isFixedChar, true, SysnameLength);
        // Only character types with a usable length (sysname counting as 128, an unsized type as
        // 1) or simple numeric types are covered. Anything else returns null.
        if (!hasStringLength && (declaredDataType is not SqlSimpleDataType || !IsNumericDeclaredType(typeArgument)))
        {
            return null;
        }

        var textNodes = EmitFilterTextNodes(TSqlXmlNodeEmit.ChildrenArray(shreddedNode));
        var textValue = TSqlXmlNodeEmit.Function("GET", textNodes, Sql.LiteralExpr(textIndex));
        // NULLIF turns an empty or missing text node into NULL before the declared cast or the
        // length is applied.
        var nonEmpty = TSqlXmlNodeEmit.Function("NULLIF",
            Sql.ExplicitCast(textValue, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))),
            Sql.LiteralExpr(string.Empty));
        // An empty text node reads as NULL.
        if (!hasStringLength)
        {
            return EmitDeclaredCast(ctx, typeArgument, nonEmpty, declaredDataType);
        }
        // A varchar(max) fits the character check but has no width, so it is returned uncut.
        return declaredLength is { } width
            ? ApplyDeclaredLengthToVarchar(nonEmpty, width, isFixedChar)
            : nonEmpty;
    }

    /// <summary>
    /// Emits the value of the text node at <paramref name="textIndex"/> below a context node, an
    /// empty text reading as NULL, finished to the declared type.
    /// </summary>
    public SqlExpr TransformContextTextValue(int textIndex, SqlLiteralExpr? typeArgument,
        SqlExpr contextNode, TSqlToSnowContext ctx)
    {
        var textNodes = EmitFilterTextNodes(TSqlXmlNodeEmit.ChildrenArray(contextNode));
        var textNode = TSqlXmlNodeEmit.Function("GET", textNodes, Sql.LiteralExpr(textIndex));
        var nonEmpty = TSqlXmlNodeEmit.Function("NULLIF",
            TSqlXmlLexicalStringValueEmit.EmitTextNodeValue(textNode),
            Sql.LiteralExpr(string.Empty));
        return FinishStringValueRead(nonEmpty, typeArgument, ctx, false, false);
    }

    /// <summary>
    /// Emits the string value of a local-name path: each step takes the indexed child matching its
    /// name test, and the reached node's string value is finished to the declared type.
    /// </summary>
    public SqlExpr TransformLocalNameValue(TSqlXmlLocalNameValuePath path, SqlLiteralExpr? typeArgument,
        SqlExpr contextNode, TSqlToSnowContext ctx)
    {
        var workingContext = contextNode;
        for (var step = 0; step < path.Steps.Count; step++)
        {
            var matches = TSqlXmlNodesDerivedTableEmit.FilterByNameTest(
                TSqlXmlNodesDerivedTableEmit.ChildrenArray(workingContext), path.Steps[step]);
            workingContext = TSqlXmlNodeEmit.Function(
                "GET", matches, Sql.LiteralExpr(path.Instances[step]));
        }
        return FinishStringValueRead(
            TSqlXmlLexicalStringValueEmit.EmitXPathStringValue(workingContext), typeArgument, ctx, false, false);
    }

    /// <summary>
    /// Applies the upper-case collation to a read that is marked as a case-insensitive GUID read.
    /// </summary>
    public SqlExpr CollateCaseInsensitiveGuidRead(SqlExpr read, TSqlToSnowContext ctx)
    {
        if (ctx.OriginalNode is SqlFunctionExpr originalRead
            && TSqlXmlShredDecorations.IsXmlCaseInsensitiveGuidRead(originalRead, ctx.ItemInstance))
        {
            // The upper collation is applied only when the original node is a function call marked
            // as a case-insensitive GUID read.
            return TSqlXmlNodeEmit.Function("COLLATE", read, Sql.LiteralExpr(UpperCaseCollation));
        }
        return read;
    }

    /// <summary>
    /// Emits the string value of a parsed context item. A declared character type returns it
    /// unchanged; a zero-default numeric type reads an empty value as 0 before the declared cast.
    /// </summary>
    /// <param name="typeArgument">The declared data type literal of the <c>value()</c> call.</param>
    public SqlExpr TransformParsedContextItemValue(
        SqlLiteralExpr? typeArgument, SqlExpr contextNode, TSqlToSnowContext ctx)
    {
        var lexical = TSqlXmlLexicalStringValueEmit.EmitXPathStringValue(UnwrapSerialization(contextNode));
        // Any character type with an explicit length returns the lexical value without truncation.
        // Unsized and max character types reach the cast below instead.
        if (TryGetStringDeclaredLength(typeArgument, out var length, out var isFixedChar))
        {
            return lexical;
        }
        // Example: for int, an empty string value becomes '0' and then casts to 0 rather than
        // NULL.
        if (IsZeroDefaultDeclaredType(typeArgument))
        {
            lexical = TSqlXmlNodeEmit.Function("COALESCE",
                TSqlXmlNodeEmit.Function("NULLIF", lexical, Sql.LiteralExpr(string.Empty)),
                Sql.LiteralExpr("0"));
        }
        return EmitDeclaredCast(ctx, typeArgument, lexical);
    }

    /// <summary>
    /// Whether <c>value()</c>'s declared type selects SQL Server's zero-default or decimal reading.
    /// </summary>
    public bool ReadsAsSqlServer(SqlLiteralExpr typeArgument) =>
        IsZeroDefaultDeclaredType(typeArgument) || DeclaredTypeStartsWithAny(typeArgument, DecimalTypePrefixes);

    private bool IsSysname(SqlDataType declared)
    {
        if (declared is not SqlUserDefinedType userDefinedType)
        {
            return false;
        }
        var qualifiedName = userDefinedType.TypeName.Names.LastOrDefault();
        return qualifiedName != null && TSqlSymbolKeyFactory.Instance.CreateKey(qualifiedName).Equals(
            TSqlSymbolKeyFactory.Instance.CreateKey(TSqlPredefinedTypes.Sysname.Name));
    }

    /// <summary>
    /// Reads the declared character length of a character type. A sysname reads as
    /// <paramref name="sysnameLength"/> when given; an unsized type reads as length 1 only when
    /// <paramref name="unsizedIsOneCharacter"/> is set.
    /// </summary>
    private bool TryGetDeclaredCharacterFit(SqlDataType? declared, out int? length, out bool isFixedChar,
        bool unsizedIsOneCharacter, int? sysnameLength)
    {
        length = null;
        isFixedChar = false;
        // Sysname is tested before the switch because it is a user-defined type and none of the
        // case branches would recognise it.
        if (sysnameLength is { } sysnameFitLength && IsSysname(declared))
        {
            length = sysnameFitLength;
            return true;
        }
        switch (declared)
        {
            case SqlCharacterVaryingType character:
                if (character.Value == SqlType.Varbinary)
                {
                    return false;
                }
                isFixedChar = false;
                return TryReadFitSize(character.Size, isFixedChar, unsizedIsOneCharacter, out length);
            case SqlNationalCharCharacterType national:
                // A national type with no Varying marker is the fixed-width form.
                isFixedChar = !national.Varying.HasValue;
                return TryReadFitSize(national.Size, isFixedChar, unsizedIsOneCharacter, out length);
            case SqlSimpleDataType simple:
            {
                isFixedChar = FixedCharacterTypes.Contains(simple.Value);
                if (!isFixedChar && !VaryingCharacterTypes.Contains(simple.Value))
                {
                    return false;
                }
                return TryReadFitSize(simple.DataTypeSize, isFixedChar, unsizedIsOneCharacter, out length);
            }
            default:
                return false;
        }
    }

    private bool TryReadFitSize(Option<SqlDataTypeSize> sizeOption, bool isFixedChar, bool unsizedIsOneCharacter,
        out int? length)
    {
        length = null;
        if (!sizeOption.HasValue)
        {
            if (!unsizedIsOneCharacter)
            {
                return false;
            }
            length = 1;
            return true;
        }
        var size = sizeOption.Value;
        // Only a plain precision counts as a length. A size that also carries a scale, such as a
        // pair of numbers, is refused.
        if (!size.Precision.HasValue || size.Scale.HasValue)
        {
            return false;
        }
        // SqlMaxArgument is not SqlNumberArgument: "varchar(max)" fits without a length, while a
        // fixed character type with max does not fit.
        if (size.TypePrecision is SqlMaxArgument)
        {
            length = null;
            return !isFixedChar;
        }
        // A length that does not parse, is zero, or is negative is refused rather than applied.
        if (!int.TryParse(size.TypePrecision.GetPrecisionValue(), out var parsedLength) || parsedLength <= 0)
        {
            return false;
        }
        length = parsedLength;
        return true;
    }

    /// <summary>
    /// Transforms a recognized, XQuery-subset-covered <c>query()</c> method call, or null when a
    /// construct does not satisfy that path's exact subset gate.
    /// </summary>
    public SqlExpr? TransformQuery(SqlLiteralExpr pathArgument, SqlExpr receiver)
    {
        var path = TSqlXmlPathParser.Parse(pathArgument.Literal.Text);
        if (path == null || path.AttributeName != null || path.UsesAttributeValuePredicate
            || path.IsDescendantAxis || (!path.IsAbsolute && !path.IsContextItem))
        {
            return null;
        }
        var steps = path.StepsToEmit();
        SqlExpr body;
        // A final step without an explicit position returns every matching sibling, serialized and
        // joined. With an explicit position, the final step selects one node, serialized through
        // TO_XML.
        if (steps.Count > 0 && !steps[^1].HasExplicitPredicate)
        {
            body = EmitMultiElementQuery(path, receiver, steps);
        }
        else
        {
            body = TSqlXmlNodeEmit.Function("TO_XML", EmitStepChain(path, receiver));
        }
        // The first step names the root element: the step chain walks from the document root, and
        // a root-name mismatch yields the empty result here.
        if (!path.IsAbsolute || path.Steps.Count == 0)
        {
            return body;
        }
        return TSqlXmlNodeEmit.Iff(TSqlXmlNodeEmit.NodeTagMatches(receiver, path.Steps[0].Name), body,
            Sql.LiteralExpr(string.Empty));
    }

    /// <summary>
    /// Transforms a recognized <c>.exist(N'path')</c> method call into a Snowflake path
    /// predicate rebased on the receiver, or null when the path is outside the
    /// navigation subset.
    /// </summary>
    public SqlExpr? TransformExist(SqlLiteralExpr pathArgument, Func<SqlExpr> receiver, TSqlToSnowContext ctx)
    {
        var path = TSqlXmlPathParser.Parse(pathArgument.Literal.Text);
        if (path == null)
        {
            return null;
        }
        // exist(N'.') tests the receiver node itself; an XML NULL yields NULL.
        if (path.IsContextItem)
        {
            var presence = TSqlXmlNodeEmit.Function("IFF",
                Sql.NullPredicate(receiver(), Sql.NullPredicateIsNotNull()),
                Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)),
                Sql.LiteralExpr(1));
            return presence;
        }

        var parsedDocument = EmitParsedDocument(receiver());
        var exists = EmitExistenceTest(path, parsedDocument, ctx);
        // A descendant path outside the single plain element step returns null here, and the
        // caller keeps the call as written.
        if (exists is null)
        {
            return null;
        }
        return EmitTriStateExist(receiver, exists);
    }

    /// <summary>
    /// Builds the Snowflake boolean expression testing whether the path is satisfied,
    /// or null when the path is outside the navigation subset.
    /// </summary>
    private SqlExpr? EmitExistenceTest(TSqlXmlPath path, SqlExpr document, TSqlToSnowContext ctx)
    {
        if (path.IsDescendantAxis)
        {
            // Descendant existence is a containment test, not a fixed positional walk. A
            // shallower matching node must make exist() true while a wrong tag must not.
            if (path.Steps.Count != 1 || path.AttributeName != null || path.HasTextTerminal
                || path.UsesAttributeValuePredicate)
            {
                return null;
            }
            return EmitDescendantExistenceTest(document, path.Steps[0].Name, ctx);
        }

        // An absolute path names its root element: an unequal root name makes every later XMLGET
        // return NULL, as in value() and query().
        SqlExpr stepRoot = path.IsAbsolute && path.Steps.Count > 0
            ? TSqlXmlNodeEmit.NullUnlessTagMatches(document, path.Steps[0].Name)
            : document;
        var steps = path.StepsToEmit();
        var lastStep = steps.Count > 0 ? steps[^1] : null;

        // Checked before the generic rejection below. Only an attribute-value predicate on the
        // last step is supported; such a predicate on an earlier step makes the path return null.
        if (lastStep is { HasAttributeValuePredicate: true, PredicateAttributeName: { } attributeName })
        {
            return EmitFilteredSiblingTest(steps, stepRoot,
                EmitAttributeComparison(attributeName, lastStep.PredicateAttributeValue));
        }

        if (path.UsesAttributeValuePredicate)
        {
            return null;
        }

        if (path.HasTextTerminal)
        {
            // A text() test on a step with an explicit position is not supported, because the
            // sibling filter ignores positions on the last step.
            if (lastStep == null || lastStep.HasExplicitPredicate)
            {
                return null;
            }
            return EmitFilteredSiblingTest(steps, stepRoot, EmitHasTextChild());
        }

        var stepChain = EmitStepChain(path, stepRoot);
        if (path.AttributeName != null)
        {
            // The attribute key is already normalized to "@name" by ParseAttributeKey.
            stepChain = TSqlXmlNodeEmit.Function("GET", stepChain, Sql.LiteralExpr(path.AttributeName));
        }
        return Sql.NullPredicate(stepChain, Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
    }

    /// <summary>
    /// Tests through the descendant-exist helper whether the document holds an element with the
    /// given tag at any depth.
    /// </summary>
    private SqlExpr EmitDescendantExistenceTest(SqlExpr document, string tag, TSqlToSnowContext ctx)
    {
        ctx.NeedsXmlDescendantExistHelper = true;
        return TSqlXmlNodeEmit.Function(DescendantExistHelperName, document, Sql.LiteralExpr(tag));
    }

    /// <summary>
    /// Returns the helper's CREATE OR REPLACE FUNCTION statement: a JavaScript function that walks
    /// the parsed document recursively for an element whose tag equals the given one.
    /// </summary>
    public static ISqlStatement CreateDescendantExistHelper()
    {
        SqlParameterDeclaration[] parameters =
        [
            Sql.ParameterDeclarationValue(Sql.VariantType(), null, Sql.SimpleName("V")),
            Sql.ParameterDeclarationValue(Sf.StringType(), null, Sql.SimpleName("TAG")),
        ];
        return Sf.CreateFunction(
            Sql.CreateFunctionStart([ Sql.OrReplace() ]), Sql.SimpleName(DescendantExistHelperName),
            Sql.ParameterList(true, parameters, true),
            Sql.ReturnsClause(Sql.ReturnsDataType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Bit)))),
            [ Sql.LanguageClause(Sf.SpecificLanguague(Sf.LanguagueNameKeyword(Miberia.SnowFlake.Sql.Ast.LanguageName.Javascript))) ],
            null, null, null, Sf.AsStringBody(Sf.ProcedureBodyString(DescendantExistHelperBody)));
    }

    /// <summary>
    /// Tests whether a sibling satisfies prefix-level, attribute, or child-element predicates on
    /// its final step. Snowflake does not implement XPath filter-step predicates.
    /// </summary>
    private SqlExpr EmitFilteredSiblingTest(
        IReadOnlyList<TSqlXmlPathStep> steps, SqlExpr document, SqlExpr extraCondition)
    {
        var parent = document;
        // Every step but the last is walked by XMLGET with its instance. The last step is matched
        // by tag across all children, so any sibling can satisfy the condition.
        for (var index = 0; index < steps.Count - 1; index++)
        {
            parent = TSqlXmlNodeEmit.Function("XMLGET", parent,
                Sql.LiteralExpr(steps[index].Name), Sql.LiteralExpr(steps[index].Instance));
        }
        // The children of the parent element are held under its "$" key.
        var children = TSqlXmlNodeEmit.Function("TO_ARRAY",
                TSqlXmlNodeEmit.Function("GET", parent, Sql.LiteralExpr("$")));
        // A sibling matches when its tag equals the final step's name and the extra condition holds.
        var sameName = Sql.Eql(Sql.ExplicitCast(
                TSqlXmlNodeEmit.Function("GET", Sql.SingleNameExpr(CandidateParameter), Sql.LiteralExpr("@")),
                Sf.StringType()),
            Sql.LiteralExpr(steps[^1].Name));
        return EmitAnyMatch(children, CandidateParameter, Sql.And(sameName, extraCondition));
    }

    private SqlExpr EmitAttributeComparison(string attributeName, int attributeValue)
    {
        var attribute = Sql.ExplicitCast(
            TSqlXmlNodeEmit.Function("GET", Sql.SingleNameExpr(CandidateParameter), Sql.LiteralExpr(attributeName)),
            Sf.StringType());
        // TRY semantics: a non-numeric attribute value never matches the literal predicate.
        return Sql.Eql(Sf.TryCastFunction(attribute, Sf.DoubleType()), Sql.LiteralExpr(attributeValue));
    }

    private SqlExpr EmitHasTextChild()
    {
        var children = TSqlXmlNodeEmit.Function("TO_ARRAY",
                TSqlXmlNodeEmit.Function("GET", Sql.SingleNameExpr(CandidateParameter), Sql.LiteralExpr("$")));
        // A text child is a scalar that is neither an object nor an array and whose text is not
        // empty. Whitespace-only text still counts.
        var isTextNode = Sql.And(
            Sql.And(Sql.Not(TSqlXmlNodeEmit.Function("IS_OBJECT", Sql.SingleNameExpr(TextParameter))),
                    Sql.Not(TSqlXmlNodeEmit.Function("IS_ARRAY", Sql.SingleNameExpr(TextParameter)))),
            Sql.Different(Sql.ExplicitCast(Sql.SingleNameExpr(TextParameter),
                    Sf.StringType()),
                Sql.LiteralExpr(string.Empty)));
        return EmitAnyMatch(children, TextParameter, isTextNode);
    }

    /// <summary>
    /// True when any element of <paramref name="array"/> satisfies the lambda's predicate.
    /// </summary>
    private SqlExpr EmitAnyMatch(SqlExpr array, string parameter, SqlExpr predicate)
    {
        var filtered = TSqlXmlNodeEmit.Function("FILTER", array,
            Sf.LambdaArrowExpression(Sql.SingleNameExpr(parameter), predicate));
        return Sql.Gt(TSqlXmlNodeEmit.Function("ARRAY_SIZE", filtered), Sql.LiteralExpr(0));
    }

    /// <summary>
    /// Emits <c>PARSE_XML(&lt;document text&gt;)</c>.
    /// </summary>
    private SqlExpr EmitParsedDocument(SqlExpr receiver)
    {
        var document = EmitDocumentText(receiver);
        return TSqlXmlNodeEmit.Function("PARSE_XML", document);
    }

    /// <summary>
    /// Emits the document text of the receiver: <c>TO_VARCHAR</c> over the unwrapped node.
    /// </summary>
    private SqlExpr EmitDocumentText(SqlExpr receiver)
    {
        var variant = UnwrapSerialization(receiver);
        return TSqlXmlNodeEmit.Function("TO_VARCHAR", variant);
    }

    /// <summary>
    /// Selects the addressed elements among the parent's children, reserializes each of them,
    /// and joins the serializations without a separator.
    /// </summary>
    private SqlExpr EmitMultiElementQuery(
        TSqlXmlPath path, SqlExpr receiver, IReadOnlyList<TSqlXmlPathStep> steps)
    {
        var elementTag = steps[^1].Name;
        var elements = TSqlXmlNodeEmit.FilterByElementTag(
            TSqlXmlNodeEmit.ChildrenArray(EmitParentOfElementSteps(path, receiver)), elementTag);
        var serialized = TSqlXmlNodeEmit.Function("TRANSFORM", elements,
            Sf.LambdaArrowExpression(TSqlXmlNodeEmit.LambdaParameterExpr(), TSqlXmlNodeEmit.Function("TO_XML", TSqlXmlNodeEmit.LambdaParameterExpr())));
        return TSqlXmlNodeEmit.Function("ARRAY_TO_STRING", serialized, Sql.LiteralExpr(string.Empty));
    }

    /// <summary>
    /// Selects the element carrying the predicate attribute: the (<paramref name="sequenceIndex"/>+1)-th
    /// element of the parent child array with the element tag whose attribute key is present.
    /// </summary>
    private SqlExpr EmitSparseAttributeElementNode(TSqlXmlPath path, SqlExpr receiver, int sequenceIndex)
    {
        var steps = path.StepsToEmit();
        if (steps.Count == 0)
        {
            return receiver;
        }
        var elementTag = steps[^1].Name;
        var children = TSqlXmlNodeEmit.ChildrenArray(EmitParentOfElementSteps(path, receiver));
        var filtered = EmitFilterElementsWithAttribute(children, elementTag, path.AttributeName!);
        return TSqlXmlNodeEmit.Function("GET", filtered, Sql.LiteralExpr(sequenceIndex));
    }

    /// <summary>
    /// Selects the indexed element among those siblings that have the final step's child, then
    /// reads that child with XMLGET.
    /// </summary>
    private SqlExpr EmitSparseElementNode(TSqlXmlPath path, SqlExpr receiver, int sequenceIndex)
    {
        var steps = path.StepsToEmit();
        var element = steps[^2];
        var child = steps[^1];
        var parent = EmitStepChainFromSteps(
            steps.Take(steps.Count - 2).ToList(), receiver);
        var children = TSqlXmlNodeEmit.ChildrenArray(parent);
        var filtered = EmitFilterElementsWithChild(children, element.Name, child.Name);
        var owner = TSqlXmlNodeEmit.Function("GET", filtered, Sql.LiteralExpr(sequenceIndex));
        return TSqlXmlNodeEmit.Function("XMLGET", owner,
            Sql.LiteralExpr(child.Name), Sql.LiteralExpr(child.Instance));
    }

    /// <summary>
    /// The node whose child array holds the final step's element and its siblings: the chain of
    /// all steps but the last, rebased on the receiver.
    /// </summary>
    private SqlExpr EmitParentOfElementSteps(TSqlXmlPath path, SqlExpr receiver)
    {
        var steps = path.StepsToEmit();
        // For one step or none, the parent is the receiver itself.
        if (steps.Count <= 1)
        {
            return receiver;
        }
        return EmitStepChainFromSteps(steps.Take(steps.Count - 1).ToList(), receiver);
    }

    /// <summary>
    /// Selects the elements of <paramref name="array"/> that carry <paramref name="attributeWithAt"/>.
    /// </summary>
    private SqlExpr EmitFilterElementsWithAttribute(SqlExpr array, string elementTag, string attributeWithAt)
    {
        var attributeValue = TSqlXmlNodeEmit.Function("GET",
            TSqlXmlNodeEmit.LambdaParameterExpr(), Sql.LiteralExpr(attributeWithAt));
        var attributeIsPresent = Sql.NullPredicate(attributeValue,
            Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
        var predicate = Sql.And(TSqlXmlNodeEmit.LambdaTagMatches(elementTag), attributeIsPresent);
        return TSqlXmlNodeEmit.FilterByLambdaBody(array, predicate);
    }

    /// <summary>
    /// Selects the <paramref name="array"/> elements with tag <paramref name="elementTag"/> that have
    /// a direct child <paramref name="childTag"/>.
    /// </summary>
    private SqlExpr EmitFilterElementsWithChild(SqlExpr array, string elementTag, string childTag)
    {
        var childValue = TSqlXmlNodeEmit.Function("XMLGET", TSqlXmlNodeEmit.LambdaParameterExpr(),
            Sql.LiteralExpr(childTag), Sql.LiteralExpr(0));
        var childIsPresent = Sql.NullPredicate(childValue, Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
        var predicate = Sql.And(TSqlXmlNodeEmit.LambdaTagMatches(elementTag), childIsPresent);
        return TSqlXmlNodeEmit.FilterByLambdaBody(array, predicate);
    }

    /// <summary>
    /// Selects the text nodes of <paramref name="array"/> (items without a tag).
    /// </summary>
    private SqlExpr EmitFilterTextNodes(SqlExpr array)
    {
        var internalKey = TSqlXmlNodeEmit.Function("GET",
            TSqlXmlNodeEmit.LambdaParameterExpr(), Sql.LiteralExpr("@"));
        // Elements carry an "@" tag key. A child whose "@" GET is NULL is therefore taken as text.
        var isTextNode = Sql.NullPredicate(internalKey, Sql.NullPredicateIsNotNull());
        return TSqlXmlNodeEmit.FilterByLambdaBody(array, isTextNode);
    }

    /// <summary>
    /// Whether the literal is a path this handler claims: it declares no namespace and is a path
    /// attempt.
    /// </summary>
    private bool ClaimsPathLiteral(SqlLiteralExpr firstArgument)
        => !HasDeclareNamespace(firstArgument)
           && TSqlXmlPathParser.IsPathAttempt(firstArgument.Literal.Text);

    private bool IsRootAnchored(SqlLiteralExpr firstArgument)
    {
        var path = TSqlXmlPathParser.Parse(firstArgument.Literal.Text);
        // Paths are anchored only when rooted at '/' or current-node '.'; an unparsed path is
        // checked by its start.
        return path != null
            ? path.IsAbsolute || path.IsContextItem
            : TSqlXmlPathParser.StartsAtRootOrContext(firstArgument.Literal.Text);
    }

    /// <summary>
    /// Peels one <c>TO_XML</c> serialization to expose the XML node expression it wraps; any other
    /// receiver is returned unchanged.
    /// </summary>
    private SqlExpr UnwrapSerialization(SqlExpr receiver)
    {
        // Only a single-argument TO_XML named by a simple name is peeled, and only one layer is
        // removed.
        if (receiver is SqlFunctionExpr
            {
                Name: SqlSingleNameExpr { } functionName,
                ArgumentList: { } argumentList
            }
            && functionName.GetName().Equals("TO_XML", StringComparison.OrdinalIgnoreCase)
            && argumentList.Arguments.Count == 1
            && argumentList.Arguments.First is SqlArgument { Expr: { } inner })
        {
            return inner;
        }
        return receiver;
    }

    /// <summary>
    /// A subquery is not walkable, and neither is an unwrapped receiver that is the document of a
    /// chained query() call.
    /// </summary>
    private bool IsWalkableNodeReceiver(SqlExpr navigationRoot, SqlExpr receiver, TSqlToSnowContext ctx)
        => navigationRoot is not SqlSubQuery && (
            !ReferenceEquals(navigationRoot, receiver) || !TryGetChainedQueryCall(ctx, out _, out _, out _));

    private SqlExpr EmitStepChain(TSqlXmlPath path, SqlExpr receiver)
        => EmitStepChainFromSteps(path.StepsToEmit(), receiver);

    /// <summary>
    /// Chains one XMLGET per step, threading the accumulated node expression through so live
    /// expressions are never shared. Shared by the query, value, and exist emitters.
    /// </summary>
    private SqlExpr EmitStepChainFromSteps(IReadOnlyList<TSqlXmlPathStep> steps, SqlExpr receiver)
    {
        SqlExpr result = receiver;
        foreach (var step in steps)
        {
            result = TSqlXmlNodeEmit.Function("XMLGET", result,
                Sql.LiteralExpr(step.Name), Sql.LiteralExpr(step.Instance));
        }
        return result;
    }

    /// <summary>
    /// An absolute path whose root step carries an explicit nonzero position can never match,
    /// since a document has a single root element.
    /// </summary>
    private bool IsUnsatisfiableAbsoluteRootInstance(TSqlXmlPath path)
        => path.IsAbsolute
           && path.Steps.Count > 0
           && path.Steps[0] is { HasExplicitPredicate: true, Instance: not 0 };

    /// <summary>
    /// Accepts only the standard <c>query()</c>-then-<c>value()</c> pattern. Relative value steps
    /// walk from the node selected by the query path; any other receiver stays outside this route.
    /// </summary>
    private bool TryGetQueryValueChainNavigation(TSqlXmlPath valuePath, TSqlToSnowContext ctx,
        out SqlExpr? contextNode, out IReadOnlyList<TSqlXmlPathStep>? stepsToWalk)
    {
        contextNode = null;
        stepsToWalk = null;

        // Only relative value paths rebase onto the query's node. Absolute and context-item paths
        // take the normal receiver route.
        if (valuePath.IsAbsolute || valuePath.IsContextItem)
            return false;
        if (!TryGetChainedQueryCall(ctx, out _, out var queryPath, out var queryDocument))
            return false;

        contextNode = EmitStepChain(queryPath!, queryDocument!);

        // value('.') or an empty relative path reads the query-selected node itself, so there are
        // no further steps.
        if (valuePath.Steps.Count == 0)
        {
            stepsToWalk = [];
            return true;
        }

        // The relative value path must start with the query's leaf name. For example,
        // query('/a/b') followed by value('b/c') walks only "c" from the b node. If the value path
        // starts with any other name, stepsToWalk stays null and the caller treats the read as an
        // empty sequence.
        // A context-item query selects the document element itself, so its tag is tested instead.
        if (queryPath!.Steps.Count == 0)
            contextNode = TSqlXmlNodeEmit.NullUnlessTagMatches(contextNode, valuePath.Steps[0].Name);
        else if (!string.Equals(valuePath.Steps[0].Name, queryPath.Steps[^1].Name, StringComparison.Ordinal))
            return true;

        if (valuePath.Steps.Count > 1)
            stepsToWalk = valuePath.Steps.GetRange(1, valuePath.Steps.Count - 1);
        else
            stepsToWalk = [];

        return true;
    }

    /// <summary>
    /// Finds the <c>query()</c> call inside the outer <c>value()</c> call being transformed, with
    /// its rooted path and its document receiver.
    /// </summary>
    private bool TryGetChainedQueryCall(TSqlToSnowContext ctx,
        out SqlFunctionExpr? queryCall, out TSqlXmlPath? queryPath, out SqlExpr? documentReceiver)
    {
        queryCall = null;
        queryPath = null;
        documentReceiver = null;

        if (ctx.OriginalNode is not ICompound receiver || !IsValueChainRoot(receiver))
            return false;

        // This takes the first query() call found among the descendants of the value call, in
        // DescendentCompounds order.
        var candidate = receiver.DescendentCompounds(false)
            .OfType<SqlFunctionExpr>()
            .FirstOrDefault(IsQueryMethod);
        if (candidate == null)
            return false;

        var pathLiteral = TryGetLiteralArgument(candidate.ArgumentList.Arguments, 0);
        if (pathLiteral == null)
            return false;

        var candidatePath = TSqlXmlPathParser.Parse(pathLiteral.Literal.Text);
        if (candidatePath == null || (!candidatePath.IsAbsolute && !candidatePath.IsContextItem))
            return false;

        // The document receiver is the left side of the qualified method name. A call named any
        // other way is not a chained query.
        if (candidate.Name is not TSqlQualifiedNameExpr methodName)
            return false;

        queryCall = candidate;
        queryPath = candidatePath;
        documentReceiver = methodName.Left;
        return true;
    }

    /// <summary>
    /// Whether a function-expression node is the XML <c>.query()</c> method.
    /// </summary>
    private bool IsQueryMethod(SqlFunctionExpr call)
        => call.Name is TSqlQualifiedNameExpr methodName
            && methodName.Right.GetName().Equals("query", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Whether a function-expression node is the XML <c>.value()</c> method.
    /// </summary>
    private bool IsValueMethod(SqlFunctionExpr call)
        => call.Name is TSqlQualifiedNameExpr methodName
            && methodName.Right.GetName().Equals("value", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Whether this node is the outer value() call, either as a function expression or as a
    /// direct method invocation.
    /// </summary>
    private bool IsValueChainRoot(ICompound root)
        => root switch
        {
            SqlFunctionExpr functionExpression => IsValueMethod(functionExpression),
            SqlDirectInvocation methodInvocation => methodInvocation.MethodName.GetName()
                .Equals("value", StringComparison.OrdinalIgnoreCase),
            _ => false
        };

    private SqlExpr EmitStaticNullValue(SqlLiteralExpr? typeArgument, TSqlToSnowContext ctx)
    {
        SqlExpr result = Sql.LiteralExpr(SqlLiteral.Null);
        if (typeArgument != null)
        {
            result = EmitDeclaredCast(ctx, typeArgument, result);
        }
        return result;
    }

    /// <summary>
    /// Wraps an XML value-read result in the caller's declared type: character types keep their
    /// declared length, other types get <c>CAST(... AS &lt;declaredType&gt;)</c>.
    /// </summary>
    private SqlExpr EmitDeclaredCast(
        TSqlToSnowContext ctx, SqlLiteralExpr? dataTypeString, SqlExpr newNode, SqlDataType? declared = null)
    {
        declared ??= ParseDeclaredType(dataTypeString);
        // An untyped NULL is cast to the declared type even when that type is a character type, so
        // it never takes the LEFT/RPAD path.
        if (ExpressionUtils.IsUntypedNullLiteral(newNode))
        {
            // An untyped NULL carries no column type, so it is cast explicitly to the declared type.
            return declared is null ? newNode : Sql.ExplicitCast(newNode, TryTransform(declared, ctx));
        }

        if (TryGetStringDeclaredLength(declared, out var length, out var isFixedChar))
        {
            return ApplyStringDeclaredLength(newNode, length, isFixedChar, true);
        }

        return declared is null ? newNode : Sql.ExplicitCast(newNode, TryTransform(declared, ctx));
    }

    /// <summary>
    /// Completes a lexical-string XML value read by coercing it to the caller's declared T-SQL
    /// type. Declared character types operate on VARCHAR carrier semantics; other types fall
    /// through to the standard explicit cast.
    /// </summary>
    private SqlExpr FinishStringValueRead(SqlExpr valueExpr, SqlLiteralExpr? typeArgument,
        TSqlToSnowContext ctx, bool skipDeclaredLength, bool truncateWithLeft = true)
    {
        // With no declared type, or when the caller asks to skip it, the raw value is returned
        // uncast.
        if (typeArgument is null || skipDeclaredLength)
            return valueExpr;

        var declared = ParseDeclaredType(typeArgument);
        if (TryGetStringDeclaredLength(declared, out var len, out var isFixedChar))
        {
            return ApplyStringDeclaredLength(valueExpr, len, isFixedChar, truncateWithLeft);
        }

        return EmitDeclaredCast(ctx, typeArgument, valueExpr, declared);
    }

    private SqlExpr EmitGetScalar(SqlExpr node, string pathKey)
        => TSqlXmlNodeEmit.Function("GET", node, Sql.LiteralExpr(pathKey));

    /// <summary>
    /// Whether the attribute extraction branch should project a lexical XSD value from VARIANT.
    /// An unspecified or non-character declared type does; a fixed character type does not, and a
    /// varying character type does only from a width of 10.
    /// </summary>
    private bool ShouldUseLexicalAttributeExtraction(SqlLiteralExpr? typeArgument)
    {
        if (typeArgument is null)
        {
            return true;
        }

        if (TryGetStringDeclaredLength(typeArgument, out var length, out var isFixedChar))
        {
            // Example: varchar(9) or char(20) returns false here; varchar(10) returns true.
            // Unsized and max types read no length, so they fall through to true.
            return !isFixedChar && length >= 10;
        }

        return true;
    }

    /// <summary>
    /// The receiver delegate is called again here, so the NULL test gets its own copy of the
    /// receiver expression. A NULL receiver gives NULL; otherwise the result is 1 or 0.
    /// </summary>
    private static SqlExpr EmitTriStateExist(Func<SqlExpr> receiver, SqlExpr found)
        => TSqlXmlNodeEmit.Function("IFF",
            Sql.NullPredicate(receiver(), Sql.NullPredicateIsNotNull()),
            Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)),
            TSqlXmlNodeEmit.Function("IFF", found, Sql.LiteralExpr(1), Sql.LiteralExpr(0)));

    /// <summary>
    /// Whether the path selects the document element root itself.
    /// </summary>
    private bool IsDocumentElementStringValue(TSqlXmlPath path)
        => path.IsAbsolute && path.StepsToEmit().Count == 0 && path.AttributeName == null;

    /// <summary>
    /// The type literal's surrounding quotes and whitespace are removed before any prefix test. The
    /// prefix tests ignore case.
    /// </summary>
    private static string DeclaredTypeName(SqlLiteralExpr typeArgument)
        => typeArgument.Literal.Text.Trim().Trim('\'');

    private static bool DeclaredTypeStartsWithAny(SqlLiteralExpr typeArgument, string[] prefixes)
    {
        var typeName = DeclaredTypeName(typeArgument);
        return prefixes.Any(prefix => typeName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
    }

    private static bool IsMaxLengthDeclaredType(SqlLiteralExpr typeArgument)
        => DeclaredTypeName(typeArgument).EndsWith(MaxLengthSuffix, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Declared numeric families whose SQL Server single-node read of an empty value is zero
    /// rather than NULL.
    /// </summary>
    private bool IsZeroDefaultDeclaredType(SqlLiteralExpr? typeArgument)
        => typeArgument != null && DeclaredTypeStartsWithAny(typeArgument, ZeroDefaultTypePrefixes);

    /// <summary>
    /// Whether the declared type belongs to one of the numeric families.
    /// </summary>
    private bool IsNumericDeclaredType(SqlLiteralExpr typeArgument)
        => DeclaredTypeStartsWithAny(typeArgument, NumericTypePrefixes);

    private SqlDataType ParseDeclaredType(SqlLiteralExpr typeArgument)
    {
        var sqlParser = new TSqlParser();
        var typeName = typeArgument.Literal.Text.Trim().Trim('\'');
        return sqlParser.ParseDataType(typeName);
    }

    /// <summary>
    /// Reads the declared character length of the type named by a literal.
    /// </summary>
    private bool TryGetStringDeclaredLength(SqlLiteralExpr? typeArgument, out int length, out bool isFixedChar)
    {
        return TryGetStringDeclaredLength(ParseDeclaredType(typeArgument), out length, out isFixedChar);
    }

    /// <summary>
    /// Reads the declared character length only when the type carries an explicit numeric length;
    /// unsized and max declarations decline.
    /// </summary>
    private bool TryGetStringDeclaredLength(SqlDataType? declaredDataType, out int length, out bool isFixedChar)
    {
        length = 0;
        isFixedChar = false;

        // This passes unsizedIsOneCharacter = false and no sysname length. As a result, unsized,
        // sysname and max declarations all report false here, even though
        // TryGetDeclaredCharacterFit could fit some of them.
        if (TryGetDeclaredCharacterFit(declaredDataType, out var maybeLength, out isFixedChar, false, null)
            && maybeLength is { } fitLength)
        {
            length = fitLength;
        }
        else
        {
            // Reset so a caller that ignores the return value never sees a fixed-char flag from a
            // declined read.
            isFixedChar = false;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Casts a string-valued XML navigation result to VARCHAR and truncates it with
    /// <c>LEFT(&lt;expr&gt;, n)</c>, padding with <c>RPAD</c> for fixed-width char outputs. With
    /// <paramref name="truncateWithLeft"/> = false a varying result is instead cast to
    /// <c>VARCHAR(n)</c>.
    /// </summary>
    private SqlExpr ApplyStringDeclaredLength(
        SqlExpr expr, int length, bool isFixedChar, bool truncateWithLeft)
    {
        var varcharExpr = Sql.ExplicitCast(expr, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)));
        // Fixed-width outputs are always truncated and then padded with RPAD, whatever
        // truncateWithLeft says. Example: char(5) over 'ab' gives 'ab   '.
        if (isFixedChar)
        {
            return ApplyDeclaredLengthToVarchar(varcharExpr, length, isFixedChar: true);
        }
        if (truncateWithLeft)
        {
            return ApplyDeclaredLengthToVarchar(varcharExpr, length, isFixedChar: false);
        }
        // The VARCHAR(n) cast is applied to the original expression, not to the VARCHAR-cast copy
        // built above.
        return Sql.ExplicitCast(expr, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), Sql.DataTypeSize(Sql.LiteralPrecision(length))));
    }

    private SqlExpr ApplyDeclaredLengthToVarchar(SqlExpr varcharExpr, int length, bool isFixedChar)
    {
        var left = TSqlXmlNodeEmit.Function("LEFT", varcharExpr, Sql.LiteralExpr(length));
        if (!isFixedChar)
        {
            return left;
        }

        return TSqlXmlNodeEmit.Function("RPAD", left, Sql.LiteralExpr(length), Sql.LiteralExpr(" "));
    }

    private SqlDataType TryTransform(SqlDataType node, TSqlToSnowContext ctx)
    {
        var transformer = new TSqlEmbeddedTransformer<TSqlToSnowContext>(ctx, node);
        return transformer.TryTransformDataType(node, ctx);
    }

    private bool HasDeclareNamespace(SqlLiteralExpr literalExpr)
    {
        // Any occurrence of the text disqualifies the path, even inside a string or a comment of
        // the XQuery.
        return literalExpr.Literal.Text.Contains("declare namespace", StringComparison.OrdinalIgnoreCase);
    }

    private static readonly HashSet<SqlType> FixedCharacterTypes = [ SqlType.Char, SqlType.Character, SqlType.NChar, SqlType.NChar ];

    private static readonly HashSet<SqlType> VaryingCharacterTypes = [ SqlType.Varchar, SqlType.CharVarying, SqlType.CharacterVarying, SqlType.NVarchar, SqlType.NCharVarying, SqlType.NText ];

    private static readonly string[] ZeroDefaultTypePrefixes = ["INT", "BIGINT", "SMALLINT", "TINYINT", "FLOAT", "REAL", "MONEY", "SMALLMONEY"];

    private static readonly string[] NumericTypePrefixes = ["INT", "BIGINT", "SMALLINT", "TINYINT", "DECIMAL", "NUMERIC", "FLOAT", "REAL", "MONEY", "BIT"];

    private static readonly string[] DecimalTypePrefixes = ["DECIMAL", "NUMERIC"];

    // xs:double lexical form, with optional surrounding whitespace.
    private const string XsDoubleLexicalPattern =
        "\\\\s*[+-]?([0-9]+(\\\\.[0-9]*)?|\\\\.[0-9]+)([eE][+-]?[0-9]+)?\\\\s*";

    private const string UpperCaseCollation = "upper";

    private static readonly string[] VaryingCharacterTypePrefixes = ["varchar(", "nvarchar("];

    private const string MaxLengthSuffix = "(max)";

    /// <summary>
    /// Name of the generated helper function that tests for a descendant element tag.
    /// </summary>
    public const string DescendantExistHelperName = "SSC_XML_DESCENDANT_TAG_EXISTS";

    /// <summary>
    /// The helper receives the parsed document as V and the tag as TAG. Arrays are walked element
    /// by element. An object matches when its "@" key equals TAG; otherwise only its "$" children
    /// are searched. Scalars and null end the walk with false, so text content never matches.
    /// </summary>
    private const string DescendantExistHelperBody =
        "function walk(n) { if (n === null || n === undefined) { return false; } " +
        "if (Array.isArray(n)) { for (var i = 0; i < n.length; i++) { if (walk(n[i])) { return true; } } return false; } " +
        "if (typeof n === 'object') { if (n['@'] === TAG) { return true; } return walk(n['$']); } return false; } " +
        "return walk(V);";

    private const string CandidateParameter = "x";

    /// <summary>
    /// The length used for sysname when a character width is asked of it.
    /// </summary>
    private const int SysnameLength = 128;
    private const string TextParameter = "y";

    private const string AttributeAxisPrefix = "@";
}
