/*
 * Represents an AST node whose single slot is a sequence of SqlIdent values. It derives directly
 * from TdCompound, not from TdOperations. The validating constructors reject a null sequence,
 * while the Serializer writes the sequence with SequenceExt and reads it back into the unvalidated
 * filler constructor. Copy and Replace emit new nodes through TdEmit and leave the original
 * unchanged. The nested Builder can either replace the whole sequence or edit it through a
 * SequenceBuilder made on demand, and BuildImpl prefers that edited sequence whenever the
 * SequenceBuilder exists.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

 namespace Miberia.T12Data.Sql.Ast
{
    
    public class TdOperation : TdCompound
    {
        /// <summary>
        /// The node's only child. It is null on the error-node constructors, which never assign it.
        /// </summary>
        public readonly Sequence<SqlIdent> Operations;

        public const string NodeName = "Operation";

        #region Constructors
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null sequence throws
        /// before any base constructor runs. An empty sequence is not null and passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdOperation(Sequence<SqlIdent> operations) : this(MemberValidation(operations) ? operations : null, 0)
        {
        }

        /// <summary>
        /// Either returns true or throws ArgumentNullException with parameter name "Operations".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlIdent> operations)
        {
            string msg;
            msg = (operations == null) ? "Operations" : null;
            if (msg != null)
            {
                throw new ArgumentNullException(msg, "TdOperation must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one. It skips the
        /// null check and is the path the Serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOperation(Sequence<SqlIdent> operations, int __filler) : base(0)
        {
            this.Operations = operations;
        }

        [ExcludeFromCodeCoverage]
        internal TdOperation(Sequence<SqlIdent> operations, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(operations) ? operations : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdOperation(ref LocationInfo locationInfo, Sequence<SqlIdent> operations) : base(ref locationInfo, false)
        {
           this.Operations = operations;
        }

        [ExcludeFromCodeCoverage]
        protected TdOperation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdOperation(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdOperation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdOperation(PlainAtom node) : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.Operation;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is filled by the sequence itself rather than by a single child, and any other
            // index throws.
            if (index == 0) { return this.Operations.Fill(ref slot); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on first access and then kept in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdOperation, Builder> Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory = null;


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdOperation, Builder>
        {
            protected override TdOperation CreateErrorNode(ref LocationInfo location)
            {
                return new TdOperation(ref location);
            }
            protected override TdOperation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdOperation(text);
            }
            public override Builder CreateBuilder(TdOperation node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public TdOperation Copy(Sequence<SqlIdent> operations = null, ICopyTrackerTokenSource trackerTokenSource = null)   
        {
            // A null argument keeps the current sequence. Copy() clones the node, while Copy(s)
            // gives a node holding s.
            var ret = TdEmit.Instance.CreateOperation(operations ?? this.Operations);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to the whole sequence and emits a new node from the
            // result.
            return TdEmit.Instance.CreateOperation(ctx.Apply(this.Operations));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdOperation>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdOperation node, SerializerContext ctx)
            {
                // Sequence<SqlIdent>.Read in CreateObject must mirror this serialization format.
                SequenceExt.Serialize(node.Operations, ctx);
            }

            protected override TdOperation CreateObject(SerializerContext ctx)
            {
                return new TdOperation(Sequence<SqlIdent>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 639276723623815459L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdOperation>
        {
            /// <summary>
            /// The whole-sequence value, taken from the origin or set directly. It is the fallback
            /// whenever no SequenceBuilder exists.
            /// </summary>
            private Sequence<SqlIdent> operations;
            private SequenceBuilder<SqlIdent> operationsBuilder;

            public Builder(TdOperation origin = null) : base(origin)
            {
	            if (origin != null)
	            {
	                this.operations = origin.Operations;
	            }
            }

            public override int TypeId => TdConstants.Operation;

            /// <summary>
            /// Made on first access and seeded from the current sequence, so edits start from the
            /// origin's items or from a value already set.
            /// </summary>
            public SequenceBuilder<SqlIdent> OperationsBuilder => operationsBuilder ?? (operationsBuilder = CreateSequenceBuilder(operations));
            public Sequence<SqlIdent> Operations
            {
                get => this.operations;
                set
                {
                    this.operations = value;
                    SetModified();
                    // Dropping the SequenceBuilder ensures the new sequence wins. After editing
                    // OperationsBuilder, setting Operations = X makes Build use X; reading
                    // OperationsBuilder again starts a new builder from X.
                    operationsBuilder = null;
                }
            }
            protected override TdOperation BuildImpl()
            {
                // Building the SequenceBuilder, when one exists, takes precedence over the stored
                // sequence. If that result is null, Copy keeps the origin's sequence.
                if (Origin != null) { return Origin.Copy(this.operationsBuilder?.Build() ?? operations, this.CopyTrackerToken); }
                try
                {
                     // With no origin and nothing set, null reaches TdEmit. Any
                     // ArgumentNullException it raises is converted by GetMissingMemberException.
                     return TdEmit.Instance.Operation(this.operationsBuilder?.Build() ?? operations);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
