/*
 * Represents the body of a WHILE loop that may open with a BEGIN keyword, as an immutable syntax
 * node built on SqlBaseLoopBody. It adds an optional Begin keyword ahead of the inherited
 * statements, END keyword and end label. The internal constructors check that the statement
 * sequence is not null, while the serializer and error-node paths go straight to constructors that
 * skip that check. GetSlot exposes the four children in source order, and Replace and the
 * serializer's write and read use that same order. Changes are made through Copy or the nested
 * Builder, whose Boolean? flags say whether each optional keyword is kept, added or dropped.
 */
#line hidden
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;


namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Adds only the Begin member; Statements, End_ and EndLabelName are held by SqlBaseLoopBody
    /// and reached through its constructors.
    /// </summary>
    public class SqlWhileBeginEndBody : SqlBaseLoopBody
    {
        public const string NodeName = "WhileBeginEndBody";
        #region Members

        /// <summary>
        /// [First] puts Begin ahead of the inherited members; as an Option, a body without BEGIN
        /// holds the empty option rather than null.
        /// </summary>
        [First]
        public readonly Option<SqlKeyword> Begin;

        #endregion

        #region Factory

        /// <summary>
        /// Holds the factory instance, created on the first read of the Factory property and reused
        /// afterwards.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// MemberValidation either throws ArgumentNullException for null statements or returns
        /// true, so the conditional passes begin through unchanged; it sits here so the check runs
        /// before chaining to the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWhileBeginEndBody(Option<SqlKeyword> begin, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, Option<SqlName> endLabelName) : this(MemberValidation(statements) ? begin : default, statements, end_, endLabelName, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlWhileBeginEndBody(Option<SqlKeyword> begin, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, Option<SqlName> endLabelName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(statements) ? begin : default, statements, end_, endLabelName) { }

        /// <summary>
        /// The int parameter only separates this overload from the validating one; it does no
        /// checking itself, which is why CreateObject can call it directly with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWhileBeginEndBody(Option<SqlKeyword> begin, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, Option<SqlName> endLabelName, int __filler)
            : base(statements, end_, endLabelName, 0)
        {
            Begin = begin;
        }

        /// <summary>
        /// Same as the filler constructor but also records the source location through the base
        /// class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWhileBeginEndBody(ref LocationInfo locationInfo, Option<SqlKeyword> begin, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, Option<SqlName> endLabelName)
            : base(ref locationInfo, statements, end_, endLabelName)
        {
            Begin = begin;
        }

        /// <summary>
        /// Error-node constructors set no members of their own, so Begin stays the empty option on
        /// these nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWhileBeginEndBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlWhileBeginEndBody(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlWhileBeginEndBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlWhileBeginEndBody(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.WhileBeginEndBody;
            }
        }

        /// <summary>
        /// Slots run 0 Begin, 1 Statements, 2 End_, 3 EndLabelName; this order must stay in step
        /// with SlotCount, Replace and the serializer, and any index outside 0 to 3 throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Begin.Fill(ref slot);
                case 1:
                    return Statements.Fill(ref slot);
                case 2:
                    return End_.Fill(ref slot);
                case 3:
                    return EndLabelName.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles, currently four.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Hides the base Factory so callers get one typed to this node and its own Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlWhileBeginEndBody, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Makes parse-error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWhileBeginEndBody, Builder>
        {
            protected override SqlWhileBeginEndBody CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWhileBeginEndBody(ref location);
            }

            protected override SqlWhileBeginEndBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWhileBeginEndBody(text);
            }

            public override Builder CreateBuilder(SqlWhileBeginEndBody node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lets code working on SqlBaseLoopBody copy this node; it passes null for begin, so the
        /// copy keeps the current Begin keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlBaseLoopBody CopyBaseLoopBody(Sequence<ISqlStatement> statements, Boolean? end_, Option<SqlName>? endLabelName, ICopyTrackerTokenSource trackerTokenSource)
        {
            Sequence<ISqlStatement> statements1 = statements;
            Boolean? end_1 = end_;
            Option<SqlName>? endLabelName1 = endLabelName;
            ICopyTrackerTokenSource trackerTokenSource1 = trackerTokenSource;
            return this.Copy(null, statements1, end_1, endLabelName1, trackerTokenSource1);
        }
        /// <summary>
        /// A null argument keeps the current member. For begin and end_, true installs the keyword
        /// and false removes it, so Copy(begin: false) on a node with BEGIN gives one with an empty
        /// Begin and the same statements. Any given endLabelName, even an empty option, replaces
        /// the label. The result is registered through TrackCopy with the supplied token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWhileBeginEndBody Copy(Boolean? begin = null, Sequence<ISqlStatement> statements = null, Boolean? end_ = null, Option<SqlName>? endLabelName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlWhileBeginEndBody tmpCopy = SqlEmit.Instance.CreateWhileBeginEndBody(begin.HasValue ? (begin.Value ? Keyword.Begin : Option.Empty) : this.Begin, statements ?? this.Statements, end_.HasValue ? (end_.Value ? Keyword.End_ : Option.Empty) : this.End_, endLabelName.HasValue ? endLabelName.Value : this.EndLabelName);
            TrackCopy(tmpCopy, trackerTokenSource);
            return tmpCopy;
        }

        /// <summary>
        /// Rebuilds the node with every child passed through ctx.Apply, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateWhileBeginEndBody(ctx.Apply<SqlKeyword>(this.Begin), ctx.Apply<ISqlStatement>(this.Statements), ctx.Apply<SqlKeyword>(this.End_), ctx.Apply<SqlName>(this.EndLabelName));
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; its Key comes from uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWhileBeginEndBody>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Children are written in slot order, and CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(SqlWhileBeginEndBody node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Begin.Serialize(ctx);
                node.Statements.Serialize(ctx);
                node.End_.Serialize(ctx);
                node.EndLabelName.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler constructor, so MemberValidation is not run on values read back from
            /// ctx.
            /// </summary>
            protected override SqlWhileBeginEndBody CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlWhileBeginEndBody(
                    Option<SqlKeyword>.Read(ctx),
                    Sequence<ISqlStatement>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlName>.Read(ctx),
                    0                );
            }
        }

        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723486471868L;

        /// <summary>
        /// Returns true or throws, which lets it sit inside a constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "Validation audited by MemberValidation method.")]
        private static bool MemberValidation(Sequence<ISqlStatement> statements)
        {
            if (statements == null) throw new ArgumentNullException("Statements", "SqlWhileBeginEndBody must not contain null members.");
            return true;
        }

        #endregion

        #region Builder

        /// <summary>
        /// Mutable counterpart of the node: each setter calls SetModified, and BuildImpl either
        /// copies Origin or creates a fresh node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlWhileBeginEndBody>
        {
            /// <summary>
            /// With an origin, null means keep Begin as it is; true or false asks Copy to add or
            /// remove the keyword.
            /// </summary>
            Boolean? begin;
            Sequence<ISqlStatement> statements;
            SequenceBuilder<ISqlStatement> statementsBuilder;
            Boolean? end_;
            Member<SqlName> endLabelNameMember;

            /// <summary>
            /// A flag becomes true only when origin has that keyword; otherwise it stays null,
            /// which Copy treats as leave unchanged.
            /// </summary>
            public Builder(SqlWhileBeginEndBody origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    begin = origin.Begin.HasValue ? new Boolean?(origin.Begin.HasValue) : null;
                    this.statements = origin.Statements;
                    end_ = origin.End_.HasValue ? new Boolean?(origin.End_.HasValue) : null;
                    if (origin.EndLabelName.HasValue)
                        endLabelNameMember.Value = origin.EndLabelName.Value;
                }
            }

            public override int TypeId { get { return SqlConstants.WhileBeginEndBody; } }

            public Boolean? Begin
            {
                get { return begin; }
                set { begin = value; SetModified(); }
            }
            /// <summary>
            /// Created on first use from the current statements; once it exists, its built result
            /// takes precedence over statements in BuildImpl.
            /// </summary>
            public SequenceBuilder<ISqlStatement> StatementsBuilder
            {
                get { return statementsBuilder ?? (statementsBuilder = CreateSequenceBuilder(statements)); }
            }

            /// <summary>
            /// Setting drops any sequence builder, so the assigned sequence is what BuildImpl uses.
            /// </summary>
            public Sequence<ISqlStatement> Statements
            {
                get { return this.statements; }
                set { this.statements = value; SetModified(); statementsBuilder = null; }
            }

            public Boolean? End_
            {
                get { return end_; }
                set { end_ = value; SetModified(); }
            }

            public SqlName EndLabelName
            {
                get { return endLabelNameMember.Value; }
                set { endLabelNameMember.SetValue(value, this); }
            }

            public TBuilder GetEndLabelNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref endLabelNameMember);
            }

            public void SetEndLabelNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                endLabelNameMember.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives by-reference access to the end-label member through a proxy.
            /// </summary>
            public MemberProxy<SqlName> GetEndLabelNameSlot()
            {
                return CreateMemberProxy(this, a => ref a.endLabelNameMember);
            }

            /// <summary>
            /// With an origin, builds through Copy so unchanged members carry over and the copy is
            /// tracked with CopyTrackerToken; an end-label builder wins over the stored value.
            /// Without one, creates the node through SqlEmit with Comments attached, turning
            /// ArgumentNullException into the error from GetMissingMemberException.
            /// </summary>
            protected override SqlWhileBeginEndBody BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(begin, statementsBuilder?.Build() ?? statements, end_, Option.New(endLabelNameMember.Builder?.Build() ?? endLabelNameMember.Value), CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.WhileBeginEndBody(begin, statementsBuilder?.Build() ?? statements, end_, endLabelNameMember.Builder?.Build() ?? endLabelNameMember.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}


#line default
