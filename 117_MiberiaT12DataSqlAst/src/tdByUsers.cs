/*
 * Represents a syntax-tree node made of a BY keyword followed by a comma-separated sequence of
 * names. It supports tree traversal through slots, copying and replacement through TdEmit, and
 * binary serialization. A nested Builder allows the name list to be edited. The public-facing
 * constructors validate both members and then chain to protected constructors that only assign
 * them. The error-node constructors leave both members unset, and NodeFactory reaches them to
 * build placeholder nodes from a location or from raw text.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdByUsers : TdCompound
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword By;
        public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName,Miberia.AnsiSql.AST.SqlComma> UserNames;

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes by
        /// through; the check runs inside the initializer so it happens before any field is
        /// assigned. The trailing 0 selects the protected assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdByUsers (Miberia.AnsiSql.AST.SqlKeyword by, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName,Miberia.AnsiSql.AST.SqlComma> userNames) : this (MemberValidation(by, userNames) ? by : null, userNames, 0) {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword by, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName,Miberia.AnsiSql.AST.SqlComma> userNames)
        {
            // By is checked first, so when both arguments are null the exception names By.
            var name = (by is null ? nameof(By) : userNames is null ? nameof(UserNames) : null);
            if (name is not null)
                throw new ArgumentNullException(name, "TdByUsers must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without checking for null; Serializer.CreateObject calls this overload directly,
        /// so deserialized nodes are not validated here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdByUsers (Miberia.AnsiSql.AST.SqlKeyword by, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName,Miberia.AnsiSql.AST.SqlComma> userNames, int __filler) : base( 0) {
            this.By = by;
            this.UserNames = userNames;
        }

        /// <summary>
        /// Same validation as the plain constructor, but keeps source location; it reaches the
        /// overload that passes false for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdByUsers (Miberia.AnsiSql.AST.SqlKeyword by, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName,Miberia.AnsiSql.AST.SqlComma> userNames, ref Zenletia.Common.AST.LocationInfo locationInfo) : this (ref locationInfo, MemberValidation(by, userNames) ? by : null, userNames) {
        }

        [ExcludeFromCodeCoverage]
        protected TdByUsers (ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword by, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName,Miberia.AnsiSql.AST.SqlComma> userNames) : base( ref locationInfo, false) {
            this.By = by;
            this.UserNames = userNames;
        }

        /// <summary>
        /// By and UserNames stay null in this and the following error-node constructors, so code
        /// reading them must allow for null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdByUsers (ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base( ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdByUsers (Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base( text ) {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdByUsers (ref Zenletia.Common.AST.LocationInfo locationInfo) : base( ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TdByUsers (Zenletia.Common.AST.PlainAtom node) : base( node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.ByUsers; } }

        /// <summary>
        /// Slot 0 is the keyword, and slot 1 is filled by the sequence itself; any other index
        /// throws, matching SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.By);
            else if (index == 1)
                return this.UserNames.Fill(ref slot);
            else
                throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// The factory is created on first access and cached in the field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Zenletia.Common.AST.Factory<TdByUsers, TdByUsers.Builder> Factory { get { return factory ?? (factory = new TdByUsers.NodeFactory()); } }

        private static TdByUsers.NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdByUsers, TdByUsers.Builder>
        {
            protected override TdByUsers CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdByUsers( ref location);
            }

            protected override TdByUsers CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdByUsers(text);
            }

            public override TdByUsers.Builder CreateBuilder(TdByUsers node)
            {
                return new TdByUsers.Builder(node);

            }

        }

        /// <summary>
        /// Only the name list can be replaced: By is always carried over, and a null argument keeps
        /// the current list, so Copy(null) reproduces the same children. The new node is then
        /// registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public TdByUsers Copy (Sequence<SqlName, SqlComma> userNames = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var ret = TdEmit.Instance.CreateByUsers(By, userNames ?? this.UserNames);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// Both children are passed through the replacer context before the node is rebuilt, so
        /// replacements can apply anywhere in the subtree.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
            return TdEmit.Instance.CreateByUsers(ctx .Apply(By), ctx .Apply(UserNames));
        }

        public new const string NodeName = "ByUsers";
        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723623786423L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdByUsers>
        {
            public override long Key { get { return TdByUsers.uniqueKey; } }

            /// <summary>
            /// Writes By first and then the sequence; CreateObject reads them back in the same
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdByUsers node, SerializerContext ctx)
            {
                ctx.Write(node.By);
                node.UserNames.Serialize(ctx);
            }

            protected override TdByUsers CreateObject(SerializerContext ctx)
            {
                return new TdByUsers((Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), Sequence<Miberia.AnsiSql.AST.SqlName,Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        new public class Builder : Zenletia.Common.AST.CompoundBuilder<TdByUsers>
        {
            private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlName,Miberia.AnsiSql.AST.SqlComma> userNamesBuilder;

            /// <summary>
            /// Only the name list is taken from the origin; the keyword is reused later through
            /// Origin.Copy rather than being held by the builder.
            /// </summary>
            public Builder(TdByUsers origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    this.userNames = origin.UserNames;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.ByUsers; }
            }

            public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlName,Miberia.AnsiSql.AST.SqlComma> UserNamesBuilder
            {
                get
                {
                    // The sequence builder is created lazily from whatever list is current at
                    // first access.
                    return this.userNamesBuilder ?? (this.userNamesBuilder = CreateSequenceBuilder(this.userNames));
                }
            }
            private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName,Miberia.AnsiSql.AST.SqlComma> userNames;
            public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName,Miberia.AnsiSql.AST.SqlComma> UserNames
            {
                get { return this.userNames; }
                // Dropping the sequence builder matters because BuildImpl prefers its output over
                // userNames; a stale builder would otherwise override the value just set.
                set {
                    this.userNames = value;
                    SetModified();
                    this.userNamesBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the node is rebuilt by Copy using the edited list. Without one,
            /// TdEmit.ByUsers receives only the list and Comments, and a null list surfaces as
            /// ArgumentNullException, which is converted into the builder's missing-member
            /// exception.
            /// </summary>
            protected override TdByUsers BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return Origin.Copy(userNamesBuilder?.Build() ?? this.userNames, this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.ByUsers((userNamesBuilder?.Build() ?? this.userNames), Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

        }

    }

}
