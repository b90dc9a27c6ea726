using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{
    [GeneratedCode("NJsonSchema", "11.5.2.0 (Newtonsoft.Json v13.0.0.0)")]
    public enum ExclusionCategory
    {
        [System.Runtime.Serialization.EnumMember(Value = @"temp_staging")]
        Temp_staging = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"deprecated_legacy")]
        Deprecated_legacy = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"testing")]
        Testing = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"duplicate")]
        Duplicate = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"version_conflict")]
        Version_conflict = 4,
        // Members below are used by the callers and missing from this enum; a spelling variant of a member is an alias of it.
        TempStaging = Temp_staging,
        DeprecatedLegacy = Deprecated_legacy,
        [System.Runtime.Serialization.EnumMember(Value = @"duplicateGroup")]
        DuplicateGroup = 5,
        [System.Runtime.Serialization.EnumMember(Value = @"multipleVersions")]
        MultipleVersions = 6,
        [System.Runtime.Serialization.EnumMember(Value = @"versionGroup")]
        VersionGroup = 7,
    }
}
