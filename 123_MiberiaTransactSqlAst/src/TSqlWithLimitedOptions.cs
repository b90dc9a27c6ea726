/*
 * Models a WITH keyword followed by a sequence of TSqlLimitedOptionsList items with SqlComma
 * separators as an immutable syntax-tree node. Validating constructors reject a null keyword or
 * list before chaining to the storing constructors, and the error-node constructors leave both
 * members unset. The keyword is child slot 0 and the whole sequence is slot 1, and the Serializer
 * writes and reads them in that same order. Unlike nodes with only fixed children, its Builder
 * carries an editable list, either as a plain sequence or through a lazily created
 * SequenceBuilder, and feeds whichever is current into Copy or
 * TSqlEmit.Instance.WithLimitedOptions.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using System;
    using Zenletia.Common.Serialization;
    using System.Runtime.CompilerServices;
    using System.Diagnostics.CodeAnalysis;

    public class TSqlWithLimitedOptions : TSqlCompound
    {
        public readonly AnsiSql.AST.SqlKeyword With;
        /// <summary>
        /// Never null on a node from a validating constructor; an empty sequence is accepted, since
        /// MemberValidation tests only for null.
        /// </summary>
        public readonly Sequence<TSqlLimitedOptionsList, AnsiSql.AST.SqlComma> LimitedOptionsList;
        public const string NodeName = "WithLimitedOptions";

        /// <summary>
        /// Validation runs in the constructor initializer, before the base constructor, and always
        /// returns true, so with is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithLimitedOptions(AnsiSql.AST.SqlKeyword with, Sequence<TSqlLimitedOptionsList, AnsiSql.AST.SqlComma> limitedOptionsList)
            : this(MemberValidation(with, limitedOptionsList) ? with : null
                    , limitedOptionsList, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(AnsiSql.AST.SqlKeyword with, Sequence<TSqlLimitedOptionsList, AnsiSql.AST.SqlComma> limitedOptionsList)
        {
            // Members are checked in declaration order: with both arguments null the exception
            // names With, with only the list null it names LimitedOptionsList.
            string nullMemberName = with == null ? nameof(With) :
                                  limitedOptionsList == null ? nameof(LimitedOptionsList) :
                                  default;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, $"{nameof(TSqlWithLimitedOptions)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Storing constructor with no null check, kept apart from the validating one by the int
        /// parameter; the Serializer's CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithLimitedOptions(AnsiSql.AST.SqlKeyword with, Sequence<TSqlLimitedOptionsList, AnsiSql.AST.SqlComma> limitedOptionsList, int __filler)
            : base(0)
        {
            this.With = with;
            this.LimitedOptionsList = limitedOptionsList;
        }

        /// <summary>
        /// Same validation as the first constructor, with the location passed to the base
        /// constructor and isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithLimitedOptions(AnsiSql.AST.SqlKeyword with, Sequence<TSqlLimitedOptionsList, AnsiSql.AST.SqlComma> limitedOptionsList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(with, limitedOptionsList) ? with : null, limitedOptionsList)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithLimitedOptions(ref LocationInfo locationInfo, AnsiSql.AST.SqlKeyword with, Sequence<TSqlLimitedOptionsList, AnsiSql.AST.SqlComma> limitedOptionsList)
            : base(ref locationInfo, false)
        {
            this.With = with;
            this.LimitedOptionsList = limitedOptionsList;
        }

        /// <summary>
        /// The error-node constructors from here on hand an error flag, raw text or a plain atom to
        /// the base and never assign With or LimitedOptionsList.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithLimitedOptions(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithLimitedOptions(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithLimitedOptions(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithLimitedOptions(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.WithLimitedOptions; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(this.With);
            // The sequence fills the slot itself through Fill(ref slot) instead of going through
            // slot.Fill, as the single keyword does.
            case 1: return this.LimitedOptionsList.Fill(ref slot);
            // Any index other than 0 or 1, such as 2, throws, matching SlotCount.
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlWithLimitedOptions, Builder>
        {
            protected override TSqlWithLimitedOptions CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlWithLimitedOptions(ref location);
            }

            protected override TSqlWithLimitedOptions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlWithLimitedOptions(text);
            }

            public override Builder CreateBuilder(TSqlWithLimitedOptions node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlWithLimitedOptions, Builder> Factory
        {
            get
            {
                // Created on first access and reused on every later call.
                if (factory == null) factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Only the list can be swapped; because of the null-coalescing operator a null argument
        /// keeps the current list, so Copy can never clear it, and the With keyword is always
        /// reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlWithLimitedOptions Copy(Sequence<TSqlLimitedOptionsList, AnsiSql.AST.SqlComma> limitedOptionsList = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateWithLimitedOptions(this.With, limitedOptionsList ?? this.LimitedOptionsList);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer context, keyword first, and a new node is
            // built from the results.
            return TSqlEmit.Instance.CreateWithLimitedOptions(
                ctx.Apply(With),
                ctx.Apply(LimitedOptionsList));
        }

        private const long uniqueKey = 639276723842248583L;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlWithLimitedOptions>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TSqlWithLimitedOptions node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                // The sequence serializes itself right after the keyword, and CreateObject must
                // read back in exactly this order.
                node.LimitedOptionsList.Serialize(ctx);
            }

            protected override TSqlWithLimitedOptions CreateObject(SerializerContext ctx)
            {
                // The keyword comes from ctx.Read and the list from Sequence.Read, in that order,
                // because arguments are evaluated left to right.
                return new TSqlWithLimitedOptions((AnsiSql.AST.SqlKeyword)ctx.Read(), Sequence<TSqlLimitedOptionsList, AnsiSql.AST.SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlWithLimitedOptions>
        {
            public Builder(TSqlWithLimitedOptions origin = null)
                : base(origin)
            {
                // Seeds the editable list from the origin so editing starts from the node's
                // current items; the keyword is never held here and comes from the origin or from
                // TSqlEmit.
                if (origin != null)
                {
                    this.limitedOptionsList = origin.LimitedOptionsList;
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.WithLimitedOptions; }
            }

            /// <summary>
            /// Used at build time only while no sequence builder exists.
            /// </summary>
            private Sequence<TSqlLimitedOptionsList, AnsiSql.AST.SqlComma> limitedOptionsList;
            private SequenceBuilder<TSqlLimitedOptionsList, AnsiSql.AST.SqlComma> limitedOptionsListBuilder;

            public SequenceBuilder<TSqlLimitedOptionsList, AnsiSql.AST.SqlComma> LimitedOptionsListBuilder
            {
                // Created on first access from whatever plain list is current; later reads return
                // the same builder, so edits made through it add up.
                get { return limitedOptionsListBuilder ?? (limitedOptionsListBuilder = CreateSequenceBuilder<TSqlLimitedOptionsList, AnsiSql.AST.SqlComma>(limitedOptionsList)); }
            }

            public Sequence<TSqlLimitedOptionsList, AnsiSql.AST.SqlComma> LimitedOptionsList
            {
                get { return limitedOptionsList; }
                // Assigning a list marks the builder modified and drops any sequence builder, so
                // earlier edits through LimitedOptionsListBuilder are lost and the assigned list
                // is what gets built.
                set
                {
                    this.limitedOptionsList = value;
                    SetModified();
                    limitedOptionsListBuilder = null;
                }
            }

            protected override TSqlWithLimitedOptions BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A sequence builder's result wins over the plain list: set LimitedOptionsList
                    // to L, then edit through LimitedOptionsListBuilder, and the build uses L with
                    // those edits rather than L alone.
                    return this.Origin.Copy((limitedOptionsListBuilder?.Build()) ?? limitedOptionsList, this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin only the list and the comments go to TSqlEmit; an
                    // ArgumentNullException from that call is rethrown as the exception
                    // GetMissingMemberException returns.
                    return TSqlEmit.Instance.WithLimitedOptions((limitedOptionsListBuilder?.Build()) ?? limitedOptionsList, this.Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
