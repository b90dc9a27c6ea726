/*
 * Represents a Transact SQL ParameterizationOption as an immutable syntax node with two children:
 * a keyword and a value keyword. Nodes come from four sources: validating constructors, error-node
 * constructors called by the nested factory, the serializer, and the Builder. The Builder lets
 * only the value keyword be set and otherwise copies an existing node or asks TSqlEmit for a new
 * one. GetSlot and SlotCount expose the children by position 0 and 1, and serialization and
 * Replace follow that order.
 */
using System;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// An AST node representing ParameterizationOption in Transact SQL
    /// </summary>
    public class TSqlParameterizationOption: TSqlCompound, ITSqlOptionSpec
    {

        /// <summary>
        /// The content of the field "Parameterization"
        /// </summary>
        public readonly TSqlKeyword Parameterization;

        /// <summary>
        /// The content of the field "Keyword"
        /// </summary>
        public readonly TSqlSimpleForcedKeyword Keyword;


        public const string NodeName = "ParameterizationOption";

        /// <summary>
        /// The factory object to create nodes of type TSqlParameterizationOption
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlParameterizationOption, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }
        /// <summary>
        /// Backing field for Factory, filled with a NodeFactory the first time the property is read
        /// and reused after that.
        /// </summary>
        private static NodeFactory factory;

#region "Constructors"

        /// <summary>
        /// MemberValidation runs as part of the chained call, so a null child throws before any
        /// field is set. It returns true whenever it returns at all, so parameterization is passed
        /// on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]

        internal TSqlParameterizationOption(TSqlKeyword parameterization, TSqlSimpleForcedKeyword keyword)
            : this(MemberValidation(parameterization, keyword) ? parameterization : null, keyword, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword parameterization, TSqlSimpleForcedKeyword keyword)
        {
            // Only the first null in field order is reported: if both arguments are null, the
            // exception names "Parameterization".
            string nullMemberName = parameterization == null ? "Parameterization" : keyword == null ? "Keyword" : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "TSqlParameterizationOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The __filler argument exists only to give this unvalidated constructor a distinct
        /// signature; the serializer's CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]

        protected TSqlParameterizationOption(TSqlKeyword parameterization, TSqlSimpleForcedKeyword keyword, int __filler)
        : base(0)
        {
            this.Parameterization = parameterization;
            this.Keyword = keyword;

        }

        /// <summary>
        /// Validates like the two-argument constructor, then keeps the source location and marks
        /// the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]

        internal TSqlParameterizationOption(TSqlKeyword parameterization, TSqlSimpleForcedKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(parameterization, keyword) ? parameterization : null, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlParameterizationOption(ref LocationInfo locationInfo, TSqlKeyword parameterization, TSqlSimpleForcedKeyword keyword)
        : base(ref locationInfo, false)
        {
            this.Parameterization = parameterization;
            this.Keyword = keyword;

        }

        /// <summary>
        /// Assigns no children, so both stay null whatever isError says.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlParameterizationOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Called by NodeFactory to wrap text as an error node with both children null.
        /// </summary>
        [ExcludeFromCodeCoverage]

        protected internal TSqlParameterizationOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Called by NodeFactory; it always marks the node as an error and leaves both children
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlParameterizationOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]

        protected TSqlParameterizationOption(PlainAtom node)
            : base(node)
        {
        }

#endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.ParameterizationOption;
            }
        }

        /// <summary>
        /// Slot 0 is Parameterization and slot 1 is Keyword; any other index throws
        /// ArgumentException. SlotCount, WriteChildren and Replace must keep this order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Parameterization);
                case 1:
                    return slot.Fill(this.Keyword);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Gives the Factory property its error nodes and builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlParameterizationOption, Builder>
        {
            protected override TSqlParameterizationOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlParameterizationOption(ref location);
            }

            protected override TSqlParameterizationOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlParameterizationOption(text);
            }

            public override Builder CreateBuilder(TSqlParameterizationOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Builder class is used to create instances of TSqlParameterizationOption
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlParameterizationOption>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's Keyword, so an unchanged build
            /// reproduces the same value.
            /// </summary>
            public Builder(TSqlParameterizationOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                }
            }

            public override int TypeId => TSqlConstants.ParameterizationOption;

            TSqlSimpleForcedKeyword keyword;
            public TSqlSimpleForcedKeyword Keyword
            {
                get { return this.keyword; }
                set
                {
                    // A fresh builder refuses null, since it has nothing to fall back on; with an
                    // origin, null is allowed and later makes Copy reuse the origin's Keyword.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// If there is an origin, Parameterization always comes from it through Copy. Otherwise
            /// TSqlEmit builds the node from keyword and Comments, and an ArgumentNullException, as
            /// when Keyword was never assigned, is rethrown through GetMissingMemberException.
            /// </summary>
            protected override TSqlParameterizationOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(keyword, CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.ParameterizationOption(keyword, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlParameterizationOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in the same
            /// order and with the same types.
            /// </summary>
            protected override void WriteChildren(TSqlParameterizationOption node, SerializerContext ctx)
            {
                ctx.Write(node.Parameterization);
                ctx.Write(node.Keyword);
            }

            protected override TSqlParameterizationOption CreateObject(SerializerContext ctx)
            {
                return new TSqlParameterizationOption((TSqlKeyword)ctx.Read(), (TSqlSimpleForcedKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Serves as the Key of this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723841953683L;


        /// <summary>
        /// Create a copy of this TSqlParameterizationOption, optionally with some modifications.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlParameterizationOption Copy(TSqlSimpleForcedKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current Keyword, so Copy() duplicates both children and
            // Copy(k) swaps in only k; TrackCopy then registers the result.
            var result = TSqlEmit.Instance.CreateParameterizationOption(this.Parameterization, keyword == null ? this.Keyword : keyword);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Builds a new node from each child after ctx.Apply, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateParameterizationOption(
                    ctx.Apply<TSqlKeyword>(this.Parameterization),
                    ctx.Apply<TSqlSimpleForcedKeyword>(this.Keyword)
                );
        }

    }
}
