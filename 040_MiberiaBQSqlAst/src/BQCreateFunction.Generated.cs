/*
 * Defines the syntax-tree node for a BQ CREATE FUNCTION statement. It extends the ANSI
 * SqlCreateFunction node with one extra sequence, Options, placed after the inherited members.
 * Nodes are made in several ways: by constructors that null-check the required members, by Copy
 * and Replace through the BQEmit.Instance factory methods, by the mutable Builder, and by the
 * MEF-exported Serializer. The eight children keep one fixed order, from FunctionStart through
 * Options. GetSlot, SlotCount, Replace, the Copy argument list and the serializer's write and read
 * sequences all depend on that order, so they must change together.
 */
#pragma warning disable CS1591
namespace Miberia.BQ.Sql.Ast {
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    
    public class BQCreateFunction : SqlCreateFunction {
        /// <summary>
        /// Routine characteristics held apart from the inherited Specs. GetConfigurationOptions
        /// lists them after Specs. Only the member-taking constructors assign this field; the error
        /// and text constructors leave it null.
        /// </summary>
        public readonly Sequence<ISqlRoutineCharacteristic> Options;
    
        public const string NodeName = "CreateFunction";
        
        static readonly Nil InitToken;
        
        /// <summary>
        /// Created on first read of the Factory property and reused after that.
        /// </summary>
        static NodeFactory factory;
        
        /// <summary>
        /// Returned as the Serializer's Key, which tags serialized data for this node type so it
        /// can be read back through this serializer.
        /// </summary>
        const long uniqueKey = 639276723730030162L;

        /// <summary>
        /// Yields every Specs item first and then every Options item; for example, two specs and
        /// one option give three entries in that order.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<ISqlDdlOption> GetConfigurationOptions()
        {
            return [.. Specs, .. Options];
        }

        /// <summary>
        /// Calls MemberValidation inside the constructor-chaining arguments, so a null required
        /// member throws before any base constructor runs. The check either throws or returns true,
        /// so the conditional always passes functionStart through. The trailing 0 picks the
        /// protected overload that does no checking.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal BQCreateFunction(
                    SqlFunctionDefinitionStart functionStart, 
                    SqlName schemaQualifiedRoutineName, 
                    Option<SqlParameterList> parameterList, 
                    Option<SqlReturnsClause> returnsClause, 
                    Sequence<ISqlRoutineCharacteristic> specs, 
                    Option<SqlDispatchClause> dispathClause, 
                    Option<SqlRoutineBody> body, 
                    Sequence<ISqlRoutineCharacteristic> options) : 
                this(
                    MemberValidation(functionStart, schemaQualifiedRoutineName, specs, options) ? functionStart : null, 
                    schemaQualifiedRoutineName, 
                    parameterList, 
                    returnsClause, 
                    specs, 
                    dispathClause, 
                    body, 
                    options, 
                    0) {
        }

        /// <summary>
        /// Checks the required members in a fixed order and reports only the first null. For
        /// example, if both specs and options are null, the exception names "Specs". The
        /// Option-wrapped members are not checked, because an absent clause is allowed.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        static bool MemberValidation(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Sequence<ISqlRoutineCharacteristic> specs, Sequence<ISqlRoutineCharacteristic> options) {
            // Ends up holding the parameter name of the first null member, or null when all four
            // are present.
            string arg;
            if ((functionStart == null)) {
                arg = "FunctionStart";
            }
            else {
                if ((schemaQualifiedRoutineName == null)) {
                    arg = "SchemaQualifiedRoutineName";
                }
                else {
                    if ((specs == null)) {
                        arg = "Specs";
                    }
                    else {
                        if ((options == null)) {
                            arg = "Options";
                        }
                        else {
                            arg = null;
                        }
                    }
                }
            }
            // The message names the type; the null member is carried as the exception's parameter
            // name.
            if ((arg != null)) {
                throw new ArgumentNullException(arg, "BQCreateFunction must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Performs no null checks, so any caller reaching it directly (such as
        /// Serializer.CreateObject) skips MemberValidation. The extra int parameter only separates
        /// this signature from the internal overload that has the same member list.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected BQCreateFunction(
                    SqlFunctionDefinitionStart functionStart, 
                    SqlName schemaQualifiedRoutineName, 
                    Option<SqlParameterList> parameterList, 
                    Option<SqlReturnsClause> returnsClause, 
                    Sequence<ISqlRoutineCharacteristic> specs, 
                    Option<SqlDispatchClause> dispathClause, 
                    Option<SqlRoutineBody> body, 
                    Sequence<ISqlRoutineCharacteristic> options, 
                    int __filler) : 
                base(
                    functionStart, 
                    schemaQualifiedRoutineName, 
                    parameterList, 
                    returnsClause, 
                    specs, 
                    dispathClause, 
                    body, 
                    0) {
            _ = InitToken;
            // Set after the base constructor has stored the inherited members.
            Options = options;
        }

        /// <summary>
        /// Location-carrying counterpart of the validating constructor. It validates first, then
        /// chains to the protected overload that takes the location as its first parameter.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal BQCreateFunction(
                    SqlFunctionDefinitionStart functionStart, 
                    SqlName schemaQualifiedRoutineName, 
                    Option<SqlParameterList> parameterList, 
                    Option<SqlReturnsClause> returnsClause, 
                    Sequence<ISqlRoutineCharacteristic> specs, 
                    Option<SqlDispatchClause> dispathClause, 
                    Option<SqlRoutineBody> body, 
                    Sequence<ISqlRoutineCharacteristic> options, 
                    ref LocationInfo locationInfo) : 
                this(
                    ref locationInfo, 
                    MemberValidation(functionStart, schemaQualifiedRoutineName, specs, options) ? functionStart : null, 
                    schemaQualifiedRoutineName, 
                    parameterList, 
                    returnsClause, 
                    specs, 
                    dispathClause, 
                    body, 
                    options) {
        }

        /// <summary>
        /// Passes the location on by reference to the base constructor, then stores Options just
        /// like the location-free overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected BQCreateFunction(
                    ref LocationInfo locationInfo, 
                    SqlFunctionDefinitionStart functionStart, 
                    SqlName schemaQualifiedRoutineName, 
                    Option<SqlParameterList> parameterList, 
                    Option<SqlReturnsClause> returnsClause, 
                    Sequence<ISqlRoutineCharacteristic> specs, 
                    Option<SqlDispatchClause> dispathClause, 
                    Option<SqlRoutineBody> body, 
                    Sequence<ISqlRoutineCharacteristic> options) : 
                base(
                    ref locationInfo, 
                    functionStart, 
                    schemaQualifiedRoutineName, 
                    parameterList, 
                    returnsClause, 
                    specs, 
                    dispathClause, 
                    body) {
            _ = InitToken;
            Options = options;
        }

        /// <summary>
        /// Error-node constructor. Only the base receives state, so Options stays null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected BQCreateFunction(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from raw text atoms; NodeFactory uses it for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal BQCreateFunction(Sequence<PlainAtom> text) : 
                base(text) {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes isError true to the base; NodeFactory.CreateErrorNode(location) uses this
        /// for location-only error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal BQCreateFunction(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from a single plain atom through the base constructor; Options is left
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected BQCreateFunction(PlainAtom node) : 
                base(node) {
            _ = InitToken;
        }

        /// <summary>
        /// Uses the same constant as Builder.TypeId, so nodes and their builders report a matching
        /// kind.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return BQConstants.CreateFunction;
            }
        }

        /// <summary>
        /// Maps child index to member: 0 FunctionStart, 1 routine name, 2 parameters, 3 returns
        /// clause, 4 Specs, 5 dispatch clause, 6 Body, 7 Options. The two required members fill the
        /// slot directly, while Option and Sequence members fill it themselves. Any index outside
        /// 0–7 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(FunctionStart);
                case 1:
                    return slot.Fill(SchemaQualifiedRoutineName);
                case 2:
                    return ParameterList.Fill(ref slot);
                case 3:
                    return ReturnsClause.Fill(ref slot);
                case 4:
                    return Specs.Fill(ref slot);
                case 5:
                    return DispathClause.Fill(ref slot);
                case 6:
                    return Body.Fill(ref slot);
                case 7:
                    return Options.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Has to equal the number of cases GetSlot handles; a larger value would send
        /// valid-looking indexes into the exception.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 8;
            }
        }

        /// <summary>
        /// Factory typed with this node and its Builder; it creates error nodes and builders
        /// through NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<BQCreateFunction, Builder> Factory {
            get {
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        /// <summary>
        /// Each argument left at its default keeps the current member. References and sequences
        /// fall back through ??, and the nullable Option arguments fall back when no wrapper was
        /// given. A supplied Option wrapper replaces the member even if it holds nothing, so
        /// optional clauses can be cleared. Required members and sequences cannot be set to null
        /// this way.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public BQCreateFunction Copy(
                    SqlFunctionDefinitionStart functionStart = default(SqlFunctionDefinitionStart), 
                    SqlName schemaQualifiedRoutineName = default(SqlName), 
                    Option<SqlParameterList>? parameterList = default(Option<SqlParameterList>?), 
                    Option<SqlReturnsClause>? returnsClause = default(Option<SqlReturnsClause>?), 
                    Sequence<ISqlRoutineCharacteristic> specs = default(Sequence<ISqlRoutineCharacteristic>), 
                    Option<SqlDispatchClause>? dispathClause = default(Option<SqlDispatchClause>?), 
                    Option<SqlRoutineBody>? body = default(Option<SqlRoutineBody>?), 
                    Sequence<ISqlRoutineCharacteristic> options = default(Sequence<ISqlRoutineCharacteristic>), 
                    ICopyTrackerTokenSource trackerTokenSource = null) {
            // Builds the new node through the BQ emitter rather than a constructor, then casts the
            // result to this type.
            var copy = ((BQCreateFunction)(BQEmit.Instance.CreateCreateFunction((functionStart ?? FunctionStart), (schemaQualifiedRoutineName ?? SchemaQualifiedRoutineName), (parameterList.HasValue ? parameterList.Value : ParameterList), (returnsClause.HasValue ? returnsClause.Value : ReturnsClause), (specs ?? Specs), (dispathClause.HasValue ? dispathClause.Value : DispathClause), (body.HasValue ? body.Value : Body), (options ?? Options))));
            // Links the copy to this node through the optional tracker token source before the
            // copy is returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to every child in slot order and builds a fresh node from
        /// the results through the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) {
            return BQEmit.Instance.CreateCreateFunction(ctx.Apply(FunctionStart), ctx.Apply(SchemaQualifiedRoutineName), ctx.Apply(ParameterList), ctx.Apply(ReturnsClause), ctx.Apply(Specs), ctx.Apply(DispathClause), ctx.Apply(Body), ctx.Apply(Options));
        }

        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services {
            get {
                return BQLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Copies the shared token from BQLanguageServices once per type; every instance
        /// constructor reads this field.
        /// </summary>
        static BQCreateFunction() {
            InitToken = BQLanguageServices.InitToken;
        }

        /// <summary>
        /// Supplies error nodes for the location and text cases, and creates a Builder seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        class NodeFactory : Zenletia.Common.AST.Factory<BQCreateFunction, Builder> {

            protected override BQCreateFunction CreateErrorNode(ref LocationInfo location) {
                return new BQCreateFunction(ref location);
            }

            protected override BQCreateFunction CreateErrorNode(Sequence<PlainAtom> text) {
                return new BQCreateFunction(text);
            }

            public override Builder CreateBuilder(BQCreateFunction node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF discover this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQCreateFunction> {

            public override long Key {
                get {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the children in slot order. The two required members go through ctx.Write,
            /// while the Option and Sequence members serialize themselves; CreateObject must read
            /// them back in this exact order.
            /// </summary>
            protected override void WriteChildren(BQCreateFunction node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write<SqlFunctionDefinitionStart>(node.FunctionStart);
                ctx.Write<SqlName>(node.SchemaQualifiedRoutineName);
                node.ParameterList.Serialize(ctx);
                node.ReturnsClause.Serialize(ctx);
                node.Specs.Serialize(ctx);
                node.DispathClause.Serialize(ctx);
                node.Body.Serialize(ctx);
                node.Options.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members in the order WriteChildren wrote them. It then calls the unchecked
            /// protected constructor, so null required members in the data are not rejected here.
            /// </summary>
            protected override BQCreateFunction CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new BQCreateFunction(((SqlFunctionDefinitionStart)(ctx.Read())), ((SqlName)(ctx.Read())), Option<SqlParameterList>.Read(ctx), Option<SqlReturnsClause>.Read(ctx), Sequence<ISqlRoutineCharacteristic>.Read(ctx), Option<SqlDispatchClause>.Read(ctx), Option<SqlRoutineBody>.Read(ctx), Sequence<ISqlRoutineCharacteristic>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable builder for the node. Each single-child member is a Member that holds either a
        /// value or a child builder. Each sequence is kept both as a plain Sequence and as a
        /// SequenceBuilder that is created only when first asked for.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<BQCreateFunction> {
            
            Member<SqlFunctionDefinitionStart> functionStart;
            
            Member<SqlName> schemaQualifiedRoutineName;
            
            Member<SqlParameterList> parameterList;
            
            Member<SqlReturnsClause> returnsClause;
            
            /// <summary>
            /// Plain value for Specs; it is used by BuildImpl only when specsBuilder has not been
            /// created.
            /// </summary>
            Sequence<ISqlRoutineCharacteristic> specs;
            
            /// <summary>
            /// Created on first read of SpecsBuilder and dropped whenever Specs is assigned; once
            /// present, its Build result takes priority over specs.
            /// </summary>
            SequenceBuilder<ISqlRoutineCharacteristic> specsBuilder;
            
            Member<SqlDispatchClause> dispathClause;
            
            Member<SqlRoutineBody> body;
            
            Sequence<ISqlRoutineCharacteristic> options;
            
            SequenceBuilder<ISqlRoutineCharacteristic> optionsBuilder;

            /// <summary>
            /// When seeded from a node, copies the two required members and both sequences
            /// directly. Optional clauses are copied only when present, so absent ones keep the
            /// Member default.
            /// </summary>
            public Builder(BQCreateFunction origin = default(BQCreateFunction)) : 
                    base(origin) {
                if ((origin != null)) {
                    functionStart.Value = origin.FunctionStart;
                    schemaQualifiedRoutineName.Value = origin.SchemaQualifiedRoutineName;
                    if (origin.ParameterList.HasValue) {
                        parameterList.Value = origin.ParameterList.Value;
                    }
                    if (origin.ReturnsClause.HasValue) {
                        returnsClause.Value = origin.ReturnsClause.Value;
                    }
                    specs = origin.Specs;
                    if (origin.DispathClause.HasValue) {
                        dispathClause.Value = origin.DispathClause.Value;
                    }
                    if (origin.Body.HasValue) {
                        body.Value = origin.Body.Value;
                    }
                    options = origin.Options;
                }
            }
            
            public override int TypeId {
                get {
                    return BQConstants.CreateFunction;
                }
            }

            /// <summary>
            /// Unlike the optional clauses, this setter rejects null with ArgumentNullException.
            /// </summary>
            public SqlFunctionDefinitionStart FunctionStart {
                get {
                    return functionStart.Value;
                }
                set {
                    functionStart.SetValue((value ?? throw new ArgumentNullException("value", "FunctionStart value can't be null.")), this);
                }
            }

            public TBuilder GetFunctionStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlFunctionDefinitionStart where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref functionStart);
            }
            
            public void SetFunctionStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFunctionDefinitionStart {
                functionStart.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The accessor returns a ref to the builder's field, so the proxy reads and writes the
            /// live member rather than a snapshot.
            /// </summary>
            public MemberProxy<SqlFunctionDefinitionStart> GetFunctionStartSlot() {
                return (CreateMemberProxy(this, (MemberAccessor<SqlFunctionDefinitionStart, Builder>)((builder) => {
                                return ref builder.functionStart;
                            })));
            }

            /// <summary>
            /// Required member: its setter throws on null, the same as FunctionStart.
            /// </summary>
            public SqlName SchemaQualifiedRoutineName {
                get {
                    return schemaQualifiedRoutineName.Value;
                }
                set {
                    schemaQualifiedRoutineName.SetValue((value ?? throw new ArgumentNullException("value", "SchemaQualifiedRoutineName value can't be null.")), this);
                }
            }

            public TBuilder GetSchemaQualifiedRoutineNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref schemaQualifiedRoutineName);
            }
            
            public void SetSchemaQualifiedRoutineNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                schemaQualifiedRoutineName.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetSchemaQualifiedRoutineNameSlot() {
                return (CreateMemberProxy(this, (MemberAccessor<SqlName, Builder>)((builder) => {
                                return ref builder.schemaQualifiedRoutineName;
                            })));
            }

            /// <summary>
            /// Accepts null, which leaves the optional parameter list empty when the node is built.
            /// </summary>
            public SqlParameterList ParameterList {
                get {
                    return parameterList.Value;
                }
                set {
                    parameterList.SetValue(value, this);
                }
            }

            public TBuilder GetParameterListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParameterList where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref parameterList);
            }
            
            /// <summary>
            /// Shortcut that fills in the standard SqlParameterList factory for the generic
            /// overload.
            /// </summary>
            public SqlParameterList.Builder GetParameterListBuilder() {
                return (GetParameterListBuilder<SqlParameterList, SqlParameterList.Builder>(((IBuilderFactory<SqlParameterList, SqlParameterList.Builder>)(SqlParameterList.Factory))));
            }

            public void SetParameterListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParameterList {
                parameterList.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlParameterList> GetParameterListSlot() {
                return (CreateMemberProxy(this, (MemberAccessor<SqlParameterList, Builder>)((builder) => {
                                return ref builder.parameterList;
                            })));
            }

            public SqlReturnsClause ReturnsClause {
                get {
                    return returnsClause.Value;
                }
                set {
                    returnsClause.SetValue(value, this);
                }
            }

            public TBuilder GetReturnsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlReturnsClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref returnsClause);
            }
            
            public void SetReturnsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReturnsClause {
                returnsClause.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlReturnsClause> GetReturnsClauseSlot() {
                return (CreateMemberProxy(this, (MemberAccessor<SqlReturnsClause, Builder>)((builder) => {
                                return ref builder.returnsClause;
                            })));
            }

            /// <summary>
            /// Created lazily from the current specs value; later edits through it are what
            /// BuildImpl uses.
            /// </summary>
            public SequenceBuilder<ISqlRoutineCharacteristic> SpecsBuilder {
                get {
                    return (specsBuilder ?? (specsBuilder = CreateSequenceBuilder(specs)));
                }
            }

            /// <summary>
            /// Marks the builder modified and discards any sequence builder, so BuildImpl uses this
            /// assigned value and not stale builder contents.
            /// </summary>
            public Sequence<ISqlRoutineCharacteristic> Specs {
                get {
                    return specs;
                }
                set {
                    specs = value;
                    SetModified();
                    specsBuilder = null;
                }
            }

            public SqlDispatchClause DispathClause {
                get {
                    return dispathClause.Value;
                }
                set {
                    dispathClause.SetValue(value, this);
                }
            }

            public TBuilder GetDispathClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDispatchClause where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref dispathClause);
            }
            
            public void SetDispathClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDispatchClause {
                dispathClause.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlDispatchClause> GetDispathClauseSlot() {
                return (CreateMemberProxy(this, (MemberAccessor<SqlDispatchClause, Builder>)((builder) => {
                                return ref builder.dispathClause;
                            })));
            }

            public SqlRoutineBody Body {
                get {
                    return body.Value;
                }
                set {
                    body.SetValue(value, this);
                }
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlRoutineBody where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref body);
            }
            
            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlRoutineBody {
                body.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlRoutineBody> GetBodySlot() {
                return (CreateMemberProxy(this, (MemberAccessor<SqlRoutineBody, Builder>)((builder) => {
                                return ref builder.body;
                            })));
            }

            /// <summary>
            /// Same lazy pattern as SpecsBuilder, seeded from the current options value.
            /// </summary>
            public SequenceBuilder<ISqlRoutineCharacteristic> OptionsBuilder {
                get {
                    return (optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)));
                }
            }

            /// <summary>
            /// Marks the builder modified and discards optionsBuilder, so BuildImpl uses this new
            /// value.
            /// </summary>
            public Sequence<ISqlRoutineCharacteristic> Options {
                get {
                    return options;
                }
                set {
                    options = value;
                    SetModified();
                    optionsBuilder = null;
                }
            }

            /// <summary>
            /// For every member, the result of a child builder's Build takes priority over the
            /// stored value.
            /// </summary>
            protected override BQCreateFunction BuildImpl() {
                if ((Origin != null)) {
                    // With an origin, the build goes through Origin.Copy, which records the copy
                    // against CopyTrackerToken. Copy falls back to the origin's member for any
                    // null reference or sequence, so a required member left null here keeps the
                    // origin's value instead of failing.
                    return Origin.Copy(functionStart.GetValue(), schemaQualifiedRoutineName.GetValue(), Option.New<SqlParameterList>(((IBuilder<SqlParameterList>)(parameterList.Builder))?.Build() ?? parameterList.Value), Option.New<SqlReturnsClause>(((IBuilder<SqlReturnsClause>)(returnsClause.Builder))?.Build() ?? returnsClause.Value), ((BaseBuilder<Sequence<ISqlRoutineCharacteristic>>)(specsBuilder))?.Build() ?? specs, Option.New<SqlDispatchClause>(((IBuilder<SqlDispatchClause>)(dispathClause.Builder))?.Build() ?? dispathClause.Value), Option.New<SqlRoutineBody>(((IBuilder<SqlRoutineBody>)(body.Builder))?.Build() ?? body.Value), ((BaseBuilder<Sequence<ISqlRoutineCharacteristic>>)(optionsBuilder))?.Build() ?? options, CopyTrackerToken);
                }
                // Without an origin, the node is created directly. A missing required member makes
                // the validating constructor throw ArgumentNullException, which is turned into the
                // builder's missing-member exception; for example, building without setting
                // FunctionStart ends there.
                try {
                    return BQEmit.Instance.CreateFunction(functionStart.GetValue(), schemaQualifiedRoutineName.GetValue(), ((IBuilder<SqlParameterList>)(parameterList.Builder))?.Build() ?? parameterList.Value, ((IBuilder<SqlReturnsClause>)(returnsClause.Builder))?.Build() ?? returnsClause.Value, ((BaseBuilder<Sequence<ISqlRoutineCharacteristic>>)(specsBuilder))?.Build() ?? specs, ((IBuilder<SqlDispatchClause>)(dispathClause.Builder))?.Build() ?? dispathClause.Value, ((IBuilder<SqlRoutineBody>)(body.Builder))?.Build() ?? body.Value, ((BaseBuilder<Sequence<ISqlRoutineCharacteristic>>)(optionsBuilder))?.Build() ?? options);
                }
                catch (ArgumentNullException x) {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
#pragma warning restore CS1591
