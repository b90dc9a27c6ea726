// Added: the first commit uses this node class (PgEmit, the delegate provider, the parser and the
// matchers take it) but does not hold it; written from its callers, in the form of the other
// node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// CREATE [OR REPLACE] FUNCTION name (parameters) RETURNS ... characteristics AS body characteristics.
    /// </summary>
    public class PgCreateFunction : SqlCreateFunction, IPgAst
    {
        /// <summary>
        /// Second characteristic list; slot, serialization and Copy order all put it after Body,
        /// while the base class holds the earlier list as Specs. Only the two value constructors
        /// assign it, so it stays unassigned on nodes built by the error, text and atom
        /// constructors.
        /// </summary>
        public readonly Sequence<ISqlRoutineCharacteristic> Characteristics;

        /// <summary>
        /// Hides the inherited constant. Constants bind by static type, so code reading NodeName
        /// through SqlCreateFunction still gets the base value.
        /// </summary>
        public new const string NodeName = "CreateFunction";

        /// <summary>
        /// Set in the static constructor from PgLanguageServices.InitToken. Reading that static
        /// member forces PgLanguageServices to initialize before any PgCreateFunction is created.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as Serializer.Key. Serialized data that relies on this key maps back to this
        /// class only while the value stays the same.
        /// </summary>
        private const long uniqueKey = 639276723747679530L;
        /// <summary>
        /// Null until the Factory property is first read, then cached here.
        /// </summary>
        private static NodeFactory factory;

        static PgCreateFunction()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Validating value constructor. C# allows no statements before a chained constructor call,
        /// so MemberValidation runs inside the argument list and a null required member throws
        /// before any base constructor runs. MemberValidation returns true or throws, so the
        /// conditional always passes functionStart on. The trailing 0 selects the unchecked
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCreateFunction(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Option<SqlReturnsClause> returnsClause, Sequence<ISqlRoutineCharacteristic> specs, Option<SqlDispatchClause> dispathClause, Option<SqlRoutineBody> body, Sequence<ISqlRoutineCharacteristic> characteristics)
            : this(MemberValidation(functionStart, schemaQualifiedRoutineName, specs, characteristics) ? functionStart : default, schemaQualifiedRoutineName, parameterList, returnsClause, specs, dispathClause, body, characteristics, 0)
        {
        }

        /// <summary>
        /// Tests only the four reference members; an absent parameter list, returns clause,
        /// dispatch clause or body in its Option is allowed. The first null in the order
        /// FunctionStart, SchemaQualifiedRoutineName, Specs, Characteristics is reported. For
        /// example, with both the name and Specs null, the exception names
        /// SchemaQualifiedRoutineName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Sequence<ISqlRoutineCharacteristic> specs, Sequence<ISqlRoutineCharacteristic> characteristics)
        {
            string fieldName =
                functionStart == null ? "FunctionStart" :
                schemaQualifiedRoutineName == null ? "SchemaQualifiedRoutineName" :
                specs == null ? "Specs" :
                characteristics == null ? "Characteristics" :
                null;
            // The member name becomes the exception's ParamName. Builder.BuildImpl catches
            // ArgumentNullException and converts it into a missing-member error.
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgCreateFunction must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Does no null checks. The int parameter only keeps this signature apart from the
        /// validated internal overload, and callers pass 0. Serializer.CreateObject calls this
        /// constructor, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCreateFunction(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Option<SqlReturnsClause> returnsClause, Sequence<ISqlRoutineCharacteristic> specs, Option<SqlDispatchClause> dispathClause, Option<SqlRoutineBody> body, Sequence<ISqlRoutineCharacteristic> characteristics, int __filler)
            : base(functionStart, schemaQualifiedRoutineName, parameterList, returnsClause, specs, dispathClause, body, 0)
        {
            // Reading the static field ties each constructor to the type's static initialization,
            // so PgLanguageServices has been initialized by the time a node exists.
            _ = InitToken;
            Characteristics = characteristics;
        }

        /// <summary>
        /// Same validation-in-arguments step as the first constructor, but it also carries a source
        /// location to the location-taking protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCreateFunction(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Option<SqlReturnsClause> returnsClause, Sequence<ISqlRoutineCharacteristic> specs, Option<SqlDispatchClause> dispathClause, Option<SqlRoutineBody> body, Sequence<ISqlRoutineCharacteristic> characteristics, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(functionStart, schemaQualifiedRoutineName, specs, characteristics) ? functionStart : default, schemaQualifiedRoutineName, parameterList, returnsClause, specs, dispathClause, body, characteristics)
        {
        }

        /// <summary>
        /// Has no null checks of its own; within this class it is reached only after
        /// MemberValidation has run in the internal overload above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCreateFunction(ref LocationInfo locationInfo, SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Option<SqlReturnsClause> returnsClause, Sequence<ISqlRoutineCharacteristic> specs, Option<SqlDispatchClause> dispathClause, Option<SqlRoutineBody> body, Sequence<ISqlRoutineCharacteristic> characteristics)
            : base(ref locationInfo, functionStart, schemaQualifiedRoutineName, parameterList, returnsClause, specs, dispathClause, body)
        {
            _ = InitToken;
            Characteristics = characteristics;
        }

        /// <summary>
        /// Error node through the base; no member is assigned, so Characteristics stays unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCreateFunction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node from raw text atoms; this is the constructor behind NodeFactory's
        /// Sequence&lt;PlainAtom&gt; CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCreateFunction(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location: it always passes isError true to the base, and NodeFactory's
        /// location overload calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCreateFunction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Node from a single PlainAtom via the base; Characteristics is left unassigned here as
        /// well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCreateFunction(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builder.TypeId returns the same constant, so a node and its builder report one id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.CreateFunction;

        /// <summary>
        /// Maps child index to member in construction order, from 0 FunctionStart through 7
        /// Characteristics. WriteChildren, CreateObject, Copy and Replace use this same order.
        /// Required members fill the slot directly; Option and Sequence members fill it through
        /// their own Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(FunctionStart);
                case 1: return slot.Fill(SchemaQualifiedRoutineName);
                case 2: return ParameterList.Fill(ref slot);
                case 3: return ReturnsClause.Fill(ref slot);
                case 4: return Specs.Fill(ref slot);
                case 5: return DispathClause.Fill(ref slot);
                case 6: return Body.Fill(ref slot);
                case 7: return Characteristics.Fill(ref slot);
                // Any index outside 0 to 7 throws here, so SlotCount and the case list must stay
                // in step.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of GetSlot cases. A new member needs a case here and an entry in
        /// the same position in WriteChildren, CreateObject, Copy and Replace.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 8;

        /// <summary>
        /// Created on first read and kept in the static field. The `new` hides the base factory, so
        /// callers going through PgCreateFunction get this class's Builder and error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PgCreateFunction, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each argument defaults to null, which means keep this node's value. For the Option
        /// members, the nullable wrapper separates not given (null) from an empty Option, so
        /// passing an empty Option removes, say, the body. A required member can't be cleared this
        /// way. For example, Copy(characteristics: list) keeps the other seven members and replaces
        /// only the second list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new PgCreateFunction Copy(SqlFunctionDefinitionStart functionStart = null, SqlName schemaQualifiedRoutineName = null, Option<SqlParameterList>? parameterList = null, Option<SqlReturnsClause>? returnsClause = null, Sequence<ISqlRoutineCharacteristic> specs = null, Option<SqlDispatchClause>? dispathClause = null, Option<SqlRoutineBody>? body = null, Sequence<ISqlRoutineCharacteristic> characteristics = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Builds through PgEmit.Instance.CreateCreateFunction with the merged members, the
            // same call Replace uses.
            var copy = PgEmit.Instance.CreateCreateFunction(functionStart ?? FunctionStart, schemaQualifiedRoutineName ?? SchemaQualifiedRoutineName, parameterList ?? ParameterList, returnsClause ?? ReturnsClause, specs ?? Specs, dispathClause ?? DispathClause, body ?? Body, characteristics ?? Characteristics);
            // Links the new node to this one through the given token source; BuildImpl passes its
            // CopyTrackerToken here.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs ctx.Apply on each member in slot order and returns what PgEmit builds from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateCreateFunction(ctx.Apply(FunctionStart), ctx.Apply(SchemaQualifiedRoutineName), ctx.Apply(ParameterList), ctx.Apply(ReturnsClause), ctx.Apply(Specs), ctx.Apply(DispathClause), ctx.Apply(Body), ctx.Apply(Characteristics));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Supplies both error-node shapes and, for an existing node, a Builder seeded from it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgCreateFunction, Builder>
        {
            protected override PgCreateFunction CreateErrorNode(ref LocationInfo location) => new PgCreateFunction(ref location);

            protected override PgCreateFunction CreateErrorNode(Sequence<PlainAtom> text) => new PgCreateFunction(text);

            public override Builder CreateBuilder(PgCreateFunction node) => new Builder(node);
        }

        /// <summary>
        /// The MEF Export attribute makes this discoverable as an ISerializerDelegate by
        /// composition rather than by direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgCreateFunction>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes in slot order: required nodes go through ctx.Write, while Option and Sequence
            /// members serialize themselves. CreateObject reads back in exactly this order, so the
            /// two methods must change together.
            /// </summary>
            protected override void WriteChildren(PgCreateFunction node, SerializerContext ctx)
            {
                ctx.Write(node.FunctionStart);
                ctx.Write(node.SchemaQualifiedRoutineName);
                node.ParameterList.Serialize(ctx);
                node.ReturnsClause.Serialize(ctx);
                node.Specs.Serialize(ctx);
                node.DispathClause.Serialize(ctx);
                node.Body.Serialize(ctx);
                node.Characteristics.Serialize(ctx);
            }

            /// <summary>
            /// Reads in WriteChildren order and calls the filler constructor, so MemberValidation
            /// is skipped. A stream item of the wrong type fails at its cast with
            /// InvalidCastException.
            /// </summary>
            protected override PgCreateFunction CreateObject(SerializerContext ctx)
            {
                return new PgCreateFunction((SqlFunctionDefinitionStart)ctx.Read(), (SqlName)ctx.Read(), Option<SqlParameterList>.Read(ctx), Option<SqlReturnsClause>.Read(ctx), Sequence<ISqlRoutineCharacteristic>.Read(ctx), Option<SqlDispatchClause>.Read(ctx), Option<SqlRoutineBody>.Read(ctx), Sequence<ISqlRoutineCharacteristic>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. It starts empty or from Origin, and BuildImpl produces
        /// a node from it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgCreateFunction>
        {
            /// <summary>
            /// Each node member is a Member&lt;T&gt;, which holds either a value or an attached
            /// sub-builder. The two Sequence members are plain fields with no builder form.
            /// </summary>
            private Member<SqlFunctionDefinitionStart> functionStart;
            private Member<SqlName> schemaQualifiedRoutineName;
            private Member<SqlParameterList> parameterList;
            private Member<SqlReturnsClause> returnsClause;
            private Sequence<ISqlRoutineCharacteristic> specs;
            private Member<SqlDispatchClause> dispathClause;
            private Member<SqlRoutineBody> body;
            private Sequence<ISqlRoutineCharacteristic> characteristics;

            /// <summary>
            /// With an origin, every member is copied. Option members are copied only when they
            /// hold a value, so an absent returns clause, for example, leaves its Member unset.
            /// </summary>
            public Builder(PgCreateFunction origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    functionStart.Value = origin.FunctionStart;
                    schemaQualifiedRoutineName.Value = origin.SchemaQualifiedRoutineName;
                    if (origin.ParameterList.HasValue) parameterList.Value = origin.ParameterList.Value;
                    if (origin.ReturnsClause.HasValue) returnsClause.Value = origin.ReturnsClause.Value;
                    specs = origin.Specs;
                    if (origin.DispathClause.HasValue) dispathClause.Value = origin.DispathClause.Value;
                    if (origin.Body.HasValue) body.Value = origin.Body.Value;
                    characteristics = origin.Characteristics;
                }
            }

            public override int TypeId => PgConstants.CreateFunction;

            public SqlFunctionDefinitionStart FunctionStart
            {
                get => this.functionStart.Value;
                // Rejects null with ArgumentNullException, so a required member can't be cleared
                // through the property.
                set => this.functionStart.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FunctionStart value can't be null."), this);
            }

            /// <summary>
            /// Gets a builder for this member from GetBuilder through the factory; the ref lets
            /// GetBuilder store it in the functionStart field itself.
            /// </summary>
            public TBuilder GetFunctionStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlFunctionDefinitionStart
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.functionStart);
            }

            /// <summary>
            /// Attaches an outside builder to this member in place of a plain value.
            /// </summary>
            public void SetFunctionStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFunctionDefinitionStart
            {
                this.functionStart.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns the field by ref, so the proxy reads and writes this
            /// builder's own field, not a copy of the struct or value.
            /// </summary>
            public MemberProxy<SqlFunctionDefinitionStart> GetFunctionStartSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.functionStart);
            }

            public SqlName SchemaQualifiedRoutineName
            {
                get => this.schemaQualifiedRoutineName.Value;
                set => this.schemaQualifiedRoutineName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SchemaQualifiedRoutineName value can't be null."), this);
            }

            public TBuilder GetSchemaQualifiedRoutineNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.schemaQualifiedRoutineName);
            }

            public void SetSchemaQualifiedRoutineNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.schemaQualifiedRoutineName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetSchemaQualifiedRoutineNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.schemaQualifiedRoutineName);
            }

            public SqlParameterList ParameterList
            {
                get => this.parameterList.Value;
                // Accepts null, unlike the required members. The parameter list is optional, and
                // the Origin path of BuildImpl wraps whatever is here in an Option.
                set => this.parameterList.SetValue(value, this);
            }

            public TBuilder GetParameterListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlParameterList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.parameterList);
            }

            public void SetParameterListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParameterList
            {
                this.parameterList.SetBuilder(builder, this);
            }

            public MemberProxy<SqlParameterList> GetParameterListSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.parameterList);
            }

            public SqlReturnsClause ReturnsClause
            {
                get => this.returnsClause.Value;
                set => this.returnsClause.SetValue(value, this);
            }

            public TBuilder GetReturnsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlReturnsClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.returnsClause);
            }

            public void SetReturnsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReturnsClause
            {
                this.returnsClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlReturnsClause> GetReturnsClauseSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.returnsClause);
            }

            public Sequence<ISqlRoutineCharacteristic> Specs
            {
                get => this.specs;
                // No null check, only assignment and SetModified. In the Origin path a null here
                // is replaced by Origin.Specs, because Copy treats null as keep. In the other path
                // the null is passed to PgEmit as it is.
                set { this.specs = value; SetModified(); }
            }

            public SqlDispatchClause DispathClause
            {
                get => this.dispathClause.Value;
                set => this.dispathClause.SetValue(value, this);
            }

            public TBuilder GetDispathClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDispatchClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.dispathClause);
            }

            public void SetDispathClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDispatchClause
            {
                this.dispathClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDispatchClause> GetDispathClauseSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.dispathClause);
            }

            public SqlRoutineBody Body
            {
                get => this.body.Value;
                set => this.body.SetValue(value, this);
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlRoutineBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.body);
            }

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlRoutineBody
            {
                this.body.SetBuilder(builder, this);
            }

            public MemberProxy<SqlRoutineBody> GetBodySlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.body);
            }

            public Sequence<ISqlRoutineCharacteristic> Characteristics
            {
                get => this.characteristics;
                // Same rule as Specs: a null falls back to the origin's second list in the Origin
                // path.
                set { this.characteristics = value; SetModified(); }
            }

            /// <summary>
            /// When built from a node, goes through Origin.Copy so untouched members carry over and
            /// the copy is tracked; otherwise creates a fresh node through PgEmit from the stored
            /// members.
            /// </summary>
            protected override PgCreateFunction BuildImpl()
            {
                if (Origin != null)
                {
                    // Each optional member comes from its attached builder's Build when one is
                    // set, else from the stored value, and is wrapped with Option.New.
                    // CopyTrackerToken links the result to Origin.
                    return Origin.Copy(functionStart.GetValue(), schemaQualifiedRoutineName.GetValue(), Option.New<SqlParameterList>(((parameterList.Builder as IBuilder<SqlParameterList>)?.Build() ?? parameterList.Value)), Option.New<SqlReturnsClause>(((returnsClause.Builder as IBuilder<SqlReturnsClause>)?.Build() ?? returnsClause.Value)), specs, Option.New<SqlDispatchClause>(((dispathClause.Builder as IBuilder<SqlDispatchClause>)?.Build() ?? dispathClause.Value)), Option.New<SqlRoutineBody>(((body.Builder as IBuilder<SqlRoutineBody>)?.Build() ?? body.Value)), characteristics, CopyTrackerToken);
                }
                try
                {
                    // Unlike the Origin path, the optional members are passed unwrapped, as built
                    // or stored, to PgEmit.Instance.CreateFunction.
                    return PgEmit.Instance.CreateFunction(functionStart.GetValue(), schemaQualifiedRoutineName.GetValue(), ((parameterList.Builder as IBuilder<SqlParameterList>)?.Build() ?? parameterList.Value), ((returnsClause.Builder as IBuilder<SqlReturnsClause>)?.Build() ?? returnsClause.Value), specs, ((dispathClause.Builder as IBuilder<SqlDispatchClause>)?.Build() ?? dispathClause.Value), ((body.Builder as IBuilder<SqlRoutineBody>)?.Build() ?? body.Value), characteristics);
                }
                catch (ArgumentNullException exception)
                {
                    // An ArgumentNullException raised while creating the node is passed to
                    // GetMissingMemberException, and the exception it returns is thrown instead.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
