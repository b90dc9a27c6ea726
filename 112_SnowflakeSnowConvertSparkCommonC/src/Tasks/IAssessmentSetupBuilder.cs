/*
 * Declares a builder that creates an AssessmentSetup from a code-model writer, a code-model reader
 * and a session timestamp string.
 */
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.Contracts.AssessmentModel;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
public interface IAssessmentSetupBuilder
{
    AssessmentSetup BuildAssessmentSetup(
         ICodeModelWriter codeModelWriter,
         ICodeModelReader codeModelReader,
         string sessionTimestamp
     );
}
