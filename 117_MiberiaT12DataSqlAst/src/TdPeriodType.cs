/*
 * Declares the four readonly members of a PERIOD type in source order, reports TdType.Period as
 * its Value, and names the node after its keyword alone.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
    [Category("Data Type", true, false)]
    [GrammarElement("PERIOD", true, false)]
    public partial class TdPeriodType
        : SqlDataType
    {
        public readonly SqlKeyword Period;
        public readonly SqlPunctuator Lpar;
        public readonly SqlDateTimeType DateTime;
        public readonly SqlPunctuator Rpar;
        public override SqlType Value => (SqlType)TdType.Period;
        public const string NodeName = "PeriodType";
        /// <summary>
        /// Uses only the keyword's kind; the format argument and the inner DateTime play no part in
        /// the name.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return EnumValues.ToText(this.Period.Kind);
        }
        /// <summary>
        /// Yields a single empty string rather than the result of GetName.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<string> Names
        {
            get
            {
                yield return string.Empty;
            }
        }
    }
}
