/*
 * Builds the BigQuery-to-Snowflake type mapper by passing the base mapper both the contract-less
 * type-replace delegates and those exported under "BQ->Snow".
 */
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.DataTypes;
using Miberia.Snow.AnsiToSnow.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.DataTypes
{
    [Export("BQ->Snow", typeof(ISqlDataTypeMapper))]
    public class BQDataTypeMapper : SqlDataTypeMapper
    {
        [ImportingConstructor]
        public BQDataTypeMapper([ImportMany] IEnumerable<ITypeReplaceDelegate> commonDelegates, [ImportMany("BQ->Snow")] IEnumerable<ITypeReplaceDelegate> delegates) : base(commonDelegates, delegates)
        {
        }
    }
}
