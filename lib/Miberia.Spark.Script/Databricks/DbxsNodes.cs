// Added: the Databricks script AST (Miberia.Databricks.Script.Ast, not in the first commit), written from its
// callers (208's DbxsParser, 158's DbxsUnitReplacer), with only the members they use: a Databricks script is a
// Spark script, so its nodes extend the Spark (and so the Hive, 176) script nodes of the same kinds, and Hive
// script visitors and converters take them. DbxsStat, the type DbxsParser makes its statements as, is the
// interface that its statement with termination and its empty statement share.
using Miberia.Spark.Script.Ast;
using Miberia.Hv.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using HvKeyword = Miberia.Hv.Script.Ast.Keyword;
using HvPunctuator = Miberia.Hv.Script.Ast.Punctuator;

namespace Miberia.Databricks.Script.Ast;

/// <summary>The keywords of the Databricks script language (as the Hive script's: none of its own).</summary>
public enum Keyword
{
    LAST
}

/// <summary>The punctuators of the Databricks script language (as the Hive script's).</summary>
public enum Punctuator
{
    Dollar,
    Slash,
    Comma,
    Lpar,
    Rpar,
    Lbrack,
    Rbrack,
    Semicolon,
    Apostrophe,
    LAST
}

/// <summary>A statement of a Databricks script unit.</summary>
public interface IDbxsScriptStatement : IHvsScriptStatement
{
}

/// <summary>A statement DbxsParser makes: a statement with its terminator, or an empty statement.</summary>
public interface DbxsStat : IDbxsScriptStatement
{
}

public class DbxsKeyword : HvsKeyword
{
    public DbxsKeyword(string text, Keyword kind, AtomMetadata md)
        : base(text, (HvKeyword)(int)kind, md)
    {
    }
}

public class DbxsPunctuator : HvsPunctuator
{
    public DbxsPunctuator(string text, Punctuator kind, AtomMetadata md)
        : base(text, (HvPunctuator)(int)kind, md)
    {
    }

    internal static Option<HvsPunctuator> AsHive(Option<DbxsPunctuator> punctuator)
        => punctuator.HasValue ? punctuator.Value : Option<HvsPunctuator>.Empty;
}

/// <summary>A statement with its optional semicolon.</summary>
public class DbxsStatWithTermination : HvsStatWithTermination, DbxsStat
{
    private static NodeFactory factory;

    public DbxsStatWithTermination(IScriptTopLevelElement stat, Option<DbxsPunctuator> semicolon)
        : base(stat ?? throw new System.ArgumentNullException(nameof(Stat)), DbxsPunctuator.AsHive(semicolon), 0)
    {
    }

    private DbxsStatWithTermination(ref LocationInfo locationInfo)
        : base(ref locationInfo)
    {
    }

    private DbxsStatWithTermination(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>Makes the error node of a statement that did not parse.</summary>
    public static new Factory<DbxsStatWithTermination> Factory => factory ??= new NodeFactory();

    private class NodeFactory : Factory<DbxsStatWithTermination>
    {
        public override DbxsStatWithTermination NewErrorNode(ref LocationInfo location) => new DbxsStatWithTermination(ref location);

        public override DbxsStatWithTermination NewErrorNode(Sequence<PlainAtom> text) => new DbxsStatWithTermination(text);
    }
}

/// <summary>A lone semicolon.</summary>
public class DbxsEmptyStat : HvsEmtpyStat, DbxsStat
{
    public DbxsEmptyStat(Option<DbxsPunctuator> semicolon)
        : base(DbxsPunctuator.AsHive(semicolon), 0)
    {
    }
}

/// <summary>The root node of a Databricks script: its statements.</summary>
public class DbxsUnit : SparksUnit
{
    public DbxsUnit(Sequence<IScriptStat> stats)
        : base(stats)
    {
    }
}

/// <summary>A parsed Databricks script.</summary>
public class DbxsSource : SparksSource
{
    public DbxsSource(in AstSourceMetadata md, Compound root)
        : base(in md, root)
    {
    }

    private DbxsSource(HvsSourceInstance builder)
        : base(builder)
    {
    }

    public override string Language => "Databricks";

    protected override RepositoryItemBuilder CreateBuilder() => new Instance(this);

    private sealed class Instance(DbxsSource source) : HvsSourceInstance(source)
    {
        protected override AstSource CreateSource() => new DbxsSource(this);
    }

    [Export(typeof(ISerializerDelegate))]
    private sealed class Serializer : Serializer<DbxsSource>
    {
        public override long Key => 639327960000000002L;

        protected override DbxsSource CreateObject(SerializerContext ctx) => new DbxsSource(default, null);

        protected override void SerializeSourceImpl(DbxsSource node, SerializerContext ctx)
        {
        }

        protected override void DeserializeSourceImpl(DbxsSource node, SerializerContext ctx)
        {
        }
    }
}
