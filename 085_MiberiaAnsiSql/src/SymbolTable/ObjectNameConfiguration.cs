/*
 * Splits a possibly qualified SQL name into database, schema and object positions, and derives
 * related name strings. BuildObjectNames is the shared core. It keeps up to a limit of name parts,
 * joins any extra parts onto the last kept one, pads the front with nulls to three entries and
 * fills empty database and schema slots from defaults. It can also add a full dotted name.
 * Subclasses supply the part limit, whether a whole quoted qualified name is allowed, and the
 * quote character. The public methods choose the limit, and some append a parenthesised list of
 * parameter types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.SymbolTable
{
    /// <summary>
    /// Base implementation for retrieving and manipulating symbol names.
    /// </summary>
    public abstract class ObjectNameConfiguration : IObjectNameConfiguration
    {
        /// <summary>
        /// The indexes count from the front of the padded list, which has at least three entries:
        /// database, schema, object.
        /// </summary>
        private const int ExpectedNamesLimitCount = 3;
        private const int ExpectedNameIndex = ExpectedNamesLimitCount - 1;
        private const int ExpectedSchemaIndex = ExpectedNamesLimitCount - 2;
        private const int ExpectedDatabaseIndex = ExpectedNamesLimitCount - 3;
        public abstract int LanguageNamesLimitCount { get; }
        /// <summary>
        /// The definition of sql object can have one more level of nesting
        /// </summary>
        public virtual int DefinitionNamesLimitCount => LanguageNamesLimitCount;
        public abstract bool EnclosedQualifiedNamesAllowed { get; }
        public abstract char QuotedIdentifiersCharacter { get; }

        public string GetObjectName(ISqlName node)
        {
            return GetObjectNames(node)[ExpectedNameIndex];
        }

        public string GetSchemaName(ISqlName node)
        {
            return GetObjectNames(node)[ExpectedSchemaIndex];
        }

        public string GetDatabaseName(ISqlName node)
        {
            return GetObjectNames(node)[ExpectedDatabaseIndex];
        }

        public IList<string> GetObjectNames(
            ISqlName node,
            IEnumerable<ITypedParameter> parameters,
            string database = null,
            string schema = null)
        {
            return AppendParameterTypes(GetObjectNames(node, database, schema), parameters);
        }

        public IList<string> GetDefinitionObjectNames(
            ISqlName node,
            IEnumerable<ITypedParameter> parameters,
            string database = null,
            string schema = null)
        {
            // The Max call keeps definitions from allowing fewer parts than ordinary names.
            var namesLimitCount = Math.Max(DefinitionNamesLimitCount, LanguageNamesLimitCount);
            return AppendParameterTypes(
                BuildObjectNames(node, namesLimitCount, database, schema),
                parameters);
        }

        public IList<string> GetTargetObjectNames(
            ISqlName node,
            IEnumerable<ITypedParameter> parameters)
        {
            // Targets always use three parts and get no database or schema defaults.
            return AppendParameterTypes(
                BuildObjectNames(node, ExpectedNamesLimitCount, null, null),
                parameters);
        }

        public IList<string> GetObjectNames(
            ISqlName node,
            string database = null,
            string schema = null,
            bool includeFullObjectName = false)
        {
            return BuildObjectNames(node, LanguageNamesLimitCount, database, schema, includeFullObjectName);
        }

        public int NameCount(ISqlName node)
        {
            // With a limit of 3, "s.t" becomes [null, s, t], which counts as 2.
            return GetObjectNames(node).Count(x => !string.IsNullOrEmpty(x));
        }

        public bool IsEnclosedQualifiedName(ISqlName node)
        {
            if (node == null)
            {
                return false;
            }

            // Only the first part is checked. With a double-quote character, a single part such as
            // "db.s.t" in quotes counts as enclosed.
            var names = node.Names.ToArray();

            // It should be both enclosed qualified and not really qualified
            return EnclosedQualifiedNamesAllowed && names[0].StartsWith(QuotedIdentifiersCharacter) &&
                   names[0].Contains('.');
        }

        public static string GetSafeTypeName(ITypedParameter parameter)
        {
            // A compound with a parse error gets a placeholder, and a missing type gives
            // "UNKNOWN".
            if (parameter is ICompound { IsError: true })
            {
                return "PARSING ERROR";
            }

            return parameter.GetParameterType()?.GetTypeName() ?? "UNKNOWN";
        }

        private static IList<string> AppendParameterTypes(
            IList<string> names,
            IEnumerable<ITypedParameter> parameters)
        {
            if (parameters == null)
            {
                return names;
            }

            var typeNames = parameters.Select(GetSafeTypeName);
            // The list is appended to the last entry. For example, [null, s, f] with two
            // parameters becomes f(type1,type2). Empty parameters give "f()", and null leaves the
            // names unchanged.
            names[^1] += "(" + string.Join(',', typeNames) + ")";
            return names;
        }

        private List<string> BuildObjectNames(
            ISqlName node,
            int namesLimitCount,
            string database,
            string schema,
            bool includeFullObjectName = false)
        {
            var names = new List<string>();
            var parts = GetNameParts(node, out var isEnclosedFullName);
            // With a limit of 2, the parts a, b, c become [a, b.c].
            foreach (var part in parts)
            {
                if (names.Count < namesLimitCount)
                {
                    names.Add(part);
                }
                else
                {
                    // Combine all the extra parts
                    names[^1] += "." + part;
                }
            }

            // Expect three elements. Fill beginning nulls.
            for (var i = names.Count; i < ExpectedNamesLimitCount; i++)
            {
                // Inserting at the front shifts parts right, so the last part stays the object
                // name. For example, [t] becomes [null, null, t].
                names.Insert(0, null);
            }

            // Defaults fill only gaps; explicit parts take priority.
            names[0] ??= database;
            names[1] ??= schema;

            if (includeFullObjectName)
            {
                // The full name joins the non-empty entries with dots and re-wraps them in quote
                // characters when the source name was enclosed.
                names.Add(BuildFullName(names, isEnclosedFullName));
            }

            return names;
        }

        private IEnumerable<string> GetNameParts(ISqlName node, out bool isEnclosedFullName)
        {
            isEnclosedFullName = false;
            if (node == null)
            {
                return Array.Empty<string>();
            }

            isEnclosedFullName = IsEnclosedQualifiedName(node);
            // An enclosed name has quote characters trimmed from each part and is split on dots,
            // so "db.s.t" in quotes yields db, s, t.
            return isEnclosedFullName
                ? node.Names.SelectMany(x => x.Trim(QuotedIdentifiersCharacter).Split('.'))
                : node.Names;
        }

        private string BuildFullName(IEnumerable<string> parts, bool isEnclosedFullName)
        {
            var unquoted = string.Join('.', parts.Where(x => !string.IsNullOrEmpty(x)));
            return isEnclosedFullName ? $"{QuotedIdentifiersCharacter}{unquoted}{QuotedIdentifiersCharacter}" : unquoted;
        }
    }
}
