/*
 * Supplies the supporting types for TdAbortSession: a node factory, a serializer and a builder.
 * The serializer writes the Abort and Session children in that order and reads them back in the
 * same order. The builder either copies an existing origin node or asks TdEmit for a new node from
 * its collected comments. An ArgumentNullException from TdEmit is turned into the builder's
 * missing-member exception.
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

public partial class TdAbortSession
{
    /// <summary>
    /// Creates error nodes in two forms and wraps existing nodes in builders; the Factory property
    /// on TdAbortSession lazily creates a single instance of this class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdAbortSession, Builder>
    {
        /// <summary>
        /// Produces an error node that carries only a location: the matching constructor passes
        /// isError: true and leaves Abort and Session null.
        /// </summary>
        protected override TdAbortSession CreateErrorNode(ref LocationInfo location)
        {
            return new TdAbortSession(ref location);
        }

        /// <summary>
        /// Produces an error node from raw text atoms, with no keyword children set.
        /// </summary>
        protected override TdAbortSession CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdAbortSession(text);
        }

        public override Builder CreateBuilder(TdAbortSession node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The Export attribute publishes this class as an ISerializerDelegate to
    /// System.ComponentModel.Composition, and Key hands back the uniqueKey constant of
    /// TdAbortSession.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdAbortSession>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdAbortSession node, SerializerContext ctx)
        {
            // This write order must match the Read order in CreateObject; if only one side were
            // reordered, each cast would receive the wrong child.
            ctx.Write(node.Abort);
            ctx.Write(node.Session);
        }

        protected override TdAbortSession CreateObject(SerializerContext ctx)
        {
            // The trailing 0 selects the unchecked constructor, so a node is rebuilt from stored
            // children without the null checks run by MemberValidation.
            return new TdAbortSession((TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdAbortSession>
    {
        /// <summary>
        /// Get the id corresponding to the node that it is suppossed to be built.
        /// This property should be override by node specific builders.
        /// </summary>
        public override int TypeId => TdConstants.AbortSession;

        public Builder(TdAbortSession origin = null)
            : base(origin)
        {
        }

        /// <summary>
        /// Create a new node or copy the provided one. It is forwarded to <see cref="P:Zenletia.Common.AST.CompoundBuilder`1.Origin" />.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdAbortSession BuildImpl()
        {
            // When the builder has an origin, the result is a copy of it tracked through
            // CopyTrackerToken, and Comments are not used.
            if (base.Origin != null) {
                return base.Origin.Copy(base.CopyTrackerToken);
            }
            try {
                return TdEmit.Instance.AbortSession(base.Comments);
            }
            catch (System.ArgumentNullException e) {
                // The original exception goes to GetMissingMemberException, so a null child from
                // TdEmit is reported through the builder's own exception type.
                throw GetMissingMemberException(e);
            }
        }
    }
}
