/*
 * Exposes the T-SQL-to-Snowflake data type mapper. It hands the base mapper both the unnamed
 * common type-replace delegates and the delegates exported under "TSql->Snow".
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.DataTypes;
using Miberia.Snow.AnsiToSnow.Interfaces;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

[Export("TSql->Snow", typeof(ISqlDataTypeMapper))]
public class TSqlDataTypeMapper : SqlDataTypeMapper
{
    [ImportingConstructor]
    public TSqlDataTypeMapper(
        [ImportMany] IEnumerable<ITypeReplaceDelegate> commonDelegates,
        [ImportMany("TSql->Snow")] IEnumerable<ITypeReplaceDelegate> delegates)
       : base(commonDelegates, delegates)
    {
    }
}
