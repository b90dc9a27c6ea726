/*
 * Represents a Spark OPTIONS clause as an immutable AST node holding the OPTIONS keyword and an
 * argument list, both required. The public constructors validate both children and then hand off
 * to protected constructors that only store them; the overload with the extra int skips validation
 * and is used by deserialization. GetSlot, the nested Serializer and CreateObject all handle the
 * two children in the same order. The nested Builder keeps an editable argument list and builds
 * either by copying an origin node or through SparkEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    /// OPTIONS clause with its argument list
    /// </summary>
    /// <code>
    /// "OPTIONS", option-list
    /// </code>
    public class SparkOptions : SparkCompound
    {
        /// <summary>
        /// Full Option
        /// </summary>
        public readonly SparkKeyword Options;
        /// <summary>
        /// All Args
        /// </summary>
        public readonly SqlArgumentList Args;
        /// <summary>
        /// Node name for <see cref="SparkOptions"/>
        /// </summary>
        public const string NodeName = nameof(Options);

        /// <summary>
        /// Cached factory, created on the first read of Factory and then reused.
        /// </summary>
        private static SparkOptionsBuilder factory;

        /// <summary>
        /// Constructs an instance of the <see cref="SparkOptions"/>. All parameters specified are required and must not be null, or a <see cref="System.ArgumentNullException"/> will be thrown if any of them are null.
        /// Another means of constructing the type is to use the <see cref="SparkEmit.Options"/> method, which automatically sets the location for you.
        /// Copying a <see cref="SparkOptions"/> on the other hand will ensure that the location is copied, which can be useful when scripting the AST, for instance.
        /// </summary>
        /// <param name="options">OPTIONS keyword</param>
        /// <param name="args">Option argument list</param>
        /// <remarks>
        /// <para>
        ///<para>
        /// Throws Argument Null Exception if any required members are null.
        /// </para>
        /// </para>
        /// </remarks>
        [ExcludeFromCodeCoverage()]
        internal SparkOptions(
            SparkKeyword options,
            SqlArgumentList args) : this(MemberValidation(options, args) ? options : default, args, default(int))
        {
        }

        /// <summary>
        /// Always returns true or throws, so it runs inside the ternary of the chained constructor
        /// call before any field is stored.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SparkKeyword options, SqlArgumentList args)
        {
            // The keyword is checked first. With both null the exception names "Options"
            // (NodeName); with only the list null it names "Args".
            string mia = (options == null) ? NodeName : (args == null) ? nameof(Args) : default;
            if (mia != null)
            {
                throw new ArgumentNullException(mia, $"{nameof(SparkOptions)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without validation and calls base(0). The int only separates this
        /// overload, and Serializer.CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SparkOptions(
            SparkKeyword options,
            SqlArgumentList args,
            int __filler) : base(0)
        {
            this.Options = options;
            this.Args = args;
        }

        /// <summary>
        /// Validates both children, then passes the location by reference to the storing
        /// constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SparkOptions(
            SparkKeyword options,
            SqlArgumentList args,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(options, args) ? options : default, args)
        {
        }

        /// <summary>
        /// Marks the node as not an error (isError false) and stores the children as given.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SparkOptions(
            ref LocationInfo locationInfo,
            SparkKeyword options,
            SqlArgumentList args) : base(ref locationInfo, false)
        {
            this.Options = options;
            this.Args = args;
        }

        [ExcludeFromCodeCoverage()]
        protected SparkOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage()]
        protected internal SparkOptions(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error-node form used by the factory: passes isError true and leaves both children unset.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SparkOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage()]
        protected SparkOptions(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return SparkConstants.Options; }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            // Slot 0 is the keyword and slot 1 the argument list. This order must match SlotCount
            // and the serializer's write and read order.
            switch (index)
            {
                case 0: return slot.Fill(Options);
                case 1: return slot.Fill(Args);
                // Index 2 or above throws, as does any negative index.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            // Matches the two cases GetSlot handles.
            get { return 2; }
        }

        [ExcludeFromCodeCoverage()]
        public static new Factory<SparkOptions, SparkOptions.Builder> Factory
        {
            // Created lazily on first access and reused; new hides the base type's Factory.
            get { return factory ?? (factory = new SparkOptions.SparkOptionsBuilder()); }
        }

        [ExcludeFromCodeCoverage()]
        public SparkOptions Copy(
            SqlArgumentList args = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null args keeps the current list. The keyword is always reused because Copy takes
            // no keyword parameter.
            SparkOptions ret = SparkEmit.Instance.CreateOptions(
                this.Options,
                args ?? this.Args
            );
            // Records this node as the copy's source in the tracker, which Replace does not do.
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from both children after the replacer context has processed each
            // one, the keyword included.
            return SparkEmit.Instance.CreateOptions(
                ctx.Apply(this.Options),
                ctx.Apply(this.Args)
            );
        }

        /// <summary>
        /// Both CreateErrorNode overloads return nodes with no children set.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class SparkOptionsBuilder : Factory<SparkOptions, Builder>
        {
            [ExcludeFromCodeCoverage()]
            protected override SparkOptions CreateErrorNode(ref LocationInfo location) { return new SparkOptions(ref location); }
            [ExcludeFromCodeCoverage()]
            protected override SparkOptions CreateErrorNode(Sequence<PlainAtom> text) { return new SparkOptions(text); }
            [ExcludeFromCodeCoverage()]
            public override Builder CreateBuilder(SparkOptions node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SparkOptions>
        {
            [ExcludeFromCodeCoverage()]
            public override long Key
            {
                get { return uniqueKey; }
            }
            [ExcludeFromCodeCoverage()]
            protected override void WriteChildren(SparkOptions node, SerializerContext ctx)
            {
                // The keyword is written first and the list second, the order in which
                // CreateObject reads them back.
                ctx.Write<SparkKeyword>(node.Options);
                ctx.Write<SqlArgumentList>(node.Args);
            }
            [ExcludeFromCodeCoverage()]
            protected override SparkOptions CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first read yields the keyword and
                // the second the list. The 0 selects the non-validating constructor.
                return new SparkOptions((SparkKeyword)ctx.Read(), (SqlArgumentList)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 638507772371474770L;

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SparkOptions>
        {
            /// <summary>
            /// Copies only the argument list. The keyword is not a builder member, and the copy
            /// path reuses the origin's keyword.
            /// </summary>
            [ExcludeFromCodeCoverage()]
            public Builder(SparkOptions origin = null) : base(origin) { if (origin != null) { this.args.Value = origin.Args; }; }


            [ExcludeFromCodeCoverage()]
            public override int TypeId { get { return SparkConstants.Options; } }


            private Member<SqlArgumentList> args;

            [ExcludeFromCodeCoverage()]
            public SqlArgumentList Args
            {
                get
                {
                    return this.args.Value;
                }
                set
                {
                    // Rejects null because the argument list is required.
                    this.args.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Args)} value can't be null."), this);
                }
            }

            [ExcludeFromCodeCoverage()]
            public TBuilder GetArgsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlArgumentList
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.args);
            }

            [ExcludeFromCodeCoverage()]
            public SqlArgumentList.Builder GetArgsBuilder()
            {
                // Shortcut that passes SqlArgumentList.Factory, for the plain list type.
                return GetArgsBuilder<SqlArgumentList, SqlArgumentList.Builder>(SqlArgumentList.Factory);
            }

            [ExcludeFromCodeCoverage()]
            public void SetArgsBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlArgumentList
            {
                this.args.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage()]
            public MemberProxy<SqlArgumentList> GetArgsSlot()
            {
                // The static lambda returns the field by reference, so the proxy works on the
                // builder's own member.
                return CreateMemberProxy(this, static (builder) => ref builder.args);
            }

            [ExcludeFromCodeCoverage()]
            protected override SparkOptions BuildImpl()
            {
                // With an origin, copies it and passes the copy-tracker token. A nested list
                // builder's result is preferred over a directly set list.
                if (this.Origin != null) { return this.Origin.Copy(args: this.args.Builder?.Build() ?? this.args.Value, this.CopyTrackerToken); }
                // Without an origin, builds through SparkEmit with the builder's comments. An
                // ArgumentNullException raised there is rethrown as the builder's missing-member
                // exception.
                try { return SparkEmit.Instance.Options(args: this.args.Builder?.Build() ?? this.args.Value, this.Comments); }
                catch (ArgumentNullException ane) { throw GetMissingMemberException(ane); }
            }
        }
    }
}
