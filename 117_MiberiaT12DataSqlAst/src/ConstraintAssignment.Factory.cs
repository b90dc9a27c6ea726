/*
 * Supplies the supporting types for TdConstraintAssignment: a node factory, a serializer and a
 * builder. The serializer writes Constraint, a SqlKeyword, and then Assignment, a TdKeyword, and
 * reads them back in that order through the unchecked constructor. The builder either returns a
 * tracked copy of its origin or asks TdEmit for a new node from the collected comments. An
 * ArgumentNullException from TdEmit is turned into the builder's missing-member exception.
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

public partial class TdConstraintAssignment
{
    /// <summary>
    /// Makes error nodes from either a location or text, and wraps nodes in builders;
    /// TdConstraintAssignment.Factory creates a single instance lazily.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdConstraintAssignment, Builder>
    {
        /// <summary>
        /// Produces an error node that carries only a location: the matching constructor passes
        /// isError: true, and both children stay null.
        /// </summary>
        protected override TdConstraintAssignment CreateErrorNode(ref LocationInfo location)
        {
            return new TdConstraintAssignment(ref location);
        }

        /// <summary>
        /// Produces an error node from raw text atoms, with Constraint and Assignment unset.
        /// </summary>
        protected override TdConstraintAssignment CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdConstraintAssignment(text);
        }

        public override Builder CreateBuilder(TdConstraintAssignment node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The Export attribute registers this class with System.ComponentModel.Composition as an
    /// ISerializerDelegate, and Key hands back the uniqueKey constant of TdConstraintAssignment.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdConstraintAssignment>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdConstraintAssignment node, SerializerContext ctx)
        {
            // This order must match CreateObject, whose first cast is to SqlKeyword and second to
            // TdKeyword; if only one side were reordered, the children would go to the wrong
            // casts.
            ctx.Write(node.Constraint);
            ctx.Write(node.Assignment);
        }

        protected override TdConstraintAssignment CreateObject(SerializerContext ctx)
        {
            // The trailing 0 selects the constructor that skips MemberValidation, so stored
            // children are assigned as read.
            return new TdConstraintAssignment((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), 0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdConstraintAssignment>
    {
        /// <summary>
        /// Get the id corresponding to the node that it is suppossed to be built.
        /// This property should be override by node specific builders.
        /// </summary>
        public override int TypeId => TdConstants.ConstraintAssignment;

        public Builder(TdConstraintAssignment origin = null)
            : base(origin)
        {
        }

        /// <summary>
        /// Create a new node or copy the provided one. It is forwarded to <see cref="P:Zenletia.Common.AST.CompoundBuilder`1.Origin" />.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdConstraintAssignment BuildImpl()
        {
            // When the builder has an origin, the result is its tracked copy and Comments play no
            // part.
            if (base.Origin != null) {
                return base.Origin.Copy(base.CopyTrackerToken);
            }
            try {
                return TdEmit.Instance.ConstraintAssignment(base.Comments);
            }
            catch (System.ArgumentNullException e) {
                // GetMissingMemberException receives the original ArgumentNullException, so a
                // missing child is reported through the builder's own exception type.
                throw GetMissingMemberException(e);
            }
        }
    }
}
