/*
 * Models a parsed DROP SEQUENCE statement as an immutable syntax node with five children: the DROP
 * and SEQUENCE keywords, an optional if-exists clause, a comma-separated list of sequence names,
 * and an optional drop behavior. The public internal constructors check the required members for
 * null and then pass them to protected constructors that only assign fields. The serializer uses
 * those protected constructors directly when reading. GetSlot, Replace, the serializer and Copy
 * all visit the children in the same order. The nested Builder collects edits to the three
 * variable members. BuildImpl then either copies the original node or asks SqlEmit for a new one.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
    [Category("DDL", true, false)]
    [GrammarElement("DROP SEQUENCE", true, false)]
    public class SqlDropSequenceStatement : SqlDropStatement, ISqlCodeUnit, IScriptTopLevelElement
    {
        /// <summary>
        /// Required keyword token; MemberValidation rejects null for it, as it does for Sequence_
        /// and SequenceNames.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Sequence_;
        /// <summary>
        /// Empty when the statement has no if-exists clause; HasIfExists reports whether it holds a
        /// value.
        /// </summary>
        public readonly Option<SqlIfNotExists> IfExists;
        /// <summary>
        /// Holds at least the container; the individual names are kept together with their
        /// separating comma tokens.
        /// </summary>
        public readonly Sequence<SqlName, SqlComma> SequenceNames;
        public readonly Option<SqlDropBehavior> DropBehavior;

        public string CodeUnitCategory => "SEQUENCE";

        /// <summary>
        /// The name sequence itself is returned as the enumerable, so callers see every name in
        /// source order.
        /// </summary>
        public override IEnumerable<ISqlName> GetObjectNames()
        {
            return SequenceNames;
        }

        public override ElementKind GetElementKind()
        {
            return ElementKind.DropSequence;
        }

        public override bool HasIfExists
        {
            get
            {
                return IfExists.HasValue;
            }
        }

        public const string NodeName = "DropSequenceStatement";

        #region Structural members
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.DropSequenceStatement; } }

        #region Constructors

        /// <summary>
        /// Runs MemberValidation inside the constructor chain, so a null member throws before any
        /// field is set. The ternary always yields drop, because the check either returns true or
        /// throws. The trailing 0 selects the assigning constructor overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropSequenceStatement(
            SqlKeyword drop,
            SqlKeyword sequence_,
            Option<SqlIfNotExists> ifExists,
            Sequence<SqlName, SqlComma> sequenceNames,
            Option<SqlDropBehavior> dropBehavior
        ) : this (MemberValidation(drop, sequence_, sequenceNames) ? drop : null,
            sequence_,
            ifExists,
            sequenceNames,
            dropBehavior, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SqlKeyword drop,
            SqlKeyword sequence_,
            Sequence<SqlName, SqlComma> sequenceNames
        ) {
            // Reports only the first null member, checked in the order Drop, Sequence_,
            // SequenceNames. For example, if both Drop and SequenceNames are null, the parameter
            // name given is "Drop". The two Option members are not checked.
            string voidArg = drop == null
            ? "Drop" : sequence_ == null
            ? "Sequence_" : sequenceNames == null
            ? "SequenceNames" : null;
            if (voidArg != null)
                throw new System.ArgumentNullException(voidArg, "SqlDropSequenceStatement must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the fields without validation. Only the int parameter tells this overload apart
        /// from the internal one, and CreateObject uses it for deserialized values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropSequenceStatement(
            SqlKeyword drop,
            SqlKeyword sequence_,
            Option<SqlIfNotExists> ifExists,
            Sequence<SqlName, SqlComma> sequenceNames,
            Option<SqlDropBehavior> dropBehavior, int __filler) : base(0)
        {
            this.Drop = drop;
            this.Sequence_ = sequence_;
            this.IfExists = ifExists;
            this.SequenceNames = sequenceNames;
            this.DropBehavior = dropBehavior;
        }
        /// <summary>
        /// Same check as the other internal constructor, with source location information passed
        /// through to the base node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropSequenceStatement(
            SqlKeyword drop,
            SqlKeyword sequence_,
            Option<SqlIfNotExists> ifExists,
            Sequence<SqlName, SqlComma> sequenceNames,
            Option<SqlDropBehavior> dropBehavior,
            ref LocationInfo locationInfo
        ) : this(ref locationInfo, MemberValidation(drop, sequence_, sequenceNames) ? drop : null,
            sequence_, ifExists, sequenceNames, dropBehavior) { }

        [ExcludeFromCodeCoverage]
        protected SqlDropSequenceStatement(
            ref LocationInfo locationInfo,
            SqlKeyword drop,
            SqlKeyword sequence_,
            Option<SqlIfNotExists> ifExists,
            Sequence<SqlName, SqlComma> sequenceNames,
            Option<SqlDropBehavior> dropBehavior) : base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.Sequence_ = sequence_;
            this.IfExists = ifExists;
            this.SequenceNames = sequenceNames;
            this.DropBehavior = dropBehavior;
        }

        /// <summary>
        /// These location-only and text-only constructors leave every child field at its default
        /// value. The factory's CreateErrorNode methods use them to build error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropSequenceStatement(
            ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError){}

        [ExcludeFromCodeCoverage]
        protected internal SqlDropSequenceStatement(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlDropSequenceStatement(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage] 
        protected SqlDropSequenceStatement(PlainAtom node) : base(node) {}
        #endregion
        /// <summary>
        /// Slot indices 0 to 4 follow source order and must stay in step with SlotCount. Any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(Drop);
            case 1: return slot.Fill(Sequence_);
            // The Option and Sequence members fill the slot themselves, because they may be empty
            // or hold several nodes.
            case 2: return IfExists.Fill(ref slot);
            case 3: return SequenceNames.Fill(ref slot);
            case 4: return DropBehavior.Fill(ref slot);

            
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }
        /// <summary>
        /// Created on first access to Factory and then reused for every later access.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDropSequenceStatement, SqlDropSequenceStatement.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current value; ifExists and dropBehavior are nullable so that
        /// null can be told apart from an empty Option. The Drop and Sequence_ keywords are always
        /// reused from this node. TrackCopy links the new node to this one, using the optional
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        public SqlDropSequenceStatement Copy(
            Option<SqlIfNotExists>? ifExists = null,
            Sequence<SqlName, SqlComma> sequenceNames = null,
            Option<SqlDropBehavior>? dropBehavior = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateDropSequenceStatement(
                this.Drop,
                this.Sequence_,
                (ifExists.HasValue ? ifExists.Value : this.IfExists),
                (sequenceNames ?? this.SequenceNames),
                (dropBehavior.HasValue ? dropBehavior.Value : this.DropBehavior));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from all five children after the replacer context has been applied
            // to each one.
            return SqlEmit.Instance.CreateDropSequenceStatement(
                ctx.Apply(this.Drop),
                ctx.Apply(this.Sequence_),
                ctx.Apply(this.IfExists),
                ctx.Apply(this.SequenceNames),
                ctx.Apply(this.DropBehavior));
        }


        #region Factory Implementation
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlDropSequenceStatement, SqlDropSequenceStatement.Builder>
        {
            protected override SqlDropSequenceStatement CreateErrorNode(
                ref LocationInfo location)
            {
                return new SqlDropSequenceStatement(ref location);
            }
            protected override SqlDropSequenceStatement CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new SqlDropSequenceStatement(text);
            }
            public override Builder CreateBuilder(SqlDropSequenceStatement node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Serialization

        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723486020053L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDropSequenceStatement>
        {
            public override long Key => SqlDropSequenceStatement.uniqueKey;
            
            /// <summary>
            /// Writes the children in slot order: two keywords, then the Options and the Sequence,
            /// each of which serializes itself. CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(
                SqlDropSequenceStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Sequence_);
                node.IfExists.Serialize(ctx);
                node.SequenceNames.Serialize(ctx);
                node.DropBehavior.Serialize(ctx);
            }
            
            protected override SqlDropSequenceStatement CreateObject(
                SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so deserialized null keywords are not rejected
                // here.
                return new SqlDropSequenceStatement(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlIfNotExists>.Read(ctx),
                    Sequence<SqlName, SqlComma>.Read(ctx),
                    Option<SqlDropBehavior>.Read(ctx), 0);
            }
        }
        #endregion
        #endregion

        #region Primary Members
        [ExcludeFromCodeCoverage]

        public class Builder : CompoundBuilder<SqlDropSequenceStatement>
        {
            /// <summary>
            /// When an origin node is given, only its present optional values and its name sequence
            /// are loaded. An empty Option leaves the matching member unset.
            /// </summary>
            public Builder(SqlDropSequenceStatement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.IfExists.HasValue)
                        ifExists.Value = origin.IfExists.Value;
                    this.sequenceNames = origin.SequenceNames;
                    if (origin.DropBehavior.HasValue)
                        dropBehavior.Value = origin.DropBehavior.Value;
                }
            }

            public override int TypeId { get { return SqlConstants.DropSequenceStatement; } }
            Member<SqlIfNotExists> ifExists;
            public SqlIfNotExists IfExists
            {
                get { return ifExists.Value; }
                set { ifExists.SetValue(value, this); }
            }

            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.ifExists);
            }

            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists
            {
                ifExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.ifExists);
            }

            /// <summary>
            /// The plain sequence and a lazily created sequence builder are kept side by side. At
            /// build time the builder wins if it exists.
            /// </summary>
            Sequence<SqlName, SqlComma> sequenceNames;
            SequenceBuilder<SqlName, SqlComma> sequenceNamesBuilder;

            public SequenceBuilder<SqlName, SqlComma> SequenceNamesBuilder
            {
                get
                {
                    return sequenceNamesBuilder ?? (sequenceNamesBuilder = base.CreateSequenceBuilder(this.sequenceNames));
                }
            }

            public Sequence<SqlName, SqlComma> SequenceNames
            {
                get { return this.sequenceNames; }
                set
                {
                    // Dropping the cached builder keeps an earlier SequenceNamesBuilder from
                    // overriding the newly assigned sequence in BuildImpl.
                    this.sequenceNames = value;
                    this.SetModified();
                    this.sequenceNamesBuilder = null;
                }
            }
            Member<SqlDropBehavior> dropBehavior;
            public SqlDropBehavior DropBehavior
            {
                get { return dropBehavior.Value; }
                set { dropBehavior.SetValue(value, this); }
            }

            public TBuilder GetDropBehaviorBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDropBehavior
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.dropBehavior);
            }

            public void SetDropBehaviorBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDropBehavior
            {
                dropBehavior.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDropBehavior> GetDropBehaviorSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.dropBehavior);
            }
            /// <summary>
            /// For each member, a nested builder's result is preferred over the stored value. If an
            /// origin exists, its Copy reuses its keywords and wraps the values in Option.New.
            /// Otherwise only the three variable members and Comments are passed to SqlEmit, and an
            /// ArgumentNullException is turned into a missing-member exception.
            /// </summary>
            protected override SqlDropSequenceStatement BuildImpl()
            {
                if (this.Origin != null)
                    return Origin.Copy(
                        Option.New(((IBuilder<SqlIfNotExists>)ifExists.Builder)?.Build() ?? ifExists.Value),
                        sequenceNamesBuilder?.Build() ?? sequenceNames,
                        Option.New(((IBuilder<SqlDropBehavior>)dropBehavior.Builder)?.Build() ?? dropBehavior.Value),
                        this.CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.DropSequenceStatement(
                        ((IBuilder<SqlIfNotExists>)ifExists.Builder)?.Build() ?? ifExists.Value,
                        sequenceNamesBuilder?.Build() ?? sequenceNames,
                        ((IBuilder<SqlDropBehavior>)dropBehavior.Builder)?.Build() ?? dropBehavior.Value,
                        Comments);
                }
                catch (System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
        #endregion
    }
}
