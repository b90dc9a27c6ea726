// Replaces part of the Snowflake.Data package (the Snowflake .NET driver, from this product's maker, so not
// used): the data reader of a query the stand-in runs as given. Snowflake names an unquoted column or alias in
// upper case where PostgreSQL folds it to lower case, so a result column whose name has no upper-case letter and
// is not written quoted in the statement is named in upper case; the rows are PostgreSQL's.
using System.Collections;
using System.Data.Common;

namespace Snowflake.Data.Client;

internal sealed class SnowflakeDbDataReader(DbDataReader rows, string statement) : DbDataReader
{
    public override int Depth => rows.Depth;
    public override int FieldCount => rows.FieldCount;
    public override bool HasRows => rows.HasRows;
    public override bool IsClosed => rows.IsClosed;
    public override int RecordsAffected => rows.RecordsAffected;
    public override object this[int ordinal] => rows[ordinal];
    public override object this[string name] => rows[GetOrdinal(name)];
    public override string GetName(int ordinal) =>
        rows.GetName(ordinal) is var name && name == name.ToLowerInvariant() && !statement.Contains($"\"{name}\"", StringComparison.Ordinal) ? name.ToUpperInvariant() : name;
    public override int GetOrdinal(string name) => rows.GetOrdinal(name);
    public override bool GetBoolean(int ordinal) => rows.GetBoolean(ordinal);
    public override byte GetByte(int ordinal) => rows.GetByte(ordinal);
    public override long GetBytes(int ordinal, long dataOffset, byte[]? buffer, int bufferOffset, int length) => rows.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
    public override char GetChar(int ordinal) => rows.GetChar(ordinal);
    public override long GetChars(int ordinal, long dataOffset, char[]? buffer, int bufferOffset, int length) => rows.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
    public override string GetDataTypeName(int ordinal) => rows.GetDataTypeName(ordinal);
    public override DateTime GetDateTime(int ordinal) => rows.GetDateTime(ordinal);
    public override decimal GetDecimal(int ordinal) => rows.GetDecimal(ordinal);
    public override double GetDouble(int ordinal) => rows.GetDouble(ordinal);
    public override Type GetFieldType(int ordinal) => rows.GetFieldType(ordinal);
    public override float GetFloat(int ordinal) => rows.GetFloat(ordinal);
    public override Guid GetGuid(int ordinal) => rows.GetGuid(ordinal);
    public override short GetInt16(int ordinal) => rows.GetInt16(ordinal);
    public override int GetInt32(int ordinal) => rows.GetInt32(ordinal);
    public override long GetInt64(int ordinal) => rows.GetInt64(ordinal);
    public override string GetString(int ordinal) => rows.GetString(ordinal);
    public override object GetValue(int ordinal) => rows.GetValue(ordinal);
    public override int GetValues(object[] values) => rows.GetValues(values);
    public override bool IsDBNull(int ordinal) => rows.IsDBNull(ordinal);
    public override bool NextResult() => rows.NextResult();
    public override bool Read() => rows.Read();
    public override IEnumerator GetEnumerator() => new DbEnumerator(this);
    public override T GetFieldValue<T>(int ordinal) => rows.GetFieldValue<T>(ordinal);
    public override Task<bool> ReadAsync(CancellationToken cancellationToken) => rows.ReadAsync(cancellationToken);
    public override Task<bool> NextResultAsync(CancellationToken cancellationToken) => rows.NextResultAsync(cancellationToken);
    public override Task<bool> IsDBNullAsync(int ordinal, CancellationToken cancellationToken) => rows.IsDBNullAsync(ordinal, cancellationToken);
    public override void Close() => rows.Close();

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            rows.Dispose();
        }
    }
}
