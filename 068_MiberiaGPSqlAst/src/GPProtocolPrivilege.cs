/*
 * Represents a syntax tree node with one child, a GP keyword, that also serves as a privileged
 * object type in SQL privilege syntax. The internal constructors that take the keyword reject null
 * through MemberValidation; the protected ones assign without checks for use by the serializer and
 * by error-node creation. Generic tree code reaches the child through a single slot. A NodeFactory
 * created on first use makes error nodes and Builders, and the nested Serializer, Copy and Replace
 * carry the keyword over to a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.GP.Sql.Ast
{
    public class GPProtocolPrivilege : GPCompound, ISqlPrivilegedObjectType
    {
        #region Members
        public readonly GPKeyword Protocol;
        #endregion

        #region Constructors
        /// <summary>
        /// The check runs in the this(...) argument list because the chained call comes before any
        /// body code; MemberValidation throws or returns true, so protocol passes through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPProtocolPrivilege(GPKeyword protocol)
            : this(
                MemberValidation(protocol) ? protocol : null
            , 0)
        {
        }

        /// <summary>
        /// Returns true only so the call fits inside the conditional expression of the
        /// constructors; a null keyword throws ArgumentNullException named Protocol.
        /// </summary>
        [ExcludeFromCodeCoverage]static private bool MemberValidation(GPKeyword protocol)
        {
            var failedMember =
                protocol == null ? "Protocol" :
                null;
            if (failedMember != null)
                throw new ArgumentNullException(failedMember, "GPProtocolPrivilege must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked overload: the int parameter is unused and only separates this signature from
        /// the validating one. The serializer reaches the node through it, so a null read from the
        /// stream is stored as is.
        /// </summary>
        [ExcludeFromCodeCoverage]protected GPProtocolPrivilege(GPKeyword protocol
            , int __filler)
            : base(0)
        {
            Protocol = protocol;
        }

        /// <summary>
        /// Validates like the first constructor, then keeps the source location and marks the node
        /// as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]internal GPProtocolPrivilege(GPKeyword protocol
            , ref LocationInfo locationInfo)
            : this(ref locationInfo
                , MemberValidation(protocol) ? protocol : null
            )
        {
        }

        [ExcludeFromCodeCoverage]protected GPProtocolPrivilege(ref LocationInfo locationInfo
            , GPKeyword protocol)
            : base(ref locationInfo, false)
        {
            Protocol = protocol;
        }

        /// <summary>
        /// Leaves Protocol null, with the error flag chosen by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]protected GPProtocolPrivilege(ref LocationInfo locationInfo
            , bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]protected internal GPProtocolPrivilege(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Error node at a location: isError is true and Protocol stays null. NodeFactory builds
        /// error nodes with this and the text overload.
        /// </summary>
        [ExcludeFromCodeCoverage]protected internal GPProtocolPrivilege(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]protected GPProtocolPrivilege(PlainAtom node) : base(node) { }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]protected override int AstType
        {
            get { return GPConstants.ProtocolPrivilege; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1; for example, index 1 throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Protocol);

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]protected override int SlotCount
        {
            get { return 1; }
        }
        #endregion

        #region NodeFactory

        /// <summary>
        /// Null until Factory is first read; after that the same NodeFactory is returned.
        /// </summary>
        static private NodeFactory factory;

        [ExcludeFromCodeCoverage]public static Factory<GPProtocolPrivilege, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]private class NodeFactory : Factory<GPProtocolPrivilege, Builder>
        {
            protected override GPProtocolPrivilege CreateErrorNode(ref LocationInfo location)
            { return new GPProtocolPrivilege(ref location); }

            protected override GPProtocolPrivilege CreateErrorNode(Sequence<PlainAtom> text)
            { return new GPProtocolPrivilege(text); }

            public override Builder CreateBuilder(GPProtocolPrivilege node)
            { return new Builder(node); }
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]public class Builder : CompoundBuilder<GPProtocolPrivilege>
        {
            public Builder(GPProtocolPrivilege origin = null)
                : base(origin) { }

            public override int TypeId
            {
                get { return GPConstants.ProtocolPrivilege; }
            }

            /// <summary>
            /// With an origin node the builder returns its copy, tracked through CopyTrackerToken;
            /// without one GPEmit creates the node, and a missing member reported as
            /// ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override GPProtocolPrivilege BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return
                        GPEmit.Instance.ProtocolPrivilege(
						Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
        #endregion

        #region Node Serializer

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723828079954L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPProtocolPrivilege>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(GPProtocolPrivilege node, SerializerContext ctx)
            {
                // The single child written here is the single value CreateObject reads back.
                ctx.Write(node.Protocol);
            }

            protected override GPProtocolPrivilege CreateObject(SerializerContext ctx)
            {
                // A non-null value read from the stream that is not a GPKeyword makes the cast
                // throw InvalidCastException; a null passes through the unchecked constructor.
                return new GPProtocolPrivilege((GPKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        public const string NodeName = "ProtocolPrivilege";

        #region Copy & Replacer

        /// <summary>
        /// The same keyword reference is handed to GPEmit for the new node, and TrackCopy then
        /// records the copy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]public GPProtocolPrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
			var copy =
				GPEmit.Instance.CreateProtocolPrivilege(
					Protocol
				);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// The keyword is passed through ctx.Apply and the node is rebuilt from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]protected override Compound Replace(ReplacerContext ctx)
        {
			return 
				GPEmit.Instance.CreateProtocolPrivilege(
					ctx.Apply(Protocol)
				);
        }

        #endregion
    }
}
