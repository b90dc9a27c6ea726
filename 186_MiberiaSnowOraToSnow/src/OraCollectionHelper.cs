/*
 * Classifies Oracle PL/SQL collection names, variables and expressions by resolving them through
 * the ANSI symbol resolver, and extracts what the Snow conversion needs from them. Most queries go
 * through TryGetCollectionKind, which tries a package variable's declared type, then the name
 * itself, its quote-stripped form, an owner-qualified fallback and synonym targets before giving
 * up. On top of that sit the comment-out decisions for declarations, assignments and expressions,
 * and the checks on which EXTEND/TRIM calls and BULK COLLECT clauses the dense-collection strategy
 * accepts. Field names come from record, table-row, cursor-row or object element types, and
 * associative-array subscripts become an AssociativeObjectKey and then a TO_VARCHAR key argument.
 * The class holds only read-only emitters, a type helper and lookup tables, so its methods can be
 * called in any order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using IDataOriginObject = Miberia.AnsiSql.SymbolTable.Interfaces.IDataOriginObject;
using ISqlDataType = Miberia.AnsiSql.AST.ISqlDataType;
using ISqlMemberNamesSymbol = Miberia.AnsiSql.SymbolTable.Interfaces.ISqlMemberNamesSymbol;
using OraType = Miberia.Ora.Sql.Ast.OraType;
using OraTypeAnalyzer = Miberia.Ora.SymbolTable.OraTypeAnalyzer;
using OraTypeSolver = Miberia.Ora.SymbolTable.OraTypeSolver;
using Scope = Miberia.Common.SymbolTable.Scope;
using SqlEmit = Miberia.AnsiSql.AST.SqlEmit;
using SqlType = Miberia.AnsiSql.AST.SqlType;
using SqlTypeAnalyzer = Miberia.AnsiSql.SymbolTable.SqlTypeAnalyzer;
using SqlUserDefinedSymbolType = Miberia.AnsiSql.SymbolTable.SqlUserDefinedSymbolType;
using SymbolResolutionContext = Miberia.Common.SymbolTable.SymbolResolutionContext;
using SymbolKey = Miberia.Common.SymbolTable.Interfaces.ISymbolKey;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Shared helper for collection-semantics detection and method inspection.
    /// Wraps the symbol-solver and storage APIs so transformators don't have to.
    ///
    /// Symbol resolution lives in Oracle SymbolTable's OraTypeSolver / OraTypeAnalyzer.
    /// This helper covers the cases the generic ANSI solver doesn't see: collection
    /// *type names/instances* (vs typed expressions) and the storage API for extracting
    /// record field names from the underlying ISqlCollectionCustomSymbolType.
    /// </summary>
    public static class OraCollectionHelper
    {
        /// <summary>
        /// Builds the key a record field has inside the object VARIANT. An undelimited name is
        /// upper-cased, matching Oracle's folding of unquoted identifiers. A delimited name keeps
        /// its case but loses its outer quotes, and doubled inner quotes collapse to one. Examples:
        /// emp_id becomes EMP_ID, and "Emp ""Id""" becomes Emp "Id".
        /// </summary>
        public static string RecordObjectKey(string fieldName)
        {
            if (!IsDelimited(fieldName))
                return fieldName.ToUpperInvariant();

            // The range [1..^1] drops exactly the first and last character, which IsDelimited has
            // just confirmed are double quotes.
            return fieldName[1..^1].Replace("\"\"", "\"");
        }

        /// <summary>
        /// Doubles single quotes so the key can sit inside a single-quoted SQL string literal. For
        /// example, the delimited name "o'k" gives key o'k, which is returned as o''k.
        /// </summary>
        public static string RecordObjectKeyLiteral(string fieldName)
        {
            return RecordObjectKey(fieldName).Replace("'", "''");
        }

        /// <summary>
        /// Gives the form of the key to write after a path accessor. A key matching
        /// FoldedIdentifierPattern is returned bare, and any other key is wrapped in double quotes
        /// with its inner quotes doubled. Examples: salary gives SALARY unchanged, while "Total
        /// Sum" keeps its case and comes back as "Total Sum" in quotes.
        /// </summary>
        public static string RecordObjectAccessor(string fieldName)
        {
            var key = RecordObjectKey(fieldName);

            return FoldedIdentifierPattern.IsMatch(key)
                ? key
                : $"\"{key.Replace("\"", "\"\"")}\"";
        }

        /// <summary>
        /// True when the declared type is a collection (varray/nested table/assoc array) or
        /// a record/table whose any field, at any nesting depth, is itself a collection (a
        /// PLS_INTEGER holds no collection -> NOT commented). Scalars -> false.
        /// </summary>
        public static bool ShouldBeCommented(OraPlVariableDeclaration node, IAnsiSymbolResolver symbolResolver)
        {
            // The direct cast requires the declaration's data type to be an attribute-reference
            // node; any other node type makes it throw InvalidCastException.
            var declDataType = (OraPlDataTypeAttributeRef)node.DataType;
            // Only the name of the created type is checked. When CreateType yields null, the empty
            // name fails TryResolveCollectionKind's empty-name guard, so the declaration is kept.
            string typeName = OraTypeAnalyzer.Instance.CreateType(declDataType.DataType)?.Name ?? string.Empty;
            return IsCollection(symbolResolver, typeName);
        }

        /// <summary>
        /// Commented out when the assignment target is a collection.
        /// </summary>
        public static bool ShouldBeCommented(OraPlAssignmentStatement node, IAnsiSymbolResolver symbolResolver)
        {
            // Only expression targets are inspected, through the SqlExpr overload. Any other
            // target kind, or an expression target whose Expr is null, falls through to false.
            if (node.AssigmentTarget is OraPlExpressionTarget { Expr: { } lhsExpr } &&
                ShouldBeCommented(lhsExpr, symbolResolver))
                return true;

            return false;
        }

        /// <summary>
        /// Dispatch on expression shape. SqlExprName is the weak / untyped-resolution path
        /// "ANSI's GetType returns NULL" branch; every other SqlExpr subclass is strongly
        /// typed and goes through ANSI symbol-solver directly.
        /// </summary>
        public static bool ShouldBeCommented(SqlExpr expr, IAnsiSymbolResolver symbolResolver)
        {
            // Plain names go to the per-segment overload, because the type solver cannot be relied
            // on to type them.
            if (expr is SqlExprName exprName)
                return ShouldBeCommented(exprName, symbolResolver);

            // Every other expression is typed by OraTypeSolver, with a callback into the resolver
            // for symbol lookups. A null type becomes an empty name, which never counts as a
            // collection.
            string typeName = OraTypeSolver.Instance.GetType(
                    expr, key => symbolResolver.GetSymbol(key), recursionContext: null, forceOriginalType: false)?.Name
                              ?? string.Empty;

            // A bulk-collection item is commented out even when its own type does not resolve to a
            // collection.
            return IsCollection(symbolResolver, typeName) || (expr is OraPlBulkCollectionItem);
        }

        /// <summary>
        /// Commented out when any segment names a collection. Two resolution levels:
        ///   1. As an *instance variable name*: lookup by name -> type -> IsCollection(typeName).
        ///   2. As a *type name* (e.g., "T_NESTED_TABLE_Type" used without an instance):
        ///      IsCollection(name) handles that too.
        /// </summary>
        public static bool ShouldBeCommented(SqlExprName node, IAnsiSymbolResolver symbolResolver)
            => node.Names.Any(name => IsCollection(symbolResolver, name));

        /// <summary>
        /// True when the supplied type name resolves to a collection type
        /// (varray, nested table, or associative array).
        /// </summary>
        public static bool IsCollection(this IAnsiSymbolResolver symbolResolver, string typeName)
            => TryGetCollectionKind(symbolResolver, typeName, out _);

        /// <summary>
        /// True when the collection is a VARRAY or a nested table, the kinds handled by the
        /// dense-collection strategy.
        /// </summary>
        public static bool IsDenseCollection(this IAnsiSymbolResolver symbolResolver, string collectionName)
        {
            // Category lookup goes through TryGetCollectionKind, so an unresolved name yields
            // UNDEFINED and is not dense. For example, a TABLE OF NUMBER INDEX BY PLS_INTEGER type
            // resolves to ASSOCIATIVEARRAY and returns false.
            var category = GetCollectionCategory(symbolResolver, collectionName);

            return category == OraCustomTypeUsageTransformationUtils.CustomTypeCategory.VARRAY ||
                   category == OraCustomTypeUsageTransformationUtils.CustomTypeCategory.NESTEDTABLE;
        }

        /// <summary>
        /// Extracts the collection object named by an ordinary collection method call.
        /// collection_var.EXTEND(...), nested.EXTEND(...), and
        /// collection_type_name.EXTEND(...) all resolve to their target expression name.
        /// </summary>
        public static string GetCollectionMethodTargetName(this OraPlCollectionMethodCall node)
            => node.CollectionName.GetName();

        /// <summary>
        /// True when the supplied collection-method node is in our supported dense
        /// collection-maintenance subset:
        /// EXTEND | EXTEND(count) | EXTEND(count, index).
        /// </summary>
        public static bool IsSupportedDenseExtend(
            OraPlCollectionMethodOptionalParam node,
            IAnsiSymbolResolver symbolResolver)
        {
            // The guards below run in order, and the first failing one rejects the call. Methods
            // other than EXTEND are rejected first.
            if (!IsCollectionMethod(node, CollectionMethodOptionalParam.Extend))
                return false;

            // The outer-element-index form is never part of the supported subset.
            if (node.OuterElementIndex.HasValue)
                return false;

            // An element index slot that carries no expression is rejected before any argument
            // checks.
            if (node.ElementIndex.HasValue && node.ElementIndex.Value.GetExpr() == null)
                return false;

            // This accepts zero arguments, or up to two whose first is a positive integer literal
            // or has a supported count type. argCount reports how many arguments were present.
            if (!TryGetOptionalNumericCount(node, symbolResolver, 2, out int argCount))
                return false;

            // An element index is allowed only on a bare EXTEND with no argument list, so
            // EXTEND(n) combined with an index is rejected.
            if (argCount > 0 && node.ElementIndex.HasValue)
                return false;

            // EXTEND(n, i) also requires its second slot to be an SqlArgument. Only its presence
            // is checked here; TryGetExtendCopyIndex later reads the index expression itself.
            if (argCount == 2 && !TryGetArgumentExpr(node, 1, out _))
                return false;

            // Finally, the target must be a VARRAY or nested table. For example, v.EXTEND(3) on a
            // nested-table variable passes, while the same call on an associative array fails.
            return IsDenseCollection(symbolResolver, node.GetCollectionMethodTargetName());
        }

        /// <summary>
        /// True when the supplied collection-method node is TRIM or TRIM(count) for a
        /// dense collection.
        /// </summary>
        public static bool IsSupportedDenseTrim(
            OraPlCollectionMethodOptionalParam node,
            IAnsiSymbolResolver symbolResolver)
        {
            // Only TRIM is considered; EXTEND and other methods fail here.
            if (!IsCollectionMethod(node, CollectionMethodOptionalParam.Trim))
                return false;

            // TRIM takes no element index of either kind, so any index rejects the call.
            if (node.ElementIndex.HasValue || node.OuterElementIndex.HasValue)
                return false;

            // TRIM allows at most one count argument, checked the same way as EXTEND's, and the
            // target must be a VARRAY or nested table.
            return TryGetOptionalNumericCount(node, symbolResolver, 1, out _) &&
                   IsDenseCollection(symbolResolver, node.GetCollectionMethodTargetName());
        }

        /// <summary>
        /// Checks only the method keyword, not the arguments or the target type. It is a quick
        /// filter ahead of the fuller IsSupportedDense* checks.
        /// </summary>
        internal static bool IsExtendOrTrimMethod(OraPlCollectionMethodOptionalParam node)
        {
            return IsCollectionMethod(node, CollectionMethodOptionalParam.Extend) ||
                   IsCollectionMethod(node, CollectionMethodOptionalParam.Trim);
        }

        /// <summary>
        /// Reads a literal EXTEND count. With no arguments the count is 1. A positive integer
        /// literal as the first of up to two arguments gives its value, so EXTEND(3, 1) yields 3. A
        /// non-literal count or more than two arguments returns false.
        /// </summary>
        internal static bool TryGetLiteralExtendCount(OraPlCollectionMethodOptionalParam node, out int count)
            => TryGetOptionalPositiveLiteralCount(node, 2, out _, out count);

        internal static SqlExpr GetBoundCountExprOrDefault(OraPlCollectionMethodOptionalParam node)
        {
            // The first argument is bound through BindCollectionOperand, so a bare variable count
            // becomes a host parameter. A missing or null first argument falls back to literal 1,
            // the one-element default of a bare EXTEND or TRIM.
            return TryGetArgumentExpr(node, 0, out var countExpr) && countExpr != null
                ? BindCollectionOperand(countExpr)
                : Sql.LiteralExpr(1);
        }

        internal static bool TryGetExtendCopyIndex(
            OraPlCollectionMethodOptionalParam node,
            [NotNullWhen(true)] out SqlExpr? copyIndex)
        {
            copyIndex = null;
            // A copy index exists only in the two-argument form. EXTEND(2, 1) yields the
            // expression 1, while EXTEND(2) and bare EXTEND return false. The index expression is
            // returned unbound.
            int argCount = node.ArgumentList.HasValue ? node.ArgumentList.Value.Arguments.Count : 0;

            return argCount == 2 &&
                   TryGetArgumentExpr(node, 1, out copyIndex) &&
                   copyIndex != null;
        }

        /// <summary>
        /// Wraps a collection variable name as a host parameter, the form Snow uses to reference
        /// the variable.
        /// </summary>
        internal static SqlExpr BoundCollectionVariable(string collectionVariableName)
            => BindCollectionOperand(Sql.SingleNameExpr(collectionVariableName));

        private static bool IsCollectionMethod(
            OraPlCollectionMethodOptionalParam node,
            CollectionMethodOptionalParam method)
        {
            // The keyword kind and the method enum are different enum types, so they are compared
            // through their integer values. This depends on both enums giving EXTEND and TRIM the
            // same numeric values.
            return (int)node.Keyword.Kind == (int)method;
        }

        private static bool TryGetOptionalNumericCount(
            OraPlCollectionMethodOptionalParam node,
            IAnsiSymbolResolver symbolResolver,
            int maxArgs,
            out int argCount)
        {
            // A missing argument list counts as zero arguments, which is always acceptable.
            argCount = node.ArgumentList.HasValue ? node.ArgumentList.Value.Arguments.Count : 0;

            if (argCount == 0)
                return true;

            if (argCount > maxArgs)
                return false;

            // A first slot that is not an SqlArgument, or whose Expr is null, rejects the call.
            if (!TryGetArgumentExpr(node, 0, out var countExpr) || countExpr == null)
                return false;

            // A positive integer literal is accepted without type resolution. Literals such as 0
            // or -1 fall through to the type check below.
            if (TryGetPositiveLiteralCount(countExpr, out _))
                return true;

            // A non-literal count such as a variable or expression is accepted when its resolved
            // type is one IsSupportedCountType allows.
            var countType = OraTypeSolver.Instance.GetType(
                countExpr,
                key => symbolResolver.GetSymbol(key),
                recursionContext: null,
                forceOriginalType: false);

            return IsSupportedCountType(countType);
        }

        private static bool IsSupportedCountType(ISqlSymbolType? type)
        {
            // Numeric types as judged by OraSymbolTypeHelper pass first. The helper receives the
            // type before the null check, so its own handling decides that case.
            if (SymbolTypeHelper.IsNumericType(type))
                return true;

            if (type == null)
                return false;

            // Beyond numeric types, character types, Integer, Boolean and Smallint are accepted.
            // type.Value is an SqlType, and the switch casts both sides to OraType, so matching is
            // done on the underlying numeric values.
            return IsCharacterSqlType(type.Value) ||
                   (OraType)type.Value switch
                   {
                       (OraType)SqlType.Integer => true,
                       (OraType)SqlType.Boolean => true,
                       _ => (OraType)type.Value == (OraType)SqlType.Smallint
                   };
        }

        private static bool IsCharacterSqlType(SqlType sqlType)
        {
            // Lists every fixed, varying, national and large-object character SqlType member
            // accepted as a count type.
            return sqlType
                is SqlType.Char
                or SqlType.Character
                or SqlType.CharacterVarying
                or SqlType.NChar
                or SqlType.NationalCharacter
                or SqlType.NationalCharacterVarying
                or SqlType.CharacterLargeObject
                or SqlType.NcharLargeObject
                or SqlType.Varchar;
        }

        private static bool TryGetOptionalPositiveLiteralCount(
            OraPlCollectionMethodOptionalParam node,
            int maxArgs,
            out int argCount,
            out int count)
        {
            argCount = node.ArgumentList.HasValue ? node.ArgumentList.Value.Arguments.Count : 0;
            // Count defaults to 1, so the no-argument case reports a single element.
            count = 1;

            if (argCount == 0)
                return true;

            if (argCount > maxArgs)
                return false;

            // A count expression that is null or not a literal fails TryGetPositiveLiteralCount,
            // so the call returns false.
            return TryGetArgumentExpr(node, 0, out var countExpr) &&
                   TryGetPositiveLiteralCount(countExpr, out count);
        }

        internal static bool TryGetArgumentExpr(
            OraPlCollectionMethodOptionalParam node,
            int index,
            [NotNullWhen(true)] out SqlExpr? expr)
        {
            expr = null;

            // Returns false when there is no argument list, the index is out of range, or the slot
            // is not an SqlArgument. When it returns true, expr is the argument's Expr, which may
            // still be null, so callers also test it for null.
            if (!node.ArgumentList.HasValue ||
                index < 0 ||
                index >= node.ArgumentList.Value.Arguments.Count ||
                node.ArgumentList.Value.Arguments[index] is not SqlArgument argument)
            {
                return false;
            }

            expr = argument.Expr;
            return true;
        }

        internal static bool TryGetPositiveLiteralCount(SqlExpr expr, out int count)
        {
            count = 0;

            if (expr is not SqlLiteralExpr literal)
                return false;

            // Parses the literal text with invariant culture as an Int32. Quoted text such as '3',
            // decimals such as 2.5, values beyond int range, 0 and negatives all return false. For
            // example, 5 gives count 5.
            return int.TryParse(
                       literal.Literal.Text,
                       NumberStyles.Integer,
                       CultureInfo.InvariantCulture,
                       out count) &&
                   count > 0;
        }

        /// <summary>
        /// Resolves ordered field names for collection/varray/table-row-like record access, such as
        /// Oracle unnest result transformation. System pseudo-collection types omit a declared
        /// direct storage type, but still carry describe-capable record element metadata.
        /// </summary>
        public static bool TryGetRecordCollectionFieldNames(
            this IAnsiSymbolResolver symbolResolver,
            string collectionName,
            out IReadOnlyList<string> fieldNames)
        {
            // Every failure path returns false with fieldNames left as this empty list, except
            // where a later lookup assigns it first.
            fieldNames = [];

            // Built-in describe collections are tried first, because they have no declared storage
            // type for the lookups below.
            if (OraBuiltInDescribeTypeCatalog.TryGetCollectionElementFields(
                    symbolResolver,
                    collectionName,
                    out var systemFields))
            {
                fieldNames = OraBuiltInDescribeTypeCatalog.GetFieldNames(systemFields);
                return true;
            }

            // The name may be a variable or a type. It is first mapped to its collection type
            // name, and that type must resolve to a collection custom type with a content type.
            if (!TryResolveCollectionTypeLookupName(symbolResolver, collectionName, out string typeName) ||
                !TryGetCollectionKind(symbolResolver, typeName, out var symbolType) ||
                symbolType is not ISqlCollectionCustomSymbolType collection)
            {
                return false;
            }

            var contentType = collection.ContentType;
            if (contentType == null)
                return false;

            // The element type is itself a record symbol, so its field list is used directly. An
            // empty list returns false.
            if (contentType is IOraRecordCustomTypeSymbol recordType)
            {
                fieldNames = recordType.TypeElementNameList;
                return fieldNames.Count > 0;
            }

            // Otherwise the element type is looked up by name as a record, qualified with the
            // collection type's owner when needed.
            if (TryResolveRecordElementFieldNames(
                    symbolResolver,
                    contentType.Name,
                    typeName,
                    out fieldNames))
            {
                return true;
            }

            // The element type may also be a table row (%ROWTYPE) or a cursor row.
            var tableMetadata = symbolResolver.GetSymbol<ITableSymbol>(contentType.Name);
            // A table symbol with no columns does not count, and lookup moves on to the cursor
            // check.
            if (tableMetadata != null && tableMetadata.TypeElementNameList.Count > 0)
            {
                fieldNames = tableMetadata.TypeElementNameList;
                return true;
            }

            // The final attempt treats the element type as a cursor row and reads the names of the
            // query's columns.
            return TryResolveCursorElementFieldNames(
                symbolResolver,
                contentType.Name,
                out fieldNames);
        }

        public static bool IsTableRowTypeCollection(
            this IAnsiSymbolResolver symbolResolver,
            string collectionName)
        {
            // Uses the same name-to-type resolution as TryGetRecordCollectionFieldNames. A
            // resolved collection without a content type returns false.
            if (!TryResolveCollectionTypeLookupName(symbolResolver, collectionName, out string typeName) ||
                !TryGetCollectionKind(symbolResolver, typeName, out var symbolType) ||
                symbolType is not ISqlCollectionCustomSymbolType collection ||
                collection.ContentType == null)
            {
                return false;
            }

            // True as soon as the element type's name resolves to a table symbol. Unlike
            // field-name extraction, this does not require the table to have columns.
            return symbolResolver.GetSymbol<ITableSymbol>(collection.ContentType.Name) != null;
        }

        public static bool IsCursorRowTypeCollection(
            this IAnsiSymbolResolver symbolResolver,
            string collectionName)
        {
            if (!TryResolveCollectionTypeLookupName(symbolResolver, collectionName, out string typeName) ||
                !TryGetCollectionKind(symbolResolver, typeName, out var symbolType) ||
                symbolType is not ISqlCollectionCustomSymbolType collection ||
                collection.ContentType == null)
            {
                return false;
            }

            // The element symbol is followed through %ROWTYPE and reference hops, and the
            // collection counts as cursor-row only when the chain ends at a cursor declaration.
            return ResolveOraReferenceChain(
                    symbolResolver,
                    symbolResolver.GetSymbol<ISymbol>(collection.ContentType.Name)) is ISqlCursorDeclareSymbol;
        }

        /// <summary>
        /// The dense BULK COLLECT conversion handles a select body made only of INTO, FROM, WHERE
        /// and ORDER BY clauses. A GROUP BY or HAVING clause, for example, fails this check.
        /// </summary>
        public static bool IsSupportedDenseBulkCollectClause(SqlSelectBodyClause clause)
            => clause is OraPlBulkCollectIntoClause or
                      SqlFromClause or
                      SqlWhereClause or
                      SqlOrderBy;

        /// <summary>
        /// Follows %ROWTYPE accesses and reference-type symbols until the referenced symbol is reached.
        /// </summary>
        public static ISymbol? ResolveOraReferenceChain(IAnsiSymbolResolver symbolResolver, object? start)
        {
            // A %ROWTYPE access starts from the symbol it references. Any other start value is
            // used as-is when it is an ISymbol, and otherwise becomes null.
            ISymbol? symbol = start is OraRowTypeAccessSymbol rowTypeAccess
                ? symbolResolver.GetSymbol<ISymbol>(rowTypeAccess.ReferenceElement)
                : start as ISymbol;

            // Each reference-type symbol is replaced by its referenced element. The loop ends when
            // a lookup yields null or a symbol that is not a reference type.
            while (symbol is IOraReferenceTypeSymbol referenceType)
                symbol = symbolResolver.GetSymbol<ISymbol>(referenceType.AccessKind.ReferenceElement);

            return symbol;
        }

        private static bool TryResolveCollectionTypeLookupName(
            IAnsiSymbolResolver symbolResolver,
            string collectionNameOrVariable,
            out string collectionTypeName)
        {
            // First the input is treated as a variable, and its declared type is used when that
            // type resolves to a collection. For example, a v_list declared as T_LIST yields
            // T_LIST.
            string variableTypeName = symbolResolver.GetSymbol<ISqlTypeSymbol>(collectionNameOrVariable)
                ?.Type
                ?.Name;

            // The case-insensitive inequality skips a symbol whose type name is the input itself.
            // The code below then tries that same name directly.
            if (!string.IsNullOrEmpty(variableTypeName) &&
                !string.Equals(variableTypeName, collectionNameOrVariable, StringComparison.OrdinalIgnoreCase) &&
                TryGetCollectionKind(symbolResolver, variableTypeName, out _))
            {
                collectionTypeName = variableTypeName;
                return true;
            }

            collectionTypeName = collectionNameOrVariable;
            // Otherwise the input must already be a collection type name, and it is returned
            // unchanged.
            return TryGetCollectionKind(symbolResolver, collectionNameOrVariable, out _);
        }

        /// <summary>
        /// Resolves record field names for a collection's element type. When the collection type
        /// is qualified and the element type is not, the element type is qualified with the
        /// collection type's owner.
        /// </summary>
        private static bool TryResolveRecordElementFieldNames(
            IAnsiSymbolResolver symbolResolver,
            string contentTypeName,
            string collectionTypeName,
            out IReadOnlyList<string> fieldNames)
        {
            fieldNames = [];

            // LastIndexOf('.') > 0 requires a non-empty owner, so a name like .T does not count as
            // qualified.
            int typeOwnerSeparator = collectionTypeName.LastIndexOf('.');
            if (typeOwnerSeparator > 0)
            {
                string ownerName = collectionTypeName[..typeOwnerSeparator];
                // An unqualified element type takes the collection type's owner. For example,
                // collection HR.T_EMP_TAB with element EMP_REC looks up HR.EMP_REC, while an
                // already qualified element is used as-is. This branch returns its result
                // directly, with no unqualified retry.
                string qualifiedContentTypeName = contentTypeName.LastIndexOf('.') > 0 ? contentTypeName : $"{ownerName}.{contentTypeName}";
                return OraSymbolExtensions.IsTypeOf<IOraRecordCustomTypeSymbol>(
                           symbolResolver,
                           qualifiedContentTypeName,
                           out ISqlSymbolType symbol) &&
                       symbol is IOraRecordCustomTypeSymbol qualifiedRecordType &&
                       (fieldNames = qualifiedRecordType.TypeElementNameList).Count > 0;
            }

            // With an unqualified collection type, the element type name is looked up exactly as
            // stored.
            if (OraSymbolExtensions.IsTypeOf<IOraRecordCustomTypeSymbol>(symbolResolver, contentTypeName, out ISqlSymbolType symbolType) &&
                symbolType is IOraRecordCustomTypeSymbol recordType)
            {
                fieldNames = recordType.TypeElementNameList;
                return fieldNames.Count > 0;
            }

            return false;
        }

        private static bool TryResolveCursorElementFieldNames(
            IAnsiSymbolResolver symbolResolver,
            string contentTypeName,
            out IReadOnlyList<string> fieldNames)
        {
            fieldNames = [];

            // The content type name is followed through reference hops. It must end at a cursor
            // declaration that carries a query.
            if (ResolveOraReferenceChain(
                    symbolResolver,
                    symbolResolver.GetSymbol<ISymbol>(contentTypeName)) is not ISqlCursorDeclareSymbol cursorType ||
                cursorType.Query is not { } query)
            {
                return false;
            }

            // Column names are taken in the order the query's symbol list holds them, skipping
            // symbols that are not columns.
            var queryColumns = query.Symbols
                .OfType<IColumnSymbol>()
                .Select(column => column.Name)
                .ToList();

            if (queryColumns.Count == 0)
                return false;

            fieldNames = queryColumns;
            return true;
        }

        /// <summary>
        /// Field names for unnesting a collection: record element fields first, then the
        /// attributes of a user-defined object element type.
        /// </summary>
        public static bool TryGetUnnestElementFieldNames(
            this IAnsiSymbolResolver symbolResolver,
            string collectionName,
            out IReadOnlyList<string> fieldNames)
        {
            // Record-style elements, including describe, table-row and cursor-row elements, take
            // precedence.
            if (TryGetRecordCollectionFieldNames(symbolResolver, collectionName, out fieldNames))
                return true;

            // The fallback passes the name straight to TryGetCollectionKind, without the
            // variable-to-type step, and requires an element of user-defined type. The attribute
            // names of that type are then read.
            if (TryGetCollectionKind(symbolResolver, collectionName, out var collectionKind) &&
                collectionKind is ISqlCollectionCustomSymbolType { ContentType: SqlUserDefinedSymbolType userDefinedType })
            {
                return TryGetObjectTypeAttributeNames(symbolResolver, userDefinedType.CustomType, out fieldNames);
            }

            return false;
        }

        /// <summary>
        /// Attribute names of a top-level object type. Fails when any attribute is untyped,
        /// user-defined or of an unknown type.
        /// </summary>
        public static bool TryGetObjectTypeAttributeNames(
            this IAnsiSymbolResolver symbolResolver,
            string typeName,
            out IReadOnlyList<string> fieldNames)
        {
            fieldNames = [];

            // Only a top-level custom type whose kind exposes member names qualifies. Anything
            // else returns false with empty fieldNames.
            if (symbolResolver.GetSymbol<ISqlCustomTypeSymbol>(typeName) is not SqlTopLevelCustomTypeSymbol customType ||
                customType.Kind is not ISqlMemberNamesSymbol memberNames)
            {
                return false;
            }

            var attributeNames = new List<string>();
            foreach (string attributeName in memberNames.TypeElementNameList)
            {
                // Each attribute is looked up in the type's own scope as a column symbol, through
                // a key built by the resolver's key factory.
                var column = customType.GetSymbol(
                    symbolResolver.KeyFactory.CreateKey(attributeName),
                    null) as ColumnSymbol;

                // A single missing, untyped, user-defined or unknown-typed attribute fails the
                // whole call, and fieldNames stays empty. Nested objects are therefore never
                // flattened here.
                if (column?.Type == null ||
                    column.Type is SqlUserDefinedSymbolType ||
                    column.Type.Value == SqlType.UnknownType)
                {
                    return false;
                }

                attributeNames.Add(attributeName);
            }

            // A type that declares no attributes also returns false, so a true result always
            // carries at least one name.
            if (attributeNames.Count == 0)
                return false;

            fieldNames = attributeNames;
            return true;
        }

        /// <summary>
        /// Name of a collection's element type when that element type is a structured custom type.
        /// </summary>
        public static bool TryGetStructuredCollectionElementTypeName(
            this IAnsiSymbolResolver symbolResolver,
            string collectionName,
            out string elementTypeName)
        {
            elementTypeName = string.Empty;

            // The collection must resolve to a custom collection type with a named content type.
            // An empty element name fails.
            if (!TryGetCollectionKind(symbolResolver, collectionName, out var collectionKind) ||
                collectionKind is not ISqlCollectionCustomSymbolType { ContentType: { } contentType } ||
                string.IsNullOrEmpty(contentType.Name))
            {
                return false;
            }

            // The element must be a structured custom type. Scalar or unresolved elements return
            // false.
            if (!OraSymbolExtensions.IsTypeOf<SqlStructuredCustomSymbolType>(symbolResolver, contentType.Name, out _))
                return false;

            elementTypeName = contentType.Name;
            return true;
        }

        /// <summary>
        /// True for describe collections and for associative arrays indexed by an integer type.
        /// </summary>
        public static bool IsIntegerIndexedAssociativeCollection(
            this IAnsiSymbolResolver symbolResolver,
            string collectionName)
        {
            // Describe collections count as integer-indexed without any further lookup.
            if (OraBuiltInDescribeTypeCatalog.IsDescribeCollection(symbolResolver, collectionName))
                return true;

            if (!TryGetCollectionKind(symbolResolver, collectionName, out var collectionKind) ||
                collectionKind is not OraPlAssocArrayCustomTypeSymbol associativeArray)
            {
                return false;
            }

            string? indexTypeName = associativeArray.IndexType?.Name;
            if (string.IsNullOrEmpty(indexTypeName))
                return false;

            // Only the names in IntegerIndexTypeNames qualify. NATURAL, POSITIVE and SIGNTYPE
            // index types return false here, although GetAssociativeIntegerIndexKind classifies
            // them. INDEX BY VARCHAR2 is false as well.
            return IntegerIndexTypeNames.Contains(indexTypeName);
        }

        /// <summary>
        /// Returns the resolved collection type name, or an empty string when the name
        /// does not resolve to a collection type.
        /// </summary>
        public static string GetCollectionTypeName(this IAnsiSymbolResolver symbolResolver, string collectionName)
            => TryGetCollectionKind(symbolResolver, collectionName, out var collectionKind) &&
               collectionKind is ISqlCollectionCustomSymbolType collectionType
                   ? collectionType.Name ?? string.Empty
                   : string.Empty;

        /// <summary>
        /// Maps a collection name to its category for the transformation utilities. An unresolved
        /// name yields UNDEFINED.
        /// </summary>
        public static OraCustomTypeUsageTransformationUtils.CustomTypeCategory GetCollectionCategory(
            this IAnsiSymbolResolver symbolResolver,
            string collectionName)
        {
            if (!TryGetCollectionKind(symbolResolver, collectionName, out var collectionKind))
                return OraCustomTypeUsageTransformationUtils.CustomTypeCategory.UNDEFINED;

            // The describe-collection guard is the first arm, so it wins over the symbol's own
            // subclass. Any resolved collection kind not listed below also maps to
            // ASSOCIATIVEARRAY.
            return collectionKind switch
            {
                _ when OraBuiltInDescribeTypeCatalog.IsDescribeCollection(symbolResolver, collectionName) =>
                    OraCustomTypeUsageTransformationUtils.CustomTypeCategory.ASSOCIATIVEARRAY,
                OraPlAssocArrayCustomTypeSymbol => OraCustomTypeUsageTransformationUtils.CustomTypeCategory
                    .ASSOCIATIVEARRAY,
                OraPlVarrayCustomTypeSymbol => OraCustomTypeUsageTransformationUtils.CustomTypeCategory.VARRAY,
                OraPlNestedTableCustomTypeSymbol => OraCustomTypeUsageTransformationUtils.CustomTypeCategory
                    .NESTEDTABLE,
                _ => OraCustomTypeUsageTransformationUtils.CustomTypeCategory.ASSOCIATIVEARRAY
            };
        }

        /// <summary>
        /// Classifies the index type of an associative-array expression. Describe collections
        /// count as integer-indexed; anything that is not an associative array yields None.
        /// </summary>
        public static AssociativeIntegerIndexKind GetAssociativeIntegerIndexKind(
            SqlExpr nameExpr,
            IAnsiSymbolResolver symbolResolver)
        {
            // The expression itself is typed, so both variable names and member accesses resolve
            // to their collection type.
            var collectionType = OraTypeSolver.Instance.GetType(
                nameExpr,
                symbolKey => symbolResolver.GetSymbol(symbolKey),
                recursionContext: null,
                forceOriginalType: false);

            if (collectionType == null)
                return AssociativeIntegerIndexKind.None;

            // The describe check uses the resolved type name, not the expression text.
            if (OraBuiltInDescribeTypeCatalog.IsDescribeCollection(symbolResolver, collectionType.Name))
                return AssociativeIntegerIndexKind.Integer;

            if (!TryGetCollectionKind(symbolResolver, collectionType.Name, out var collectionKind) ||
                collectionKind is not OraPlAssocArrayCustomTypeSymbol associativeArray)
            {
                return AssociativeIntegerIndexKind.None;
            }

            // For example, an associative array INDEX BY POSITIVEN yields Positive, and one INDEX
            // BY VARCHAR2 yields None.
            return GetIntegerIndexKind(associativeArray.IndexType);
        }

        private static AssociativeIntegerIndexKind GetIntegerIndexKind(SqlSymbolType? indexType)
        {
            string? name = indexType?.Name;
            if (string.IsNullOrEmpty(name))
                return AssociativeIntegerIndexKind.None;

            // The checks run in a fixed order: natural, positive, SIGNTYPE, then the general
            // integer names. Each subtype therefore gets its own kind rather than plain Integer,
            // and any name in none of the sets is None.
            if (NaturalIndexTypeNames.Contains(name))
                return AssociativeIntegerIndexKind.Natural;

            if (PositiveIndexTypeNames.Contains(name))
                return AssociativeIntegerIndexKind.Positive;

            if (name.Equals("SIGNTYPE", StringComparison.OrdinalIgnoreCase))
                return AssociativeIntegerIndexKind.SignType;

            return IntegerIndexTypeNames.Contains(name)
                ? AssociativeIntegerIndexKind.Integer
                : AssociativeIntegerIndexKind.None;
        }

        /// <summary>
        /// Resolves a collection variable expression through the context's symbol resolver
        /// and reports both its name and its collection category.
        /// </summary>
        public static bool TryGetCollectionVariableCategory(
            SqlExpr nameExpr,
            OraToSnowContext ctx,
            out string collectionName,
            out OraCustomTypeUsageTransformationUtils.CustomTypeCategory category)
            => TryGetCollectionVariableCategory(nameExpr, ctx.SymbolResolver, out collectionName, out category);

        /// <summary>
        /// Resolves a collection variable (weak or strong) and reports both name and category.
        /// </summary>
        public static bool TryGetCollectionVariableCategory(
            SqlExpr nameExpr,
            IAnsiSymbolResolver symbolResolver,
            out string collectionName,
            out OraCustomTypeUsageTransformationUtils.CustomTypeCategory category)
            => TryGetCollectionVariableType(
                nameExpr,
                symbolResolver,
                out collectionName,
                out _,
                out category);

        private static bool TryGetCollectionVariableType(
            SqlExpr nameExpr,
            IAnsiSymbolResolver symbolResolver,
            out string collectionName,
            [NotNullWhen(true)] out ISqlSymbolType? collectionType,
            out OraCustomTypeUsageTransformationUtils.CustomTypeCategory category)
        {
            // All outputs are reset first, so a false return always leaves an empty name, a null
            // type and UNDEFINED.
            collectionName = string.Empty;
            collectionType = null;
            category = OraCustomTypeUsageTransformationUtils.CustomTypeCategory.UNDEFINED;

            // Member accesses such as rec.items are accepted only when OraRecordsUtils treats them
            // as object-like. The reported name is then the whole access in its original form.
            if (nameExpr is SqlMemberAccessExpr memberAccess)
            {
                if (!OraRecordsUtils.IsObjectLikeMemberAccess(memberAccess, symbolResolver, out _))
                    return false;

                collectionType = OraTypeSolver.Instance.GetType(
                    memberAccess,
                    symbolKey => symbolResolver.GetSymbol(symbolKey),
                    recursionContext: null,
                    forceOriginalType: false);

                // The resolved type must itself name a collection. A member of scalar type returns
                // false.
                if (collectionType == null || !IsCollection(symbolResolver, collectionType.Name))
                    return false;

                collectionName = memberAccess.GetName(NameFormat.Original);
                category = GetCollectionCategory(symbolResolver, collectionType.Name);
                return true;
            }

            // Any expression that is neither a member access nor a name fails.
            if (nameExpr is not ISqlName name)
                return false;

            string nodeName = name.GetName(NameFormat.Original);
            // The name is looked up as written and then without double quotes; the first symbol
            // found is used.
            var symbol = ResolveCollectionNameSymbol(symbolResolver, nodeName);

            // Requiring a non-type symbol means a bare collection type name is not taken for a
            // variable.
            if (symbol is null or ISqlCustomTypeSymbol)
                return false;

            // The type comes from the solver applied to the expression, not from the symbol found
            // above. That symbol only proves the name is a non-type symbol.
            collectionType = OraTypeSolver.Instance.GetType(
                nameExpr,
                symbolKey => symbolResolver.GetSymbol(symbolKey),
                recursionContext: null,
                forceOriginalType: false);

            if (collectionType == null || !IsCollection(symbolResolver, collectionType.Name))
                return false;

            collectionName = nodeName;
            category = GetCollectionCategory(symbolResolver, collectionType.Name);
            return true;
        }

        public static bool TryGetDenseCollectionElementType(
            SqlExpr nameExpr,
            IAnsiSymbolResolver symbolResolver,
            [NotNullWhen(true)] out ISqlSymbolType? elementType)
        {
            elementType = null;

            // Only the NESTEDTABLE category qualifies, so a VARRAY variable returns false. The
            // element type is the content type of the variable's collection type.
            if (!TryGetCollectionVariableType(
                    nameExpr,
                    symbolResolver,
                    out _,
                    out var collectionType,
                    out var category) ||
                category != OraCustomTypeUsageTransformationUtils.CustomTypeCategory.NESTEDTABLE ||
                !TryGetCollectionKind(symbolResolver, collectionType.Name, out var collectionKind) ||
                collectionKind is not ISqlCollectionCustomSymbolType { ContentType: { } contentType })
            {
                return false;
            }

            elementType = contentType;
            return true;
        }

        public static bool TryGetAssociativeCollectionElementType(
            SqlExpr nameExpr,
            IAnsiSymbolResolver symbolResolver,
            [NotNullWhen(true)] out SqlSymbolType? elementType)
        {
            elementType = null;

            // No category check is needed here, because the kind must be an associative-array
            // symbol with a non-null content type.
            if (!TryGetCollectionVariableType(
                    nameExpr,
                    symbolResolver,
                    out _,
                    out var collectionType,
                    out _) ||
                !TryGetCollectionKind(symbolResolver, collectionType.Name, out var collectionKind) ||
                collectionKind is not OraPlAssocArrayCustomTypeSymbol collection ||
                collection.ContentType is not { } contentType)
            {
                return false;
            }

            elementType = contentType;
            return true;
        }

        /// <summary>
        /// Resolves Oracle's associative-array indexing form <c>collection(key)</c> / <c>collection('key')</c>.
        /// Returns true only when the call has exactly one argument and the target is an associative-array variable.
        /// </summary>
        public static bool TryGetAssociativeElementAccess(
            SqlFunctionExpr node,
            OraToSnowContext ctx,
            out string collectionName,
            out AssociativeObjectKey key,
            out string recordFieldName)
            => TryGetAssociativeElementAccess(node, ctx.SymbolResolver, out collectionName, out key, out recordFieldName);

        public static bool TryGetAssociativeElementAccess(
            SqlFunctionExpr node,
            IAnsiSymbolResolver symbolResolver,
            out string collectionName,
            out AssociativeObjectKey key,
            out string recordFieldName)
        {
            // Outputs are reset so that every early return leaves an empty collection name and no
            // record field name.
            collectionName = string.Empty;
            key = default;
            recordFieldName = null;

            // Exactly one argument is required, matching the single key of collection(key). Calls
            // with zero or several arguments are ordinary function calls.
            if (node.ArgumentList.Arguments.Count != 1)
                return false;

            SqlExpr targetExpr;
            if (node.Name is SqlMemberAccessExpr memberAccess)
            {
                // Handles a record field holding an associative array, such as rec.items('k'). The
                // member access must resolve to the ASSOCIATIVEARRAY category.
                if (!TryGetCollectionVariableCategory(
                        memberAccess,
                        symbolResolver,
                        out _,
                        out var memberCategory) ||
                    memberCategory != OraCustomTypeUsageTransformationUtils.CustomTypeCategory.ASSOCIATIVEARRAY)
                {
                    return false;
                }

                // The owner must be a single name, so deeper chains such as a.b.items('k') are
                // rejected.
                if (memberAccess.Owner is not SqlSingleNameExpr { } memberOwnerName)
                    return false;

                collectionName = memberOwnerName.GetName(NameFormat.Original);
                if (string.IsNullOrEmpty(collectionName))
                    return false;

                // For rec.items('k') the collection name is rec, and the field name is ITEMS in
                // upper case.
                recordFieldName = memberAccess.Member.GetName(NameFormat.Original).ToUpperInvariant();
                targetExpr = memberAccess;
            }
            else if (UnwrapHostName(node.Name) is SqlSingleNameExpr { } nameExpr &&
                     TryGetCollectionVariableCategory(
                         nameExpr,
                         symbolResolver,
                         out collectionName,
                         out var category) &&
                     category == OraCustomTypeUsageTransformationUtils.CustomTypeCategory.ASSOCIATIVEARRAY)
            {
                targetExpr = nameExpr;
            }
            else
            {
                collectionName = string.Empty;
                return false;
            }

            // The single argument slot must be an SqlArgument. Otherwise all outputs are cleared
            // again.
            if (node.ArgumentList.Arguments[0] is not SqlArgument argument)
            {
                collectionName = string.Empty;
                recordFieldName = null;
                return false;
            }

            // The index kind comes from the target's resolved type. A literal key such as 'A' or
            // 42 becomes a literal key, and anything else keeps its expression.
            var indexKind = GetAssociativeIntegerIndexKind(targetExpr, symbolResolver);
            if (TryGetLiteralObjectKey(argument, out var objectKey))
                key = AssociativeObjectKey.Literal(objectKey, indexKind);
            else
                key = AssociativeObjectKey.Expression(argument.Expr, indexKind);

            return true;
        }

        /// <summary>
        /// Builds the Snow key argument for an object VARIANT map subscript.
        /// </summary>
        public static SqlExpr BuildAssociativeKeyArg(AssociativeObjectKey key)
        {
            // A literal key's text is already stripped of its quotes by TryGetLiteralObjectKey and
            // is emitted as a literal.
            if (key.IsLiteral)
            {
                return Sql.LiteralExpr(
                    Sql.Literal(key.LiteralText));
            }

            // An expression key must carry its expression. A missing one throws, rather than
            // producing an empty subscript.
            SqlExpr keyExpr = key.KeyExpression ??
                              throw new InvalidOperationException(
                                  "Associative expression key is missing KeyExpression.");

            // For integer-indexed arrays, the key is cast to NUMBER before conversion, so numeric
            // keys from differently typed expressions reach the string key in one common form.
            if (key.IsIntegerIndexed)
            {
                keyExpr = Sql.CastSpecification(
                    Sql.CastOperand(keyExpr),
                    Sql.CastTargetType(
                        Sql.SimpleDataType(
                            Sql.TypeAliasKeyword(SqlTypeAlias.NUMBER),
                            null)));
            }

            // VARIANT object keys are strings, so every expression key is wrapped in TO_VARCHAR.
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_VARCHAR"),
                Sql.ArgumentList(Sql.Argument(keyExpr)));
        }

        /// <summary>
        /// Builds the Snow source expression for reading a single object-VARIANT attribute.
        /// </summary>
        public static SqlExpr BuildRecordFieldMapAccess(string recordName, string fieldName)
        {
            // The record is bound as a host parameter, and the field name is used exactly as
            // given, with no case folding or quoting here. RecordObjectAccessor produces names in
            // the form this expects.
            return Sf.SemiStructuredAccessExpression(
                Sql.HostParameterName(Sql.SingleNameExpr(recordName)),
                Sql.SimpleName(fieldName));
        }

        /// <summary>
        /// Extracts the key from a quoted string literal argument (without its quotes) or from
        /// an integer literal argument. Returns false for host variables or other expressions.
        /// </summary>
        public static bool TryGetLiteralObjectKey(SqlArgument? argument, out string objectKey)
        {
            objectKey = string.Empty;

            // Only literal expressions qualify; host variables, names and calls return false.
            if (argument?.Expr is not SqlLiteralExpr literalExpr)
                return false;

            string raw = literalExpr.Literal.Text;
            if (string.IsNullOrEmpty(raw))
                return false;

            // A quoted string has its outer quotes removed, so 'abc' gives abc. Doubled inner
            // quotes are left as they are, so 'it''s' gives it''s, and '' fails because the key is
            // empty.
            if (raw.Length >= 2 && raw[0] == '\'' && raw[^1] == '\'')
            {
                objectKey = raw[1..^1];
                return objectKey.Length > 0;
            }

            // An unquoted integer literal is kept as its text. NumberStyles.Integer allows a
            // leading sign, so -7 qualifies, while 1.5 does not.
            if (long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out _))
            {
                objectKey = raw;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Resolves a collection *type/instance name* to its symbol regardless of how it's
        /// surfaced (varray / nested table / associative array -> ISqlCollectionCustomSymbolType).
        /// </summary>
        /// <remarks>
        /// Qualified logical collection variable names first resolve to their package
        /// variable type, then to the terminal collection type declaration.
        /// </remarks>
        public static bool TryGetCollectionKind(
            this IAnsiSymbolResolver symbolResolver,
            string collectionName,
            out ISqlSymbolType? collectionKind)
        {
            // Try resolving the qualified logical collection variable name to its package type first
            if (TryGetPackageCollectionTypeName(
                    symbolResolver,
                    collectionName,
                    out var packageName,
                    out var collectionTypeName))
            {
                // The declared type name is tried first, then its package-qualified form, and the
                // first one that resolves wins. For example, PKG.V_LIST declared as T_LIST tries
                // T_LIST and then PKG.T_LIST.
                foreach (string collectionTypeAlias in PackageCollectionTypeCandidates(
                             packageName,
                             collectionTypeName))
                {
                    if (TryResolveCollectionKind(
                            symbolResolver,
                            collectionTypeAlias,
                            out collectionKind))
                    {
                        return true;
                    }
                }
            }

            // When the input is not a package variable, or its type did not resolve, the input
            // itself is resolved as a collection name.
            return TryResolveCollectionKind(symbolResolver, collectionName, out collectionKind);
        }

        /// <summary>
        /// Package-local collection variables may store their declared type unqualified, e.g.
        /// T_COL_TYPE, while the symbol table registers it as PACKAGE.T_COL_TYPE.
        /// Yields the declared name and, when it is unqualified, the package-qualified alternative.
        /// </summary>
        private static IEnumerable<string> PackageCollectionTypeCandidates(
            string packageName,
            string collectionTypeName)
        {
            // The declared name always comes first, so a type already registered unqualified
            // resolves without the package prefix.
            yield return collectionTypeName;

            // An already qualified type name gets no second candidate.
            if (!collectionTypeName.Contains('.', StringComparison.Ordinal))
                yield return $"{packageName}.{collectionTypeName}";
        }

        private static bool TryResolveCollectionKind(
            IAnsiSymbolResolver symbolResolver,
            string collectionName,
            out ISqlSymbolType? collectionKind)
        {
            collectionKind = null;

            // An empty name never resolves, which is how callers with a missing type name get
            // false.
            if (string.IsNullOrEmpty(collectionName))
                return false;

            // The case-insensitive set records each name tried. The loop stops when a synonym
            // chain returns to a name already seen.
            var seenNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            string candidateName = collectionName;

            while (seenNames.Add(candidateName))
            {
                // The name is tried as written and then with its double quotes removed.
                foreach (string lookupName in CollectionLookupNames(candidateName))
                {
                    if (OraSymbolExtensions.IsTypeOf<SqlCollectionCustomSymbolType>(symbolResolver, lookupName, out collectionKind))
                        return true;
                }

                // For qualified names that resolve to nothing, the leaf type is tried when it is
                // reachable through the owner schema.
                if (TryUnqualifiedNameFallback(symbolResolver, candidateName, out collectionKind))
                    return true;

                // When no synonym points elsewhere, the search ends. Otherwise it repeats with the
                // synonym's real object name, so synonym S pointing at HR.T_TAB is resolved as
                // HR.T_TAB.
                if (!TryGetSynonymCollectionTarget(
                        symbolResolver,
                        candidateName,
                        out string targetName))
                {
                    break;
                }

                candidateName = targetName;
            }

            // Failed IsTypeOf calls may have written the out value, so it is cleared to keep the
            // contract that false means null.
            collectionKind = null;
            return false;
        }

        private static bool TryGetPackageCollectionTypeName(
            IAnsiSymbolResolver symbolResolver,
            string qualifiedVariableName,
            out string packageName,
            out string collectionTypeName)
        {
            packageName = string.Empty;
            collectionTypeName = string.Empty;

            int variableSeparator = qualifiedVariableName.LastIndexOf('.');
            // The split is at the last dot. A name without a dot, or with the dot first or last,
            // is not a package variable.
            if (variableSeparator <= 0 || variableSeparator == qualifiedVariableName.Length - 1)
                return false;

            packageName = qualifiedVariableName[..variableSeparator];
            // For A.B.V the package part is A.B and the variable is V.
            string variableName = qualifiedVariableName[(variableSeparator + 1)..];

            // The variable must be a local-variable symbol of the package with a named type. That
            // type name is what TryGetCollectionKind then resolves.
            if (!OraPackageVariablesTransformationUtils.TryGetPackageVariableSymbol(
                    Sql.SimpleName(variableName),
                    Sql.SimpleName(packageName),
                    symbolResolver,
                    out var packageVariableSymbol) ||
                packageVariableSymbol is not ILocalVariableSymbol packageVariable ||
                packageVariable.Type?.Name is not { } resolvedCollectionTypeName)
            {
                return false;
            }

            collectionTypeName = resolvedCollectionTypeName;
            return true;
        }

        private static bool TryGetSynonymCollectionTarget(
            IAnsiSymbolResolver symbolResolver,
            string collectionName,
            out string targetName)
        {
            targetName = string.Empty;
            // Synonyms are looked up with the SQL key factory.
            var symbol = symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(collectionName)) as
                SqlSynonymSymbol;

            // An unqualified name with no local synonym may still match a synonym found by the
            // resolver's unique cross-schema lookup.
            if (symbol == null && !collectionName.Contains('.'))
            {
                var crossSchemaSymbol = symbolResolver.ResolveUniqueCrossSchemaTarget(collectionName);
                symbol = crossSchemaSymbol as SqlSynonymSymbol;
            }

            if (symbol == null)
                return false;

            string realObjectName = symbol.GetRealObjectName();

            // A synonym without a real object name cannot be followed and counts as no target.
            if (string.IsNullOrEmpty(realObjectName))
                return false;

            targetName = realObjectName;
            return true;
        }

        private static bool TryUnqualifiedNameFallback(
            IAnsiSymbolResolver symbolResolver,
            string collectionName,
            out ISqlSymbolType? collectionKind)
        {
            collectionKind = null;

            // The leaf is the last part of the split name, unquoted. Only names of two or more
            // parts with a non-empty, dot-free leaf go on.
            var parts = CommonUtils.SplitQualifiedName(collectionName);
            string leafName = OraIdentifierUtils.Unquote(parts[^1]);
            if (parts.Count < 2 || leafName.Length == 0 || leafName.Contains('.'))
                return false;

            // The fallback applies only when the full name resolves to nothing, so an existing
            // symbol is never shadowed by its leaf.
            if (symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(collectionName)) != null)
                return false;

            string withoutQuotes = collectionName.Replace("\"", string.Empty);
            // The same rule holds for the quote-stripped form when it differs from the input.
            if (!string.Equals(withoutQuotes, collectionName, StringComparison.Ordinal) &&
                symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(withoutQuotes)) != null)
            {
                return false;
            }

            // For example, "HR"."T_TAB" with no HR.T_TAB symbol uses owner "HR" and leaf T_TAB. It
            // succeeds only when T_TAB is reachable through that schema and is a collection type.
            string ownerQualifier = string.Join('.', parts.Take(parts.Count - 1));
            var leafSymbol = symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(leafName));
            if (!OraBuiltInPackageUtils.IsReachableThroughSchema(leafSymbol, ownerQualifier))
                return false;

            return OraSymbolExtensions.IsTypeOf<SqlCollectionCustomSymbolType>(symbolResolver, leafName, out collectionKind);
        }

        private static IEnumerable<string> CollectionLookupNames(string name)
        {
            // The original spelling is always tried first.
            yield return name;

            string withoutQuotes = name.Replace("\"", string.Empty);
            // The quote-free form is added only when the name had quotes. For example, "T_Tab" in
            // quotes also tries T_Tab.
            if (!string.Equals(withoutQuotes, name, StringComparison.Ordinal))
                yield return withoutQuotes;
        }

        private static ISymbol? ResolveCollectionNameSymbol(
            IAnsiSymbolResolver symbolResolver,
            string nodeName)
        {
            foreach (string lookupName in CollectionLookupNames(nodeName))
            {
                // Variable lookups use the Oracle key factory, while type, synonym and fallback
                // lookups use the SQL key factory.
                var key = OraSymbolKeyFactory.Instance.CreateKey(lookupName);
                var symbol = symbolResolver.GetSymbol(key);
                if (symbol != null)
                    return symbol;
            }

            return null;
        }

        /// <summary>
        /// Owner access for accessor and PREV/NEXT index expressions detected on structured element collections.
        /// </summary>
        public static bool TryGetElementRecordFieldOwner(
            SqlExpr targetExpr,
            out SqlFunctionExpr? ownerAccess,
            out string fieldName)
        {
            ownerAccess = null;
            fieldName = string.Empty;

            // Matches coll(i).field parsed as a direct invocation without arguments on a
            // function-style subscript. The field name is the invoked method's name.
            if (targetExpr is SqlDirectInvocation
                {
                    ArgumentList.HasValue: false,
                    ValueExpressionPrimary: SqlFunctionExpr { } primaryOwner
                } accessor)
            {
                fieldName = accessor.MethodName.GetName();
                if (!string.IsNullOrEmpty(fieldName))
                {
                    ownerAccess = primaryOwner;
                    // The field name becomes a literal-ready object key, such as amount becoming
                    // AMOUNT.
                    fieldName = RecordObjectKeyLiteral(fieldName);
                    return true;
                }
            }

            // Matches coll(i).field parsed as a member access whose owner is the subscript call.
            // This branch is also reached when the first shape matched with an empty name.
            if (targetExpr is SqlMemberAccessExpr { Owner: SqlFunctionExpr { } memberOwner } memberAccess)
            {
                fieldName = memberAccess.Member.GetName();
                // When the default name format is empty, the simple format is tried before giving
                // up.
                if (string.IsNullOrEmpty(fieldName))
                    fieldName = memberAccess.Member.GetName(NameFormat.Simple);

                if (!string.IsNullOrEmpty(fieldName))
                {
                    ownerAccess = memberOwner;
                    fieldName = RecordObjectKeyLiteral(fieldName);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Strips a host-parameter wrapper (@name) and returns the wrapped expression.
        /// </summary>
        internal static SqlExpr UnwrapHostName(SqlExpr nameExpr)
            => nameExpr is SqlHostParameterName hostName ? hostName.Identifier : nameExpr;

        /// <summary>
        /// Host column reference -> @name (SqlHostParameterName wrapping) is expected by snowflake to access collections in this form.
        /// </summary>
        internal static SqlExpr BindCollectionOperand(SqlExpr collectionExpr)
        {
            // Names, whether bare or already host-wrapped, are rebuilt as a fresh host parameter
            // from their internal-format name, so a wrapped name is not wrapped twice. Other
            // expressions pass through unchanged.
            if (UnwrapHostName(collectionExpr) is SqlSingleNameExpr nameExpr)
                return Sql.HostParameterName(Sql.SingleNameExpr(nameExpr.GetName(NameFormat.Internal)));

            return collectionExpr;
        }

        /// <summary>
        /// Shared AST emitter for the generic SQL nodes built here, such as literals, casts and
        /// function calls.
        /// </summary>
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        /// <summary>
        /// Emitter for Snow-specific nodes, used for the semi-structured record field access.
        /// </summary>
        private static readonly SfEmit Sf = SfEmit.Instance;
        /// <summary>
        /// Type helper that decides which resolved types count as numeric when checking EXTEND and
        /// TRIM counts.
        /// </summary>
        private static readonly OraSymbolTypeHelper SymbolTypeHelper = new();

        /// <summary>
        /// Matches keys that can be written without quotes: an upper-case letter or underscore,
        /// then upper-case letters, digits, underscores or dollar signs. Lower-case or spaced keys
        /// fail and get quoted.
        /// </summary>
        private static readonly Regex FoldedIdentifierPattern =
            new("^[A-Z_][A-Z0-9_$]*$", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Integer index type names, compared case-insensitively. Both
        /// IsIntegerIndexedAssociativeCollection and the Integer kind of GetIntegerIndexKind read
        /// this set.
        /// </summary>
        private static readonly HashSet<string> IntegerIndexTypeNames =
            new(StringComparer.OrdinalIgnoreCase)
            {
                "PLS_INTEGER",
                "BINARY_INTEGER",
                "INTEGER",
                "INT",
                "NUMBER",
                "SIMPLE_INTEGER"
            };

        /// <summary>
        /// Index types that GetIntegerIndexKind reports as Natural, checked before the general
        /// integer set.
        /// </summary>
        private static readonly HashSet<string> NaturalIndexTypeNames =
            new(StringComparer.OrdinalIgnoreCase)
            {
                "NATURAL",
                "NATURALN"
            };

        /// <summary>
        /// Index types that GetIntegerIndexKind reports as Positive, checked after the natural set.
        /// </summary>
        private static readonly HashSet<string> PositiveIndexTypeNames =
            new(StringComparer.OrdinalIgnoreCase)
            {
                "POSITIVE",
                "POSITIVEN"
            };

        /// <summary>
        /// The length must exceed 2, so a name made of just two quote characters is not delimited
        /// and is upper-cased unchanged by RecordObjectKey.
        /// </summary>
        private static bool IsDelimited(string name) =>
            name.Length > 2 && name[0] == '"' && name[^1] == '"';
    }
}
