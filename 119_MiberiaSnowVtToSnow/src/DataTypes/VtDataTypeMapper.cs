/*
 * Exported under the "Vt->Snow" contract as an ISqlDataTypeMapper. It adds no logic of its own: it
 * passes two sets of ITypeReplaceDelegate exports to SqlDataTypeMapper, those with no contract
 * name and those exported under "Vt->Snow".
 */
using System.Collections.Generic;

using Miberia.Snow.AnsiToSnow.DataTypes;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.VtToSnow.DataTypes
{
    [Export("Vt->Snow", typeof(ISqlDataTypeMapper))]
    public class VtDataTypeMapper : SqlDataTypeMapper
    {
        [ImportingConstructor]
        public VtDataTypeMapper(
            [ImportMany] IEnumerable<ITypeReplaceDelegate> commonDelegates,
            [ImportMany("Vt->Snow")] IEnumerable<ITypeReplaceDelegate> delegates)
            : base(commonDelegates, delegates)
        {
        }
    }
}
