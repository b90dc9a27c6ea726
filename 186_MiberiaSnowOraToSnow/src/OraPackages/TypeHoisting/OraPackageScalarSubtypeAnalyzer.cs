/*
 * Decides whether an Oracle package-level scalar subtype can become a Snowflake user-defined type,
 * then resolves type references back to those subtypes and builds schema-qualified UDT names and
 * data types for them. ClassifySubtype produces facts whose Kind is ScalarSubtype with an encoded
 * element domain, or None. Later lookups read only facts already attached to subtype definitions
 * through OraDecorations, so a subtype is found as hoisted only after its facts are stored for the
 * item. Name matching throughout tries the raw AsIs name, the Casanova name, the package-qualified
 * form and the last dotted segment, usually comparing without regard to case. When the item index
 * finds no match, reference checks fall back to symbol-table lookups.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SymbolType = Miberia.AnsiSql.SymbolTable.SqlSymbolType;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

/// <summary>
/// Analyzes Oracle package-level scalar subtypes (e.g. TYPE id_t IS NUMBER) and classifies
/// whether they can be replaced by a checked Snowflake UDT.
/// </summary>
public static class OraPackageScalarSubtypeAnalyzer
{
    /// <summary>
    /// Both factories are read from their shared Instance on each access; no state is held in this
    /// class.
    /// </summary>
    private static SqlEmit SqlFactory => global::Miberia.AnsiSql.AST.SqlEmit.Instance;
    private static SfEmit SfFactory => global::Miberia.SnowFlake.Sql.Ast.SfEmit.Instance;

    /// <summary>
    /// Classifies a package subtype definition. Returns <see cref="OraPackageTypeHoistKind.None"/> when the
    /// declaration must stay inline and untouched (collections, records, refcursors, unresolved bases, etc.).
    /// </summary>
    public static OraPackageTypeHoistFacts ClassifySubtype(
        OraPlSubtypeDefinition subtype,
        IReadOnlyDictionary<string, OraPlSubtypeDefinition> packageSubtypes,
        IAnsiSymbolResolver symbolResolver)
    {
        // One facts object with Kind None serves as the result of every early exit below; callers
        // should read a None kind as "leave the declaration inline".
        OraPackageTypeHoistFacts facts = new()
        {
            Kind = OraPackageTypeHoistKind.None
        };

        // A name holding a double quote is rejected before any symbol lookup.
        if (IsQuoted(subtype.TypeName))
        {
            return facts;
        }

        string typeNameKey = subtype.TypeName.GetName(NameFormat.AsIs);
        Miberia.Common.SymbolTable.Interfaces.ISymbol? existing =
            symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(typeNameKey));

        // A subtype symbol backed by a row-type access is record shaped and cannot map to a scalar
        // UDT.
        if (existing is ISubtypeSymbol recordSubtypeSymbol
            && recordSubtypeSymbol.AccessKind is OraRowTypeAccessSymbol)
        {
            return facts;
        }

        // Subtypes known to the symbol table as %TYPE-style references resolve through the element
        // they point at. Only this declaration's own NOT NULL counts here, unlike the chained path
        // at the end.
        if (existing is ISubtypeSymbol { AccessKind: OraTypeAccessSymbol typeAccessSymbol })
        {
            if (!TryGetScalarTypeAttribute(typeAccessSymbol.ReferenceElement, symbolResolver, out SqlTypeAttribute? scalarAttribute))
            {
                return facts;
            }

            OraPackageTypeDomain referenceDomain = OraPackageTypeDomain.ClassifyScalarSubtype(
                scalarAttribute!,
                IsNotNull(subtype));

            if (!referenceDomain.IsSupported)
            {
                return facts;
            }

            return BuildFacts(referenceDomain);
        }

        // The AST form handles %TYPE and %ROWTYPE written directly in the declaration: Record is
        // rejected, and any keyword other than Type is rejected too.
        if (subtype.DataType is OraPlTypeAttributeAccess taAccess)
        {
            if (taAccess.Keyword.Kind == Miberia.Ora.Sql.Ast.Keyword.Record)
            {
                return facts;
            }

            if (taAccess.Keyword.Kind != Miberia.Ora.Sql.Ast.Keyword.Type)
            {
                return facts;
            }

            if (!TryGetScalarTypeAttribute(taAccess.Name.GetName(NameFormat.AsIs), symbolResolver, out SqlTypeAttribute? taScalarAttribute))
            {
                return facts;
            }

            OraPackageTypeDomain taDomain = OraPackageTypeDomain.ClassifyScalarSubtype(
                taScalarAttribute!,
                IsNotNull(subtype));

            if (!taDomain.IsSupported)
            {
                return facts;
            }

            return BuildFacts(taDomain);
        }

        // Remaining declarations are followed through any chain of package subtypes to a concrete
        // base type; NOT NULL from any link applies to the result.
        if (!TryResolveTerminalBase(subtype, packageSubtypes, out SqlTypeAttribute? baseAttribute, out bool baseNotNull))
        {
            return facts;
        }

        OraPackageTypeDomain domain = OraPackageTypeDomain.ClassifyScalarSubtype(baseAttribute!, baseNotNull);
        if (!domain.IsSupported)
        {
            return facts;
        }

        return BuildFacts(domain);
    }

    /// <summary>
    /// Resolves a package-qualified subtype name to a hoisted scalar subtype declaration.
    /// </summary>
    public static bool TryResolveHoistedSubtype(
        string typeName,
        OraToSnowContext ctx,
        [NotNullWhen(true)] out OraPlSubtypeDefinition? subtypeDefinition,
        [NotNullWhen(true)] out OraPackageTypeHoistFacts? facts)
    {
        subtypeDefinition = null;
        facts = null;

        // A null or empty name fails before any parent lookup is done.
        if (string.IsNullOrEmpty(typeName))
        {
            return false;
        }

        // The search root is the last compound yielded by GetParents; when none is yielded there
        // is nothing to search and the result is false.
        Compound? parent = null;
        foreach (Compound p in ctx.GetParents())
        {
            parent = p;
        }

        if (parent == null)
        {
            return false;
        }

        return TryResolveHoistedSubtypeFromItem(typeName, parent, ctx.ItemInstance, out subtypeDefinition, out facts);
    }

    /// <summary>
    /// Same as <see cref="TryResolveHoistedSubtype"/> but searches an explicit AST root.
    /// </summary>
    private static bool TryResolveHoistedSubtypeFromItem(
        string typeName,
        ICompound searchRoot,
        IDecorable item,
        [NotNullWhen(true)] out OraPlSubtypeDefinition? subtypeDefinition,
        [NotNullWhen(true)] out OraPackageTypeHoistFacts? facts)
    {
        subtypeDefinition = null;
        facts = null;

        // For "PKG_TYPES.ID_T" this gives "ID_T"; an undotted name stays whole.
        string lastSegment = LastNameSegment(typeName);

        foreach (OraPlSubtypeDefinition candidate in OraPackageTypeItemIndex.GetSubtypes(item, (Compound)searchRoot))
        {
            // A candidate matches when its Casanova name equals the last segment, or its AsIs name
            // equals the full requested name, with neither comparison case sensitive.
            if (!string.Equals(candidate.TypeName.GetName(NameFormat.Casanova), lastSegment,
                  System.StringComparison.OrdinalIgnoreCase)
                && !string.Equals(candidate.TypeName.GetName(NameFormat.AsIs), typeName,
                  System.StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // Only facts already attached to the candidate for this item are used; candidates with
            // no facts or a None kind are skipped, and the first hoisted match wins.
            OraPackageTypeHoistFacts? candidateFacts = OraDecorations.GetPackageTypeHoistFacts(candidate, item);
            if (candidateFacts == null || candidateFacts.Kind != OraPackageTypeHoistKind.ScalarSubtype)
            {
                continue;
            }

            subtypeDefinition = candidate;
            facts = candidateFacts;
            return true;
        }

        return false;
    }

    /// <inheritdoc cref="TryResolveHoistedSubtypeFromItem(string, ICompound, IDecorable, out OraPlSubtypeDefinition?, out OraPackageTypeHoistFacts?)"/>
    private static bool TryResolveHoistedSubtypeFromItem(
        string typeName,
        ICompound searchRoot,
        IDecorable item,
        [NotNullWhen(true)] out OraPackageTypeHoistFacts? facts)
    {
        // Convenience form for callers that need only the facts, not the definition.
        return TryResolveHoistedSubtypeFromItem(typeName, searchRoot, item, out _, out facts);
    }

    /// <summary>
    /// Builds the schema-qualified UDT name (e.g. PKG_TYPES.ID_T) for DDL and reference SQL.
    /// </summary>
    public static SqlName SchemaQualifiedUdtName(OraPlSubtypeDefinition subtype, string packageSchemaName)
    {
        // The result is a two-part name: schema identifier, then the subtype's Casanova name.
        string localName = subtype.TypeName.GetName(NameFormat.Casanova);
        return SqlFactory.DotName(
            SqlFactory.SimpleName(SqlFactory.Ident(packageSchemaName)),
            SqlFactory.SimpleName(SqlFactory.Ident(localName)));
    }

    /// <summary>
    /// Resolves the package that declares <paramref name="subtype"/> within the current item.
    /// </summary>
    public static bool TryGetDefiningPackageName(
        OraPlSubtypeDefinition subtype,
        OraToSnowContext ctx,
        out string packageName)
    {
        // The out value stays empty on failure, so callers may test it without checking the
        // return.
        packageName = string.Empty;

        // The parent is chosen the same way as in TryResolveHoistedSubtype.
        Compound? parent = null;
        foreach (Compound p in ctx.GetParents())
        {
            parent = p;
        }

        if (parent == null)
        {
            return false;
        }

        // A null owner becomes an empty string, which makes the method return false.
        packageName = OraPackageTypeItemIndex.GetSubtypeOwnerPackage(ctx.ItemInstance, parent, subtype) ?? string.Empty;
        return !string.IsNullOrEmpty(packageName);
    }

    /// <summary>
    /// True when the reference is qualified with a different package than the current compilation target.
    /// </summary>
    public static bool IsCrossPackageQualifiedReference(SqlUserDefinedType udt, OraToSnowContext ctx)
    {
        string typeName = udt.TypeName.GetName(NameFormat.AsIs);
        int lastDot = typeName.LastIndexOf('.');
        // A result of -1 means unqualified; 0 means a leading dot with an empty qualifier. In both
        // cases the reference is treated as not cross-package.
        if (lastDot <= 0)
        {
            return false;
        }

        // For "PKG_A.ID_T" the qualifier is "PKG_A"; for "SCH.PKG_A.ID_T" it is "SCH.PKG_A".
        string qualifier = typeName.Substring(0, lastDot);
        string? currentPackage = ctx.GetImplicitHierarchyName();
        // With no current package name, any qualified reference counts as cross-package.
        if (string.IsNullOrEmpty(currentPackage))
        {
            return true;
        }

        if (string.Equals(qualifier, currentPackage, System.StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // The last segments are compared so that "SCH.PKG_A" against a current name of "PKG_A" is
        // the same package and gives false.
        return !string.Equals(LastNameSegment(qualifier), LastNameSegment(currentPackage!), System.StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Resolves the schema for <paramref name="subtype"/> from a qualified reference on <paramref name="udt"/>.
    /// Cross-package references use the defining package; same-package and unqualified references use the
    /// current compilation target.
    /// </summary>
    public static SqlName SchemaQualifiedUdtNameForReference(
        SqlUserDefinedType udt,
        OraPlSubtypeDefinition subtype,
        OraToSnowContext ctx,
        IdentifierConverter identifierConverter)
    {
        // The defining package is looked up only for cross-package references, because && stops
        // early. Otherwise the current hierarchy name is used even when it is null, and it goes
        // straight to FixPackageName.
        string? schemaPackage =
            IsCrossPackageQualifiedReference(udt, ctx)
            && TryGetDefiningPackageName(subtype, ctx, out string definingPackage)
                ? definingPackage
                : ctx.GetImplicitHierarchyName();

        string schemaName = OraPackageVariablesTransformationUtils.FixPackageName(
            identifierConverter,
            schemaPackage);

        return SchemaQualifiedUdtName(subtype, schemaName);
    }

    /// <summary>
    /// True when a supported Snowflake UDT can be substituted for the subtype branch.
    /// </summary>
    public static bool TryGetHoistedUdtSqlDataType(
        SqlUserDefinedType udt,
        string packageName,
        OraToSnowContext ctx,
        IdentifierConverter identifierConverter,
        [NotNullWhen(true)] out SqlDataType? udtType,
        out OraPackageTypeDomain domain)
    {
        udtType = null;
        // Callers get an Unsupported domain, not an uninitialized one, on every false return.
        domain = new OraPackageTypeDomain(OraPackageTypeDomainKind.Unsupported, 0, false, 0);

        if (!TryResolveHoistedSubtypeFromUdt(udt, packageName, ctx, out OraPlSubtypeDefinition? subtypeDefinition, out OraPackageTypeHoistFacts? facts))
        {
            return false;
        }

        // The domain is decoded from the ElementDomain that BuildFacts encoded; an undecodable or
        // unsupported domain yields no UDT.
        if (!facts.TryGetElementDomain(out domain) || !domain.IsSupported)
        {
            return false;
        }

        // The schema comes from the packageName argument, not from the package that actually
        // declares the subtype.
        string schemaName = OraPackageVariablesTransformationUtils.FixPackageName(identifierConverter, packageName);
        SqlName udtName = SchemaQualifiedUdtName(subtypeDefinition, schemaName);
        udtType = SqlFactory.UserDefinedType(udtName);
        return true;
    }

    /// <summary>
    /// Resolves the declaring package and subtype definition from an Oracle type reference.
    /// </summary>
    public static bool TryResolveHoistedSubtypeFromUdt(
        SqlUserDefinedType udt,
        string packageName,
        OraToSnowContext ctx,
        [NotNullWhen(true)] out OraPlSubtypeDefinition? subtypeDefinition,
        [NotNullWhen(true)] out OraPackageTypeHoistFacts? facts)
    {
        subtypeDefinition = null;
        facts = null;

        // Three attempts are made, each resetting the outputs: the name as written, the Casanova
        // name alone, then that name qualified with packageName. For an unqualified "ID_T" in
        // package "PKG", the last try is "PKG.ID_T".
        string qualifiedName = udt.TypeName.GetName(NameFormat.AsIs);
        if (TryResolveHoistedSubtype(qualifiedName, ctx, out subtypeDefinition, out facts))
        {
            return true;
        }

        string localName = udt.TypeName.GetName(NameFormat.Casanova);
        if (TryResolveHoistedSubtype(localName, ctx, out subtypeDefinition, out facts))
        {
            return true;
        }

        return TryResolveHoistedSubtype(packageName + "." + localName, ctx, out subtypeDefinition, out facts);
    }

    /// <summary>
    /// True when a routine declares user-defined return UDT bindings resolved to a hoisted package subtype.
    /// </summary>
    public static bool TryGetHoistedReturnUdtSqlDataType(
        OraPlFunctionDefinition function,
        OraToSnowContext ctx,
        IdentifierConverter identifierConverter,
        [NotNullWhen(true)] out SqlDataType? udtType)
    {
        udtType = null;
        // Three return shapes are checked in turn: a direct UDT data type, a %TYPE reference to a
        // UDT, and a data-type attribute wrapping a UDT. Each uses the current hierarchy name as
        // the package.
        SqlReturnsType? returnsType = function.GetHeading().ReturnClause.ReturnsType;

        if (returnsType is SqlReturnsDataType { DataType: SqlUserDefinedType directUdt }
            && TryGetHoistedUdtSqlDataType(
                directUdt,
                ctx.GetImplicitHierarchyName()!,
                ctx,
                identifierConverter,
                out udtType,
                out _))
        {
            return true;
        }

        // Any return type that is neither a direct data type nor a return-type attribute has no
        // UDT to substitute.
        if (returnsType is not OraPlReturnTypeAttribute attribute)
        {
            return false;
        }

        if (attribute.Type is OraPlDataTypeAttributeRef refAttribute
            && refAttribute.DataType is SqlUserDefinedType refUdt
            && TryGetHoistedUdtSqlDataType(
                refUdt,
                ctx.GetImplicitHierarchyName()!,
                ctx,
                identifierConverter,
                out udtType,
                out _))
        {
            return true;
        }

        if (attribute.Type is SqlDataTypeAttribute dataAttribute
            && dataAttribute.DataType is SqlUserDefinedType dataUdt
            && TryGetHoistedUdtSqlDataType(
                dataUdt,
                ctx.GetImplicitHierarchyName()!,
                ctx,
                identifierConverter,
                out udtType,
                out _))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True when the item declares at least one package-level scalar subtype that can be hoisted.
    /// </summary>
    public static bool ItemDeclaresHoistedScalarSubtype(ICompound item, IDecorable instance)
    {
        // This is true as soon as one subtype carries ScalarSubtype facts; item and instance must
        // describe the same item for the decoration lookup to find anything.
        foreach (OraPlSubtypeDefinition subtype in OraPackageTypeItemIndex.GetSubtypes(instance, (Compound)item))
        {
            OraPackageTypeHoistFacts? facts = OraDecorations.GetPackageTypeHoistFacts(subtype, instance);
            if (facts != null && facts.Kind == OraPackageTypeHoistKind.ScalarSubtype)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when the routine references a package-local hoisted scalar subtype in its signature.
    /// </summary>
    public static bool RoutineReferencesHoistedScalarSubtype(
        ICompound routine,
        ICompound searchRoot,
        IDecorable item,
        string packageName,
        IAnsiSymbolResolver symbolResolver)
    {
        // The scan is passed to the item index as a deferred callback, so the index controls when,
        // or whether, MeasureRoutineReferences runs.
        return OraPackageTypeItemIndex.RoutineReferencesHoistedScalarSubtype(
            item,
            routine,
            () => MeasureRoutineReferences(routine, searchRoot, item, packageName, symbolResolver));
    }

    /// <summary>
    /// Checks each descendant compound of the routine and stops at the first one that refers to a
    /// hoisted scalar subtype.
    /// </summary>
    private static bool MeasureRoutineReferences(
        ICompound routine,
        ICompound searchRoot,
        IDecorable item,
        string packageName,
        IAnsiSymbolResolver symbolResolver)
    {
        foreach (Compound candidate in routine.DescendentCompounds(false))
        {
            if (ReferencesHoistedScalarSubtypeReference(
                    candidate,
                    searchRoot,
                    item,
                    packageName,
                    symbolResolver))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Case order matters: the typed attribute and declaration patterns are tried before the
    /// general ISqlName case. Every other name node is then tested as a possible package variable
    /// whose declared type is a hoisted subtype.
    /// </summary>
    private static bool ReferencesHoistedScalarSubtypeReference(
        ICompound candidate,
        ICompound searchRoot,
        IDecorable item,
        string packageName,
        IAnsiSymbolResolver symbolResolver)
    {
        switch (candidate)
        {
            case OraPlDataTypeAttributeRef attrRef
                when attrRef.DataType is SqlUserDefinedType udt:
                return ReferencesHoistedScalarSubtypeUdt(udt, searchRoot, item, packageName, symbolResolver);
            case OraPlReturnTypeAttribute returnAttr:
                return ReferencesHoistedScalarSubtypeReturnType(
                    returnAttr,
                    searchRoot,
                    item,
                    packageName,
                    symbolResolver);
            // A variable declaration is inspected only when its type is a %TYPE-style reference to
            // a UDT; plain declarations fall through to false.
            case OraPlVariableDeclaration variableDeclaration
                when variableDeclaration.DataType.Value is OraPlDataTypeAttributeRef refAttr
                     && refAttr.DataType is SqlUserDefinedType varUdt:
                return ReferencesHoistedScalarSubtypeUdt(varUdt, searchRoot, item, packageName, symbolResolver);
            case ISqlName sqlName:
                return ReferencesHoistedScalarSubtypePackageVariable(
                    sqlName,
                    packageName,
                    symbolResolver,
                    searchRoot,
                    item);
        }

        return false;
    }

    /// <summary>
    /// Looks the name up as a package variable, first qualified with packageName and then bare. It
    /// succeeds when a local variable's declared type resolves to a hoisted subtype in the item or
    /// to a non-row subtype symbol.
    /// </summary>
    private static bool ReferencesHoistedScalarSubtypePackageVariable(
        ISqlName name,
        string packageName,
        IAnsiSymbolResolver symbolResolver,
        ICompound searchRoot,
        IDecorable item)
    {
        string variableName = name.GetName(NameFormat.Casanova);
        if (string.IsNullOrEmpty(variableName))
        {
            return false;
        }

        foreach (string key in new[] { packageName + "." + variableName, variableName })
        {
            // Symbols that are not local variables, such as columns or routines, are skipped and
            // the next key is tried.
            if (symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(key))
                    is not ILocalVariableSymbol localVariable)
            {
                continue;
            }

            // A variable with no declared type name cannot refer to a subtype.
            string declaredTypeName = localVariable.Type.Name;
            if (string.IsNullOrEmpty(declaredTypeName))
            {
                continue;
            }

            if (TryResolveHoistedSubtypeFromItem(declaredTypeName, searchRoot, item, out _))
            {
                return true;
            }

            if (ReferencesPackageScalarSubtypeSymbol(declaredTypeName, packageName, symbolResolver))
            {
                return true;
            }
        }

        return false;
    }

    private static bool ReferencesHoistedScalarSubtypeReturnType(
        OraPlReturnTypeAttribute returnTypeAttribute,
        ICompound searchRoot,
        IDecorable item,
        string packageName,
        IAnsiSymbolResolver symbolResolver)
    {
        // Only UDTs inside the two attribute shapes are considered; any other return type yields
        // false.
        switch (returnTypeAttribute.Type)
        {
            case OraPlDataTypeAttributeRef { DataType: SqlUserDefinedType refUdt }:
                return ReferencesHoistedScalarSubtypeUdt(refUdt, searchRoot, item, packageName, symbolResolver);
            case SqlDataTypeAttribute { DataType: SqlUserDefinedType directUdt }:
                return ReferencesHoistedScalarSubtypeUdt(directUdt, searchRoot, item, packageName, symbolResolver);
            default:
                return false;
        }
    }

    private static bool ReferencesHoistedScalarSubtypeUdt(
        SqlUserDefinedType udt,
        ICompound searchRoot,
        IDecorable item,
        string packageName,
        IAnsiSymbolResolver symbolResolver)
    {
        // The raw AsIs name is tried first and the Casanova name second, each through the full
        // name-resolution chain.
        string qualifiedName = udt.TypeName.GetName(NameFormat.AsIs);
        if (TryResolveHoistedScalarSubtypeName(qualifiedName, searchRoot, item, packageName, symbolResolver))
        {
            return true;
        }

        string localName = udt.TypeName.GetName(NameFormat.Casanova);
        return TryResolveHoistedScalarSubtypeName(localName, searchRoot, item, packageName, symbolResolver);
    }

    /// <summary>
    /// Three item-index lookups are tried in order: the name as given, its last segment, and that
    /// segment qualified with packageName. The symbol table is then checked as a last resort.
    /// </summary>
    private static bool TryResolveHoistedScalarSubtypeName(
        string typeName,
        ICompound searchRoot,
        IDecorable item,
        string packageName,
        IAnsiSymbolResolver symbolResolver)
    {
        if (TryResolveHoistedSubtypeFromItem(
                typeName,
                searchRoot,
                item,
                out OraPackageTypeHoistFacts? facts)
            && facts.Kind == OraPackageTypeHoistKind.ScalarSubtype)
        {
            return true;
        }

        string localName = LastNameSegment(typeName);
        if (TryResolveHoistedSubtypeFromItem(
                localName,
                searchRoot,
                item,
                out facts)
            && facts.Kind == OraPackageTypeHoistKind.ScalarSubtype)
        {
            return true;
        }

        if (TryResolveHoistedSubtypeFromItem(
                packageName + "." + localName,
                searchRoot,
                item,
                out facts)
            && facts.Kind == OraPackageTypeHoistKind.ScalarSubtype)
        {
            return true;
        }

        return ReferencesPackageScalarSubtypeSymbol(typeName, packageName, symbolResolver);
    }

    /// <summary>
    /// This fallback accepts any subtype symbol not backed by a row type; unlike the item-index
    /// lookups, it does not check the subtype's hoist facts.
    /// </summary>
    private static bool ReferencesPackageScalarSubtypeSymbol(
        string typeName,
        string packageName,
        IAnsiSymbolResolver symbolResolver)
    {
        string localName = LastNameSegment(typeName);

        // For typeName "PKG.ID_T" in package "PKG" the keys are "PKG.ID_T", "PKG.ID_T" and "ID_T";
        // the first matching key ends the search.
        foreach (string key in new[] { typeName, packageName + "." + localName, localName })
        {
            if (symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(key))
                    is ISubtypeSymbol subtypeSymbol
                && subtypeSymbol.AccessKind is not OraRowTypeAccessSymbol)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The domain is stored in encoded form; TryGetElementDomain later decodes it back.
    /// </summary>
    private static OraPackageTypeHoistFacts BuildFacts(OraPackageTypeDomain domain)
    {
        return new OraPackageTypeHoistFacts
        {
            Kind = OraPackageTypeHoistKind.ScalarSubtype,
            ElementDomain = domain.Encode()
        };
    }

    /// <summary>
    /// Walks the subtype's base chain through packageSubtypes until a non-UDT data type is reached.
    /// It fails on a cycle, on a base not found in the dictionary, or on a link whose type is not a
    /// plain data-type attribute.
    /// </summary>
    private static bool TryResolveTerminalBase(
        OraPlSubtypeDefinition subtype,
        IReadOnlyDictionary<string, OraPlSubtypeDefinition> packageSubtypes,
        out SqlTypeAttribute? terminalAttribute,
        out bool notNull)
    {
        terminalAttribute = null;
        notNull = IsNotNull(subtype);
        // Visited names are compared without regard to case, so a chain that loops back as "id_t"
        // versus "ID_T" is still caught as a cycle.
        HashSet<string> visited = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

        OraPlSubtypeDefinition current = subtype;
        while (true)
        {
            string currentName = current.TypeName.GetName(NameFormat.Casanova);
            if (!visited.Add(currentName))
            {
                return false;
            }

            // NOT NULL accumulates: for SUBTYPE a IS b and SUBTYPE b IS NUMBER(10,2) NOT NULL, the
            // terminal NUMBER(10,2) is reported as not null.
            notNull = notNull || IsNotNull(current);

            if (current.DataType is not SqlDataTypeAttribute dataAttribute)
            {
                return false;
            }

            // A UDT base is looked up by Casanova name, and the loop continues from that
            // definition; how keys are compared depends on the dictionary passed in.
            if (dataAttribute.DataType is SqlUserDefinedType baseUdt)
            {
                string baseName = baseUdt.TypeName.GetName(NameFormat.Casanova);
                if (!packageSubtypes.TryGetValue(baseName, out OraPlSubtypeDefinition? baseSubtype))
                {
                    return false;
                }

                current = baseSubtype;
                continue;
            }

            terminalAttribute = dataAttribute;
            return true;
        }
    }

    /// <summary>
    /// Turns the element referenced by a %TYPE-style subtype into a scalar data-type attribute. It
    /// fails for empty names, record types, row-type subtypes, symbols with no concrete
    /// SqlSymbolType, and types BuildDataTypeFromSymbolType cannot map.
    /// </summary>
    private static bool TryGetScalarTypeAttribute(
        string referenceElement,
        IAnsiSymbolResolver symbolResolver,
        out SqlTypeAttribute? typeAttribute)
    {
        typeAttribute = null;
        if (string.IsNullOrEmpty(referenceElement))
        {
            return false;
        }

        // The name is looked up as given first, then upper-cased, so a lower-case reference can
        // still find a symbol stored in upper case.
        Miberia.Common.SymbolTable.Interfaces.ISymbol? columnSymbol =
            symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(referenceElement))
            ?? symbolResolver.GetSymbol(
                SqlSymbolKeyFactory.Instance.CreateKey(referenceElement.ToUpperInvariant()));

        if (columnSymbol is IOraRecordCustomTypeSymbol)
        {
            return false;
        }

        // A column contributes its declared type. A local-scope symbol that is itself a type is
        // used directly, as is any other symbol type; anything else gives null.
        ISqlSymbolType? resolvedType = columnSymbol switch
        {
            Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol cs => cs.Type,
            Miberia.AnsiSql.SymbolTable.Interfaces.ILocalScopeSymbol ls when ls is ISqlSymbolType lst => lst,
            ISqlSymbolType st => st,
            _ => null
        };

        if (resolvedType is ISubtypeSymbol { AccessKind: OraRowTypeAccessSymbol })
        {
            return false;
        }

        if (resolvedType is not SymbolType symbolType)
        {
            return false;
        }

        SqlDataType? dataType = BuildDataTypeFromSymbolType(symbolType);
        if (dataType == null)
        {
            return false;
        }

        typeAttribute = SqlFactory.DataTypeAttribute(dataType);
        return true;
    }

    private static SqlDataType? BuildDataTypeFromSymbolType(SymbolType symbolType)
    {
        Miberia.AnsiSql.SymbolTable.SqlSymbolTypeSize? size = symbolType.Size;
        // A type is accepted only when both precision and scale are known, or when its name is one
        // of the five mapped aliases.
        if ((size == null || !size.HasPrecision || !size.HasScale) && !IsMappedTypeAlias(symbolType.Name))
        {
            return null;
        }

        // When precision and scale are both present the result is always NUMBER(p,s), whatever the
        // Oracle name; for example, scale 2 on precision 10 becomes NUMBER(10,2).
        if (size != null && size.HasPrecision)
        {
            if (size.HasScale)
            {
                return SfFactory.NumberType(
                    SqlFactory.DataTypeSize(SqlFactory.LiteralPrecision(size.Precision!), true, SqlFactory.LiteralPrecision(size.Scale!)));
            }

            // Precision without scale keeps the alias, so VARCHAR2 with precision 30 becomes the
            // Varchar alias sized 30.
            return SqlFactory.SimpleDataType(
                SqlFactory.TypeAliasKeyword(ParseTypeAlias(symbolType.Name)),
                SqlFactory.DataTypeSize(SqlFactory.LiteralPrecision(size.Precision!)));
        }

        // A mapped name with no precision becomes the bare alias, such as DATE.
        return SqlFactory.SimpleDataType(
            SqlFactory.TypeAliasKeyword(ParseTypeAlias(symbolType.Name)));
    }

    private static SqlTypeAlias ParseTypeAlias(string typeName)
    {
        // Comparison ignores case; any name outside the listed five maps to NUMBER.
        return typeName.ToUpperInvariant() switch
        {
            "NUMBER" => SqlTypeAlias.NUMBER,
            "INTEGER" => SqlTypeAlias.INTEGER,
            "VARCHAR2" => SqlTypeAlias.Varchar,
            "CHAR" => SqlTypeAlias.CHAR,
            "DATE" => SqlTypeAlias.DATE,
            _ => SqlTypeAlias.NUMBER
        };
    }

    private static bool IsMappedTypeAlias(string typeName)
    {
        // This must list the same names that ParseTypeAlias maps explicitly.
        return typeName.ToUpperInvariant() is "NUMBER" or "INTEGER" or "VARCHAR2" or "CHAR" or "DATE";
    }

    private static bool IsNotNull(OraPlSubtypeDefinition subtype)
    {
        // NOT NULL is detected by both the NOT and the NULL tokens being present on the
        // declaration.
        return subtype.Not.HasValue && subtype.Null.HasValue;
    }

    private static bool IsQuoted(ISqlName? name)
    {
        // Any double quote anywhere in the raw name counts as quoted; a null name does not.
        return name != null && name.GetName(NameFormat.AsIs).Contains('"', System.StringComparison.Ordinal);
    }

    private static string LastNameSegment(string name)
    {
        // "A.B.C" gives "C", a name with no dot comes back whole, and a trailing dot gives an
        // empty string.
        int lastDot = name.LastIndexOf('.');
        return lastDot >= 0 ? name.Substring(lastDot + 1) : name;
    }
}
