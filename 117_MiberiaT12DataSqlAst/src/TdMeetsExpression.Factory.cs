/*
 * Supplies the tree infrastructure for the MEETS node: its name, its type code, indexed access to
 * its four children, and a factory that creates builders and error nodes. The factory is created
 * on the first read of Factory and reused after that.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast;

/// <remarks>TdMeetsExpression</remarks>
public partial class TdMeetsExpression
{
    public const string NodeName = "MeetsExpression";

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.MeetsExpression;


    /// <summary>
    /// Maps a child index to a member in the fixed order Left, Not, Meets, Right. Not fills the
    /// slot through its Option, and any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        var val = index switch
        {
            0 => slot.Fill(this.Left),
            1 => this.Not.Fill(ref slot),
            2 => slot.Fill(this.Meets),
            3 => slot.Fill(this.Right),
            _ => throw new ArgumentException("Index out of bounds"),
        };
        return val;
    }

    /// <summary>
    /// Must stay equal to the number of indexes that GetSlot accepts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    private static readonly Nil InitToken = TdLanguageServices.InitToken;

    static NodeFactory factory;

    /// <summary>
    /// Provides <c>TdMeetsExpression</c> node construction.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdMeetsExpression, TdMeetsExpression.Builder> Factory
    {
        // Creates the NodeFactory on the first access and keeps it in the static field for later
        // calls.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Holds the underlying implementation of TdMeetsExpression nodes construction.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdMeetsExpression, TdMeetsExpression.Builder>
    {
        /// <summary>
        /// Both error-node overloads go to constructors that leave all members unset.
        /// </summary>
        protected override TdMeetsExpression CreateErrorNode(ref LocationInfo location) { return new TdMeetsExpression(ref location); }
        protected override TdMeetsExpression CreateErrorNode(Sequence<PlainAtom> text) { return new TdMeetsExpression(text); }
        public override Builder CreateBuilder(TdMeetsExpression node) { return new Builder(node); }
    }
}
