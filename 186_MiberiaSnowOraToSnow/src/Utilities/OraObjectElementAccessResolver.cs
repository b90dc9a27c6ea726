using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

namespace Miberia.Snow.OraToSnow.Utilities;

/// <summary>
/// One admitted object-type element read.
/// The element access supplies the closed Oracle subscript,
/// and the declared attribute supplies its complete key path.
/// </summary>
/// <param name="ElementAccess">Collection element access owning the admitted subscript.</param>
/// <param name="CollectionName">Declared collection name.</param>
/// <param name="AttributeKeyLiterals">Exact object keys from the referenced attribute to the accessed attribute.</param>
/// <param name="LeafScalarType">Transformed type of the accessed scalar attribute.</param>
public sealed record OraObjectElementAttributeAccess(
    SqlFunctionExpr ElementAccess,
    string CollectionName,
    IReadOnlyList<string> AttributeKeyLiterals,
    SqlDataType LeafScalarType);

/// <summary>
/// Owns admission of Oracle object-type element reads.
/// </summary>
[Export]
public class OraObjectElementAccessResolver
{
    private readonly OraTypeEvolutionRegistry typeEvolutionRegistry;
    private readonly ISqlDataTypeMapper dataTypeMapper;

    [ImportingConstructor]
    public OraObjectElementAccessResolver(
        OraTypeEvolutionRegistry typeEvolutionRegistry,
        [Import("Ora->Snow")] ISqlDataTypeMapper dataTypeMapper)
    {
        this.typeEvolutionRegistry = typeEvolutionRegistry;
        this.dataTypeMapper = dataTypeMapper;
    }

    /// <summary>
    /// Accepts col(i).attr... only when col is a plain name of a VARRAY or nested-table variable
    /// whose element type is a structured object type rather than a record.
    /// </summary>
    public static bool TryGetStructuredElementAttributeShape(
        SqlExpr targetExpr,
        IAnsiSymbolResolver symbolResolver,
        [NotNullWhen(true)] out SqlFunctionExpr? elementAccess,
        out string collectionName,
        out IReadOnlyList<string> attributeNames)
    {
        elementAccess = null;
        collectionName = string.Empty;
        attributeNames = [];

        if (!TryUnwindAttributeChain(targetExpr, out var owner, out var chainNames))
            return false;

        // A subscript must be exactly one argument; col() or col(i, j) is not an element access.
        if (owner.ArgumentList.Arguments.Count != 1)
            return false;

        SqlExpr functionHost = OraCollectionHelper.UnwrapHostName(owner.Name);
        // Qualified hosts such as pkg.col are refused; only a bare collection name is accepted.
        if (functionHost is not SqlSingleNameExpr)
            return false;

        if (!OraCollectionHelper.TryGetCollectionVariableCategory(owner.Name, symbolResolver, out var collectionName2, out OraCustomTypeUsageTransformationUtils.CustomTypeCategory category)
            || category is not (OraCustomTypeUsageTransformationUtils.CustomTypeCategory.VARRAY or OraCustomTypeUsageTransformationUtils.CustomTypeCategory.NESTEDTABLE))
        {
            return false;
        }

        // Record collections are handled elsewhere, so a collection with record field names is
        // refused here even if the remaining checks would pass.
        if (OraCollectionHelper.TryGetRecordCollectionFieldNames(symbolResolver, collectionName2, out _))
            return false;

        if (!OraCollectionHelper.TryGetStructuredCollectionElementTypeName(symbolResolver, collectionName2, out _))
            return false;

        elementAccess = owner;
        collectionName = collectionName2;
        attributeNames = chainNames;
        return true;
    }

    /// <summary>
    /// Finds the element access that owns an attribute chain without restricting the chain shape.
    /// </summary>
    public static bool TryGetElementAccessOwner(
        SqlExpr targetExpr,
        [NotNullWhen(true)] out SqlFunctionExpr? elementAccess)
        => TryUnwindAttributeChain(targetExpr, out elementAccess, out _);

    /// <summary>
    /// Admits the outermost member access as one object-element attribute read.
    /// The declared attribute path supplies the leaf type and its object keys.
    /// </summary>
    public bool TryResolveAttributeRead(
        SqlMemberAccessExpr node,
        OraToSnowContext ctx,
        [NotNullWhen(true)] out OraObjectElementAttributeAccess? access)
    {
        access = null;

        if (!TryGetStructuredElementAttributeShape(node, ctx.SymbolResolver, out var elementAccess, out var collectionName, out var attributeNames))
            return false;

        // The shape and key path are both checked, but a read is admitted only when the subscript
        // is also proven to be an integer index.
        if (!IsAdmittedSubscript(elementAccess, collectionName, ctx))
            return false;

        if (!TryAdmitAttributeKeyPath(collectionName, attributeNames, ctx, out var keyLiterals, out var leafType, out _))
            return false;

        access = new OraObjectElementAttributeAccess(elementAccess, collectionName, keyLiterals, leafType);
        return true;
    }

    /// <summary>
    /// Recognizes an attribute shape with an admitted key path
    /// whose element access the subscript rule refuses.
    /// </summary>
    public bool IsRefusedForUnprovenSubscript(SqlMemberAccessExpr node, OraToSnowContext ctx)
    {
        // This is the complement of TryResolveAttributeRead: the shape and key path pass and only
        // the subscript proof fails, so the caller can tell that refusal apart from an unsupported
        // shape.
        if (!TryGetStructuredElementAttributeShape(node, ctx.SymbolResolver, out var elementAccess, out var collectionName, out var attributeNames))
            return false;

        if (IsAdmittedSubscript(elementAccess, collectionName, ctx))
            return false;

        return TryAdmitAttributeKeyPath(collectionName, attributeNames, ctx, out _, out _, out _);
    }

    /// <summary>
    /// Admits only a single-argument subscript that is proven to address an integer index of the collection.
    /// </summary>
    public static bool IsAdmittedSubscript(SqlFunctionExpr elementAccess, string collectionName, OraToSnowContext ctx)
    {
        // The pattern requires exactly one argument that carries an expression; any other argument
        // list is refused.
        if (elementAccess.ArgumentList.Arguments is [SqlArgument { Expr: { } indexExpr }])
        {
            return OraCollectionSubscriptAdmission.IsAddressedIntegerProven(
                indexExpr,
                collectionName,
                ctx.SymbolResolver);
        }

        return false;
    }

    /// <summary>
    /// Checks whether a parent node is a member access that resolves as an admitted attribute read.
    /// </summary>
    public bool IsAdmittedAttributeReadOwner(object? parent, OraToSnowContext ctx)
        => parent is SqlMemberAccessExpr node && TryResolveAttributeRead(node, ctx, out _);

    /// <summary>
    /// Resolves the declared object keys along the attribute chain, shared by a direct read and an assignment target.
    /// Intermediate attributes must be object types; a scalar leaf carries its transformed type and store domain.
    /// </summary>
    public bool TryAdmitAttributeKeyPath(
        string collectionName,
        IReadOnlyList<string> attributeNames,
        OraToSnowContext ctx,
        [NotNullWhen(true)] out List<string>? declaredKeyLiterals,
        out SqlDataType leafScalarType,
        out OraPackageTypeDomain leafStoreDomain)
    {
        declaredKeyLiterals = null;
        leafScalarType = null!;
        // Classifying null gives the default domain, which stays in place whenever the leaf has
        // column options or no scalar leaf is reached.
        leafStoreDomain = OraPackageTypeDomain.ClassifyDataType(null, false);
        if (attributeNames.Count == 0
            || !OraCollectionHelper.TryGetStructuredCollectionElementTypeName(ctx.SymbolResolver, collectionName, out var recordTypeName))
        {
            return false;
        }

        var keyLiterals = new List<string>(attributeNames.Count);
        var currentTypeName = recordTypeName;
        for (int index = 0; index < attributeNames.Count; index++)
        {
            if (!TryGetDescribableAttributes(currentTypeName, out var attributes))
                return false;

            string accessedKey = OraCollectionHelper.RecordObjectKeyLiteral(attributeNames[index]);
            // Attribute names and declared column names are both normalized through the same key
            // literal, so a match does not depend on quoting or case.
            var attribute = attributes.FirstOrDefault(attribute =>
                string.Equals(
                    OraCollectionHelper.RecordObjectKeyLiteral(attribute.ColumnName.GetName(NameFormat.LongFormUpper)),
                    accessedKey,
                    StringComparison.Ordinal));
            if (attribute is null)
                return false;

            // Single quotes are doubled so the key can be embedded in a SQL string literal; a key
            // a'b becomes a''b.
            keyLiterals.Add(OraRecordsUtils
                .GetStructuredObjectFieldKey(attribute.ColumnName.GetName(NameFormat.LongFormUpper))
                .Replace("'", "''", StringComparison.Ordinal));

            var isLeafAttribute = index == attributeNames.Count - 1;
            // An attribute without a declared type cannot be classified, so the whole path is
            // refused.
            if (!attribute.ColumnType.HasValue)
                return false;

            SqlDataType attributeType = attribute.ColumnType.Value;

            if (attributeType is SqlUserDefinedType nestedTypeUse)
            {
                // Oracle's Y.MEMBER.ATTR means Y.MEMBER is an object owner,
                // not a scalar declared as USER_DEFINED.
                currentTypeName = nestedTypeUse.TypeName.GetName(NameFormat.CaseInsensitiveLowerCaseShortForm);
                // A leaf that is itself an object type is admitted with its keys but no scalar
                // type, leaving leafScalarType null even though the method returns true.
                if (isLeafAttribute)
                {
                    declaredKeyLiterals = keyLiterals;
                    return true;
                }
                continue;
            }

            // A scalar in the middle of the chain cannot own further attributes, so for a chain
            // like a.b.c the scalar b ends the search with false.
            if (!isLeafAttribute)
                return false;

            if (!dataTypeMapper.ShouldBeTransformed(attributeType))
                return false;

            // The store domain is classified only for attributes with no column options; otherwise
            // it keeps the default value set at the start.
            if (attribute.ColumnOptions.Count == 0)
                leafStoreDomain = OraPackageTypeDomain.ClassifyDataType(attributeType, false);

            var transformed = dataTypeMapper.Transform(attributeType, ctx!);
            // When an unsized source type maps to a sized target type, the keys are returned
            // without a leaf type so no sized cast is imposed that the source never declared.
            if (DeclaresNoSize(attributeType) && !DeclaresNoSize(transformed))
            {
                declaredKeyLiterals = keyLiterals;
                return true;
            }

            leafScalarType = transformed;
            declaredKeyLiterals = keyLiterals;
            return true;
        }

        // Reached only when every name has been consumed without a leaf decision, which the loop
        // structure does not normally allow.
        return false;
    }

    /// <summary>
    /// Admits the stored half of <c>column(i).attribute := value</c>. The complete declared
    /// attribute chain must still close to one scalar leaf with a supported store domain,
    /// and the unchanged value AST must classify into that domain.
    /// </summary>
    public bool TryAdmitAttributeStore(
        string collectionName,
        IReadOnlyList<string> attributeNames,
        SqlExpr storedValue,
        OraToSnowContext ctx,
        [NotNullWhen(true)] out List<string>? declaredKeyLiterals,
        [NotNullWhen(true)] out OraPackageTypeDomain? storeDomain)
    {
        declaredKeyLiterals = null;
        storeDomain = null;
        // A store needs a scalar leaf with a supported domain; an object-typed leaf keeps the
        // default domain, so the supported check decides whether it can be stored.
        if (!TryAdmitAttributeKeyPath(
                collectionName,
                attributeNames,
                ctx,
                out declaredKeyLiterals,
                out _,
                out OraPackageTypeDomain attributeDomain)
            || !attributeDomain.IsSupported)
        {
            return false;
        }

        // The stored value is checked as written, before any transformation, against the
        // attribute's domain.
        if (!OraObjectElementStoreValueAdmission.IsSameDomainStore(storedValue, attributeDomain, ctx.SymbolResolver))
            return false;

        storeDomain = attributeDomain;
        return true;
    }

    private static bool DeclaresNoSize(SqlDataType dataType)
    {
        ITypeSize? size = dataType.GetSize();
        // A size with neither precision nor scale counts as undeclared, the same as no size at
        // all.
        return size is null || (!size.HasPrecision && !size.HasScale);
    }

    /// <summary>
    /// Unwinds a member-access chain down to its owning function call,
    /// via both SqlMemberAccessExpr and SqlDirectInvocation paths,
    /// and returns the attribute names in order from the owner.
    /// </summary>
    private static bool TryUnwindAttributeChain(
        SqlExpr targetExpr,
        [NotNullWhen(true)] out SqlFunctionExpr? chainOwner,
        out IReadOnlyList<string> attributeNames)
    {
        chainOwner = null;
        attributeNames = [];

        var keys = new List<string>();
        var currentTarget = targetExpr;
        while (true)
        {
            ISqlName? member;
            SqlExpr? owner;
            // A member access with a null member ends the walk, like any other node type.
            if (currentTarget is SqlMemberAccessExpr memberAccess
                && memberAccess.Member is not null)
            {
                member = memberAccess.Member;
                owner = memberAccess.Owner;
            }
            else if (currentTarget is SqlDirectInvocation directInvocation
                && !directInvocation.ArgumentList.HasValue)
            {
                member = directInvocation.MethodName;
                owner = directInvocation.ValueExpressionPrimary;
            }
            else
            {
                break;
            }

            // A qualified member name carries several names.
            var memberNames = member.Names.ToList();
            if (memberNames.Count > 1)
            {
                // Names yields hosts before the member, which the outermost-first
                // attribute path reads backwards.
                memberNames.Reverse();
                keys.AddRange(memberNames);
            }
            else
            {
                string key = member.GetName(NameFormat.LongFormUpper);
                // Falls back to the short lower-case form when the long upper-case form comes out
                // empty.
                if (string.IsNullOrEmpty(key))
                    key = member.GetName(NameFormat.CaseInsensitiveLowerCaseShortForm);
                keys.Add(key);
            }

            // Any empty name, including one inside a qualified member, makes the whole chain
            // unusable.
            if (keys.Exists(string.IsNullOrEmpty))
                return false;
            currentTarget = owner;
        }

        // A chain must have at least one attribute and end at a function-style call, the element
        // access col(i).
        if (keys.Count == 0 || currentTarget is not SqlFunctionExpr functionOwner)
            return false;

        // Keys were collected from the outermost member inward; reversing gives owner-first order,
        // so col(i).a.b yields [a, b].
        keys.Reverse();
        chainOwner = functionOwner;
        attributeNames = keys;
        return true;
    }

    private bool TryGetDescribableAttributes(
        string? typeName,
        [NotNullWhen(true)] out List<SqlColumnDefinition>? attributes)
    {
        attributes = null;
        if (string.IsNullOrEmpty(typeName))
            return false;
        // Types with no attributes or with MAP or ORDER members are refused alongside types with
        // members.
        var defineBodyAttributes = typeEvolutionRegistry.TryGet(typeName);
        if (defineBodyAttributes is null
            || defineBodyAttributes.Count <= 0
            || typeEvolutionRegistry.HasMembers(typeName)
            || typeEvolutionRegistry.HasMapOrOrderMember(typeName))
        {
            // Member methods dispatch through the object value.
            return false;
        }

        attributes = defineBodyAttributes;
        return true;
    }
}
