using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.PgToSnow.DataTypes;

namespace Miberia.Snow.RSToSnow.DataTypes;

/// <summary>
/// RS data type mapper. Same architecture as PgDataTypeMapper but
/// resolves RS-specific delegates registered in the "RS->Snow" pipeline.
/// </summary>
[Export("RS->Snow", typeof(ISqlDataTypeMapper))]
public class RSDataTypeMapper : PgDataTypeMapper
{
    /// <summary>
    /// Common delegates and "RS-&gt;Snow" delegates are both imported and handed to the
    /// PgDataTypeMapper base, which decides how the two sets combine.
    /// </summary>
    [ImportingConstructor]
    public RSDataTypeMapper(
        [ImportMany] IEnumerable<ITypeReplaceDelegate> commonDelegates,
        [ImportMany("RS->Snow")] IEnumerable<ITypeReplaceDelegate> delegates
    )
        : base(commonDelegates, delegates)
    {
    }
}
