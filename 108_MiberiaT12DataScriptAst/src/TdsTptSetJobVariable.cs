/*
 * Defines a syntax node made of five parts: a keyword, a single-access job variable, an operator,
 * a literal value and a closing punctuator. The internal constructors check every member for null
 * before handing off to protected constructors that store them, while the error constructors store
 * only a location or raw text. GetSlot and SlotCount expose the five children in a fixed order,
 * which the nested Serializer also uses for writing and reading. Copy and Replace rebuild the node
 * through TdsEmit. Builder tracks only JobVariable and Value through Member fields, so the
 * keyword, operator and punctuator come either from an origin node or from TdsEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTptSetJobVariable : TdsCompound, ITptAst
    {
        public readonly TdsKeyword Set;
        public readonly TdsSingleAccess JobVariable;
        public readonly TdsOperator Equals;
        public readonly TdsLiteralExpr Value;
        public readonly TdsPunctuator Semicolon;

        public const string NodeName = "TptSetJobVariable";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key so that serialized data can be matched to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723739272786L;

        #region Constructors
        /// <summary>
        /// MemberValidation returns true or throws, so the node always receives set itself. The
        /// call sits in the initializer so that the check runs before the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptSetJobVariable(TdsKeyword set, TdsSingleAccess jobVariable, TdsOperator equals, TdsLiteralExpr value, TdsPunctuator semicolon)
            : this(MemberValidation(set, jobVariable, equals, value, semicolon) ? set : default(TdsKeyword), jobVariable, equals, value, semicolon, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword set, TdsSingleAccess jobVariable, TdsOperator equals, TdsLiteralExpr value, TdsPunctuator semicolon)
        {
            // Reports only the first null member in declaration order. For example, with equals
            // and semicolon both null, the exception's parameter name is "Equals".
            var _memberValidationName =   set is null ? "Set"
                                        : jobVariable is null ? "JobVariable"
                                        : equals is null ? "Equals"
                                        : value is null ? "Value"
                                        : semicolon is null ? "Semicolon"
                                        :  default(string);
            if (_memberValidationName != null)
            {
                throw new ArgumentNullException(_memberValidationName, "TdsTptSetJobVariable must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the members without checking them. The unused int parameter only separates this
        /// overload from the validating one; Serializer.CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptSetJobVariable(TdsKeyword set, TdsSingleAccess jobVariable, TdsOperator equals, TdsLiteralExpr value, TdsPunctuator semicolon, int __filler)
            : base(0)
        {
            this.Set = set;
            this.JobVariable = jobVariable;
            this.Equals = equals;
            this.Value = value;
            this.Semicolon = semicolon;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptSetJobVariable(TdsKeyword set, TdsSingleAccess jobVariable, TdsOperator equals, TdsLiteralExpr value, TdsPunctuator semicolon, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(set, jobVariable, equals, value, semicolon) ? set : default(TdsKeyword), jobVariable, equals, value, semicolon)
        {
        }

        /// <summary>
        /// Unchecked store that also records the location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptSetJobVariable(ref LocationInfo locationInfo, TdsKeyword set, TdsSingleAccess jobVariable, TdsOperator equals, TdsLiteralExpr value, TdsPunctuator semicolon)
            : base(ref locationInfo, false)
        {
            this.Set = set;
            this.JobVariable = jobVariable;
            this.Equals = equals;
            this.Value = value;
            this.Semicolon = semicolon;
        }

        /// <summary>
        /// All five members stay null; the caller decides the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptSetJobVariable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text, created by NodeFactory, with no members set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptSetJobVariable(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location with isError set to true, created by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptSetJobVariable(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Node wrapping a single plain atom, with all members left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptSetJobVariable(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.TptSetJobVariable;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots 0 to 4 follow the declaration order, which SlotCount and the Serializer rely
            // on.
            switch (index)
            {
                case 0: return slot.Fill(Set);
                case 1: return slot.Fill(JobVariable);
                case 2: return slot.Fill(Equals);
                case 3: return slot.Fill(Value);
                case 4: return slot.Fill(Semicolon);
                // Any index outside 0 to 4 throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptSetJobVariable, Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public TdsTptSetJobVariable Copy(TdsSingleAccess jobVariable = null, TdsLiteralExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing null for jobVariable or value keeps the current child, so Copy cannot clear
            // a member. Set, Equals and Semicolon are always reused.
            var _copy = TdsEmit.Instance.CreateTptSetJobVariable(Set, jobVariable ?? JobVariable, Equals, value ?? Value, Semicolon);
            TrackCopy(_copy, trackerTokenSource);
            return _copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All five children pass through the replacer, each with its own declared type, before
            // a new node is emitted.
            return TdsEmit.Instance.CreateTptSetJobVariable(ctx.Apply<TdsKeyword>(Set), ctx.Apply<TdsSingleAccess>(JobVariable), ctx.Apply<TdsOperator>(Equals), ctx.Apply<TdsLiteralExpr>(Value), ctx.Apply<TdsPunctuator>(Semicolon));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptSetJobVariable, Builder>
        {
            protected override TdsTptSetJobVariable CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptSetJobVariable(ref location);
            }

            protected override TdsTptSetJobVariable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptSetJobVariable(text);
            }

            public override Builder CreateBuilder(TdsTptSetJobVariable node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition find this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptSetJobVariable>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The order Set, JobVariable, Equals, Value, Semicolon must match the reads in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(TdsTptSetJobVariable node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.JobVariable);
                ctx.Write(node.Equals);
                ctx.Write(node.Value);
                ctx.Write(node.Semicolon);
            }

            protected override TdsTptSetJobVariable CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the five reads follow the write order.
                // The casts throw if the stream holds a different node type at a position, and the
                // unchecked constructor skips null validation.
                return new TdsTptSetJobVariable((TdsKeyword)ctx.Read(), (TdsSingleAccess)ctx.Read(), (TdsOperator)ctx.Read(), (TdsLiteralExpr)ctx.Read(), (TdsPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptSetJobVariable>
        {
            /// <summary>
            /// Wraps the job variable and may hold either a finished node or a nested builder for
            /// it.
            /// </summary>
            private Member<TdsSingleAccess> jobVariable;
            /// <summary>
            /// Same as jobVariable, but for the literal value.
            /// </summary>
            private Member<TdsLiteralExpr> value;

            public Builder(TdsTptSetJobVariable origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Starts from the origin's children, so a builder made from an existing node
                    // already has both members filled.
                    this.jobVariable.Value = origin.JobVariable;
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdsConstants.TptSetJobVariable;
                }
            }

            public TdsSingleAccess JobVariable
            {
                get
                {
                    return jobVariable.Value;
                }
                set
                {
                    // Null is rejected whether or not there is an origin. Passing the builder
                    // itself to SetValue ties the change to this builder.
                    this.jobVariable.SetValue(value ?? throw new System.ArgumentNullException("value", "JobVariable value can't be null."), this);
                }
            }
            public TBuilder GetJobVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsSingleAccess
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the job variable, made by the given factory, and
                // keeps it in the member so that BuildImpl uses it.
                return GetBuilder(factory, ref jobVariable);
            }

            public void SetJobVariableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsSingleAccess
            {
                // Replaces the job variable with a nested builder whose node type must derive from
                // TdsSingleAccess.
                this.jobVariable.SetBuilder(builder, this);
            }

            public MemberProxy<TdsSingleAccess> GetJobVariableSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes this builder's own member instead of a copy.
                return CreateMemberProxy<Builder, TdsSingleAccess>(this, static builder => ref builder.jobVariable);
            }
            public TdsLiteralExpr Value
            {
                get
                {
                    return value.Value;
                }
                set
                {
                    // The parameter name shadows the field, which is why the field is reached
                    // through this.value.
                    this.value.SetValue(value ?? throw new System.ArgumentNullException("value", "Value value can't be null."), this);
                }
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsLiteralExpr
            {
                this.value.SetBuilder(builder, this);
            }

            public MemberProxy<TdsLiteralExpr> GetValueSlot()
            {
                // Gives a proxy bound by reference to the value field of this builder.
                return CreateMemberProxy<Builder, TdsLiteralExpr>(this, static builder => ref builder.value);
            }
            protected override TdsTptSetJobVariable BuildImpl()
            {
                if (Origin != null)
                {
                    var _origin = Origin;
                    // Both members are read through GetValue and passed to Copy, so a null result
                    // there keeps the origin's child.
                    return _origin.Copy(jobVariable: jobVariable.GetValue(), value: value.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the job variable, the value and Comments are passed
                    // to TdsEmit.
                    return TdsEmit.Instance.TptSetJobVariable(jobVariable.GetValue(), value.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member reported by TdsEmit is turned into the framework's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
