/*
 * An immutable tree node holding two keyword children, Alter and User, which both internal
 * constructors reject when either one is null. Traversal reads them through GetSlot as slots 0 and
 * 1. Copy and Replace build replacement nodes through RSEmit.Instance and leave the original
 * untouched. The nested Serializer writes the children in slot order and rebuilds through the
 * unvalidated constructor, NodeFactory creates error nodes without children, and Builder either
 * copies its origin or asks RSEmit for a node.
 */
#pragma warning disable RCS1036 // Remove unnecessary blank line.
#pragma warning disable RCS1213 // Remove unused member declaration.

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// AST node that represents the concept of AlterUserPrivilege.
    /// </summary>
    public class RSAlterUserPrivilege : RSCompound, ISqlObjectPrivileges
    {
                /// <summary>
                /// Slot 0 and first in the serialized stream; it is null on error nodes.
                /// </summary>
                public readonly SqlKeyword Alter;

                public readonly SqlKeyword User;

        /// <summary>
        /// Name of the node
        /// </summary>
        public const string NodeName = "AlterUserPrivilege";

        /// <summary>
        /// Because constructor initializers take only expressions, validation is embedded in the
        /// first argument; it returns true or throws, so alter is forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSAlterUserPrivilege(
            SqlKeyword alter, SqlKeyword user)
            : this(MemberValidation(alter, user) ? alter : default(SqlKeyword), user, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword user)
        {
            // Reports the first null in field order; for example, alter present with user null
            // throws with parameter name "User".
            var __memberToThrow = alter == null ? "Alter" : user == null ? "User" : default(string);

            if (__memberToThrow != null)
            {
                throw new ArgumentNullException(__memberToThrow, "RSAlterUserPrivilege must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked assignment of both children. The int only makes this signature differ from the
        /// two-keyword internal one, and both the validating constructor and
        /// Serializer.CreateObject arrive here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterUserPrivilege(
            SqlKeyword alter, SqlKeyword user, int __filler)
            : base(0)
        {
            
                    this.Alter = alter;

                    this.User = user;

        }

        /// <summary>
        /// Adds the caller's source location to the same null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSAlterUserPrivilege(
            SqlKeyword alter, SqlKeyword user, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, user) ? alter : default(SqlKeyword), user)
        {
        }

        /// <summary>
        /// Non-error located node with its children assigned unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterUserPrivilege(
            ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword user)
            : base(ref locationInfo, false)
        {
            
                    this.Alter = alter;

                    this.User = user;

        }

        /// <summary>
        /// Located node whose children stay null, with the error flag supplied by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterUserPrivilege(
            ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Error node from raw text that NodeFactory creates; Alter and User stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSAlterUserPrivilege(Sequence<PlainAtom> text)
            : base(text) {
        }

        /// <summary>
        /// Error node from a location, with isError always true; NodeFactory creates it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSAlterUserPrivilege(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true) {
        }

        /// <summary>
        /// Single-atom node through the base, without keyword children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterUserPrivilege(PlainAtom node)
            : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.AlterUserPrivilege; } }

        /// <summary>
        /// Slot 0 returns Alter and slot 1 returns User, the same order the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.Alter);

                case 1: return slot.Fill(this.User);

                default:
                   // Reached for any index other than 0 or 1.
                   throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Has to equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<RSAlterUserPrivilege, Builder> Factory 
        { 
            // Built once on first access and returned on every later call.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public new RSAlterUserPrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Re-creates the node from its current children via RSEmit and passes the result to
            // TrackCopy with the optional tracker source.
            RSAlterUserPrivilege __result = RSEmit.Instance.CreateAlterUserPrivilege(this.Alter, this.User);
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies ctx to Alter and then User and builds a new node from the results.
            return RSEmit.Instance.CreateAlterUserPrivilege(ctx.Apply(this.Alter), ctx.Apply(this.User));

        }
        /// <summary>
        /// Supplies Serializer.Key and has no other reader.
        /// </summary>
        private const long uniqueKey = 639276723832876489L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSAlterUserPrivilege, Builder>
        {
            protected override RSAlterUserPrivilege CreateErrorNode(ref LocationInfo location)
            {
                return new RSAlterUserPrivilege(ref location);
            }

            protected override RSAlterUserPrivilege CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSAlterUserPrivilege(text);
            }

            public override Builder CreateBuilder(RSAlterUserPrivilege node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for MEF composition under the ISerializerDelegate contract.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<RSAlterUserPrivilege>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(RSAlterUserPrivilege node, SerializerContext ctx)
            {
                // User follows Alter here, and CreateObject reads them back in that order.
                ctx.Write(node.Alter);
                ctx.Write(node.User);
            }

            protected override RSAlterUserPrivilege CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation maps the first read to Alter and the second to
                // User; this path performs no null check.
                return new RSAlterUserPrivilege((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<RSAlterUserPrivilege>
        {
            public Builder(RSAlterUserPrivilege origin = default(RSAlterUserPrivilege)) : base(origin) { }

            public override int TypeId { get { return RSConstants.AlterUserPrivilege; } }

            protected override RSAlterUserPrivilege BuildImpl()
            {
                // When an origin exists, its tracked copy is returned instead of a new node.
                if (this.Origin != null) return this.Origin.Copy(CopyTrackerToken);

                try
                {
                    // Only Comments from the builder reach RSEmit.
                    return RSEmit.Instance.AlterUserPrivilege(Comments);
                }
                catch(ArgumentNullException ex)
                {
                    // An ArgumentNullException from RSEmit is rethrown in the form built by
                    // GetMissingMemberException.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
