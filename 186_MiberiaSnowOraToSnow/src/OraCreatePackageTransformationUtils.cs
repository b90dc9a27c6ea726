using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.OraToSnow;

public static class OraCreatePackageTransformationUtils
{
    private static OrasEmit oras = OrasEmit.Instance;

    public static ISqlName FixPackageName(this ISqlName name, IAssessmentSourceCalculator? sourceCalculator = null)
    {
        string fixedName;
        if (NameManipulationUtils.IsQualifiedName(name))
        {
            var nameL = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(NameManipulationUtils.GetLeftPart(name));
            var nameR = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(NameManipulationUtils.GetRightPart(name));
            // Quotes anywhere in the name make the flattened result quoted, so case-sensitive
            // spellings survive the merge.
            bool hasDoublequotes = name.GetName(NameFormat.InUse).Contains('\"');
            fixedName = TransformQualifiedToSimpleName(nameL, nameR, hasDoublequotes);
            // The left part is recorded under "Schemas" for the assessment counts.
            sourceCalculator?.Add("Schemas", nameL);
        }
        else
        {
            // For an unqualified name, any dots left in the text become underscores, so A.B
            // becomes A_B.
            fixedName = name.GetName(NameFormat.InUse).Replace('.', '_');
        }

        return NameManipulationUtils.EmitName(fixedName, name.GetType());
    }

    public static SqlName GetProceduralObjectNewName(SqlName objectName, OraToSnowContext ctx, IAssessmentSourceCalculator? sourceCalculator = null)
    {
        var implicitName = ctx.GetImplicitHierarchyName();
        // "N/A" means there is no enclosing package hierarchy, so the name is returned unchanged.
        if (implicitName.Equals("N/A"))
        {
            return objectName;
        }

        var implicitNameSqlName = CommonUtils.EmitSqlName(implicitName);
        var newObjectName = RenamePackageElementDefinition(objectName, implicitNameSqlName, ctx, sourceCalculator) as SqlName;
        // If the renamed result is not a SqlName, the original name is kept.
        return newObjectName ?? objectName;
    }

    /// <summary>
    /// Function that receives a `stat` and output a statement termination nested in a `stat` that is nested in a `statWithoutStatDeclarationItems` rule.
    /// </summary>
    public static OrasStat ConvertSqlQueryToOrasStat(this IScriptTopLevelElement query)
    {
        // Each converted statement ends with its own ';' (the member's semicolon is not carried over); the empty
        // query that only carries comments gets none.
        return oras.StatWithTermination(query, query is Miberia.SnowFlake.Sql.Ast.SfEmptyQuery ? null : oras.StatementTermination(StatementTerminationEnum.Semicolon));
    }

    /// <summary>
    /// Function that receives a `SqlDeclarationItemWithSemiColon` and output a `stat` rule with a `declaration_value` rule nested.
    /// </summary>
    /// <param name="item"> Attribute that is nested inside of termination rule </param>
    /// <returns> `stat` rule with a `declaration_value` rule nested </returns>
    public static OrasStat ConvertDeclarationItemToStat(this SqlDeclarationItemWithSemiColon item)
    {
        return oras.DeclarationItemStat(item);
    }

    public static ISqlTopLevelStatement? GetPackageMemberItem(this ISqlDeclarationItem member)
    {
        // Flatten ISqlDeclarationItem
        return member is SqlDeclarationItemWithSemiColon declarationItemWithSemiColon ? declarationItemWithSemiColon.Item : member;
    }

    public static void AddInlineCommentsOnly(this ISqlTopLevelStatement item, List<OrasStat> finalList)
    {
        var itemComment = CommentUtils.CopyNodeComments(item, EmbeddedCommentsBehavior.All);
        if (itemComment is null)
        {
            return;
        }

        // The empty statement exists only to carry the item's inline comments, so they still
        // appear in the output list.
        var emptyStat = oras.StatWithTermination(Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.EmptyQuery(), null);
        var newComments = NodeCommentsUtils.AddOriginalComments(
            emptyStat,
            itemComment);
        finalList.Add(newComments);
    }

    /// <summary>
    /// Resolves the owner of a package reference made through a synonym. Returns the original name
    /// when the owner cannot be resolved.
    /// </summary>
    internal static ISqlName ResolvePackageSynonymOwner(ISqlName originalName, IOraToSnowContext ctx)
    {
        var resolver = ctx.SymbolResolver;
        var left = NameManipulationUtils.GetLeftPart(originalName);
        var right = NameManipulationUtils.GetRightPart(originalName);
        // Names without both a left and a right part cannot refer to a package member through a
        // synonym, so they pass through unchanged.
        if (left is null || right is null)
        {
            return originalName;
        }

        // If the owner cannot be resolved, the name is left untouched.
        if (!Miberia.Ora.SymbolTable.OraPackageSynonymResolution.TryResolveOwner(left, resolver, out var owner))
        {
            return originalName;
        }

        return NameManipulationUtils.JoinNames(owner, right);
    }

    public static ISqlName RenamePackageElementCall(ISqlName originalName, OraToSnowContext ctx, IAssessmentSourceCalculator? sourceCalculator = null)
    {
        // Synonyms are resolved first, so that every later lookup and split works on the real
        // owner rather than the synonym name.
        originalName = ResolvePackageSynonymOwner(originalName, ctx);
        ISqlName newName = GetCompleteElementName(originalName, ctx, ctx.SymbolResolver);
        ISqlName packageName = newName;
        var leftPart = NameManipulationUtils.GetLeftPart(newName);
        // This second lookup passes false, so the custom schema is left out. The package check
        // below then sees the name as it is declared, not one with the custom schema in front.
        var implicitName = NameManipulationUtils.GetLeftPart(GetCompleteElementName(originalName, ctx, ctx.SymbolResolver, false));
        if (leftPart is not null)
        {
            // A left part spelled "None" (any case) is dropped and only the right part is kept, so
            // it never reaches the output as a qualifier.
            packageName = leftPart.GetName(NameFormat.InUse).Equals("None", StringComparison.OrdinalIgnoreCase)
                ? NameManipulationUtils.GetRightPart(packageName)
                : packageName;
        }

        // When the left part is not a known package symbol, no flattening or schema mapping is
        // applied. The call is only given the custom database prefix.
        if (!ElementIsAPackage(implicitName?.GetName(NameFormat.InUse) ?? string.Empty, ctx))
        {
            // If the caller isn't a package and isn't in one will just add custom database name if declared
            return AddCustomDatabaseName(packageName, ctx);
        }

        if (ctx.PackagesAsSchemas)
        {
            var schemeInPackage = NameManipulationUtils.GetLeftPart(leftPart);
            // A leading custom schema is removed so that the package alone becomes the schema. For
            // example, with custom schema S, the left part S.PKG becomes PKG, and the result is
            // PKG.PROC before the database prefix is added.
            if (schemeInPackage != null && schemeInPackage.GetName(NameFormat.InUse) == ctx.CustomSchemaName)
            {
                leftPart = NameManipulationUtils.GetRightPart(leftPart);
            }

            packageName = NameManipulationUtils.JoinNames(FixPackageName(leftPart, sourceCalculator), NameManipulationUtils.GetRightPart(newName));
        }
        else
        {
            // In flattening mode the package and member are merged into one identifier. Any schema
            // is kept in front of it.
            packageName = JoinElementNameWithPackageNameCall(newName, leftPart, sourceCalculator);
        }

        return AddCustomDatabaseName(packageName, ctx);
    }

    /// <summary>
    /// Function that receives a name and returns a full name with a custom database name to it
    /// </summary>
    /// <param name="newName"> Name of an element that doesn't have a database name</param>
    /// <returns> Full element name with custom database name </returns>
    private static ISqlName AddCustomDatabaseName(ISqlName newName, OraToSnowContext ctx)
    {
        var name = newName.GetName(NameFormat.InUse);
        // Only the first dotted segment is compared, and the match is case-sensitive. If it
        // already equals the custom database name, no second copy is added.
        if (name.Contains('.'))
        {
            var first = name.Split(".")[0];
            if (first is not null && first.Equals(ctx.CustomDatabaseName))
            {
                return newName;
            }
        }

        return NameManipulationUtils.AddNameInTheLeftSide(newName, ctx.CustomDatabaseName);
    }

    /// <summary>
    /// Get full quality name for the element in the different ways that may be inside a package with implicit namespace.
    /// </summary>
    /// <param name="name">The original name</param>
    /// <param name="ctx">The general context</param>
    /// <param name="symbolResolver"> The IAnsiSymbolResolver instance </param>
    /// <param name="useCustomSchemaName">Flag to only use custom database name (By default set to true)</param>
    public static ISqlName GetCompleteElementName(ISqlName name, IOraToSnowContext ctx, IAnsiSymbolResolver symbolResolver, bool useCustomSchemaName = true)
    {
        ISqlName newName;
        // A member access counts as qualified only when it has the shape of a qualified name.
        // Otherwise it follows the simple-name path.
        if (name is SqlDotName || name is SqlQualifiedNameExpr ||
            (name is SqlMemberAccessExpr sqlMemberAccessExpr && sqlMemberAccessExpr.IsMemberAccessAQualifiedName()))
        {
            // When you have a qualified name
            newName = GetCompleteQualifiedName(name, ctx, symbolResolver, useCustomSchemaName);
        }
        else
        {
            // When you have a simple name
            if (!string.IsNullOrEmpty(ctx.CurrentPackageName))
            {
                // Inside of a package
                newName = GetCompleteSimpleNameInsidePackage(name, ctx, symbolResolver, useCustomSchemaName);
            }
            else
            {
                // Outside of a package
                newName = GetCompleteSimpleNameOutsidePackage(name, ctx, useCustomSchemaName);
            }
        }

        return newName;
    }

    /// <summary>
    /// This function returns a package name without quotes
    /// </summary>
    public static string GetQualifiedPackageNameWithoutQuotes(ISqlName name)
    {
        var sb = new StringBuilder();
        var currentName = name;
        // The parts are collected from right to left, with quotes stripped. For example, "A"."B".C
        // becomes A.B.C.
        while (NameManipulationUtils.IsQualifiedName(currentName))
        {
            var currentRightPart = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(NameManipulationUtils.GetRightPart(currentName));
            sb.Insert(0, $".{currentRightPart}");
            currentName = NameManipulationUtils.GetLeftPart(currentName);
        }

        // should never be null, since it is expected to start from a qualified name
        sb.Insert(0, $"{NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(currentName)}");

        return sb.ToString();
    }

    public static bool ElementIsAPackage(string name, ISymbolResolverContext ctx)
    {
        // A missing resolver counts as "not a package".
        var s = ctx.SymbolResolver?.GetSymbol<IOraPackageSymbol>(name);
        return s is not null;
    }

    private static ISqlName RenamePackageElementDefinition(ISqlName elementName, ISqlName fullPackageName, OraToSnowContext ctx, IAssessmentSourceCalculator? sourceCalculator)
    {
        ISqlName newName;
        var fixedElementName = QuoteReservedObjectName(elementName);
        if (ctx.PackagesAsSchemas)
        {
            newName = NameManipulationUtils.JoinNames(FixPackageName(fullPackageName, sourceCalculator), fixedElementName);
        }
        else
        {
            newName = JoinElementNameWithPackageNameDefinition(fixedElementName, fullPackageName, ctx);
        }

        // On the definition side the database name is added without checking whether it is already
        // present.
        return NameManipulationUtils.AddNameInTheLeftSide(newName, ctx.CustomDatabaseName);
    }

    private static ISqlName QuoteReservedObjectName(ISqlName name)
    {
        var originalName = name.GetName(NameFormat.Original);
        // Empty names and names that are already quoted are left as they are.
        if (string.IsNullOrEmpty(originalName) || originalName.StartsAndEndsWithDoubleQuotes())
        {
            return name;
        }

        if (!Miberia.Snow.Common.SnowflakeReservedKeywords.Instance.IsReservedKeywordWithoutReservedColumnNames(originalName))
        {
            return name;
        }

        // Reserved words are quoted in upper case, so select becomes "SELECT". If the name cannot
        // be emitted, the input is kept.
        var quotedName = NameManipulationUtils.EmitName("\"" + originalName.ToUpperInvariant() + "\"", name.GetType());
        return quotedName ?? name;
    }

    private static bool ElementSymbolExists(ISqlName? name, IAnsiSymbolResolver symbolResolver)
    {
        string elementName = name?.GetName(NameFormat.InUse);
        return symbolResolver.GetSymbol<IDdlSymbol>(elementName) is not null ||
               symbolResolver.IsObjectWithSignatureName(elementName);
    }

    /// <summary>
    /// Transform a qualified right and a quialified left name to a simple name.
    /// </summary>
    /// <param name="left">The left name without double quotes</param>
    /// <param name="right">The right name without double quotes</param>
    /// <returns>The Transforme simple name</returns>
    private static string TransformQualifiedToSimpleName(string left, string right, bool hasDoubleQuotes)
    {
        // If either part was quoted, the whole merged identifier is quoted once, e.g.
        // "EMP_MGMT_HIRE". Unquoted parts give EMP_MGMT_HIRE.
        return hasDoubleQuotes ? $"\"{left}_{right}\"" : $"{left}_{right}";
    }

    /// <summary>
    /// This function transforms from the element name and package the new name for the call. I.e. Dept.Hire -> Emp_Mgmt_Dept_Hire
    /// </summary>
    private static ISqlName JoinElementNameWithPackageNameDefinition(ISqlName elementName, ISqlName fullPackageName, OraToSnowContext ctx, IAssessmentSourceCalculator? sourceCalculator = null)
    {
        ISqlName? leftPartLeftPart = null;
        ISqlName leftPartRightPart;

        if (NameManipulationUtils.IsQualifiedName(fullPackageName))
        {
            leftPartLeftPart = NameManipulationUtils.GetLeftPart(fullPackageName);
            leftPartRightPart = NameManipulationUtils.GetRightPart(fullPackageName);
        }
        else
        {
            leftPartRightPart = fullPackageName;
            // An unqualified package gets the custom schema as its left part when one is
            // configured. Otherwise the merged name has no qualifier.
            leftPartLeftPart = string.IsNullOrEmpty(ctx.CustomSchemaName)
                ? null
                : NameManipulationUtils.EmitName(ctx.CustomSchemaName, leftPartRightPart.GetType());
        }

        ISqlName rightPart = FixPackageName(elementName, sourceCalculator);

        // Determine if there were any quotes
        bool hasDoubleQuotes = elementName.GetName(NameFormat.InUse).Contains('\"')
                               || fullPackageName.GetName(NameFormat.InUse).Contains('\"');

        // Norm qualified parts
        var normedLeftPart = NameManipulationUtils.EmitName(TransformQualifiedToSimpleName(NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(leftPartRightPart), NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(rightPart), hasDoubleQuotes), elementName.GetType());
        return leftPartLeftPart is null ? normedLeftPart : NameManipulationUtils.JoinNames(leftPartLeftPart, normedLeftPart);
    }

    /// <summary>
    /// This function transforms from the call name to the full package name. I.e. Emp_Mgmt.Dept_H{ire -> Emp_Mgmt_Dept_Hire
    /// </summary>
    /// <param name="originalName"> Original name in "Package.Element" </param>
    /// <param name="leftPart">Full package name without suffix -- i.e. *Test TEST.Emp_Mgmt TEST.Emp_Mgmt*.Dept.Hire</param>
    /// <returns>Transformed name</returns>
    private static ISqlName JoinElementNameWithPackageNameCall(ISqlName originalName, ISqlName leftPart, IAssessmentSourceCalculator? sourceCalculator = null)
    {
        ISqlName? implicitSchema = null;
        ISqlName packageName = leftPart;

        bool isSimpleName = leftPart is SqlSimpleName ||
                            leftPart is SqlSingleNameExpr;

        // Split in left part and right part
        if (NameManipulationUtils.IsQualifiedName(leftPart))
        {
            implicitSchema = NameManipulationUtils.GetLeftPart(leftPart);
            packageName = NameManipulationUtils.GetRightPart(leftPart);
        }

        ISqlName rightPart = NameManipulationUtils.GetRightPart(originalName);

        var newName = FixPackageName(NameManipulationUtils.JoinNames(packageName, rightPart), sourceCalculator);

        // A schema is kept only when the left part is schema.package. A bare package, or a left
        // part with more than two dotted segments, returns only the merged name. For example,
        // TEST.EMP_MGMT with HIRE gives TEST.EMP_MGMT_HIRE, and EMP_MGMT with HIRE gives
        // EMP_MGMT_HIRE.
        return isSimpleName || leftPart.GetName(NameFormat.InUse).Split('.').Count() > 2
            ? newName
            : NameManipulationUtils.JoinNames(implicitSchema, newName);
    }

    /// <summary>
    /// Function that receives a name and returns it with an implicit hierarchical name inside of a package body, or just the name
    /// if it is not inside a package.
    /// </summary>
    /// <param name="originalName"> Original name to be transformed </param>
    /// <param name="ctx"> The Ora To Snow context of the assessment context </param>
    /// <param name="symbolResolver"> The IAnsiSymbolResolver instance </param>
    /// <param name="useCustomSchemaName"> Flag to only use custom schema name (By default set to true) </param>
    private static ISqlName GetCompleteSimpleNameInsidePackage(ISqlName originalName, IOraToSnowContext ctx, IAnsiSymbolResolver symbolResolver, bool useCustomSchemaName = true)
    {
        ISqlName newName = originalName;
        string schema = string.Empty;
        // A current implicit schema takes precedence over the custom schema. The custom schema is
        // used only when the flag allows it.
        if (!string.IsNullOrEmpty(ctx.CurrentImplicitSchema))
        {
            schema = ctx.CurrentImplicitSchema;
        }
        else if (!string.IsNullOrEmpty(ctx.CustomSchemaName) & useCustomSchemaName)
        {
            schema = ctx.CustomSchemaName;
        }

        ISqlName complexName = NameManipulationUtils.EmitName(ctx.GetImplicitHierarchyName(), originalName.GetType());
        ISqlName withPackageName = NameManipulationUtils.JoinNames(complexName, originalName);
        ISqlName? withPackageAndSchemaName = NameManipulationUtils.AddNameInTheLeftSide(originalName, schema);
        // The schema is put in front of the hierarchy name only when there is no current implicit
        // schema.
        ISqlName? withOutSchemaInComplex = string.IsNullOrEmpty(ctx.CurrentImplicitSchema)
            ? NameManipulationUtils.AddNameInTheLeftSide(complexName, schema)
            : complexName;
        ISqlName withSchemaAndPackage = NameManipulationUtils.JoinNames(withOutSchemaInComplex, originalName);

        // The candidates are tried in a fixed order and the first one found in the symbol table
        // wins. If none is found, the original name is returned.
        if (ElementSymbolExists(withPackageName, symbolResolver))
        {
            newName = withSchemaAndPackage;
        }
        else if (ElementSymbolExists(withSchemaAndPackage, symbolResolver))
        {
            newName = withSchemaAndPackage;
        }
        else if (ElementSymbolExists(withPackageAndSchemaName, symbolResolver))
        {
            newName = withPackageAndSchemaName;
        }
        else if (ElementSymbolExists(originalName, symbolResolver) && originalName is not SqlDotName)
        {
            // for routines
            newName = withPackageAndSchemaName;
        }

        return newName;
    }

    /// <summary>
    /// Function that receives a name and returns a qualified name if it is outside of a package body.
    /// </summary>
    /// <param name="originalName"> Original name to be transformed </param>
    /// <param name="ctx"> The Ora To Snow context of the assessment context</param>
    /// <param name="useCustomSchemaName"> Flag to only use custom schema name (By default set to true)</param>
    private static ISqlName GetCompleteSimpleNameOutsidePackage(ISqlName originalName, IOraToSnowContext ctx, bool useCustomSchemaName = true)
    {
        string schema = string.Empty;
        if (!string.IsNullOrEmpty(ctx.CurrentImplicitSchema))
        {
            schema = ctx.CurrentImplicitSchema;
        }
        else if (!string.IsNullOrEmpty(ctx.CustomSchemaName) & useCustomSchemaName)
        {
            schema = ctx.CustomSchemaName;
        }

        var newName = NameManipulationUtils.AddNameInTheLeftSide(originalName, schema);
        return newName;
    }

    /// <summary>
    /// Function that receives a qualified name and returns it with an implicit hierarchical name inside of a package body, or essentially the current element name if it is not inside a package.
    /// </summary>
    /// <param name="originalName"> Original name to be transformed </param>
    /// <param name="ctx"> The Ora To Snow context of the assessment context </param>
    /// <param name="symbolResolver"> The IAnsiSymbolResolver instance </param>
    /// <param name="useCustomSchema"> Boolean flag to activate the use of custom schema in names (By default true)</param>
    private static ISqlName GetCompleteQualifiedName(ISqlName originalName, IOraToSnowContext ctx, IAnsiSymbolResolver symbolResolver, bool useCustomSchema = true)
    {
        ISqlName newName = originalName;

        ISqlName leftPart = NameManipulationUtils.GetLeftPart(originalName);
        ISqlName rightName = NameManipulationUtils.GetRightPart(originalName);
        string schema = string.Empty;

        if (!string.IsNullOrEmpty(ctx.CurrentImplicitSchema))
        {
            schema = ctx.CurrentImplicitSchema;
        }
        else if (!string.IsNullOrEmpty(ctx.CustomSchemaName) & useCustomSchema)
        {
            schema = ctx.CustomSchemaName;
        }

        // The lookup key carries the current implicit schema when one is set. The returned name
        // puts the chosen schema in front of the left part only.
        string withPackageSearchName = !string.IsNullOrEmpty(ctx.CurrentImplicitSchema)
            ? $"{ctx.CurrentImplicitSchema}.{originalName.GetName(NameFormat.InUse)}"
            : originalName.GetName(NameFormat.InUse);
        ISqlName withPackageAndSchemaName = NameManipulationUtils.JoinNames(NameManipulationUtils.AddNameInTheLeftSide(leftPart, schema), rightName);

        // The name is rewritten only when a DDL symbol or a routine signature matches. Otherwise
        // the original qualified name is returned.
        if (symbolResolver.GetSymbol<IDdlSymbol>(withPackageSearchName) is not null ||
            symbolResolver.IsObjectWithSignatureName(withPackageSearchName))
        {
            // for routines
            newName = withPackageAndSchemaName;
        }

        return newName;
    }
}
