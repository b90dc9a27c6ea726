/*
 * Keyword atom for Cal SQL. The kind is stored as a ushort and exposed as the Keyword enum, and
 * its text comes from CalKeywordExt.Values indexed by the enum value. Equality compares only the
 * kind.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using System.Linq;

namespace Miberia.Cal.Sql.Ast;

/// <summary>
/// Cal keyword node.
/// </summary>
public class CalKeyword : SqlAtom
{
    static readonly Nil InitToken = CalLanguageServices.InitToken;

    static readonly int nodeIndex = Atom.GetNodeIndex();

    /// <summary>
    /// Stored as 16 bits, so SetKind truncates any int wider than ushort.
    /// </summary>
    ushort kind;

    protected CalKeyword() { }

    /// <summary>
    /// The text is derived from the kind through ToText, which indexes CalKeywordExt.Values by the
    /// enum value.
    /// </summary>
    internal CalKeyword(Keyword kind, ref EmitMetadata md) : base(kind.ToText(), (int)kind, ref md) { }

    /// <summary>
    /// The text is passed in separately rather than derived from kind.
    /// </summary>
    internal CalKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }

    /// <summary>
    /// Explicit conversion from <see cref="Keyword"/> to
    /// <see cref="CalKeyword"/>
    /// </summary>
    /// <param name="keyword">Keywork.</param>
    /// <returns></returns>
    public static explicit operator CalKeyword(Keyword keyword)
    {
        // Goes through CalEmit with default metadata instead of calling a constructor directly.
        return CalEmit.Instance.Keyword(keyword, default);
    }

    #region IAst methods

    [ExcludeFromCodeCoverage]
    protected override int AstType => CalConstants.Keyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    /// <summary>
    /// Gets the kind of the keyword.
    /// </summary>
    /// <value>The kind.</value>
    [ExcludeFromCodeCoverage]
    public Keyword Kind => (Keyword)kind;

    #endregion

    #region Atom methods
    [ExcludeFromCodeCoverage]
    protected override int IntKind => kind;

    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        kind = (ushort)value;
        // When getText is false, only the kind is set and null is returned.
        return getText ? ((Keyword)kind).ToText() : null;
    }
    #endregion

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other) =>
        other is CalKeyword that && that.kind == kind;

    [Export(typeof(ISerializerDelegate))]
    class Serializer : Atom.Serializer<CalKeyword>
    {
        protected override CalKeyword CreateObject(SerializerContext ctx)
        {
            // Returns a bare instance made with the parameterless constructor, so kind starts at
            // 0.
            return new CalKeyword();
        }

        public override long Key => uniqueKey;
    }

    const long uniqueKey = 639276723716866102;
}
