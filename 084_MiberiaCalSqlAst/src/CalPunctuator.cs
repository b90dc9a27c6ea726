/*
 * Punctuator atom for Cal SQL, with the same layout as the keyword and operator atoms: a ushort
 * kind exposed as the Punctuator enum, text derived through ToText or passed in, and structural
 * equality by kind only. Its exported Serializer creates bare instances and reports uniqueKey as
 * its Key.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Cal.Sql.Ast;

/// <summary>
/// Cal punctuator node.
/// </summary>
public class CalPunctuator : SqlAtom
{
    static readonly Nil InitToken = CalLanguageServices.InitToken;

    static readonly int nodeIndex = Atom.GetNodeIndex();

    /// <summary>
    /// Punctuator value kept as a ushort; SetKind narrows the int it receives to that type.
    /// </summary>
    ushort kind;

    protected CalPunctuator() { }

    /// <summary>
    /// The text comes from kind.ToText(), the Punctuator extension.
    /// </summary>
    internal CalPunctuator(Punctuator kind, ref EmitMetadata md) : base(kind.ToText(), (int)kind, ref md) { }

    /// <summary>
    /// Takes explicit text together with the kind instead of computing it.
    /// </summary>
    internal CalPunctuator(string text, Punctuator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }

    /// <summary>
    /// Explicit conversion from <see cref="Punctuator"/> to
    /// <see cref="CalPunctuator"/>
    /// </summary>
    /// <param name="keyword">Keywork.</param>
    /// <returns></returns>
    public static explicit operator CalPunctuator(Punctuator keyword)
    {
        // The conversion emits the node through CalEmit with default metadata.
        return CalEmit.Instance.Punctuator(keyword, default);
    }

    #region IAst methods

    [ExcludeFromCodeCoverage]
    protected override int AstType => CalConstants.Punctuator;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    /// <summary>
    /// Gets the kind of the punctuator.
    /// </summary>
    /// <value>The kind.</value>
    [ExcludeFromCodeCoverage]
    public Punctuator Kind => (Punctuator)kind;

    #endregion

    #region Atom methods
    [ExcludeFromCodeCoverage]
    protected override int IntKind => kind;

    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        kind = (ushort)value;
        // Sets the kind and returns its text only if getText is true, otherwise null.
        return getText ? ((Punctuator)kind).ToText() : null;
    }
    #endregion

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other) =>
        other is CalPunctuator that && that.kind == kind;

    [Export(typeof(ISerializerDelegate))]
    class Serializer : Atom.Serializer<CalPunctuator>
    {
        protected override CalPunctuator CreateObject(SerializerContext ctx)
        {
            // Creates an empty node through the parameterless constructor, with kind at its
            // default 0.
            return new CalPunctuator();
        }

        public override long Key => uniqueKey;
    }

    const long uniqueKey = 639276723716866421;
}
