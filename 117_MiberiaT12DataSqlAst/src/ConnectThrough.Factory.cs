/*
 * Supplies the supporting types for TdConnectThrough: a node factory, a serializer and a builder.
 * The serializer writes Connect, an AnsiSql keyword, and then Through, a Td keyword, and reads
 * them back in the same order with matching casts. The builder either copies an existing origin
 * node or asks TdEmit for a new node from its comments. An ArgumentNullException is turned into
 * the builder's missing-member exception.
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

public partial class TdConnectThrough
{
    /// <summary>
    /// Makes error nodes from either a location or text, and wraps nodes in builders;
    /// TdConnectThrough.Factory creates a single instance lazily.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdConnectThrough, Builder>
    {
        /// <summary>
        /// Produces an error node that carries only a location: the matching constructor passes
        /// isError: true, and Connect and Through stay null.
        /// </summary>
        protected override TdConnectThrough CreateErrorNode(ref LocationInfo location)
        {
            return new TdConnectThrough(ref location);
        }

        /// <summary>
        /// Produces an error node from raw text atoms, with neither keyword child set.
        /// </summary>
        protected override TdConnectThrough CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdConnectThrough(text);
        }

        public override Builder CreateBuilder(TdConnectThrough node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The Export attribute makes this class discoverable through System.ComponentModel.Composition
    /// as an ISerializerDelegate, and Key hands back the uniqueKey constant of TdConnectThrough.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdConnectThrough>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdConnectThrough node, SerializerContext ctx)
        {
            // Connect is written first and Through second. CreateObject depends on this order
            // because its first cast is to SqlKeyword and its second is to TdKeyword.
            ctx.Write(node.Connect);
            ctx.Write(node.Through);
        }

        protected override TdConnectThrough CreateObject(SerializerContext ctx)
        {
            // The trailing 0 selects the unchecked constructor, so the read children are assigned
            // without MemberValidation.
            return new TdConnectThrough((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), 0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdConnectThrough>
    {
        /// <summary>
        /// Get the id corresponding to the node that it is suppossed to be built.
        /// This property should be override by node specific builders.
        /// </summary>
        public override int TypeId => TdConstants.ConnectThrough;

        public Builder(TdConnectThrough origin = null)
            : base(origin)
        {
        }

        /// <summary>
        /// Create a new node or copy the provided one. It is forwarded to <see cref="P:Zenletia.Common.AST.CompoundBuilder`1.Origin" />.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdConnectThrough BuildImpl()
        {
            // When the builder has an origin, the result is a copy of it tracked through
            // CopyTrackerToken, and Comments are ignored.
            if (base.Origin != null) {
                return base.Origin.Copy(base.CopyTrackerToken);
            }
            try {
                return TdEmit.Instance.ConnectThrough(base.Comments);
            }
            catch (System.ArgumentNullException e) {
                // The caught exception goes to GetMissingMemberException, so a missing child is
                // reported through the builder's own exception type.
                throw GetMissingMemberException(e);
            }
        }
    }
}
