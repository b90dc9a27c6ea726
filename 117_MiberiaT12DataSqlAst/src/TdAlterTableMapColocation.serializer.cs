/*
 * Holds the key that the exported Serializer returns from Key, which ties its written form to this
 * node type; the empty Serializer part here joins the one declared with the node.
 */
namespace Miberia.T12Data.Sql.Ast;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common;
using Miberia.AnsiSql.AST;

/// <summary>
/// TdAlterTableMapColocation: SqlAlterStatement;
/// </summary>
public partial class TdAlterTableMapColocation: SqlAlterStatement {
    private const long uniqueKey = 639276723623924853;
    ///<inheritdoc cref="Serializer"/>    
    internal partial class Serializer
        : Zenletia.Common.AST.Compound.CompoundSerializer<TdAlterTableMapColocation>
    {
    }
}
