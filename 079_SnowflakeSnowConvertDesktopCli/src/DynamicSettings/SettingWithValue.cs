/*
 * Adds a typed default value that each subclass's ApplyDefaultValue writes.
 */
namespace Snowflake.SnowConvertDesktop.Cli.DynamicSettings
{
    using System;

    [Serializable]
    public abstract class SettingWithValue<T> : Setting
    {
        public T? DefaultValue { get; set; }
    }
}
