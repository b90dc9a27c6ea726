/*
 * Represents a T-SQL DROP TRIGGER statement as an AST node: it extends the ANSI SqlDropTrigger
 * node with an optional IfExists clause. Parsed nodes come through constructors that check for
 * null members, error nodes through NodeFactory, deserialized nodes through Serializer, and edited
 * nodes through Builder, Copy or Replace. GetSlot, Serializer and Replace all handle the four
 * children in the same order: Drop, Trigger, IfExists, TriggerNames.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// AST node class that represents a [DROP TRIGGER] statement
    /// </summary>
    public class TSqlDropTrigger : SqlDropTrigger, ITSqlAst
    {
        /// <summary>
        /// The attribute names Trigger as the member this one follows, which matches its slot
        /// position between Trigger and TriggerNames.
        /// </summary>
        [After("Trigger")]
        public readonly Option<SqlIfNotExists> IfExists;

        public const string NodeName = "DropTrigger";

        /// <summary>
        /// Each constructor reads this field, so the static state of TSqlLanguageServices is set up
        /// before a node exists.
        /// </summary>
        static readonly Nil InitToken = TSqlLanguageServices.InitToken;

        /// <summary>
        /// Created on first access to Factory and reused after that.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer Key so that a serialized node can be matched to this type.
        /// </summary>
        const long uniqueKey = 639276723842278231L;

        /// <summary>
        /// Validation has to run in the initializer because the chained constructor runs before any
        /// body. The conditional always yields drop, since MemberValidation either returns true or
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropTrigger(SqlKeyword drop, SqlKeyword trigger, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> triggerNames)
            : this(MemberValidation(drop, trigger, triggerNames) ? drop : null, trigger, ifExists, triggerNames, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword drop, SqlKeyword trigger, Sequence<SqlName, SqlComma> triggerNames)
        {
            // Checks Drop, then Trigger, then TriggerNames, and reports only the first null one.
            // IfExists is not checked because Option is a value type, as the nullable Option
            // parameter of Copy shows.
            var nullMemberName = (drop == null) ? "Drop" : (trigger == null) ? "Trigger" : (triggerNames == null) ? "TriggerNames" : null;

            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "TSqlDropTrigger must not contain null members.");
            }

            return true;
        }
        /// <summary>
        /// The extra int only gives this overload a signature distinct from the validating one.
        /// Serializer.CreateObject calls it directly, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDropTrigger(SqlKeyword drop, SqlKeyword trigger, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> triggerNames, int __filler)
            : base(drop, trigger, triggerNames, 0)
        {
            var _ = InitToken;
            this.IfExists = ifExists;
        }

        #region AST Node factory methods

        /// <summary>
        /// Applies the same null check as the plain constructor, then passes the source location
        /// on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDropTrigger(SqlKeyword drop, SqlKeyword trigger, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> triggerNames, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, trigger, triggerNames) ? drop : null, trigger, ifExists, triggerNames)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDropTrigger(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword trigger, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> triggerNames)
            : base(ref locationInfo, drop, trigger, triggerNames)
        {
            var _ = InitToken;
            this.IfExists = ifExists;
        }

        /// <summary>
        /// Builds an error node from a location with an explicit error flag. No members are set, so
        /// IfExists keeps its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDropTrigger(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it for unparsable input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDropTrigger(Sequence<PlainAtom> text)
            : base(text)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error by passing true; NodeFactory uses it for location-only
        /// errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDropTrigger(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDropTrigger(PlainAtom node)
            : base(node)
        {
            var _ = InitToken;
        }

        #endregion // AST Node factory methods

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return TSqlConstants.DropTrigger; } }

        /// <summary>
        /// Index 0 to 3 follows source order, and any other index throws. Option and Sequence fill
        /// the slot themselves, so an absent IfExists or an empty name list is handled by those
        /// types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Drop);
                case 1:
                    return slot.Fill(Trigger);
                case 2:
                    return this.IfExists.Fill(ref slot);
                case 3:
                    return this.TriggerNames.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 4; } }

        #region AST Builder factory methods

        /// <summary>
        /// AST builder factory of TSqlDropTrigger nodes
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlDropTrigger, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Passing null for a parameter keeps the current value. IfExists is a nullable Option, so
        /// a caller can still pass an explicit empty Option. For example, Copy(triggerNames: names)
        /// keeps Drop, Trigger and IfExists and replaces only the list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDropTrigger Copy(
            Option<SqlIfNotExists>? ifExists = null,
            Sequence<SqlName, SqlComma> triggerNames = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Drop and Trigger are always taken from this node; Copy cannot change them.
            TSqlDropTrigger node = TSqlEmit.Instance.CreateDropTrigger(
                Drop,
                Trigger,
                ifExists != null ? ifExists.Value : this.IfExists,
                triggerNames ?? TriggerNames);

            TrackCopy(node, trackerTokenSource);
            return node;
        }

        #endregion // AST Builder factory methods

        /// <summary>
        /// Passes each child through the context in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateDropTrigger(
                ctx.Apply(Drop),
                ctx.Apply(Trigger),
                ctx.Apply(IfExists),
                ctx.Apply(TriggerNames));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlDropTrigger, Builder>
        {
            protected override TSqlDropTrigger CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDropTrigger(ref location);
            }
            protected override TSqlDropTrigger CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDropTrigger(text);
            }
            public override Builder CreateBuilder(TSqlDropTrigger node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlDropTrigger>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject, or the children are read
            /// into the wrong members.
            /// </summary>
            protected override void WriteChildren(TSqlDropTrigger node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Trigger);
                node.IfExists.Serialize(ctx);
                node.TriggerNames.Serialize(ctx);
            }

            /// <summary>
            /// Uses the constructor with the filler argument, so a null child read from the stream
            /// does not cause ArgumentNullException here.
            /// </summary>
            protected override TSqlDropTrigger CreateObject(SerializerContext ctx)
            {
                return new TSqlDropTrigger(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlIfNotExists>.Read(ctx),
                    Sequence<SqlName, SqlComma>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDropTrigger>
        {
            /// <summary>
            /// IfExists is copied only when present, so an absent clause leaves the member unset.
            /// Drop and Trigger are not held by the builder; BuildImpl takes them from Origin
            /// through Copy.
            /// </summary>
            public Builder(TSqlDropTrigger origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.IfExists.HasValue)
                        this.ifExists.Value = origin.IfExists.Value;

                    this.triggerNames = origin.TriggerNames;
                }
            }

            public override int TypeId { get { return TSqlConstants.DropTrigger; } }

            #region IfExists
            /// <summary>
            /// Holds either a plain value or a child builder; GetIfExistsBuilder and
            /// SetIfExistsBuilder write to this same field.
            /// </summary>
            Member<SqlIfNotExists> ifExists;

            public SqlIfNotExists IfExists
            {
                get { return this.ifExists.Value; }
                set { this.ifExists.SetValue(value, this); }
            }

            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExists);
            }
            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                this.ifExists.SetBuilder(builder, this);
            }
            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's own field,
                // not a copy of it.
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifExists);
            }
            #endregion

            #region TriggerNames
            SequenceBuilder<SqlName, SqlComma> triggerNamesBuilder;
            public SequenceBuilder<SqlName, SqlComma> TriggerNamesBuilder
            {
                // Created on first access from the current triggerNames and used in preference to
                // it when building.
                get { return this.triggerNamesBuilder ?? (this.triggerNamesBuilder = CreateSequenceBuilder(triggerNames)); }
            }

            Sequence<SqlName, SqlComma> triggerNames;
            public Sequence<SqlName, SqlComma> TriggerNames
            {
                get { return this.triggerNames; }
                // Drops the sequence builder so that BuildImpl uses the newly assigned list, not
                // edits made to the old one.
                set { this.triggerNames = value; this.SetModified(); this.triggerNamesBuilder = null; }
            }
            #endregion

            /// <summary>
            /// In both branches a child builder's result takes precedence over the stored value.
            /// The stored value is used only when there is no builder or the builder returns null.
            /// </summary>
            protected override TSqlDropTrigger BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy so Drop and Trigger carry over
                // and the copy is tracked with the builder's token.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        Option.New((this.ifExists.Builder as IBuilder<SqlIfNotExists>)?.Build() ?? this.ifExists.Value),
                        this.triggerNamesBuilder?.Build() ?? this.triggerNames,
                        base.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, a new node is emitted with the builder's comments
                    // attached.
                    return TSqlEmit.Instance.DropTrigger(
                        (this.ifExists.Builder as IBuilder<SqlIfNotExists>)?.Build() ?? this.ifExists.Value,
                        this.triggerNamesBuilder?.Build() ?? this.triggerNames,
                        base.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a null argument from the emitter into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
