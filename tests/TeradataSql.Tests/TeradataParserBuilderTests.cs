// Tests of the nodes 045's TdParser builders make for the dialect's clauses: each form gets the node
// and keyword kinds of what was written.
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Parser;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace TeradataSql.Tests;

public class TeradataParserBuilderTests
{
    /// <summary>
    /// Parses the text as a script, fails with all parse errors listed, and returns the one node of
    /// type T found anywhere in the tree. Zero matches or several matches both fail.
    /// </summary>
    private static T Single<T>(string sql)
    {
        var source = new TdsParser(null, false).Parse("builders.sql", sql, CancellationToken.None);
        Assert.True(source.Errors.Count == 0, string.Join(Environment.NewLine, source.Errors));
        return Assert.Single(source.Root.Descendants().OfType<T>());
    }

    [Fact]
    public void SerializableAcronymIsolationLevelIsSerializable()
    {
        var level = Single<SqlTransactionModeIsolationLevel>(
            "SET SESSION CHARACTERISTICS AS TRANSACTION ISOLATION LEVEL SR;");

        // SR must produce the serializable acronym node, and the read-uncommitted acronym node
        // must be absent.
        Assert.Single(level.Descendants().OfType<TdIsolationLevelSerializableAcronym>());
        Assert.Empty(level.Descendants().OfType<TdIsolationLevelReadUncommitedAcronym>());
    }

    [Fact]
    public void ModifyUniquePrimaryIndexKeepsItsKeywordKinds()
    {
        var modify = Single<TdAlterTableModify>("ALTER TABLE t MODIFY UNIQUE PRIMARY INDEX (a);");

        // Unique and Primary are optional keyword slots, and reading .Value relies on this input
        // having filled both of them.
        Assert.Equal(Keyword.Unique, modify.Unique.Value.Kind);
        Assert.Equal(Keyword.Primary, modify.Primary.Value.Kind);
    }

    [Fact]
    public void ChecksumAllIsTheAllOption()
    {
        // The CHECKSUM option follows the table name after a comma. ALL must produce the
        // all-option node and not the none-option node.
        var checksum = Single<TdChecksumOption>("CREATE TABLE t, CHECKSUM = ALL (a INTEGER);");

        Assert.Single(checksum.Descendants().OfType<TdChecksumAllIntegrityCheckingOption>());
        Assert.Empty(checksum.Descendants().OfType<TdChecksumNoneIntegrityCheckingOption>());
    }
}
