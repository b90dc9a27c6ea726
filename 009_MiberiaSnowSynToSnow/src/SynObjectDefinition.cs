/*
 * Exports a T-SQL object definition under the "AzureSynapse" contract, reporting AzureSynapse as
 * its source language.
 */
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SynToSnow
{
    [Export("AzureSynapse", typeof(IObjectDefinition))]
    public class SynObjectDefinition : TSqlObjectDefinition
    {
        public override string SourceLanguage => "AzureSynapse";
    }
}
