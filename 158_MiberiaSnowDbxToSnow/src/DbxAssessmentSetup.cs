/*
 * Registers the Databricks assessment setup in MEF both as a generic language setup and by its
 * concrete type, the form DbxAssessmentConfig imports. It builds on the Spark setup with the
 * Databricks object definition.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.SparkToSnow;

namespace Miberia.Snow.DbxToSnow
{
    [Export(typeof(ILanguageAssessmentSetup))]
    [Export(typeof(DbxAssessmentSetup))]
    public class DbxAssessmentSetup : SparkAssessmentSetup
    {
        [ImportingConstructor]
        public DbxAssessmentSetup([Import("Databricks")] IObjectDefinition objectDefinition)
            : base(objectDefinition, new DbxFileDefinition())
        {
        }

        public override string SourceLanguage => "Databricks";

        protected override IList<(string, Type)> CustomLanguages { get; } = new List<(string, Type)>
        {
            ("text", typeof(IQuerySourceTxtWriter))
        };
    }
}
