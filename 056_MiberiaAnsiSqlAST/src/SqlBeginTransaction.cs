/*
 * Represents a BEGIN TRANSACTION or START TRANSACTION statement as an immutable syntax node with
 * three children: the leading keyword, the TRANSACTION keyword and a sequence of transaction
 * modes. Internal constructors check that no child is null before storing it. The serializer and
 * error paths use protected constructors that skip that check. GetSlot exposes the children to
 * tree walkers in a fixed order, and WriteChildren and CreateObject repeat that order. New
 * instances come from SqlEmit, from Copy and Replace, or from the nested Builder, which either
 * edits a copy of an existing node or assembles a new one.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    
    
    using Zenletia.Common.Visitor;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.Assessment.AssessmentMode.Model;
    [Category("Statement - Transaction", true, false)]
    public class SqlBeginTransaction : SqlTransaction, IDynamicGrammarElement
    {
        public readonly SqlBeginStartKeyword BeginStart;
        public readonly SqlKeyword Transaction;
        public readonly Sequence<SqlTransactionMode> TransactionModes;
        
        public const string NodeName = "BeginTransaction";
        const long uniqueKey = 639276723486216806L;
        /// <summary>
        /// Chooses the text from the leading keyword alone. A Kind of Keyword.Begin yields BEGIN
        /// TRANSACTION, and any other kind yields START TRANSACTION. The elementsContext argument
        /// is not read.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            if (this.BeginStart.Kind != Keyword.Begin)
            {
                return "START TRANSACTION";
            }
            else
            {
                return "BEGIN TRANSACTION";
            }
        }

        /// <summary>
        /// MemberValidation either returns true, so beginStart passes through unchanged, or it
        /// throws. The conditional therefore never yields null. The trailing 0 selects the storing
        /// constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlBeginTransaction(SqlBeginStartKeyword beginStart, SqlKeyword transaction, Sequence<SqlTransactionMode> transactionModes)
            : this(MemberValidation(beginStart, transaction, transactionModes) ? beginStart : null, transaction, transactionModes, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException for the first null member, checked in the order BeginStart,
        /// Transaction, TransactionModes. Returns true only when all three are set, which lets it
        /// run inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlBeginStartKeyword beginStart, SqlKeyword transaction, Sequence<SqlTransactionMode> transactionModes)
        {
            {
                string param = beginStart == null ? "BeginStart" : transaction == null ? SqlTransaction.NodeName : transactionModes == null ? "TransactionModes" : null;
                if (param != null)
                {
                    throw new System.ArgumentNullException(param, "SqlBeginTransaction must not contain null members.");
                }
            }
            return true;
        }

        /// <summary>
        /// Stores the children without a null check. The int parameter only separates this overload
        /// from the validating one, and the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBeginTransaction(SqlBeginStartKeyword beginStart, SqlKeyword transaction, Sequence<SqlTransactionMode> transactionModes, int __filler) : base(0)
        {
            this.BeginStart = beginStart;
            this.Transaction = transaction;
            this.TransactionModes = transactionModes;
        }

        /// <summary>
        /// Runs the same validation as the location-free form, but also records the source location
        /// and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlBeginTransaction(SqlBeginStartKeyword beginStart, SqlKeyword transaction, Sequence<SqlTransactionMode> transactionModes, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(beginStart, transaction, transactionModes) ? beginStart : null, transaction, transactionModes)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlBeginTransaction(ref LocationInfo locationInfo, SqlBeginStartKeyword beginStart, SqlKeyword transaction, Sequence<SqlTransactionMode> transactionModes) : base(ref locationInfo, false)
        {
            this.BeginStart = beginStart;
            this.Transaction = transaction;
            this.TransactionModes = transactionModes;
        }

        /// <summary>
        /// These constructors leave all three children unset. NodeFactory uses the text overload
        /// and the location-only overload, which always passes true as the error flag, to make
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBeginTransaction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlBeginTransaction(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlBeginTransaction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlBeginTransaction(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.BeginTransaction;
            }
        }
        
        /// <summary>
        /// Index 0 is BeginStart, 1 is Transaction, and 2 is delegated to the mode sequence's own
        /// Fill. Indexes must stay in step with SlotCount of 3; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.BeginStart);
                case 1: return slot.Fill(this.Transaction);
                case 2: return this.TransactionModes.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused for every later read.
        /// </summary>
        static NodeFactory factory = null;
        
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlBeginTransaction, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlBeginTransaction, Builder>
        {
            protected override SqlBeginTransaction CreateErrorNode(ref LocationInfo location)
            {
                return new SqlBeginTransaction(ref location);
            }
            
            protected override SqlBeginTransaction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlBeginTransaction(text);
            }
            
            public override Builder CreateBuilder(SqlBeginTransaction node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// A null argument keeps this node's current child, so calling Copy with no arguments
        /// reproduces the same children. Transaction is always reused. SqlEmit creates the node,
        /// which is then passed to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlBeginTransaction Copy(SqlBeginStartKeyword beginStart = null, Sequence<SqlTransactionMode> transactionModes = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlBeginTransaction copy = SqlEmit.Instance.CreateBeginTransaction(beginStart == null ? this.BeginStart : beginStart, this.Transaction, transactionModes ?? this.TransactionModes);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node in slot order, with each child passed through the replacer context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {

            return SqlEmit.Instance.CreateBeginTransaction(ctx.Apply(this.BeginStart), ctx.Apply(this.Transaction), ctx.Apply(this.TransactionModes));
        }
        
        /// <summary>
        /// Exported for MEF as an ISerializerDelegate and identified by uniqueKey. Children are
        /// written and read in slot order. Changing one side without the other breaks round trips.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlBeginTransaction>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(SqlBeginTransaction node, SerializerContext ctx)
            {
                ctx.Write(node.BeginStart);
                ctx.Write(node.Transaction);
                node.TransactionModes.Serialize(ctx);
            }
            
            /// <summary>
            /// Reads the three children back in write order. It uses the non-validating
            /// constructor, so null children in the stream are not rejected here.
            /// </summary>
            protected override SqlBeginTransaction CreateObject(SerializerContext ctx)
            {
                return new SqlBeginTransaction(((SqlBeginStartKeyword)ctx.Read()), ((SqlKeyword)ctx.Read()), Sequence<SqlTransactionMode>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Collects edits to BeginStart and TransactionModes; Transaction cannot be changed. With
        /// an origin it starts from the origin's children and builds through Copy. Without one it
        /// builds through SqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlBeginTransaction>
        {
            SqlBeginStartKeyword beginStart;
            
            Sequence<SqlTransactionMode> transactionModes;
            SequenceBuilder<SqlTransactionMode> transactionModesBuilder;
            
            public Builder(SqlBeginTransaction origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.beginStart = origin.BeginStart;
                    this.transactionModes = origin.TransactionModes;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return SqlConstants.BeginTransaction;
                }
            }

            public SqlBeginStartKeyword BeginStart
            {
                get
                {
                    return this.beginStart;
                }
                set
                {
                    // Null is refused only for a new node. With an origin, null makes Copy keep
                    // the origin's BeginStart.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "BeginStart value can't be null.");
                    }
                    this.beginStart = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Created on first access from the current sequence and cached until TransactionModes
            /// is assigned.
            /// </summary>
            public SequenceBuilder<SqlTransactionMode> TransactionModesBuilder
            {
                get
                {
                    return transactionModesBuilder ??
                        (transactionModesBuilder = CreateSequenceBuilder(transactionModes));
                }
            }

            public Sequence<SqlTransactionMode> TransactionModes
            {
                get
                {
                    return this.transactionModes;
                }
                set
                {
                    this.transactionModes = value;
                    this.SetModified();
                    // Clearing the cached builder makes BuildImpl use the assigned sequence,
                    // because BuildImpl prefers a live builder over the stored sequence.
                    this.transactionModesBuilder = null;
                }
            }
            
            /// <summary>
            /// Example: read TransactionModesBuilder and add a mode, and the built sequence is
            /// used. Set TransactionModes afterwards, and the builder is cleared, so the set value
            /// is used instead.
            /// </summary>
            protected override SqlBeginTransaction BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.beginStart, this.transactionModesBuilder?.Build() ?? this.transactionModes, this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SqlEmit receives the collected members and the builder's
                    // comments.
                    return SqlEmit.Instance.BeginTransaction(this.beginStart, this.transactionModesBuilder?.Build() ?? this.transactionModes, this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A missing member reported as ArgumentNullException is rethrown as the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
