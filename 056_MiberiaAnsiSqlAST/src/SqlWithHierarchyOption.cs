/*
 * Models the WITH HIERARCHY OPTION clause of a data control statement as a syntax tree node built
 * from three required keywords: With, Hierarchy and Option_. The internal constructors validate
 * all three through MemberValidation, then hand off to protected constructors that store them. The
 * error and raw-text constructors store nothing. Slot access, serialization and replacement all
 * visit the keywords in the same order. The nested Builder has no keyword setters: it either
 * copies its origin or asks SqlEmit for a node built from its comments.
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

    public class SqlWithHierarchyOption : SqlCompound,
        ISqlDataControlStatementOption
    {
        /// <summary>
        /// These keyword fields are set only by the two assigning constructors. On error or
        /// raw-text nodes they remain null.
        /// </summary>
        public readonly SqlKeyword With;

        public readonly SqlKeyword Hierarchy;

        public readonly SqlKeyword Option_;

        public const string NodeName = "WithHierarchyOption";

        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to identify the serializer for this node type.
        /// </summary>
        private const long uniqueKey = 639276723485556071L;

        #region Constructors

        /// <summary>
        /// MemberValidation runs before the chained constructor assigns anything, so a null keyword
        /// throws ArgumentNullException and no node is created. The null! branch is never reached,
        /// because validation returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWithHierarchyOption(SqlKeyword @with, SqlKeyword hierarchy, SqlKeyword option_) : this((MemberValidation(@with, hierarchy, option_) ? @with : null!), hierarchy, option_, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword @with, SqlKeyword hierarchy, SqlKeyword option_)
        {
            // The chained conditional stops at the first null in parameter order. For example, if
            // only option_ is null the exception names Option_, and if @with and hierarchy are
            // both null it names With.
            string param_error = @with is null ? nameof(With) : hierarchy is null ? nameof(Hierarchy) : option_ is null ? nameof(Option_) : null;
            if (param_error is not null) throw new ArgumentNullException(param_error, "SqlWithHierarchyOption must not contain null members.");
            
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlWithHierarchyOption(SqlKeyword @with, SqlKeyword hierarchy, SqlKeyword option_, int __filler) : base(0)
        {
            With = @with;
            Hierarchy = hierarchy;
            Option_ = option_;
        }


        /// <summary>
        /// Applies the same validation, then chains to the constructor that records the location
        /// and passes false for isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWithHierarchyOption(SqlKeyword @with, SqlKeyword hierarchy, SqlKeyword option_, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(@with, hierarchy, option_) ? @with : null!), hierarchy, option_)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlWithHierarchyOption(ref LocationInfo locationInfo, SqlKeyword @with, SqlKeyword hierarchy, SqlKeyword option_) : base(ref locationInfo, false)
        {
            With = @with;
            Hierarchy = hierarchy;
            Option_ = option_;
        }

        [ExcludeFromCodeCoverage]
        protected SqlWithHierarchyOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlWithHierarchyOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true for isError and assigns no keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWithHierarchyOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlWithHierarchyOption(PlainAtom node) : base(node)
        {
        }
        #endregion



        #region Members

        #region IAst Members

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.WithHierarchyOption; }
        }
        #endregion


        #region Compound Members

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)  
        {
            switch (index)
            {
                // Slot indexes 0, 1 and 2 map to With, Hierarchy and Option_. Any other index
                // throws ArgumentException, which matches SlotCount of 3.
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Hierarchy);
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
        /// The factory is built the first time it is read and reused after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlWithHierarchyOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion


        #region Copy method

        /// <summary>
        /// No keyword can be overridden here, so the copy reuses the same three keyword nodes.
        /// TrackCopy records the link to this node using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWithHierarchyOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateWithHierarchyOption(With, Hierarchy, Option_);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion


        #region Replacer process

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every keyword is passed through the replacer context on its own before SqlEmit
            // builds the new node.
            return SqlEmit.Instance.CreateWithHierarchyOption(ctx.Apply(With), ctx.Apply(Hierarchy), ctx.Apply(Option_));
        }

        #endregion

        #region Factory and Builder

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlWithHierarchyOption, Builder>
        {
            protected override SqlWithHierarchyOption CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWithHierarchyOption(ref location);
            }

            protected override SqlWithHierarchyOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWithHierarchyOption(text);
            }

            public override Builder CreateBuilder(SqlWithHierarchyOption node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Compound Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWithHierarchyOption>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Keywords are written as With, Hierarchy, Option_. CreateObject reads them in the
            /// same order, so both methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlWithHierarchyOption node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Hierarchy);
                ctx.Write(node.Option_);
            }

            protected override SqlWithHierarchyOption CreateObject(SerializerContext ctx)
            {
                // The three reads are evaluated left to right and passed to the filler
                // constructor, which assigns them directly.
                return new SqlWithHierarchyOption((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder class

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWithHierarchyOption>
        {
            /// <summary>
            /// No keyword members are stored. An origin, if given, goes to the base builder.
            /// </summary>
            public Builder(SqlWithHierarchyOption origin = default) : base(origin)
            {
            }

            public override int TypeId => SqlConstants.WithHierarchyOption;

            /// <summary>
            /// A builder with an origin returns a tracked copy of it. Otherwise SqlEmit builds the
            /// node from the builder's Comments alone, and an ArgumentNullException is rethrown as
            /// the exception from GetMissingMemberException.
            /// </summary>
            protected override SqlWithHierarchyOption BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(this.CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.WithHierarchyOption(this.Comments);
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
