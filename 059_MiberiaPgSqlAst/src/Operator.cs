using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.Collections.Frozen;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// Represents an operator in the SQL language.
/// </summary>
public class PgOperator : SqlAtom
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PgOperator"/> class.
    /// </summary>
    protected PgOperator()
        : base()
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgOperator"/> class.
    /// </summary>
    /// <param name="kind">The kind of the operator.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgOperator(Operator kind, ref EmitMetadata md)
        : base(kind.ToText(), (int)kind, ref md)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgOperator"/> class with the specified text, kind, and metadata.
    /// </summary>
    /// <param name="text">The token text.</param>
    /// <param name="kind">The kind of the operator.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgOperator(string text, Operator kind, ref EmitMetadata md)
        : base(text, (int)kind, ref md)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="PgOperator"/> class.
    /// </summary>
    /// <param name="text">The token text.</param>
    /// <param name="kind">The kind of the operator.</param>
    /// <param name="md">The metadata associated with the atom.</param>
    internal PgOperator(string text, Operator kind, ref AtomMetadata md)
        : base(text, (int)kind, ref md)
    { }

    /// <summary>
    /// Converts an Operator value into an operator token
    /// </summary>
    public static explicit operator PgOperator(Operator keyword)
    {
        // Token creation goes through the shared emitter, the same path as for keywords.
        return PgEmit.Instance.Operator(keyword);
    }

    #region Ast interfaces

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.Operator;

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    #endregion Ast interfaces

    /// <summary>
    /// Gets the kind of the token
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Operator Kind { get { return (Operator)kind; } }

    /// <summary>
    /// Exposes the stored kind as an int so the base atom can work with it without knowing the
    /// Operator enum.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int IntKind => this.kind;

    /// <summary>
    /// Restores the kind after deserialization; passing false skips the text lookup and returns
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        // The kind is stored as a ushort; the operator table, with 131 entries, fits easily.
        this.kind = (ushort)value;
        return getText ? ((Operator)this.kind).ToText() : null;
    }

    /// <summary>
    /// Operators are equal when their kinds match, whatever their text or metadata.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
    {
        return other is PgOperator
            && ((PgOperator)other).kind == this.kind;
    }

    /// <summary>
    /// Forces the language services to initialize before any operator is built.
    /// </summary>
    private static readonly Nil InitToken = PgLanguageServices.InitToken;
    /// <summary>
    /// Gives this class its own node index, taken once when the type is first used.
    /// </summary>
    private static readonly int nodeIndex = Atom.GetNodeIndex();
    private ushort kind;

    #region Token serialization

    /// <summary>
    /// Serialization key for this type; it must stay unique and must not change.
    /// </summary>
    private const long uniqueKey = (639276723732266759L);

    [Export(typeof(ISerializerDelegate))]
    private class Serializer : SqlAtom.Serializer<PgOperator>
    {
        /// <inheritdoc/>
        protected override PgOperator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Builds an empty operator for the serializer to fill.
            return new PgOperator();
        }

        /// <inheritdoc/>
        public override long Key { get { return uniqueKey; } }
    }
    #endregion Token serialization
}

/// <summary>
/// Maps operator enum values to their text and provides operator character sets for tokenizing.
/// </summary>
public static class PgOperatorExt
{
    /// <summary>
    /// Stored as ints so it can be matched directly against character codes.
    /// </summary>
    private static readonly HashSet<int> OperatorCharSet = new HashSet<int> {
        '+', '-', '*', '/', '<', '>', '=', '~', '!', '@', '#', '%', '^', '&', '|', '`', '?'
    };
    /// <summary>
    /// A subset of the operator characters, kept as its own set and checked through
    /// IsOperatorExceptionChar.
    /// </summary>
    private static readonly HashSet<char> OperatorExceptionCharSet = new HashSet<char> {
        '~', '!', '@', '#', '^', '&', '|', '`', '?', '%'
    };
    /// <summary>
    /// The order of this table must match the Operator enum: shared ANSI operators come first, then
    /// the PostgreSQL ones.
    /// </summary>
    private static readonly string[] Values = new List<string>()
        .Concat(EnumValues.operatorValues)
        .Concat(new [] {
            "FIRST", "|/", "||/", "#", "^", "@", "%", "&&", "@>", "~~",
            "~~*", "!~~", "!~~*", "<@", "&>", "&<", "-|-", "<<=", ">>=",
            "->", "->>", "#>", "#>>", "?", "?|", "?&", "#-", "@?", "@@",
            "##", "<->", "@-@", "<<|", ">>|", "&<|", "|&>", "<^", ">^",
            "?#", "?-", "?||", "~=", "?-|", "@@@", "!!", "~", "~*", "!~",
            "!~*", "+", "-", "*", "/", ""
        })
        .ToArray();
    /// <summary>
    /// The frozen set gives fast lookups; it is built after Values because static fields initialize
    /// in declaration order.
    /// </summary>
    private static readonly FrozenSet<string> Operators = Values.ToFrozenSet();
    /// <summary>
    /// Fails at type load if the operator table and the enum drift apart.
    /// </summary>
    static PgOperatorExt()
    {
        // 131 is the expected total of shared and PostgreSQL operators; update it together with
        // the enum and the table.
        if (Values.Length != 131)
            throw new InvalidOperationException("Operator enumeration is out of sync.");
    }

    /// <summary>
    /// Returns a new copy on every call, so callers can change it without affecting the table.
    /// </summary>
    public static HashSet<string> GetOperators()
    {
        return new HashSet<string>(Values);
    }

    /// <summary>
    /// Matching is exact and case-sensitive, so "FIRST" also counts, and so does the empty string,
    /// which is in the table.
    /// </summary>
    public static bool IsOperator(string candidate)
    {
        return Operators.Contains(candidate);
    }
    public static bool IsOperatorExceptionChar(char candidate)
    {
        return OperatorExceptionCharSet.Contains(candidate);
    }

    /// <summary>
    /// Returns the shared set itself, not a copy, so anything a caller changes affects every later
    /// use.
    /// </summary>
    public static HashSet<int> GetOperatorCharSet()
    {
        return OperatorCharSet;
    }
    /// <summary>
    /// Indexes directly by the enum value, so a value outside the table throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static string ToText(this Operator keyword)
    {
        return Values[(int)keyword];
    }
    /// <summary>
    /// Same lookup as ToText, but throws InvalidOperationException if a table entry is null.
    /// </summary>
    public static string GetText(Operator kw) => Values[(int)kw] ?? throw new InvalidOperationException("Missing Operator");
}
