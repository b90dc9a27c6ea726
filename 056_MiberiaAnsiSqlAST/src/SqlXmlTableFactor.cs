/*
 * Defines a table-factor node that pairs an XML table function with a sequence of table-factor
 * options, together with its builder, cached error-node factory and serializer. The function is
 * stored on this type, while the options sequence is passed to the SqlTableFactor base constructor
 * and read back through the inherited Options. Internal constructors reject a null function or
 * options and then delegate to protected constructors that only assign; the serializer calls those
 * directly. Copy, Replace and the builder create nodes through SqlEmit.Instance. The builder keeps
 * options either as a plain sequence or as a lazily created sequence builder, and the sequence
 * builder wins at build time.
 */
#pragma warning disable

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
#region SqlXmlTableFactor

public class SqlXmlTableFactor : SqlTableFactor
{
    /// <summary>
    /// The only child field on this type; Options is inherited from the base class.
    /// </summary>
    [Compound.First]
    public readonly SqlXmlTableFunction Function;
    
    public const string NodeName = "XmlTableFactor";	
    private static Factory<SqlXmlTableFactor, SqlXmlTableFactor.Builder> factory = null;
    private const long uniqueKey = 639276723485859544;
    /// <summary>
    /// Validates both members, then delegates to the assigning constructor, which passes options on
    /// to the base together with a 0 filler.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal SqlXmlTableFactor(SqlXmlTableFunction function, Sequence<ISqlTableFactorOption> options): this(MemberValidation(function, options) ? function : null, options, 0) { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    static bool MemberValidation(SqlXmlTableFunction function, Sequence<ISqlTableFactorOption> options)
    {
        // Function is checked before Options, so the exception names the first null member in that
        // order.
        string nullMemberName = (object)function == null ? "Function" : (object)options == null ? "Options" : null;
        if (nullMemberName != null) throw new ArgumentNullException(nullMemberName, "SqlXmlTableFactor must not contain null members.");
        return true;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlXmlTableFactor(SqlXmlTableFunction function, Sequence<ISqlTableFactorOption> options, int __filler): base(options, 0)
    {
        
        Function = function;
    
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    internal SqlXmlTableFactor(SqlXmlTableFunction function, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(function, options) ? function : null, options) { }
    /// <summary>
    /// Location-carrying variant: options goes to the base together with the location, and only
    /// Function is assigned here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlXmlTableFactor(ref LocationInfo locationInfo, SqlXmlTableFunction function, Sequence<ISqlTableFactorOption> options): base(ref locationInfo, options)
    {
        
        Function = function;
    
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlXmlTableFactor(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SqlXmlTableFactor(Sequence<PlainAtom> text): base(text) {}
    /// <summary>
    /// Error node at a location: Function is never assigned and stays null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected internal SqlXmlTableFactor(ref LocationInfo locationInfo): base(ref locationInfo, true) { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected SqlXmlTableFactor(PlainAtom node)
        : base(node)
    { }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int AstType { get { return SqlConstants.XmlTableFactor; } }

    /// <summary>
    /// Slot 0 is the function. Slot 1 is handed to the options sequence, which fills the slot
    /// itself rather than through slot.Fill. The whole sequence occupies that one index, so
    /// SlotCount is 2.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0) return slot.Fill(Function);
        if (index == 1) return Options.Fill(ref slot);
        throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override int SlotCount
    {
        get
        {
            return 2;
        }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public static Factory<SqlXmlTableFactor, SqlXmlTableFactor.Builder> Factory
    {
        get
        {
            return factory ?? (factory = new NodeFactory());
        }
    }
    /// <summary>
    /// Implements the base copy hook, which supplies only options; passing null for function keeps
    /// this node's Function.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource) { return Copy(null, options, trackerTokenSource); }

    /// <summary>
    /// Null arguments keep the current values. For example, Copy(options: newOpts) yields a node
    /// with the same Function and newOpts, then passes it to TrackCopy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public SqlXmlTableFactor Copy(SqlXmlTableFunction function = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null) 
    {
        var result = SqlEmit.Instance.CreateXmlTableFactor(function ?? Function, options ?? Options);
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    
    /// <summary>
    /// The replacer is applied to the function and to the options sequence as a whole.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    protected override Compound Replace(ReplacerContext ctx) 
    {
        return SqlEmit.Instance.CreateXmlTableFactor(ctx.Apply(Function), ctx.Apply(Options)); 
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    sealed class NodeFactory : Factory<SqlXmlTableFactor, SqlXmlTableFactor.Builder>
    {
        protected override SqlXmlTableFactor CreateErrorNode(ref LocationInfo location)
        {
            return new SqlXmlTableFactor(ref location);
        }
        
        protected override SqlXmlTableFactor CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlXmlTableFactor(text);
        }

        public override Builder CreateBuilder(SqlXmlTableFactor node)
        {
            return new Builder(node);
        }
    }
    
    /// <summary>
    /// Writes Function through ctx.Write, then the options through the sequence's own Serialize.
    /// CreateObject reads them in that order with Sequence.Read and uses the unvalidated
    /// constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlXmlTableFactor>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(SqlXmlTableFactor node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Function);
            node.Options.Serialize(ctx);
        }
        protected override SqlXmlTableFactor CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new SqlXmlTableFactor((SqlXmlTableFunction)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class Builder: CompoundBuilder<SqlXmlTableFactor>
    {
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public Builder(SqlXmlTableFactor origin = null): base(origin)
        {
            // Copies function and options from the origin. options is stored directly rather than
            // through the Options setter, so SetModified is not called during construction.
            if (origin != null)
            {
                this.function.Value = origin.Function;
                this.options = origin.Options;
            }
        }

        public override int TypeId
        {
            get { return SqlConstants.XmlTableFactor; }
        }

        public SqlXmlTableFunction Function
        {
            get
            {
                return this.function.Value;
            }
            set
            {
                this.function.SetValue(
                    value ?? throw new ArgumentNullException("value", "Function value can't be null."),
                    this);
            }
        }
        
        public TBuilder GetFunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode: SqlXmlTableFunction
               where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref this.function);
        }
        /// <summary>
        /// Shortcut for the generic GetFunctionBuilder that uses SqlXmlTableFunction.Factory.
        /// </summary>
        public SqlXmlTableFunction.Builder GetFunctionBuilder()
        {
            return GetFunctionBuilder(SqlXmlTableFunction.Factory);
        }
        public void SetFunctionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlXmlTableFunction
        {
            CheckReadOnly();
            this.function.SetBuilder(builder, this);
        }
        
        public MemberProxy<SqlXmlTableFunction> GetFunctionSlot()
        {
            return CreateMemberProxy(this, _ => ref _.function);
        }
        
        /// <summary>
        /// Created on first read from the options sequence current at that moment, and then cached
        /// until Options is assigned.
        /// </summary>
        public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
        {
            get
            {
                return this.optionsBuilder ?? (this.optionsBuilder = CreateSequenceBuilder(this.options));
            }
        }
        
        public Sequence<ISqlTableFactorOption>  Options
        {
            get
            {
                return this.options;
            }
            // Marks the builder modified and drops any existing OptionsBuilder. Edits made through
            // an OptionsBuilder obtained earlier are therefore ignored by BuildImpl, which falls
            // back to this sequence.
            set
            {
                this.options = value;
                SetModified();
                this.optionsBuilder = null;
            }
        }
        
        /// <summary>
        /// Options come from optionsBuilder.Build() when a sequence builder exists, otherwise from
        /// the stored sequence. With an Origin, a null options also falls back to the origin's own
        /// Options inside Copy: if Options was set to null and OptionsBuilder was never read,
        /// Copy(function, null, token) keeps Origin.Options. Without an Origin, SqlEmit receives
        /// the values, and an ArgumentNullException is rethrown through GetMissingMemberException.
        /// </summary>
        protected override SqlXmlTableFactor BuildImpl()
        {
            if (Origin != null)
                return Origin.Copy(
                    function.GetValue(),
                    optionsBuilder?.Build() ?? options,
                    CopyTrackerToken);
            try
            {
                return SqlEmit.Instance.XmlTableFactor(
                    function.GetValue(),
                    optionsBuilder?.Build() ?? options);
            }
            catch (ArgumentNullException actualExceptionName)
            {
                throw GetMissingMemberException(actualExceptionName);
            }
        }
        
        Member<SqlXmlTableFunction> function;
        /// <summary>
        /// Used by BuildImpl only when optionsBuilder is null; a non-null optionsBuilder takes
        /// precedence.
        /// </summary>
        Sequence<ISqlTableFactorOption> options;
        SequenceBuilder<ISqlTableFactorOption> optionsBuilder;
    }
    
}

#endregion


}
