/*
 * Node for an ALTER TABLE action made of a DROP keyword followed by a sequence of drop actions.
 * The internal constructors check for nulls and throw ArgumentNullException naming the first
 * missing member, then pass control to protected constructors that store the fields. The
 * serializer writes Drop and then DropActions and rebuilds the node through the overload that
 * skips the null check. Copy, Replace and the Builder all create new nodes through SparkEmit
 * rather than changing this one, and GetSlot exposes the two members to generic tree code as slots
 * 0 and 1.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Spark.Sql.Ast
{
    [Miberia.Assessment.AssessmentMode.Attributes.Category("DDL Content")]
    public class SparkDropAlterTableAction : Miberia.AnsiSql.AST.SqlAlterTableAction
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Drop;

        public readonly Sequence<SparkDropAction> DropActions;

        [ExcludeFromCodeCoverage]
        internal SparkDropAlterTableAction(Miberia.AnsiSql.AST.SqlKeyword drop, Sequence<SparkDropAction> dropActions)
        :
        this((MemberValidation(drop, dropActions) ? drop : null), dropActions, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword drop, Sequence<SparkDropAction> dropActions)
        {
            // Only the first null member is reported. For example, a non-null drop with null
            // dropActions gives "DropActions", and if both are null the message names "Drop".
            string throwMessage = drop == null ? "Drop" : dropActions == null ? "DropActions" : null;
            if(throwMessage != null)
            {
                throw new ArgumentNullException(throwMessage, "SparkDropAlterTableAction must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SparkDropAlterTableAction(Miberia.AnsiSql.AST.SqlKeyword drop, Sequence<SparkDropAction> dropActions, int __filler)
        :
        base(0)
        {
            // Reading the static field ties every instance to the static constructor, which copies
            // SparkLanguageServices.InitToken and so initializes that class first.
            _ = InitToken;
            this.Drop = drop;
            this.DropActions = dropActions;
        }
        [ExcludeFromCodeCoverage]
        internal SparkDropAlterTableAction(Miberia.AnsiSql.AST.SqlKeyword drop, Sequence<SparkDropAction> dropActions, ref LocationInfo locationInfo)
        :
        this(ref locationInfo, (MemberValidation(drop, dropActions) ? drop : null), dropActions)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SparkDropAlterTableAction(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword drop, Sequence<SparkDropAction> dropActions)
        :
        base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Drop = drop;
            this.DropActions = dropActions;
        }
        [ExcludeFromCodeCoverage]
        protected SparkDropAlterTableAction(ref LocationInfo locationInfo, bool isError)
        :
        base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal SparkDropAlterTableAction(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal SparkDropAlterTableAction(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected SparkDropAlterTableAction(PlainAtom node) : base(node) {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.DropAlterTableAction; }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The cases must stay in step with SlotCount (2). Index 0 fills a single keyword,
            // while index 1 lets the sequence fill the slot itself.
            switch(index)
            {
            case 0: 
                return slot.Fill(this.Drop);
            case 1: 
                return this.DropActions.Fill(ref slot);
            default: 
                throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<SparkDropAlterTableAction, Builder> Factory
        {
            // The factory is created on first access and cached in the static field. After that,
            // every call returns the same instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory :
        Factory<SparkDropAlterTableAction, Builder>
        {
            /// <summary>
            /// Both error builders go through constructors that mark the node as an error. The
            /// location overload passes isError true to the base.
            /// </summary>
            protected override SparkDropAlterTableAction CreateErrorNode(ref LocationInfo location)
            {
                return new SparkDropAlterTableAction(ref location);
            }
            protected override SparkDropAlterTableAction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkDropAlterTableAction(text);
            }
            public override Builder CreateBuilder(SparkDropAlterTableAction node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        public SparkDropAlterTableAction Copy(Sequence<SparkDropAction> dropActions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The Drop keyword is always taken from this node. Only DropActions can be replaced,
            // and passing null keeps the current sequence.
            var copy = SparkEmit.Instance.CreateDropAlterTableAction(Drop, dropActions ?? DropActions);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is run through the replacer context and a new node is emitted, leaving
            // the original untouched.
            return SparkEmit.Instance.CreateDropAlterTableAction(ctx.Apply(this.Drop), ctx.Apply(this.DropActions));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SparkLanguageServices.Instance; }
        }
        static SparkDropAlterTableAction()
        {
            InitToken = SparkLanguageServices.InitToken;
        }
        public const string NodeName = "DropAlterTableAction";
        static readonly Zenletia.Common.Nil InitToken;
        static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key, which ties this serializer to this node type.
        /// </summary>
        const long uniqueKey = 639276723765190759L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SparkDropAlterTableAction>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            /// <summary>
            /// The write order, Drop and then DropActions, must match the read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(SparkDropAlterTableAction node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                {
                    ctx.Write(node.Drop);
                }
                {
                    node.DropActions.Serialize(ctx);
                }
            }
            protected override SparkDropAlterTableAction CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var drop = (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read();
                var dropActions = Sequence<SparkDropAction>.Read(ctx);
                // Uses the overload that skips MemberValidation, so the node is rebuilt exactly as
                // it was read.
                return new SparkDropAlterTableAction(drop, dropActions, 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkDropAlterTableAction>
        {
            /// <summary>
            /// Only DropActions is taken from the origin. The Drop keyword is never held by the
            /// builder; on the origin path it comes from the origin through Copy.
            /// </summary>
            public Builder(SparkDropAlterTableAction origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.dropActions = origin.DropActions;
                }
            }
            public override int TypeId
            {
                get { return SparkConstants.DropAlterTableAction; }
            }
            Sequence<SparkDropAction> dropActions;
            SequenceBuilder<SparkDropAction> dropActionsBuilder;
            public SequenceBuilder<SparkDropAction> DropActionsBuilder
            {
                // The sequence builder is created lazily, seeded from the current dropActions, and
                // reused until DropActions is assigned again.
                get { return dropActionsBuilder ?? (dropActionsBuilder = CreateSequenceBuilder(dropActions)); }
            }
            public Sequence<SparkDropAction> DropActions
            {
                get { return this.dropActions; }
                set
                {
                    // Clearing the cached sequence builder makes BuildImpl use the newly assigned
                    // sequence rather than a builder seeded from the old one.
                    this.dropActions = value;
                    this.SetModified();
                    this.dropActionsBuilder = null;
                }
            }
            protected override SparkDropAlterTableAction BuildImpl()
            {
                if(this.Origin != null)
                {
                    // When a sequence builder exists, its output takes priority over the plain
                    // dropActions field.
                    return Origin.Copy(dropActionsBuilder?.Build() ?? dropActions, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is emitted from the actions and the builder's
                    // comments alone. An ArgumentNullException raised there is turned into a
                    // missing-member error by GetMissingMemberException.
                    return SparkEmit.Instance.DropAlterTableAction(dropActionsBuilder?.Build() ?? dropActions, Comments);
                }
                catch(ArgumentNullException argNull)
                {
                    throw GetMissingMemberException(argNull);
                }
            }
        }
    }
}
