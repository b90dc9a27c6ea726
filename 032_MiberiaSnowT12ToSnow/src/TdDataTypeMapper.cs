/*
 * Supplies the data type mapper for the "T12->SqlSnow" contract, and all of its type replacement
 * logic comes from the delegates it receives.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.DataTypes;
using Miberia.Snow.AnsiToSnow.Interfaces;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(ISqlDataTypeMapper))]
    public class TdDataTypeMapper : SqlDataTypeMapper
    {
        /// <summary>
        /// Takes the delegates exported with no contract name and those exported under
        /// "T12-&gt;SqlSnow", and passes both sets to the base mapper.
        /// </summary>
        [ImportingConstructor]
        public TdDataTypeMapper(
            [ImportMany] IEnumerable<ITypeReplaceDelegate> commonDelegates,
            [ImportMany("T12->SqlSnow")] IEnumerable<ITypeReplaceDelegate> delegates)
            : base(commonDelegates, delegates)
        {

        }
    }
}
