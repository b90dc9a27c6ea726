/*
 * Assessment setup for Spark, exported both as ILanguageAssessmentSetup and as its own type so
 * SparkAssessmentConfig can import it. It reuses the Hv setup and supplies the Spark file
 * definition and the language prefixes it knows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.Spark.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.HvToSnow;

namespace Miberia.Snow.SparkToSnow;

[Export(typeof(ILanguageAssessmentSetup))]
[Export(typeof(SparkAssessmentSetup))]
public class SparkAssessmentSetup : HvAssessmentSetup
{
   /// <summary>
   /// MEF builds this with the object definition exported as "Spark", and it always pairs it with a
   /// new SparkFileDefinition.
   /// </summary>
   [ImportingConstructor]
   public SparkAssessmentSetup([Import("Spark")] IObjectDefinition objectDefinition)
      : this(objectDefinition, new SparkFileDefinition())
   {
   }

   protected SparkAssessmentSetup(IObjectDefinition objectDefinition, IFileDefinition fileDefinition)
      : base(objectDefinition, fileDefinition)
   {
   }

   public override string SourceLanguage => "Spark";

   /// <summary>
   /// Each entry pairs a language prefix with its constants type, Hv first and Spark second.
   /// </summary>
   protected override IList<(string, Type)> CustomLanguages { get; } = new List<(string, Type)>()
      {
                (HvLanguageServices.Instance.Prefix, typeof(HvConstants)),
                (SparkLanguageServices.Instance.Prefix, typeof(SparkConstants))
      };

}
