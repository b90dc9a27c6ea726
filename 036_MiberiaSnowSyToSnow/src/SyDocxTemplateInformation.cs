/*
 * Tells the assessment report which Word template file to use for Sybase, by overriding only the
 * file name.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.TSqlToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SyToSnow
{
    [Export(typeof(SyDocxTemplateInformation))]
    public class SyDocxTemplateInformation : TSqlDocxTemplateInformation
    {
        public override string FileName => "SybaseTemplate.docx";
    }
}
