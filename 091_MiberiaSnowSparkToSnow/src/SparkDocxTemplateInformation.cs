/*
 * Points the Hv docx template logic at the Spark template file.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.HvToSnow;

namespace Miberia.Snow.SparkToSnow;

[Export(typeof(SparkDocxTemplateInformation))]
public class SparkDocxTemplateInformation :HvDocxTemplateInformation
{
    public override string FileName => "SparkTemplate.docx";
}
