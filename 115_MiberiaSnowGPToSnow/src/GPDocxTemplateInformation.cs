/*
 * Reuses all Pg docx template information and changes only the template file name for Greenplum
 * reports.
 */
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using System.ComponentModel.Composition;
using System.Reflection.Metadata;

namespace Miberia.Snow.GPToSnow
{
    [Export(typeof(GPDocxTemplateInformation))]
    public class GPDocxTemplateInformation : PgDocxTemplateInformation
    {
        public override string FileName => "GreenPlumTemplate.docx";
    }
}
