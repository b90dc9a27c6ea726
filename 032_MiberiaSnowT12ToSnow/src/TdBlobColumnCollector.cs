/*
 * Counts BLOB columns in table definitions: a data type node qualifies when the base collector
 * accepts it and its normalized name is one of the two BLOB spellings.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdBlobColumnCollector : TdBaseTableElementCollector<SqlDataType>
    {
        protected override string Key => "ColumnsOfTypeBlob";

        protected override bool IsApplicable(SqlDataType node, TdPreConversionAssessmentContext ctx)
        {
            // string.Equals is ordinal and case-sensitive, so the match depends on GetName
            // returning the upper-case form of the name.
            return base.IsApplicable(node, ctx) && (node.GetName(NameFormat.NoDelimiters | NameFormat.Mixed | NameFormat.Upper).Equals("BLOB") ||
                node.GetName(NameFormat.NoDelimiters | NameFormat.Mixed | NameFormat.Upper).Equals("BINARY LARGE OBJECT"));
        }
    }
}
