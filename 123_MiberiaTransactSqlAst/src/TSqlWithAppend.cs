/*
 * Models the two-keyword trigger clause With followed by Append, where With is a SqlKeyword and
 * Append is a TSqlKeyword. Internal constructors throw ArgumentNullException naming the first null
 * member before the chained constructors store both fields, while error constructors keep only a
 * location or raw text. Slots, serialization and Replace all visit With before Append. New nodes
 * are produced by TSqlEmit through Copy, Replace or the nested Builder, which has no editable
 * members.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Represents the TSqlWithAppend:
    /// <code>
    /// WithAppend
    ///     : [With] Append
    /// </code>
    /// </summary>
    public class TSqlWithAppend : TSqlCompound, ISqlTriggerClause
    {
        #region Constants
        public const string NodeName = "WithAppend";
        #endregion
        #region Members
        public readonly SqlKeyword With;
        public readonly TSqlKeyword Append;
        #endregion
        #region Constructors
        /// <summary>
        /// The conditional always yields with, since MemberValidation either throws or returns true
        /// before chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithAppend(SqlKeyword with, TSqlKeyword append) : this(MemberValidation(with, append) ? with : null, append, 0) 
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, TSqlKeyword append)
        {
            // With is checked first, so when both are null the exception names "With".
            var memberName = with is null ? "With" : append is null ? "Append" : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(
                    memberName, "" + nameof(TSqlWithAppend) + " must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this storing overload from the validating one. It does
        /// no null check, and the Serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithAppend(SqlKeyword with, TSqlKeyword append, int __filler) : base(0) 
        {
            this.With = with;
            this.Append = append;
        }
        [ExcludeFromCodeCoverage]
        internal TSqlWithAppend(SqlKeyword with, TSqlKeyword append, ref LocationInfo locationInfo) : this(
            ref locationInfo,
                MemberValidation(with, append) ? with : null,
                append)
        {
        }

        /// <summary>
        /// Stores a located node; false tells the base that it is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithAppend(
            ref LocationInfo locationInfo,
                SqlKeyword with,
                TSqlKeyword append)
            : base(ref locationInfo, false)
        {
            this.With = with;
            this.Append = append;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithAppend(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithAppend(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location alone, so With and Append stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithAppend(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithAppend(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.WithAppend;

        /// <summary>
        /// Slot 0 is With and slot 1 is Append. Any other index throws, which keeps GetSlot in step
        /// with SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(With);
            if (index == 1) return slot.Fill(Append);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlWithAppend, TSqlWithAppend.Builder> Factory
        {
            // The factory is created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion
        
        #region Methods

        /// <summary>
        /// Emits a new node from the same With and Append and records it with TrackCopy under the
        /// given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlWithAppend Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tsqlwithappend = TSqlEmit.Instance.CreateWithAppend(
                With,
                Append);
            this.TrackCopy(tsqlwithappend, trackerTokenSource);
            return tsqlwithappend;
        }

        /// <summary>
        /// Applies the replacer context to both keywords and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateWithAppend(
                ctx.Apply(this.With),
                ctx.Apply(this.Append));
        }
        #endregion
        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlWithAppend, TSqlWithAppend.Builder>
        {

            protected override TSqlWithAppend CreateErrorNode(
                ref LocationInfo location)
            {
                return new TSqlWithAppend(ref location);
            }

            protected override TSqlWithAppend CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new TSqlWithAppend(text);
            }

            public override TSqlWithAppend.Builder CreateBuilder(
                TSqlWithAppend node)
            {
                return new TSqlWithAppend.Builder(node);
            }
        }
        #endregion
        
        #region Serializer
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723842434039L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlWithAppend>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes With and then Append; CreateObject must read them back in this order.
            /// </summary>
            protected override void WriteChildren(TSqlWithAppend node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Append);
            }

            protected override TSqlWithAppend CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the first Read With and the second
                // Append, stored without the null check.
                return new TSqlWithAppend((SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), 0);
            }

        }
        #endregion
        #region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlWithAppend>
		{
			public Builder(TSqlWithAppend origin = null) : base(origin)
			{
			}

			public override int TypeId => TSqlConstants.WithAppend;

			protected override TSqlWithAppend BuildImpl()
			{
				// With an origin, the built node is a tracked copy of it.
				if (Origin != null) return Origin.Copy(CopyTrackerToken);
				try
				{
					// Without an origin, the node is emitted from the builder's Comments alone.
					// Any ArgumentNullException from the emitter is rethrown as the missing-member
					// exception.
					return TSqlEmit.Instance.WithAppend(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
    }
}
