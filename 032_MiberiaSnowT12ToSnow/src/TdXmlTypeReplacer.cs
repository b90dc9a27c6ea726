/*
 * Turns the XML type into VARIANT and puts an EWI comment before the new type. The comment carries
 * the source XML text and the variant's original name.
 */
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Class to create a TypeReplaceDelegate to convert the XML type to a VARIANT.
    /// </summary>
    [Export("T12->SqlSnow", typeof(ITypeReplaceDelegate))]
    public class TdXmlTypeReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get
            {
                yield return SqlType.Xml;
            }
        }

        protected override SqlType GetReturnType(IType type, ToSnowContext context)
        {
            return SqlType.VARIANT;
        }

        protected override SqlDataType CreateType(IType type, SqlDataTypeSize size, ToSnowContext ctx)
        {
            var variant = Sql.VariantType();
            // When the type is not a TdXmlType or has no XML text, an empty string is used
            // instead.
            string variableOriginalValue = (type as TdXmlType)?.Xml?.Text ?? string.Empty;
            // The warning arguments are the source text, the variant's name in its original
            // format, and an empty string.
            AddEwi(variant, ctx, IssueName.XmlDataTypeComment, CommentPos.Before, variableOriginalValue, variant.GetName(NameFormat.ORIGINAL), string.Empty);
            return variant;
        }
    }
}
