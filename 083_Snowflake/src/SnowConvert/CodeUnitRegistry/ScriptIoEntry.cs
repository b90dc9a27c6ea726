using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{
#pragma warning disable 1591 // Disable missing XML comment warnings
    /// <summary>An entry describing a file</summary>
    [GeneratedCode("NJsonSchema", "11.5.2.0 (Newtonsoft.Json v13.0.0.0)")]
    
    public class ScriptIoEntry 
    {
        private ScriptIoDirection? _direction;

        private ScriptIoFormat? _format;

        private string _formatNative;

        private int? _ordinal;

        private ScriptIoReachability? _reachability;

        private string _guard;

        private ScriptIoPath _path;

        private ScriptIoFormatOptions _formatOptions;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
        [JsonPropertyName("direction")]
        public ScriptIoDirection? Direction
        {
            get { return _direction; }

            set { _direction = value; }
        }

        [JsonPropertyName("format")]
        public ScriptIoFormat? Format
        {
            get { return _format; }

            set { _format = value; }
        }

        [JsonPropertyName("formatNative")]
        public string FormatNative
        {
            get { return _formatNative; }

            set { _formatNative = value; }
        }

        [JsonPropertyName("ordinal")]
        public int? Ordinal
        {
            get { return _ordinal; }

            set { _ordinal = value; }
        }

        [JsonPropertyName("reachability")]
        public ScriptIoReachability? Reachability
        {
            get { return _reachability; }

            set { _reachability = value; }
        }

        [JsonPropertyName("guard")]
        public string Guard
        {
            get { return _guard; }
            set { _guard = value; }
        }

        [JsonPropertyName("path")]
        public ScriptIoPath Path
        {
            get { return _path; }
            set { _path = value; }
        }

        [JsonPropertyName("formatOptions")]
        public ScriptIoFormatOptions FormatOptions
        {
            get { return _formatOptions; }

            set { _formatOptions = value; }
        }

        [JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }

}

#pragma warning restore  1591
