/*
 * Defines the PostgreSQL keyword atom, which stores a keyword's kind as a 16-bit number and turns
 * it back into text through the PgKeywordExt lookup table. The base SqlAtom constructors receive
 * the Keyword value cast to int, and SetKind narrows it to ushort. ToText uses that same integer
 * as an array index, so the Keyword enum's order must match the order of Values. A nested
 * serializer, exported through MEF, creates empty instances with the protected constructor and
 * identifies itself by a fixed key.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Represents a keyword in the SQL language.
/// </summary>
public class PgKeyword : SqlAtom
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PgKeyword"/> class.
    /// </summary>
    protected PgKeyword()
        : base()
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgKeyword"/> class.
    /// </summary>
    /// <param name="kind">The kind of the keyword.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgKeyword(Keyword kind, ref EmitMetadata md)
        : base((int)kind, ref md)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgKeyword"/> class.
    /// </summary>
    /// <param name="text">The token text.</param>
    /// <param name="kind">The kind of the keyword.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgKeyword(string text, Keyword kind, ref AtomMetadata md)
        : base(text, (int)kind, ref md)
    { }

    /// <summary>
    /// Converts an SqlKeywords value into a keyword token
    /// </summary>
    public static explicit operator PgKeyword(Keyword keyword)
    {
        // The conversion builds nothing itself: it hands the kind to the shared PgEmit instance
        // and returns whatever atom that factory produces.
        return PgEmit.Instance.Keyword(keyword);
    }

    #region Ast interfaces

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PgConstants.Keyword; } }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex { get { return nodeIndex; } }

    #endregion Ast interfaces

    /// <summary>
    /// Gets the kind of the token
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Keyword Kind { get { return (Keyword)this.kind; } }

    [ExcludeFromCodeCoverage]
    protected override int IntKind => this.kind;

    /// <summary>
    /// Text is looked up only when getText is true, otherwise null is returned. The kind is stored
    /// in 16 bits whether or not text is requested.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        this.kind = (ushort)value;
        return getText ? ((Keyword)this.kind).ToText() : null;
    }

    /// <summary>
    /// Only the kind is compared, not the text or metadata. Because the test is `is PgKeyword`, a
    /// subclass such as PgIsOrNotKeyword with the same kind also compares equal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
    {
        return other is PgKeyword
            && ((PgKeyword)other).kind == this.kind;
    }

    /// <summary>
    /// Reading PgLanguageServices.InitToken while this type's static fields are initialized causes
    /// PgLanguageServices to be initialized first.
    /// </summary>
    private static readonly Nil InitToken = PgLanguageServices.InitToken;
    /// <summary>
    /// Each atom type holds its own static index, taken once from Atom.GetNodeIndex when the type
    /// initializes, and NodeIndex returns it.
    /// </summary>
    private static readonly int nodeIndex = Atom.GetNodeIndex();
    private ushort kind;

    #region Token serialization

    /// <summary>
    /// This key must differ from every other serializer's key. The sibling atom types each use
    /// their own distinct value.
    /// </summary>
    private const long uniqueKey = (639276723732265742L);

    [Export(typeof(ISerializerDelegate))]
    private class Serializer : SqlAtom.Serializer<PgKeyword>
    {
        /// <inheritdoc/>
        protected override PgKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // The serializer can reach the protected parameterless constructor because it is
            // nested inside the class.
            return new PgKeyword();
        }

        /// <inheritdoc/>
        public override long Key { get { return uniqueKey; } }
    }
    #endregion Token serialization
}

public static class PgKeywordExt
{
    /// <summary>
    /// The shared keyword names come first, then the PostgreSQL-only names. This makes an entry's
    /// position equal to its Keyword enum value, so an insertion anywhere shifts every later
    /// keyword's text.
    /// </summary>
    public static readonly string[] Values = new List<string>()
        .Concat(EnumValues.keywordValues)
        .Concat(new []{
            "AGGREGATE","ALIAS","ANALYSE","ANYARRAY","ANYCOMPATIBLE","ANYCOMPATIBLEARRAY","ANYCOMPATIBLEMULTIRANGE","ANYCOMPATIBLENONARRAY","ANYCOMPATIBLERANGE","ANYELEMENT",
            "ANYENUM","ANYMULTIRANGE","ANYNONARRAY","ANYRANGE","BACKWARD","BASETYPE","BIGSERIAL","BITVARYING","BOX","BPCHAR",
            "BYPASSRLS","BYTEA","CIDR","CIRCLE","CLASS","COMBINEFUNC","COMMENTS","CONCURRENTLY","CONFIGURATION","CONFLICT",
            "CONSTANT","CONVERSION","CREATEDB","CREATEROLE","CREATEUSER","CSTRING","DATERANGE","DEBUG","DELIMITER","DELIMITERS",
            "DEPENDS","DESERIALFUNC","DICTIONARY","DUPLICATES","ENCODING","ENCRYPTED","EVENT","EVENT_TRIGGER","EXCLUSIVE","EXTENDED",
            "EXTENSION","FAMILY","FDW_HANDLER","FIELDS","FINALFUNC","FINALFUNC_EXTRA","FINALFUNC_MODIFY","FINALIZE","FORCE","FORCE_NOT_NULL",
            "FORCE_NULL","FORCE_QUOTE","FOREACH","FORWARD","FREEZE","FUNCTIONS","GZIP","HEADER","HYPOTHETICAL","INCLUDE",
            "INDEXES","INDEX_AM_HANDLER","INET","INFO","INHERIT","INHERITS","INITCOND","INT2","INT4","INT4RANGE",
            "INT8RANGE","INTERNAL","ISNULL","JSONB","LANGUAGE_HANDLER","LEAKPROOF","LIBRARY","LINE","LINESTRING","LIST",
            "LOCK","LOCKED","LOGGED","LOGIN","LSEG","MACADDR","MACADDR8","MAIN","MFINALFUNC","MFINALFUNC_EXTRA",
            "MFINALFUNC_MODIFY","MINITCOND","MINVFUNC","MODE","MODULUS","MONEY","MSFUNC","MSSPACE","MSTYPE","MULTIPOLYGON",
            "NOBYPASSRLS","NOCREATEDB","NOCREATEROLE","NOCREATEUSER","NOINHERIT","NOLOGIN","NOREPLICATION","NOSUPERUSER","NOTHING","NOTICE",
            "NOTNULL","NOWAIT","NUMRANGE","OID","OIDS","OPERATOR","OPTIONS","OWNED","PARALLEL","PARSER",
            "PASSWORD","PERFORM","PG_DDL_COMMAND","PG_LSN","PG_SNAPSHOT","PLAIN","PLPGSQL","PLPYTHONU","PLPYTHON3U","POINT",
            "POLYGON","PROCEDURAL","PROCEDURES","PROGRAM","PUBLICATION","QUOTE","RAISE","READ_ONLY","READ_WRITE","RECORD",
            "REFCURSOR","REGCLASS","REGCOLLATION","REGCONFIG","REGDICTIONARY","REGNAMESPACE","REGOPER","REGOPERATOR","REGPROC","REGPROCEDURE",
            "REGROLE","REGTYPE","REMAINDER","REMOVE","REPLICA","REPLICATION","REPSAFE","RESET","RESTRICTED","ROUTINES",
            "ROWTYPE","RULE","SAFE","SEQUENCES","SERIAL","SERIAL2","SERIAL4","SERIAL8","SERIALFUNC","SETOF",
            "SFUNC","SHARE","SHAREABLE","SKIP_LOCKED","SLICE","SMALLSERIAL","SORTOP","SSPACE","STABLE","STDIN",
            "STDOUT","STORAGE","STORED","STYPE","SUBSCRIPTION","SUPERUSER","SUPPORT","SYSID","TABLE_AM_HANDLER","TSM_HANDLER",
            "TSQUERY","TSRANGE","TSTZRANGE","TSVECTOR","TXID_SNAPSHOT","UNLIMITED","UNLOGGED","UNSAFE","UUID","VACUUM",
            "VALID","VALIDATE","VARBIT","VARIADIC","VERBOSE","VOID","WARNING","LAST"
        })
        .ToArray();

    static PgKeywordExt()
    {
        // A length other than 867 makes the static constructor throw. The type then fails to
        // initialize, so every later use of PgKeywordExt throws a TypeInitializationException.
        if (Values.Length != 867)
            throw new InvalidOperationException("Keyword enumeration is out of sync.");
    }

    public static string ToText(this Keyword keyword)
    {
        // No range check is done here. A Keyword value outside 0–866 makes the array index throw
        // IndexOutOfRangeException.
        return Values[(int)keyword];
    }
}
