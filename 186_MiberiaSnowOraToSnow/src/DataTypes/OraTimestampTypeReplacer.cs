/*
 * Normalises TIMESTAMP declarations that either lack a precision or carry a time-zone clause. A
 * missing precision is filled with 6. Any time-zone clause is then passed, with the size, to the
 * imported LocalTimeZoneTransformation, which builds the resulting node. A TIMESTAMP(3) without a
 * zone clause is not matched and stays as written.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraTimestampTypeReplacer : OraSingleReplaceAstDelegate<SqlTimestamp, SqlDateTime, OraToSnowContext>
    {
        private const int DefaultPrecision = 6;
        private readonly LocalTimeZoneTransformation localTimeZoneTransformation;

        [ImportingConstructor]
        public OraTimestampTypeReplacer(LocalTimeZoneTransformation localTimeZoneTransformation)
        {
            this.localTimeZoneTransformation = localTimeZoneTransformation;
        }

        protected override bool IsApplicable(SqlTimestamp node, OraToSnowContext context)
        {
            return !node.TimePrecision.HasValue || node.WithWithoutTimeZone.HasValue;
        }

        protected override SqlDateTime NewNode(SqlTimestamp node, OraToSnowContext ctx)
        {
            // When the precision is absent, the node is rebuilt with precision 6 and its original
            // zone clause, so a bare TIMESTAMP becomes TIMESTAMP(6) before the zone check.
            var size = node.TimePrecision.Value;
            if (size == null)
            {
                size = Sql.DataTypeSize(Sql.LiteralPrecision(DefaultPrecision));
                node = Sql.Timestamp(size, node.WithWithoutTimeZone.Value);
            }

            if (node.WithWithoutTimeZone.HasValue)
            {
                // The size, defaulted or original, is passed along so the zone-aware node keeps
                // the same precision.
                return localTimeZoneTransformation.GetTimestampTimezoneNode(node, size);
            }

            return node;
        }
    }
}
