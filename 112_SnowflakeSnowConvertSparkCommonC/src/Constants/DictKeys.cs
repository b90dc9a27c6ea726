namespace Snowflake.SnowConvert.SparkCommon.Contracts.Constants
{
    /// <summary>
    /// Key names used for lookups in the execution parameters; renaming a value breaks existing
    /// parameter sets.
    /// </summary>
    public static class DictKeys
    {
        /// <summary>
        /// String constant to access the 'root' value inside the execution parameters.
        /// </summary>
        public const string ExecutionParametersRootKey = "Root";

        /// <summary>
        /// String constant to access the project owner's email inside the execution parameters.
        /// </summary>
        public const string OwnerEmailKey = "OwnerEmail";

        /// <summary>
        /// String constant to access the project owner's company inside the execution parameters.
        /// </summary>
        public const string OwnerCompanyKey = "OwnerCompany";

        /// <summary>
        /// String constant to access the project owner's name inside the execution parameters.
        /// </summary>
        public const string OwnerNameKey = "OwnerName";

        /// <summary>
        /// String constant to access the project's name inside the execution parameters.
        /// </summary>
        public const string ProjectNameKey = "ProjectName";

        /// <summary>
        /// String constant to access the license key inside the execution parameters.
        /// </summary>
        public const string LicenseKey = "LicenseKey";

        /// <summary>
        /// String constant to access the application version inside the execution parameters.
        /// </summary>
        public const string AppVersionKey = "AppVersion";

        /// <summary>
        /// String constant to access the encoding type inside the execution parameters.
        /// </summary>
        public const string EncodingKey = "Encoding";

        /// <summary>
        /// String constant to access the input directory type inside the execution parameters.
        /// </summary>
        public const string IsInputDirectory = "IsInputDirectory";

        /// <summary>
        /// String constant to access the custom map directory inside the execution parameters.
        /// </summary>
        public const string CustomMapDirectoryKey = "CustomMapDirectory";

        /// <summary>
        /// String constant to access the output encryption key inside the execution parameters.
        /// </summary>
        public const string OutputEncryptionKeyParameterName = "OutputEncryptionKey";
        
        /// <summary>
        /// String constant to access the checkpoint json file generation flag inside the execution parameters
        /// </summary>
        public const string DisableCheckpointsJsonFileGenerationKey = "DisableCheckpointsJsonFileGeneration";

        /// <summary>
        /// The key for the Sma settings.
        /// </summary>
        public const string SmaSettingsKey = "SmaSettings";

        /// <summary>
        /// String constant to access the conversion status directory inside the execution parameters.
        /// </summary>
        public const string ConversionStatusDirectoryKey = "ConversionStatusDirectory";
        
        /// <summary>
        /// String constant to access the technical discovery option from the execution parameters.
        /// </summary>
        public const string TechnicalDiscoveryKey = "TechnicalDiscovery";
    }
}
