/*
 * Builds the NodeFactory that the static Factory property creates on first use; it makes error
 * nodes from a location or from plain text, and wraps an existing node in a Builder.
 */
namespace Miberia.T12Data.Sql.Ast;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

[SuppressMessage("ReSharper", "partial type with only a single part")]
public partial class TdAlterTableMapColocation
{
    //For the TdAlterTableMapColocation
    [ExcludeFromCodeCoverage] // Execution never reaches this code because of AST serialization
    private class NodeFactory : Factory<TdAlterTableMapColocation, TdAlterTableMapColocation.Builder>
    {
        protected override TdAlterTableMapColocation CreateErrorNode(ref LocationInfo location)
            => new TdAlterTableMapColocation(ref location);

        protected override TdAlterTableMapColocation CreateErrorNode(Sequence<PlainAtom> text)
            => new TdAlterTableMapColocation(text);

        /// <summary>
        /// The Builder copies Name and MapOption from node, and its build step calls node.Copy, so
        /// Alter, Table and Comma carry over unchanged.
        /// </summary>
        public override TdAlterTableMapColocation.Builder CreateBuilder(TdAlterTableMapColocation node)
            => new TdAlterTableMapColocation.Builder(node);
    }
}
