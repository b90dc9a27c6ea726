/*
 * Base model for routers: named output groups, an optional default group, and default values per
 * input port.
 */
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    public class Group
    {
        public string Name { get; set; } = string.Empty;
        public string Expression { get; set; } = string.Empty;

        /// <summary>
        /// Set only through Id's init accessor.
        /// </summary>
        private readonly string? id;

        /// <summary>
        /// Falls back to Name when no id was given at init, so such a group's Id follows later
        /// changes to Name. For example, Name "HIGH" with no id gives Id "HIGH".
        /// </summary>
        public string Id
        {
            get => id ?? Name;
            init => id = value;
        }

        public List<Columns.Column> Columns { get; set; } = new();
    }

    public abstract class RouterTransformation : Transformation
    {
        public Group? DefaultGroup { get; set; }
        public List<Group> Groups { get; set; } = new();

        /// <summary>
        /// Default value per input-port name, compared case-insensitively.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> InputPortDefaultValues { get; set; } = new(StringComparer.OrdinalIgnoreCase);
    }
}
