/*
 * Keeps VARCHAR as VARCHAR with its size, with one exception. A parameter declaration that is not
 * being migrated to Snow Scripting gets the string type from Sf.StringType. GetReturnType makes
 * that decision and CreateType reuses it, so the reported type and the built type agree.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using static Miberia.Snow.AnsiToSnow.ITypeReplaceDelegate;
using Zenletia.Common.AST;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Class to create a TypeReplaceDelegate to convert the VARCHAR type (parameter declarations become TEXT when not migrating to Snow Scripting).
    /// </summary>
    [Export("T12->SqlSnow", typeof(ITypeReplaceDelegate))]
    public class TdVarcharTypeReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                yield return SqlType.Varchar;
            }
        }

        protected override SqlType GetReturnType(IType type, ToSnowContext context)
        {
            // All three conditions must hold; a null context, Snow Scripting migration, or any
            // parent other than TdParameterDeclaration keeps Varchar.
            if (context != null && !context.ShouldMigrateToSnowScript && context.Parent is TdParameterDeclaration)
            {
                return SqlType.Text;
            }
            return SqlType.Varchar;
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // Reusing GetReturnType keeps a single copy of the rule; in the Text branch the source
            // size is not used.
            if (GetReturnType(type, ctx) == SqlType.Text)
            {
                return Sf.StringType();
            }
            // An ordinary VARCHAR(50) stays VARCHAR(50).
            return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VarChar), size);
        }
    }
}
