/*
 * Models the NOWAIT termination as an immutable AST node whose only child is one keyword. The
 * internal constructors reject a null keyword, while the serializer and the error-node factory use
 * constructors that skip that check. The keyword is exposed as slot 0 and is the single child that
 * is written and read back, in that order. Copy, Replace and the Builder all create new nodes
 * through TSqlEmit, and the Builder has no editable members of its own beyond comments.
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
    public class TSqlNoWait : TSqlCompound, ITSqlTermination {
        public readonly TSqlKeyword No_Wait;
        public const string NodeName = "NoWait";
        
        /// <summary>
        /// MemberValidation is evaluated inside the chained constructor call, so a null keyword
        /// throws before any field is assigned; because it can only return true, the conditional
        /// always passes no_Wait through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlNoWait(TSqlKeyword no_Wait) : this(MemberValidation(no_Wait) ? no_Wait : null, 0) {
        }

        /// <summary>
        /// The ArgumentNullException carries the member name rather than the parameter name, so a
        /// null keyword is reported as "No_Wait".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword no_Wait) {
            string argName = no_Wait == null ? "No_Wait" : null;
            if (argName != null) {
                throw new System.ArgumentNullException(argName, "TSqlNoWait must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only selects this overload, which assigns the field without validation;
        /// the serializer's CreateObject builds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlNoWait(TSqlKeyword no_Wait, int __filler) : base(0) {
          this.No_Wait = no_Wait;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlNoWait(TSqlKeyword no_Wait, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(no_Wait) ? no_Wait : null) {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlNoWait(ref LocationInfo locationInfo, TSqlKeyword no_Wait) : base(ref locationInfo, false) {
            this.No_Wait = no_Wait;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlNoWait(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlNoWait(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text) {
        }

        /// <summary>
        /// Builds an error node: isError is passed as true and No_Wait stays null, and NodeFactory
        /// uses this overload and the text overload to create error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlNoWait(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlNoWait(PlainAtom node) : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return TSqlConstants.NoWait; }
        }

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.No_Wait);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlNoWait, TSqlNoWait.Builder> {

            protected override TSqlNoWait CreateErrorNode(ref LocationInfo location) {
                return new TSqlNoWait(ref location);
            }

            protected override TSqlNoWait CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) {
                return new TSqlNoWait(text);
            }

            public override TSqlNoWait.Builder CreateBuilder(TSqlNoWait node) {
                return new TSqlNoWait.Builder(node);
            }
        }

        /// <summary>
        /// Serializer key that identifies this node type in serialized data, so it has to stay
        /// distinct from other node types' keys and unchanged for stored data to read back.
        /// </summary>
        private const long uniqueKey = 639276723841995685L;

        /// <summary>
        /// The factory is created on first access and then reused from the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlNoWait, TSqlNoWait.Builder> Factory {
          get { return factory ?? (factory = new TSqlNoWait.NodeFactory()); }
        }

        private static TSqlNoWait.NodeFactory factory;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlNoWait> {
            public override long Key {
                get { return TSqlNoWait.uniqueKey; }
            }

            protected override void WriteChildren(TSqlNoWait node, SerializerContext ctx) {
                ctx.Write(node.No_Wait);
            }

            /// <summary>
            /// Reads exactly one child and casts it to TSqlKeyword, mirroring WriteChildren;
            /// reading a different count or order would misalign the stream.
            /// </summary>
            protected override TSqlNoWait CreateObject(SerializerContext ctx) {
                return
                    new TSqlNoWait(
                        (TSqlKeyword)ctx.Read(),
                        0);
            }
        }

        /// <summary>
        /// Returns a copy of the current <see cref="TSqlNoWait" /> node.
        /// </summary>
        /// <param name="trackerTokenSource">The tracker token source to use in copy.</param>
        /// <returns>Returns the copy of the current <see cref="TSqlNoWait" />.</returns>
        [ExcludeFromCodeCoverage]
        public TSqlNoWait Copy(
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            // The copy reuses the same keyword object, and TrackCopy then records it against this
            // node using the optional token source.
            var result = TSqlEmit.Instance.CreateNoWait(
                this.No_Wait);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return TSqlEmit.Instance.CreateNoWait(
                ctx.Apply(No_Wait));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlNoWait> {
            public Builder(TSqlNoWait origin = null) : base(origin) {
            }

            public override int TypeId {
                get { return TSqlConstants.NoWait; }
            }

            /// <summary>
            /// With an origin the builder just copies it; without one TSqlEmit.NoWait receives only
            /// the comments, and any ArgumentNullException it raises is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override TSqlNoWait BuildImpl() {
                if (this.Origin != null) {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try {
                    return TSqlEmit.Instance.NoWait(this.Comments);
                } catch (ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
