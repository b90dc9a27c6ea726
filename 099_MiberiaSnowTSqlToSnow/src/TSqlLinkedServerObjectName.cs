using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Linked-server-qualified names are kept together to preserve their syntax.
    /// The first part is the linked server and the last part is the remote object.
    /// A remote object qualified only by database reads the default database
    /// schema. Remaining parts are reconstructed from the AST; when AST shape
    /// leaves a gap, the gap is empty.
    /// </summary>
    public static class TSqlLinkedServerObjectName
    {
        public const string LinkedServerReference = "LINKED SERVER REFERENCE";

        /// <summary>
        /// Server, database, schema and object. Only a name of exactly this many parts counts as
        /// linked-server-qualified.
        /// </summary>
        private const int LinkedServerNamePartCount = 4;
        private const char NamePartSeparator = '.';
        /// <summary>
        /// Substituted only for procedure names whose schema part is empty.
        /// </summary>
        private const string DefaultSchemaName = "dbo";

        /// <summary>
        /// Gets the remote two-part object name represented by the full
        /// name, ignoring the first part when the name is a linked-server
        /// reference.
        /// </summary>
        public static bool TryGetRemoteObjectName(ISqlName name, out string remoteObjectName)
        {
            // No schema substitute is given, so 'srv.db..t' gives false, while 'srv.db.s.t' gives
            // 'db.s.t'.
            return TryGetRemoteName(name, emptySchemaName: null, out remoteObjectName);
        }

        /// <summary>
        /// Gets the remote two-part object name represented by the source procedure
        /// name, ignoring the first part when the source is a linked-server
        /// reference. A remote procedure qualified only by database reads the
        /// default database schema.
        /// </summary>
        public static bool TryGetRemoteProcedureName(ISqlName name, out string remoteProcedureName)
        {
            // With the default schema, 'srv.db..p' gives 'db.dbo.p'.
            return TryGetRemoteName(name, DefaultSchemaName, out remoteProcedureName);
        }

        /// <summary>
        /// Determines whether a name contains a linked-server reference. The AST
        /// shape is sufficient to identify this kind of reference without checking
        /// SymbolTable.
        /// </summary>
        public static bool HasServerPart(ISqlName name)
        {
            var parts = GetWrittenParts(name);
            // Only the server part must be present. 'srv.db..t' counts, while 'db.s.t' has three
            // parts and does not.
            return parts.Count == LinkedServerNamePartCount && !string.IsNullOrEmpty(parts[0]);
        }

        /// <summary>
        /// Gets the source parts exactly as they were written. Empty strings
        /// indicate missing parts, such as a database-qualified remote object.
        /// </summary>
        public static bool TryGetLinkedServerParts(ISqlName name, out IReadOnlyList<string> parts)
        {
            parts = GetWrittenParts(name);
            // Unlike HasServerPart, every part must be non-empty, yet parts is filled even when
            // false is returned.
            return parts.Count == LinkedServerNamePartCount && !parts.Any(string.IsNullOrEmpty);
        }

        /// <summary>
        /// Gets the dotted name as written in the object name, including empty
        /// parts when the AST shape leaves gaps.
        /// </summary>
        public static string GetWrittenName(ISqlName name)
        {
            return string.Join(NamePartSeparator, GetWrittenParts(name));
        }

        /// <summary>
        /// Gets the written parts of a name from the first to the last part.
        /// Parts left out between separators are empty strings.
        /// </summary>
        public static List<string> GetWrittenParts(ISqlName name)
        {
            var parts = new List<string>();
            var current = name;

            if (current is SqlReferencedName referenced)
            {
                current = referenced.Name;
            }

            // Walks from the rightmost part leftward, so parts are collected in reverse.
            while (TrySplitLastPart(current, out var prefix, out var lastPart, out var separator))
            {
                parts.Add(lastPart);
                // A separator token may carry several dots when a part is left out, and each dot
                // after the first adds an empty part. A missing token counts as one dot.
                foreach (var _ in (separator ?? NamePartSeparator.ToString()).Where(c => c == NamePartSeparator).Skip(1))
                {
                    parts.Add(string.Empty);
                }

                current = prefix;
            }

            // The leftmost part remains once no further split is possible.
            parts.Add(current.GetName(NameFormat.Definition));

            parts.Reverse();
            return parts;
        }

        private static bool TryGetRemoteName(ISqlName name, string emptySchemaName, out string remoteName)
        {
            remoteName = string.Empty;

            var parts = GetWrittenParts(name);
            if (parts.Count != LinkedServerNamePartCount)
            {
                return false;
            }

            var remoteSchemaName = parts[2];
            if (string.IsNullOrEmpty(remoteSchemaName))
            {
                remoteSchemaName = emptySchemaName;
            }

            // Checked after substitution, so an empty schema fails only when no substitute was
            // given.
            if (string.IsNullOrEmpty(parts[0]) || string.IsNullOrEmpty(parts[1]) ||
                string.IsNullOrEmpty(remoteSchemaName) || string.IsNullOrEmpty(parts[3]))
            {
                return false;
            }

            remoteName = string.Join(
                NamePartSeparator,
                parts[1],
                remoteSchemaName,
                parts[3]);
            return true;
        }

        /// <summary>
        /// Only dotted names split. Any other node is a single part and ends the walk.
        /// </summary>
        private static bool TrySplitLastPart(ISqlName name, out ISqlName left, out string lastPart, out string separator)
        {
            switch (name)
            {
                case SqlDotName dotName:
                    left = dotName.Left;
                    lastPart = dotName.Right.GetName(NameFormat.Definition);
                    separator = dotName.Dot?.Text;
                    return true;
                case TSqlQualifiedNameExpr qualifiedName:
                    left = qualifiedName.Left;
                    lastPart = qualifiedName.Right.GetName(NameFormat.Definition);
                    separator = qualifiedName.Dot?.Text;
                    return true;
                default:
                    left = name;
                    lastPart = string.Empty;
                    separator = null;
                    return false;
            }
        }
    }
}
