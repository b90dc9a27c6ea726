/*
 * An immutable tree node holding three keyword children, Alter, Default and Privileges, which both
 * internal constructors reject when any of them is null. Generic tree code reaches the children
 * through GetSlot indexes 0 to 2. Copy and Replace rebuild the node through RSEmit.Instance
 * instead of changing it. The nested Serializer writes and reads the children in that same slot
 * order and builds through the unvalidated constructor. NodeFactory produces error nodes whose
 * children stay null, and Builder either copies an existing node or asks RSEmit for a new one.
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
    /// AST node that represents the concept of AlterDefaultPrivilege.
    /// </summary>
    public class RSAlterDefaultPrivilege : RSCompound, ISqlObjectPrivileges
    {
                /// <summary>
                /// Slot 0 in GetSlot and first in serialization order; it stays null on nodes made
                /// by the constructors that take no keywords, such as the error-node ones.
                /// </summary>
                public readonly SqlKeyword Alter;

                public readonly SqlKeyword Default;

                public readonly SqlKeyword Privileges;

        /// <summary>
        /// Name of the node
        /// </summary>
        public const string NodeName = "AlterDefaultPrivilege";

        /// <summary>
        /// A constructor initializer cannot hold statements, so MemberValidation runs inside the
        /// argument expression. It either throws or returns true, so alter is passed on unchanged
        /// and the default branch of the ternary is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSAlterDefaultPrivilege(
            SqlKeyword alter, SqlKeyword @default, SqlKeyword privileges)
            : this(MemberValidation(alter, @default, privileges) ? alter : default(SqlKeyword), @default, privileges, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword @default, SqlKeyword privileges)
        {
            // Checks in field order and reports only the first null; for example, alter set with
            // @default and privileges both null throws with parameter name "Default".
            var __memberToThrow = alter == null ? "Alter" : @default == null ? "Default" : privileges == null ? "Privileges" : default(string);

            if (__memberToThrow != null)
            {
                throw new ArgumentNullException(__memberToThrow, "RSAlterDefaultPrivilege must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the children without any null check. The unused int gives this overload a
        /// signature distinct from the three-keyword internal constructor, and both that
        /// constructor and Serializer.CreateObject end up here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterDefaultPrivilege(
            SqlKeyword alter, SqlKeyword @default, SqlKeyword privileges, int __filler)
            : base(0)
        {
            
                    this.Alter = alter;

                    this.Default = @default;

                    this.Privileges = privileges;

        }

        /// <summary>
        /// Applies the same null check as the first internal constructor, but the node also takes
        /// the source location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSAlterDefaultPrivilege(
            SqlKeyword alter, SqlKeyword @default, SqlKeyword privileges, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, @default, privileges) ? alter : default(SqlKeyword), @default, privileges)
        {
        }

        /// <summary>
        /// Builds a located node with isError false and stores the children unchecked; only the
        /// validating constructor above guards it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterDefaultPrivilege(
            ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword @default, SqlKeyword privileges)
            : base(ref locationInfo, false)
        {
            
                    this.Alter = alter;

                    this.Default = @default;

                    this.Privileges = privileges;

        }

        /// <summary>
        /// Builds a located node with no children, leaving the error flag to the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterDefaultPrivilege(
            ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Error node built from raw text, with all three keyword fields left null; NodeFactory
        /// uses it for text-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSAlterDefaultPrivilege(Sequence<PlainAtom> text)
            : base(text) {
        }

        /// <summary>
        /// Error node from a location alone, with isError forced to true; NodeFactory uses it for
        /// location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSAlterDefaultPrivilege(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true) {
        }

        /// <summary>
        /// Wraps a single atom through the base, with the keyword fields left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterDefaultPrivilege(PlainAtom node)
            : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.AlterDefaultPrivilege; } }

        /// <summary>
        /// Maps a slot index to a child in declaration order so generic walkers can visit the
        /// keywords; valid indexes run from 0 to SlotCount minus one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.Alter);

                case 1: return slot.Fill(this.Default);

                case 2: return slot.Fill(this.Privileges);

                default:
                   // Any index outside 0 to 2, negative ones included, ends here.
                   throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases in GetSlot; a larger count without a new case would make
        /// index 3 throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<RSAlterDefaultPrivilege, Builder> Factory 
        { 
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public new RSAlterDefaultPrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes the current children to RSEmit, then hands the result and the optional
            // tracker source to TrackCopy before returning it.
            RSAlterDefaultPrivilege __result = RSEmit.Instance.CreateAlterDefaultPrivilege(this.Alter, this.Default, this.Privileges);
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply in slot order, and the results form a new node
            // while this one is left as it was.
            return RSEmit.Instance.CreateAlterDefaultPrivilege(ctx.Apply(this.Alter), ctx.Apply(this.Default), ctx.Apply(this.Privileges));

        }
        /// <summary>
        /// Returned as Serializer.Key, which is the only use of this constant in the class.
        /// </summary>
        private const long uniqueKey = 639276723832871879L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSAlterDefaultPrivilege, Builder>
        {
            protected override RSAlterDefaultPrivilege CreateErrorNode(ref LocationInfo location)
            {
                return new RSAlterDefaultPrivilege(ref location);
            }

            protected override RSAlterDefaultPrivilege CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSAlterDefaultPrivilege(text);
            }

            public override Builder CreateBuilder(RSAlterDefaultPrivilege node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF under the ISerializerDelegate contract so that a composition
        /// container can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<RSAlterDefaultPrivilege>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(RSAlterDefaultPrivilege node, SerializerContext ctx)
            {
                // This write order must stay in step with the read order in CreateObject.
                ctx.Write(node.Alter);
                ctx.Write(node.Default);
                ctx.Write(node.Privileges);
            }

            protected override RSAlterDefaultPrivilege CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads fill Alter, Default and
                // Privileges in the order WriteChildren wrote them; the filler constructor skips
                // the null check.
                return new RSAlterDefaultPrivilege((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<RSAlterDefaultPrivilege>
        {
            public Builder(RSAlterDefaultPrivilege origin = default(RSAlterDefaultPrivilege)) : base(origin) { }

            public override int TypeId { get { return RSConstants.AlterDefaultPrivilege; } }

            protected override RSAlterDefaultPrivilege BuildImpl()
            {
                // An existing origin takes precedence and is copied with the builder's tracker
                // token instead of being built anew.
                if (this.Origin != null) return this.Origin.Copy(CopyTrackerToken);

                try
                {
                    // Only the builder's Comments are passed to RSEmit here.
                    return RSEmit.Instance.AlterDefaultPrivilege(Comments);
                }
                catch(ArgumentNullException ex)
                {
                    // A null-member failure from RSEmit is rethrown as the exception that
                    // GetMissingMemberException builds from it.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
