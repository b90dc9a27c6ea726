/*
 * Builds the Ansi->Snow data type mapper from both the unnamed type replace delegates and those
 * exported for Ansi->Snow.
 */
using Miberia.Snow.AnsiToSnow.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow.DataTypes;

[Export("Ansi->Snow", typeof(ISqlDataTypeMapper))]
public class AnsiDataTypeMapper : SqlDataTypeMapper
{
    [ImportingConstructor]
    public AnsiDataTypeMapper([ImportMany] IEnumerable<ITypeReplaceDelegate> commonDelegates, [ImportMany("Ansi->Snow")] IEnumerable<ITypeReplaceDelegate> delegates) : base(commonDelegates, delegates)
    {
    }
}
