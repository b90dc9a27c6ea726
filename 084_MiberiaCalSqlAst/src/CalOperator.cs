/*
 * Operator atom for Cal SQL, built the same way as the keyword atom: a ushort kind exposed as the
 * Operator enum, text taken from the kind through ToText unless supplied, and equality decided by
 * kind alone. A nested exported Serializer creates bare instances keyed by uniqueKey.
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
/// Cal Operator node.
/// </summary>
public class CalOperator : SqlAtom
{
    static readonly Nil InitToken = CalLanguageServices.InitToken;

    static readonly int nodeIndex = Atom.GetNodeIndex();

    /// <summary>
    /// Holds the enum value in 16 bits; SetKind casts the incoming int to ushort.
    /// </summary>
    ushort kind;

    protected CalOperator() { }

    /// <summary>
    /// The text is computed from the kind through the Operator ToText extension.
    /// </summary>
    internal CalOperator(Operator kind, ref EmitMetadata md) : base(kind.ToText(), (int)kind, ref md) { }

    /// <summary>
    /// The caller supplies the text alongside the kind, and it is not recomputed from it.
    /// </summary>
    internal CalOperator(string text, Operator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }

    /// <summary>
    /// Explicit conversion from <see cref="Operator"/> to
    /// <see cref="CalOperator"/>
    /// </summary>
    /// <param name="keyword">Keywork.</param>
    /// <returns></returns>
    public static explicit operator CalOperator(Operator keyword)
    {
        // Goes through CalEmit.Instance.Operator with default metadata.
        return CalEmit.Instance.Operator(keyword, default);
    }

    #region IAst methods

    [ExcludeFromCodeCoverage]
    protected override int AstType => CalConstants.Operator;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    /// <summary>
    /// Gets the kind of the Operator.
    /// </summary>
    /// <value>The kind.</value>
    [ExcludeFromCodeCoverage]
    public Operator Kind => (Operator)kind;

    #endregion

    #region Atom methods
    [ExcludeFromCodeCoverage]
    protected override int IntKind => kind;

    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        kind = (ushort)value;
        // Returns the text only when getText is true, otherwise null.
        return getText ? ((Operator)kind).ToText() : null;
    }
    #endregion

    /// <inheritdoc />
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other) =>
        other is CalOperator that && that.kind == kind;

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<CalOperator>
    {
        protected override CalOperator CreateObject(SerializerContext ctx)
        {
            // Returns an instance from the parameterless constructor, with kind left at 0.
            return new CalOperator();
        }

        public override long Key => uniqueKey;
    }

    const long uniqueKey = 639276723716866277;
}
