// Added: the interfaces of the Snowflake SQL nodes that the first commit uses (in its node classes, the
// parser 106 and the converters) but does not hold; written from their callers. They are roles: the
// node classes implement them and callers take them as member and sequence item types.
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast;

/// <summary>A Snowflake SQL node.</summary>
public interface ISfAst : IAst
{
}

/// <summary>A Snowflake SQL compound node.</summary>
public interface ISfCompound : ISfAst, ISqlCompound
{
}

/// <summary>An action of an ALTER statement (ALTER TABLE / VIEW ... action).</summary>
public interface ISfAlterAction : ISfCompound
{
}

/// <summary>An option of an ALTER statement.</summary>
public interface ISfAlterOption : ISfCompound
{
}

/// <summary>An option of ALTER TABLE ... ALTER COLUMN.</summary>
public interface ISfAlterColumnOption : ISfCompound
{
}

/// <summary>The file of a PUT/GET statement (a file URI or a name).</summary>
public interface ISfFile : ISfCompound
{
}

/// <summary>An option of CREATE / ALTER STAGE.</summary>
public interface ISfStageOption : ISfCompound
{
}

/// <summary>An option of CREATE TASK.</summary>
public interface ISfCreateTaskOption : ISfCompound
{
}

/// <summary>An option of COPY INTO.</summary>
public interface ISfCopyIntoOption : ISfCompound
{
}

/// <summary>An element of a DDL configuration list (name = value, CLUSTER BY ...), which stands as a table or schema option.</summary>
public interface ISfDdlConfigurationElement : ISfCompound, ISqlCreateTableOption, ISqlCreateSchemaOption
{
}
