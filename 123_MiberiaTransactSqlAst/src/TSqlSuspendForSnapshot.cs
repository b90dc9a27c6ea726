/*
 * Defines a syntax-tree node made of a keyword token, an operator, an on/off keyword and an
 * optional copy-only mode, and it can be used as an option spec. Constructors that take the
 * members check the first three for null; Mode may be empty. The protected constructors assign all
 * four readonly fields, and the error-node constructors assign none. GetSlot, Copy, Replace and
 * the Serializer all walk the members in the same order: keyword, operator, on/off value, then
 * mode. The nested Builder holds the on/off value as a plain enum and the mode as a member that
 * may have its own builder, and it emits through TSqlEmit.Instance.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlSuspendForSnapshot : TSqlCompound, ITSqlOptionSpec
    {
        public new const string NodeName = "SuspendForSnapshot";

        /// <summary>
        /// The fields are readonly, so any change produces a new node through Copy, Replace or the
        /// Builder.
        /// </summary>
        public readonly TSqlKeyword Suspend_For_Snapshot_Backup;
        public readonly SqlOperator Equal;
        public readonly SqlOnOffKeyword Keyword;
        public readonly Option<TSqlModeCopyOnly> Mode;

        /// <summary>
        /// Only the three required members are validated; Mode is passed through unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TSqlSuspendForSnapshot(TSqlKeyword suspend_For_Snapshot_Backup, SqlOperator equal, SqlOnOffKeyword keyword, Option<TSqlModeCopyOnly> mode) 
            : this(MemberValidation(suspend_For_Snapshot_Backup, equal, keyword) ? suspend_For_Snapshot_Backup : null, equal, keyword, mode, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TSqlKeyword suspend_For_Snapshot_Backup, SqlOperator equal, SqlOnOffKeyword keyword)
        {
            // Checks run in declaration order and report only the first null member. For example,
            // if both equal and keyword are null, the exception names "Equal".
            var memberNullArgumentName = 
                suspend_For_Snapshot_Backup == null ? "Suspend_For_Snapshot_Backup" : 
                equal == null ? "Equal" : 
                keyword == null ? "Keyword" : 
                null;
            if (memberNullArgumentName != null)
            {
                throw new ArgumentNullException(memberNullArgumentName, "TSqlSuspendForSnapshot must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int only separates this overload; it skips validation and is the path the
        /// serializer's CreateObject uses.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TSqlSuspendForSnapshot(TSqlKeyword suspend_For_Snapshot_Backup, SqlOperator equal, SqlOnOffKeyword keyword, Option<TSqlModeCopyOnly> mode, int __filler)
            : base(0)
        {
            this.Suspend_For_Snapshot_Backup = suspend_For_Snapshot_Backup;
            this.Equal = equal;
            this.Keyword = keyword;
            this.Mode = mode;
        }

        [ExcludeFromCodeCoverage()]
        internal TSqlSuspendForSnapshot(TSqlKeyword suspend_For_Snapshot_Backup, SqlOperator equal, SqlOnOffKeyword keyword, Option<TSqlModeCopyOnly> mode, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(suspend_For_Snapshot_Backup, equal, keyword) ? suspend_For_Snapshot_Backup : null, equal, keyword, mode)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected TSqlSuspendForSnapshot(ref LocationInfo locationInfo, TSqlKeyword suspend_For_Snapshot_Backup, SqlOperator equal, SqlOnOffKeyword keyword, Option<TSqlModeCopyOnly> mode)
            : base(ref locationInfo, false)
        {
            this.Suspend_For_Snapshot_Backup = suspend_For_Snapshot_Backup;
            this.Equal = equal;
            this.Keyword = keyword;
            this.Mode = mode;
        }

        /// <summary>
        /// The error-node constructors below leave every member at its default.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TSqlSuspendForSnapshot(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }


        [ExcludeFromCodeCoverage()]
        protected internal TSqlSuspendForSnapshot(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal TSqlSuspendForSnapshot(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected TSqlSuspendForSnapshot(PlainAtom node)
            : base(node)
        {
        }

        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as the Serializer's Key so that serialized data can be matched back to this
        /// node type.
        /// </summary>
        private const long uniqueKey = 639276723841982485;

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TSqlSuspendForSnapshot, Builder>
        {
            protected override TSqlSuspendForSnapshot CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSuspendForSnapshot(ref location);
            }

            protected override TSqlSuspendForSnapshot CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSuspendForSnapshot(text);
            }

            public override Builder CreateBuilder(TSqlSuspendForSnapshot node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.SuspendForSnapshot;
            }
        }

        /// <summary>
        /// Indexes 0 to 3 match SlotCount returning 4. Slot 3 is filled by the option itself, so
        /// Mode.Fill decides how an empty mode fills the slot.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(Suspend_For_Snapshot_Backup);
            case 1:
                return slot.Fill(Equal);
            case 2:
                return slot.Fill(Keyword);
            case 3:
                return Mode.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public static Factory<TSqlSuspendForSnapshot, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// The keyword token and operator are always reused. A non-null keyword enum makes a new
        /// SqlOnOffKeyword through SqlEmit.Instance, while null keeps the existing node. A mode
        /// argument that is not null replaces Mode, and null keeps it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TSqlSuspendForSnapshot Copy(OnOffKeyword? keyword = null, Option<TSqlModeCopyOnly>? mode = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TSqlEmit.Instance.CreateSuspendForSnapshot(this.Suspend_For_Snapshot_Backup, this.Equal, keyword == null ? this.Keyword : SqlEmit.Instance.OnOffKeyword(keyword.Value), mode != null ? mode.Value : this.Mode);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Unlike Copy, Replace passes all four members, including the keyword token and operator,
        /// through the replacer context.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateSuspendForSnapshot(ctx.Apply<TSqlKeyword>(this.Suspend_For_Snapshot_Backup), ctx.Apply<SqlOperator>(this.Equal), ctx.Apply<SqlOnOffKeyword>(this.Keyword), ctx.Apply<TSqlModeCopyOnly>(this.Mode));
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlSuspendForSnapshot>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// This order must match the Read calls in CreateObject. The optional Mode is written
            /// with the option's own Serialize and read back with Option.Read.
            /// </summary>
            protected override void WriteChildren(TSqlSuspendForSnapshot node, SerializerContext ctx)
            {
                ctx.Write(node.Suspend_For_Snapshot_Backup);
                ctx.Write(node.Equal);
                ctx.Write(node.Keyword);
                node.Mode.Serialize(ctx);
            }

            protected override TSqlSuspendForSnapshot CreateObject(SerializerContext ctx)
            {
                return new TSqlSuspendForSnapshot((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), Option<TSqlModeCopyOnly>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TSqlSuspendForSnapshot>
        {
            /// <summary>
            /// The on/off child is kept only as its Kind cast to OnOffKeyword, not as the node, and
            /// mode is seeded only when the origin has one.
            /// </summary>
            public Builder(TSqlSuspendForSnapshot origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    keyword = (OnOffKeyword)origin.Keyword.Kind;
                    if (origin.Mode.HasValue)
                    {
                        mode.Value = origin.Mode.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.SuspendForSnapshot; }
            }

            /// <summary>
            /// Because this is a plain field rather than a Member, the setter has to call
            /// SetModified itself to mark the builder as changed.
            /// </summary>
            private OnOffKeyword keyword;
            public OnOffKeyword Keyword
            {
                get
                {
                    return keyword;
                }
                set
                {
                    keyword = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// Unlike the keyword builder in the other node type, this setter has no null guard,
            /// since the mode is optional.
            /// </summary>
            private Member<TSqlModeCopyOnly> mode;
            public TSqlModeCopyOnly Mode
            {
                get
                {
                    return this.mode.Value;
                }
                set
                {
                    this.mode.SetValue(value, this);
                }
            }
            /// <summary>
            /// Hands out a child builder bound to the mode member by ref, so its edits are picked
            /// up when this builder builds.
            /// </summary>
            public TBuilder GetModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : TSqlModeCopyOnly
            {
                return ((IBaseBuilder)this).GetBuilder<TSqlModeCopyOnly, TNode, TBuilder>(factory, ref this.mode);
            }
            public void SetModeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlModeCopyOnly
            {
                this.mode.SetBuilder(builder, this);
            }
            public MemberProxy<TSqlModeCopyOnly> GetModeSlot()
            {
                return CreateMemberProxy<Builder, TSqlModeCopyOnly>(this, m => ref m.mode);
            }

            /// <summary>
            /// A mode child builder, if one is present, takes priority over the stored mode value.
            /// With an origin, Copy always receives the enum, so the on/off node is rebuilt even
            /// when it has not changed. Without an origin, the emitter also receives the builder's
            /// Comments, and an ArgumentNullException is turned into a missing-member error through
            /// GetMissingMemberException.
            /// </summary>
            protected override TSqlSuspendForSnapshot BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(keyword, Option.New(this.mode.Builder?.Build() ?? this.mode.Value), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlEmit.Instance.SuspendForSnapshot(this.keyword, this.mode.Builder?.Build() ?? this.mode.Value, this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
