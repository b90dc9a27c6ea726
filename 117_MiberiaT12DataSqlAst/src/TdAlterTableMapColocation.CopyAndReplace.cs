namespace Miberia.T12Data.Sql.Ast;

using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

[SuppressMessage("ReSharper", "partial type with only a single part")]
public partial class TdAlterTableMapColocation: SqlAlterStatement, IT12DataAst
{
    private static NodeFactory factory;

    /// <summary>Factory to create this node.</summary>
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    public static Factory<TdAlterTableMapColocation, Builder> Factory
        => factory ?? (factory = new NodeFactory());

    /// <summary>A method to make a copy of this node</summary>
    /// <param name="name">Node parameter for Name slot.</param>
    /// <param name="mapOption">Node parameter for MapOption slot.</param>
    /// <param name="trackerTokenSource">Copy tracker to tag the node being constructed.</param>
    /// <returns>Returns the copy of the node.</returns>
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    public TdAlterTableMapColocation Copy(SqlName name = null, TdMapOption mapOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current child, so Copy() with no arguments repeats all five
        // children, and a slot cannot be cleared through this method.
        var result = TdEmit.Instance.CreateAlterTableMapColocation(Alter, Table, name ?? Name, Comma, mapOption ?? MapOption);
        // The copy is tagged so that the tracker can link it back to this node.
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Internal method to replace a virtual part of the node.
    /// </summary>
    /// <param name="ctx">Replacement context that describes the replacement procedure.</param>
    /// <returns>New instance of the node with replaced members.</returns>
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    protected override Compound Replace(ReplacerContext ctx)
    {
        // The context is applied to every slot in slot order (Alter, Table, Name, Comma,
        // MapOption), and a new node is built from the results.
        return TdEmit.Instance.CreateAlterTableMapColocation(ctx.Apply(Alter), ctx.Apply(Table), ctx.Apply(Name), ctx.Apply(Comma), ctx.Apply(MapOption));
    }
}
