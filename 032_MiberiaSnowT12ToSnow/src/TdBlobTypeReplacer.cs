/*
 * Maps Teradata BLOB, BYTEA, LONG VARBYTE, IMAGE and VARBINARY types to a Snowflake binary type,
 * reporting BYTEA as the resolved type. The class is exported under the "T12->SqlSnow" contract,
 * so the Teradata data type mapper picks it up with the other replacers.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using SnowFlakeAst = Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(ITypeReplaceDelegate))]
    public class TdBlobTypeReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                yield return SqlType.Blob;
                yield return SqlType.Bytea;
                yield return SqlType.LongVarByte;
                yield return SqlType.Image;
                yield return SqlType.Varbinary;
            }
        }

        protected override SqlType GetReturnType(IType type, ToSnowContext context)
            => SqlType.Bytea;

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            SnowFlakeAst.SfBinaryType dataType = Sf.BinaryType();

            SqlType originalType = type.Value;
            // IMAGE and VARBINARY still convert to binary, but an EWI is attached to the new type
            // node. The other three source types convert without any issue.
            if (originalType == SqlType.Image || originalType == SqlType.Varbinary)
                AddEwi(dataType, ctx, Issue.TERADATA_VARBINARYE_TYPE_NOT_SUPPORTED);

            return dataType;
        }
    }
}
