/*
 * Reports a sequence data type option. The argument is the AS token followed by the alias text of
 * the data type.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.CreateSequence
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgSqlSequenceGeneratorDataTypeOptionReplacer : PgBaseCommentSequenceOutEwiReplacer<SqlSequenceGeneratorDataTypeOption>
    {
        protected override string[] EwiArguments(SqlSequenceGeneratorDataTypeOption node, PgToSnowContext ctx)
        {
            // The cast throws unless the data type is a SqlSimpleDataType. With tokens AS and
            // bigint, the argument is "AS bigint".
            return new[] { $"{node.Aas.Text} {((SqlSimpleDataType)node.DataType).TypeAlias.Text}" };
        }
    }
}
