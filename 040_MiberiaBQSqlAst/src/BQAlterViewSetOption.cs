/*
 * Represents the SET OPTIONS clause of a BigQuery ALTER VIEW statement as an immutable syntax node
 * holding a Set keyword and a BQOptions child. Nodes come from constructors that reject null
 * children, from the nested Builder, which collects options and hands creation to BQEmit, or from
 * the Serializer, which writes the two children in slot order and reads them back in that order.
 * Copy and Replace return new nodes built through BQEmit instead of changing this one. The static
 * Factory supplies error nodes and builders on demand.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Snowflake.SnowConvert.Testbed.Contracts;
using SnowFlake.Common.Script.Ast;

namespace Miberia.BQ.Sql.Ast
{
    /// <summary>
    /// <see href="https://cloud.google.com/bigquery/docs/reference/standard-sql/data-definition-language#statement_syntax_120"/>
    /// </summary>
    [CategoryAttribute("DDL Content", true, false)]
    [GrammarElementAttribute("SET OPTIONS", true, false)]
    public class BQAlterViewSetOption : BQCompound, ISqlAlterViewOption
    {
        public const string NodeName = "AlterViewSetOption";
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type's serializer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723730195875L;
        #region Child indexes

        /// <summary>
        /// Children in slot order: Set is slot 0 and Options is slot 1, matching GetSlot and the
        /// serializer's write order.
        /// </summary>
        public readonly SqlKeyword Set;
        public readonly BQOptions Options;

        #endregion

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// the base constructor runs. The conditional always yields set, because validation either
        /// throws or returns true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        #region Constructors
        internal BQAlterViewSetOption(SqlKeyword set, BQOptions options)
            : this(MemberValidation(set, options) ? set : default, options, 0)
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword set, BQOptions options)
        {
            // Only the first null child is reported: if both are null, the exception names Set.
            var nullArgument = default(string);
            if (set is default(SqlKeyword)) nullArgument = "Set";
            else if (options is default(BQOptions)) nullArgument = "Options";
            if (nullArgument != default) throw new ArgumentNullException(nullArgument,
"BQAlterViewSetOption must not contain null members.");
            return true;
        }
        /// <summary>
        /// Skips MemberValidation, so callers such as Serializer.CreateObject pass children without
        /// the null check. The int parameter only selects this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQAlterViewSetOption(SqlKeyword set, BQOptions options, int __filler)
            : base(0)
        {
            Set = set;
            Options = options;
        }

        /// <summary>
        /// Validates like the plain constructor, but also records the source location and passes
        /// isError false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal BQAlterViewSetOption(SqlKeyword set, BQOptions options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(set, options) ? set : default, options)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQAlterViewSetOption(ref LocationInfo locationInfo, SqlKeyword set, BQOptions options)
            : base(ref locationInfo, false)
        {
            Set = set;
            Options = options;
        }

        /// <summary>
        /// Whatever isError is, Set and Options are left unassigned (null).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQAlterViewSetOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; both children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal BQAlterViewSetOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node for a location by always passing isError true; both children stay
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal BQAlterViewSetOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a PlainAtom through the base without assigning either child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQAlterViewSetOption(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.AlterViewSetOption;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 fills Set and index 1 fills Options; any other index throws, consistent with
            // SlotCount of 2.
            switch (index)
            {
                case 0: return slot.Fill(Set);
                case 1: return slot.Fill(Options);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<BQAlterViewSetOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<BQAlterViewSetOption>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(BQAlterViewSetOption node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: Set first, then
                // Options.
                ctx.Write(node.Set);
                ctx.Write(node.Options);
            }
            /// <summary>
            /// Uses the overload that skips MemberValidation.
            /// </summary>
            protected override BQAlterViewSetOption CreateObject(SerializerContext ctx)
                => new BQAlterViewSetOption((SqlKeyword)ctx.Read(), (BQOptions)ctx.Read(), 0);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQAlterViewSetOption>
        {
            /// <summary>
            /// Holds either a ready BQOptions value or a child builder; the builder has no member
            /// for Set.
            /// </summary>
            Member<BQOptions> options;
            static MemberAccessor<BQOptions, Builder> accessor;

            public Builder(BQAlterViewSetOption origin = default) : base(origin)
            {
                // Only Options is seeded from the origin; Set is carried over later by
                // Origin.Copy.
                if (origin != default)
                {
                    options.Value = origin.Options;
                }
            }

            public override int TypeId => BQConstants.AlterViewSetOption;

            public BQOptions Options
            {
                get { return options.Value; }
                set
                {
                    options.SetValue(

value ?? throw new ArgumentNullException(

"value", "Options value can't be null."), this);
                }
            }
            public TBuilder GetOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : BQOptions
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The base GetBuilder receives the member by reference, so the child builder it
                // returns is stored in options.
                return GetBuilder(factory, ref options);
            }

            public BQOptions.Builder GetOptionsBuilder()
            {
                return GetOptionsBuilder(BQOptions.Factory);
            }

            public void SetOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : BQOptions
            {
                options.SetBuilder(builder, this);
            }

            public MemberProxy<BQOptions> GetOptionsSlot()
            {
                return CreateMemberProxy(this, Accessor);
            }
            /// <summary>
            /// A cached delegate that returns a reference to the options field, letting the proxy
            /// from GetOptionsSlot read and write it.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            static MemberAccessor<BQOptions, Builder> Accessor => accessor ?? (accessor = member => ref member.options);
            protected override BQAlterViewSetOption BuildImpl()
            {
                // With an origin, the node is copied. A pending child builder wins over a stored
                // value, and if neither is present an error options node from BQEmit is used. For
                // example, with no builder and a null value the copy gets ErrorOptions().
                if (Origin != default)
                {
                    return Origin.Copy(
options: (options.Builder?.Build() ?? options.Value) ?? BQEmit.Instance.ErrorOptions(),

                        trackerTokenSource: CopyTrackerToken
                    );
                }
                // Without an origin, BQEmit creates the node from options and the builder's
                // comments only. An ArgumentNullException raised there is rethrown as the
                // builder's missing-member exception.
                try
                {
                    return BQEmit.Instance.AlterViewSetOption(
options: (options.Builder?.Build() ?? options.Value) ?? BQEmit.Instance.ErrorOptions(),

                        comments: Comments
                    );

                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQAlterViewSetOption, Builder>
        {
            /// <summary>
            /// Error nodes use the constructors that leave both children null.
            /// </summary>
            protected override BQAlterViewSetOption CreateErrorNode(ref LocationInfo location) => new BQAlterViewSetOption(ref location);

            protected override BQAlterViewSetOption CreateErrorNode(Sequence<PlainAtom> text) => new BQAlterViewSetOption(text);

            public override Builder CreateBuilder(BQAlterViewSetOption node) => new Builder(node);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public BQAlterViewSetOption Copy(
BQOptions options = default,

            ICopyTrackerTokenSource trackerTokenSource = default
        )
        {
            // A null argument keeps the current Options; Set is always carried over unchanged.
            var result = BQEmit.Instance.CreateAlterViewSetOption(
Set,
options ?? Options                );
            // Links the copy to this node through the optional token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through ctx.Apply, in slot order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => BQEmit.Instance.CreateAlterViewSetOption(
ctx.Apply(Set),
ctx.Apply(Options)        );
    }
}
