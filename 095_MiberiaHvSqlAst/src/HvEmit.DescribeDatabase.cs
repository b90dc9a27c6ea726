/*
 * Builds a DESCRIBE node for a database-or-schema object from DESCRIBE (made by SqlEmit), the
 * object keyword from DbSchemaConnectorKeyword, an optional dialect EXTENDED keyword and the name.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvDescribeDatabase DescribeDatabase(HvDbSchemaConnectorKeyword @object, SqlName name, bool? extended = null, Comments comments = default)
        {

            // A null extended falls back to describeDatabaseExtendedDefaultValue.
            // DescribeDatabase(o, n, extended: true) creates EXTENDED with the same comments as
            // DESCRIBE; otherwise the part is Option<HvKeyword>.Empty.
            return CreateDescribeDatabase
            (
                describe: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Describe, comments),
                @object: @object,
                extended: (extended ?? this.describeDatabaseExtendedDefaultValue)
                    ? Instance.Keyword(Ast.Keyword.Extended, comments)
                    : Option<HvKeyword>.Empty,
                name: name
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvDescribeDatabase CreateDescribeDatabase(SqlKeyword describe, HvDbSchemaConnectorKeyword @object, Option<HvKeyword> extended, SqlName name)
        {
            return new HvDescribeDatabase(describe, @object, extended, name);
        }
    }
}
