/*
 * Builds the profile data as a plain dictionary. Each call creates a new instance, so a caller can
 * change the result without affecting other calls. The dictionary holds one profile whose target
 * and single output both use the key "dev", so the target selects that output. All of its values
 * are fixed literals, and Threads is 1.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications
{
    public class DbtProfileSpec
    {
        public Dictionary<string, DbtProfileTarget> GetProfileDictionary()
        {
            var profiles = new Dictionary<string, DbtProfileTarget>
            {
                {
                    "YOUR_PROFILE_NAME",
                    new DbtProfileTarget
                    {
                        Target = "dev",
                        Outputs = new Dictionary<string, DbtProfileOutput>
                        {
                            {
                                "dev",
                                new DbtProfileOutput
                                {
                                    Role = "ROLE",
                                    Warehouse = "WAREHOUSE",
                                    Database = "DATABASE",
                                    Schema = "SCHEMA",
                                    Account = "ACCOUNT",
                                    User = "USERNAME",
                                    Threads = 1
                                }
                            },
                        }
                    }
                }
            };
            return profiles;
        }
    }
}
