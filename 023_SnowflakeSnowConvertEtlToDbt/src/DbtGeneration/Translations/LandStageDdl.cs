/*
 * Builds the script that creates the landing stage public.landing_stage only when absent, with a
 * leading SQL comment line, meant for the stages.sql file name.
 */
using System;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

internal static class LandStageDdl
{
    internal const string StagesSqlFileName = "stages.sql";

    internal static string BuildCreateStageScript()
    {
        string landingStage = "public.landing_stage";
        // Lines are joined with Environment.NewLine, so the script's line endings follow the
        // platform it runs on.
        return "-- SnowConvert land zone: every converted flat-file read and unload binds to this stage." + Environment.NewLine +
               $"CREATE STAGE IF NOT EXISTS {landingStage}" + Environment.NewLine +
               "  COMMENT = 'SnowConvert-generated land zone. Retarget URL/integration; keep the name and subfolder layout.';";
    }
}
