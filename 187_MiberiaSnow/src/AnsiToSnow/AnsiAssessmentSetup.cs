/*
 * Describes Ansi as the source language for assessment and registers the SQL constants under the
 * SQL language services prefix. It is exported both as the general setup interface and as its own
 * type, so the Ansi configuration can import it directly.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;

namespace Miberia.Snow.AnsiToSnow;

[Export(typeof(ILanguageAssessmentSetup))]
[Export(typeof(AnsiAssessmentSetup))]
public class AnsiAssessmentSetup : LanguageAssessmentSetup
{
    [ImportingConstructor]
    public AnsiAssessmentSetup([Import("Ansi")] IObjectDefinition objectDefinition) : base(objectDefinition)
    {
        CustomLanguages = new List<(string Name, Type Constants)>
        {
            (SqlLanguageServices.Instance.Prefix, typeof(SqlConstants))
        };
    }

    public override string SourceLanguage => "Ansi";

    protected override IList<(string Prefix, Type ConstantType)> CustomLanguages { get; }
}
