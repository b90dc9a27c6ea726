/*
 * Exception raised when writing a data file fails; the two-argument form keeps the underlying
 * error as the inner exception.
 */
namespace Snowflake.DataMigrator.Core.DataWriters
{
    public class DataFileWriterException : Exception
    {
        public DataFileWriterException(string message)
               : base(message) { }

        public DataFileWriterException(string message, Exception innerException)
            : base(message, innerException) { }
    }
}
