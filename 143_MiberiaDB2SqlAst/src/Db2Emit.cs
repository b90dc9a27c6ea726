/*
 * Defines two routine-characteristic syntax-tree nodes. The first holds a single keyword, and the
 * second holds Commit, On and Return keywords plus a yes-or-no keyword. Both follow one pattern:
 * validating constructors reject null members before any field is set, while unchecked
 * constructors serve the serializer and error nodes. GetSlot, the serializer and Replace walk the
 * children in one fixed order. Each type's static constructor reads Db2LanguageServices.InitToken,
 * and each node reports Db2LanguageServices.Instance as its services. Their builders rebuild
 * through Copy when started from an existing node and through Db2Emit.Instance otherwise.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    using Linq = System.Linq.Enumerable;
    public class Db2Autonomus
        : SqlCompound
        , ISqlRoutineCharacteristic
        , IDb2Ast
    {
        public readonly Db2Keyword AUTONOMUS;
        public const string NodeName = "Autonomus";
        /// <summary>
        /// Set once by the static constructor from Db2LanguageServices.InitToken. Reading that
        /// static member makes Db2LanguageServices initialize before any instance of this type is
        /// built.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken;
        const long uniqueKey = 639276723740699550L;
        static Db2Autonomus()
        {
            InitToken = Db2LanguageServices.InitToken;
        }
        [ExcludeFromCodeCoverage]
        internal Db2Autonomus(Db2Keyword aUTONOMUS)
            :
                this(MemberValidation(aUTONOMUS) ? aUTONOMUS : null, 0)
        { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Db2Keyword aUTONOMUS)
        {
            string nil =
                (aUTONOMUS == null)
                    ? "AUTONOMUS"
                    : null;
            if (nil != null)
            {
                throw new ArgumentNullException(
                    nil, "Db2Autonomus must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected Db2Autonomus(Db2Keyword aUTONOMUS, int __filler)
            :
            base(0)
        {
            var token = InitToken;
            AUTONOMUS = aUTONOMUS;
        }
        [ExcludeFromCodeCoverage]
        internal Db2Autonomus(Db2Keyword aUTONOMUS, ref Zenletia.Common.AST.LocationInfo locationInfo)
            :
                this(ref locationInfo, MemberValidation(aUTONOMUS) ? aUTONOMUS : null)
        { }
        [ExcludeFromCodeCoverage]
        protected Db2Autonomus(ref LocationInfo locationInfo, Db2Keyword aUTONOMUS)
            :
            base(ref locationInfo, false)
        {
            var token = InitToken;
            AUTONOMUS = aUTONOMUS;
        }
        [ExcludeFromCodeCoverage]
        protected Db2Autonomus(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { var token = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal Db2Autonomus(Sequence<PlainAtom> text) : base(text) { var token = InitToken; }
        /// <summary>
        /// Passes isError true and leaves AUTONOMUS null. NodeFactory.CreateErrorNode uses it for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2Autonomus(ref LocationInfo locationInfo) : base(ref locationInfo, true) { var token = InitToken; }
        [ExcludeFromCodeCoverage]
        protected Db2Autonomus(PlainAtom node) : base(node) { var token = InitToken; }
        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.Autonomus;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only child, and any other index throws, which matches SlotCount 1.
            switch (index)
            {
                case 0: return slot.Fill(AUTONOMUS);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<Db2Autonomus, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        public Db2Autonomus Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = Db2Emit.Instance.CreateAutonomus(AUTONOMUS);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Rebuilds the node with the replacer context applied to its single keyword.
            return Db2Emit.Instance.CreateAutonomus(ctx.Apply(AUTONOMUS));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2Autonomus, Builder>
        {
            protected override Db2Autonomus CreateErrorNode(ref LocationInfo location)
                => new Db2Autonomus(ref location);
            protected override Db2Autonomus CreateErrorNode(Sequence<PlainAtom> text) => new Db2Autonomus(text);
            public override Builder CreateBuilder(Db2Autonomus node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2Autonomus>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(Db2Autonomus node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the single child that CreateObject reads back and hands to the unchecked
                // constructor.
                ctx.Write(node.AUTONOMUS);
            }

            protected override Db2Autonomus CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2Autonomus(
                    (Db2Keyword)ctx.Read(),
                    0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2Autonomus>
        {
            /// <summary>
            /// Has no editable members. With an origin it copies that node, and otherwise it asks
            /// Db2Emit.Instance.Autonomus for a node carrying the collected Comments.
            /// </summary>
            public Builder(Db2Autonomus origin = null) : base(origin)
            {
            }
            public override int TypeId => Db2Constants.Autonomus;
            protected override Db2Autonomus BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(base.CopyTrackerToken);
                }
                try
                {
                    return Db2Emit.Instance.Autonomus(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from creation is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
    /// <summary>
    /// Node with four keyword children, of which only YesOrNo can be changed through Copy or the
    /// Builder.
    /// </summary>
    public class Db2CommitOnReturn
        : SqlCompound
        , ISqlRoutineCharacteristic
        , IDb2Ast
    {
        public readonly SqlKeyword Commit;
        public readonly SqlKeyword On;
        public readonly SqlKeyword Return;
        public readonly Db2YesNoKeyword YesOrNo;
        public const string NodeName = "CommitOnReturn";
        static readonly Zenletia.Common.Nil InitToken;
        const long uniqueKey = 639276723740701943L;
        static Db2CommitOnReturn()
        {
            InitToken = Db2LanguageServices.InitToken;
        }
        [ExcludeFromCodeCoverage]
        internal Db2CommitOnReturn(SqlKeyword commit, SqlKeyword on, SqlKeyword @return, Db2YesNoKeyword yesOrNo)
            :
                this(MemberValidation(commit, on, @return, yesOrNo) ? commit : null, on, @return, yesOrNo, 0)
        { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword commit, SqlKeyword on, SqlKeyword @return, Db2YesNoKeyword yesOrNo)
        {
            // Checks Commit, On, Return and YesOrNo in that order and reports only the first null
            // one. For example, a non-null commit with a null on gives parameter name "On" even if
            // yesOrNo is also null.
            string nil =
                (commit == null)
                    ? "Commit"
                    : on == null
                        ? "On"
                        : @return == null
                            ? "Return"
                            : yesOrNo == null
                                ? "YesOrNo"
                                : null;
            if (nil != null)
            {
                throw new ArgumentNullException(
                    nil, "Db2CommitOnReturn must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected Db2CommitOnReturn(SqlKeyword commit, SqlKeyword on, SqlKeyword @return, Db2YesNoKeyword yesOrNo, int __filler)
            :
            base(0)
        {
            var token = InitToken;
            Commit = commit;
            On = on;
            Return = @return;
            YesOrNo = yesOrNo;
        }
        [ExcludeFromCodeCoverage]
        internal Db2CommitOnReturn(SqlKeyword commit, SqlKeyword on, SqlKeyword @return, Db2YesNoKeyword yesOrNo, ref Zenletia.Common.AST.LocationInfo locationInfo)
            :
                this(ref locationInfo, MemberValidation(commit, on, @return, yesOrNo) ? commit : null, on, @return, yesOrNo)
        { }
        [ExcludeFromCodeCoverage]
        protected Db2CommitOnReturn(ref LocationInfo locationInfo, SqlKeyword commit, SqlKeyword on, SqlKeyword @return, Db2YesNoKeyword yesOrNo)
            :
            base(ref locationInfo, false)
        {
            var token = InitToken;
            Commit = commit;
            On = on;
            Return = @return;
            YesOrNo = yesOrNo;
        }
        [ExcludeFromCodeCoverage]
        protected Db2CommitOnReturn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { var token = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal Db2CommitOnReturn(Sequence<PlainAtom> text) : base(text) { var token = InitToken; }
        /// <summary>
        /// Passes isError true and leaves all four keywords null. NodeFactory.CreateErrorNode uses
        /// it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2CommitOnReturn(ref LocationInfo locationInfo) : base(ref locationInfo, true) { var token = InitToken; }
        [ExcludeFromCodeCoverage]
        protected Db2CommitOnReturn(PlainAtom node) : base(node) { var token = InitToken; }
        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.CommitOnReturn;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Children are indexed 0 to 3 as Commit, On, Return and YesOrNo. This order has to
            // agree with SlotCount 4 and with the serializer's write order.
            switch (index)
            {
                case 0: return slot.Fill(Commit);
                case 1: return slot.Fill(On);
                case 2: return slot.Fill(Return);
                case 3: return slot.Fill(YesOrNo);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<Db2CommitOnReturn, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        public Db2CommitOnReturn Copy(Db2YesNoKeyword yesOrNo = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = Db2Emit.Instance.CreateCommitOnReturn(Commit, On, Return, yesOrNo ?? YesOrNo);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Each of the four children goes through the replacer before the new node is created.
            return Db2Emit.Instance.CreateCommitOnReturn(ctx.Apply(Commit), ctx.Apply(On), ctx.Apply(Return), ctx.Apply(YesOrNo));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2CommitOnReturn, Builder>
        {
            protected override Db2CommitOnReturn CreateErrorNode(ref LocationInfo location)
                => new Db2CommitOnReturn(ref location);
            protected override Db2CommitOnReturn CreateErrorNode(Sequence<PlainAtom> text) => new Db2CommitOnReturn(text);
            public override Builder CreateBuilder(Db2CommitOnReturn node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2CommitOnReturn>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order must mirror the four Reads in CreateObject, or each cast there would
            /// be handed the wrong child.
            /// </summary>
            protected override void WriteChildren(Db2CommitOnReturn node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Commit);
                ctx.Write(node.On);
                ctx.Write(node.Return);
                ctx.Write(node.YesOrNo);
            }

            protected override Db2CommitOnReturn CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Db2CommitOnReturn(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (Db2YesNoKeyword)ctx.Read(),
                    0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2CommitOnReturn>
        {
            /// <summary>
            /// Holds the origin's YesOrNo, or null for a fresh builder.
            /// </summary>
            Db2YesNoKeyword yesOrNo;
            public Builder(Db2CommitOnReturn origin = null) : base(origin)
            {
                if (origin != null)
                {
                    yesOrNo = origin.YesOrNo;
                }
            }
            public override int TypeId => Db2Constants.CommitOnReturn;
            public Db2YesNoKeyword YesOrNo
            {
                get => yesOrNo;
                set
                {
                    // Null is accepted only when editing an existing node, because Copy then falls
                    // back to the origin's value. For example, a builder made from a node whose
                    // YesOrNo is X and then set to null still builds a copy holding X. A fresh
                    // builder has no such fallback, so null throws.
                    if (Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException(
                            "value", "YesOrNo value can't be null.");
                    }
                    yesOrNo = value;
                    // Marks the builder as changed after every accepted assignment, including a
                    // null on a builder with an origin.
                    SetModified();
                }
            }
            protected override Db2CommitOnReturn BuildImpl()
            {
                if (Origin != null)
                {
                    // Passes the current yesOrNo and the builder's copy-tracker token, so the copy
                    // is tracked against the origin.
                    return Origin.Copy(yesOrNo, base.CopyTrackerToken);
                }
                try
                {
                    // Only yesOrNo and Comments are supplied here. Any ArgumentNullException
                    // raised by this call becomes the builder's missing-member exception.
                    return Db2Emit.Instance.CommitOnReturn(yesOrNo, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
