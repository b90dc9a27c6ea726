/*
 * Holds a table named in a DELETE statement's FROM clause, with its optional alias and its
 * using-item node. Two entries compare equal by name: they are equal when either name of one
 * matches either name of the other, ignoring case.
 */
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Snow.Common
{
    public struct DeleteFromClauseElement
    {
        public ISqlName TableName { get; init; }

        public ISqlName AliasName { get; init; }

        public ISqlUsingItem ElementNode { get; init; }

        public override bool Equals(object obj)
        {
            if (obj is DeleteFromClauseElement other)
            {
                // For example, an entry with table Orders and alias o equals an entry whose table
                // name is O, because its alias matches.
                return MatchesName(other.TableName) || MatchesName(other.AliasName);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(TableName, AliasName);
        }

        /// <summary>
        /// Compares the SimpleQualified form of the given name with both of this entry's names. A
        /// null name on either side never matches.
        /// </summary>
        private bool MatchesName(ISqlName name)
        {
            if (name is null) return false;
            // Use NameFormat.SimpleQualified to get the actual identifier name without decorations (like quotes)
            var target = name.GetName(NameFormat.SimpleQualified);
            var tableNameStr = TableName?.GetName(NameFormat.SimpleQualified);
            var aliasNameStr = AliasName?.GetName(NameFormat.SimpleQualified);

            return (tableNameStr != null && tableNameStr.Equals(target, StringComparison.OrdinalIgnoreCase)) ||
                   (aliasNameStr != null && aliasNameStr.Equals(target, StringComparison.OrdinalIgnoreCase));
        }
    }
}
