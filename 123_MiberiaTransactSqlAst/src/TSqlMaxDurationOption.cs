/*
 * Models the T-SQL index option MAX_DURATION = time [MINUTES] as an immutable tree node. It holds
 * a keyword, an operator, a literal and an optional MINUTES keyword. The internal constructors
 * reject null required members before chaining to protected constructors that only assign fields,
 * while the remaining constructors build error nodes from a location, raw text or a plain atom.
 * GetSlot, Serializer and Replace all visit the children in one fixed order. Builder edits only
 * Time and Minutes and produces its result either by copying an origin node or by asking TSqlEmit
 * for a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// AST Node representing T-SQL MAX_DURATION option.
    /// Syntax: MAX_DURATION = time [ MINUTES ]
    /// </summary>
    public class TSqlMaxDurationOption : TSqlIndexOption
    {
        /// <summary>Memebr that represents Max_Duration.</summary>
        public readonly TSqlKeyword Max_Duration;

        /// <summary>Member that represents Equal.</summary>
        public readonly SqlOperator Equal;

        /// <summary>Member that represents Time.</summary>
        public readonly SqlLiteralExpr Time;

        /// <summary>Member that represents Minutes.</summary>
        public readonly Option<TSqlKeyword> Minutes;

        /// <summary>The name of the type of the ast the info belongs.</summary>
        public const string NodeName = "MaxDurationOption";
        /// <summary>An instance of a dedicated node factory.</summary>
        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, before any field is set; it
        /// either throws or returns true, so the ternary always passes max_Duration through and its
        /// null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlMaxDurationOption (TSqlKeyword max_Duration, SqlOperator equal, SqlLiteralExpr time, Option<TSqlKeyword> minutes) : this(MemberValidation(max_Duration, equal, time) ? max_Duration : null, equal, time, minutes, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword max_Duration, SqlOperator equal, SqlLiteralExpr time)
        {
            // Members are checked in declaration order and only the first null is named, so if
            // both equal and time are null the exception reports "Equal".
            var memberName = max_Duration == null ? "Max_Duration" : equal == null ? "Equal" : time == null ? "Time" : null;
            if(memberName != null) throw new ArgumentNullException(memberName, "TSqlMaxDurationOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only keeps this signature apart from the validating one. No null check or
        /// location is applied here, which lets the Serializer rebuild nodes exactly as they were
        /// written.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlMaxDurationOption(TSqlKeyword max_Duration, SqlOperator equal, SqlLiteralExpr time, Option<TSqlKeyword> minutes, int __filler) : base(0)
        {
            Max_Duration = max_Duration;
            Equal = equal;
            Time = time;
            Minutes = minutes;

        }

        /// <summary>
        /// Runs the same null check as the other internal constructor, but keeps the source
        /// location by forwarding it by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlMaxDurationOption(TSqlKeyword max_Duration, SqlOperator equal, SqlLiteralExpr time, Option<TSqlKeyword> minutes, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(max_Duration, equal, time) ? max_Duration : null, equal, time, minutes)
        {
        }

        /// <summary>
        /// The false argument marks the node as a normal, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlMaxDurationOption(ref LocationInfo locationInfo, TSqlKeyword max_Duration, SqlOperator equal, SqlLiteralExpr time, Option<TSqlKeyword> minutes) : base(ref locationInfo, false)
        {
            Max_Duration = max_Duration;
            Equal = equal;
            Time = time;
            Minutes = minutes;
        }

        /// <summary>
        /// Assigns no members, so every child field stays null whichever isError value a subclass
        /// passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlMaxDurationOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TSqlMaxDurationOption(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// The error nodes built here and from text keep all child fields null, so code that reads
        /// them must allow for that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlMaxDurationOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TSqlMaxDurationOption(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.MaxDurationOption;
        /// <summary>
        /// Index 0 to 3 map to the children in source order. Minutes fills through its Option,
        /// which lets an absent MINUTES keyword be handled there, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Max_Duration);
                case 1: return slot.Fill(Equal);
                case 2: return slot.Fill(Time);
                case 3: return Minutes.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlMaxDurationOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlMaxDurationOption, Builder>
        {
            protected override TSqlMaxDurationOption CreateErrorNode(ref LocationInfo location) => new TSqlMaxDurationOption(ref location);
            protected override TSqlMaxDurationOption CreateErrorNode(Sequence<PlainAtom> text) => new TSqlMaxDurationOption(text);

            public override Builder CreateBuilder(TSqlMaxDurationOption node) => new Builder(node);
        }

        /// <summary>
        /// Max_Duration and Equal are always reused. A null time keeps the current Time. A null
        /// minutes keeps the current Minutes, true sets the MINUTES keyword and false clears it, so
        /// Copy(minutes: false) on MAX_DURATION = 5 MINUTES gives MAX_DURATION = 5. The cast gives
        /// both ternary branches the type Option&lt;TSqlKeyword&gt;.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlMaxDurationOption Copy(SqlLiteralExpr time = null, bool? minutes = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateMaxDurationOption(Max_Duration, Equal, time ?? Time, minutes is bool ? (bool)minutes ? (Option<TSqlKeyword>)Keyword.Minutes : Option.Empty : Minutes);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with each child, including the optional one, passed through the
        /// replacer in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => 
            TSqlEmit.Instance.CreateMaxDurationOption(ctx.Apply(Max_Duration), ctx.Apply(Equal), ctx.Apply(Time), ctx.Apply(Minutes));

        [ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlMaxDurationOption>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order here must match the read order in CreateObject, or children would be
            /// cast to the wrong types.
            /// </summary>
            protected override void WriteChildren(TSqlMaxDurationOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Max_Duration);
                ctx.Write(node.Equal);
                ctx.Write(node.Time);
                node.Minutes.Serialize(ctx);
            }
            protected override TSqlMaxDurationOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
                new TSqlMaxDurationOption((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlLiteralExpr)ctx.Read(), Option<TSqlKeyword>.Read(ctx), 0);
        }

        private const long uniqueKey = 639276723842182198L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlMaxDurationOption>
        {
            /// <summary>
            /// Time is always taken from the origin. minutes becomes true only when the origin has
            /// MINUTES, otherwise it stays null, which Copy treats as keeping the origin's empty
            /// value.
            /// </summary>
            public Builder(TSqlMaxDurationOption origin = null) : base(origin)
            {
                if(origin != null) { _time.Value = origin.Time; if(origin.Minutes.HasValue) { minutes = origin.Minutes.HasValue; } }
            }
            public override int TypeId => TSqlConstants.MaxDurationOption;

            Member<SqlLiteralExpr> _time;
            public SqlLiteralExpr Time
            {
                get => _time.Value;
                set => _time.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Time value can't be null."), this);
            }
            public TBuilder GetTimeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref _time);
            public void SetTimeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr => _time.SetBuilder(builder, this);
            public MemberProxy<SqlLiteralExpr> GetTimeSlot() => CreateMemberProxy(this, member => ref member._time);
            /// <summary>
            /// This is a three-state value: null means not specified, true means include MINUTES
            /// and false means omit it.
            /// </summary>
            bool? minutes;
            public bool? Minutes
            {
                get => minutes;
                set
                {
                    minutes = value;
                    SetModified();
                }
            }
            /// <summary>
            /// With an origin, the build goes through Copy, which keeps the origin's keyword and
            /// operator. Without one, a new node is emitted with the builder's comments, and a
            /// missing Time surfaces as an ArgumentNullException that is rethrown as a
            /// missing-member error.
            /// </summary>
            protected override TSqlMaxDurationOption BuildImpl()
            {
                if (Origin != null) return Origin.Copy(_time.GetValue(), minutes, CopyTrackerToken);
                try { return TSqlEmit.Instance.MaxDurationOption(_time.GetValue(), minutes, Comments); } catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
