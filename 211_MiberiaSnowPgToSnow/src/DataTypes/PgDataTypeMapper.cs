/*
 * Data type mapper for the GP and Pg to Snow conversions, assembled by MEF from type replacer
 * delegates.
 */
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.DataTypes;
using Miberia.Snow.AnsiToSnow.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.DataTypes
{
    /// <summary>
    /// GreenPlum data type mapper
    /// </summary>
    [Export("GP->Snow", typeof(ISqlDataTypeMapper))]
    [Export("Pg->Snow", typeof(ISqlDataTypeMapper))]
    public class PgDataTypeMapper : SqlDataTypeMapper
    {
        /// <summary>
        /// MEF fills the first set with replacers exported without a contract name and the second
        /// with those under Pg-&gt;Snow; both go to the base mapper, and replacers exported only
        /// under another contract are not imported here.
        /// </summary>
        [ImportingConstructor]
        public PgDataTypeMapper([ImportMany] IEnumerable<ITypeReplaceDelegate> commonDelegates,
                                         [ImportMany("Pg->Snow")] IEnumerable<ITypeReplaceDelegate> delegates) : base(commonDelegates, delegates)
        {
        }
    }
}
