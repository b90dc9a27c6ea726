/*
 * Defines a syntax-tree node with the inherited Set keyword, a Deadlock_Priority keyword and a
 * Priority that holds either an expression or a low/normal/high keyword. The public constructors
 * check all members for null before delegating to protected constructors that assign the readonly
 * fields; the error-node constructors leave them unset. The Priority alternative is carried as a
 * Choice value that fills its own slot, serializes itself and is read back through Choice.Read.
 * Copy, Replace and Builder create new nodes through TSqlEmit.Instance. The Builder keeps the
 * chosen alternative and can also hand out a lazily created ChoiceBuilder whose result takes over
 * at build time.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {
    /// <summary>
    /// TSqlSetDeadlockPriority general node class.
    /// </summary>
    public class TSqlSetDeadlockPriority : TSqlSetStatement {
        public readonly TSqlKeyword Deadlock_Priority;
        /// <summary>
        /// Choice between <see cref='Miberia.AnsiSql.AST.SqlExpr'/> and <see cref='TSqlLowNormalHighKeyword'/>.
        /// </summary>
        public readonly Choice<SqlExpr, TSqlLowNormalHighKeyword> Priority;
        public const string NodeName = "SetDeadlockPriority";
        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723842577140L;
        /// <summary>
        /// Validation runs in the this(...) arguments, so nulls throw before any field or base
        /// state is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetDeadlockPriority(SqlKeyword set, TSqlKeyword deadlock_Priority, Choice<SqlExpr, TSqlLowNormalHighKeyword> priority)
            : this(MemberValidation(set, deadlock_Priority, priority) ? set : null, deadlock_Priority, priority, 0) {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword set, TSqlKeyword deadlock_Priority, Choice<SqlExpr, TSqlLowNormalHighKeyword> priority) {
            // The Choice is tested through its Value, so a Choice holding no alternative counts as
            // a missing Priority. The first null in the order Set, Deadlock_Priority, Priority is
            // the one reported.
            var memberName =
                set == null ? "Set" :
                deadlock_Priority == null ? "Deadlock_Priority" :
                priority.Value == null ? "Priority" : null;
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "TSqlSetDeadlockPriority must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only separates this overload from the validating one; the Serializer
        /// uses it with 0 to skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetDeadlockPriority(SqlKeyword set, TSqlKeyword deadlock_Priority, Choice<SqlExpr, TSqlLowNormalHighKeyword> priority, int __filler) : base(set, 0) {
                Deadlock_Priority = deadlock_Priority;
                Priority = priority;
        }
        [ExcludeFromCodeCoverage]
        internal TSqlSetDeadlockPriority(SqlKeyword set, TSqlKeyword deadlock_Priority, Choice<SqlExpr, TSqlLowNormalHighKeyword> priority, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(set, deadlock_Priority, priority) ? set : null, deadlock_Priority, priority) {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlSetDeadlockPriority(ref LocationInfo locationInfo, SqlKeyword set, TSqlKeyword deadlock_Priority, Choice<SqlExpr, TSqlLowNormalHighKeyword> priority) : base(ref locationInfo, set) {
            Deadlock_Priority = deadlock_Priority;
            Priority = priority;
        }
        /// <summary>
        /// Error-node path: Deadlock_Priority and Priority stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSetDeadlockPriority(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlSetDeadlockPriority(Sequence<PlainAtom> text) : base(text) {}
        [ExcludeFromCodeCoverage]
        protected internal TSqlSetDeadlockPriority(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected TSqlSetDeadlockPriority(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.SetDeadlockPriority;
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Set);
                case 1: return slot.Fill(Deadlock_Priority);
                // The Choice fills the slot itself, so the slot holds whichever alternative is
                // present.
                case 2: return Priority.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlSetDeadlockPriority, TSqlSetDeadlockPriority.Builder> Factory => factory ?? (factory = new NodeFactory());



        /// <summary>
        /// Calls Copy with a default Choice, so the current Priority is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlSetStatement CopySetStatement(ICopyTrackerTokenSource trackerTokenSource) {
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TSqlSetDeadlockPriority Copy(Choice<SqlExpr, TSqlLowNormalHighKeyword> priority = default(Choice<SqlExpr, TSqlLowNormalHighKeyword>), ICopyTrackerTokenSource trackerTokenSource = null) {
            // A Choice whose Kind equals the default is treated as "not supplied", and the
            // existing Priority is kept. Copy() keeps all members; Copy(c) with a non-default Kind
            // replaces only Priority. Set and Deadlock_Priority are always reused.
            var node = TSqlEmit.Instance.CreateSetDeadlockPriority(Set, Deadlock_Priority, priority.Kind == default ? Priority : priority);
            TrackCopy(node, trackerTokenSource);
            return node;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // The two-type Apply overload handles the Choice child, whichever alternative it
            // holds.
            return TSqlEmit.Instance.CreateSetDeadlockPriority(ctx.Apply<SqlKeyword>(Set), ctx.Apply<TSqlKeyword>(Deadlock_Priority), ctx.Apply<SqlExpr, TSqlLowNormalHighKeyword>(Priority));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlSetDeadlockPriority, TSqlSetDeadlockPriority.Builder> {
            protected override TSqlSetDeadlockPriority CreateErrorNode(ref LocationInfo location) {
                return new TSqlSetDeadlockPriority(ref location);
            }

            protected override TSqlSetDeadlockPriority CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlSetDeadlockPriority(text);
            }

            public override Builder CreateBuilder(TSqlSetDeadlockPriority node) {
                return new Builder(node);
            }
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlSetDeadlockPriority> {
            public override long Key => TSqlSetDeadlockPriority.uniqueKey;
            protected override void WriteChildren(TSqlSetDeadlockPriority node, SerializerContext ctx) {
                ctx.Write(node.Set);
                ctx.Write(node.Deadlock_Priority);
                // Choice writes its own content; CreateObject below must read it in this same
                // position with Choice.Read.
                node.Priority.Serialize(ctx);
            }
            protected override TSqlSetDeadlockPriority CreateObject(SerializerContext ctx) {
                // Reads in write order, and the filler overload skips null validation.
                return new TSqlSetDeadlockPriority((SqlKeyword) ctx.Read(), (TSqlKeyword) ctx.Read(), Choice<SqlExpr, TSqlLowNormalHighKeyword>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlSetDeadlockPriority> {
            public Builder(TSqlSetDeadlockPriority origin = null) : base(origin) {
                if (origin != null) {
                    // Only Priority is kept in the builder; the keywords come from the origin or
                    // from TSqlEmit.
                    priority = origin.Priority;
                }
            }
            public override int TypeId => TSqlConstants.SetDeadlockPriority;


            private Choice<SqlExpr, TSqlLowNormalHighKeyword> priority;
            /// <summary>
            /// Created from the current priority on the first read of PriorityBuilder; while it
            /// exists, its result replaces priority at build time.
            /// </summary>
            private ChoiceBuilder<SqlExpr, TSqlLowNormalHighKeyword> priorityBuilder;
            public ChoiceBuilder<SqlExpr, TSqlLowNormalHighKeyword> PriorityBuilder {
                get {
                    return priorityBuilder ?? (priorityBuilder = CreateChoiceBuilder(priority));
                }
            }
            public Choice<SqlExpr, TSqlLowNormalHighKeyword> Priority {
                get { return priority; }
                set {
                    // Without an Origin, a Choice holding no value is rejected; with an Origin it
                    // is accepted here.
                    if (Origin == null && value.Value == null) {
                        throw new ArgumentNullException(nameof(value), "Priority value can't be null.");
                    }
                    priority = value;
                    SetModified();
                    // Dropping the child builder makes the value just assigned the one used at
                    // build time, instead of an older builder's result.
                    priorityBuilder = null;
                }
            }

            
            protected override TSqlSetDeadlockPriority BuildImpl() {
            if (Origin != null) {
                var origin = Origin;
                // If PriorityBuilder was used, its result is built, stored back into priority and
                // passed to Copy; otherwise the stored priority is passed.
                return origin.Copy(priorityBuilder != null ? priority = priorityBuilder.Build() : priority, CopyTrackerToken);
            } 
                try {
                        // Same choice between builder and stored value; a null argument becomes
                        // the builder's missing-member exception.
                        return TSqlEmit.Instance.SetDeadlockPriority(priorityBuilder != null ? priority = priorityBuilder.Build() : priority, this.Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }     
            }
        }
    }
}
