// Replaces part of the Snowflake.Data package (the Snowflake .NET driver, from this product's maker, so not
// used): the command. Its text may hold several statements (as with MULTI_STATEMENT_COUNT = 0); they run in
// order through the connection's Session, and the last one's rows are the result. Parameters bind by position
// (? or :1, :2 ... in the text), in the order of their names "1", "2" ....
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Npgsql;

namespace Snowflake.Data.Client;

public class SnowflakeDbCommand : DbCommand
{
    // Holds the parameters the caller adds; they are copied by position into the statements that use them.
    private readonly NpgsqlCommand parameterHolder = new();

    [System.Diagnostics.CodeAnalysis.AllowNull]
    public override string CommandText { get; set; } = string.Empty;

    public override int CommandTimeout { get; set; }

    public override CommandType CommandType { get; set; } = CommandType.Text;

    public override bool DesignTimeVisible { get; set; }

    public override UpdateRowSource UpdatedRowSource { get; set; }

    protected override DbConnection? DbConnection { get; set; }

    protected override DbParameterCollection DbParameterCollection => parameterHolder.Parameters;

    protected override DbTransaction? DbTransaction { get; set; }

    public override void Cancel()
    {
    }

    public override void Prepare()
    {
    }

    public override int ExecuteNonQuery()
    {
        var (command, ownsConnection) = PrepareLast();
        try
        {
            return Session.Run(() => command.ExecuteNonQuery());
        }
        finally
        {
            command.Dispose();
            if (ownsConnection)
            {
                command.Connection!.Dispose();
            }
        }
    }

    public override object? ExecuteScalar()
    {
        using var reader = ExecuteDbDataReader(CommandBehavior.Default);
        // A DML statement answers one row in Snowflake: the number of rows it changed.
        return reader.Read() ? reader.GetValue(0) : reader.FieldCount == 0 && reader.RecordsAffected >= 0 ? (long)reader.RecordsAffected : null;
    }

    protected override DbParameter CreateDbParameter() => new NpgsqlParameter();

    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
    {
        var (command, ownsConnection) = PrepareLast();
        var rows = Session.Run(() => command.ExecuteReader(ownsConnection ? behavior | CommandBehavior.CloseConnection : behavior));
        string statement = SqlText.Split(CommandText).LastOrDefault() ?? string.Empty;
        return ownsConnection || Regex.IsMatch(statement, @"^\s*(SHOW|DESC)", RegexOptions.IgnoreCase) ? rows : new SnowflakeDbDataReader(rows, statement);
    }

    private (NpgsqlCommand Command, bool OwnsConnection) PrepareLast()
    {
        if (DbConnection is not SnowflakeDbConnection connection)
        {
            throw new InvalidOperationException("The command has no Snowflake connection.");
        }

        var values = parameterHolder.Parameters
            .Select((parameter, index) => (parameter, index))
            .OrderBy(p => int.TryParse(p.parameter.ParameterName, NumberStyles.Integer, CultureInfo.InvariantCulture, out var position) ? position : p.index + 1)
            .Select(p => p.parameter.Value is DBNull ? null : p.parameter.Value)
            .ToList();
        return connection.OpenSession.Prepare(CommandText, values, CommandTimeout);
    }
}
