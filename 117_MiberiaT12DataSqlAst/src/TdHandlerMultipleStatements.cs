/*
 * An AST node for a handler body made of a required sequence of statements. The sequence can sit
 * between an optional Begin keyword and an optional End_ keyword. Validation covers only the
 * sequence; both keywords may be empty. Slots, serialization and Replace all use the order Begin,
 * HandlerStatements, End_. Copy and the builder stand for each keyword as a bool?: null keeps the
 * current value, true puts in the keyword and false empties it. The builder holds the statements
 * either as a finished sequence or as a lazily created SequenceBuilder, and the SequenceBuilder
 * wins when both exist.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    using Sys = global::System;
    using Tools = Zenletia.Common.Tools;
    using Serialization = Zenletia.Common.Serialization;

    public class TdHandlerMultipleStatements : TdConditionHandlerStatement
    {
        public const string NodeName = "HandlerMultipleStatements";

        public readonly Option<SqlKeyword> Begin;

        public readonly Sequence<ISqlStatement> HandlerStatements;

        public readonly Option<SqlKeyword> End_;

        private static NodeFactory factory;

        private const long uniqueKey = 639276723623455570L;

        /// <summary>
        /// Only the statement sequence may not be null; the keyword options are not checked.
        /// </summary>
        private static bool MemberValidation(Sequence<ISqlStatement> handlerStatements)
        {
            string text = null;
            if (handlerStatements == null)
            {
                text = "HandlerStatements";
            }

            if (text != null)
            {
                throw new Sys::ArgumentNullException(text, "TdHandlerMultipleStatements must not contain null members.");
            }

            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdHandlerMultipleStatements(Option<SqlKeyword> begin, Sequence<ISqlStatement> handlerStatements, Option<SqlKeyword> end_) : this(MemberValidation(handlerStatements) ? begin : default, handlerStatements, end_, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdHandlerMultipleStatements(Option<SqlKeyword> begin, Sequence<ISqlStatement> handlerStatements, Option<SqlKeyword> end_, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(handlerStatements) ? begin : default, handlerStatements, end_) { }

        /// <summary>
        /// Stores the members without checks; the serializer uses this overload.
        /// </summary>
        protected TdHandlerMultipleStatements(Option<SqlKeyword> begin, Sequence<ISqlStatement> handlerStatements, Option<SqlKeyword> end_, int __filler)
            : base(0)
        {
            Begin = begin;
            HandlerStatements = handlerStatements;
            End_ = end_;
        }

        protected TdHandlerMultipleStatements(ref LocationInfo locationInfo, Option<SqlKeyword> begin, Sequence<ISqlStatement> handlerStatements, Option<SqlKeyword> end_)
            : base(ref locationInfo, isError: false)
        {
            Begin = begin;
            HandlerStatements = handlerStatements;
            End_ = end_;
        }

        /// <summary>
        /// The error and text constructors below leave all three members at their defaults, so
        /// HandlerStatements is null.
        /// </summary>
        protected TdHandlerMultipleStatements(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal TdHandlerMultipleStatements(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        protected internal TdHandlerMultipleStatements(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        protected TdHandlerMultipleStatements(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType => TdConstants.HandlerMultipleStatements;

        /// <summary>
        /// Index 0 is Begin, index 1 the statements and index 2 End_, matching SlotCount 3 and the
        /// serializer's order.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => Begin.Fill(ref slot), 
                1 => HandlerStatements.Fill(ref slot), 
                2 => End_.Fill(ref slot), 
                _ => throw new Sys::ArgumentException("Index out of bounds"), 
            };
        }

        protected override int SlotCount => 3;
        public static Factory<TdHandlerMultipleStatements, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// For example, Copy(begin: false) returns a node with an empty Begin and the same
        /// statements and End_. Copy(end_: true) sets End_ to the End_ keyword whether or not it
        /// was present. A null sequence keeps the current statements.
        /// </summary>
        public TdHandlerMultipleStatements Copy(bool? begin = default(bool?), Sequence<ISqlStatement> handlerStatements = null, bool? end_ = default(bool?), Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateHandlerMultipleStatements(begin.HasValue ? (begin.Value ? ((Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Begin) : Option.Empty) : Begin, handlerStatements ?? HandlerStatements, end_.HasValue ? (end_.Value ? ((Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.End_) : Option.Empty) : End_);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Runs the replacer over all three members and rebuilds the node.
        /// </summary>
        protected override Compound Replace(Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateHandlerMultipleStatements(ctx.Apply(Begin), ctx.Apply(HandlerStatements), ctx.Apply(End_));
        }

        private class NodeFactory : Factory<TdHandlerMultipleStatements, Builder>
        {
            protected override TdHandlerMultipleStatements CreateErrorNode(ref LocationInfo location)
            {
                return new TdHandlerMultipleStatements(ref location);
            }

            protected override TdHandlerMultipleStatements CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdHandlerMultipleStatements(text);
            }

            public override Builder CreateBuilder(TdHandlerMultipleStatements node)
            {
                return new Builder(node);
            }
        }

        [System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdHandlerMultipleStatements>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdHandlerMultipleStatements node, Serialization.SerializerContext ctx)
            {
                // Writes Begin, then the statements, then End_; CreateObject must read them back
                // in this order.
                node.Begin.Serialize(ctx);
                node.HandlerStatements.Serialize(ctx);
                node.End_.Serialize(ctx);
            }

            protected override TdHandlerMultipleStatements CreateObject(Serialization.SerializerContext ctx)
            {
                // Reads the three members in write order and bypasses validation through the
                // filler constructor.
                return new TdHandlerMultipleStatements(Option<SqlKeyword>.Read(ctx), Sequence<ISqlStatement>.Read(ctx), Option<SqlKeyword>.Read(ctx), 0);
            }
        }

        public class Builder : CompoundBuilder<TdHandlerMultipleStatements>
        {
            /// <summary>
            /// Null leaves the keyword to Copy (keep the origin's value) or to TdEmit when there is
            /// no origin.
            /// </summary>
            private bool? begin;

            private Sequence<ISqlStatement> handlerStatements;

            private SequenceBuilder<ISqlStatement> handlerStatementsBuilder;

            private bool? end_;

            public Builder(TdHandlerMultipleStatements origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Inside this branch HasValue is always true, so begin becomes true. When the
                    // origin has no Begin, begin stays null, which Copy also treats as "keep",
                    // leaving it empty.
                    if (origin.Begin.HasValue)
                    {
                        begin = origin.Begin.HasValue;
                    }

                    // The origin's sequence is kept as is; no SequenceBuilder exists until
                    // HandlerStatementsBuilder is read.
                    handlerStatements = origin.HandlerStatements;
                    if (origin.End_.HasValue)
                    {
                        end_ = origin.End_.HasValue;
                    }
                }
            }

            public override int TypeId => TdConstants.HandlerMultipleStatements;

            public bool? Begin
            {
                get
                {
                    return begin;
                }
                set
                {
                    begin = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Created on first access from the current handlerStatements; from then on BuildImpl
            /// builds the statements from it and ignores handlerStatements.
            /// </summary>
            public SequenceBuilder<ISqlStatement> HandlerStatementsBuilder => handlerStatementsBuilder ?? (handlerStatementsBuilder = CreateSequenceBuilder(handlerStatements));

			public Sequence<ISqlStatement> HandlerStatements
            {
                get
                {
                    return handlerStatements;
                }
                set
                {
                    handlerStatements = value;
                    SetModified();
                    // Drops any SequenceBuilder so that the assigned sequence is not shadowed by
                    // one built from the old value.
                    handlerStatementsBuilder = null;
                }
            }

            public bool? End_
            {
                get
                {
                    return end_;
                }
                set
                {
                    end_ = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, it copies that node, so a null Begin or End_ keeps the origin's
            /// keyword. Without one, TdEmit creates the node, and a missing statement sequence
            /// surfaces as the missing-member exception.
            /// </summary>
            protected override TdHandlerMultipleStatements BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(begin, handlerStatementsBuilder?.Build() ?? handlerStatements, end_, CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.HandlerMultipleStatements(begin, handlerStatementsBuilder?.Build() ?? handlerStatements, end_, Comments);
                }
                catch (Sys::ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
