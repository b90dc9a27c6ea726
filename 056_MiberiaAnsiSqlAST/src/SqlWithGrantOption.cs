/*
 * Models the three-keyword WITH GRANT OPTION clause of a data control statement as a syntax tree
 * node whose children are the With, Grant and Option_ keywords. The validating internal
 * constructors reject any null keyword before the protected constructors assign them. The error
 * and raw-text constructors leave all three unset. GetSlot, the Serializer and Replace all walk
 * the keywords in the same With, Grant, Option_ order. The nested Builder exposes no keyword
 * members: given an origin it copies that node, otherwise it asks SqlEmit for a node built from
 * the builder's comments.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    public class SqlWithGrantOption : SqlCompound,
        ISqlDataControlStatementOption
    {
        /// <summary>
        /// The three keyword fields are required by the validating constructors but stay null on
        /// error and raw-text nodes.
        /// </summary>
        public readonly SqlKeyword With;

        public readonly SqlKeyword Grant;

        public readonly SqlKeyword Option_;

        public const string NodeName = "WithGrantOption";

        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to identify the serializer for this node type.
        /// </summary>
        private const long uniqueKey = 639276723485554145L;

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal SqlWithGrantOption(SqlKeyword @with, SqlKeyword grant, SqlKeyword option_) : this((MemberValidation(@with, grant, option_) ? @with : null!), grant, option_, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword @with, SqlKeyword grant, SqlKeyword option_)
        {
            // Checks the arguments in declaration order and reports only the first null. For
            // example, if grant and option_ are both null, the exception names Grant.
            string param_error = @with is null ? nameof(With) : grant is null ? nameof(Grant) : option_ is null ? nameof(Option_) : null;
            if (param_error is not null) throw new ArgumentNullException(param_error, "SqlWithGrantOption must not contain null members.");
            
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlWithGrantOption(SqlKeyword @with, SqlKeyword grant, SqlKeyword option_, int __filler) : base(0)
        {
            With = @with;
            Grant = grant;
            Option_ = option_;
        }


        /// <summary>
        /// Location-aware form of the same check, ending in the constructor that passes false for
        /// isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWithGrantOption(SqlKeyword @with, SqlKeyword grant, SqlKeyword option_, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(@with, grant, option_) ? @with : null!), grant, option_)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlWithGrantOption(ref LocationInfo locationInfo, SqlKeyword @with, SqlKeyword grant, SqlKeyword option_) : base(ref locationInfo, false)
        {
            With = @with;
            Grant = grant;
            Option_ = option_;
        }

        [ExcludeFromCodeCoverage]
        protected SqlWithGrantOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlWithGrantOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlWithGrantOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlWithGrantOption(PlainAtom node) : base(node)
        {
        }
        #endregion



        #region Members

        #region IAst Members

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.WithGrantOption; }
        }
        #endregion


        #region Compound Members

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)  
        {
            switch (index)
            {
                // Slots 0 to 2 follow the keyword order. Any other index throws, which matches
                // SlotCount of 3.
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Grant);
                case 2: return slot.Fill(Option_);
                default: throw new ArgumentException("Index out of bounds");
            } 
        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        #endregion


        #region Node Factories

        /// <summary>
        /// Created the first time it is read and then shared.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlWithGrantOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion


        #region Copy method

        /// <summary>
        /// Copy takes no member overrides, so the copy always carries the same three keyword nodes.
        /// Only the tracker token source can differ between calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWithGrantOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateWithGrantOption(With, Grant, Option_);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion


        #region Replacer process

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword goes through the replacer context separately before SqlEmit builds the
            // new node.
            return SqlEmit.Instance.CreateWithGrantOption(ctx.Apply(With), ctx.Apply(Grant), ctx.Apply(Option_));
        }

        #endregion

        #region Factory and Builder

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlWithGrantOption, Builder>
        {
            protected override SqlWithGrantOption CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWithGrantOption(ref location);
            }

            protected override SqlWithGrantOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWithGrantOption(text);
            }

            public override Builder CreateBuilder(SqlWithGrantOption node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Compound Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWithGrantOption>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the three reads in CreateObject. C# evaluates those
            /// arguments left to right, so they fill With, Grant and Option_ in that order.
            /// </summary>
            protected override void WriteChildren(SqlWithGrantOption node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Grant);
                ctx.Write(node.Option_);
            }

            protected override SqlWithGrantOption CreateObject(SerializerContext ctx)
            {
                // Builds through the filler constructor, which assigns the keywords read from the
                // stream directly.
                return new SqlWithGrantOption((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder class

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWithGrantOption>
        {
            /// <summary>
            /// The builder keeps no keyword state of its own; apart from the origin it relies on
            /// what the base builder holds.
            /// </summary>
            public Builder(SqlWithGrantOption origin = default) : base(origin)
            {
            }

            public override int TypeId => SqlConstants.WithGrantOption;

            /// <summary>
            /// An origin is copied unchanged except for copy tracking. Without one, only the
            /// builder's Comments go to SqlEmit, and an ArgumentNullException is rethrown as the
            /// exception from GetMissingMemberException.
            /// </summary>
            protected override SqlWithGrantOption BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(this.CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.WithGrantOption(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion


        #endregion
    }
}
