/*
 * Models a BigQuery view name that carries an options list as the immutable node BQNameOption,
 * plus an extension that pulls the first BQOptions clause out of a CREATE VIEW specification.
 * BQNameOption is a SqlName whose name queries are answered entirely by its inner Name, so code
 * that reads names sees the wrapped name while ViewOptions travels alongside. The node has two
 * slots, Name and ViewOptions, which GetSlot, the Serializer, Copy and Replace all use in that
 * order. New instances come from validating constructors, from the Builder through BQEmit, or from
 * the Factory for error nodes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Testbed.Contracts;
using SnowFlake.Common.Script.Ast;

namespace Miberia.BQ.Sql.Ast
{

    /// <summary>
    /// Extension helpers for SqlCreateView nodes.
    /// </summary>
    public static class BQCreateViewExtensions
    {
        /// <summary>
        /// Gets the CreateView view_option_list clause if exist
        /// 
        /// create_view:
        ///     like regular create view, private create view
        /// </summary>
        /// <param name="createView">CreateView AST</param>
        public static BQOptions ViewOptionListClause(this SqlCreateView createView)
        {
            // Scans ViewSpecification in order and returns the first clause that is a BQOptions.
            // If there is no such clause, or the specification is empty, the result is null.
            return createView.ViewSpecification
                .FirstOrDefault(clause => clause is BQOptions) as BQOptions;
        }
    }
    #region name_option

    /// <summary>
    /// Represent a name with viewOptions optional
    /// 
    ///  * Representa un nombre junto con un viewOptions opcional
    /// </summary>
    /// <!--
    /// name_option:
    ///   table_name [view_columns] opt_view_options_with_attribute
    /// view_options:
    ///  [cluster_by] [partition_by] [ OPTIONS (view_options) ]
    /// view_columns:
    ///   ( view_column[, ...])
    /// view_column:
    ///   view_name [view_column_with_attribute][view_column_OPTIONS]			 
    /// -->
    ///<seealso href="https://cloud.google.com/bigquery/docs/reference/standard-sql/data-definition-language#create_view"/>
    public class BQNameOption : SqlName
    {
        public const string NodeName = "NameOption";
        /// <summary>
        /// Filled once by the static constructor from BQLanguageServices.InitToken. Every instance
        /// constructor reads it and discards the value.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this type's serializer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723730198022L;

        #region Child indexes

        /// <summary>
        /// Slot 0 is Name and slot 1 is ViewOptions, the order used by GetSlot, the serializer and
        /// Replace.
        /// </summary>
        public readonly SqlName Name;
        public readonly BQOptions ViewOptions;

        #endregion

        /// <summary>
        /// Yields exactly one entry, the inner name in Simple format; ViewOptions contributes
        /// nothing.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<string> Names
        {
            get
            {
                yield return Name.GetName(NameFormat.Simple);

            }
        }

        public override string GetName(NameFormat format)
        {
            // The options add nothing to the name: every format reads the inner name.
            return Name.GetName(format);
        }

        #region Constructors

        /// <summary>
        /// Binds the node to the BigQuery language services singleton.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => BQLanguageServices.Instance;

        static BQNameOption()
        {
            InitToken = BQLanguageServices.InitToken;
        }

        /// <summary>
        /// Validates both children before delegating. The conditional always yields name, because
        /// MemberValidation throws or returns true, so a null child fails before the base
        /// constructor runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal BQNameOption(SqlName name,BQOptions viewOptions)
            : this(MemberValidation(name, viewOptions) ? name : default, viewOptions, 0)
        {
        }


        /// <summary>
        /// Reports only the first null child, checking Name before ViewOptions.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name,BQOptions viewOptions)
        {
            var nullArgument = default(string);
            if (name is default(SqlName)) nullArgument = "Name";
            else if (viewOptions is default(BQOptions)) nullArgument = "ViewOptions";
            if (nullArgument != default) throw new ArgumentNullException(nullArgument,
"BQNameOption must not contain null members.");
            return true;
        }
        /// <summary>
        /// Unvalidated path used by Serializer.CreateObject; the int parameter only distinguishes
        /// this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQNameOption(SqlName name,BQOptions viewOptions , int __filler)
            : base(0)
        {
		// The read result is discarded; the line only references the static token.
		_ = InitToken;
            Name = name;
            ViewOptions = viewOptions;
        }

        /// <summary>
        /// Validates, records the source location, and passes isError false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal BQNameOption(SqlName name,BQOptions viewOptions, ref LocationInfo locationInfo)
            : this( ref locationInfo, MemberValidation(name, viewOptions) ? name : default,viewOptions)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQNameOption(ref LocationInfo locationInfo,SqlName name,BQOptions viewOptions)
            : base(ref locationInfo, false)
        {
        	_ = InitToken;
            Name = name;
            ViewOptions = viewOptions;
        }

        /// <summary>
        /// Error-path constructor; Name and ViewOptions stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQNameOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        	_ = InitToken;
        }

        /// <summary>
        /// Error node from raw text, with no children assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal BQNameOption(Sequence<PlainAtom> text)
            : base(text)
        {
        	_ = InitToken;
        }

        /// <summary>
        /// Error node for a location, always flagged by passing isError true to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal BQNameOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        	_ = InitToken;
        }

        /// <summary>
        /// Wraps a PlainAtom without assigning children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQNameOption(PlainAtom node)
            : base(node)
        {
        	_ = InitToken;
        }

        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.NameOption;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Any index other than 0 or 1 throws, matching SlotCount.
            switch (index)
            {
                case 0: return slot.Fill(Name);
                case 1: return slot.Fill(ViewOptions);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created on first access and cached.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<BQNameOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<BQNameOption>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(BQNameOption node, SerializerContext ctx)
            {
                // Name is written before ViewOptions, and CreateObject reads them back in that
                // order.
                ctx.Write(node.Name);
                ctx.Write(node.ViewOptions);
            }
            /// <summary>
            /// Goes through the unvalidated constructor, bypassing MemberValidation.
            /// </summary>
            protected override BQNameOption CreateObject(SerializerContext ctx)
                => new BQNameOption((SqlName)ctx.Read(),(BQOptions)ctx.Read(), 0);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQNameOption>
        {
            /// <summary>
            /// Each member holds a value or a child builder; accessorB serves name and accessorA
            /// serves viewOptions.
            /// </summary>
            Member<SqlName> name;
            Member<BQOptions> viewOptions;
            static MemberAccessor<SqlName, Builder> accessorB;
            static MemberAccessor<BQOptions, Builder> accessorA;

            public Builder(BQNameOption origin = default) : base(origin)
            {
                // Both members start from the origin's children, so a builder that edits one child
                // keeps the other.
                if (origin != default)
                {
                    name.Value=origin.Name;
                    viewOptions.Value = origin.ViewOptions;
                }
            }

            public override int TypeId => BQConstants.NameOption;

            public SqlName Name
            {
                get { return name.Value; }
                set
                {
                    name.SetValue(

value ?? throw new ArgumentNullException(

"value", "Name value can't be null."), this);
                }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The base GetBuilder receives the name member by reference and stores the
                // returned child builder in it.
                return GetBuilder(factory, ref name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // Proxy over the name field, reached through the cached AccessorB delegate.
                return CreateMemberProxy(this, AccessorB);
            }
            public BQOptions ViewOptions
            {
                get { return viewOptions.Value; }
                set
                {
                    viewOptions.SetValue(

value ?? throw new ArgumentNullException(

"value", "ViewOptions value can't be null."), this);
                }
            }
            public TBuilder GetViewOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : BQOptions
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref viewOptions);
            }

            public BQOptions.Builder GetViewOptionsBuilder()
            {
                return GetViewOptionsBuilder(BQOptions.Factory);
            }

            public void SetViewOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : BQOptions
            {
                viewOptions.SetBuilder(builder, this);
            }

            public MemberProxy<BQOptions> GetViewOptionsSlot()
            {
                // Proxy over the viewOptions field, reached through AccessorA.
                return CreateMemberProxy(this, AccessorA);
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            static MemberAccessor<SqlName, Builder> AccessorB => accessorB ?? (accessorB = member => ref member.name);
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            static MemberAccessor<BQOptions, Builder> AccessorA => accessorA ?? (accessorA = member => ref member.viewOptions);
            protected override BQNameOption BuildImpl()
            {
                // For a copy, name.GetValue() is passed as is, and Copy falls back to the origin's
                // Name when it is null. viewOptions prefers a pending builder, then the stored
                // value, then BQEmit's error options; for example, with neither a builder nor a
                // value present the copy gets ErrorOptions().
                if (Origin != default)
                {
                    return Origin.Copy(
name: name.GetValue(),
viewOptions: (viewOptions.Builder?.Build() ?? viewOptions.Value) ?? BQEmit.Instance.ErrorOptions(),

                        trackerTokenSource: CopyTrackerToken
                    );
                }
                // Without an origin, BQEmit builds the node from the two members, and no comments
                // are passed. An ArgumentNullException raised during creation is rethrown as the
                // builder's missing-member exception.
                try
                {
                    return BQEmit.Instance.NameOption(
 name: name.GetValue(),
viewOptions: (viewOptions.Builder?.Build() ?? viewOptions.Value) ?? BQEmit.Instance.ErrorOptions()

                    );

                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQNameOption, Builder>
        {
            /// <summary>
            /// Error nodes leave both children null.
            /// </summary>
            protected override BQNameOption CreateErrorNode(ref LocationInfo location) => new BQNameOption(ref location);

            protected override BQNameOption CreateErrorNode(Sequence<PlainAtom> text) => new BQNameOption(text);

            /// <summary>
            /// Builders are seeded from the given node's children.
            /// </summary>
            public override Builder CreateBuilder(BQNameOption node) => new Builder(node);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public BQNameOption Copy(
SqlName name = default,
BQOptions viewOptions = default,

            ICopyTrackerTokenSource trackerTokenSource = default
        )
        {
            // Each null argument keeps the current child, so Copy() with no arguments reproduces
            // both children.
            var result = BQEmit.Instance.CreateNameOption(
name ?? Name,
viewOptions ?? ViewOptions                );
            // Records the copy relation through the optional token source before returning.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child goes through ctx.Apply before BQEmit builds the replacement node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => BQEmit.Instance.CreateNameOption(
ctx.Apply(Name),
ctx.Apply(ViewOptions)        );
    }
    #endregion

}
