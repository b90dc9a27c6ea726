/*
 * Models the opening of a T-SQL DROP PROCEDURE statement as an immutable two-child syntax-tree
 * node holding the DROP keyword and a procedure-or-proc keyword. Public constructors reject null
 * members through MemberValidation before chaining to protected constructors that store them.
 * Traversal, serialization and Replace all handle the two children in the same order. Copy and the
 * nested Builder produce new nodes through TSqlEmit; the Builder exposes only ProcedureOrProc for
 * editing.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlDropProcedureStart : SqlProcedureStart
    {
        /// <summary>
        /// Read-only; set only by the storing constructors and left null in error nodes.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly TSqlProcedureOrProcKeyword ProcedureOrProc;

        public const string NodeName = "DropProcedureStart";
        private static readonly Nil InitToken;
        [ExcludeFromCodeCoverage]
        internal TSqlDropProcedureStart(SqlKeyword drop, TSqlProcedureOrProcKeyword procedureOrProc)
            : this(MemberValidation(drop, procedureOrProc) ? drop : null, procedureOrProc, __filler: default)
        {
        }

        /// <summary>
        /// Names the first null member in order: Drop before ProcedureOrProc. With both members
        /// null, the reported name is "Drop".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, TSqlProcedureOrProcKeyword procedureOrProc)
        {
            string memberName = null
            ?? (drop == null ? "Drop" : null)
            ?? (procedureOrProc == null ? "ProcedureOrProc" : null)
            ;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "TSqlDropProcedureStart must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating storing constructor that the serializer uses. The __filler parameter only
        /// keeps its signature distinct from the internal overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDropProcedureStart(SqlKeyword drop, TSqlProcedureOrProcKeyword procedureOrProc, int __filler)
            : base(0)
        {
            _ = InitToken;
            Drop = drop;
            ProcedureOrProc = procedureOrProc;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlDropProcedureStart(SqlKeyword drop, TSqlProcedureOrProcKeyword procedureOrProc, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, procedureOrProc) ? drop : null, procedureOrProc)
        {
        }

        /// <summary>
        /// Passes isError as false, its default, so this builds a normal node with a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDropProcedureStart(ref LocationInfo locationInfo, SqlKeyword drop, TSqlProcedureOrProcKeyword procedureOrProc)
            : base(ref locationInfo, isError: default)
        {
            _ = InitToken;
            Drop = drop;
            ProcedureOrProc = procedureOrProc;
        }

        /// <summary>
        /// Error constructor that leaves both fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDropProcedureStart(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlDropProcedureStart(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it for CreateErrorNode(location).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDropProcedureStart(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDropProcedureStart(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Reading TSqlLanguageServices.InitToken here triggers that type's static initialization
        /// on the first use of this type.
        /// </summary>
        static TSqlDropProcedureStart()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.DropProcedureStart; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Drop and slot 1 is ProcedureOrProc, matching SlotCount 2 and the
            // serializer order. Any other index throws.
            switch (index)
            {
                case 0: return slot.Fill((Atom)Drop);
                case 1: return slot.Fill((Atom)ProcedureOrProc);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlDropProcedureStart, Builder>
        {
            protected override TSqlDropProcedureStart CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDropProcedureStart(ref location);
            }

            protected override TSqlDropProcedureStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDropProcedureStart(text);
            }

            public override Builder CreateBuilder(TSqlDropProcedureStart node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first access to Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlDropProcedureStart, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null procedureOrProc keeps the current keyword, so Copy cannot clear it. Drop is
        /// always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDropProcedureStart Copy(TSqlProcedureOrProcKeyword procedureOrProc = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlDropProcedureStart result = TSqlEmit.Instance.CreateDropProcedureStart(Drop, procedureOrProc == null ? ProcedureOrProc : procedureOrProc);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both keywords go through the replacer context before the node is rebuilt.
            return TSqlEmit.Instance.CreateDropProcedureStart(ctx.Apply(Drop), ctx.Apply(ProcedureOrProc));
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlDropProcedureStart>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlDropProcedureStart node, SerializerContext ctx)
            {
                // Drop is written before ProcedureOrProc; CreateObject must read them in this
                // order.
                ctx.Write(node.Drop);
                ctx.Write(node.ProcedureOrProc);
            }

            protected override TSqlDropProcedureStart CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first read yields Drop and the
                // second yields ProcedureOrProc.
                return new TSqlDropProcedureStart((SqlKeyword)ctx.Read(), (TSqlProcedureOrProcKeyword)ctx.Read(), __filler: default);
            }
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

        private const long uniqueKey = 639276723842275483L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDropProcedureStart>
        {
            /// <summary>
            /// Starts as the origin's keyword when there is an origin, and null otherwise.
            /// </summary>
            TSqlProcedureOrProcKeyword procedureOrProc;

            public Builder(TSqlDropProcedureStart origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.procedureOrProc = origin.ProcedureOrProc;
                }
            }

            public override int TypeId { get { return TSqlConstants.DropProcedureStart; } }

            public TSqlProcedureOrProcKeyword ProcedureOrProc
            {
                get
                {
                    return this.procedureOrProc;
                }

                set
                {
                    // Null is rejected only without an origin. With an origin, null reaches Copy,
                    // which then keeps the origin's keyword.
                    if ((Origin == null) && (value == null)) throw new ArgumentNullException("value", "ProcedureOrProc value can't be null.");
                    this.procedureOrProc = value;
                    this.SetModified();
                }
            }

            protected override TSqlDropProcedureStart BuildImpl()
            {
                if (Origin != null)
                {
                    // Passes the current keyword to Copy, which keeps the origin's Drop.
                    return Origin.Copy(this.procedureOrProc, CopyTrackerToken);
                }
                try
                {
                    // Only ProcedureOrProc and Comments are passed to TSqlEmit.DropProcedureStart.
                    return TSqlEmit.Instance.DropProcedureStart(this.procedureOrProc, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts the emit call's null-argument error into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
