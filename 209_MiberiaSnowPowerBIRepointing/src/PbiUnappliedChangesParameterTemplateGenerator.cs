namespace Miberia.Snow.PowerBIRepointing
{
    /// <summary>
    /// This class is used to generate the parameter template for the unapplied changes file
    /// </summary>
    public class PbiUnappliedChangesParameterTemplateGenerator : IPbiParameterTemplateGenerator
    {
        /// <summary>
        /// Lazy initialization for the instance
        /// </summary>
        private static readonly Lazy<PbiUnappliedChangesParameterTemplateGenerator> LazyInstance = new(() =>
        {
            return new PbiUnappliedChangesParameterTemplateGenerator();
        });

        /// <summary>
        /// Singleton instance of the PbiUnappliedChangesParameterTemplateGenerator
        /// </summary>
        /// <remarks>
        /// This instance is thread-safe and lazy-initialized.
        /// </remarks>
        public static PbiUnappliedChangesParameterTemplateGenerator Instance
        {
            get
            {
                return LazyInstance.Value;
            }
        }

        /// <summary>
        /// Generate the parameter template for the server link for the unapplied changes file
        /// </summary>
        public string GenerateParameterForUnappliedChangesServerLink()
        {
            // The lineage tag is fixed, so every run emits the same tag for this parameter and
            // repeated runs stay consistent.
            return @"{
  ""name"": ""SF_SERVER_LINK"",
  ""lineageTag"": ""e1085ffa-517e-479e-847e-a735fe49c28f"",
  ""description"": ""This parameter represents the server link to Snowflake"",
  ""navigationStepName"": ""Navigation"",
  ""text"": [
      ""null meta [IsParameterQuery=true, Type=\""Text\"", IsParameterQueryRequired=true]""
  ],
  ""loadAsTableDisabled"": true,
  ""resultType"": ""Text""
}";
        }

        /// <summary>
        /// Generate the parameter template for the warehouse name for the unapplied changes file
        /// </summary>
        public string GenerateParameterForUnappliedChangesWarehouseName()
        {
            return @"{
  ""name"": ""SF_WAREHOUSE_NAME"",
  ""lineageTag"": ""9b52d30e-74a1-47a3-ae9c-0d004e885578"",
  ""description"": ""This is the name of the warehouse in Snowflake"",
  ""navigationStepName"": ""Navigation"",
  ""text"": [
      ""null meta [IsParameterQuery=true, Type=\""Text\"", IsParameterQueryRequired=true]""
  ],
  ""loadAsTableDisabled"": true,
  ""resultType"": ""Text""
}";
        }

        /// <summary>
        /// Generate the parameter template for the DB name for the unapplied changes file
        /// </summary>
        internal string GenerateParameterForUnappliedChangesDbName()
        {
            // The empty source name is passed straight to ResolveDbParameterMeta, which picks the
            // description and lineage tag for the default database parameter.
            return GenerateParameterForUnappliedChangesDbName("SF_DB_NAME", string.Empty);
        }

        internal string GenerateParameterForUnappliedChangesDbName(string parameterName, string sourceDbName)
        {
            // The parameter name and description are spliced into the JSON text unescaped, so a
            // quote or backslash in either would make the template fail to parse.
            var (sourceDbDescription, lineageTag) = IPbiParameterTemplateGenerator.ResolveDbParameterMeta(parameterName, sourceDbName);

            return $@"{{
  ""name"": ""{parameterName}"",
  ""lineageTag"": ""{lineageTag}"",
  ""description"": ""{sourceDbDescription}"",
  ""navigationStepName"": ""Navigation"",
  ""text"": [
      ""null meta [IsParameterQuery=true, Type=\""Text\"", IsParameterQueryRequired=true]""
  ],
  ""loadAsTableDisabled"": true,
  ""resultType"": ""Text""
}}";
        }

        /// <summary>
        /// Generate the parameter template for the role for the unapplied changes file.
        /// </summary>
        internal string GenerateParameterForUnappliedChangesRole()
        {
            // Unlike the other parameters, the role is not required
            // (IsParameterQueryRequired=false), so an empty value leaves the connection on its
            // default role.
            return @"{
  ""name"": ""SF_ROLE"",
  ""lineageTag"": ""33a7ccce-7ab5-49f3-8766-ef3dc7a10469"",
  ""description"": ""Optional Snowflake role to use for the connection. Leave empty to use the default role."",
  ""navigationStepName"": ""Navigation"",
  ""text"": [
      ""null meta [IsParameterQuery=true, Type=\""Text\"", IsParameterQueryRequired=false]""
  ],
  ""loadAsTableDisabled"": true,
  ""resultType"": ""Text""
}";
        }
    }
}
