/*
 * Represents a DB2 continue-handler clause as a syntax node with readonly fields: three required
 * keywords, a comma-separated list of condition values and an optional WITHIN keyword. Nodes come
 * from validating constructors, from error constructors that hold only a location or raw text,
 * from the serializer, or from the nested Builder. The Builder turns edits of the list and the
 * WITHIN flag into a call to Copy or to Db2Emit. Copy and Replace build a new node through
 * Db2Emit.Instance instead of changing fields. GetSlot exposes the five members in a fixed order,
 * and the serializer writes them in that same order.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;

namespace Miberia.DB2.Sql.Ast {
    public class Db2ContinueHandler : Db2Compound {
        public readonly SqlKeyword Return;
        public readonly SqlKeyword Data;
        public readonly SqlKeyword Until;
        /// <summary>
        /// Required: the validating constructors reject a null list. Within is passed through
        /// without any check.
        /// </summary>
        public readonly Sequence<Db2SpecificContinueValue, SqlComma> ConditionValue;
        public readonly Option<SqlKeyword> Within;
        public const string NodeName = "ContinueHandler";
        internal Db2ContinueHandler(SqlKeyword @return, SqlKeyword data, SqlKeyword until, Sequence<Db2SpecificContinueValue, SqlComma> conditionValue, Option<SqlKeyword> within)
            : this((MemberValidation(@return, data, until, conditionValue)) ? @return : null, data, until, conditionValue, within, 0) {
        }
        /// <summary>
        /// Only the first null member is reported, checked in the order Return, Data, Until,
        /// ConditionValue. For example, when both Data and Until are null, the exception names
        /// Data.
        /// </summary>
        static bool MemberValidation(SqlKeyword @return, SqlKeyword data, SqlKeyword until, Sequence<Db2SpecificContinueValue, SqlComma> conditionValue) {
            string nullArg = @return is null ? nameof(Return) : data is null ? nameof(Data) : until is null ? nameof(Until) : conditionValue is null ? nameof(ConditionValue) : null;
            if((nullArg) != null) {
                throw new ArgumentNullException(nullArg, "Db2ContinueHandler must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns the members without validation. The int parameter only tells this overload apart
        /// from the others, and Serializer.CreateObject calls it with 0.
        /// </summary>
        protected Db2ContinueHandler(SqlKeyword @return, SqlKeyword data, SqlKeyword until, Sequence<Db2SpecificContinueValue, SqlComma> conditionValue, Option<SqlKeyword> within, int __filler)
            : base(0) {
            Return = @return;
            Data = data;
            Until = until;
            ConditionValue = conditionValue;
            Within = within;
        }
        /// <summary>
        /// Runs the same validation as above, then records the source location through the base
        /// class with the error flag off.
        /// </summary>
        internal Db2ContinueHandler(SqlKeyword @return, SqlKeyword data, SqlKeyword until, Sequence<Db2SpecificContinueValue, SqlComma> conditionValue, Option<SqlKeyword> within, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(@return, data, until, conditionValue)) ? @return : null, data, until, conditionValue, within) {
        }
        protected Db2ContinueHandler(ref LocationInfo locationInfo, SqlKeyword @return, SqlKeyword data, SqlKeyword until, Sequence<Db2SpecificContinueValue, SqlComma> conditionValue, Option<SqlKeyword> within)
            : base(ref locationInfo, false) {
            Return = @return;
            Data = data;
            Until = until;
            ConditionValue = conditionValue;
            Within = within;
        }
        /// <summary>
        /// The error-node constructors leave every member field null. The one taking only a
        /// location marks the node as an error, and NodeFactory uses it and the raw-text overload
        /// in its CreateErrorNode methods.
        /// </summary>
        protected Db2ContinueHandler(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }
        protected internal Db2ContinueHandler(Sequence<PlainAtom> text)
            : base(text) {
        }
        protected internal Db2ContinueHandler(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }
        protected Db2ContinueHandler(PlainAtom node)
            : base(node) {
        }
        protected override int AstType { get { return Db2Constants.ContinueHandler; } }
        /// <summary>
        /// Indices 0 to 4 must match SlotCount and the write order in Serializer. Any other index
        /// throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0:
                    return slot.Fill(Return);
                case 1:
                    return slot.Fill(Data);
                case 2:
                    return slot.Fill(Until);
                case 3:
                    return ConditionValue.Fill(ref slot);
                case 4:
                    return Within.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount { get { return 5; } }
        /// <summary>
        /// Created on the first access to Factory and cached for later calls.
        /// </summary>
        static Factory<Db2ContinueHandler, Builder> factory;
        public static Factory<Db2ContinueHandler, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// A null argument keeps the current value. For within, true inserts the WITHIN keyword,
        /// false clears it to Option.Empty, and null keeps Within; for example, Copy(within: false)
        /// on a node that has WITHIN returns a node without it. Return, Data and Until are always
        /// reused, and TrackCopy links the new node to this one.
        /// </summary>
        public Db2ContinueHandler Copy(Sequence<Db2SpecificContinueValue, SqlComma> conditionValue = null, bool? within = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            Db2ContinueHandler replacement = Db2Emit.Instance.CreateContinueHandler(Return, Data, Until, conditionValue ?? ConditionValue, within.HasValue ? (within.Value ? ((Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Within) : Option.Empty) : Within);
            TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }
        /// <summary>
        /// Each child passes through ctx.Apply and the node is rebuilt through Db2Emit, so this
        /// node stays as it was.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) {
            return Db2Emit.Instance.CreateContinueHandler(ctx.Apply(Return), ctx.Apply(Data), ctx.Apply(Until), ctx.Apply(ConditionValue), ctx.Apply(Within));
        }
        class NodeFactory : Factory<Db2ContinueHandler, Builder> {
            protected override Db2ContinueHandler CreateErrorNode(ref LocationInfo location) {
                return new Db2ContinueHandler(ref location);
            }
            protected override Db2ContinueHandler CreateErrorNode(Sequence<PlainAtom> text) {
                return new Db2ContinueHandler(text);
            }
            public override Builder CreateBuilder(Db2ContinueHandler node) {
                return new Builder(node);
            }
        }
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2ContinueHandler> {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Children are written in slot order, and CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(Db2ContinueHandler node, SerializerContext ctx) {
                ctx.Write(node.Return);
                ctx.Write(node.Data);
                ctx.Write(node.Until);
                node.ConditionValue.Serialize(ctx);
                node.Within.Serialize(ctx);
            }
            /// <summary>
            /// Uses the filler constructor, so deserialized members are not null-checked here.
            /// </summary>
            protected override Db2ContinueHandler CreateObject(SerializerContext ctx) {
                return new Db2ContinueHandler((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<Db2SpecificContinueValue, SqlComma>.Read(ctx), Option<SqlKeyword>.Read(ctx), 0);
            }
        }
        public class Builder : CompoundBuilder<Db2ContinueHandler> {
            Sequence<Db2SpecificContinueValue, SqlComma> conditionValue;
            SequenceBuilder<Db2SpecificContinueValue, SqlComma> conditionValueBuilder;
            /// <summary>
            /// Null means untouched. The constructor sets it to true only when the origin's Within
            /// has a value; otherwise it stays null, and Copy then keeps the origin's Within.
            /// </summary>
            bool? within;
            public Builder(Db2ContinueHandler origin = null)
                : base(origin) {
                if(origin is object) {
                    this.conditionValue = origin.ConditionValue;
                    if(origin.Within.HasValue) {
                        this.within = true;
                    }
                }
            }
            public override int TypeId => Db2Constants.ContinueHandler;
            /// <summary>
            /// Built from the current list on first access. When it exists, its Build result takes
            /// precedence over conditionValue in BuildImpl.
            /// </summary>
            public SequenceBuilder<Db2SpecificContinueValue, SqlComma> ConditionValueBuilder => conditionValueBuilder ?? (conditionValueBuilder = CreateSequenceBuilder(conditionValue));
            public Sequence<Db2SpecificContinueValue, SqlComma> ConditionValue {
                get {
                    return conditionValue;
                }
                // Dropping the cached sequence builder keeps BuildImpl from using edits that were
                // made before this assignment.
                set {
                    conditionValue = value;
                    SetModified();
                    conditionValueBuilder = null;
                }
            }
            public bool? Within {
                get {
                    return within;
                }
                set {
                    within = value;
                    SetModified();
                }
            }
            /// <summary>
            /// With an origin, the edits go through Copy so the result is tracked against that
            /// origin. Otherwise a new node is emitted with the builder's comments, and a
            /// null-member failure is rethrown as a missing-member exception.
            /// </summary>
            protected override Db2ContinueHandler BuildImpl() {
                if(Origin is object) {
                    return Origin.Copy(conditionValueBuilder?.Build() ?? conditionValue, within, CopyTrackerToken);
                }
                try {
                    return Db2Emit.Instance.ContinueHandler(conditionValueBuilder?.Build() ?? conditionValue, within, Comments);
                } catch(ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        const long uniqueKey = 639276723740333961L;
    }
}
