using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    /// <summary>
    /// Translator for Teradata connector write targets in DataStage (dsx) jobs. This handles
    /// <c>PxTeradataConnector</c> stages in TARGET role.
    /// </summary>
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class DsxTeradataConnectorTargetTranslator
        : DsxWriteConnectorTargetTranslatorBase<DsxTeradataConnectorTargetTransformation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DsxTeradataConnectorTargetTranslator"/> class.
        /// </summary>
        /// <param name="sqlProcessor">The SQL processor for handling SQL operations.</param>
        [ImportingConstructor]
        public DsxTeradataConnectorTargetTranslator(
            IMultiDialectEtlSqlProcessor sqlProcessor)
            : base(sqlProcessor)
        {
        }
    }
}
