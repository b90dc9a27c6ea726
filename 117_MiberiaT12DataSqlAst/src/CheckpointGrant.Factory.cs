/*
 * Supplies the supporting types for TdCheckpointGrant: a node factory, a serializer and a builder.
 * The serializer stores the single Checkpoint child and rebuilds the node from it without
 * validation. The builder either copies an existing origin node or asks TdEmit for a new node from
 * its collected comments. An ArgumentNullException is turned into the builder's missing-member
 * exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public partial class TdCheckpointGrant
{
    /// <summary>
    /// Creates error nodes from either a location or text, and wraps existing nodes in builders;
    /// TdCheckpointGrant.Factory creates a single instance lazily.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdCheckpointGrant, Builder>
    {
        /// <summary>
        /// Produces an error node that carries only a location: the matching constructor passes
        /// isError: true and leaves Checkpoint null.
        /// </summary>
        protected override TdCheckpointGrant CreateErrorNode(ref LocationInfo location)
        {
            return new TdCheckpointGrant(ref location);
        }

        /// <summary>
        /// Produces an error node from raw text atoms, with Checkpoint left unset.
        /// </summary>
        protected override TdCheckpointGrant CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdCheckpointGrant(text);
        }

        public override Builder CreateBuilder(TdCheckpointGrant node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The Export attribute publishes this class to System.ComponentModel.Composition as an
    /// ISerializerDelegate, and Key hands back the uniqueKey constant of TdCheckpointGrant.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdCheckpointGrant>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdCheckpointGrant node, SerializerContext ctx)
        {
            // Only one child is written, so CreateObject reads back exactly one value.
            ctx.Write(node.Checkpoint);
        }

        protected override TdCheckpointGrant CreateObject(SerializerContext ctx)
        {
            // Passing 0 selects the unchecked constructor, so a stored null Checkpoint would not
            // be rejected here.
            return new TdCheckpointGrant((TdKeyword)ctx.Read(), 0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdCheckpointGrant>
    {
        /// <summary>
        /// Get the id corresponding to the node that it is suppossed to be built.
        /// This property should be override by node specific builders.
        /// </summary>
        public override int TypeId => TdConstants.CheckpointGrant;

        public Builder(TdCheckpointGrant origin = null)
            : base(origin)
        {
        }

        /// <summary>
        /// Create a new node or copy the provided one. It is forwarded to <see cref="P:Zenletia.Common.AST.CompoundBuilder`1.Origin" />.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdCheckpointGrant BuildImpl()
        {
            // When the builder has an origin, the result is a copy of it tracked through
            // CopyTrackerToken, and Comments are not used.
            if (base.Origin != null) {
                return base.Origin.Copy(base.CopyTrackerToken);
            }
            try {
                return TdEmit.Instance.CheckpointGrant(base.Comments);
            }
            catch (System.ArgumentNullException e) {
                // GetMissingMemberException receives the original exception, so a null member is
                // reported through the builder's own exception type.
                throw GetMissingMemberException(e);
            }
        }
    }
}
