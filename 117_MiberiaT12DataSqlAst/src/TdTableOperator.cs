/*
 * Represents one table-operator reference in the T12Data SQL syntax tree as nine readonly members,
 * and adds validating and error constructors, slot access, serialization, copying and a mutable
 * Builder. Nodes are created in three ways: the internal constructors, which reject nulls in the
 * five required members; the serializer, which goes through the non-validating filler overload;
 * and Builder. Serializer writes and reads the members in the same order that GetSlot numbers
 * them, and Replace applies the replacer context in that order too. Builder starts empty or from
 * an origin node. With an origin it builds through the origin's Copy; without one it builds
 * through TdEmit.Instance.TableOperator.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
/// <summary>
/// Because every member is readonly, a changed node is always a new instance, produced by Copy,
/// Replace or Builder.
/// </summary>
public class TdTableOperator : SqlTableReference, IT12DataAst
{
    /// <summary>
    /// The required members are Name, Lpar, TableOperatorOnClauseSequence, Rpar and
    /// AsCorrelationName, and the validating constructors check them for null. The Option-typed
    /// members are not checked and may hold no value.
    /// </summary>
    public readonly SqlName Name;
    public readonly SqlPunctuator Lpar;
    public readonly Sequence<TdTableOperatorOnClause> TableOperatorOnClauseSequence ;
    public readonly Option<TdExecuteMap> ExecuteMap;
    public readonly Option<TdOutTableSequence> OutTableSequence;
    public readonly Option<TdUsingNameValues> UsingNameValues;
    public readonly SqlPunctuator Rpar;
    public readonly SqlAsClause AsCorrelationName;
    public readonly Option<TdColumnNamesSequence> ColumnNamesSequence;
    /// <summary>
    /// MemberValidation runs inside the this(...) argument list so that it executes before the
    /// chained constructor. It either throws or returns true, so name always passes through
    /// unchanged. The trailing 0 selects the protected overload that only assigns.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdTableOperator(SqlName name,SqlPunctuator lpar,Sequence<TdTableOperatorOnClause> tableOperatorOnClauseSequence,Option<TdExecuteMap> executeMap,Option<TdOutTableSequence> outTableSequence,Option<TdUsingNameValues> usingNameValues,SqlPunctuator rpar,SqlAsClause asCorrelationName,Option<TdColumnNamesSequence> columnNamesSequence)
        : this(
            MemberValidation(name   ,lpar   ,tableOperatorOnClauseSequence   ,rpar   ,asCorrelationName)  ? name   : null,
            lpar,
            tableOperatorOnClauseSequence,
            executeMap,outTableSequence,usingNameValues,
            rpar,
            asCorrelationName,
            columnNamesSequence,
            0)
    {
    }
    /// <summary>
    /// Checks the required members in declaration order and throws ArgumentNullException for the
    /// first null one it finds. For example, if lpar and rpar are both null, the reported parameter
    /// is Lpar. The Option members are never checked here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "__filler")]
    static bool MemberValidation(SqlName name,SqlPunctuator lpar,Sequence<TdTableOperatorOnClause> tableOperatorOnClauseSequence,SqlPunctuator rpar,SqlAsClause asCorrelationName)
    {
        // The nested conditional yields the property name of the first null member, or null when
        // all five are set.
        var param = name == null? nameof(Name):
   lpar == null? nameof(Lpar):
   tableOperatorOnClauseSequence == null? nameof(TableOperatorOnClauseSequence):
   rpar == null? nameof(Rpar):
   asCorrelationName == null? nameof(AsCorrelationName):
    null;
        if(param != null)
        {
            throw new ArgumentNullException(param, "TdTableOperator must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// This constructor assigns without any null checks. The __filler parameter only makes its
    /// signature differ from the validating internal constructor. Serializer.CreateObject calls it,
    /// so deserialized nodes skip MemberValidation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance","CA1801:ReviewUnusedParameters",MessageId="__filler")]
    protected TdTableOperator(SqlName name,SqlPunctuator lpar,Sequence<TdTableOperatorOnClause> tableOperatorOnClauseSequence,Option<TdExecuteMap> executeMap,Option<TdOutTableSequence> outTableSequence,Option<TdUsingNameValues> usingNameValues,SqlPunctuator rpar,SqlAsClause asCorrelationName,Option<TdColumnNamesSequence> columnNamesSequence,int __filler)
        : base(0)
    {
        // This read of InitToken is discarded. The static constructor at the end of the class
        // fills that field from TdLanguageServices.InitToken before any instance constructor runs.
        _ = InitToken;
        this.Name = name;
        this.Lpar = lpar;
        this.TableOperatorOnClauseSequence  = tableOperatorOnClauseSequence;
        this.ExecuteMap = executeMap;
        this.OutTableSequence = outTableSequence;
        this.UsingNameValues = usingNameValues;
        this.Rpar = rpar;
        this.AsCorrelationName = asCorrelationName;
        this.ColumnNamesSequence = columnNamesSequence;
    }
    /// <summary>
    /// Applies the same validation as the first internal constructor, then chains to the
    /// location-carrying overload so that the node records where it came from.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdTableOperator(SqlName name,SqlPunctuator lpar,Sequence<TdTableOperatorOnClause> tableOperatorOnClauseSequence,Option<TdExecuteMap> executeMap,Option<TdOutTableSequence> outTableSequence,Option<TdUsingNameValues> usingNameValues,SqlPunctuator rpar,SqlAsClause asCorrelationName,Option<TdColumnNamesSequence> columnNamesSequence,ref LocationInfo locationInfo)
        : this(ref locationInfo, 
            MemberValidation(name   ,lpar   ,tableOperatorOnClauseSequence   ,rpar   ,asCorrelationName)  ? name   : null,
            lpar,
            tableOperatorOnClauseSequence,executeMap,outTableSequence,usingNameValues,
            rpar,
            asCorrelationName,
            columnNamesSequence)
    {
    }
    /// <summary>
    /// Passes false as the base flag that the (location, isError) constructor below forwards as
    /// isError. It assigns all members without checking them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdTableOperator(ref LocationInfo locationInfo, SqlName name,SqlPunctuator lpar,Sequence<TdTableOperatorOnClause> tableOperatorOnClauseSequence,Option<TdExecuteMap> executeMap,Option<TdOutTableSequence> outTableSequence,Option<TdUsingNameValues> usingNameValues,SqlPunctuator rpar,SqlAsClause asCorrelationName,Option<TdColumnNamesSequence> columnNamesSequence)
        :base(ref locationInfo,false)
    {
        _ = InitToken;
        this.Name = name;
        this.Lpar = lpar;
        this.TableOperatorOnClauseSequence  = tableOperatorOnClauseSequence;
        this.ExecuteMap = executeMap;
        this.OutTableSequence = outTableSequence;
        this.UsingNameValues = usingNameValues;
        this.Rpar = rpar;
        this.AsCorrelationName = asCorrelationName;
        this.ColumnNamesSequence = columnNamesSequence;
    }

    /// <summary>
    /// The constructors from here to the PlainAtom overload assign no members, so all fields keep
    /// their defaults. NodeFactory.CreateErrorNode uses the location-only overload and the text
    /// overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdTableOperator(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Builds the node from raw atoms rather than structured members. NodeFactory uses it for error
    /// nodes created from text.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdTableOperator(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Behaves like the (location, isError) overload with isError fixed to true.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdTableOperator(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdTableOperator(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }
    /// <summary>
    /// Holds the same TdConstants value that Builder.TypeId returns.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.TableOperator; } }
    /// <summary>
    /// Exposes the members by position for generic tree walks. Indexes 0 to 8 follow field order
    /// and must stay in step with SlotCount, the Serializer order and Replace. Plain nodes are
    /// filled with slot.Fill, while the Sequence and Option members fill the slot through their own
    /// Fill.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
            // Name
            case 0 : return slot.Fill(Name);
            // Lpar
            case 1 : return slot.Fill(Lpar);
            // TableOperatorOnClauseSequence
            case 2 : return this.TableOperatorOnClauseSequence .Fill(ref slot);
            // ExecuteMap
            case 3 : return ExecuteMap.Fill(ref slot);
            // OutTableSequence
            case 4 : return OutTableSequence.Fill(ref slot);
            // UsingNameValues
            case 5 : return UsingNameValues.Fill(ref slot);
            // Rpar
            case 6 : return slot.Fill(Rpar);
            // AsCorrelationName
            case 7 : return slot.Fill(AsCorrelationName);
            // ColumnNamesSequence
            case 8 : return ColumnNamesSequence.Fill(ref slot);
            // Any index outside 0..8, including a negative one, lands here.
            default: throw new ArgumentException("Index out of bounds");
        }
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 9; } }
    /// <summary>
    /// Stays null until Factory is first read; later reads return that same instance.
    /// </summary>
    static Factory<TdTableOperator, Builder> factory;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdTableOperator, Builder> Factory { get
    {
        if(factory == null) factory = new NodeFactory();
        return factory;
    } }
    /// <summary>
    /// Error nodes come either from a location (built through the constructor that passes isError
    /// true) or from raw text atoms. Builders are seeded from an existing node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdTableOperator, Builder>{
        protected override TdTableOperator CreateErrorNode(ref LocationInfo location)
        {
            return new TdTableOperator(ref location);
        }

        protected override TdTableOperator CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdTableOperator(text);
        }

        public override Builder CreateBuilder(TdTableOperator node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The MEF Export makes this class discoverable as an ISerializerDelegate. Its Key is the
    /// uniqueKey constant declared below.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdTableOperator>
    {
        public override long Key { get { return uniqueKey; } }
        /// <summary>
        /// Writes the nine members in slot order. Plain members go through ctx.Write, while
        /// Sequence and Option members serialize themselves. CreateObject must read them back in
        /// exactly this order.
        /// </summary>
        protected override void WriteChildren(TdTableOperator node, SerializerContext ctx)
        {
            ctx.Write(node.Name);
            ctx.Write(node.Lpar);
            node.TableOperatorOnClauseSequence.Serialize(ctx);
            node.ExecuteMap.Serialize(ctx);
            node.OutTableSequence.Serialize(ctx);
            node.UsingNameValues.Serialize(ctx);
            ctx.Write(node.Rpar);
            ctx.Write(node.AsCorrelationName);
            node.ColumnNamesSequence.Serialize(ctx);
        }
        /// <summary>
        /// Reads the members in the order WriteChildren wrote them and passes the trailing 0, so no
        /// null validation runs on deserialization. A cast throws if the stream holds an
        /// incompatible node at a given position.
        /// </summary>
        protected override TdTableOperator CreateObject(SerializerContext ctx)
        {
            return new TdTableOperator(
                (SqlName)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                Sequence<TdTableOperatorOnClause>.Read(ctx),
                Option<TdExecuteMap>.Read(ctx),
                Option<TdOutTableSequence>.Read(ctx),
                Option<TdUsingNameValues>.Read(ctx),
                (SqlPunctuator)ctx.Read(),
                (SqlAsClause)ctx.Read(),
                Option<TdColumnNamesSequence>.Read(ctx),
                0);
        }
    }

    /// <summary>
    /// This is the value Serializer reports as its Key.
    /// </summary>
    const long uniqueKey = 639276723623604693L;
    /// <summary>
    /// The builder keeps every member except Lpar and Rpar. When it has an origin, those two come
    /// back unchanged through Origin.Copy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdTableOperator>
    {
        /// <summary>
        /// Copies the required members from origin as they are. Optional members are copied only
        /// when their Option has a value, so an empty option leaves that builder member unset.
        /// </summary>
        public Builder(TdTableOperator origin = null)
            : base(origin)
        {
            if(origin != null){
                this.name.Value = origin.Name;
                this.tableOperatorOnClauseSequence = origin.TableOperatorOnClauseSequence;
                if(origin.ExecuteMap.HasValue){
                    this.executeMap.Value = origin.ExecuteMap.Value ;
                }
                if(origin.OutTableSequence.HasValue){
                    this.outTableSequence.Value = origin.OutTableSequence.Value ;
                }
                if(origin.UsingNameValues.HasValue){
                    this.usingNameValues.Value = origin.UsingNameValues.Value ;
                }
                this.asCorrelationName.Value = origin.AsCorrelationName;
                if(origin.ColumnNamesSequence.HasValue){
                    this.columnNamesSequence.Value = origin.ColumnNamesSequence.Value ;
                }
            }
        }
        public override int TypeId { get { return TdConstants.TableOperator; } }
        Member<SqlName> name;
        public SqlName Name
        {
            get
            {
                return name.Value;
            }
            set
            {
                // A null Name throws immediately, whereas the optional members' setters accept
                // null.
                name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
            }
        }
        /// <summary>
        /// If not already created. Creates a new builder of type TBuilder through a respective Factory. 
        /// This builder will be assigned unless it is retrieved again by this method 
        /// or set again by Name property.
        /// </summary>
        /// <typeparam name="TBuilder">The type of Builder.</typeparam>
        /// <param name="factory">The respective Factory of TBuilder.</param>
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Returns the nested builder for name, creating it through factory if it does not
            // exist yet, as the summary above describes.
            return GetBuilder(factory, ref this.name);
        }
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            name.SetBuilder(builder, this);
        }
        /// <summary>
        /// The static lambda returns the field by reference, so the proxy reaches this builder's
        /// name member without capturing any state.
        /// </summary>
        public MemberProxy<SqlName> GetNameSlot()
        {
            return CreateMemberProxy( this,  static (builder) => ref builder.name);
        }

        /// <summary>
        /// Created on first access from the current sequence. Once it exists, BuildImpl takes its
        /// Build result in preference to tableOperatorOnClauseSequence.
        /// </summary>
        SequenceBuilder<TdTableOperatorOnClause> tableOperatorOnClauseSequenceBuilder;
        public SequenceBuilder<TdTableOperatorOnClause> TableOperatorOnClauseSequenceBuilder{ get
        {
            if (tableOperatorOnClauseSequenceBuilder == null)
            {
                tableOperatorOnClauseSequenceBuilder = CreateSequenceBuilder(this.tableOperatorOnClauseSequence);
            }
            return tableOperatorOnClauseSequenceBuilder;
        } }
        Sequence<TdTableOperatorOnClause> tableOperatorOnClauseSequence ;
        public Sequence<TdTableOperatorOnClause> TableOperatorOnClauseSequence { get
        {
            return tableOperatorOnClauseSequence;
        }
        // Setting the sequence discards any existing sequence builder, so a later Build uses this
        // new value instead of the old builder's contents.
        set
        {
            tableOperatorOnClauseSequence = value;
            SetModified();
            tableOperatorOnClauseSequenceBuilder = null;
        } }
        Member<TdExecuteMap> executeMap;
        public TdExecuteMap ExecuteMap
        {
            get
            {
                return this.executeMap.Value;
            }
            set
            {
                // Unlike Name and AsCorrelationName, this setter accepts null.
                this.executeMap.SetValue(value, this);
            }
        }
        /// <summary>
        /// If not already created. Creates a new builder of type TBuilder through a respective Factory. 
        /// This builder will be assigned unless it is retrieved again by this method 
        /// or set again by ExecuteMap property.
        /// </summary>
        /// <typeparam name="TBuilder">The type of Builder.</typeparam>
        /// <param name="factory">The respective Factory of TBuilder.</param>
        public TBuilder GetExecuteMapBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdExecuteMap
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.executeMap);
        }
        public void SetExecuteMapBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdExecuteMap
        {
            executeMap.SetBuilder(builder, this);
        }
        public MemberProxy<TdExecuteMap> GetExecuteMapSlot()
        {
            return CreateMemberProxy( this,  static (builder) => ref builder.executeMap);
        }

        Member<TdOutTableSequence> outTableSequence;
        public TdOutTableSequence OutTableSequence
        {
            get
            {
                return this.outTableSequence.Value;
            }
            set
            {
                this.outTableSequence.SetValue(value, this);
            }
        }
        /// <summary>
        /// If not already created. Creates a new builder of type TBuilder through a respective Factory. 
        /// This builder will be assigned unless it is retrieved again by this method 
        /// or set again by OutTableSequence property.
        /// </summary>
        /// <typeparam name="TBuilder">The type of Builder.</typeparam>
        /// <param name="factory">The respective Factory of TBuilder.</param>
        public TBuilder GetOutTableSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdOutTableSequence
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.outTableSequence);
        }
        /// <summary>
        /// This shortcut uses TdOutTableSequence.Factory. The UsingNameValues and
        /// ColumnNamesSequence members have matching shortcuts, but Name, ExecuteMap and
        /// AsCorrelationName do not.
        /// </summary>
        public TdOutTableSequence.Builder GetOutTableSequenceBuilder()
        {
           return this.GetOutTableSequenceBuilder<TdOutTableSequence, TdOutTableSequence.Builder> (TdOutTableSequence.Factory);
        }
        public void SetOutTableSequenceBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdOutTableSequence
        {
            outTableSequence.SetBuilder(builder, this);
        }
        public MemberProxy<TdOutTableSequence> GetOutTableSequenceSlot()
        {
            return CreateMemberProxy( this,  static (builder) => ref builder.outTableSequence);
        }

        Member<TdUsingNameValues> usingNameValues;
        public TdUsingNameValues UsingNameValues
        {
            get
            {
                return this.usingNameValues.Value;
            }
            set
            {
                this.usingNameValues.SetValue(value, this);
            }
        }
        /// <summary>
        /// If not already created. Creates a new builder of type TBuilder through a respective Factory. 
        /// This builder will be assigned unless it is retrieved again by this method 
        /// or set again by UsingNameValues property.
        /// </summary>
        /// <typeparam name="TBuilder">The type of Builder.</typeparam>
        /// <param name="factory">The respective Factory of TBuilder.</param>
        public TBuilder GetUsingNameValuesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdUsingNameValues
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.usingNameValues);
        }
        public TdUsingNameValues.Builder GetUsingNameValuesBuilder()
        {
           return this.GetUsingNameValuesBuilder<TdUsingNameValues, TdUsingNameValues.Builder> (TdUsingNameValues.Factory);
        }
        public void SetUsingNameValuesBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdUsingNameValues
        {
            usingNameValues.SetBuilder(builder, this);
        }
        public MemberProxy<TdUsingNameValues> GetUsingNameValuesSlot()
        {
            return CreateMemberProxy( this,  static (builder) => ref builder.usingNameValues);
        }

        Member<SqlAsClause> asCorrelationName;
        public SqlAsClause AsCorrelationName
        {
            get
            {
                return asCorrelationName.Value;
            }
            set
            {
                // AsCorrelationName is required in the same way as Name, so null throws.
                asCorrelationName.SetValue(value ?? throw new ArgumentNullException("value", "AsCorrelationName value can't be null."), this);
            }
        }
        /// <summary>
        /// If not already created. Creates a new builder of type TBuilder through a respective Factory. 
        /// This builder will be assigned unless it is retrieved again by this method 
        /// or set again by AsCorrelationName property.
        /// </summary>
        /// <typeparam name="TBuilder">The type of Builder.</typeparam>
        /// <param name="factory">The respective Factory of TBuilder.</param>
        public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlAsClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.asCorrelationName);
        }
        public void SetAsCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlAsClause
        {
            asCorrelationName.SetBuilder(builder, this);
        }
        public MemberProxy<SqlAsClause> GetAsCorrelationNameSlot()
        {
            return CreateMemberProxy( this,  static (builder) => ref builder.asCorrelationName);
        }

        Member<TdColumnNamesSequence> columnNamesSequence;
        public TdColumnNamesSequence ColumnNamesSequence
        {
            get
            {
                return this.columnNamesSequence.Value;
            }
            set
            {
                this.columnNamesSequence.SetValue(value, this);
            }
        }
        /// <summary>
        /// If not already created. Creates a new builder of type TBuilder through a respective Factory. 
        /// This builder will be assigned unless it is retrieved again by this method 
        /// or set again by ColumnNamesSequence property.
        /// </summary>
        /// <typeparam name="TBuilder">The type of Builder.</typeparam>
        /// <param name="factory">The respective Factory of TBuilder.</param>
        public TBuilder GetColumnNamesSequenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdColumnNamesSequence
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.columnNamesSequence);
        }
        public TdColumnNamesSequence.Builder GetColumnNamesSequenceBuilder()
        {
           return this.GetColumnNamesSequenceBuilder<TdColumnNamesSequence, TdColumnNamesSequence.Builder> (TdColumnNamesSequence.Factory);
        }
        public void SetColumnNamesSequenceBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdColumnNamesSequence
        {
            columnNamesSequence.SetBuilder(builder, this);
        }
        public MemberProxy<TdColumnNamesSequence> GetColumnNamesSequenceSlot()
        {
            return CreateMemberProxy( this,  static (builder) => ref builder.columnNamesSequence);
        }

        /// <summary>
        /// For every member, a nested builder's Build result, if present, takes precedence over the
        /// stored value. The sequence follows the same rule through its sequence builder.
        /// </summary>
        protected override TdTableOperator BuildImpl()
        {
            // With an origin, each optional member is wrapped by Option.New and passed to Copy as
            // a non-null Option?, so Copy uses it rather than the origin's value. For name and
            // asCorrelationName, Copy falls back to the origin's value only when GetValue returns
            // null.
            if(Origin != null){
                return Origin.Copy 
                        (name: this.name.GetValue(),
                        tableOperatorOnClauseSequence: this.tableOperatorOnClauseSequenceBuilder?.Build() ?? this.tableOperatorOnClauseSequence,
                        executeMap: (Option<TdExecuteMap>)Option.New(this.executeMap.Builder?.Build() ?? this.executeMap.Value),
                        outTableSequence: (Option<TdOutTableSequence>)Option.New(this.outTableSequence.Builder?.Build() ?? this.outTableSequence.Value),
                        usingNameValues: (Option<TdUsingNameValues>)Option.New(this.usingNameValues.Builder?.Build() ?? this.usingNameValues.Value),
                        asCorrelationName: this.asCorrelationName.GetValue(),
                        columnNamesSequence: (Option<TdColumnNamesSequence>)Option.New(this.columnNamesSequence.Builder?.Build() ?? this.columnNamesSequence.Value),
                        trackerTokenSource : CopyTrackerToken);
            } 
            // Without an origin, the node is emitted fresh together with the builder's Comments.
            // The argument order here puts name and asCorrelationName first, unlike field order.
            // Any ArgumentNullException from the emitter is rethrown as the exception that
            // GetMissingMemberException builds from it.
            try{
                return TdEmit.Instance.TableOperator(this.name.GetValue(), this.asCorrelationName.GetValue(), this.tableOperatorOnClauseSequenceBuilder?.Build() ?? this.tableOperatorOnClauseSequence, this.executeMap.Builder?.Build() ?? this.executeMap.Value, this.outTableSequence.Builder?.Build() ?? this.outTableSequence.Value, this.usingNameValues.Builder?.Build() ?? this.usingNameValues.Value, this.columnNamesSequence.Builder?.Build() ?? this.columnNamesSequence.Value, Comments);
            }catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
        /// <summary>
        /// Each argument left null keeps this node's value, and Lpar and Rpar are always kept. The
        /// optional members are typed Option? so that null means keep, while passing any Option
        /// means replace. For example, Copy(name: n) changes only Name. TrackCopy then registers
        /// the copy with trackerTokenSource.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdTableOperator Copy(SqlName name=null, Sequence<TdTableOperatorOnClause> tableOperatorOnClauseSequence=null, Option<TdExecuteMap>? executeMap = null, Option<TdOutTableSequence>? outTableSequence = null, Option<TdUsingNameValues>? usingNameValues = null, SqlAsClause asCorrelationName=null, Option<TdColumnNamesSequence>? columnNamesSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = 
            TdEmit.Instance.CreateTableOperator(name ?? this.Name, this.Lpar, tableOperatorOnClauseSequence ?? this.TableOperatorOnClauseSequence , executeMap.HasValue ? executeMap.Value : this.ExecuteMap, outTableSequence.HasValue ? outTableSequence.Value : this.OutTableSequence, usingNameValues.HasValue ? usingNameValues.Value : this.UsingNameValues, this.Rpar, asCorrelationName ?? this.AsCorrelationName, columnNamesSequence.HasValue ? columnNamesSequence.Value : this.ColumnNamesSequence);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a node of the same shape from ctx.Apply applied to each of the nine members,
        /// including the Lpar and Rpar punctuators, in slot order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateTableOperator(ctx.Apply(this.Name), ctx.Apply(this.Lpar), ctx.Apply(this.TableOperatorOnClauseSequence ), ctx.Apply(this.ExecuteMap), ctx.Apply(this.OutTableSequence), ctx.Apply(this.UsingNameValues), ctx.Apply(this.Rpar), ctx.Apply(this.AsCorrelationName), ctx.Apply(this.ColumnNamesSequence));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
        /// <summary>
        /// This constant is the node-kind name, kept separate from the numeric AstType tag.
        /// </summary>
        public const string NodeName = "TableOperator";

        private static readonly Nil InitToken;

        /// <summary>
        /// Runs before any instance constructor, so every constructor's read of InitToken sees the
        /// value copied from TdLanguageServices.InitToken.
        /// </summary>
        static TdTableOperator()
        {
            InitToken = TdLanguageServices.InitToken;
        }
    }
}
