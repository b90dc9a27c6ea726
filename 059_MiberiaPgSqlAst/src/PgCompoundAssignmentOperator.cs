/*
 * Atom for a compound assignment operator, built by PgEmit from an Operator value or through an
 * implicit conversion. A nested serializer, exported for composition, recreates the atom under a
 * fixed key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

#nullable enable
#pragma warning disable SA1649 // FileNameMustMatchTypeName
namespace Miberia.Pg.Sql.Ast;

public class PgCompoundAssignmentOperator : PgOperator, IUnfixedAtom
{
    private const long uniqueKey = 639276723732269249L;

    protected PgCompoundAssignmentOperator()
    { }

    internal PgCompoundAssignmentOperator(string text, Operator kind, ref AtomMetadata md)
        : base(text, kind, ref md)
    { }

    internal PgCompoundAssignmentOperator(Operator kind, ref EmitMetadata md)
        : base(kind, ref md)
    { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.CompoundAssignmentOperator;

    /// <summary>
    /// Casts to the AnsiSql Operator type and lets PgEmit.Instance create the atom, so an Operator
    /// value can be written wherever this atom is expected.
    /// </summary>
    public static implicit operator PgCompoundAssignmentOperator(Operator kind)
        => PgEmit.Instance.CompoundAssignmentOperator((Miberia.AnsiSql.AST.Operator)kind);

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    /// <summary>
    /// Computed once by GetNodeIndex when the type is initialized, then shared by every instance
    /// through NodeIndex.
    /// </summary>
    private static readonly int nodeIndex = GetNodeIndex();

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<PgCompoundAssignmentOperator>
    {
        /// <summary>
        /// Creates the instance through the parameterless protected constructor; the serializer is
        /// picked for this type by Key.
        /// </summary>
        protected override PgCompoundAssignmentOperator CreateObject(SerializerContext ctx)
            => new PgCompoundAssignmentOperator();
        public override long Key => uniqueKey;
    }
}
