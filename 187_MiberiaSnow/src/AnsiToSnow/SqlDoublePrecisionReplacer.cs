// ReSharper disable CheckNamespace
namespace Miberia.Snow.AnsiToSnow
{
    using System.ComponentModel.Composition;
    using System.Collections.Generic;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using static Miberia.Snow.AnsiToSnow.TypeReplaceDelegate;

    [Export(typeof(ITypeReplaceDelegate))]
    public class SqlDoublePrecisionReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                // DoublePrecision is the only type handled.
                yield return SqlType.DoublePrecision; 
            }
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            // Type, size and context are all ignored, so every match becomes the same type.
            return Sql.DoublePrecisionType();
        }

        protected override SqlDataTypeSize? CreateTypeSize(IType type, ToSnowContext context)
        {
            // Returning null drops any source size, so the emitted type carries no precision.
            return null;
        }
    }
}
