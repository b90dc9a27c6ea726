/*
 * Supplies the Netezza-to-Snowflake data type mapper by reusing the PostgreSQL mapper unchanged.
 * Its type replacements come from two imports: delegates exported with no contract name, and
 * delegates exported as "Nz->Snow", such as NzSimpleDataTypeReplacer.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.PgToSnow.DataTypes;

namespace Miberia.Snow.NzToSnow.DataTypes
{
    [Export("Nz->Snow", typeof(ISqlDataTypeMapper))]
    public class NzDataTypeMapper : PgDataTypeMapper
    {
        [ImportingConstructor]
        public NzDataTypeMapper(
            [ImportMany] IEnumerable<ITypeReplaceDelegate> commonDelegates,
            [ImportMany("Nz->Snow")] IEnumerable<ITypeReplaceDelegate> delegates) 
            : base(commonDelegates, delegates)
        {
        }
    }
}
