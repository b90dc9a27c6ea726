/*
 * Models a PostgreSQL DROP FUNCTION statement as a syntax node that extends the ANSI
 * SqlDropFunction with a parenthesised argument list and an optional drop behavior. The internal
 * constructors check the required members and then chain to protected ones that store the fields.
 * Separate constructors build error nodes from a location or raw text. GetSlot, Replace and the
 * nested Serializer all walk the same eight children in source order. The nested Builder holds the
 * changeable members and produces a new node through Copy when it has an origin, or through PgEmit
 * otherwise.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

using IList = System.Collections.IList;
using IEnumerable = System.Collections.IEnumerable;

namespace Miberia.Pg.Sql.Ast
{
    public class PgDropFunction : SqlDropFunction, IPgAst
    {
        /// <summary>
        /// The After attributes name each field's predecessor, starting from the base class's
        /// FunctionNames, which gives the same Lpar, Arguments, Rpar, DropBehavior order used by
        /// GetSlot and the serializer.
        /// </summary>
        [After("FunctionNames")]
        public readonly SqlPunctuator Lpar;
        [After("Lpar")]
        public readonly Sequence<SqlParameterDeclarationValue, SqlComma> Arguments;
        [After("Arguments")]
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// DropBehavior is the only one of the four added members that MemberValidation does not
        /// check.
        /// </summary>
        [After("Rpar")]
        public readonly Option<SqlDropBehavior> DropBehavior;
        /// <summary>
        /// Hides the base NodeName constant, so code that reaches it through PgDropFunction sees
        /// this value.
        /// </summary>
        public new const string NodeName = "DropFunction";

        /// <summary>
        /// Assigned once by the static constructor; every instance constructor reads it, so that
        /// assignment has already run.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Validation runs inside the argument list of the this(...) call, so a null member throws
        /// before any base constructor runs. Since MemberValidation either returns true or throws,
        /// the conditional always passes drop through; the trailing 0 picks the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgDropFunction(SqlKeyword drop, SqlKeyword function, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> functionNames, SqlPunctuator lpar, Sequence<SqlParameterDeclarationValue, SqlComma> arguments, SqlPunctuator rpar, Option<SqlDropBehavior> dropBehavior)
            : this(MemberValidation(drop, function, functionNames, lpar, arguments, rpar) ? drop : null, function, ifExists, functionNames, lpar, arguments, rpar, dropBehavior, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword drop, SqlKeyword function, Sequence<SqlName, SqlComma> functionNames, SqlPunctuator lpar, Sequence<SqlParameterDeclarationValue, SqlComma> arguments, SqlPunctuator rpar)
        {
            // Checks members in declaration order and reports only the first null one; for
            // example, with both lpar and rpar null the exception names "Lpar". The ifExists
            // option is not checked here.
            var memberName = drop == null ? "Drop" : function == null ? "Function" : functionNames == null ? "FunctionNames" : lpar == null ? "Lpar" : arguments == null ? "Arguments" : rpar == null ? "Rpar" : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "PgDropFunction must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler parameter keeps this signature apart from the validating internal
        /// overload. Both this constructor and the deserializer reach it without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgDropFunction(SqlKeyword drop, SqlKeyword function, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> functionNames, SqlPunctuator lpar, Sequence<SqlParameterDeclarationValue, SqlComma> arguments, SqlPunctuator rpar, Option<SqlDropBehavior> dropBehavior, int __filler)
            : base(drop, function, ifExists, functionNames, 0)
        {
            _ = InitToken;
            Lpar = lpar;
            Arguments = arguments;
            Rpar = rpar;
            DropBehavior = dropBehavior;
        }

        /// <summary>
        /// Same as the first internal constructor, but it also carries source location info to the
        /// base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgDropFunction(SqlKeyword drop, SqlKeyword function, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> functionNames, SqlPunctuator lpar, Sequence<SqlParameterDeclarationValue, SqlComma> arguments, SqlPunctuator rpar, Option<SqlDropBehavior> dropBehavior, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, function, functionNames, lpar, arguments, rpar) ? drop : null, function, ifExists, functionNames, lpar, arguments, rpar, dropBehavior) { }

        [ExcludeFromCodeCoverage]
        protected PgDropFunction(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword function, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> functionNames, SqlPunctuator lpar, Sequence<SqlParameterDeclarationValue, SqlComma> arguments, SqlPunctuator rpar, Option<SqlDropBehavior> dropBehavior)
            : base(ref locationInfo, drop, function, ifExists, functionNames)
        {
            _ = InitToken;
            Lpar = lpar;
            Arguments = arguments;
            Rpar = rpar;
            DropBehavior = dropBehavior;
        }

        /// <summary>
        /// Builds a node flagged by isError and sets none of the Postgres-specific fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgDropFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { _ = InitToken; }

        /// <summary>
        /// Error node built from the raw text atoms that could not be parsed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgDropFunction(Sequence<PlainAtom> text)
            : base(text) { _ = InitToken; }

        /// <summary>
        /// Error node from a location alone; always passes isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgDropFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected PgDropFunction(PlainAtom node)
            : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.DropFunction; } }

        /// <summary>
        /// Maps indices 0–7 to children in source order; Option and Sequence children fill the slot
        /// through their own Fill, and the value it returns is passed on. Any index outside 0–7
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Function);
                case 2: return IfExists.Fill(ref slot);
                case 3: return FunctionNames.Fill(ref slot);
                case 4: return slot.Fill(Lpar);
                case 5: return Arguments.Fill(ref slot);
                case 6: return slot.Fill(Rpar);
                case 7: return DropBehavior.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 8; } }

        /// <summary>
        /// Supplies error nodes and builders for PgDropFunction through the public Factory
        /// property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgDropFunction, Builder>
        {
            protected override PgDropFunction CreateErrorNode(ref LocationInfo location)
            {
                return new PgDropFunction(ref location);
            }

            protected override PgDropFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgDropFunction(text);
            }

            public override Builder CreateBuilder(PgDropFunction node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public new static Factory<PgDropFunction, Builder> Factory
        {
            // Created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The nullable Option parameters tell "not given" apart from a supplied option, and null
        /// sequences keep the current ones. Drop, Function, Lpar and Rpar always come from this
        /// node. For example, Copy(arguments: x) returns a node that differs only in Arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgDropFunction Copy(Option<SqlIfNotExists>? ifExists = null, Sequence<SqlName, SqlComma> functionNames = null, Sequence<SqlParameterDeclarationValue, SqlComma> arguments = null, Option<SqlDropBehavior>? dropBehavior = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = PgEmit.Instance.CreateDropFunction(Drop, Function, ifExists.HasValue ? ifExists.Value : IfExists, functionNames ?? FunctionNames, Lpar, arguments ?? Arguments, Rpar, dropBehavior.HasValue ? dropBehavior.Value : DropBehavior);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child in slot order and builds a fresh node from the
            // results.
            return PgEmit.Instance.CreateDropFunction(ctx.Apply(Drop), ctx.Apply(Function), ctx.Apply(IfExists), ctx.Apply(FunctionNames), ctx.Apply(Lpar), ctx.Apply(Arguments), ctx.Apply(Rpar), ctx.Apply(DropBehavior));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Reads the shared token from PgLanguageServices before any instance can be created.
        /// </summary>
        static PgDropFunction()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgDropFunction>
        {
            /// <summary>
            /// Returns uniqueKey as this serializer's key.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly, or the
            /// children are read back into the wrong members.
            /// </summary>
            protected override void WriteChildren(PgDropFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Function);
                node.IfExists.Serialize(ctx);
                node.FunctionNames.Serialize(ctx);
                ctx.Write(node.Lpar);
                node.Arguments.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.DropBehavior.Serialize(ctx);
            }

            protected override PgDropFunction CreateObject(SerializerContext ctx)
            {
                // Calls the protected filler overload, so a deserialized node skips
                // MemberValidation.
                return new PgDropFunction((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), Sequence<SqlParameterDeclarationValue, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), Option<SqlDropBehavior>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Fixed key returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723732042634L;

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgDropFunction>
        {
            /// <summary>
            /// Seeds the builder from origin, copying option values only when they are present. The
            /// Drop, Function and parenthesis tokens are not held here; BuildImpl gets them through
            /// Copy on the origin or leaves them to PgEmit.
            /// </summary>
            public Builder(PgDropFunction origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.IfExists.HasValue)
                        ifExists.Value = origin.IfExists.Value;
                    functionNames = origin.FunctionNames;
                    arguments = origin.Arguments;
                    if (origin.DropBehavior.HasValue)
                        dropBehavior.Value = origin.DropBehavior.Value;
                }
            }

            public override int TypeId { get { return PgConstants.DropFunction; } }
            private Member<SqlIfNotExists> ifExists;
            public new SqlIfNotExists IfExists
            {
                get { return ifExists.Value; }
                set { ifExists.SetValue(value, this); }
            }
            public new TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifExists); }
            public new void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlIfNotExists { ifExists.SetBuilder(builder, this); }
            public new MemberProxy<SqlIfNotExists> GetIfExistsSlot() { return CreateMemberProxy(this, b => ref b.ifExists); }

            private Sequence<SqlName, SqlComma> functionNames;
            private SequenceBuilder<SqlName, SqlComma> functionNamesBuilder;
            /// <summary>
            /// Created from the current functionNames on first access; the value it builds takes
            /// precedence in BuildImpl.
            /// </summary>
            public SequenceBuilder<SqlName, SqlComma> FunctionNamesBuilder { get { return functionNamesBuilder ?? (functionNamesBuilder = CreateSequenceBuilder(functionNames)); } }
            /// <summary>
            /// Setting a new list marks the builder modified and drops any cached sequence builder,
            /// so FunctionNamesBuilder starts again from this value.
            /// </summary>
            public new Sequence<SqlName, SqlComma> FunctionNames { get { return functionNames; } set { functionNames = value; SetModified(); functionNamesBuilder = null; } }
            private Sequence<SqlParameterDeclarationValue, SqlComma> arguments;
            private SequenceBuilder<SqlParameterDeclarationValue, SqlComma> argumentsBuilder;
            public SequenceBuilder<SqlParameterDeclarationValue, SqlComma> ArgumentsBuilder { get { return argumentsBuilder ?? (argumentsBuilder = CreateSequenceBuilder(arguments)); } }
            /// <summary>
            /// Works like FunctionNames: it clears argumentsBuilder so stale edits are not built.
            /// </summary>
            public new Sequence<SqlParameterDeclarationValue, SqlComma> Arguments { get { return arguments; } set { arguments = value; SetModified(); argumentsBuilder = null; } }
            private Member<SqlDropBehavior> dropBehavior;
            /// <summary>
            /// Not marked new, unlike IfExists; it reads and writes the dropBehavior member.
            /// </summary>
            public SqlDropBehavior DropBehavior
            {
                get { return dropBehavior.Value; }
                set { dropBehavior.SetValue(value, this); }
            }
            public new TBuilder GetDropBehaviorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDropBehavior where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<SqlDropBehavior, TNode, TBuilder>(factory, ref dropBehavior); }
            public new void SetDropBehaviorBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDropBehavior { dropBehavior.SetBuilder(builder, this); }
            public new MemberProxy<SqlDropBehavior> GetDropBehaviorSlot() { return CreateMemberProxy(this, b => ref b.dropBehavior); }

            /// <summary>
            /// A child builder's output is used in place of the stored value. With an origin, Copy
            /// gets both options wrapped by Option.New, so it always replaces IfExists and
            /// DropBehavior. Without an origin, PgEmit.DropFunction receives only the four variable
            /// members plus Comments. A null required member then shows up as
            /// ArgumentNullException, which is turned into a missing-member exception.
            /// </summary>
            protected override PgDropFunction BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(Option.New(ifExists.Builder?.Build() ?? ifExists.Value), functionNamesBuilder?.Build() ?? functionNames, argumentsBuilder?.Build() ?? arguments, Option.New(dropBehavior.Builder?.Build() ?? dropBehavior.Value), CopyTrackerToken);
                try
                {
                    return PgEmit.Instance.DropFunction(ifExists.Builder?.Build() ?? ifExists.Value, functionNamesBuilder?.Build() ?? functionNames, argumentsBuilder?.Build() ?? arguments, dropBehavior.Builder?.Build() ?? dropBehavior.Value, Comments);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
