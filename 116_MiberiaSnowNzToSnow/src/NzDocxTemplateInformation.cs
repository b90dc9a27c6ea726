/*
 * Points Netezza assessment reports at the NetezzaTemplate.docx template, reusing the PostgreSQL
 * template settings.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.NzToSnow
{
    [Export(typeof(NzDocxTemplateInformation))]
    public class NzDocxTemplateInformation : PgDocxTemplateInformation
    {
        public override string FileName => "NetezzaTemplate.docx";
    }
}
