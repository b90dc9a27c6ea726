/*
 * Models the ROLLBACK AFTER number [SECONDS] termination as an immutable AST node with three
 * required children and an optional SECONDS keyword. The validating constructors reject null
 * required children, while the optional keyword is carried as an Option that may be empty. The
 * serializer and the error-node factory use constructors that skip the check. Slots 0 to 3 and the
 * serialized children share one order, with the optional keyword last and handled through Option's
 * own serialize and read. Copy, Replace and the Builder all create nodes through TSqlEmit; the
 * Builder keeps only the number and a nullable SECONDS flag, which Copy turns back into the
 * optional keyword.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {
    public class TSqlRollbackAfterValue : TSqlCompound, ITSqlTermination {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Rollback;
        public readonly Miberia.AnsiSql.AST.SqlKeyword After;
        public readonly Miberia.AnsiSql.AST.SqlLiteral Number;
        /// <summary>
        /// An empty Option stands for the clause written without SECONDS.
        /// </summary>
        public readonly Option<TSqlKeyword> Seconds;
        public const string NodeName = "RollbackAfterValue";
        
        /// <summary>
        /// Only rollback, after and number are validated; seconds is passed through unchecked, so
        /// an empty Option is accepted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRollbackAfterValue(Miberia.AnsiSql.AST.SqlKeyword rollback, Miberia.AnsiSql.AST.SqlKeyword after, Miberia.AnsiSql.AST.SqlLiteral number, Option<TSqlKeyword> seconds) : this(MemberValidation(rollback, after, number) ? rollback : null, after, number, seconds, 0) {
        }

        /// <summary>
        /// Nulls are reported in the order Rollback, After, Number, so when both after and number
        /// are null the exception names "After".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword rollback, Miberia.AnsiSql.AST.SqlKeyword after, Miberia.AnsiSql.AST.SqlLiteral number) {
            string argName = rollback == null ? "Rollback" : after == null ? "After" : number == null ? "Number" : null;
            if (argName != null) {
                throw new System.ArgumentNullException(argName, "TSqlRollbackAfterValue must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only selects this unvalidated overload, which the serializer's
        /// CreateObject uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRollbackAfterValue(Miberia.AnsiSql.AST.SqlKeyword rollback, Miberia.AnsiSql.AST.SqlKeyword after, Miberia.AnsiSql.AST.SqlLiteral number, Option<TSqlKeyword> seconds, int __filler) : base(0) {
          this.Rollback = rollback;
          this.After = after;
          this.Number = number;
          this.Seconds = seconds;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlRollbackAfterValue(Miberia.AnsiSql.AST.SqlKeyword rollback, Miberia.AnsiSql.AST.SqlKeyword after, Miberia.AnsiSql.AST.SqlLiteral number, Option<TSqlKeyword> seconds, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(rollback, after, number) ? rollback : null, after, number, seconds) {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlRollbackAfterValue(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword rollback, Miberia.AnsiSql.AST.SqlKeyword after, Miberia.AnsiSql.AST.SqlLiteral number, Option<TSqlKeyword> seconds) : base(ref locationInfo, false) {
            this.Rollback = rollback;
            this.After = after;
            this.Number = number;
            this.Seconds = seconds;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlRollbackAfterValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlRollbackAfterValue(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text) {
        }

        /// <summary>
        /// Builds an error node with isError set to true and all four members left at their
        /// defaults; NodeFactory creates error nodes through this overload and the text overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlRollbackAfterValue(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlRollbackAfterValue(PlainAtom node) : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return TSqlConstants.RollbackAfterValue; }
        }

        /// <summary>
        /// Slot 3 is filled by the Option itself rather than by slot.Fill, which leaves it to the
        /// Option to handle an empty SECONDS; indices outside 0 to 3 throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.Rollback);
                case 1: return slot.Fill(this.After);
                case 2: return slot.Fill(this.Number);
                case 3: return this.Seconds.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlRollbackAfterValue, TSqlRollbackAfterValue.Builder> {

            protected override TSqlRollbackAfterValue CreateErrorNode(ref LocationInfo location) {
                return new TSqlRollbackAfterValue(ref location);
            }

            protected override TSqlRollbackAfterValue CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) {
                return new TSqlRollbackAfterValue(text);
            }

            public override TSqlRollbackAfterValue.Builder CreateBuilder(TSqlRollbackAfterValue node) {
                return new TSqlRollbackAfterValue.Builder(node);
            }
        }

        /// <summary>
        /// Serializer key that identifies this node type in serialized data; it has to stay
        /// distinct from other node types' keys and unchanged for stored data to read back.
        /// </summary>
        private const long uniqueKey = 639276723841996993L;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlRollbackAfterValue, TSqlRollbackAfterValue.Builder> Factory {
          get { return factory ?? (factory = new TSqlRollbackAfterValue.NodeFactory()); }
        }

        private static TSqlRollbackAfterValue.NodeFactory factory;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlRollbackAfterValue> {
            public override long Key {
                get { return TSqlRollbackAfterValue.uniqueKey; }
            }

            /// <summary>
            /// The required children are written directly and the optional keyword through
            /// Option.Serialize; CreateObject has to read them back in exactly this order, with
            /// Option&lt;TSqlKeyword&gt;.Read last.
            /// </summary>
            protected override void WriteChildren(TSqlRollbackAfterValue node, SerializerContext ctx) {
                ctx.Write(node.Rollback);
                ctx.Write(node.After);
                ctx.Write(node.Number);
                node.Seconds.Serialize(ctx);
            }

            protected override TSqlRollbackAfterValue CreateObject(SerializerContext ctx) {
                return
                    new TSqlRollbackAfterValue(
                        (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlLiteral)ctx.Read(), Option<TSqlKeyword>.Read(ctx),
                        0);
            }
        }

        /// <summary>
        /// Returns a copy of the current <see cref="TSqlRollbackAfterValue" /> node.
        /// </summary>
        /// <param name="number">The <see cref="SqlLiteral" /> used in ROLLBACK AFTER number [SECONDS].</param>
        /// <param name="seconds">The <see cref="Nullable&lt;bool&gt;" /> used in ROLLBACK AFTER number [SECONDS].</param>
        /// <param name="trackerTokenSource">The tracker token source to use in copy.</param>
        /// <returns>Returns the copy of the current <see cref="TSqlRollbackAfterValue" />.</returns>
        [ExcludeFromCodeCoverage]
        public TSqlRollbackAfterValue Copy(
            Miberia.AnsiSql.AST.SqlLiteral number = null,
            System.Nullable<bool> seconds = new bool?(),
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            // Rollback and After are always reused, and a null number keeps the current Number.
            // The nullable seconds has three cases: null keeps the current Seconds, true installs
            // Keyword.Seconds, and false yields an empty Option. For example, Copy(seconds: false)
            // on a node that ends in SECONDS produces one without it.
            var result = TSqlEmit.Instance.CreateRollbackAfterValue(
                this.Rollback,
                this.After,
                number == null ?
                    Number :
                    number,
                seconds.HasValue ?
                    seconds.Value ?
                      (Option<TSqlKeyword>)(TSqlKeyword)Keyword.Seconds :
                      (Option<TSqlKeyword>)Option.Empty :
                    Seconds);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Each child, the Option included, is mapped through the replacer context, and the
            // node is rebuilt from the results.
            return TSqlEmit.Instance.CreateRollbackAfterValue(
                ctx.Apply(Rollback),
                ctx.Apply(After),
                ctx.Apply(Number),
                ctx.Apply(Seconds));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlRollbackAfterValue> {
            /// <summary>
            /// With an origin, a null number or a null seconds here means the origin's value is
            /// kept when Copy runs.
            /// </summary>
            private Miberia.AnsiSql.AST.SqlLiteral number;
            private System.Nullable<bool> seconds;

            /// <summary>
            /// seconds is set only when the origin has the keyword, and then always to true, since
            /// HasValue is true inside that branch; an origin without it leaves seconds null, which
            /// Copy treats as keeping the empty Option.
            /// </summary>
            public Builder(TSqlRollbackAfterValue origin = null) : base(origin) {
                if (origin != null) {
                    this.number = origin.Number;
                    if (origin.Seconds.HasValue) {
                        this.seconds = new bool?(origin.Seconds.HasValue);
                    }
                }
            }

            public override int TypeId {
                get { return TSqlConstants.RollbackAfterValue; }
            }

            /// <summary>
            /// Gets and sets the <see cref="SqlLiteral" /> stored in the builder.
            /// </summary>
            /// <value>The current <see cref="SqlLiteral" /> in the builder.</value>
            public Miberia.AnsiSql.AST.SqlLiteral Number {
                get { return this.number; }
                set {
                    // Null is refused only when there is no origin, because with an origin a null
                    // number makes Copy keep the origin's Number.
                    if (this.Origin == null && value == null) {
                        throw new System.ArgumentNullException("value", "Number value can't be null.");
                    }
                    this.number = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Gets and sets the <see cref="Nullable&lt;bool&gt;" /> stored in the builder.
            /// </summary>
            /// <value>The current <see cref="Nullable&lt;bool&gt;" /> in the builder.</value>
            public System.Nullable<bool> Seconds {
                get { return this.seconds; }
                set {
                    // Any value is accepted, null included, and SetModified marks the builder as
                    // changed.
                    this.seconds = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, building is a Copy using the stored number and flag. Without one,
            /// TSqlEmit.RollbackAfterValue builds from the number, the flag and the comments, and
            /// any ArgumentNullException it throws is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override TSqlRollbackAfterValue BuildImpl() {
                if (this.Origin != null) {
                    return this.Origin.Copy(
                        this.number,
                        this.seconds,
                        this.CopyTrackerToken);
                }
                try {
                    return TSqlEmit.Instance.RollbackAfterValue(
                        this.number,
                        this.seconds,
                        this.Comments);
                } catch (ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
