/*
 * Replaces ARRAY types with the target array type and produces no size for them. Array types whose
 * parent is a BigQuery array literal get null instead of a type. When the optional migration data
 * service enables interval datatypes, an array whose element type is INTERVAL gets an EWI.
 */
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.DataTypes
{
    [Export("BQ->Snow", typeof(ITypeReplaceDelegate))]
    public class BQArrayReplacer : TypeReplaceDelegate
    {
        private readonly IMigrationDataService MigrationDataService;

        [ImportingConstructor]
        public BQArrayReplacer(
            [Import(AllowDefault = true)] IMigrationDataService migrationDataService
        )
        {
            // The import allows a default, so this field can be null, which is why it is read with
            // the null-conditional operator.
            MigrationDataService = migrationDataService;
        }

        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                yield return SqlType.Array;
            }
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            if (ctx.Parent is BQArrayLiteralExpr)
            {
                return null;
            }

            var transformed = Sf.ArrayType();
            // All three conditions must hold: the service is present, UseIntervalDatatype is true,
            // and the element type is an interval type.
            if (MigrationDataService?.UseIntervalDatatype == true && type is SqlArrayType { DataType: SqlIntervalType })
            {
                AddEwi(transformed, ctx, Issues.IssueName.ArrayIntervalDatatypeNotSupported);
            }

            return transformed;
        }

        protected override SqlDataTypeSize CreateTypeSize(IType type, ToSnowContext context) => null;
    }
}
