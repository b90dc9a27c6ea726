using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Core.Identifiers;

namespace Snowflake.SnowConvert.Databases.SqlServer.Utils
{
    public static class SqlServerQueryUtils
    {
        /// <summary>
        /// Builds schema.object, with each part normalized on its own. With no parent schema only
        /// the object name is returned; the database is never included.
        /// </summary>
        public static string GetSchemaQualifiedName(ObjectSelector objectSelector)
        {
            var parts = new List<string>();

            if (!string.IsNullOrEmpty(objectSelector.ParentSchema))
            {
                parts.Add(SqlServerIdentifiers.NormalizeIdentifierPart(objectSelector.ParentSchema));
            }

            parts.Add(SqlServerIdentifiers.NormalizeIdentifierPart(objectSelector.ObjectName));

            return string.Join(".", parts);
        }

        /// <summary>
        /// Aggregates a correlated subquery's rows into a single string with FOR XML PATH(''), TYPE,
        /// which also works on SQL Server versions without STRING_AGG (added in SQL Server 2017).
        /// When a separator is given, it is prepended to every item and the leading one is removed with STUFF.
        /// </summary>
        public static string XmlPathConcat(string itemExpression, string fromWhereOrderBy, string separator = "") {
            // Each item is prefixed with the quoted separator. For "|||" and items A and B the
            // aggregate is "|||A|||B".
            var item = separator.Length == 0 ? itemExpression : $"'{separator}' + {itemExpression}";
            // The TYPE directive together with .value() brings back plain text, so characters such
            // as & and < are not left XML-escaped in the result.
            var aggregated = $"(SELECT {item} {fromWhereOrderBy} FOR XML PATH(''), TYPE).value('.', 'NVARCHAR(MAX)')";
            // STUFF removes separator.Length characters from position 1. In "|||A|||B" that
            // removes 3 characters and leaves "A|||B". With no separator the raw concatenation is
            // returned.
            return separator.Length == 0
                ? aggregated
                : $"STUFF({aggregated}, 1, {separator.Length}, '')";
        }
    }
}
