/*
 * Maps catalog object names and their columns to target objects. Every member except
 * EquivalenceMapping has a default implementation, and UnconvertibleObjectIssues defaults to
 * empty. Names are built as schema.object, or as the object name alone when the schema is empty,
 * and then looked up in those dictionaries. Lookups that take a symbol also run IsApplicableTo;
 * lookups that take a string accept any dictionary hit. A mapping flagged RequiresDeclaredColumns
 * applies only to a built-in table or view symbol that has at least one column symbol.
 */
using System.Collections.Immutable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common
{
    public interface ISystemCatalogMapper
    {
        ImmutableDictionary<string, ObjectMapping> EquivalenceMapping { get; }

        /// <summary>
        /// Fully-qualified object names (e.g. <c>SYS.SOMEVIEW</c>) for catalog views that must
        /// be reported as conversion issues rather than redirected. Empty by default.
        /// </summary>
        ImmutableDictionary<string, IssueName> UnconvertibleObjectIssues => ImmutableDictionary<string, IssueName>.Empty;

        bool IsBuiltinViewOrTable(object symbol)
        {
            return symbol is ITableSymbol tableSymbol && tableSymbol.IsBuiltInElement ||
                   symbol is IViewSymbol viewSymbol && viewSymbol.IsBuiltInElement;
        }

        /// <summary>
        /// This is a plain dictionary lookup, so name matching follows whatever comparer
        /// EquivalenceMapping was built with.
        /// </summary>
        bool TryGetMapping(string objectName, out ObjectMapping mapping)
            => EquivalenceMapping.TryGetValue(objectName, out mapping);

        bool TryGetMapping(IDdlSymbol symbol, out ObjectMapping mapping)
        {
            if (symbol == null)
            {
                mapping = null;
                return false;
            }

            // A name hit alone is not enough: the mapping must also pass IsApplicableTo, or
            // mapping is reset to null and the call reports no match.
            if (!TryGetMapping(GetObjectName(symbol), out mapping))
            {
                return false;
            }

            if (IsApplicableTo(mapping, symbol))
            {
                return true;
            }

            mapping = null;
            return false;
        }

        bool TryGetUnconvertibleObjectIssue(string objectName, out IssueName issue)
        {
            if (UnconvertibleObjectIssues.TryGetValue(objectName, out issue))
            {
                return true;
            }

            // DummyIssue stands for "no issue" here, the same value that ObjectMapping.HasIssue
            // treats as absent.
            issue = IssueName.DummyIssue;
            return false;
        }

        bool TryGetUnconvertibleObjectIssue(IDdlSymbol symbol, out IssueName issue)
        {
            if (symbol == null)
            {
                issue = IssueName.DummyIssue;
                return false;
            }

            return TryGetUnconvertibleObjectIssue(GetObjectName(symbol), out issue);
        }

        bool TryToMapTable(IDdlSymbol symbol, out string objectMapped)
        {
            if (TryGetMapping(symbol, out var mapping) && mapping != null)
            {
                objectMapped = mapping.TargetObject;
                return true;
            }

            objectMapped = string.Empty;
            return false;
        }

        /// <summary>
        /// Unlike the symbol overload, this one skips IsApplicableTo. A mapping that requires
        /// declared columns therefore still maps by name alone.
        /// </summary>
        bool TryToMapTable(string objectName, out string objectMapped)
        {
            if (EquivalenceMapping.TryGetValue(objectName, out ObjectMapping mapping))
            {
                objectMapped = mapping.TargetObject;
                return true;
            }

            objectMapped = string.Empty;
            return false;
        }

        bool TryToMapColumn(IDdlSymbol symbol, string column, out string objectName, out IReadOnlyList<string> columnMapped)
        {
            if (symbol == null)
            {
                objectName = string.Empty;
                columnMapped = Array.Empty<string>();
                return false;
            }

            // objectName is set before the lookup, so any non-null symbol returns its composed
            // name even when the column has no mapping.
            objectName = GetObjectName(symbol);
            // The column has its identifier delimiters stripped before lookup, and a null column
            // is looked up as an empty string.
            if (EquivalenceMapping.TryGetValue(objectName, out ObjectMapping mapping) &&
                IsApplicableTo(mapping, symbol) &&
                mapping.ColumnsMapping.TryGetValue(CommonUtils.StripIdentifierDelimiters(column ?? string.Empty), out columnMapped))
            {
                return true;
            }

            columnMapped = Array.Empty<string>();
            return false;
        }

        bool TryToMapColumn(string objectName, string column, out IReadOnlyList<string> columnMapped)
        {
            if (EquivalenceMapping.TryGetValue(objectName, out ObjectMapping mapping) &&
                mapping.ColumnsMapping.TryGetValue(CommonUtils.StripIdentifierDelimiters(column ?? string.Empty), out columnMapped))
            {
                return true;
            }

            columnMapped = Array.Empty<string>();
            return false;
        }

        private bool IsApplicableTo(ObjectMapping mapping, IDdlSymbol symbol)
        {
            if (mapping == null)
            {
                return false;
            }

            if (!mapping.RequiresDeclaredColumns)
            {
                return true;
            }

            return DeclaresColumns(symbol);
        }

        /// <summary>
        /// Symbols may be null, and the comparison with true turns that case into false. A built-in
        /// table that has no column children also gives false.
        /// </summary>
        private bool DeclaresColumns(IDdlSymbol symbol)
        {
            if (!IsBuiltinViewOrTable(symbol))
            {
                return false;
            }

            return symbol.Symbols?.OfType<IColumnSymbol>().Any() == true;
        }

        private string GetObjectName(IDdlSymbol symbol)
        {
            var objectName = string.Empty;
            // For example, schema SYS and object SOMEVIEW give SYS.SOMEVIEW. An empty or null
            // schema gives SOMEVIEW with no leading dot.
            if (!string.IsNullOrEmpty(symbol.SchemaName))
            {
                objectName = symbol.SchemaName + ".";
            }

            objectName += symbol.ObjectName;
            return objectName;
        }

        /// <summary>
        /// Holds one redirect: the target object name, a source-to-target column map (one source
        /// column may map to several target columns), an optional issue and helper name, and flags
        /// that limit when the mapping applies.
        /// </summary>
        public class ObjectMapping(
            string targetObject,
            Dictionary<string, IReadOnlyList<string>> columnsMapping,
            IssueName issue = IssueName.DummyIssue,
            string helperName = null,
            bool preservesRowCountWhenFilterEmitted = false,
            bool requiresDeclaredColumns = false,
            bool targetIsAccountScoped = false)
        {
            /// <summary>
            /// This constructor builds an empty column map with a case-insensitive comparer, so
            /// column lookups on such a mapping ignore case.
            /// </summary>
            public ObjectMapping(string targetObject) : this(targetObject, new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase))
            {
                // No extra construction is needed for a table or view with a same-name target.
            }

            public string TargetObject { get; private set; } = targetObject;

            public Dictionary<string, IReadOnlyList<string>> ColumnsMapping { get; private set; } = columnsMapping;

            public IssueName Issue { get; private set; } = issue;

            /// <summary>
            /// An issue equal to DummyIssue means no issue is attached.
            /// </summary>
            public bool HasIssue => Issue != IssueName.DummyIssue;

            public string HelperName { get; private set; } = helperName;

            /// <summary>
            /// True when <see cref="TargetObject"/> is a view whose definition returns exactly
            /// one row for the current database context unconditionally, so an original
            /// <c>WHERE</c> clause can be kept without changing the row count.
            /// </summary>
            public bool PreservesRowCountWhenFilterEmitted { get; } = preservesRowCountWhenFilterEmitted;

            public bool RequiresDeclaredColumns { get; private set; } = requiresDeclaredColumns;

            /// <summary>
            /// True when the target Snowflake view can only answer for its own account
            /// (e.g. relies on <c>CURRENT_ACCOUNT()</c>).
            /// </summary>
            public bool TargetIsAccountScoped { get; private set; } = targetIsAccountScoped;
        }
    }
}
