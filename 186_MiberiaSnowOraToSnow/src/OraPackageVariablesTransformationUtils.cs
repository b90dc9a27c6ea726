/*
 * Turns Oracle package variables into Snowflake session variables named after the package and
 * variable, and finds where Oracle code refers to them. Declarations become a SET whose value is
 * the initializer as text, with a one-character type prefix in front. During preprocessing, a name
 * is checked against the symbol table, the Oracle text-variable lookup and the recorded string
 * variables. A match is decorated with its parent package, which TryGetFixedPackageVariableName
 * later reads back to emit state-update calls. Qualifier checks walk the enclosing nodes so that
 * subprograms, labels, loops and DML range variables hide a package name. The cursor helpers build
 * the same quoted key format used for package cursor state.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow;

public static class OraPackageVariablesTransformationUtils
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// These prefixes are concatenated in front of a serialized value so the stored text records
    /// its type; NullPrefix is emitted alone for a null or missing initializer.
    /// </summary>
    public const string NumericPrefix = "#";
    public const string StringPrefix = "$";
    public const string DateTimePrefix = "&";
    public const string RecordPrefix = "@";
    public const string NullPrefix = "~";

    private const string Null = "NULL";
    private const string UpdatePackageVariableState = "UPDATE_PACKAGE_VARIABLE_STATE_UDP";
    private const int OraPlVariableDeclarationPosition = 1;

    /// <summary>
    /// Keyed by the source-specific type name with the default case-sensitive comparer; names
    /// missing here, such as CHAR or DATE, fall back to StringPrefix in GetSqlCharTypeCast.
    /// </summary>
    private static Dictionary<string, string> prefixMapping = new()
    {
        { "VARCHAR", "$" },
        { "NCHAR", "$" },
        { "NUMERIC", "#" },
        { "DECIMAL", "#" },
        { "BIGINT", "#" },
        { "DEC", "#" },
        { "SMALLINT", "#" },
        { "INTEGER", "#" },
        { "INT", "#" },
        { "FLOAT", "#" },
        { "REAL", "#" },
        { "DOUBLE PRECISION", "#" },
        { "DECFLOAT", "#" },
        { "NUMBER", "#" },
        { "BINARY_FLOAT", "#" },
        { "BINARY_DOUBLE", "#" }
    };

    /// <summary>
    /// Builds a SET of the prefixed initial value into a quoted variable named after the fixed
    /// package name and the converted variable name; only the first declared name is used.
    /// </summary>
    public static SfSet TransformVariableDeclaration(this IdentifierConverter identConverter, OraPlVariableDeclaration node, OraPlVariableDeclaration originalNode, OraToSnowContext ctx, IEwiProcessor ewiProcessor)
    {
        // The value comes from the node being transformed, while the issue decoration below is
        // anchored on originalNode's names.
        var setValue = GetSetValue(node, ctx.ShouldMigrateToSnowScript, ctx);
        var varName = node.VariablesNames.Names.First();
        var convertedVarName = identConverter.TransformIdentifierName(varName.GetName(), out var isQuoted);

        var imeplictSchemaAndName = identConverter.FixPackageName(ctx.GetImplicitHierarchyName());
        // FixPackageName joins the separated parts of the hierarchy name with underscores, so
        // parts HR and PKG with variable V give the name "HR_PKG.V", quotes included.
        var fixedPkgVariableName = $"\"{imeplictSchemaAndName}.{convertedVarName}\"";

        var declaration = Sf.SetSingleVariable(SqlEmit.Instance.SimpleName((SqlIdent)fixedPkgVariableName), setValue);

        // A name that TransformIdentifierName reports as quoted gets IssueName._3013 inline,
        // citing the original variable name.
        if (isQuoted)
        {
            ewiProcessor.AddEwiDecoration(declaration, originalNode.VariablesNames, ctx, IssueName._3013, CommentPos.Inline, varName.GetName());
        }

        return declaration;
    }

    /// <summary>
    /// Looks up "package.variable" in the resolver; null or empty parts return false with a null
    /// symbol before any lookup.
    /// </summary>
    public static bool TryGetPackageVariableSymbol(ISqlName varName, ISqlName packageName, IAnsiSymbolResolver symbolResolver, out Miberia.Common.SymbolTable.Interfaces.ISymbol symbol)
    {
        var packageNameText = packageName?.GetName();
        var varNameText = varName?.GetName();
        if (string.IsNullOrEmpty(packageNameText) || string.IsNullOrEmpty(varNameText))
        {
            symbol = null;
            return false;
        }

        var lookupName = $"{packageNameText}.{varNameText}";
        symbol = symbolResolver.GetSymbol<ISqlSymbol>(lookupName);
        // A null from GetSymbol fails both type patterns, so an unresolved name also gives false,
        // and a symbol of any other kind is returned but not accepted.
        return symbol is ILocalVariableSymbol or IOraReferenceTypeSymbol;
    }

    /// <summary>
    /// Returns the prefix which determines the variable type for SQL hosted variables.
    /// int = #, VARCHAR, NVARCHAR, CHAR, NCHAR = $, time = &.
    /// </summary>
    /// <param name="type">The type atribute of the node.</param>
    /// <returns>the prefix of the type.</returns>
    public static string GetOraCharTypeCast(SqlType type)
    {
        return type switch
        {
            (SqlType)OraType.NVarchar2 => NumericPrefix,
            (SqlType)OraType.Varchar2 => NumericPrefix,
            _ => GetSqlCharTypeCast(type)
        };
    }

    /// <summary>
    /// Date/time data types go straight to DateTimePrefix; every other data type goes through the
    /// name lookup in prefixMapping.
    /// </summary>
    public static string GetOraCharTypeCast(SqlDataType type)
    {
        return type switch
        {
            SqlDateTimeType => DateTimePrefix,
            _ => GetSqlCharTypeCast(type)
        };
    }

    public static bool NodeTypeIsOfVariableDeclaration(OraToSnowContext ctx)
    {
        var parent = ctx.GetParents()[OraPlVariableDeclarationPosition];
        return parent is OraPlVariableDeclaration;
    }

    /// <summary>
    /// Preprocessing step that marks a name as a package variable by recording its package; later
    /// transformations read this decoration through GetDecorationParentPackage.
    /// </summary>
    public static void DecorateIfIsPackageVariable(ISqlName node, OraPreprocessContext context)
    {
        var fullNameString = string.Join('.', context.ParametrizableObjectName.Reverse());

        // Parameters and locals of the enclosing object hide package variables, so such names are
        // left undecorated.
        if (context.BindingManager.IsParameterOrLocalVariable(fullNameString, node.GetName(), context))
        {
            return;
        }

        ISqlName packageName = null;
        ISqlName variableName = null;

        // PKG.V splits into package PKG and variable V; an unqualified name inside a package is
        // tied to the package's implicit hierarchy name; outside a package both stay null, and the
        // symbol lookup then returns false.
        if (NameManipulationUtils.IsQualifiedName(node))
        {
            packageName = NameManipulationUtils.GetLeftPart(node);
            variableName = NameManipulationUtils.GetRightPart(node);
        }
        else if (!string.IsNullOrEmpty(context.CurrentPackageName))
        {
            packageName = CommonUtils.EmitSqlName(context.GetImplicitHierarchyName());
            variableName = node;
        }

        var packageText = packageName?.GetName() ?? string.Empty;
        var variableText = variableName?.GetName() ?? string.Empty;

        var isPackageVariable = TryGetPackageVariableSymbol(variableName, packageName, context.SymbolResolver, out _);

        // Falls back to the Oracle resolver's text-variable check using the possibly empty texts.
        if (!isPackageVariable && context.SymbolResolver is IOraSymbolResolver oraSymbolResolver)
        {
            isPackageVariable = oraSymbolResolver.IsPackageTextVariable(packageText, variableText);
        }

        // Only unqualified names try the recorded string variables, and a match found under the
        // current package replaces packageText with CurrentPackageName.
        if (!isPackageVariable
            && !NameManipulationUtils.IsQualifiedName(node)
            && TryMatchRecordedStringPackageVariable(context, variableText, ref packageText))
        {
            isPackageVariable = true;
        }

        if (isPackageVariable)
        {
            OraDecorations.SetDecorationParentPackage(node, context.ItemInstance, packageText);

            // Record the usage at the current (enclosing) procedural source for all package variables.
            if (context.CurrentProceduralSourceBodyNode != null)
            {
                OraDecorations.AddElementToDecorationOfPackagesUsed(context.CurrentProceduralSourceBodyNode, context.ItemInstance, packageText);
            }

            // Once decorated, the visitor is asked to skip this node's children.
            context.Visitor.SkipChildren();
        }
    }

    /// <summary>
    /// Accepts a one-part qualifier equal, after normalization and ordinal comparison, to the
    /// current package, and only if the member resolves as a package variable of that package.
    /// </summary>
    public static bool TryResolveCurrentPackageQualifier(ISqlName qualifier, ISqlName member, OraPreprocessContext context, out string packageName)
    {
        packageName = string.Empty;

        if (qualifier == null
            || member == null
            || string.IsNullOrEmpty(context.CurrentPackageName)
            || string.IsNullOrEmpty(context.CurrentImplicitSchema)
            || qualifier.Names.Count() != 1)
        {
            return false;
        }

        var qualifierName = OraIdentifierUtils.NormalizeIdentifier(qualifier.Names.First());
        var currentPackageName = OraIdentifierUtils.NormalizeIdentifier(context.CurrentPackageName);
        if (!string.Equals(qualifierName, currentPackageName, StringComparison.Ordinal))
        {
            return false;
        }

        // The qualifier is rejected when something nearer hides it: a local or parameter, the
        // innermost set of visible range variables, or an enclosing declaring statement.
        if (context.BindingManager.IsLocalVariableOrParameter(qualifier, context)
            || (context.VisibleRangeVariables.Count > 0 && context.VisibleRangeVariables.Peek().Contains(qualifierName))
            || IsDeclaredByEnclosingStatement(qualifierName, context))
        {
            return false;
        }

        var resolvedPackageName = context.GetImplicitHierarchyName();
        if (!TryGetPackageVariableSymbol(member, CommonUtils.EmitSqlName(resolvedPackageName), context.SymbolResolver, out _))
        {
            return false;
        }

        // packageName receives the implicit hierarchy name, not the qualifier text, and stays
        // empty on every false path.
        packageName = resolvedPackageName;
        return true;
    }

    /// <summary>
    /// True for PKG.X when the package is PKG and some enclosing procedure or function is also
    /// named PKG.
    /// </summary>
    public static bool IsBarePackageQualifierOfEnclosingSubprogram(ISqlName node, OraPreprocessContext context)
    {
        if (string.IsNullOrEmpty(context.CurrentPackageName) || !NameManipulationUtils.IsQualifiedName(node))
        {
            return false;
        }

        var left = NameManipulationUtils.GetLeftPart(node);
        if (left == null || left.Names.Count() != 1)
        {
            return false;
        }

        var qualifierName = OraIdentifierUtils.NormalizeIdentifier(left.Names.First());
        var currentPackageName = OraIdentifierUtils.NormalizeIdentifier(context.CurrentPackageName);
        if (!string.Equals(qualifierName, currentPackageName, StringComparison.Ordinal))
        {
            return false;
        }

        foreach (var parent in context.GetParents())
        {
            if (IsSubprogramNamed(parent, qualifierName))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Walks every ancestor and stops at the first one whose subprogram name, label, loop variable,
    /// FORALL index or DML table name or alias equals the qualifier.
    /// </summary>
    private static bool IsDeclaredByEnclosingStatement(string qualifier, OraPreprocessContext context)
    {
        foreach (var parent in context.GetParents())
        {
            if (IsSubprogramNamed(parent, qualifier))
            {
                return true;
            }

            var declaresQualifier = parent switch
            {
                OraLabeledStat labeled => labeled.Labels.Any(label => NamesQualifier(label.LabelName, qualifier)),
                OraPlCursorForLoop cursorLoop => NamesQualifier(cursorLoop.CursorName, qualifier),
                OraPlForLoopStatement loop => NamesQualifier(loop.Iterator.IterandDecl.PlsIdentifier, qualifier)
                    || (loop.Iterator.IterandDecl2.HasValue && NamesQualifier(loop.Iterator.IterandDecl2.Value.PlsIdentifier, qualifier)),
                OraPlForAllStatement forall => NamesQualifier(forall.Index, qualifier),
                SqlUpdateStatement update => update.TargetTable.Any(target => DeclaresRangeVariable(target, qualifier)),
                SqlDeleteStatement delete => (delete.FromClause.HasValue && DeclaresRangeVariable(delete.FromClause.Value, qualifier))
                    || (delete.Using.HasValue && DeclaresRangeVariable(delete.Using.Value, qualifier)),
                SqlMergeStatement merge => DeclaresMergeTarget(merge, qualifier) || DeclaresRangeVariable(merge.MergeUsing, qualifier),
                _ => false,
            };

            if (declaresQualifier)
            {
                return true;
            }
        }

        return false;
    }

    private static bool IsSubprogramNamed(object parent, string qualifier)
    {
        return parent switch
        {
            OraPlProcedureDefinition procedure => NamesQualifier(procedure.GetName(), qualifier),
            OraPlFunctionDefinition function => NamesQualifier(function.GetName(), qualifier),
            _ => false
        };
    }

    /// <summary>
    /// When the MERGE has a correlation name, only that name counts, not the target's own name;
    /// without one, only a plain named target can match.
    /// </summary>
    private static bool DeclaresMergeTarget(SqlMergeStatement merge, string qualifier)
    {
        if (merge.AsCorrelationName.HasValue && merge.AsCorrelationName.Value.CorrelationName.HasValue)
        {
            return NamesQualifier(merge.AsCorrelationName.Value.CorrelationName.Value, qualifier);
        }

        return merge.Target is SqlMergeTargetName targetName && NamesQualifier(targetName.Name, qualifier);
    }

    private static bool DeclaresRangeVariable(ICompound clause, string qualifier)
    {
        // The clause itself is prepended so that a clause which is itself a table reference is
        // checked; a table reference matches by its alias when it has one, otherwise by its name.
        foreach (var descendant in clause.DescendentCompounds(includeSelf: false).Prepend(clause))
        {
            var declaresQualifier = descendant switch
            {
                ISqlTableReference tableReference => NamesQualifier(tableReference.GetTableAlias() ?? tableReference.GetName(), qualifier),
                SqlAsCorrelationName correlationName => correlationName.CorrelationName.HasValue && NamesQualifier(correlationName.CorrelationName.Value, qualifier),
                _ => false,
            };

            if (declaresQualifier)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Builds a one-off set with the same AddRangeVariable logic used for range variables, so both
    /// go through the same name normalization.
    /// </summary>
    private static bool NamesQualifier(ISqlName name, string qualifier)
    {
        var names = new HashSet<string>(StringComparer.Ordinal);
        OraIdentifierUtils.AddRangeVariable(names, name);
        return names.Contains(qualifier);
    }

    /// <summary>
    /// Checks the "package.variable" key first under the given package, then under the current
    /// package; the second match updates packageName through ref.
    /// </summary>
    private static bool TryMatchRecordedStringPackageVariable(OraPreprocessContext context, string variableName, ref string packageName)
    {
        if (string.IsNullOrEmpty(variableName) || context.StringPackageVariables.Count == 0)
        {
            return false;
        }

        if (!string.IsNullOrEmpty(packageName) && context.StringPackageVariables.Contains(packageName + "." + variableName))
        {
            return true;
        }

        if (!string.IsNullOrEmpty(context.CurrentPackageName) && context.StringPackageVariables.Contains(context.CurrentPackageName + "." + variableName))
        {
            packageName = context.CurrentPackageName;
            return true;
        }

        return false;
    }

    /// <summary>Splits an Oracle cursor name into (FixedPackage, FixedVariable, QuotedKey) using the supplied schema.</summary>
    public static (string FixedPkg, string FixedVar, string Key) ResolveCursorKey(SqlName nameNode, string implicitSchema, IdentifierConverter identifierConverter)
    {
        // Both parts are required, so an unqualified name throws rather than returning a partial
        // key.
        var left = NameManipulationUtils.GetLeftPart(nameNode)
            ?? throw new InvalidOperationException("ResolveCursorKey: GetLeftPart returned null for '" + nameNode.GetName() + "'");
        var right = NameManipulationUtils.GetRightPart(nameNode)
            ?? throw new InvalidOperationException("ResolveCursorKey: GetRightPart returned null for '" + nameNode.GetName() + "'");
        // A left part that is already qualified keeps its schema; otherwise implicitSchema is
        // prepended, e.g. PKG.C with schema HR gives package HR.PKG before fixing.
        var rawPackage = NameManipulationUtils.IsQualifiedName(left) ? left.GetName() : implicitSchema + "." + left.GetName();
        var fixedPkg = identifierConverter.FixPackageName(rawPackage);
        var fixedVar = identifierConverter.TransformIdentifierName(right.GetName(), out _);
        return (fixedPkg, fixedVar, $"\"{fixedPkg}.{fixedVar}\"");
    }

    /// <summary>Intra-package overload: uses the package's Oracle implicit hierarchy name as the SF prefix.</summary>
    public static (string FixedPkg, string FixedVar, string Key) ResolveCursorKeyIntraPackage(
        ISqlName nameNode, string implicitHierarchyName, IdentifierConverter identifierConverter)
    {
        // Produces the same key shape as ResolveCursorKey, e.g. "HR_PKG.C" in quotes if the
        // hierarchy parts are HR and PKG.
        var fixedPkg = identifierConverter.FixPackageName(implicitHierarchyName);
        var fixedVar = identifierConverter.TransformIdentifierName(nameNode.GetName(), out _);
        return (fixedPkg, fixedVar, $"\"{fixedPkg}.{fixedVar}\"");
    }

    /// <summary>True iff the name is an unqualified reference to an intra-package cursor of the current package.</summary>
    public static bool IsKnownIntraPackageCursor(ISqlName name, OraToSnowContext ctx, IdentifierConverter identifierConverter)
    {
        // Qualified names and code outside a package are never treated as intra-package cursors.
        if (NameManipulationUtils.IsQualifiedName(name) || string.IsNullOrEmpty(ctx.CurrentPackageName))
        {
            return false;
        }

        // A cursor declared in the innermost local scope, compared without quotes, hides a package
        // cursor with the same name.
        if (ctx.LocalCursorNameScopes.TryPeek(out var localCursors) && localCursors.Contains(name.GetName(NameFormat.RemoveQuotes)))
        {
            return false;
        }

        // Matches only if a cursor state entry was stored under exactly this quoted key.
        var key = ResolveCursorKeyIntraPackage(name, ctx.GetImplicitHierarchyName(), identifierConverter).Key;
        return ctx.PackageCursorState.Keys.Contains(key);
    }

    /// <summary>Overload: accepts raw Oracle node directly.</summary>
    public static (string FixedPkg, string FixedVar, string Key) ResolveCursorKey(ISqlName nameNode, string implicitSchema, IdentifierConverter identifierConverter)
    {
        // Unlike the SqlName overload this never throws: a missing part falls back to the whole
        // name, and an empty implicitSchema leaves the package name unprefixed.
        var varPart = NameManipulationUtils.GetRightPart(nameNode) ?? nameNode;
        var pkgPart = NameManipulationUtils.GetLeftPart(nameNode);
        string rawPackage;
        if (pkgPart == null)
        {
            var pname = nameNode.GetName();
            rawPackage = string.IsNullOrEmpty(implicitSchema) ? pname : implicitSchema + "." + pname;
        }
        else if (NameManipulationUtils.IsQualifiedName(pkgPart))
        {
            rawPackage = pkgPart.GetName();
        }
        else
        {
            var pname = pkgPart.GetName();
            rawPackage = string.IsNullOrEmpty(implicitSchema) ? pname : implicitSchema + "." + pname;
        }
        var fixedPkg = identifierConverter.FixPackageName(rawPackage);
        var fixedVar = identifierConverter.TransformIdentifierName(varPart.GetName(), out _);
        return (fixedPkg, fixedVar, $"\"{fixedPkg}.{fixedVar}\"");
    }

    /// <summary>
    /// Collapses the separated parts of a dotted name into one identifier joined by underscores.
    /// </summary>
    public static string FixPackageName(this IdentifierConverter identifierConverter, string originalName)
    {
        var fixedName = identifierConverter.TransformIdentifierNameSeparated(originalName, out var isQuoted);
        return string.Join("_", fixedName);
    }

    /// <summary>
    /// Depends on DecorateIfIsPackageVariable having run on the same target and instance; an
    /// undecorated target returns false with an empty name.
    /// </summary>
    public static bool TryGetFixedPackageVariableName(SqlExpr target, IDecorable instance, IdentifierConverter identifierConverter, out string fixedPackageVariableName)
    {
        fixedPackageVariableName = string.Empty;
        var parentPackage = OraDecorations.GetDecorationParentPackage(target, instance);
        if (string.IsNullOrEmpty(parentPackage))
        {
            return false;
        }

        return TryGetFixedPackageVariableName(target, parentPackage, identifierConverter, out fixedPackageVariableName);
    }

    public static bool TryGetFixedPackageVariableName(SqlExpr target, string parentPackage, IdentifierConverter identifierConverter, out string fixedPackageVariableName)
    {
        fixedPackageVariableName = string.Empty;
        // Only member access, single names and function calls yield a name; any other expression
        // gives false.
        var oldPackageVariableName = GetPackageVariableName(target);
        if (string.IsNullOrEmpty(oldPackageVariableName))
        {
            return false;
        }

        var fixedPackageName = identifierConverter.FixPackageName(parentPackage);
        var varNameWithoutQuotes = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(oldPackageVariableName);
        // The result is unquoted, e.g. "HR_PKG.V", unlike the quoted names used in declarations.
        fixedPackageVariableName = fixedPackageName + "." + varNameWithoutQuotes;
        return true;
    }

    /// <summary>
    /// Emits UPDATE_PACKAGE_VARIABLE_STATE_UDP with the fixed name as a literal and the new value
    /// wrapped in TO_VARCHAR, so the state is always passed as text.
    /// </summary>
    public static SqlCall EmitUpdateVariableStateUdtCall(SqlExpr expression, OraToSnowContext ctx, string fixedPkgVariableName, IEwiProcessor ewiProcessor)
    {
        var varArg = Sql.FunctionExpr(Sql.SingleNameExpr("TO_VARCHAR"), Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(Sql.Argument(expression))));

        var fixedPkgVariableNameLiteral = Sql.LiteralExpr(fixedPkgVariableName);

        var arguments = Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
            Sql.Argument(fixedPkgVariableNameLiteral),
            Sql.Argument(varArg)));

        return ctx.UdfManager.GetUdpInvocation(UpdatePackageVariableState, arguments, ctx);
    }

    private static string GetPackageVariableName(SqlExpr expression)
    {
        return expression switch
        {
            SqlMemberAccessExpr memberAccessExpr => memberAccessExpr.Member.Name.Text,

            SqlSingleNameExpr singleNameExpr => singleNameExpr.GetName(),

            SqlFunctionExpr functionExpr => FunctionArgumentUtils.GetFunctionName(functionExpr),

            _ => string.Empty,
        };
    }

    /// <summary>
    /// Int and Smallint map to NumericPrefix, Time and Datetime to DateTimePrefix, and every other
    /// SqlType to StringPrefix.
    /// </summary>
    private static string GetSqlCharTypeCast(SqlType type) => type switch
    {
        SqlType.Int => NumericPrefix,
        SqlType.Smallint => NumericPrefix,
        SqlType.Time => DateTimePrefix,
        SqlType.Datetime => DateTimePrefix,
        _ => StringPrefix,
    };

    private static string GetSqlCharTypeCast(SqlDataType type)
    {
        if (!prefixMapping.TryGetValue(type.GetName(NameFormat.SourceSpecific), out var result))
        {
            return StringPrefix;
        }

        return result;
    }

    /// <summary>
    /// A supported hoisted subtype decides the prefix even in SnowScript mode; otherwise SnowScript
    /// mode and any data type other than an attribute reference get no prefix.
    /// </summary>
    private static string GetCharTypePrefix(OraPlVariableDeclaration node, OraToSnowContext ctx, bool isSnowScript)
    {
        if (TryGetHoistedScalarSubtypeDomain(node, ctx, out var domain))
        {
            return GetCharTypePrefixForDomain(domain);
        }

        if (isSnowScript)
        {
            return string.Empty;
        }

        var dataType = node.DataType;
        if (dataType.Value is OraPlDataTypeAttributeRef dataTypeAttr)
        {
            return GetOraCharTypeCast(dataTypeAttr.DataType);
        }

        return string.Empty;
    }

    /// <summary>
    /// Date maps to &amp;, the two VARCHAR2 kinds and CHAR map to $, and every other supported kind
    /// maps to #.
    /// </summary>
    private static string GetCharTypePrefixForDomain(OraPackageTypeDomain domain)
    {
        return domain.Kind switch
        {
            OraPackageTypeDomainKind.Date => DateTimePrefix,
            OraPackageTypeDomainKind.Varchar2Byte
                or OraPackageTypeDomainKind.Varchar2Char
                or OraPackageTypeDomainKind.Char => StringPrefix,
            _ => NumericPrefix
        };
    }

    /// <summary>
    /// Only user-defined type names that the subtype analyzer resolves as hoisted are considered;
    /// domain stays the Unsupported placeholder when this returns false.
    /// </summary>
    private static bool TryGetHoistedScalarSubtypeDomain(OraPlVariableDeclaration node, OraToSnowContext ctx, out OraPackageTypeDomain domain)
    {
        domain = new OraPackageTypeDomain(OraPackageTypeDomainKind.Unsupported, 0, false, 0);
        if (node.DataType.Value is not OraPlDataTypeAttributeRef dataTypeAttr
            || dataTypeAttr.DataType is not SqlUserDefinedType userDefinedType)
        {
            return false;
        }

        if (!OraPackageScalarSubtypeAnalyzer.TryResolveHoistedSubtype(userDefinedType.TypeName.GetName(), ctx, out _, out var facts))
        {
            return false;
        }

        // An element domain that exists but is not supported still returns false.
        return facts.TryGetElementDomain(out domain) && domain.IsSupported;
    }

    private static SqlExpr GetSetValue(OraPlVariableDeclaration node, bool isSnowScript, OraToSnowContext ctx)
    {
        var setValue = node.AssignExpression;

        if (setValue.HasValue)
        {
            // Only a literal whose text is NULL, compared without case, becomes the bare null
            // marker; other literals take the prefix path.
            if (setValue.Value.Value is SqlLiteralExpr builtinValue)
            {
                if (builtinValue.Literal.Text.Equals(Null, StringComparison.OrdinalIgnoreCase))
                {
                    return Sql.LiteralExpr(NullPrefix);
                }
            }

            var charType = GetCharTypePrefix(node, ctx, isSnowScript);
            var varExpr = (SqlExpr)setValue.Value.Value;
            if (TryGetHoistedScalarSubtypeDomain(node, ctx, out var domain))
            {
                // A supported hoisted subtype domain is applied to the expression before it is
                // concatenated.
                varExpr = OraPackageTypeDomainEnforcer.Enforce(varExpr, domain);
            }

            // Builds prefix || (expr); for a NUMBER initializer of 5 this gives '#' || (5).
            var concat = Sql.Concatenation(
                Sql.LiteralExpr(charType),
                Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(varExpr)));

            // Wrap in a scalar sub-select.
            if (varExpr is not SqlLiteralExpr)
            {
                // Non-literal values such as x + 1 become SELECT '#' || (x + 1), so the SET
                // receives the result of a query.
                return Sql.SelectExpr(Sql.Select(Sql.SelectBody(columns: Sequence.Create<SqlExpr, SqlComma>(concat))));
            }

            return concat;
        }
        else
        {
            // A declaration without an initializer stores the null marker ~, the same as an
            // explicit NULL.
            return Sql.LiteralExpr(NullPrefix);
        }
    }
}
