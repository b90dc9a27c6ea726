/*
 * Maps the names of the built-in describe record types (DESC_REC…) and their collection types
 * (DESC_TAB…) to fixed field layouts, so converted code can know each field and its Snowflake
 * type. TryResolve tries the given name and then its resolved type name. It matches only the
 * object-name part against a case-insensitive catalog, and a built-in package check must then
 * confirm the candidate. Each OraBuiltInDescribeField builds its own data type and default
 * literal. BuildDefaultsObjectConstruct turns a whole layout into one object-construct expression
 * of name/default pairs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// The domain alone decides which data type and default literal a field produces.
    /// </summary>
    public enum OraBuiltInDescribeFieldDomain
    {
        Number,
        Varchar,
        Boolean
    }

    /// <summary>
    /// Immutable description of one record field; instances come only from the Number, Varchar and
    /// Boolean factories.
    /// </summary>
    public sealed class OraBuiltInDescribeField
    {
        /// <summary>
        /// Number fields become an integer type with this precision and a scale of 0.
        /// </summary>
        private const int IntegerPrecision = 38;

        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;

        private readonly OraBuiltInDescribeFieldDomain domain;
        /// <summary>
        /// Only read for the Varchar domain; the Number and Boolean factories pass 0.
        /// </summary>
        private readonly int width;

        private OraBuiltInDescribeField(
            string name,
            OraBuiltInDescribeFieldDomain domain,
            int width)
        {
            Name = name;
            this.domain = domain;
            this.width = width;
        }

        public string Name { get; }

        public static OraBuiltInDescribeField Number(string name)
        {
            return new OraBuiltInDescribeField(name, OraBuiltInDescribeFieldDomain.Number, 0);
        }

        public static OraBuiltInDescribeField Varchar(string name, int width)
        {
            return new OraBuiltInDescribeField(name, OraBuiltInDescribeFieldDomain.Varchar, width);
        }

        public static OraBuiltInDescribeField Boolean(string name)
        {
            return new OraBuiltInDescribeField(name, OraBuiltInDescribeFieldDomain.Boolean, 0);
        }

        /// <summary>
        /// Chooses the type by domain. Varchar with width 32 gives VARCHAR(32). Boolean gives
        /// BOOLEAN with no size. The Number domain falls to the default arm, which gives a number
        /// type with precision 38 and scale 0.
        /// </summary>
        public SqlDataType BuildDataType()
        {
            return domain switch
            {
                OraBuiltInDescribeFieldDomain.Varchar => Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.Varchar),
                    Sql.DataTypeSize(Sql.LiteralPrecision(width))),
                OraBuiltInDescribeFieldDomain.Boolean => Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.Boolean)),
                _ => Sf.NumberType(
                    Sql.DataTypeSize(
                        Sql.LiteralPrecision(IntegerPrecision),
                        comma: true,
                        scale: Sql.LiteralPrecision(0)))
            };
        }

        /// <summary>
        /// Boolean fields default to the TRUE literal and Number fields to 0. Varchar fields get a
        /// string literal, so every field in a layout has a typed initial value.
        /// </summary>
        public SqlExpr BuildDefaultValue()
        {
            return domain switch
            {
                OraBuiltInDescribeFieldDomain.Varchar => Sql.LiteralExpr(Sql.Literal("")),
                OraBuiltInDescribeFieldDomain.Boolean => Sql.LiteralExpr(
                    Sql.Literal("TRUE", LiteralKind.Bool)),
                _ => Sql.LiteralExpr(Sql.Literal(0))
            };
        }
    }

    public static class OraBuiltInDescribeTypeCatalog
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// The record and collection maps share these three lists. Plain and "2" types differ only
        /// in COL_NAME width (32 against 32767). The "3" list adds the two type-name fields, and
        /// the "4" names reuse it unchanged.
        /// </summary>
        private static readonly IReadOnlyList<OraBuiltInDescribeField> DescRecFields =
            BuildRecordFields(columnNameWidth: 32, typeNameFields: false);
        private static readonly IReadOnlyList<OraBuiltInDescribeField> DescRec2Fields =
            BuildRecordFields(columnNameWidth: 32767, typeNameFields: false);
        private static readonly IReadOnlyList<OraBuiltInDescribeField> DescRec3Fields =
            BuildRecordFields(columnNameWidth: 32767, typeNameFields: true);

        /// <summary>
        /// Case-insensitive keys, so a lowercase desc_tab matches too. The collection names map to
        /// the layout of their element record.
        /// </summary>
        private static readonly Dictionary<string, IReadOnlyList<OraBuiltInDescribeField>>
            CollectionElementFields = new(StringComparer.OrdinalIgnoreCase)
            {
                ["DESC_TAB"] = DescRecFields,
                ["DESC_TAB2"] = DescRec2Fields,
                ["DESC_TAB3"] = DescRec3Fields,
                ["DESC_TAB4"] = DescRec3Fields
            };

        /// <summary>
        /// Record names use the same shared layouts as their matching collection names.
        /// </summary>
        private static readonly Dictionary<string, IReadOnlyList<OraBuiltInDescribeField>>
            RecordFields = new(StringComparer.OrdinalIgnoreCase)
            {
                ["DESC_REC"] = DescRecFields,
                ["DESC_REC2"] = DescRec2Fields,
                ["DESC_REC3"] = DescRec3Fields,
                ["DESC_REC4"] = DescRec3Fields
            };

        /// <summary>
        /// True exactly when the name resolves to a built-in describe collection; the field list is
        /// thrown away.
        /// </summary>
        public static bool IsDescribeCollection(
            IAnsiSymbolResolver symbolResolver,
            string collectionName)
        {
            return TryGetCollectionElementFields(
                symbolResolver,
                collectionName,
                out _);
        }

        public static bool TryGetCollectionElementFields(
            IAnsiSymbolResolver symbolResolver,
            string collectionName,
            [NotNullWhen(true)] out IReadOnlyList<OraBuiltInDescribeField> fields)
        {
            return TryResolve(
                symbolResolver,
                collectionName,
                CollectionElementFields,
                isCollection: true,
                out fields);
        }

        public static bool TryGetRecordFields(
            IAnsiSymbolResolver symbolResolver,
            string recordName,
            [NotNullWhen(true)] out IReadOnlyList<OraBuiltInDescribeField> fields)
        {
            return TryResolve(
                symbolResolver,
                recordName,
                RecordFields,
                isCollection: false,
                out fields);
        }

        /// <summary>
        /// False if the collection does not resolve or if no field has the given name; field stays
        /// null in both cases.
        /// </summary>
        public static bool TryGetCollectionElementField(
            IAnsiSymbolResolver symbolResolver,
            string collectionName,
            string fieldName,
            [NotNullWhen(true)] out OraBuiltInDescribeField? field)
        {
            field = null;
            return TryGetCollectionElementFields(symbolResolver, collectionName, out var fields) &&
                TryGetField(fields, fieldName, out field);
        }

        /// <summary>
        /// Same two-step lookup as the collection variant, but it resolves the name as a record
        /// type.
        /// </summary>
        public static bool TryGetRecordField(
            IAnsiSymbolResolver symbolResolver,
            string recordName,
            string fieldName,
            [NotNullWhen(true)] out OraBuiltInDescribeField? field)
        {
            field = null;
            return TryGetRecordFields(symbolResolver, recordName, out var fields) &&
                TryGetField(fields, fieldName, out field);
        }

        public static IReadOnlyList<string> GetFieldNames(
            IReadOnlyList<OraBuiltInDescribeField> fields)
        {
            return fields.Select(field => field.Name).ToList();
        }

        /// <summary>
        /// The arguments alternate name literal and default value, so N fields give 2N arguments.
        /// For example, the 11-field DESC_REC layout gives 22 arguments, starting with 'COL_TYPE',
        /// 0.
        /// </summary>
        public static SqlExpr BuildDefaultsObjectConstruct(
            IReadOnlyList<OraBuiltInDescribeField> fields)
        {
            var arguments = new List<SqlExpr>(fields.Count * 2);
            foreach (var field in fields)
            {
                arguments.Add(Sql.LiteralExpr(Sql.Literal(field.Name)));
                arguments.Add(field.BuildDefaultValue());
            }

            return OraCollectionExpressionBuilder.BuildObjectConstruct(arguments);
        }

        private static bool TryGetField(
            IReadOnlyList<OraBuiltInDescribeField> fields,
            string fieldName,
            [NotNullWhen(true)] out OraBuiltInDescribeField? field)
        {
            // Case-insensitive match on the field name; the first match wins, and null signals
            // absence.
            field = fields.FirstOrDefault(candidate =>
                candidate.Name.Equals(fieldName, StringComparison.OrdinalIgnoreCase));
            return field != null;
        }

        private static bool TryResolve(
            IAnsiSymbolResolver symbolResolver,
            string name,
            Dictionary<string, IReadOnlyList<OraBuiltInDescribeField>> catalog,
            bool isCollection,
            [NotNullWhen(true)] out IReadOnlyList<OraBuiltInDescribeField> fields)
        {
            // The out value is only meaningful when true is returned; null or empty names are
            // rejected before any resolution.
            fields = null!;
            if (string.IsNullOrEmpty(name)) return false;

            foreach (var candidate in TypeNameCandidates(symbolResolver, name))
            {
                // Only the object-name part is looked up, so a qualified candidate is found by its
                // last component.
                NameManipulationUtils.GetNameParts(candidate, out _, out string objectName);
                if (!catalog.TryGetValue(objectName, out var catalogFields)) continue;

                // A catalog hit alone is not enough. The candidate must also pass the built-in
                // package check for the requested kind, so a same-named type that fails that check
                // is skipped.
                bool matches = isCollection
                    ? OraBuiltInPackageUtils.IsBuiltInPackageCollection(candidate, symbolResolver)
                    : OraBuiltInPackageUtils.IsBuiltInPackageCustomType(candidate, symbolResolver);
                if (!matches) continue;

                fields = catalogFields;
                return true;
            }

            return false;
        }

        private static IEnumerable<string> TypeNameCandidates(
            IAnsiSymbolResolver symbolResolver,
            string name)
        {
            // The name as written is tried first, before any type resolution.
            yield return name;

            // Resolves the name through the symbol table to a type. A name whose type is DESC_TAB
            // therefore also matches the collection catalog.
            var resolvedTypeName = OraTypeSolver.Instance.GetType(
                Sql.SingleNameExpr(name),
                symbolKey => symbolResolver.GetSymbol(symbolKey))?.Name;
            // The resolved name is yielded only if it is present and differs from the input,
            // ignoring case, so the same candidate is never tested twice.
            if (!string.IsNullOrEmpty(resolvedTypeName) &&
                !resolvedTypeName.Equals(name, StringComparison.OrdinalIgnoreCase))
            {
                yield return resolvedTypeName;
            }
        }

        /// <summary>
        /// Builds 11 base fields, or 13 with typeNameFields. COL_SCHEMA_NAME and COL_TYPE_NAME are
        /// fixed at width 32; only COL_NAME takes the width argument.
        /// </summary>
        private static IReadOnlyList<OraBuiltInDescribeField> BuildRecordFields(
            int columnNameWidth,
            bool typeNameFields)
        {
            var fields = new List<OraBuiltInDescribeField>
            {
                OraBuiltInDescribeField.Number("COL_TYPE"),
                OraBuiltInDescribeField.Number("COL_MAX_LEN"),
                OraBuiltInDescribeField.Varchar("COL_NAME", columnNameWidth),
                OraBuiltInDescribeField.Number("COL_NAME_LEN"),
                OraBuiltInDescribeField.Varchar("COL_SCHEMA_NAME", 32),
                OraBuiltInDescribeField.Number("COL_SCHEMA_NAME_LEN"),
                OraBuiltInDescribeField.Number("COL_PRECISION"),
                OraBuiltInDescribeField.Number("COL_SCALE"),
                OraBuiltInDescribeField.Number("COL_CHARSETID"),
                OraBuiltInDescribeField.Number("COL_CHARSETFORM"),
                OraBuiltInDescribeField.Boolean("COL_NULL_OK")
            };

            if (typeNameFields)
            {
                fields.Add(OraBuiltInDescribeField.Varchar("COL_TYPE_NAME", 32));
                fields.Add(OraBuiltInDescribeField.Number("COL_TYPE_NAME_LEN"));
            }

            return fields;
        }
    }
}
