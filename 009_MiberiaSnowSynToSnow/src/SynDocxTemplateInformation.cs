/*
 * Supplies the T-SQL docx template information with the Azure Synapse template file name, exported
 * by its concrete type.
 */
using Miberia.Snow.TSqlToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SynToSnow
{
    [Export(typeof(SynDocxTemplateInformation))]
    public class SynDocxTemplateInformation : TSqlDocxTemplateInformation
    {
        public override string FileName => "AzureSynapseTemplate.docx";
    }
}
