/*
 * Models a node with a single keyword child, Parent, following the same scheme as its sibling node
 * types. The internal constructors validate that Parent is not null before delegating to protected
 * constructors that only assign it. The node exposes one slot and can be copied, rewritten by a
 * replacer and serialized with a single written child. Its builder keeps no child data of its own.
 * Building therefore either copies the Origin with its tracker token or calls OraEmit with the
 * collected comments alone.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace Miberia.Ora.Sql.Ast
{
    #region Mappings

    public class OraShareClauseRefParent : OraShareClauseRef
    {

        #region Members
        /// <summary>
        /// Single child, returned from slot 0 and written by the serializer.
        /// </summary>
        public readonly OraKeyword Parent;

        public const string NodeName = "ShareClauseRefParent";

        /// <summary>
        /// MemberValidation throws on a null parent, otherwise the ternary passes parent on.
        /// Passing default selects the filler overload.
        /// </summary>
        [UsedImplicitly, ExcludeFromCodeCoverage]
        internal OraShareClauseRefParent(OraKeyword parent)
           : this(MemberValidation(parent) ? parent : default, default)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword parent)
        {
            // Null only when Parent is present; otherwise the message holds the name used as the
            // exception's parameter name.
            var message =
                   parent is null ? nameof(Parent)
                 : null;

            if (message != null)
            {
                throw new ArgumentNullException(message, $"{nameof(OraShareClauseRefParent)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns without checking and passes 0 to the base constructor. The int is never read and
        /// only separates this overload from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraShareClauseRefParent(OraKeyword parent, int __filler)
            : base(0)
        {
            Parent = parent;
        }
        #endregion
        #region Construction, Destruction, Initialization, Allocation, Assignment, Disposal
#nullable disable
        /// <summary>
        /// Validating overload that also records the source location.
        /// </summary>
        [UsedImplicitly, ExcludeFromCodeCoverage]
        internal OraShareClauseRefParent(OraKeyword parent, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(parent) ? parent : default)
        {
        }
#nullable restore

        /// <summary>
        /// The base isError flag receives default, which is false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraShareClauseRefParent(ref LocationInfo locationInfo, OraKeyword parent)
            : base(ref locationInfo, default)
        {
            Parent = parent;
        }

        /// <summary>
        /// Parent stays null; the error state comes from isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraShareClauseRefParent(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Text-based node; Parent is not assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraShareClauseRefParent(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error, and is the form NodeFactory uses for location-based
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraShareClauseRefParent(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraShareClauseRefParent(PlainAtom node)
            : base(node)
        {
        }
        #endregion
        #region Compound Impl
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.ShareClauseRefParent;

        /// <summary>
        /// Only index 0 is valid, and anything else throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(Parent),
            _ => throw new ArgumentException("Index out of bounds")
        };

        /// <summary>
        /// Must match the single arm of GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        #endregion

        #region Factory

        /// <summary>
        /// Backing field for Factory, created on the first read of that property.
        /// </summary>
        static Factory<OraShareClauseRefParent, Builder> factory;

        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<OraShareClauseRefParent, Builder>
        {
            protected override OraShareClauseRefParent CreateErrorNode(ref LocationInfo location) =>
                new OraShareClauseRefParent(ref location);

            protected override OraShareClauseRefParent CreateErrorNode(Sequence<PlainAtom> text) =>
                new OraShareClauseRefParent(text);

            public override Builder CreateBuilder(OraShareClauseRefParent node) =>
                new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraShareClauseRefParent, Builder> Factory =>
            factory ?? (factory = new NodeFactory());
        #endregion

        #region Copying
        /// <summary>
        /// Reuses the same Parent instance; only the tracker token source varies between calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraShareClauseRefParent Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateShareClauseRefParent(Parent);
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        /// <summary>
        /// Rebuilds the node from Parent after the replacer context has processed it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            OraEmit.Instance.CreateShareClauseRefParent(
                ctx.Apply(Parent));

        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraShareClauseRefParent>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Parent as the only child; CreateObject reads exactly one value back.
            /// </summary>
            protected override void WriteChildren(OraShareClauseRefParent node, SerializerContext ctx)
            {
                ctx.Write(node.Parent);
            }

            /// <summary>
            /// Uses the filler constructor, so a read value is not null-checked.
            /// </summary>
            protected override OraShareClauseRefParent CreateObject(SerializerContext ctx) =>
                new OraShareClauseRefParent
                (
                    (OraKeyword)ctx.Read(),
                    0
                );
        }

        const long uniqueKey = 639276723780129906L;
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraShareClauseRefParent>
        {
            #region Construction
            /// <summary>
            /// The base builder keeps origin, which BuildImpl later copies.
            /// </summary>
            public Builder(OraShareClauseRefParent origin = null)
                : base(origin)
            {
            }
            #endregion

            #region Type
            public override int TypeId => OraConstants.ShareClauseRefParent;
            #endregion

            #region Build
            protected override OraShareClauseRefParent BuildImpl()
            {
                if (!(Origin is null))
                {
                    // With an Origin, returns a tracked copy of it.
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Without an Origin, only the collected comments are passed to OraEmit. An
                    // ArgumentNullException from that call becomes a missing-member exception.
                    return OraEmit.Instance.ShareClauseRefParent(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
    }

    #endregion
}
