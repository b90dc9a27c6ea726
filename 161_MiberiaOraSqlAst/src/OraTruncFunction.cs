/*
 * Represents a TRUNC call as an immutable expression node with two children, a keyword and an
 * argument list, exposed in that order through the slot interface. The internal constructors
 * reject a null child before assigning fields, while the serializer and the protected overloads
 * assign without that check. Copies and replacements are produced by OraEmit. The nested Builder
 * collects only a new argument list and yields a node either by copying its origin or by asking
 * OraEmit for a fresh one.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraTruncFunction : SqlExpr, IOraAst
    {
        public readonly OraKeyword Trunc;
        public readonly SqlArgumentList Arguments;

        public const string NodeName = "TruncFunction";

        /// <summary>
        /// Filled once by the static constructor from OraLanguageServices; instance constructors
        /// read it only to touch this static state and discard the value.
        /// </summary>
        private static readonly Nil InitToken;

        static OraTruncFunction()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        protected override AnsiSql.AST.Precedence Precedence => AnsiSql.AST.Precedence.Primary;

        [ExcludeFromCodeCoverage]
        internal OraTruncFunction(OraKeyword trunc, SqlArgumentList arguments)
            : this((MemberValidation(trunc, arguments) ? trunc : null), arguments, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword trunc, SqlArgumentList arguments)
        {
            // Trunc is tested before Arguments, so when both are null the exception names Trunc.
            string argument = trunc == null ? "Trunc" : arguments == null ? "Arguments" : null;
            if (argument != null)
                throw new System.ArgumentNullException(argument, "OraTruncFunction must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraTruncFunction(OraKeyword trunc, SqlArgumentList arguments, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Trunc = trunc;
            this.Arguments = arguments;
        }

        [ExcludeFromCodeCoverage]
        internal OraTruncFunction(OraKeyword trunc, SqlArgumentList arguments, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(trunc, arguments) ? trunc : null, arguments) { }

        [ExcludeFromCodeCoverage]
        protected OraTruncFunction(ref LocationInfo locationInfo, OraKeyword trunc, SqlArgumentList arguments)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Trunc = trunc;
            this.Arguments = arguments;
        }

        [ExcludeFromCodeCoverage]
        protected OraTruncFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) => _ = InitToken;

        [ExcludeFromCodeCoverage]
        protected internal OraTruncFunction(Sequence<PlainAtom> text)
            : base(text) => _ = InitToken;

        [ExcludeFromCodeCoverage]
        protected internal OraTruncFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) => _ = InitToken;

        [ExcludeFromCodeCoverage]
        protected OraTruncFunction(PlainAtom node)
            : base(node) => _ = InitToken;

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.TruncFunction;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Trunc);
                case 1: return slot.Fill(Arguments);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTruncFunction, Builder>
        {
            protected override OraTruncFunction CreateErrorNode(ref LocationInfo location) => new OraTruncFunction(ref location);
            protected override OraTruncFunction CreateErrorNode(Sequence<PlainAtom> text) => new OraTruncFunction(text);
            public override Builder CreateBuilder(OraTruncFunction node) => new Builder(node);
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraTruncFunction, Builder> Factory
            => factory == null || false ? factory = new NodeFactory() : factory;

        [ExcludeFromCodeCoverage]
        public OraTruncFunction Copy(SqlArgumentList arguments = default(SqlArgumentList), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateTruncFunction(Trunc, arguments ?? Arguments);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance
            .CreateTruncFunction(ctx.Apply(Trunc), ctx.Apply(Arguments))
            ;


        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTruncFunction>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes Trunc and then Arguments; CreateObject reads them back in that same order, so
            /// the two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraTruncFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Trunc);
                ctx.Write(node.Arguments);
            }

            /// <summary>
            /// Calls the unchecked constructor, so a deserialized node never passes through
            /// MemberValidation.
            /// </summary>
            protected override OraTruncFunction CreateObject(SerializerContext ctx) => new OraTruncFunction(
                (OraKeyword)ctx.Read(),
                (SqlArgumentList)ctx.Read(),
                0
            );
        }
        private const long uniqueKey = 639276723779838200L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTruncFunction>
        {
            /// <summary>
            /// Only the argument list is a builder member; BuildImpl never passes a keyword to
            /// OraEmit.TruncFunction.
            /// </summary>
            private Member<SqlArgumentList> arguments;

            public Builder(OraTruncFunction origin = default(OraTruncFunction))
                : base(origin)
            {
                // Seeding from the origin means an untouched builder rebuilds with the same
                // arguments; without an origin the member starts with no value.
                if (origin != null)
                {
                    arguments.Value = origin.Arguments;
                }
            }

            public override int TypeId => OraConstants.TruncFunction;

            public SqlArgumentList Arguments
            {
                get
                {
                    return arguments.Value;
                }
                set
                {
                    // A null value is rejected here at assignment rather than when Build runs.
                    arguments.SetValue(value ?? throw new System.ArgumentNullException("value", "Arguments value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a child builder bound to the arguments member; BuildImpl prefers that
            /// builder's output over the stored value.
            /// </summary>
            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlArgumentList
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
                 => ((IBaseBuilder)this).GetBuilder(factory, ref arguments);

            public SqlArgumentList.Builder GetArgumentsBuilder() => GetArgumentsBuilder(SqlArgumentList.Factory);

            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlArgumentList
                 => arguments.SetBuilder(builder, this);

            public MemberProxy<SqlArgumentList> GetArgumentsSlot() => CreateMemberProxy(this, _arguments);

            /// <summary>
            /// The accessor returns a ref to the builder's arguments field, which lets
            /// GetArgumentsSlot's proxy read and write the member in place.
            /// </summary>
            static MemberAccessor<SqlArgumentList, Builder> _arguments = new MemberAccessor<SqlArgumentList, Builder>(builder => ref builder.arguments);
            protected override OraTruncFunction BuildImpl()
            {
                // With an origin the result is a copy carrying CopyTrackerToken; if neither a
                // child builder nor a value is present, null reaches Copy, which then keeps the
                // origin's own Arguments.
                if (Origin != null)
                    return Origin.Copy((arguments.Builder?.Build()) ?? arguments.Value, CopyTrackerToken);
                try
                {
                    // Without an origin a fresh node is requested with the builder's comments, and
                    // any ArgumentNullException from this call is rethrown through
                    // GetMissingMemberException.
                    return OraEmit.Instance.TruncFunction((arguments.Builder?.Build()) ?? arguments.Value, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
