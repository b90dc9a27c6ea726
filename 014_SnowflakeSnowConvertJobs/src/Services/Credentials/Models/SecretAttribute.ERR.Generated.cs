/*
 * Memberless marker, allowed once per property and inherited by overriding properties.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using System;
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public sealed class SecretAttribute : Attribute
{
}
