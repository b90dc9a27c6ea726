/*
 * Represents a procedure-creation statement as an immutable syntax node. It extends
 * SqlCreateProcedure with a returns clause, an optional comment clause and an optional execute-as
 * clause. Nodes come from the validating internal constructors, which reject null required
 * members, or from the nested Builder, whose BuildImpl either copies an existing node or asks
 * SfEmit for a new one. The eight child members have one fixed order, and GetSlot, Replace, the
 * serializer's write and read, and the AfterAttribute placements all follow it. Every instance
 * constructor reads a static init token, which the static constructor copies from the language
 * services.
 */
#pragma warning disable
namespace Miberia.SnowFlake.Sql.Ast
{
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Diagnostics.CodeAnalysis;

    using System.ComponentModel.Composition;
    using Miberia.SnowFlake.Sql.Ast.DDL.Function_Procedure;
    using System.Collections.Immutable;
    
    /// <summary>
    /// Adds three members to SqlCreateProcedure and implements ISfProcedureFunctionArgumentsList,
    /// so callers can ask for the parameter types without walking the parameter list themselves.
    /// </summary>
    public class SfCreateProcedure : SqlCreateProcedure, ISfProcedureFunctionArgumentsList
    {
        
        /// <summary>
        /// Delegates to the shared SfProcedureFunctionArgumentsList helper, passing the inherited
        /// ParameterList option. An absent list is handled however that helper handles it.
        /// </summary>
        public ImmutableList<string> GetParametersTypeList() {
            return SfProcedureFunctionArgumentsList.GetParametersTypeList(ParameterList);
        }

        /// <summary>
        /// The AfterAttribute places this member right after ParameterList in the member order.
        /// That makes it slot 3 in GetSlot and the fourth member the serializer writes, between the
        /// parameter list and the routine characteristics.
        /// </summary>
        [AfterAttribute("ParameterList")]
        public readonly Miberia.AnsiSql.AST.SqlReturnsClause ReturnsClause;
        
        /// <summary>
        /// Optional member, ordered after RoutineCharacteristics, which makes it slot 5.
        /// </summary>
        [AfterAttribute("RoutineCharacteristics")]
        public readonly Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfCommentClause> CommentClause;
        
        /// <summary>
        /// Optional member, ordered after CommentClause, which makes it slot 6, just before
        /// RoutineBody.
        /// </summary>
        [AfterAttribute("CommentClause")]
        public readonly Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause> CallerOrOwner;
        
        /// <summary>
        /// Set once in the static constructor from SfLanguageServices.InitToken and read at the
        /// start of every instance constructor.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        
        /// <summary>
        /// Backing field for the Factory property, filled on first access.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Validating entry point. MemberValidation runs inside the argument list of the chained
        /// call, so a null required member throws before the base constructor is reached. On
        /// success it returns true, and procedureStart passes unchanged to the overload with the
        /// trailing int.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCreateProcedure(Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, Miberia.AnsiSql.AST.SqlName schemaQualifiedRoutineName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlParameterList> parameterList, Miberia.AnsiSql.AST.SqlReturnsClause returnsClause, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> routineCharacteristics, Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfCommentClause> commentClause, Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause> callerOrOwner, Miberia.AnsiSql.AST.SqlRoutineBody routineBody) 
            : this(MemberValidation(procedureStart, schemaQualifiedRoutineName, returnsClause, routineCharacteristics, routineBody) ? procedureStart : default(Miberia.AnsiSql.AST.SqlProcedureStart), schemaQualifiedRoutineName, parameterList, returnsClause, routineCharacteristics, commentClause, callerOrOwner, routineBody, 0) {
        }
        
        /// <summary>
        /// Checks the five required members in declaration order and throws ArgumentNullException
        /// naming the first null one. The parameter list, comment clause and caller-or-owner are
        /// optional and are not checked. For example, if returnsClause and routineBody are both
        /// null, the exception names ReturnsClause. It never returns false, so the false branch of
        /// the callers' conditional is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, Miberia.AnsiSql.AST.SqlName schemaQualifiedRoutineName, Miberia.AnsiSql.AST.SqlReturnsClause returnsClause, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> routineCharacteristics, Miberia.AnsiSql.AST.SqlRoutineBody routineBody) {
            var s = 
                procedureStart == null ? "ProcedureStart" :
                schemaQualifiedRoutineName == null ? "SchemaQualifiedRoutineName" :
                returnsClause == null ? "ReturnsClause" :
                routineCharacteristics == null ? "RoutineCharacteristics" :
                routineBody == null ? "RoutineBody" :
                default(string);
            // Every member gets the same message; only the parameter name says which member was
            // missing.
            if (s != null) throw new System.ArgumentNullException(s, "SfCreateProcedure must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Assigns the fields without any null check. The trailing int only separates this
        /// signature from the validating internal overload, which takes the same member parameters.
        /// The serializer's CreateObject calls this overload directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateProcedure(Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, Miberia.AnsiSql.AST.SqlName schemaQualifiedRoutineName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlParameterList> parameterList, Miberia.AnsiSql.AST.SqlReturnsClause returnsClause, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> routineCharacteristics, Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfCommentClause> commentClause, Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause> callerOrOwner, Miberia.AnsiSql.AST.SqlRoutineBody routineBody, int __filler) 
            : base(procedureStart, schemaQualifiedRoutineName, parameterList, routineCharacteristics, routineBody, 0) {
            // Reads the static token. The same discard read opens every constructor in this type,
            // so the static initialisation that copies the language services' token has completed
            // before this instance is set up.
            _ = InitToken;
            this.ReturnsClause = returnsClause;
            this.CommentClause = commentClause;
            this.CallerOrOwner = callerOrOwner;
        }
        
        /// <summary>
        /// Applies the same validation as the other internal constructor, but also carries a source
        /// location, passed by ref through to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCreateProcedure(Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, Miberia.AnsiSql.AST.SqlName schemaQualifiedRoutineName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlParameterList> parameterList, Miberia.AnsiSql.AST.SqlReturnsClause returnsClause, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> routineCharacteristics, Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfCommentClause> commentClause, Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause> callerOrOwner, Miberia.AnsiSql.AST.SqlRoutineBody routineBody, ref Zenletia.Common.AST.LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(procedureStart, schemaQualifiedRoutineName, returnsClause, routineCharacteristics, routineBody) ? procedureStart : default(Miberia.AnsiSql.AST.SqlProcedureStart), schemaQualifiedRoutineName, parameterList, returnsClause, routineCharacteristics, commentClause, callerOrOwner, routineBody) {
        }
        
        /// <summary>
        /// Location-carrying counterpart of the unchecked constructor. The base receives the
        /// location and the five inherited members, and this class keeps the other three.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateProcedure(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlProcedureStart procedureStart, Miberia.AnsiSql.AST.SqlName schemaQualifiedRoutineName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlParameterList> parameterList, Miberia.AnsiSql.AST.SqlReturnsClause returnsClause, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> routineCharacteristics, Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfCommentClause> commentClause, Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause> callerOrOwner, Miberia.AnsiSql.AST.SqlRoutineBody routineBody) 
            : base(ref locationInfo, procedureStart, schemaQualifiedRoutineName, parameterList, routineCharacteristics, routineBody) {
            _ = InitToken;
            this.ReturnsClause = returnsClause;
            this.CommentClause = commentClause;
            this.CallerOrOwner = callerOrOwner;
        }
        
        /// <summary>
        /// Builds a node from only a location and an error flag. The three added fields stay at
        /// their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateProcedure(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError) {
            _ = InitToken;
        }
        
        /// <summary>
        /// Error-node form that wraps raw text atoms instead of structured members. NodeFactory
        /// uses it for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfCreateProcedure(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) 
            : base(text) {
            _ = InitToken;
        }
        
        /// <summary>
        /// Always passes true as the error flag, so a node made this way is an error node at the
        /// given location. NodeFactory uses it for location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfCreateProcedure(ref Zenletia.Common.AST.LocationInfo locationInfo) 
            : base(ref locationInfo, true) {
            _ = InitToken;
        }
        
        /// <summary>
        /// Wraps a single atom through the base constructor. None of the three added members is
        /// set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCreateProcedure(Zenletia.Common.AST.PlainAtom node) 
            : base(node) {
            _ = InitToken;
        }
        
        /// <summary>
        /// Name constant for this node kind. The numeric kind comes from
        /// SfConstants.CreateProcedure.
        /// </summary>
        public const string NodeName = "CreateProcedure";

        /// <summary>
        /// Fills in the generic factory hooks: two error-node creators that forward to the error
        /// constructors above, and a builder creator that seeds a Builder from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Zenletia.Common.AST.Factory<SfCreateProcedure, SfCreateProcedure.Builder> {
            
            protected override SfCreateProcedure CreateErrorNode(ref LocationInfo location) {
                return new SfCreateProcedure(ref location);
            }
            
            protected override SfCreateProcedure CreateErrorNode(Sequence<PlainAtom> text) {
                return new SfCreateProcedure(text);
            }
            
            /// <summary>
            /// The returned builder starts with all of node's members copied in and node as its
            /// origin. Building it without changes therefore goes through Origin.Copy.
            /// </summary>
            public override Builder CreateBuilder(SfCreateProcedure node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Mutable counterpart of the node. Each single member is held as either a plain value or a
        /// nested builder. For the optional members, BuildImpl uses the nested builder's result
        /// when there is one, and the stored value otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfCreateProcedure> {
            
            /// <summary>
            /// Each member wrapper holds a value or a child builder. The setters and Set…Builder
            /// methods below go through SetValue and SetBuilder, passing this builder along.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlProcedureStart> procedureStart;
            
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> schemaQualifiedRoutineName;
            
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlParameterList> parameterList;
            
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlReturnsClause> returnsClause;
            
            /// <summary>
            /// The characteristics are kept as a sequence plus a lazily created sequence builder.
            /// BuildImpl prefers the builder when one exists.
            /// </summary>
            private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> routineCharacteristics;
            
            private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> routineCharacteristicsBuilder;
            
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.SnowFlake.Sql.Ast.SfCommentClause> commentClause;
            
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause> callerOrOwner;
            
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlRoutineBody> routineBody;
            
            /// <summary>
            /// With no origin, every member starts empty, so BuildImpl goes through SfEmit and
            /// reports any required member still unset. With an origin, the members are copied from
            /// it.
            /// </summary>
            public Builder(SfCreateProcedure origin = default(SfCreateProcedure)) 
                : base(origin) {
                if ((origin != null)) {
                    this.procedureStart.Value = origin.ProcedureStart;
                    this.schemaQualifiedRoutineName.Value = origin.SchemaQualifiedRoutineName;
                    // Optional members are copied only when the origin's option holds a value;
                    // otherwise the slot stays empty.
                    if (origin.ParameterList.HasValue) {
                        this.parameterList.Value = origin.ParameterList.Value;
                    }
                    this.returnsClause.Value = origin.ReturnsClause;
                    this.routineCharacteristics = origin.RoutineCharacteristics;
                    if (origin.CommentClause.HasValue) {
                        this.commentClause.Value = origin.CommentClause.Value;
                    }
                    if (origin.CallerOrOwner.HasValue) {
                        this.callerOrOwner.Value = origin.CallerOrOwner.Value;
                    }
                    this.routineBody.Value = origin.RoutineBody;
                }
            }
            
            /// <summary>
            /// Must stay equal to the node's AstType; both return SfConstants.CreateProcedure.
            /// </summary>
            public override int TypeId {
                get {
                    return SfConstants.CreateProcedure;
                }
            }
            
            public Miberia.AnsiSql.AST.SqlProcedureStart ProcedureStart {
                get {
                    return this.procedureStart.Value;
                }
                set {
                    // Required member: null throws here at once rather than at Build. The name,
                    // returns clause and routine body setters do the same, while the parameter
                    // list, comment and caller-or-owner setters pass null through.
                    this.procedureStart.SetValue((value ?? throw new System.ArgumentNullException("value", "ProcedureStart value can\'t be null.")), this);
                }
            }
            
            /// <summary>
            /// Hands the factory and the procedureStart field, by ref, to GetBuilder and returns
            /// the typed child builder it produces.
            /// </summary>
            public TBuilder GetProcedureStartBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlProcedureStart where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlProcedureStart, TNode, TBuilder>(factory, ref this.procedureStart);
            }
            
            public void SetProcedureStartBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlProcedureStart {
                this.procedureStart.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlProcedureStart> GetProcedureStartSlot() {
                // The static lambda returns a ref to the field rather than a copy, so the proxy
                // reads and writes this builder's own member. Because the lambda is static, it
                // captures nothing.
                return CreateMemberProxy(this, static builder => ref builder.procedureStart);
            }
            
            public Miberia.AnsiSql.AST.SqlName SchemaQualifiedRoutineName {
                get {
                    return this.schemaQualifiedRoutineName.Value;
                }
                set {
                    this.schemaQualifiedRoutineName.SetValue((value ?? throw new System.ArgumentNullException("value", "SchemaQualifiedRoutineName value can\'t be null.")), this);
                }
            }
            
            public TBuilder GetSchemaQualifiedRoutineNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.schemaQualifiedRoutineName);
            }
            
            public void SetSchemaQualifiedRoutineNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName {
                this.schemaQualifiedRoutineName.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetSchemaQualifiedRoutineNameSlot() {
                return CreateMemberProxy(this, static builder => ref builder.schemaQualifiedRoutineName);
            }
            
            public Miberia.AnsiSql.AST.SqlParameterList ParameterList {
                get {
                    return this.parameterList.Value;
                }
                set {
                    // Unlike the required setters, this one passes null on to SetValue without a
                    // check.
                    this.parameterList.SetValue(value, this);
                }
            }
            
            public TBuilder GetParameterListBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlParameterList where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlParameterList, TNode, TBuilder>(factory, ref this.parameterList);
            }
            
            /// <summary>
            /// Only the parameter list has this shortcut. It uses SqlParameterList.Factory, so
            /// callers need not supply a factory.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlParameterList.Builder GetParameterListBuilder() {
                return this.GetParameterListBuilder(Miberia.AnsiSql.AST.SqlParameterList.Factory);
            }
            
            public void SetParameterListBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlParameterList {
                this.parameterList.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlParameterList> GetParameterListSlot() {
                return CreateMemberProxy(this, static builder => ref builder.parameterList);
            }
            
            public Miberia.AnsiSql.AST.SqlReturnsClause ReturnsClause {
                get {
                    return this.returnsClause.Value;
                }
                set {
                    this.returnsClause.SetValue((value ?? throw new System.ArgumentNullException("value", "ReturnsClause value can\'t be null.")), this);
                }
            }
            
            public TBuilder GetReturnsClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlReturnsClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlReturnsClause, TNode, TBuilder>(factory, ref this.returnsClause);
            }
            
            public void SetReturnsClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlReturnsClause {
                this.returnsClause.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlReturnsClause> GetReturnsClauseSlot() {
                return CreateMemberProxy(this, static builder => ref builder.returnsClause);
            }
            
            public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> RoutineCharacteristicsBuilder {
                get {
                    // Created on first access from the current sequence and reused afterwards.
                    // Edits made through it accumulate until RoutineCharacteristics is assigned
                    // again.
                    return ((routineCharacteristicsBuilder ?? (routineCharacteristicsBuilder = CreateSequenceBuilder(routineCharacteristics))));
                }
            }
            
            public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> RoutineCharacteristics {
                get {
                    return this.routineCharacteristics;
                }
                set {
                    this.routineCharacteristics = value;
                    // This is a plain field with no Member wrapper, so the change is flagged here
                    // with SetModified.
                    SetModified();
                    // Dropping the sequence builder makes BuildImpl use the newly assigned
                    // sequence; otherwise an earlier builder's result would take precedence over
                    // it.
                    this.routineCharacteristicsBuilder = null;
                }
            }
            
            public Miberia.SnowFlake.Sql.Ast.SfCommentClause CommentClause {
                get {
                    return this.commentClause.Value;
                }
                set {
                    this.commentClause.SetValue(value, this);
                }
            }
            
            public TBuilder GetCommentClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.SnowFlake.Sql.Ast.SfCommentClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder<Miberia.SnowFlake.Sql.Ast.SfCommentClause, TNode, TBuilder>(factory, ref this.commentClause);
            }
            
            public void SetCommentClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.SnowFlake.Sql.Ast.SfCommentClause {
                this.commentClause.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<Miberia.SnowFlake.Sql.Ast.SfCommentClause> GetCommentClauseSlot() {
                return CreateMemberProxy(this, static builder => ref builder.commentClause);
            }
            
            public Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause CallerOrOwner {
                get {
                    return this.callerOrOwner.Value;
                }
                set {
                    this.callerOrOwner.SetValue(value, this);
                }
            }
            
            public TBuilder GetCallerOrOwnerBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder<Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause, TNode, TBuilder>(factory, ref this.callerOrOwner);
            }
            
            public void SetCallerOrOwnerBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause {
                this.callerOrOwner.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause> GetCallerOrOwnerSlot() {
                return CreateMemberProxy(this, static builder => ref builder.callerOrOwner);
            }
            
            public Miberia.AnsiSql.AST.SqlRoutineBody RoutineBody {
                get {
                    return this.routineBody.Value;
                }
                set {
                    this.routineBody.SetValue((value ?? throw new System.ArgumentNullException("value", "RoutineBody value can\'t be null.")), this);
                }
            }
            
            public TBuilder GetRoutineBodyBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlRoutineBody where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlRoutineBody, TNode, TBuilder>(factory, ref this.routineBody);
            }
            
            public void SetRoutineBodyBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlRoutineBody {
                this.routineBody.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlRoutineBody> GetRoutineBodySlot() {
                return CreateMemberProxy(this, static builder => ref builder.routineBody);
            }
            
            /// <summary>
            /// Takes one of two paths. A builder with an origin copies that node with all eight
            /// members and passes CopyTrackerToken for tracking. A builder without an origin
            /// creates a new node through SfEmit.
            /// </summary>
            protected override SfCreateProcedure BuildImpl() {
                if ((this.Origin != null)) {
                    // Each optional member is wrapped with Option.New and always passed, so Copy
                    // uses the builder's state for it instead of the origin's. A required member
                    // that resolves to null falls back to the origin's value inside Copy.
                    return this.Origin.Copy(procedureStart: this.procedureStart.GetValue(), schemaQualifiedRoutineName: this.schemaQualifiedRoutineName.GetValue(), parameterList: Zenletia.Common.AST.Option.New(this.parameterList.Builder?.Build() ?? this.parameterList.Value), returnsClause: this.returnsClause.GetValue(), routineCharacteristics: this.routineCharacteristicsBuilder?.Build() ?? this.routineCharacteristics, commentClause: Zenletia.Common.AST.Option.New(this.commentClause.Builder?.Build() ?? this.commentClause.Value), callerOrOwner: Zenletia.Common.AST.Option.New(this.callerOrOwner.Builder?.Build() ?? this.callerOrOwner.Value), routineBody: this.routineBody.GetValue(), trackerTokenSource: this.CopyTrackerToken);
                }
                try {
                    // Named arguments put the required members first here, unlike the
                    // constructor's order. The optional members are passed unwrapped.
                    return SfEmit.Instance.CreateProcedure(procedureStart: this.procedureStart.GetValue(), schemaQualifiedRoutineName: this.schemaQualifiedRoutineName.GetValue(), returnsClause: this.returnsClause.GetValue(), routineBody: this.routineBody.GetValue(), parameterList: this.parameterList.Builder?.Build() ?? this.parameterList.Value, routineCharacteristics: this.routineCharacteristicsBuilder?.Build() ?? this.routineCharacteristics, commentClause: this.commentClause.Builder?.Build() ?? this.commentClause.Value, callerOrOwner: this.callerOrOwner.Builder?.Build() ?? this.callerOrOwner.Value);
                }
                catch (System.ArgumentNullException x) {
                    // A null required member reported by SfEmit is turned into the builder's
                    // missing-member exception instead of escaping as a bare
                    // ArgumentNullException.
                    throw base.GetMissingMemberException(x);
                }
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<SfCreateProcedure, SfCreateProcedure.Builder> Factory {
            get {
                // Created on first access and then reused from the static field.
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Any argument left at its default keeps this node's current member. The optional members
        /// use nullable options, so an explicit empty option clears a member, while omitting the
        /// argument keeps it. For example, Copy(returnsClause: r) yields a node identical to this
        /// one except for the returns clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCreateProcedure Copy(Miberia.AnsiSql.AST.SqlProcedureStart procedureStart = default(Miberia.AnsiSql.AST.SqlProcedureStart), Miberia.AnsiSql.AST.SqlName schemaQualifiedRoutineName = default(Miberia.AnsiSql.AST.SqlName), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlParameterList>? parameterList = default(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlParameterList>?), Miberia.AnsiSql.AST.SqlReturnsClause returnsClause = default(Miberia.AnsiSql.AST.SqlReturnsClause), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> routineCharacteristics = default(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic>), Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfCommentClause>? commentClause = default(Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfCommentClause>?), Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause>? callerOrOwner = default(Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause>?), Miberia.AnsiSql.AST.SqlRoutineBody routineBody = default(Miberia.AnsiSql.AST.SqlRoutineBody), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource)) {
            var newNode = SfEmit.Instance.CreateCreateProcedure(procedureStart ?? this.ProcedureStart, schemaQualifiedRoutineName ?? this.SchemaQualifiedRoutineName, parameterList.HasValue ? parameterList.Value : this.ParameterList, returnsClause ?? this.ReturnsClause, routineCharacteristics ?? this.RoutineCharacteristics, commentClause.HasValue ? commentClause.Value : this.CommentClause, callerOrOwner.HasValue ? callerOrOwner.Value : this.CallerOrOwner, routineBody ?? this.RoutineBody);
            // Records the link between this node and the copy through the given token source;
            // BuildImpl supplies it from CopyTrackerToken.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Applies the replacer context to each of the eight members in slot order and builds a
            // new node from the results through SfEmit.
            return SfEmit.Instance.CreateCreateProcedure(ctx.Apply(this.ProcedureStart), ctx.Apply(this.SchemaQualifiedRoutineName), ctx.Apply(this.ParameterList), ctx.Apply(this.ReturnsClause), ctx.Apply(this.RoutineCharacteristics), ctx.Apply(this.CommentClause), ctx.Apply(this.CallerOrOwner), ctx.Apply(this.RoutineBody));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return SfConstants.CreateProcedure;
            }
        }
        
        /// <summary>
        /// Maps slot indexes 0 to 7 to the members in the same order used by the serializer and
        /// Replace. Single nodes go through slot.Fill, while the options and the characteristics
        /// sequence fill the slot through their own Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.ProcedureStart);
                case 1:
                    return slot.Fill(this.SchemaQualifiedRoutineName);
                case 2:
                    var n = ParameterList;
                    return n.Fill(ref slot);
                case 3:
                    return slot.Fill(this.ReturnsClause);
                case 4:
                    return this.RoutineCharacteristics.Fill(ref slot);
                case 5:
                    return this.CommentClause.Fill(ref slot);
                case 6:
                    return this.CallerOrOwner.Fill(ref slot);
                case 7:
                    return slot.Fill(this.RoutineBody);
            }
            // Any index outside 0 to 7 lands here, consistent with a SlotCount of 8.
            throw new System.ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Must match the cases in GetSlot. Adding a member means changing this, GetSlot, Replace
        /// and both serializer methods together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 8;
            }
        }
        
        /// <summary>
        /// Ties the node to the SnowFlake language services singleton.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services {
            get {
                return Miberia.SnowFlake.Sql.Ast.SfLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276724022709724L;

        /// <summary>
        /// Exported as ISerializerDelegate through the composition attribute, so a composition
        /// container can discover it.
        /// </summary>
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfCreateProcedure> {
            
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the members in slot order. Single nodes go through ctx.Write, while the
            /// options and the sequence serialize themselves.
            /// </summary>
            protected override void WriteChildren(SfCreateProcedure node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.ProcedureStart);
                ctx.Write(node.SchemaQualifiedRoutineName);
                var n = node.ParameterList;
                n.Serialize(ctx);
                ctx.Write(node.ReturnsClause);
                node.RoutineCharacteristics.Serialize(ctx);
                node.CommentClause.Serialize(ctx);
                node.CallerOrOwner.Serialize(ctx);
                ctx.Write(node.RoutineBody);
            }
            
            /// <summary>
            /// Reads the members back in exactly the order WriteChildren wrote them, so the two
            /// methods must change together. The node is built with the overload taking the
            /// trailing 0, which assigns the members without the null check.
            /// </summary>
            protected override SfCreateProcedure CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new SfCreateProcedure((Miberia.AnsiSql.AST.SqlProcedureStart)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlParameterList>.Read(ctx), (Miberia.AnsiSql.AST.SqlReturnsClause)ctx.Read(), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic>.Read(ctx), Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfCommentClause>.Read(ctx), Zenletia.Common.AST.Option<Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause>.Read(ctx), (Miberia.AnsiSql.AST.SqlRoutineBody)ctx.Read(), 0);
            }
        }
        
        /// <summary>
        /// Runs once, before the type is first used, and copies the shared init token that the
        /// instance constructors read.
        /// </summary>
        static SfCreateProcedure() {
            InitToken = SfLanguageServices.InitToken;
        }
    }
}
