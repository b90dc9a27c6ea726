/*
 * Registers the PostgreSQL language setup with MEF, binding it to the "PostgreSQL" object
 * definition and adding the Pg language prefix paired with PgConstants as a custom language.
 */
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Assessment;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Exported under both the interface and the concrete type, since PgAssessmentConfig imports the
/// concrete type.
/// </summary>
[Export(typeof(ILanguageAssessmentSetup))]
[Export(typeof(PgAssessmentSetup))]
public class PgAssessmentSetup : LanguageAssessmentSetup
{
    [ImportingConstructor]
    public PgAssessmentSetup([Import("PostgreSQL")] IObjectDefinition objectDefinition)
        : base(objectDefinition)
    { }

    // Constructor used when inheriting.
    protected PgAssessmentSetup (IObjectDefinition objectDefinition, IFileDefinition fileDefinition) : base(objectDefinition, fileDefinition)
    {
    }

    public override string SourceLanguage =>  "PostgreSQL";

    /// <summary>
    /// One entry pairs the Pg prefix with the PgConstants type.
    /// </summary>
    protected override IList<(string Prefix, System.Type ConstantType)> CustomLanguages => [(PgLanguageServices.Instance.Prefix, typeof(PgConstants))];
}
