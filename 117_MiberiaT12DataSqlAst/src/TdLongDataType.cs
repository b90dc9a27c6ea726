/*
 * Declares the node's two readonly members and how it is named: Value reports TdType.Long, and the
 * name joins the text of the keyword's kind and the inner type's name with one space.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdLongDataType
        : SqlDataType
    {
        public readonly SqlKeyword Long;
        public readonly SqlDataType DataType;
        public override SqlType Value => (SqlType)TdType.Long;
        public const string NodeName = "LongDataType";
        public override System.Collections.Generic.IEnumerable<string> Names
        {
            get
            {
                yield return this.GetName(NameFormat.Name);
            }
        }
        /// <summary>
        /// The format argument is not used, and DataType is always named with NameFormat.Name;
        /// Names yields this single result.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return EnumValues.ToText(this.Long.Kind) + " " + this.DataType.GetName(NameFormat.Name);
        }
    }
}
