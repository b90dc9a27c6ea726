/*
 * Represents a T-SQL query store option of the form keyword, equals operator, keyword as an
 * immutable syntax node with three child slots. Nodes come from internal constructors that reject
 * null members, from the serializer, which reads the three children back in the order it wrote
 * them, or from the nested Builder. The Builder either copies an origin node with some members
 * replaced or asks the shared emitter for a new node. The lazily created NodeFactory supplies
 * error nodes and builders. Copy and Replace both rebuild the node through TSqlEmit: Copy keeps
 * the Equal operator, while Replace passes it through the replacer.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Initial implementation of QueryStoreKeywordEqual
    /// </summary>
    public class TSqlQueryStoreKeywordEqual : TSqlCompound, ITSqlQueryStoreOptionList
    {
        /// <summary>
        /// Created on the first read of the Factory property and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by the serializer's Key so that serialized data can be matched back to this
        /// node type.
        /// </summary>
        private const long uniqueKey = 639276723841959918;

        public const string NodeName = "QueryStoreKeywordEqual";
        /// <summary>
        /// The three children follow one order everywhere: slots 0 to 2, the serializer's writes
        /// and the Replace arguments. The validating constructors guarantee that none of them is
        /// null.
        /// </summary>
        public readonly SqlName FirstKeyword;
        public readonly SqlOperator Equal;
        public readonly TSqlQueryStoreKeyword SecondKeyword;

        /// <summary>
        /// Gives the first keyword's text in NameFormat.Simple form and ignores the operator and
        /// the second keyword.
        /// </summary>
        public string GetFirstKeywordValue()
        {
            return FirstKeyword.GetName(NameFormat.Simple);
        }

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always forwards
        /// firstKeyword and the default branch is never taken. The chained constructor gives the
        /// node no location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlQueryStoreKeywordEqual(SqlName firstKeyword, SqlOperator equal, TSqlQueryStoreKeyword secondKeyword)
            : this(MemberValidation(firstKeyword, equal, secondKeyword) ? firstKeyword : default, equal, secondKeyword, 0 /* dumb value just to differentiate from the other constructor */)
        { }

        /// <summary>
        /// Runs the same validation as the constructor above, but the chained constructor hands
        /// locationInfo to the base node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlQueryStoreKeywordEqual(SqlName firstKeyword, SqlOperator equal, TSqlQueryStoreKeyword secondKeyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(firstKeyword, equal, secondKeyword) ? firstKeyword : default, equal, secondKeyword)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName firstKeyword, SqlOperator equal, TSqlQueryStoreKeyword secondKeyword)
        {
            // Members are checked in declaration order and only the first null is reported. For
            // example, a non-null FirstKeyword with a null Equal throws with parameter name
            // "Equal", even if SecondKeyword is also null.
            var flag = firstKeyword == null ? "FirstKeyword" : equal == null ? "Equal" : secondKeyword == null ? "SecondKeyword" : default;
            if (flag != null)
                throw new System.ArgumentNullException(flag, "TSqlQueryStoreKeywordEqual must not contain null members.");
            // Returning true rather than void lets the check sit inside the constructor
            // initializer's conditional expression.
            return true;
        }

        /// <summary>
        /// Assigns members with no null check; the serializer's CreateObject uses this overload, so
        /// deserialized nodes are not revalidated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreKeywordEqual(SqlName firstKeyword, SqlOperator equal, TSqlQueryStoreKeyword secondKeyword, int __filler)
            : base(0)
        {
            this.FirstKeyword = firstKeyword;
            this.Equal = equal;
            this.SecondKeyword = secondKeyword;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreKeywordEqual(ref LocationInfo locationInfo, SqlName firstKeyword, SqlOperator equal, TSqlQueryStoreKeyword secondKeyword)
            : base(ref locationInfo)
        {
            this.FirstKeyword = firstKeyword;
            this.Equal = equal;
            this.SecondKeyword = secondKeyword;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreKeywordEqual(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Node built from raw atom text, used by NodeFactory for error nodes; its three members
        /// are left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlQueryStoreKeywordEqual(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node built from a location alone; its readonly members are never assigned and stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlQueryStoreKeywordEqual(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlQueryStoreKeywordEqual(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.QueryStoreKeywordEqual;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Valid indexes are 0 to SlotCount-1; any other value, including a negative one,
            // throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.FirstKeyword);
                case 1:
                    return slot.Fill(this.Equal);
                case 2:
                    return slot.Fill(this.SecondKeyword);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        #region Factory

        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlQueryStoreKeywordEqual, Builder> Factory
        {
            get
            {
                // The first read allocates the NodeFactory, and later reads return that same
                // instance.
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        /// <summary>
        /// A replaceable member equal to default (null) keeps the current node's value, so Copy
        /// cannot clear a member; Equal is always taken from this node. The new node is passed to
        /// TrackCopy together with trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlQueryStoreKeywordEqual Copy(
            SqlName firstKeyword = default, TSqlQueryStoreKeyword secondKeyword = default,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var res = TSqlEmit.Instance.CreateQueryStoreKeywordEqual(
                firstKeyword == default ? this.FirstKeyword : firstKeyword,
                this.Equal,
                secondKeyword == default ? this.SecondKeyword : secondKeyword
            );
            base.TrackCopy(res, trackerTokenSource);
            return res;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, Equal included, goes through ctx.Apply before the new node is created;
            // unlike Copy, no TrackCopy call is made.
            return TSqlEmit.Instance.CreateQueryStoreKeywordEqual(
                ctx.Apply(this.FirstKeyword),
                ctx.Apply(this.Equal),
                ctx.Apply(this.SecondKeyword)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlQueryStoreKeywordEqual, Builder>
        {
            protected override TSqlQueryStoreKeywordEqual CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlQueryStoreKeywordEqual(ref location);
            }

            protected override TSqlQueryStoreKeywordEqual CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlQueryStoreKeywordEqual(text);
            }

            public override Builder CreateBuilder(TSqlQueryStoreKeywordEqual node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlQueryStoreKeywordEqual>
        {
            public override long Key
            {
                get
                {
                    return TSqlQueryStoreKeywordEqual.uniqueKey;
                }
            }

            protected override void WriteChildren(TSqlQueryStoreKeywordEqual node, SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject: FirstKeyword, Equal,
                // SecondKeyword.
                ctx.Write(node.FirstKeyword);
                ctx.Write(node.Equal);
                ctx.Write(node.SecondKeyword);
            }

            protected override TSqlQueryStoreKeywordEqual CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them and casts each to its
                // member type. The __filler overload means MemberValidation is not run.
                return new TSqlQueryStoreKeywordEqual(
                    (SqlName)ctx.Read(),
                    (SqlOperator)ctx.Read(),
                    (TSqlQueryStoreKeyword)ctx.Read(),
                    __filler: 0
                );
            }
        }

        /// <summary>
        /// Mutable counterpart used to edit an existing node (origin) or to assemble a new one. It
        /// has no Equal member, so a node rebuilt from an origin keeps the origin's operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlQueryStoreKeywordEqual>
        {
            /// <summary>
            /// Holds either a value or a builder, set through SetFirstKeywordBuilder or obtained
            /// through GetFirstKeywordBuilder; BuildImpl reads it with GetValue.
            /// </summary>
            private Member<SqlName> firstKeyword;
            private TSqlQueryStoreKeyword secondKeyword;

            public Builder(TSqlQueryStoreKeywordEqual origin = default)
                : base(origin)
            {
                // Preloads the origin's members so that the getters show the current values before
                // any change is made.
                if (origin != null)
                {
                    this.firstKeyword.Value = origin.FirstKeyword;
                    this.secondKeyword = origin.SecondKeyword;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.QueryStoreKeywordEqual;
                }
            }

            public SqlName FirstKeyword
            {
                get { return firstKeyword.Value; }
                set
                {
                    // Null is rejected here even when an origin is being edited, unlike the
                    // SecondKeyword setter.
                    firstKeyword.SetValue(value ?? throw new System.ArgumentNullException("value", "FirstKeyword value can't be null."), this);
                }
            }

            public TBuilder GetFirstKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.firstKeyword);
            }

            public void SetFirstKeywordBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.firstKeyword.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetFirstKeywordSlot()
            {
                return CreateMemberProxy(this, b => ref b.firstKeyword);
            }

            public TSqlQueryStoreKeyword SecondKeyword
            {
                get { return secondKeyword; }
                set
                {
                    // Null is accepted only when an origin is being edited. It then reaches Copy
                    // as default, and the origin's SecondKeyword is kept.
                    if (Origin == null && value == null)
                        throw new System.ArgumentNullException("value", "SecondKeyword value can't be null.");
                    this.secondKeyword = value;
                    SetModified();
                }
            }

            protected override TSqlQueryStoreKeywordEqual BuildImpl()
            {
                // With an origin, members that are null at this point fall back to the origin's
                // values inside Copy.
                if (Origin != null)
                {
                    return Origin.Copy(
                        this.firstKeyword.GetValue(),
                        secondKeyword,
                        this.CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        // Without an origin, only the two keywords and the collected Comments are
                        // passed. Any ArgumentNullException raised here is rethrown as the
                        // builder's missing-member exception.
                        return TSqlEmit.Instance.QueryStoreKeywordEqual(
                            this.firstKeyword.GetValue(),
                            secondKeyword,
                            Comments
                        );
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
