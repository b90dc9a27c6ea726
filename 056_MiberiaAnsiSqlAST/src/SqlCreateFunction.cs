/*
 * Models a parsed CREATE FUNCTION statement as an immutable syntax-tree node. It holds the
 * function-start options, a qualified name, a sequence of routine characteristics, and optional
 * parameter list, returns clause, dispatch clause and body. Query members derive the
 * grammar-element text, the scope category, the language clause and the parameters from those
 * children. The nested serializer, GetSlot and the constructors all handle the seven children in
 * one fixed order. New nodes come from Copy or Replace through SqlEmit, or from the nested
 * Builder, which either copies its origin or creates a fresh node when built.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST.Interfaces;

namespace Miberia.AnsiSql.AST;

/**
* PARTIAL EXPECTED GRAMMAR: 
*  CREATE [ <create_function_start_options> ] FUNCTION  
*      <schema_qualified_routine_name>  
*      [ <parameter_list> ] 
*      [ <returns_clause> ] 
*      [ <routine_characteristic_list> ] 
*      [ <dispatch_clause> ] 
*      [ <externally_routine_body> ] 
* 
* REFERENCE: https://www.ibm.com/docs/en/i/7.5?topic=statements-create-function
* 
* */
[GrammarElement("CREATE FUNCTION")]
[Category("DDL")]
public class SqlCreateFunction : SqlDataDefinitionLanguage, ISqlFunctionDefinition, ISqlNodeWithSignatureDefinition, ISqlCodeUnit, ISqlReferencingElement, ISqlMineableObject
{
    /// <summary>
    /// Required child: its Options are scanned by GetGrammarElement, and the validating
    /// constructors reject null.
    /// </summary>
    public readonly SqlFunctionDefinitionStart FunctionStart;
    public readonly SqlName SchemaQualifiedRoutineName;
    /// <summary>
    /// Optional children are Option wrappers, so an absent clause is an empty Option rather than a
    /// null field.
    /// </summary>
    public readonly Option<SqlParameterList> ParameterList;
    public readonly Option<SqlReturnsClause> ReturnsClause;
    /// <summary>
    /// Required, though possibly empty. Besides routine characteristics, this sequence drives the
    /// out-of-scope check, LanguageClause and GetConfigurationOptions.
    /// </summary>
    public readonly Sequence<ISqlRoutineCharacteristic> Specs;
    public readonly Option<SqlDispatchClause> DispathClause;
    public readonly Option<SqlRoutineBody> Body;

    /// <summary>
    /// Fixed node name constant for this node type.
    /// </summary>
    public const string NodeName = "CreateFunction";

    /// <summary>
    /// Created lazily by the Factory property on first access.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Value the nested serializer reports as its Key.
    /// </summary>
    private const long uniqueKey = 639276723485590714L;

    /// <summary>
    /// Returns null when no parameter list is present, because the null-conditional stops at an
    /// absent Value instead of throwing.
    /// </summary>
    public IEnumerable<ITypedParameter>? StatementParameters
        => ParameterList.Value?.ParametersDeclarionList;

    /// <summary>
    /// An error node never reports "OUT OF SCOPE", because IsOutOfScope returns false for it first.
    /// </summary>
    public string CodeUnitCategory => IsOutOfScope() ? "OUT OF SCOPE" : "FUNCTION";


    public ISqlName GetName() => SchemaQualifiedRoutineName;

    /// <summary>
    /// Builds the statement kind from the options that contribute text. For example, a single
    /// partial option yielding "OR REPLACE" gives "CREATE OR REPLACE FUNCTION", while no such
    /// options give "CREATE FUNCTION".
    /// </summary>
    public string GetGrammarElement(IElementsContext elementsContext)
    {
        var grammarElementBuilder = new StringBuilder();

        //The option list can contain partial grammar elements that must be added to the main grammar element
        var partialOptions = FunctionStart.Options
            .Where(option => option is IPartialGrammarElement)
            .Cast<IPartialGrammarElement>();
        // Options are appended in their original order, each preceded by one space, so the keyword
        // spacing stays single between parts.
        foreach (var partialGrammarElement in partialOptions)
        {
            grammarElementBuilder.Append($" {partialGrammarElement.GetPartialGrammarElement(elementsContext)}");
        }

        // The builder is either empty or starts with a space, so interpolating it directly after
        // CREATE needs no extra separator.
        return $"CREATE{grammarElementBuilder} FUNCTION";
    }

    public ElementKind GetElementKind() => ElementKind.CreateFunction;

    /// <summary>
    /// Exposes the routine characteristics as DDL configuration options; it is virtual so derived
    /// node types can report a different set.
    /// </summary>
    public virtual IEnumerable<ISqlDdlOption> GetConfigurationOptions() => Specs;

    /// <summary>
    /// True when the body, or any routine characteristic, flags itself as out of scope. Elements
    /// that do not implement the flagger interface never count.
    /// </summary>
    bool IsOutOfScope()
    {
        // Error nodes may lack their children, so they are treated as in scope before any child is
        // inspected.
        if (IsError)
        {
            return false;
        }

        // A null Value fails this property pattern, so an absent body simply falls through to the
        // characteristics check.
        if (Body.Value is ISqlOutOfScopeFlagger { IsOutOfScope: true })
        {
            return true;
        }

        // An empty Specs sequence makes Any return false, so a node with no flagged body and no
        // characteristics is in scope.
        return Specs.Any(spec => spec is ISqlOutOfScopeFlagger { IsOutOfScope: true });
    }

    /// <summary>
    /// Returns the first language clause among the characteristics, or null when none is present;
    /// later language clauses are ignored.
    /// </summary>
    public SqlLanguageClause? LanguageClause
        => Specs.FirstOrDefault(clause => clause is SqlLanguageClause) as SqlLanguageClause;

    #region Factory

    /// <summary>
    /// Factory used by the shared AST machinery to create error nodes and builders for this type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : global::Zenletia.Common.AST.Factory<SqlCreateFunction, Builder>
    {
        /// <summary>
        /// Location-based error node: that constructor passes true as the error flag to the base.
        /// </summary>
        protected override SqlCreateFunction CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
        {
            return new global::Miberia.AnsiSql.AST.SqlCreateFunction(ref location);
        }

        /// <summary>
        /// Error node carrying the raw text atoms instead of parsed children.
        /// </summary>
        protected override SqlCreateFunction CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
        {
            return new global::Miberia.AnsiSql.AST.SqlCreateFunction(text);
        }

        /// <summary>
        /// The builder starts from the given node, so unchanged members keep their current values.
        /// </summary>
        public override Builder CreateBuilder(SqlCreateFunction node) { return new Builder(node); }
    }

    #endregion

    #region Serializer
    /// <summary>
    /// Exported serializer delegate for this node type. WriteChildren and CreateObject must handle
    /// the children in the same order, or reading would assign values to the wrong members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SqlCreateFunction>
    {
        /// <summary>
        /// Key that tags this node type's serialized form.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// The two required children are written as nodes. The optional and sequence children
        /// serialize themselves, so empty Options are recorded as well.
        /// </summary>
        protected override void WriteChildren(SqlCreateFunction node, global::Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write<SqlFunctionDefinitionStart>(node.FunctionStart);
            ctx.Write<SqlName>(node.SchemaQualifiedRoutineName);
            node.ParameterList.Serialize(ctx);
            node.ReturnsClause.Serialize(ctx);
            node.Specs.Serialize(ctx);
            node.DispathClause.Serialize(ctx);
            node.Body.Serialize(ctx);
        }

        /// <summary>
        /// Reads the children back in exactly the order WriteChildren wrote them. It uses the
        /// __filler constructor, which skips the null checks.
        /// </summary>
        protected override SqlCreateFunction CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new SqlCreateFunction(
                  functionStart: (SqlFunctionDefinitionStart)ctx.Read()
                , schemaQualifiedRoutineName: (SqlName)ctx.Read()
                , parameterList: Option<SqlParameterList>.Read(ctx)
                , returnsClause: Option<SqlReturnsClause>.Read(ctx)
                , specs: Sequence<ISqlRoutineCharacteristic>.Read(ctx)
                , dispathClause: Option<SqlDispatchClause>.Read(ctx)
                , body: Option<SqlRoutineBody>.Read(ctx)
                , __filler: 0);
        }
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Public-facing construction path. MemberValidation either throws or returns true, so the
    /// conditional always passes functionStart through and only serves to run the check before
    /// delegating.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlCreateFunction(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Option<SqlReturnsClause> returnsClause, Sequence<ISqlRoutineCharacteristic> specs, Option<SqlDispatchClause> dispathClause, Option<SqlRoutineBody> body) :
        this((MemberValidation(functionStart, schemaQualifiedRoutineName, specs)) ? functionStart : null, schemaQualifiedRoutineName, parameterList, returnsClause, specs, dispathClause, body, 0) { }

    /// <summary>
    /// Checks the three required members in the fixed order FunctionStart,
    /// SchemaQualifiedRoutineName, Specs, and reports only the first null one found.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Sequence<ISqlRoutineCharacteristic> specs)
    {
        // For example, if both the name and specs are null but functionStart is set, the exception
        // names "SchemaQualifiedRoutineName".
        var memberName = functionStart == null ? "FunctionStart" : schemaQualifiedRoutineName == null ? "SchemaQualifiedRoutineName" : specs == null ? "Specs" : null;
        if (memberName != null)
        {
            throw new global::System.ArgumentNullException(memberName, "SqlCreateFunction must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Unvalidated constructor that only assigns fields. The trailing int parameter exists so this
    /// signature differs from the validating one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlCreateFunction(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Option<SqlReturnsClause> returnsClause, Sequence<ISqlRoutineCharacteristic> specs, Option<SqlDispatchClause> dispathClause, Option<SqlRoutineBody> body, int __filler) :
        base(0)
    {
        this.FunctionStart = functionStart;
        this.SchemaQualifiedRoutineName = schemaQualifiedRoutineName;
        this.ParameterList = parameterList;
        this.ReturnsClause = returnsClause;
        this.Specs = specs;
        this.DispathClause = dispathClause;
        this.Body = body;
    }

    /// <summary>
    /// Same validation trick as the location-free constructor, then delegates to the location-aware
    /// assigning constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlCreateFunction(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Option<SqlReturnsClause> returnsClause, Sequence<ISqlRoutineCharacteristic> specs, Option<SqlDispatchClause> dispathClause, Option<SqlRoutineBody> body, ref LocationInfo locationInfo) :
        this(ref locationInfo, (MemberValidation(functionStart, schemaQualifiedRoutineName, specs)) ? functionStart : null, schemaQualifiedRoutineName, parameterList, returnsClause, specs, dispathClause, body) { }

    /// <summary>
    /// Assigns all children and marks the node as non-error through the false flag passed to the
    /// base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlCreateFunction(ref LocationInfo locationInfo, SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Option<SqlReturnsClause> returnsClause, Sequence<ISqlRoutineCharacteristic> specs, Option<SqlDispatchClause> dispathClause, Option<SqlRoutineBody> body) :
        base(ref locationInfo, false)
    {
        this.FunctionStart = functionStart;
        this.SchemaQualifiedRoutineName = schemaQualifiedRoutineName;
        this.ParameterList = parameterList;
        this.ReturnsClause = returnsClause;
        this.Specs = specs;
        this.DispathClause = dispathClause;
        this.Body = body;
    }

    /// <summary>
    /// Lets derived types choose the error flag themselves, with all children left unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlCreateFunction(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { }

    /// <summary>
    /// Error node built from raw text; all children stay unset, so callers must not rely on them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlCreateFunction(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) :
    base(text)
    { }

    /// <summary>
    /// Error node for a source location: the base receives true as the error flag, and IsOutOfScope
    /// then short-circuits.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlCreateFunction(ref global::Zenletia.Common.AST.LocationInfo locationInfo) :
    base(ref locationInfo, true)
    { }

    /// <summary>
    /// Wraps a single plain atom through the base constructor, leaving the children unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlCreateFunction(global::Zenletia.Common.AST.PlainAtom node) :
    base(node)
    { }
    #endregion

    /// <summary>
    /// Type identifier shared with Builder.TypeId, so both sides report the same node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.CreateFunction; } }

    /// <summary>
    /// Maps slot indexes 0 to 6 onto the children in declaration and serialization order; optional
    /// and sequence children fill the slot themselves.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
    {
        switch(index)
        {
        case 0: return slot.Fill(FunctionStart);
        case 1: return slot.Fill(SchemaQualifiedRoutineName);
        case 2: return ParameterList.Fill(ref slot);
        case 3: return ReturnsClause.Fill(ref slot);
        case 4: return Specs.Fill(ref slot);
        case 5: return DispathClause.Fill(ref slot);
        case 6: return Body.Fill(ref slot);
        // Any index outside 0 to 6 is rejected, matching SlotCount.
        default: throw new global::System.ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 7;

    /// <summary>
    /// Lazily created on first access and reused afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlCreateFunction, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    #region Copy
    /// <summary>
    /// A null argument means "keep the current value". For the Option parameters, passing an
    /// explicit empty Option clears that clause, since HasValue is checked on the nullable wrapper.
    /// The required members cannot be cleared this way.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlCreateFunction Copy(SqlFunctionDefinitionStart functionStart = null, SqlName schemaQualifiedRoutineName = null, Option<SqlParameterList>? parameterList = null, Option<SqlReturnsClause>? returnsClause = null, Sequence<ISqlRoutineCharacteristic> specs = null, Option<SqlDispatchClause>? dispathClause = null, Option<SqlRoutineBody>? body = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Every child is resolved to either the new or the existing value, then the node is
        // created through SqlEmit rather than with new.
        var result = SqlEmit.Instance.CreateCreateFunction((functionStart ?? FunctionStart), (schemaQualifiedRoutineName ?? SchemaQualifiedRoutineName), parameterList.HasValue ? parameterList.Value : ParameterList, returnsClause.HasValue ? returnsClause.Value : ReturnsClause, (specs ?? Specs), dispathClause.HasValue ? dispathClause.Value : DispathClause, body.HasValue ? body.Value : Body);
        // Records the copy relationship for the caller's tracker token source, and can be given
        // null.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Rebuilds the node with each child passed through the replacer context, including the
    /// optional and sequence children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return SqlEmit.Instance.CreateCreateFunction(ctx.Apply<global::Miberia.AnsiSql.AST.SqlFunctionDefinitionStart>(FunctionStart), ctx.Apply<global::Miberia.AnsiSql.AST.SqlName>(SchemaQualifiedRoutineName), ctx.Apply<global::Miberia.AnsiSql.AST.SqlParameterList>(ParameterList), ctx.Apply<global::Miberia.AnsiSql.AST.SqlReturnsClause>(ReturnsClause), ctx.Apply<global::Miberia.AnsiSql.AST.ISqlRoutineCharacteristic>(Specs), ctx.Apply<global::Miberia.AnsiSql.AST.SqlDispatchClause>(DispathClause), ctx.Apply<global::Miberia.AnsiSql.AST.SqlRoutineBody>(Body));
    }
    #endregion

    #region Builder
    /// <summary>
    /// Helper class to construct <see cref="SqlCreateFunction"/> instances.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : global::Zenletia.Common.AST.CompoundBuilder<SqlCreateFunction>
    {
        /// <summary>
        /// A null origin gives an empty builder whose required members must be set before building.
        /// </summary>
        public Builder(SqlCreateFunction origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.functionStart.Value = origin.FunctionStart;
                this.schemaQualifiedRoutineName.Value = origin.SchemaQualifiedRoutineName;
                // Optional members are copied only when present, so the builder's members stay
                // unset for absent clauses.
                if (origin.ParameterList.HasValue) { this.parameterList.Value = origin.ParameterList.Value; }
                if (origin.ReturnsClause.HasValue) { this.returnsClause.Value = origin.ReturnsClause.Value; }
                // The sequence is held as is, and a sequence builder is only created later if
                // SpecsBuilder is accessed.
                this.specs = origin.Specs;
                if (origin.DispathClause.HasValue) { this.dispathClause.Value = origin.DispathClause.Value; }
                if (origin.Body.HasValue) { this.body.Value = origin.Body.Value; }
            }
        }

        #region Properties

        /// <summary>
        /// Same identifier as the node's AstType.
        /// </summary>
        public override int TypeId
        {
            get { return SqlConstants.CreateFunction; }
        }
        /// <summary>
        /// Member storage that can hold either a finished value or a nested builder for the
        /// function start.
        /// </summary>
        global::Zenletia.Common.AST.BaseBuilder.Member<SqlFunctionDefinitionStart> functionStart;
        public SqlFunctionDefinitionStart FunctionStart
        {
            get { return functionStart.Value; }
            // The required members reject null at assignment time; the optional members below
            // accept null.
            set { functionStart.SetValue(value ?? throw new global::System.ArgumentNullException("value", "FunctionStart value can't be null."), this); }
        }
        public TBuilder GetFunctionStartBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
        where TNode : global::Miberia.AnsiSql.AST.SqlFunctionDefinitionStart
        where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref functionStart);
        }
        public void SetFunctionStartBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlFunctionDefinitionStart
        {
            this.functionStart.SetBuilder(builder, this);
        }
        /// <summary>
        /// Returns a proxy bound to this member by reference, so writes through it update this
        /// builder.
        /// </summary>
        public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlFunctionDefinitionStart> GetFunctionStartSlot()
        {
            return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlFunctionDefinitionStart>(this, x => ref x.functionStart);
        }

        global::Zenletia.Common.AST.BaseBuilder.Member<SqlName> schemaQualifiedRoutineName;
        public SqlName SchemaQualifiedRoutineName
        {
            get { return schemaQualifiedRoutineName.Value; }
            set { schemaQualifiedRoutineName.SetValue(value ?? throw new global::System.ArgumentNullException("value", "SchemaQualifiedRoutineName value can't be null."), this); }
        }
        public TBuilder GetSchemaQualifiedRoutineNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
        where TNode : global::Miberia.AnsiSql.AST.SqlName
        where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref schemaQualifiedRoutineName);
        }
        public void SetSchemaQualifiedRoutineNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlName
        {
            this.schemaQualifiedRoutineName.SetBuilder(builder, this);
        }
        public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetSchemaQualifiedRoutineNameSlot()
        {
            return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlName>(this, x => ref x.schemaQualifiedRoutineName);
        }

        /// <summary>
        /// Optional member: it may remain unset, and BuildImpl then passes whatever Value holds.
        /// </summary>
        global::Zenletia.Common.AST.BaseBuilder.Member<SqlParameterList> parameterList;
        public SqlParameterList ParameterList
        {
            get { return parameterList.Value; }
            // Null is accepted here, unlike for the required members above.
            set { parameterList.SetValue(value, this); }
        }
        public TBuilder GetParameterListBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
        where TNode : global::Miberia.AnsiSql.AST.SqlParameterList
        where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref parameterList);
        }
        /// <summary>
        /// Convenience overload that uses the parameter list's own factory.
        /// </summary>
        public SqlParameterList.Builder GetParameterListBuilder()
        {
            return this.GetParameterListBuilder(global::Miberia.AnsiSql.AST.SqlParameterList.Factory);
        }
        public void SetParameterListBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlParameterList
        {
            this.parameterList.SetBuilder(builder, this);
        }
        public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlParameterList> GetParameterListSlot()
        {
            return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlParameterList>(this, x => ref x.parameterList);
        }

        global::Zenletia.Common.AST.BaseBuilder.Member<SqlReturnsClause> returnsClause;
        public SqlReturnsClause ReturnsClause
        {
            get { return returnsClause.Value; }
            set { returnsClause.SetValue(value, this); }
        }
        public TBuilder GetReturnsClauseBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
        where TNode : global::Miberia.AnsiSql.AST.SqlReturnsClause
        where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref returnsClause);
        }
        public void SetReturnsClauseBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlReturnsClause
        {
            this.returnsClause.SetBuilder(builder, this);
        }
        public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlReturnsClause> GetReturnsClauseSlot()
        {
            return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlReturnsClause>(this, x => ref x.returnsClause);
        }

        /// <summary>
        /// Unlike the other members, the specs are stored as a plain sequence plus a separate,
        /// lazily created sequence builder.
        /// </summary>
        global::Zenletia.Common.AST.Sequence<ISqlRoutineCharacteristic> specs;
        global::Zenletia.Common.AST.SequenceBuilder<ISqlRoutineCharacteristic> specsBuilder;
        public global::Zenletia.Common.AST.SequenceBuilder<ISqlRoutineCharacteristic> SpecsBuilder
        {
            // The first access creates a sequence builder seeded from the current specs; later
            // accesses return that same builder.
            get { return specsBuilder ?? (specsBuilder = this.CreateSequenceBuilder(specs)); }
        }
        public global::Zenletia.Common.AST.Sequence<ISqlRoutineCharacteristic> Specs
        {
            get { return specs; }
            // Assigning a whole sequence marks the builder as modified and drops any pending
            // sequence builder.
            set
            {
                specs = value;
                this.SetModified();
                // Without this reset, BuildImpl would prefer the stale sequence builder's output
                // over the newly assigned sequence.
                specsBuilder = null;
            }
        }

        global::Zenletia.Common.AST.BaseBuilder.Member<SqlDispatchClause> dispathClause;
        public SqlDispatchClause DispathClause
        {
            get { return dispathClause.Value; }
            set { dispathClause.SetValue(value, this); }
        }
        public TBuilder GetDispathClauseBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
        where TNode : global::Miberia.AnsiSql.AST.SqlDispatchClause
        where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref dispathClause);
        }
        public void SetDispathClauseBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlDispatchClause
        {
            this.dispathClause.SetBuilder(builder, this);
        }
        public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlDispatchClause> GetDispathClauseSlot()
        {
            return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlDispatchClause>(this, x => ref x.dispathClause);
        }

        global::Zenletia.Common.AST.BaseBuilder.Member<SqlRoutineBody> body;
        public SqlRoutineBody Body
        {
            get { return body.Value; }
            set { body.SetValue(value, this); }
        }
        public TBuilder GetBodyBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
        where TNode : global::Miberia.AnsiSql.AST.SqlRoutineBody
        where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref body);
        }
        public void SetBodyBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlRoutineBody
        {
            this.body.SetBuilder(builder, this);
        }
        public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlRoutineBody> GetBodySlot()
        {
            return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlRoutineBody>(this, x => ref x.body);
        }
        #endregion

        /// <summary>
        /// For each member, the output of a nested builder wins over a plain value. With an origin,
        /// the result is a tracked copy; without one, a fresh node is created.
        /// </summary>
        protected override SqlCreateFunction BuildImpl()
        {
            if (Origin != null)
            {
                // Wrapping each optional value with Option.New means a member left unset in the
                // builder is passed explicitly rather than omitted, so Copy does not fall back to
                // the origin's clause for it.
                return Origin.Copy(functionStart.GetValue(), schemaQualifiedRoutineName.GetValue(), parameterList: global::Zenletia.Common.AST.Option.New<SqlParameterList>(((global::Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlParameterList>)parameterList.Builder)?.Build() ?? parameterList.Value), returnsClause: global::Zenletia.Common.AST.Option.New<SqlReturnsClause>(((global::Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlReturnsClause>)returnsClause.Builder)?.Build() ?? returnsClause.Value), specs: ((global::Zenletia.Common.AST.BaseBuilder<global::Zenletia.Common.AST.Sequence<ISqlRoutineCharacteristic>>)specsBuilder)?.Build() ?? specs, dispathClause: global::Zenletia.Common.AST.Option.New<SqlDispatchClause>(((global::Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlDispatchClause>)dispathClause.Builder)?.Build() ?? dispathClause.Value), body: global::Zenletia.Common.AST.Option.New<SqlRoutineBody>(((global::Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlRoutineBody>)body.Builder)?.Build() ?? body.Value), trackerTokenSource: CopyTrackerToken);
            }

            // A missing required member surfaces as an ArgumentNullException from node creation.
            try {
                return global::Miberia.AnsiSql.AST.SqlEmit.Instance.CreateFunction((functionStart.GetValue()), (schemaQualifiedRoutineName.GetValue()), ((global::Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlParameterList>)parameterList.Builder)?.Build() ?? parameterList.Value, ((global::Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlReturnsClause>)returnsClause.Builder)?.Build() ?? returnsClause.Value, ((global::Zenletia.Common.AST.BaseBuilder<global::Zenletia.Common.AST.Sequence<ISqlRoutineCharacteristic>>)specsBuilder)?.Build() ?? specs, ((global::Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlDispatchClause>)dispathClause.Builder)?.Build() ?? dispathClause.Value, ((global::Zenletia.Common.AST.IBuilder<global::Miberia.AnsiSql.AST.SqlRoutineBody>)body.Builder)?.Build() ?? body.Value);
            }
            catch (global::System.ArgumentNullException e) {
                // Converts that exception into the builder's missing-member exception, with the
                // original passed in.
                throw GetMissingMemberException(e);
            }
        }
    }
    #endregion
}
