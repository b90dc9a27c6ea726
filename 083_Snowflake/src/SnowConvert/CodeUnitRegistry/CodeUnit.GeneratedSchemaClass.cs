using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{
#pragma warning disable 1591 // Disable missing XML comment warnings
    /// <summary>A unit of code.</summary>
    [GeneratedCode("NJsonSchema", "11.5.2.0 (Newtonsoft.Json v13.0.0.0)")]
    
    public class CodeUnit 
    {
        private int? _schemaVersion = 1;

        private CodeUnitKind? _kind;

        private string _id;

        private DateTimeOffset? _updatedAt;

        private Source _source;

        private Target _target;

        private Files _files;

        private CodeStatus _codeStatus;

        private CloudStatus _cloudStatus;

        private Dependencies _dependencies;

        private Planning _planning;

        private bool? _isMissing = false;

        private bool? _inScope = true;

        private System.Collections.Generic.ICollection<Issue> _issues;

        private System.Collections.Generic.ICollection<Parts> _parts;

        private Signature _signature;

        private object _extensions;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        private System.Collections.Generic.ICollection<ScriptBindings> _scriptBindings;

        private ScriptMetadata _scriptMetadata;
        [JsonPropertyName("schemaVersion")]
        public int? SchemaVersion
        {
            get { return _schemaVersion; }

            set { _schemaVersion = value; }
        }

        [JsonPropertyName("kind")]
        public CodeUnitKind? Kind
        {
            get { return _kind; }

            set { _kind = value; }
        }

        [JsonPropertyName("id")]
        public string Id
        {
            get { return _id; }

            set { _id = value; }
        }

        [JsonPropertyName("updatedAt")]
        public DateTimeOffset? UpdatedAt
        {
            get { return _updatedAt; }

            set { _updatedAt = value; }
        }

        [JsonPropertyName("source")]
        public Source Source
        {
            get { return _source; }
            set { _source = value; }
        }

        [JsonPropertyName("target")]
        public Target Target
        {
            get { return _target; }
            set { _target = value; }
        }

        [JsonPropertyName("files")]
        public Files Files
        {
            get { return _files; }

            set { _files = value; }
        }

        [JsonPropertyName("codeStatus")]
        public CodeStatus CodeStatus
        {
            get { return _codeStatus; }

            set { _codeStatus = value; }
        }

        [JsonPropertyName("cloudStatus")]
        public CloudStatus CloudStatus
        {
            get { return _cloudStatus; }

            set { _cloudStatus = value; }
        }

        [JsonPropertyName("dependencies")]
        public Dependencies Dependencies
        {
            get { return _dependencies; }

            set { _dependencies = value; }
        }

        [JsonPropertyName("planning")]
        public Planning Planning
        {
            get { return _planning; }

            set { _planning = value; }
        }

        [JsonPropertyName("isMissing")]
        public bool? IsMissing
        {
            get { return _isMissing; }

            set { _isMissing = value; }
        }

        [JsonPropertyName("inScope")]
        public bool? InScope
        {
            get { return _inScope; }

            set { _inScope = value; }
        }

        [JsonPropertyName("issues")]
        public System.Collections.Generic.ICollection<Issue> Issues
        {
            get { return _issues; }

            set { _issues = value; }
        }

        [JsonPropertyName("parts")]
        public System.Collections.Generic.ICollection<Parts> Parts
        {
            get { return _parts; }

            set { _parts = value; }
        }

        [JsonPropertyName("signature")]
        public Signature Signature
        {
            get { return _signature; }

            set { _signature = value; }
        }

        [JsonPropertyName("extensions")]
        public object Extensions
        {
            get { return _extensions; }
            set { _extensions = value; }
        }

        [JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }

        [JsonPropertyName("scriptBindings")]
        public System.Collections.Generic.ICollection<ScriptBindings> ScriptBindings
        {
            get { return _scriptBindings; }

            set { _scriptBindings = value; }
        }

        [JsonPropertyName("scriptMetadata")]
        public ScriptMetadata ScriptMetadata
        {
            get { return _scriptMetadata; }

            set { _scriptMetadata = value; }
        }
    }

}

#pragma warning restore  1591
