/*
 * Turns source variable names into target identifiers for procedural code, producing Snowflake
 * Scripting or JavaScript names depending on PLTargetLanguage, which defaults to SnowScript. Each
 * call builds a fresh IdentifierConverter from the imported EWI processor, the target language and
 * the source language. The converter maps "@" to an empty string, uses RemoveCaseInsensitive
 * double-quote handling, and adds an underscore to the chosen target's reserved keywords. The
 * string overload converts the name as given and, if the result is null or empty, retries once
 * after NameManipulationUtils.ReplaceAtChar. The ISqlName overload first marks the name
 * NonRelevant for assessment when a context is supplied.
 */
using Miberia.Snow.Constants;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Snow.Common
{
    [Export(typeof(IProcedureVariableTransformationProvider))]
    public class ProcedureVariableTransformationProvider : IProcedureVariableTransformationProvider
    {
        [Import(typeof(IAssessmentCalculator), AllowDefault = true)]
        private IEwiProcessor EwiCalculator { get; set; }

        [Import(AllowDefault = true)]
        private SourceLanguage Language { get; set; }

        [Import("PLTargetLanguage", AllowDefault = true)]
        public TargetLanguages PLTargetLanguage { get; set; } = TargetLanguages.SnowScript;

        public string TransformName(ISqlName name, IAssessmentContext ctx)
        {
            // ctx may be null. In that case no assessment mark is made and only the simple
            // qualified name is converted.
            if (ctx != null)
                name.MarkTransformation(ctx, AssessmentStatus.NonRelevant, false, false);
            return TransformName(name.GetName(NameFormat.SimpleQualified));
        }

        public string TransformName(string variableName)
        {
            var identifier = GenerateProceduralIdentifierConverter();
            var name = identifier.TransformIdentifierName(variableName, out var isReservedKeywordReplacement);
            if(!string.IsNullOrEmpty(name))
                return name;
            //If @ not substituted, try retry removing the (@) symbol
            var noAt = NameManipulationUtils.ReplaceAtChar(variableName);
            // The second result is returned even when it is empty. The
            // isReservedKeywordReplacement output from both attempts is discarded.
            return identifier.TransformIdentifierName(noAt, out isReservedKeywordReplacement);
        }

        /// <summary>
        /// Lower case, so it never meets a variable name, which TransformName gives in upper case;
        /// the EXEC helper hands each value to the operation under the same name.
        /// </summary>
        public string OperationParameterName => "value";

        private IdentifierConverter GenerateProceduralIdentifierConverter()
        {
            var strs = new Dictionary<string, string>(1) { { "@", string.Empty } };

            var isSnowScript = PLTargetLanguage == TargetLanguages.SnowScript;
            var identifier = new IdentifierConverter(EwiCalculator, PLTargetLanguage, Language)
            {
                DoubleQuotesConversion = IdentifierConverter.DoubleQuotesConversionBehavior.RemoveCaseInsensitive,
                CharacterMappings = strs
            };
            // Keywords follow the target: the Snowflake Scripting list for SnowScript, and the
            // JavaScript list for any other target.
            identifier.ReservedKeywordsInformation = isSnowScript ? SnowflakeScriptingReservedKeywords.Instance : JavaScriptReservedKeywords.Instance;
            identifier.ReservedKeywordConversion = IdentifierConverter.ReservedKeywordConversionBehaviors.AddUnderscore;
            return identifier;
        }
    }
}
