/*
 * Represents a loop body laid out as DO, statements, an optional END, WHILE and an optional end
 * label, as an immutable syntax node built on SqlBaseLoopBody. The Do and While keywords are
 * required and are checked for null by MemberValidation in the internal constructors, together
 * with the statements. GetSlot, Replace and the serializer all walk the five children in the same
 * order. Copy and the Builder can change only the inherited members: statements, the END keyword
 * and the end label, while Do and While are carried over from the existing node.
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
    /// Adds two required keyword members on top of the members inherited from SqlBaseLoopBody.
    /// </summary>
    public class SqlWhileDoBody : SqlBaseLoopBody
    {
        public const string NodeName = "WhileDoBody";
        #region Members

        /// <summary>
        /// Not an Option, so a valid node holds a non-null keyword here; [First] places it before
        /// the inherited members.
        /// </summary>
        [First]
        public readonly SqlKeyword Do;

        /// <summary>
        /// [After("End_")] places WHILE after the END keyword, matching slot 3 in GetSlot.
        /// </summary>
        [After("End_")]
        public readonly SqlKeyword While;

        #endregion

        #region Factory

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        internal SqlWhileDoBody(SqlKeyword @do, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, SqlKeyword @while, Option<SqlName> endLabelName)
            : this(MemberValidation(@do, statements, @while) ? @do : null, statements, end_, @while, endLabelName, 0)
        { }

        /// <summary>
        /// The int parameter only separates this overload from the validating one; it stores Do and
        /// While without checking them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWhileDoBody(SqlKeyword @do, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, SqlKeyword @while, Option<SqlName> endLabelName, int __filler)
            : base(statements, end_, endLabelName, 0)
        {
            Do = @do; While = @while;
        }

        [ExcludeFromCodeCoverage]
        internal SqlWhileDoBody(SqlKeyword @do, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, SqlKeyword @while, Option<SqlName> endLabelName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@do, statements, @while) ? @do : null, statements, end_, @while, endLabelName)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlWhileDoBody(ref LocationInfo locationInfo, SqlKeyword @do, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, SqlKeyword @while, Option<SqlName> endLabelName)
            : base(ref locationInfo, statements, end_, endLabelName)
        {
            Do = @do; While = @while;
        }

        /// <summary>
        /// Error-node constructors leave Do and While null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWhileDoBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlWhileDoBody(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlWhileDoBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlWhileDoBody(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.WhileDoBody;
            }
        }

        /// <summary>
        /// Slots run 0 Do, 1 Statements, 2 End_, 3 While, 4 EndLabelName; required keywords are
        /// filled directly while optional members fill themselves. Any index outside 0 to 4 throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Do);
                case 1:
                    return Statements.Fill(ref slot);
                case 2:
                    return End_.Fill(ref slot);
                case 3:
                    return slot.Fill(While);
                case 4:
                    return EndLabelName.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the five cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }

        /// <summary>
        /// Hides the base Factory with one typed to this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlWhileDoBody, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWhileDoBody, Builder>
        {
            protected override SqlWhileDoBody CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWhileDoBody(ref location);
            }

            protected override SqlWhileDoBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWhileDoBody(text);
            }

            public override Builder CreateBuilder(SqlWhileDoBody node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lets code working on SqlBaseLoopBody copy this node through the inherited members only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlBaseLoopBody CopyBaseLoopBody(Sequence<ISqlStatement> statements, Boolean? end_, Option<SqlName>? endLabelName, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(statements, end_, endLabelName, trackerTokenSource);
        }
        /// <summary>
        /// Null arguments keep the current member; for end_, true installs END and false removes
        /// it, and a given endLabelName replaces the label. Do and While are always taken from this
        /// node, and the copy is registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWhileDoBody Copy(Sequence<ISqlStatement> statements = null, Boolean? end_ = null, Option<SqlName>? endLabelName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlWhileDoBody tmpCopy = SqlEmit.Instance.CreateWhileDoBody(this.Do, statements ?? this.Statements, end_.HasValue ? (end_.Value ? Keyword.End_ : Option.Empty) : this.End_, this.While, endLabelName.HasValue ? endLabelName.Value : this.EndLabelName);
            TrackCopy(tmpCopy, trackerTokenSource);
            return tmpCopy;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through ctx.Apply, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateWhileDoBody(ctx.Apply<SqlKeyword>(this.Do), ctx.Apply<ISqlStatement>(this.Statements), ctx.Apply<SqlKeyword>(this.End_), ctx.Apply<SqlKeyword>(this.While), ctx.Apply<SqlName>(this.EndLabelName));
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate keyed by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWhileDoBody>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Required keywords are written with ctx.Write and optional members serialize
            /// themselves; CreateObject reads them back in this same order.
            /// </summary>
            protected override void WriteChildren(SqlWhileDoBody node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Do);
                node.Statements.Serialize(ctx);
                node.End_.Serialize(ctx);
                ctx.Write(node.While);
                node.EndLabelName.Serialize(ctx);
            }

            /// <summary>
            /// The two keyword reads are cast to SqlKeyword, and the filler constructor stores them
            /// without the null check.
            /// </summary>
            protected override SqlWhileDoBody CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlWhileDoBody(
                    ((SqlKeyword)ctx.Read()),
                    Sequence<ISqlStatement>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    ((SqlKeyword)ctx.Read()),
                    Option<SqlName>.Read(ctx),
                    0                );
            }
        }

        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723486473644L;

        /// <summary>
        /// Returns true or throws, so it can be used within the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "Validation audited by MemberValidation method.")]
        private static bool MemberValidation(SqlKeyword @do, Sequence<ISqlStatement> statements, SqlKeyword @while)
        {
            if (@do == null) throw new ArgumentNullException("Do", "SqlWhileDoBody must not contain null members.");
            if (statements == null) throw new ArgumentNullException("Statements", "SqlWhileDoBody must not contain null members.");
            if (@while == null) throw new ArgumentNullException("While", "SqlWhileDoBody must not contain null members.");
            return true;
        }

        #endregion

        #region Builder

        /// <summary>
        /// Offers no members for Do or While; with an origin they come from Copy, and without one
        /// the node is created through SqlEmit.Instance.WhileDoBody, which is not passed them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlWhileDoBody>
        {
            /// <summary>
            /// A sequence builder, once created, takes precedence over this value in BuildImpl.
            /// </summary>
            Sequence<ISqlStatement> statements;
            SequenceBuilder<ISqlStatement> statementsBuilder;
            Boolean? end_;
            Member<SqlName> endLabelNameMember;

            /// <summary>
            /// end_ becomes true only when origin has END, and otherwise stays null, which Copy
            /// reads as keep.
            /// </summary>
            public Builder(SqlWhileDoBody origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.statements = origin.Statements;
                    end_ = origin.End_.HasValue ? new Boolean?(origin.End_.HasValue) : null;
                    if (origin.EndLabelName.HasValue)
                        endLabelNameMember.Value = origin.EndLabelName.Value;
                }
            }

            public override int TypeId { get { return SqlConstants.WhileDoBody; } }

            public SequenceBuilder<ISqlStatement> StatementsBuilder
            {
                get { return statementsBuilder ?? (statementsBuilder = CreateSequenceBuilder(statements)); }
            }

            /// <summary>
            /// Setting drops any sequence builder so the assigned sequence is used.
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
            /// With an origin, builds through Copy, tracked with CopyTrackerToken, and an end-label
            /// builder wins over the stored value. Without one, creates the node through SqlEmit
            /// with Comments and rethrows ArgumentNullException as the error from
            /// GetMissingMemberException.
            /// </summary>
            protected override SqlWhileDoBody BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(statementsBuilder?.Build() ?? statements, end_, Option.New(endLabelNameMember.Builder?.Build() ?? endLabelNameMember.Value), CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.WhileDoBody(statementsBuilder?.Build() ?? statements, end_, endLabelNameMember.Builder?.Build() ?? endLabelNameMember.Value, Comments);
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
