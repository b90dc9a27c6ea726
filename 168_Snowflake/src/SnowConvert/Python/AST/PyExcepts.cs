/*
 * Groups the except clauses of a Python try statement with its optional else and finally parts
 * into one immutable node. Construction validates only that the clause sequence is not null, and
 * serialization round-trips the three children in slot order. The nested Builder keeps the clause
 * list as a plain sequence and creates a sequence builder only when one is requested. It builds
 * either by copying its origin or by emitting a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Specialization that represents the group of <see cref="PyExcept"/> for the <see cref="PyTry"/>
    /// </summary>
    public class PyExcepts : PyCompound
    {
        /// <summary>
        /// Excepts is required by MemberValidation, while Else and Finally are options that may
        /// hold no value.
        /// </summary>
        public readonly Sequence<PyExcept> Excepts;
        public readonly Option<PyElse> Else;
        public readonly Option<PyFinally> Finally;

        public const string NodeName = nameof(Excepts);

        private static ExceptsFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, so this serializer is told apart from PyExcept's, whose key
        /// differs.
        /// </summary>
        private const long uniqueKey = 638309936253359110L;

        public override string GetName()
        {
            // Uses only the first clause's name. With an empty sequence FirstOrDefault returns
            // null, and the result is null.
            return Excepts.FirstOrDefault()?.GetName();
        }

        [ExcludeFromCodeCoverage]
        internal PyExcepts(Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally)
            : this(MemberValidation(excepts) ? excepts : null, @else, @finally, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<PyExcept> excepts)
        {
            // Only the sequence reference is checked. An empty sequence passes, and null entries
            // inside it are not inspected.
            string missing = excepts is null ? nameof(Excepts) : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "PyExcepts must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Performs no checks. The serializer's CreateObject uses it, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyExcepts(Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally, int filler)
            : base(0)
        {
            Excepts = excepts;
            Else = @else;
            Finally = @finally;
        }

        [ExcludeFromCodeCoverage]
        internal PyExcepts(Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(excepts) ? excepts : null, @else, @finally)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExcepts(ref LocationInfo locationInfo, Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally)
            : base(ref locationInfo, false)
        {
            Excepts = excepts;
            Else = @else;
            Finally = @finally;
        }

        /// <summary>
        /// The error-node constructors leave Excepts, Else and Finally unassigned. ExceptsFactory
        /// uses the text and single-location overloads below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyExcepts(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyExcepts(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyExcepts(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExcepts(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.Excepts;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 holds the whole clause sequence, and slots 1 and 2 hold the options. The
            // three cases must agree with SlotCount.
            switch (index)
            {
                case 0:
                    return Excepts.Fill(ref slot);
                case 1:
                    return Else.Fill(ref slot);
                case 2:
                    return Finally.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyExcepts, Builder> Factory => factory ??= new ExceptsFactory();

        [ExcludeFromCodeCoverage]
        public PyExcepts Copy(Sequence<PyExcept> excepts = null, Option<PyElse>? @else = null, Option<PyFinally>? @finally = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current value. The option parameters are nullable so that
            // "keep" can be told apart from passing an option without a value.
            PyExcepts copy = PyEmit.Instance.CreateExcepts(excepts ?? Excepts, @else ?? Else, @finally ?? Finally);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through ctx.Apply before a new node is emitted, so replacements
            // anywhere in the group are picked up.
            return PyEmit.Instance.CreateExcepts(ctx.Apply<PyExcept>(Excepts), ctx.Apply<PyElse>(Else), ctx.Apply<PyFinally>(Finally));
        }

        [ExcludeFromCodeCoverage]
        private class ExceptsFactory : Factory<PyExcepts, Builder>
        {
            protected override PyExcepts CreateErrorNode(ref LocationInfo location)
            {
                return new PyExcepts(ref location);
            }

            protected override PyExcepts CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyExcepts(text);
            }

            public override Builder CreateBuilder(PyExcepts node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyExcepts>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyExcepts node, SerializerContext ctx)
            {
                // Written in slot order. CreateObject reads sequence, else and finally back in the
                // same order.
                node.Excepts.Serialize(ctx);
                node.Else.Serialize(ctx);
                node.Finally.Serialize(ctx);
            }

            protected override PyExcepts CreateObject(SerializerContext ctx)
            {
                // Reads through the non-validating overload, matching the write order above.
                return new PyExcepts(Sequence<PyExcept>.Read(ctx), Option<PyElse>.Read(ctx), Option<PyFinally>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyExcepts>
        {
            /// <summary>
            /// The clause list is stored as a plain sequence. The paired sequence builder stays
            /// null until ExceptsBuilder is first read, which seeds it from that sequence.
            /// </summary>
            private Sequence<PyExcept> excepts;
            private SequenceBuilder<PyExcept> exceptsBuilder;
            private BaseBuilder.Member<PyElse> @else;
            private BaseBuilder.Member<PyFinally> @finally;

            public Builder(PyExcepts origin = null)
                : base(origin)
            {
                // The sequence is taken as is, while Else and Finally are copied only when their
                // options hold a value, so otherwise they stay unset.
                if (origin is not null)
                {
                    excepts = origin.Excepts;
                    if (origin.Else.HasValue)
                    {
                        @else.Value = origin.Else.Value;
                    }
                    if (origin.Finally.HasValue)
                    {
                        @finally.Value = origin.Finally.Value;
                    }
                }
            }

            public override int TypeId => PyConstants.Excepts;

            /// <summary>
            /// Created lazily from the current sequence. After that, BuildImpl takes the list from
            /// this builder, not from the stored sequence.
            /// </summary>
            public SequenceBuilder<PyExcept> ExceptsBuilder => exceptsBuilder ??= CreateSequenceBuilder<PyExcept>(excepts);

            public Sequence<PyExcept> Excepts
            {
                get => excepts;
                // Replacing the sequence marks the builder modified and drops any sequence
                // builder, so earlier edits made through ExceptsBuilder are discarded. The next
                // read of ExceptsBuilder starts from the new value.
                set
                {
                    excepts = value;
                    SetModified();
                    exceptsBuilder = null;
                }
            }

            public PyElse Else
            {
                get => @else.Value;
                set => @else.SetValue(value, this);
            }

            public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyElse
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyElse, TNode, TBuilder>(factory, ref @else);
            }

            public PyElse.Builder GetElseBuilder()
            {
                // Shortcut that obtains an else builder through PyElse's own factory.
                // GetFinallyBuilder does the same for finally.
                return GetElseBuilder<PyElse, PyElse.Builder>(PyElse.Factory);
            }

            public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyElse
            {
                @else.SetBuilder((IAstBuilder<PyElse>)builder, this);
            }

            public MemberProxy<PyElse> GetElseSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, PyElse>(this, b => ref b.@else);
            }

            public PyFinally Finally
            {
                get => @finally.Value;
                set => @finally.SetValue(value, this);
            }

            public TBuilder GetFinallyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyFinally
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyFinally, TNode, TBuilder>(factory, ref @finally);
            }

            public PyFinally.Builder GetFinallyBuilder()
            {
                return GetFinallyBuilder<PyFinally, PyFinally.Builder>(PyFinally.Factory);
            }

            public void SetFinallyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyFinally
            {
                @finally.SetBuilder((IAstBuilder<PyFinally>)builder, this);
            }

            public MemberProxy<PyFinally> GetFinallySlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, PyFinally>(this, b => ref b.@finally);
            }

            protected override PyExcepts BuildImpl()
            {
                // The list comes from the sequence builder when one was created, otherwise from
                // the stored sequence. A child builder's output likewise takes precedence for Else
                // and Finally. With an Origin, Copy records the copy token.
                if (Origin is not null)
                {
                    return Origin.Copy(
                        ((BaseBuilder<Sequence<PyExcept>>)exceptsBuilder)?.Build() ?? excepts,
                        (Option<PyElse>)(((IBuilder<PyElse>)@else.Builder)?.Build() ?? @else.Value),
                        (Option<PyFinally>)(((IBuilder<PyFinally>)@finally.Builder)?.Build() ?? @finally.Value),
                        CopyTrackerToken);
                }
                try
                {
                    // Without an Origin, a new node is emitted, and the builder's Comments are not
                    // passed.
                    return PyEmit.Instance.Excepts(
                        ((BaseBuilder<Sequence<PyExcept>>)exceptsBuilder)?.Build() ?? excepts,
                        ((IBuilder<PyElse>)@else.Builder)?.Build() ?? @else.Value,
                        ((IBuilder<PyFinally>)@finally.Builder)?.Build() ?? @finally.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member reported while emitting, for example when Excepts was never
                    // set, is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
