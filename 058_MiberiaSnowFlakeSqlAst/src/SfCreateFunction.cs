/*
 * Represents a Snowflake CREATE FUNCTION statement as an immutable syntax-tree node. It extends
 * the ANSI function node with two optional members, a comment clause and an execute-as clause.
 * Nodes are made by the internal constructors, which null-check the three required members, or by
 * SfEmit, which Copy, Replace and the Builder call. The nine members are exposed as ordered slots
 * by GetSlot, written and read in that same order by the nested Serializer, and rebuilt in that
 * order by Replace, so these lists must stay in step. The nested Builder holds editable members
 * and turns them back into a node in BuildImpl, by copying its origin node when it has one and
 * otherwise by creating a new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast.DDL.Function_Procedure;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// Inherits the seven ANSI members from SqlCreateFunction and satisfies
    /// ISfProcedureFunctionArgumentsList through GetParametersTypeList.
    /// </summary>
    public class SfCreateFunction:
        SqlCreateFunction,
        ISfProcedureFunctionArgumentsList
    {
        #region Slot Members

        /// <summary>
        /// Marked to follow Specs, which matches its index 5 in GetSlot and its position in the
        /// Serializer, Replace and Copy.
        /// </summary>
        [After("Specs")] public readonly Option<SfCommentClause> CommentClause;
        /// <summary>
        /// Marked to follow CommentClause, which matches its index 6 in GetSlot, so DispathClause
        /// and Body shift to 7 and 8.
        /// </summary>
        [After("CommentClause")] public readonly Option<SfExecuteAsClause> CallerOrOwner;

        #endregion
        #region Customized parts

        public const string NodeName = "CreateFunction";
        /// <summary>
        /// Derives the parameter type list from ParameterList through the shared
        /// SfProcedureFunctionArgumentsList helper. How an empty ParameterList is treated is up to
        /// that helper.
        /// </summary>
        public ImmutableList<string> GetParametersTypeList() => SfProcedureFunctionArgumentsList.GetParametersTypeList(this.ParameterList);

        #endregion
        #region Initialization of object

        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as the Serializer's Key, which identifies this node type among the exported
        /// serializers, so it must stay distinct from the other keys.
        /// </summary>
        private const long uniqueKey = 639276724022707887L;

        /// <summary>
        /// Runs once before the first instance is created or a static member is used. Reading
        /// SfLanguageServices.InitToken here also runs that class's static initialization.
        /// </summary>
        static SfCreateFunction()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// Validating entry point. MemberValidation is called inside the constructor initializer,
        /// so a null FunctionStart, SchemaQualifiedRoutineName or Specs throws before the base
        /// constructor runs. MemberValidation either throws or returns true, so the conditional
        /// always passes functionStart on, and the trailing 0 selects the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCreateFunction(
            SqlFunctionDefinitionStart functionStart, 
            SqlName schemaQualifiedRoutineName, 
            Option<SqlParameterList> parameterList, 
            Option<SqlReturnsClause> returnsClause, 
            Sequence<ISqlRoutineCharacteristic> specs,
            Option<SfCommentClause> commentClause,
            Option<SfExecuteAsClause> callerOrOwner,
            Option<SqlDispatchClause> dispathClause,
            Option<SqlRoutineBody> body): 
            this(MemberValidation(functionStart,schemaQualifiedRoutineName,specs) ? functionStart : null, schemaQualifiedRoutineName, parameterList, returnsClause, specs, commentClause,callerOrOwner, dispathClause, body, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Sequence<ISqlRoutineCharacteristic> specs)
        {
            // Picks the first null required member in the order FunctionStart,
            // SchemaQualifiedRoutineName, Specs. For example, if both the name and Specs are null,
            // the exception names only SchemaQualifiedRoutineName.
            string memberName = functionStart is null ? "FunctionStart"
                : schemaQualifiedRoutineName is null ? "SchemaQualifiedRoutineName"
                : specs is null ? "Specs"
                : null;
            if(memberName != null) { 
                throw new System.ArgumentNullException(memberName, "SfCreateFunction must not contain null members."); 
            }
			
            // Reached only when all three are non-null, which lets callers use the call as a guard
            // inside an expression.
            return true;
        }
        
        /// <summary>
        /// Unchecked constructor. The int parameter only gives it a signature distinct from the
        /// validating overload. The base sets the seven inherited members, and this constructor
        /// then stores the two Snowflake-specific ones. Deserialization uses this overload, so no
        /// null check runs on that path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateFunction(
            SqlFunctionDefinitionStart functionStart, 
            SqlName schemaQualifiedRoutineName, 
            Option<SqlParameterList> parameterList, 
            Option<SqlReturnsClause> returnsClause, 
            Sequence<ISqlRoutineCharacteristic> specs,
            Option<SfCommentClause> commentClause,
            Option<SfExecuteAsClause> callerOrOwner,
            Option<SqlDispatchClause> dispathClause,
            Option<SqlRoutineBody> body,
            int __filler):
            base(functionStart,schemaQualifiedRoutineName,parameterList,returnsClause,specs,dispathClause, body,0)
        {
            _ = InitToken;
            this.CommentClause = commentClause;
            this.CallerOrOwner = callerOrOwner;
        }

        /// <summary>
        /// Applies the same validation as the first internal constructor, but carries the source
        /// location by reference into the location-aware protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCreateFunction(
            SqlFunctionDefinitionStart functionStart, 
            SqlName schemaQualifiedRoutineName, 
            Option<SqlParameterList> parameterList, 
            Option<SqlReturnsClause> returnsClause, 
            Sequence<ISqlRoutineCharacteristic> specs,
            Option<SfCommentClause> commentClause,
            Option<SfExecuteAsClause> callerOrOwner,
            Option<SqlDispatchClause> dispathClause,
            Option<SqlRoutineBody> body,
            ref LocationInfo locationInfo
        ): 
            this(ref locationInfo,  
            MemberValidation(functionStart,schemaQualifiedRoutineName,specs) ? functionStart : null,
                schemaQualifiedRoutineName, parameterList, returnsClause, specs, commentClause,callerOrOwner, dispathClause, body){}

        /// <summary>
        /// Unchecked location-aware constructor. It hands the location and the seven inherited
        /// members to the base, then stores CommentClause and CallerOrOwner.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateFunction(
            ref LocationInfo locationInfo, 
            SqlFunctionDefinitionStart functionStart, 
            SqlName schemaQualifiedRoutineName, 
            Option<SqlParameterList> parameterList, 
            Option<SqlReturnsClause> returnsClause, 
            Sequence<ISqlRoutineCharacteristic> specs,
            Option<SfCommentClause> commentClause,
            Option<SfExecuteAsClause> callerOrOwner,
            Option<SqlDispatchClause> dispathClause,
            Option<SqlRoutineBody> body
        ) : 
            base(ref locationInfo, functionStart,schemaQualifiedRoutineName,parameterList,returnsClause,specs,dispathClause,body
            ) 
        {
            _ = InitToken;
            this.CommentClause = commentClause;
            this.CallerOrOwner = callerOrOwner;
        }
		
        /// <summary>
        /// Location-only constructor with an explicit error flag forwarded to the base. The two
        /// extra members are not assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
		
        /// <summary>
        /// Creates a node from raw text atoms; NodeFactory uses it for text-based error nodes.
        /// CommentClause and CallerOrOwner are not assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfCreateFunction(Sequence<PlainAtom> text): base(text) { _ = InitToken; }
		
        /// <summary>
        /// Used by NodeFactory for location-based error nodes; it always passes isError as true to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfCreateFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
		
        /// <summary>
        /// Wraps a single plain atom through the base constructor and leaves the two extra members
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateFunction(PlainAtom node): 
            base(node) { _ = InitToken; }
		
        #endregion
        #region BaseObject overrides

        /// <summary>
        /// Node type id. It must match Builder.TypeId, and both use SfConstants.CreateFunction.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.CreateFunction;
        #endregion
		
        #region ASTCompound overrides
        /// <summary>
        /// Maps a child index to its member in statement order. Indices 0 and 1 are the required
        /// members, which are cast to ICompound and filled directly. Optional and sequence members
        /// fill the slot themselves. The result is whatever Fill reports, and any index outside 0
        /// to 8 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
            case 0: return slot.Fill((ICompound)FunctionStart);
            case 1: return slot.Fill((ICompound)SchemaQualifiedRoutineName);
            case 2: return ParameterList.Fill(ref slot);
            case 3: return ReturnsClause.Fill(ref slot);
            case 4: return Specs.Fill(ref slot);
            case 5: return CommentClause.Fill(ref slot);
            case 6: return CallerOrOwner.Fill(ref slot);
            case 7: return DispathClause.Fill(ref slot);
            case 8: return Body.Fill(ref slot); 
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases in GetSlot. Adding a member means raising this count and
        /// extending GetSlot, Replace, Copy, the Serializer and the Builder in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 9;

        #endregion
        #region Node Factory

        /// <summary>
        /// Holds the NodeFactory, which is created on the first read of Factory and reused after
        /// that.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Hides the inherited Factory so callers get a factory typed for SfCreateFunction and its
        /// own Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SfCreateFunction, Builder> Factory => factory??(factory = new NodeFactory());

        /// <summary>
        /// Builds a new node through SfEmit, using each supplied argument and falling back to this
        /// node's member wherever the argument is null. Because null means "keep", Copy cannot set
        /// a required member to null, and an optional member changes only when a non-null Option is
        /// passed. For example, Copy(body: newBody) keeps the other eight members and swaps only
        /// Body. The result is then linked to this node by TrackCopy with the optional token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCreateFunction Copy(
            SqlFunctionDefinitionStart functionStart = null,
            SqlName schemaQualifiedRoutineName = null,
            Option<SqlParameterList>? parameterList = null,
            Option<SqlReturnsClause>? returnsClause = null,
            Sequence<ISqlRoutineCharacteristic> specs = null,
            Option<SfCommentClause>? commentClause = null,
            Option<SfExecuteAsClause>? callerOrOwner = null,
            Option<SqlDispatchClause>? dispathClause = null,
            Option<SqlRoutineBody>? body = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateCreateFunction(
                functionStart ?? this.FunctionStart,
                schemaQualifiedRoutineName ?? this.SchemaQualifiedRoutineName,
                parameterList??this.ParameterList, 
                returnsClause??this.ReturnsClause, 
                specs ?? this.Specs,
                commentClause??this.CommentClause,
                callerOrOwner??this.CallerOrOwner,
                dispathClause??this.DispathClause,
                body??this.Body
              );
            this.TrackCopy(result,trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node after running ctx.Apply over every member in slot order. The two
        /// Snowflake-specific members go through the replacer just like the inherited ones.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {           
            return SfEmit.Instance.CreateCreateFunction(
                ctx.Apply(this.FunctionStart),
                ctx.Apply(this.SchemaQualifiedRoutineName),
                ctx.Apply(this.ParameterList),
                ctx.Apply(this.ReturnsClause),
                ctx.Apply(this.Specs),
                ctx.Apply(this.CommentClause),
                ctx.Apply(this.CallerOrOwner),
                ctx.Apply(this.DispathClause),
                ctx.Apply(this.Body));
        }
        /// <summary>
        /// Ties this node to the Snowflake language services, matching the InitToken source used in
        /// the static constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;
        /// <summary>
        /// Supplies error nodes and builders for the Factory property. Location errors go to the
        /// constructor that sets the error flag, and text errors go to the text constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfCreateFunction,Builder>
        {
            protected override SfCreateFunction CreateErrorNode(ref LocationInfo location)
            {
                return new SfCreateFunction(ref location);
            }

            protected override SfCreateFunction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCreateFunction(text);
            }

            public override Builder CreateBuilder(SfCreateFunction node)
            {
                return new Builder(node);
            }
        }


        #endregion
        #region Serializer

        /// <summary>
        /// Exported as an ISerializerDelegate through System.ComponentModel.Composition so it can
        /// be found at composition time.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfCreateFunction>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order defines the format: CreateObject reads in exactly this order, and
            /// reordering one side without the other makes every later member read wrongly.
            /// </summary>
            protected override void WriteChildren(
                SfCreateFunction node,
                SerializerContext ctx)
            {
                ctx.Write(node.FunctionStart);
                ctx.Write(node.SchemaQualifiedRoutineName);
                node.ParameterList.Serialize(ctx);
                node.ReturnsClause.Serialize(ctx);
                node.Specs.Serialize(ctx);
                node.CommentClause.Serialize(ctx);
                node.CallerOrOwner.Serialize(ctx);
                node.DispathClause.Serialize(ctx);
                node.Body.Serialize(ctx);
            }
            
            /// <summary>
            /// Reads the members back in write order and uses the filler constructor, so a
            /// deserialized node does not pass through MemberValidation. The two casts throw
            /// InvalidCastException if the stream holds a different non-null node type at that
            /// position.
            /// </summary>
            protected override SfCreateFunction CreateObject(SerializerContext ctx)
            {
                return new SfCreateFunction(
                    (SqlFunctionDefinitionStart) ctx.Read(),
                    (SqlName) ctx.Read(),
                    Option<SqlParameterList>.Read(ctx),
                    Option<SqlReturnsClause>.Read(ctx),
                    Sequence<ISqlRoutineCharacteristic>.Read(ctx),
                    Option<SfCommentClause>.Read(ctx),
                    Option<SfExecuteAsClause>.Read(ctx),
                    Option<SqlDispatchClause>.Read(ctx),
                    Option<SqlRoutineBody>.Read(ctx),
                     0);
            }
        }

        #endregion
        #region Builder

        /// <summary>
        /// Editable counterpart of the node. Each single member sits in a BaseBuilder.Member, which
        /// holds a value, a child builder, or both. Specs is held both as a finished sequence and
        /// as an optional SequenceBuilder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfCreateFunction>
        {
            BaseBuilder.Member<SqlFunctionDefinitionStart> functionStart;
            BaseBuilder.Member<SqlName> schemaQualifiedRoutineName;
            BaseBuilder.Member<SqlParameterList> parameterList;
            BaseBuilder.Member<SqlReturnsClause> returnsClause;
            Sequence<ISqlRoutineCharacteristic> specs;
            /// <summary>
            /// Created lazily by SpecsBuilder and cleared by the Specs setter. When it exists,
            /// BuildImpl uses its output instead of specs.
            /// </summary>
            SequenceBuilder<ISqlRoutineCharacteristic> specsBuilder;
            BaseBuilder.Member<SfCommentClause> commentClause;
            BaseBuilder.Member<SfExecuteAsClause> callerOrOwner;
            BaseBuilder.Member<SqlDispatchClause> dispathClause;
            BaseBuilder.Member<SqlRoutineBody> body;

            /// <summary>
            /// Seeds the members from origin. The required members and Specs are copied as they
            /// are, while optional members are copied only when their Option has a value, so an
            /// empty Option leaves that member unset. With no origin every member starts unset, and
            /// BuildImpl later creates a new node instead of a copy.
            /// </summary>
            public Builder(SfCreateFunction origin = null) : base(origin)
            {
                if(origin != null) {
                    this.functionStart.Value = origin.FunctionStart;
                    this.schemaQualifiedRoutineName.Value = origin.SchemaQualifiedRoutineName;
                    if(origin.ParameterList.HasValue)
                        this.parameterList.Value = origin.ParameterList.Value;
                    if(origin.ReturnsClause.HasValue)
                        this.returnsClause.Value = origin.ReturnsClause.Value;
                    this.specs = origin.Specs;
                    if(origin.CommentClause.HasValue)
                        this.commentClause.Value = origin.CommentClause.Value;
                    if(origin.CallerOrOwner.HasValue)
                        this.callerOrOwner.Value = origin.CallerOrOwner.Value;
                    if(origin.DispathClause.HasValue)
                        this.dispathClause.Value = origin.DispathClause.Value;
                    if(origin.Body.HasValue)
                        this.body.Value = origin.Body.Value;
                }
            }
            public override int TypeId => SfConstants.CreateFunction;

            public SqlFunctionDefinitionStart FunctionStart
            {
                get => this.functionStart.Value;
                // Required member, so null is rejected when it is assigned instead of when the
                // node is built.
                set => this.functionStart.SetValue(value??throw new System.ArgumentNullException(nameof(value), "FunctionStart value can't be null."), this);
            }
            /// <summary>
            /// The new modifier hides the base builder's method of the same name, so the child
            /// builder is stored in this builder's own functionStart member.
            /// </summary>
            new public TBuilder GetFunctionStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlFunctionDefinitionStart where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.functionStart);
            }

            new public void SetFunctionStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlFunctionDefinitionStart
            {
                this.functionStart.SetBuilder(builder, this);
            }
            
            new public MemberProxy<SqlFunctionDefinitionStart> GetFunctionStartSlot()
            {
                // The ref-returning lambda gives the proxy direct access to this builder's
                // functionStart field, so reads and writes through the proxy change the builder
                // itself.
                return CreateMemberProxy(this, (SfCreateFunction.Builder builder) => ref builder.functionStart);
            }
            
            public SqlName SchemaQualifiedRoutineName
            {
                get => this.schemaQualifiedRoutineName.Value;
                // Follows the same null rule as FunctionStart, because the node treats this member
                // as required.
                set => this.schemaQualifiedRoutineName.SetValue(value??throw new System.ArgumentNullException(nameof(value), "SchemaQualifiedRoutineName value can't be null."), this);
            }
            new public TBuilder GetSchemaQualifiedRoutineNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.schemaQualifiedRoutineName);
            }

            new public void SetSchemaQualifiedRoutineNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
            {
                this.schemaQualifiedRoutineName.SetBuilder(builder, this);
            }
            
            new public MemberProxy<SqlName> GetSchemaQualifiedRoutineNameSlot()
            {
                return CreateMemberProxy(this, (SfCreateFunction.Builder builder) => ref builder.schemaQualifiedRoutineName);
            }
            public SqlParameterList ParameterList
            {
                get => this.parameterList.Value;
                // Optional member, so unlike the two required ones, this setter does not reject
                // null.
                set => this.parameterList.SetValue(value, this);
            }
            new public TBuilder GetParameterListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlParameterList where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.parameterList);
            }
            /// <summary>
            /// Shortcut that uses SqlParameterList.Factory to return a plain
            /// SqlParameterList.Builder for the parameter list.
            /// </summary>
            new public SqlParameterList.Builder GetParameterListBuilder()
            {
                return this.GetParameterListBuilder<SqlParameterList, SqlParameterList.Builder>(SqlParameterList.Factory);
            }
            new public void SetParameterListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlParameterList
            {
                this.parameterList.SetBuilder(builder, this);
            }
            
            new public MemberProxy<SqlParameterList> GetParameterListSlot()
            {
                return CreateMemberProxy(this, (SfCreateFunction.Builder builder) => ref builder.parameterList);
            }
            
            public SqlReturnsClause ReturnsClause
            {
                get => this.returnsClause.Value;
                set => this.returnsClause.SetValue(value, this);
            }
            new public TBuilder GetReturnsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlReturnsClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.returnsClause);
            }

            new public void SetReturnsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlReturnsClause
            {
                this.returnsClause.SetBuilder(builder, this);
            }
            
            new public MemberProxy<SqlReturnsClause> GetReturnsClauseSlot()
            {
                return CreateMemberProxy(this, (SfCreateFunction.Builder builder) => ref builder.returnsClause);
            }
            
            public SequenceBuilder<ISqlRoutineCharacteristic> SpecsBuilder
            {
                // Created from the current specs on first access and then reused. Changes made
                // through it take priority over specs in BuildImpl.
                get => this.specsBuilder ??(this.specsBuilder = this.CreateSequenceBuilder(this.specs));
            }
            public Sequence<ISqlRoutineCharacteristic> Specs
            {
                get => this.specs;
                // Replaces the whole sequence, marks the builder as modified, and drops any
                // SequenceBuilder. Without that reset, the older builder's contents would win over
                // the new value in BuildImpl.
                set
                {
                    this.specs = value;
                    this.SetModified();
                    this.specsBuilder = null;
                }
            }
            
            public SfCommentClause CommentClause
            {
                get => this.commentClause.Value;
                set => this.commentClause.SetValue(value, this);
            }
            /// <summary>
            /// Has no new modifier because CommentClause and CallerOrOwner exist only on the
            /// Snowflake node, so there is no inherited member to hide.
            /// </summary>
            public TBuilder GetCommentClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SfCommentClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.commentClause);
            }
    
            public void SetCommentClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SfCommentClause
            {
                this.commentClause.SetBuilder(builder, this);
            }
            public MemberProxy<SfCommentClause> GetCommentClauseSlot()
            {
                return CreateMemberProxy(this, (SfCreateFunction.Builder builder) => ref builder.commentClause);
            }
            
            public SfExecuteAsClause CallerOrOwner
            {
                get => this.callerOrOwner.Value;
                set => this.callerOrOwner.SetValue(value, this);
            }
            /// <summary>
            /// Like the other members, a child builder stored here takes priority over the
            /// CallerOrOwner value when the node is built.
            /// </summary>
            public TBuilder GetCallerOrOwnerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SfExecuteAsClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.callerOrOwner);
            }
    
            public void SetCallerOrOwnerBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SfExecuteAsClause
            {
                this.callerOrOwner.SetBuilder(builder, this);
            }
            public MemberProxy<SfExecuteAsClause> GetCallerOrOwnerSlot()
            {
                return CreateMemberProxy(this, (SfCreateFunction.Builder builder) => ref builder.callerOrOwner);
            }
            
            public SqlDispatchClause DispathClause
            {
                get => this.dispathClause.Value;
                set => this.dispathClause.SetValue(value, this);
            }
            new public TBuilder GetDispathClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlDispatchClause where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.dispathClause);
            }

            new public void SetDispathClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlDispatchClause
            {
                this.dispathClause.SetBuilder(builder, this);
            }
            
            new public MemberProxy<SqlDispatchClause> GetDispathClauseSlot()
            {
                return CreateMemberProxy(this, (SfCreateFunction.Builder builder) => ref builder.dispathClause);
            }
            
            public SqlRoutineBody Body
            {
                get => this.body.Value;
                set => this.body.SetValue(value, this);
            }
            new public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlRoutineBody where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.body);
            }

            new public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlRoutineBody
            {
                this.body.SetBuilder(builder, this);
            }
            
            new public MemberProxy<SqlRoutineBody> GetBodySlot()
            {
                return CreateMemberProxy(this, (SfCreateFunction.Builder builder) => ref builder.body);
            }
            
            /// <summary>
            /// For each member, a child builder's output wins over the stored value. With an
            /// origin, the result comes from Origin.Copy. Every optional member is passed as a
            /// non-null Option, so the builder's state replaces the origin's instead of falling
            /// back to it. FunctionStart and SchemaQualifiedRoutineName still fall back to the
            /// origin when they are unset.
            /// </summary>
            protected override SfCreateFunction BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        functionStart.GetValue(),
                        schemaQualifiedRoutineName.GetValue(),
                        new Option<SqlParameterList>(parameterList.Builder?.Build() ??  parameterList.Value),
                        new Option<SqlReturnsClause>(returnsClause.Builder?.Build() ??  returnsClause.Value),
                        specsBuilder?.Build() ??  specs,
                        new Option<SfCommentClause>(commentClause.Builder?.Build() ??  commentClause.Value),
                        new Option<SfExecuteAsClause>(callerOrOwner.Builder?.Build() ??  callerOrOwner.Value),
                        new Option<SqlDispatchClause>(dispathClause.Builder?.Build() ??  dispathClause.Value),
                        new Option<SqlRoutineBody>(body.Builder?.Build() ??  body.Value),
                        this.CopyTrackerToken
                   );
                // Without an origin, the node is created through SfEmit.Instance.CreateFunction.
                // An ArgumentNullException from a missing required member is turned by
                // GetMissingMemberException into the builder's missing-member error.
                try {					    return SfEmit.Instance.CreateFunction(
						functionStart.GetValue(),
						schemaQualifiedRoutineName.GetValue(),
						parameterList.Builder?.Build() ??  parameterList.Value,
						returnsClause.Builder?.Build() ??  returnsClause.Value,
						specsBuilder?.Build() ??  specs,
						commentClause.Builder?.Build() ??  commentClause.Value,
						callerOrOwner.Builder?.Build() ??  callerOrOwner.Value,
						dispathClause.Builder?.Build() ??  dispathClause.Value,
						body.Builder?.Build() ??  body.Value
                    );
                } catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
            
        }
        #endregion
    }
}
