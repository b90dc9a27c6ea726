// Added: DtsxExecutable tags its DTSID field [SqlCategory(SqlElementCategory.Name)] and [Name(true)], but the
// first commit does not hold these attributes; written from that caller. They describe a field only.
using System;

namespace Snowflake.SnowConvert.Dtsx.AST;

/// <summary>The role a node field plays for the SQL element tools.</summary>
public enum SqlElementCategory
{
    Name,
}

/// <summary>Marks the role (category) of a node field.</summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public sealed class SqlCategoryAttribute(SqlElementCategory category) : Attribute
{
    public SqlElementCategory Category { get; } = category;
}

/// <summary>Marks a node field that names its node; <c>IsIdentifier</c>: the name identifies it uniquely.</summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public sealed class NameAttribute(bool isIdentifier) : Attribute
{
    public bool IsIdentifier { get; } = isIdentifier;
}
