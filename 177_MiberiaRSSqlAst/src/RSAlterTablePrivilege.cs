/*
 * An immutable tree node with two keyword children, Alter and Table, which both internal
 * constructors refuse when either one is null. GetSlot exposes them as slots 0 and 1 for generic
 * traversal. Copy and Replace produce new nodes through RSEmit.Instance instead of changing this
 * one. The nested Serializer streams the two children in slot order and reads them back into the
 * unvalidated constructor, NodeFactory makes error nodes whose children stay null, and Builder
 * copies an origin node or defers to RSEmit.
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
    /// AST node that represents the concept of AlterTablePrivilege.
    /// </summary>
    public class RSAlterTablePrivilege : RSCompound, ISqlObjectPrivileges
    {
                /// <summary>
                /// First slot and first value serialized; it stays null on error nodes and on nodes
                /// made from a single atom.
                /// </summary>
                public readonly SqlKeyword Alter;

                public readonly SqlKeyword Table;

        /// <summary>
        /// Name of the node
        /// </summary>
        public const string NodeName = "AlterTablePrivilege";

        /// <summary>
        /// The null check runs inside the argument list because a constructor initializer allows
        /// only expressions; it returns true or throws, so alter always passes through as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSAlterTablePrivilege(
            SqlKeyword alter, SqlKeyword table)
            : this(MemberValidation(alter, table) ? alter : default(SqlKeyword), table, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword table)
        {
            // Only the first null in order Alter, Table is reported; if both are null, the
            // parameter name is "Alter".
            var __memberToThrow = alter == null ? "Alter" : table == null ? "Table" : default(string);

            if (__memberToThrow != null)
            {
                throw new ArgumentNullException(__memberToThrow, "RSAlterTablePrivilege must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores both children unchecked. The int parameter only separates this signature from the
        /// two-keyword internal constructor, and the validating path and Serializer.CreateObject
        /// both reach it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterTablePrivilege(
            SqlKeyword alter, SqlKeyword table, int __filler)
            : base(0)
        {
            
                    this.Alter = alter;

                    this.Table = table;

        }

        /// <summary>
        /// Validates like the constructor above while also keeping the caller's source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSAlterTablePrivilege(
            SqlKeyword alter, SqlKeyword table, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, table) ? alter : default(SqlKeyword), table)
        {
        }

        /// <summary>
        /// A located, non-error node whose children are stored without checking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterTablePrivilege(
            ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword table)
            : base(ref locationInfo, false)
        {
            
                    this.Alter = alter;

                    this.Table = table;

        }

        /// <summary>
        /// A located node without children, with the error flag chosen by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterTablePrivilege(
            ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Text-based error node used by NodeFactory; Alter and Table remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSAlterTablePrivilege(Sequence<PlainAtom> text)
            : base(text) {
        }

        /// <summary>
        /// Location-based error node used by NodeFactory, with isError fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSAlterTablePrivilege(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true) {
        }

        /// <summary>
        /// Built from one atom via the base, with no keyword children set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterTablePrivilege(PlainAtom node)
            : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.AlterTablePrivilege; } }

        /// <summary>
        /// Index 0 yields Alter and index 1 yields Table, matching the serialization order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.Alter);

                case 1: return slot.Fill(this.Table);

                default:
                   // Indexes other than 0 and 1 throw here, negative ones included.
                   throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Kept equal to the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<RSAlterTablePrivilege, Builder> Factory 
        { 
            // Lazily created on first read, then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public new RSAlterTablePrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Rebuilds from the current children through RSEmit, then records the copy against the
            // optional tracker source through TrackCopy.
            RSAlterTablePrivilege __result = RSEmit.Instance.CreateAlterTablePrivilege(this.Alter, this.Table);
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs ctx.Apply over Alter and then Table and wraps the results in a fresh node.
            return RSEmit.Instance.CreateAlterTablePrivilege(ctx.Apply(this.Alter), ctx.Apply(this.Table));

        }
        /// <summary>
        /// Read only by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723832874446L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSAlterTablePrivilege, Builder>
        {
            protected override RSAlterTablePrivilege CreateErrorNode(ref LocationInfo location)
            {
                return new RSAlterTablePrivilege(ref location);
            }

            protected override RSAlterTablePrivilege CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSAlterTablePrivilege(text);
            }

            public override Builder CreateBuilder(RSAlterTablePrivilege node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The MEF export makes this serializer discoverable under ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<RSAlterTablePrivilege>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(RSAlterTablePrivilege node, SerializerContext ctx)
            {
                // Alter is written before Table, and CreateObject must read them in the same
                // order.
                ctx.Write(node.Alter);
                ctx.Write(node.Table);
            }

            protected override RSAlterTablePrivilege CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first read becomes Alter and the
                // second Table, and no null check is applied on this path.
                return new RSAlterTablePrivilege((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<RSAlterTablePrivilege>
        {
            public Builder(RSAlterTablePrivilege origin = default(RSAlterTablePrivilege)) : base(origin) { }

            public override int TypeId { get { return RSConstants.AlterTablePrivilege; } }

            protected override RSAlterTablePrivilege BuildImpl()
            {
                // A builder holding an origin returns a tracked copy of it.
                if (this.Origin != null) return this.Origin.Copy(CopyTrackerToken);

                try
                {
                    // RSEmit receives only the builder's Comments.
                    return RSEmit.Instance.AlterTablePrivilege(Comments);
                }
                catch(ArgumentNullException ex)
                {
                    // Converts a null-member error into the builder's own missing-member
                    // exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
