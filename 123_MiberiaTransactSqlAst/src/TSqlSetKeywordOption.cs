/*
 * Defines a syntax-tree node that holds one required SqlName child and can be used as an option
 * spec. The public-facing constructors validate that child first and then hand off to protected
 * constructors that store it. The error-node constructors leave it unset. GetSlot and SlotCount
 * expose the child for traversal, while Copy and Replace produce new nodes through
 * TSqlEmit.Instance. The nested Serializer stores the child under uniqueKey. The nested Builder
 * gathers a value or a child builder, then either copies its origin node or emits a fresh node.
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
    public class TSqlSetKeywordOption : TSqlCompound, ITSqlOptionSpec
    {
        /// <summary>
        /// Hides the base NodeName with this node's own name.
        /// </summary>
        public new const string NodeName = "SetKeywordOption";

        public SqlName KeywordValue;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null keywordValue throws
        /// before the base constructor runs. Because validation either returns true or throws, the
        /// conditional always passes keywordValue through, and the 0 selects the protected
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TSqlSetKeywordOption(SqlName keywordValue) 
            : this(MemberValidation(keywordValue) ? keywordValue : null, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlName keywordValue)
        {
            // Yields the name of the null member, or null when the member is present; that name
            // becomes the exception's parameter name.
            var memberNullArgumentName = 
                keywordValue == null ? "KeywordValue" : 
                null;
            if (memberNullArgumentName != null)
            {
                throw new ArgumentNullException(memberNullArgumentName, "TSqlSetKeywordOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only separates this signature from the validating one; no null check
        /// happens here, so the serializer's CreateObject stores whatever it reads.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TSqlSetKeywordOption(SqlName keywordValue, int __filler)
            : base(0)
        {
            this.KeywordValue = keywordValue;
        }

        [ExcludeFromCodeCoverage()]
        internal TSqlSetKeywordOption(SqlName keywordValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keywordValue) ? keywordValue : null)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected TSqlSetKeywordOption(ref LocationInfo locationInfo, SqlName keywordValue)
            : base(ref locationInfo, false)
        {
            this.KeywordValue = keywordValue;
        }

        /// <summary>
        /// This constructor and the ones below build error nodes, whose KeywordValue stays null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TSqlSetKeywordOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }


        [ExcludeFromCodeCoverage()]
        protected internal TSqlSetKeywordOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal TSqlSetKeywordOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected TSqlSetKeywordOption(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as the Serializer's Key so that serialized data can be matched back to this
        /// node type.
        /// </summary>
        private const long uniqueKey = 639276723841981133;

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TSqlSetKeywordOption, Builder>
        {
            protected override TSqlSetKeywordOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSetKeywordOption(ref location);
            }

            protected override TSqlSetKeywordOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSetKeywordOption(text);
            }

            public override Builder CreateBuilder(TSqlSetKeywordOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.SetKeywordOption;
            }
        }

        /// <summary>
        /// Only index 0 is valid, which matches SlotCount returning 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(KeywordValue);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public static Factory<TSqlSetKeywordOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null keywordValue keeps the current value, so Copy cannot clear the member. TrackCopy
        /// then relates the new node to this one through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TSqlSetKeywordOption Copy(SqlName keywordValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TSqlEmit.Instance.CreateSetKeywordOption(keywordValue != null ? keywordValue : this.KeywordValue);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Applies the replacer context to the single child and emits a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateSetKeywordOption(ctx.Apply<SqlName>(this.KeywordValue));
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlSetKeywordOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// WriteChildren and CreateObject must read and write children in the same order, and
            /// here there is only one.
            /// </summary>
            protected override void WriteChildren(TSqlSetKeywordOption node, SerializerContext ctx)
            {
                ctx.Write(node.KeywordValue);
            }

            protected override TSqlSetKeywordOption CreateObject(SerializerContext ctx)
            {
                return new TSqlSetKeywordOption((SqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TSqlSetKeywordOption>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's child so that unchanged members
            /// carry over.
            /// </summary>
            public Builder(TSqlSetKeywordOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    keywordValue.Value = origin.KeywordValue;
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.SetKeywordOption; }
            }

            private Member<SqlName> keywordValue;
            public SqlName KeywordValue
            {
                get
                {
                    return this.keywordValue.Value;
                }
                set
                {
                    // The throw expression rejects null before the member is stored, and passing
                    // this lets the member notify the builder.
                    this.keywordValue.SetValue(value ?? throw new ArgumentNullException("value", "KeywordValue value can't be null."), this);
                }
            }
            /// <summary>
            /// Hands out a child builder tied to the keywordValue member by ref, so changes made
            /// through it land in this builder.
            /// </summary>
            public TBuilder GetKeywordValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlName
            {
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.keywordValue);
            }
            public void SetKeywordValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.keywordValue.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetKeywordValueSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, m => ref m.keywordValue);
            }

            /// <summary>
            /// With an origin, the node is built by Copy, so a null from GetValue falls back to the
            /// origin's value. Without an origin, the emitter creates the node and any
            /// ArgumentNullException from a missing member is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override TSqlSetKeywordOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.keywordValue.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlEmit.Instance.SetKeywordOption(this.keywordValue.GetValue());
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
