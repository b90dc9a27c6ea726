/*
 * Represents a parsed T-SQL RAISERROR statement as an immutable syntax node with three children:
 * the RAISERROR keyword, the argument list and an optional WITH option clause. Normal construction
 * checks that the keyword and the argument list are not null. The serializer and the error-node
 * paths use constructors that skip that check. GetSlot, the serializer's write and read order, and
 * Replace all share the child order keyword, arguments, option, so a change to one must be made in
 * all of them. Edits go through the nested Builder, which either copies an origin node through
 * Copy or creates a fresh node through TSqlEmit, while NodeFactory supplies builders and error
 * nodes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Raiserror Syntax Ref
    /// </summary>
    [CategoryAttribute("Statement", true, false)]
    [GrammarElementAttribute("RAISERROR", true, false)]
    public class TSqlRaiserrorStatement: SqlStat, ISqlTopLevelStatement, ITSqlAst
    {
        /// <summary>
        /// The fields are readonly, so a changed statement is produced as a new node through Copy,
        /// Replace or the Builder rather than by mutating this one.
        /// </summary>
        public readonly TSqlKeyword Raiserror;
        public readonly SqlArgumentList Arguments;
        /// <summary>
        /// This is the only child allowed to be absent; it is wrapped in Option and is not checked
        /// by MemberValidation.
        /// </summary>
        public readonly Option<TSqlWithRaiserrorOption> WithRaiserrorOption;
        public const string NodeName = "RaiserrorStatement";

        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key reports this value for this node type; it differs from the key
        /// TSqlWithRaiserrorOption reports.
        /// </summary>
        const long uniqueKey = 639276723842401591L;

        public string CodeUnitCategory
        {
            get { return "OTHER"; }
        }
        public ElementKind GetElementKind()
        {
            return ElementKind.Raiserror;
        }

        /// <summary>
        /// The value is never null here; the cast only lifts the enum constant to the nullable
        /// property type.
        /// </summary>
        public CoverageKind? CoverageKind
        {
            get { return (Miberia.AnsiSql.AST.CoverageKind?) Miberia.AnsiSql.AST.CoverageKind.RAISERROR; }
        }

        public CoverageTraits CoverageTraits
        {
            get { return Miberia.AnsiSql.AST.CoverageTraits.None; }
        }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, before any field is assigned,
        /// so a null keyword or argument list throws instead of yielding a half-filled node; the
        /// ternary just passes the already checked keyword on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRaiserrorStatement(TSqlKeyword raiserror, SqlArgumentList arguments, Option<TSqlWithRaiserrorOption> withRaiserrorOption)
            : this(MemberValidation(raiserror, arguments) ? raiserror : null, arguments, withRaiserrorOption, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword raiserror, SqlArgumentList arguments)
        {
            string paramName;
            // The object casts force a reference comparison and bypass any == overload on the node
            // types.
            if (((object) raiserror) == null)
                paramName = "Raiserror";
            else if (((object) arguments) == null)
                paramName = "Arguments";
            else
                paramName = null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "TSqlRaiserrorStatement must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating internal one, which
        /// has the same first three parameters. The serializer calls it with 0, so deserialized
        /// nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRaiserrorStatement(TSqlKeyword raiserror, SqlArgumentList arguments, Option<TSqlWithRaiserrorOption> withRaiserrorOption, int __filler)
            : base(0)
        {
            var initToken = InitToken;

            this.Raiserror = raiserror;
            this.Arguments = arguments;
            this.WithRaiserrorOption = withRaiserrorOption;
        }

        /// <summary>
        /// This applies the same validation as the first constructor, but the node also records its
        /// source location through locationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRaiserrorStatement(TSqlKeyword raiserror, SqlArgumentList arguments, Option<TSqlWithRaiserrorOption> withRaiserrorOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(raiserror, arguments) ? raiserror : null, arguments, withRaiserrorOption)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlRaiserrorStatement(ref LocationInfo locationInfo, TSqlKeyword raiserror, SqlArgumentList arguments, Option<TSqlWithRaiserrorOption> withRaiserrorOption)
            : base(ref locationInfo, false)
        {
            var initToken = InitToken;

            this.Raiserror = raiserror;
            this.Arguments = arguments;
            this.WithRaiserrorOption = withRaiserrorOption;
        }

        /// <summary>
        /// The error-node constructors leave all three children unset. The overload that takes only
        /// locationInfo always passes isError true, and NodeFactory uses it for location-based
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRaiserrorStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var initToken = InitToken;

        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlRaiserrorStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            var initToken = InitToken;

        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlRaiserrorStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var initToken = InitToken;

        }

        [ExcludeFromCodeCoverage]
        protected TSqlRaiserrorStatement(PlainAtom node) : base(node)
        {
            var initToken = InitToken;

        }

        /// <summary> ID for serialization </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.RaiserrorStatement; }
        }

        /// <summary>
        /// Returns the child ast at <paramref name="index"/> in this node.
        /// A node is a pair of "ast type" and an array of "children".
        /// The syntax tree, as represented, allows for non-uniform traversal of nodes and is optimized for readonly.
        /// The arity of each "ast type" (the length of its children array) is fixed.
        /// This operator returns a null reference when visiting array cells (there is no "array" node).
        /// Returns an updated slot count and child reference for this node. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices 0 to 2 must agree with SlotCount and with the serializer's child order. Slot
            // 2 is filled through the Option itself rather than through slot.Fill.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Raiserror);
                case 1:
                    return slot.Fill(this.Arguments);
                case 2:
                    return this.WithRaiserrorOption.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// The factory is created on first access and cached in the static field, so later calls
        /// return the same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlRaiserrorStatement, TSqlRaiserrorStatement.Builder> Factory
        {
            get { return TSqlRaiserrorStatement.factory ?? (TSqlRaiserrorStatement.factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public TSqlRaiserrorStatement Copy(SqlArgumentList arguments = null, Option<TSqlWithRaiserrorOption>? withRaiserrorOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The RAISERROR keyword is always taken from this node, and a null arguments keeps the
            // current list. The option parameter is a nullable Option: left null it keeps the
            // current clause, while any Option passed in, even one with no value, replaces it. For
            // example, Copy(withRaiserrorOption: x) keeps this.Arguments and uses x.
            TSqlRaiserrorStatement newNode = TSqlEmit.Instance.CreateRaiserrorStatement(this.Raiserror, arguments ?? this.Arguments, withRaiserrorOption.HasValue ? withRaiserrorOption.Value : this.WithRaiserrorOption);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the three children goes through the replacer context in slot order, and a
            // new node is created from the results.
            return TSqlEmit.Instance.CreateRaiserrorStatement(ctx.Apply(this.Raiserror), ctx.Apply(this.Arguments), ctx.Apply(this.WithRaiserrorOption));
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }

        static TSqlRaiserrorStatement()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary> A factory for creating nodes of type <see cref="TSqlRaiserrorStatement"/> </summary>
        [ExcludeFromCodeCoverage]
        new class NodeFactory: Factory<TSqlRaiserrorStatement, TSqlRaiserrorStatement.Builder>
        {
            protected override TSqlRaiserrorStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlRaiserrorStatement(ref location);
            }

            protected override TSqlRaiserrorStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlRaiserrorStatement(text);
            }

            public override TSqlRaiserrorStatement.Builder CreateBuilder(TSqlRaiserrorStatement node)
            {
                return new TSqlRaiserrorStatement.Builder(node);
            }
        }

        /// <summary> A helper class for serializing and deserializing nodes of type <see cref="TSqlRaiserrorStatement"/>  </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer: Compound.CompoundSerializer<TSqlRaiserrorStatement>
        {
            /// <summary>
            /// The enclosing class is exported through MEF as an ISerializerDelegate so that
            /// composition can discover it; this key is what it reports for the node type.
            /// </summary>
            public override long Key
            {
                get { return TSqlRaiserrorStatement.uniqueKey; }
            }

            /// <summary>
            /// The write order is keyword, arguments, then option, and CreateObject must read in
            /// exactly this order.
            /// </summary>
            protected override void WriteChildren(TSqlRaiserrorStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Raiserror);
                ctx.Write(node.Arguments);
                node.WithRaiserrorOption.Serialize(ctx);
            }

            protected override TSqlRaiserrorStatement CreateObject(SerializerContext ctx)
            {
                // This reads the children in write order and calls the constructor that takes the
                // int filler, so deserialization bypasses MemberValidation.
                return new TSqlRaiserrorStatement(((TSqlKeyword)ctx.Read()), ((SqlArgumentList)ctx.Read()), Option<TSqlWithRaiserrorOption>.Read(ctx), 0);
            }
        }

        /// <summary> A builder for <see cref="TSqlRaiserrorStatement"/> objects</summary>
        [ExcludeFromCodeCoverage]
        new public class Builder: CompoundBuilder<TSqlRaiserrorStatement>
        {
            #region constructors
            /// <summary>
            /// This seeds the builder from origin: the argument list is always copied, and the
            /// option only when it has a value. The keyword is not stored here; BuildImpl keeps it
            /// by copying origin.
            /// </summary>
            public Builder(TSqlRaiserrorStatement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.arguments.Value = origin.Arguments;
                    if (origin.WithRaiserrorOption.HasValue)
                        this.withRaiserrorOption.Value = origin.WithRaiserrorOption.Value;
                }
            }
            #endregion constructors

            public override int TypeId
            {
                get { return TSqlConstants.RaiserrorStatement; }
            }

            #region properties

            /// <summary>
            /// This holds either a plain value or a child builder for the argument list, and
            /// BuildImpl prefers the child builder's result.
            /// </summary>
            BaseBuilder.Member<SqlArgumentList> arguments;

            public SqlArgumentList Arguments
            {
                get { return this.arguments.Value; }
                // Null is rejected at once here, unlike the WithRaiserrorOption setter, which
                // accepts null.
                set { this.arguments.SetValue(value ?? throw new ArgumentNullException("value", "Arguments value can't be null."), this); }
            }
            /// <summary> Get the builder for the <see cref="Arguments"/> child. </summary>
            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlArgumentList where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.arguments);
            }
            public SqlArgumentList.Builder GetArgumentsBuilder()
            {
                return GetArgumentsBuilder(SqlArgumentList.Factory);
            }
            /// <summary> Set the builder for the <see cref="Arguments"/> child. </summary>
            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlArgumentList
            {
                this.arguments.SetBuilder(builder, this);
            }

            public MemberProxy<SqlArgumentList> GetArgumentsSlot()
            {
                // The lambda returns a reference to the field, so the proxy works on this
                // builder's own member rather than a copy of it.
                return CreateMemberProxy(this, builder => ref builder.arguments);
            }

            BaseBuilder.Member<TSqlWithRaiserrorOption> withRaiserrorOption;

            public TSqlWithRaiserrorOption WithRaiserrorOption
            {
                get { return this.withRaiserrorOption.Value; }
                set { this.withRaiserrorOption.SetValue(value, this); }
            }
            /// <summary> Get the builder for the <see cref="WithRaiserrorOption"/> child. </summary>
            public TBuilder GetWithRaiserrorOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TSqlWithRaiserrorOption where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.withRaiserrorOption);
            }
            public TSqlWithRaiserrorOption.Builder GetWithRaiserrorOptionBuilder()
            {
                return GetWithRaiserrorOptionBuilder(TSqlWithRaiserrorOption.Factory);
            }
            /// <summary> Set the builder for the <see cref="WithRaiserrorOption"/> child. </summary>
            public void SetWithRaiserrorOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TSqlWithRaiserrorOption
            {
                this.withRaiserrorOption.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlWithRaiserrorOption> GetWithRaiserrorOptionSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.withRaiserrorOption);
            }
            #endregion properties

            protected override TSqlRaiserrorStatement BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, which keeps the origin's
                // keyword. The option is always passed wrapped by Option.New, so the builder's
                // option, built or stored, replaces the origin's clause.
                if (Origin != null)
                    return Origin.Copy(((IBuilder<SqlArgumentList>) this.arguments.Builder)?.Build() ?? this.arguments.Value, Option.New<TSqlWithRaiserrorOption>(((IBuilder<TSqlWithRaiserrorOption>) this.withRaiserrorOption.Builder)?.Build() ?? this.withRaiserrorOption.Value), CopyTrackerToken);

                try
                {

                    // Without an origin, no keyword is passed; only the arguments, the option and
                    // the builder's Comments reach TSqlEmit.
                    return TSqlEmit.Instance.RaiserrorStatement(((IBuilder<SqlArgumentList>) this.arguments.Builder)?.Build() ?? this.arguments.Value, ((IBuilder<TSqlWithRaiserrorOption>) this.withRaiserrorOption.Builder)?.Build() ?? this.withRaiserrorOption.Value, Comments);
                }
                catch (ArgumentNullException missingArgument)
                {
                    // An ArgumentNullException from TSqlEmit, for example when Arguments was never
                    // set, is rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(missingArgument);
                }
            }
        }
    }
}
