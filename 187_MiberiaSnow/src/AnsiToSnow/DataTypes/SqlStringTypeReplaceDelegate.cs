/*
 * A common type replace delegate that claims only TString and turns it into the target string
 * type, keeping whatever size it is given.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow.DataTypes;

[Export(typeof(ITypeReplaceDelegate))]
public class SqlStringTypeReplaceDelegate : TypeReplaceDelegate
{
    public override IEnumerable<SqlType> TypesToReplace
    {
        get
        {
            yield return SqlType.TString;
        }
    }

    protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
    {
        return Sf.StringType(size);
    }
}
