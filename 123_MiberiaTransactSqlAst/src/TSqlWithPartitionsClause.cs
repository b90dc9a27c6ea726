/*
 * Models a truncate-table option node with seven children: the WITH keyword, an opening
 * parenthesis, the PARTITIONS keyword, a second opening parenthesis, a comma-separated sequence of
 * partition items, and two closing parentheses. The public constructors reject null children
 * through MemberValidation, while the error and raw-text constructors leave every child unset.
 * GetSlot exposes the seven children to generic tree code. The sequence in slot 4 fills its own
 * slot and serializes through its own methods. Copy and Replace rebuild the node through TSqlEmit.
 * The nested Builder keeps a replaceable expression sequence and an optional lazily created
 * sequence builder, and it prefers that builder's output when it builds.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
namespace Miberia.Transact.Sql.Ast
{
    [JetBrains.Annotations.PublicAPI]
    public class TSqlWithPartitionsClause : SqlCompound, ISqlTruncateTableOption
    {
        /// <summary>
        /// The children appear in source order: With, Lpar, Partitions, Lpar2, ExpressionSequence,
        /// Rpar, Rpar2. This is also the slot and serialization order.
        /// </summary>
        public readonly SqlKeyword With;
        public readonly SqlPunctuator Lpar;
        public readonly SqlKeyword Partitions;
        public readonly SqlPunctuator Lpar2;
        /// <summary>
        /// The partition items are separated by SqlComma tokens. It is the only child the Copy
        /// method and the Builder let callers replace.
        /// </summary>
        public readonly Sequence<TSqlPartitionsItem,SqlComma> ExpressionSequence;
        public readonly SqlPunctuator Rpar;
        public readonly SqlPunctuator Rpar2;

        public const String NodeName = @"WithPartitionsClause";

        #pragma warning disable CS0414 // The readonly field 'InitToken' is assigned but its value is never used
        /// <summary>
        /// Set once by the static constructor from TSqlLanguageServices.InitToken, and read by
        /// every instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        #pragma warning restore CS0414 // The readonly field 'InitToken' is assigned but its value is never used

        /// <summary>
        /// Runs at type initialization, so TSqlLanguageServices is accessed before any node of this
        /// type is constructed.
        /// </summary>
        static TSqlWithPartitionsClause()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        #region Factory

        /// <summary>
        /// Stays null until the Factory property first creates it.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlWithPartitionsClause,Builder>
        {
            /// <summary>
            /// Produces an error node through the constructor that passes isError true to the base,
            /// so all seven children stay null.
            /// </summary>
            protected override TSqlWithPartitionsClause CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlWithPartitionsClause(ref location);
            }

            /// <summary>
            /// Wraps raw text as a node whose children are all null.
            /// </summary>
            protected override TSqlWithPartitionsClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlWithPartitionsClause(text);
            }

            public override Builder CreateBuilder(TSqlWithPartitionsClause node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the initializer and either throws or returns true, so
        /// `with` always passes through unchanged to the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithPartitionsClause(SqlKeyword with,SqlPunctuator lpar,SqlKeyword partitions,SqlPunctuator lpar2,Sequence<TSqlPartitionsItem,SqlComma> expressionSequence,SqlPunctuator rpar,SqlPunctuator rpar2)
            : this(MemberValidation(with,lpar,partitions,lpar2,expressionSequence,rpar,rpar2) ? with : default(SqlKeyword),lpar,partitions,lpar2,expressionSequence,rpar,rpar2,0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with,SqlPunctuator lpar,SqlKeyword partitions,SqlPunctuator lpar2,Sequence<TSqlPartitionsItem,SqlComma> expressionSequence,SqlPunctuator rpar,SqlPunctuator rpar2)
        {
            #pragma warning disable CS0162 // Unreachable code detected
            // Checks the members in field order and names only the first null one: if Lpar2 and
            // Rpar are both null, the exception names "Lpar2".
            var name = with == null ? @"With" : lpar == null ? @"Lpar" : partitions == null ? @"Partitions" : lpar2 == null ? @"Lpar2" : expressionSequence == null ? @"ExpressionSequence" : rpar == null ? @"Rpar" : rpar2 == null ? @"Rpar2" : default(string);
            #pragma warning restore CS0162 // Unreachable code detected
            if (name != null) {
                throw new ArgumentNullException(name, @"TSqlWithPartitionsClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without validation; the Serializer's CreateObject relies on it, and
        /// the int argument only picks this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithPartitionsClause(SqlKeyword with,SqlPunctuator lpar,SqlKeyword partitions,SqlPunctuator lpar2,Sequence<TSqlPartitionsItem,SqlComma> expressionSequence,SqlPunctuator rpar,SqlPunctuator rpar2,int __filler)
            : base(0)
        {
            _ = InitToken;
            this.With = with;
            this.Lpar = lpar;
            this.Partitions = partitions;
            this.Lpar2 = lpar2;
            this.ExpressionSequence = expressionSequence;
            this.Rpar = rpar;
            this.Rpar2 = rpar2;
        }

        /// <summary>
        /// Validates the same way as the plain constructor, then forwards the location to the base
        /// through the overload that stores the children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithPartitionsClause(SqlKeyword with,SqlPunctuator lpar,SqlKeyword partitions,SqlPunctuator lpar2,Sequence<TSqlPartitionsItem,SqlComma> expressionSequence,SqlPunctuator rpar,SqlPunctuator rpar2, ref LocationInfo locationInfo)
            : this(ref locationInfo,MemberValidation(with,lpar,partitions,lpar2,expressionSequence,rpar,rpar2) ? with : default(SqlKeyword),lpar,partitions,lpar2,expressionSequence,rpar,rpar2)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithPartitionsClause(ref LocationInfo locationInfo,SqlKeyword with,SqlPunctuator lpar,SqlKeyword partitions,SqlPunctuator lpar2,Sequence<TSqlPartitionsItem,SqlComma> expressionSequence,SqlPunctuator rpar,SqlPunctuator rpar2)
            : base(ref locationInfo)
        {
            _ = InitToken;
            this.With = with;
            this.Lpar = lpar;
            this.Partitions = partitions;
            this.Lpar2 = lpar2;
            this.ExpressionSequence = expressionSequence;
            this.Rpar = rpar;
            this.Rpar2 = rpar2;
        }

        /// <summary>
        /// Passes the error flag to the base without setting any child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithPartitionsClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithPartitionsClause(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node constructor: the base receives isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithPartitionsClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps an existing atom through the base; the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithPartitionsClause(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get
            {
                return TSqlConstants.WithPartitionsClause;
            }
        }

        /// <summary>
        /// Slots 0 to 6 follow field order; any other index throws ArgumentException. The range
        /// must agree with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index,ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Partitions);
                case 3: return slot.Fill(Lpar2);
                // The sequence fills the slot through its own Fill method instead of slot.Fill.
                case 4: return ExpressionSequence.Fill(ref slot);
                case 5: return slot.Fill(Rpar);
                case 6: return slot.Fill(Rpar2);
                default:
                    throw new ArgumentException(@"Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            get
            {
                return 7;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlWithPartitionsClause,Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and reuses it afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Methods
        /// <summary>
        /// A null expressionSequence keeps the current one, so Copy() gives a node with the same
        /// children, and Copy(newItems) swaps only the partition list. The result and the optional
        /// token source are then passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlWithPartitionsClause Copy(
            Sequence<TSqlPartitionsItem,SqlComma> expressionSequence = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateWithPartitionsClause(With,Lpar,Partitions,Lpar2,expressionSequence ?? ExpressionSequence,Rpar,Rpar2);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes all seven children through ctx.Apply, including the sequence, and emits a new
            // node from the results.
            return TSqlEmit.Instance.CreateWithPartitionsClause(ctx.Apply(With),ctx.Apply(Lpar),ctx.Apply(Partitions),ctx.Apply(Lpar2),ctx.Apply(ExpressionSequence),ctx.Apply(Rpar),ctx.Apply(Rpar2));
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }
        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlWithPartitionsClause>
        {
            public override Int64 Key
            {
                get {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The sequence is written by its own Serialize call in slot 4's position, between
            /// Lpar2 and Rpar; CreateObject reads it back at the same point.
            /// </summary>
            protected override void WriteChildren(TSqlWithPartitionsClause node,SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Lpar);
                ctx.Write(node.Partitions);
                ctx.Write(node.Lpar2);
                node.ExpressionSequence.Serialize(ctx);
                ctx.Write(node.Rpar);
                ctx.Write(node.Rpar2);
            }
            protected override TSqlWithPartitionsClause CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads happen in write order and
                // Sequence.Read consumes exactly the sequence's part of the stream. The
                // unvalidated constructor is used here.
                return new TSqlWithPartitionsClause(
                    (SqlKeyword)ctx.Read()
                    , (SqlPunctuator)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , (SqlPunctuator)ctx.Read()
                    , Sequence<TSqlPartitionsItem,SqlComma>.Read(ctx)
                    , (SqlPunctuator)ctx.Read()
                    , (SqlPunctuator)ctx.Read()
                    , 0);
            }
        }
        /// <summary>
        /// The value returned by Serializer.Key.
        /// </summary>
        private const Int64 uniqueKey = 639276723842632282;

        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlWithPartitionsClause>
        {
            /// <summary>
            /// The sequence the builder will use unless expressionSequenceBuilder has been created.
            /// It starts as the origin's sequence when there is an origin.
            /// </summary>
            private Sequence<TSqlPartitionsItem, SqlComma> expressionSequence;
            private SequenceBuilder<TSqlPartitionsItem, SqlComma> expressionSequenceBuilder;

            public Builder(TSqlWithPartitionsClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.expressionSequence = origin.ExpressionSequence;
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.WithPartitionsClause; }
            }

            public SequenceBuilder<TSqlPartitionsItem, SqlComma> ExpressionSequenceBuilder
            {
                get
                {
                    // Created on first access from whatever expressionSequence holds at that
                    // moment, then reused until the ExpressionSequence setter clears it.
                    return expressionSequenceBuilder ?? (expressionSequenceBuilder = CreateSequenceBuilder<TSqlPartitionsItem, SqlComma>(expressionSequence));
                }
            }

            public Sequence<TSqlPartitionsItem, SqlComma> ExpressionSequence
            {
                get { return this.expressionSequence; }
                set
                {
                    this.expressionSequence = value;
                    // Marks the builder modified and then drops any sequence builder. Otherwise,
                    // edits made earlier through ExpressionSequenceBuilder would override the
                    // value just assigned when BuildImpl runs.
                    SetModified();
                    this.expressionSequenceBuilder = null;
                }
            }

            protected override TSqlWithPartitionsClause BuildImpl()
            {
                // If a sequence builder exists, its Build result wins; otherwise the stored
                // sequence is passed, and Copy falls back to the origin's own sequence if that is
                // null.
                if (Origin != null)
                    return Origin.Copy(expressionSequenceBuilder?.Build() ?? expressionSequence, CopyTrackerToken);
                try
                {
                    // Without an Origin, a new node is emitted from the chosen sequence and the
                    // builder's Comments. An ArgumentNullException for a missing member is
                    // rethrown as the builder's missing-member exception.
                    return TSqlEmit.Instance.WithPartitionsClause(expressionSequenceBuilder?.Build() ?? expressionSequence
                                                                   , this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

    }
}
