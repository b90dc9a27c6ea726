/*
 * Represents a Spark SQL ALTER TABLE action as an immutable syntax-tree node with four parts: a
 * SparkAlterChangeKeyword, an optional COLUMN keyword, the column name and an alter-column action.
 * The internal constructors null-check the three required parts before any field is assigned. The
 * filler-argument constructor used by deserialization assigns without checks. Tree walkers read
 * the children through GetSlot in the fixed order 0 to 3, and the serializer writes and reads them
 * in that same order. New nodes come from SparkEmit, either directly, through Copy and Replace, or
 * through the nested Builder, which edits an existing node by copying it with changed parts.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Spark.Sql.Ast
{
	#region Nodes

	using Miberia.Assessment.AssessmentMode.Attributes;

	[Category("DDL Content", true, false)]
	[GrammarElement("ALTER TABLE ALTER COLUMN", true, false)]
	public class SparkAlterColumnDefinition: SqlAlterTableAction
	{
	    /// <summary>
	    /// Required: the validating constructors throw if it is null.
	    /// </summary>
	    public readonly SparkAlterChangeKeyword Alter;
	    /// <summary>
	    /// Optional COLUMN keyword, empty when the statement omits it; it is the only member
	    /// MemberValidation does not check.
	    /// </summary>
	    public readonly Option<SqlKeyword> Column;
	    public readonly SqlName ColumnIdentifier;
	    public readonly SqlAlterColumnAction AlterColumnAction;
	
	    #region Language Constants
	
	    public const string NodeName="AlterColumnDefinition";
	    private static readonly Nil InitToken;
	
	    #endregion
	    
	    /// <summary>
	    /// Validation runs inside the constructor-chain argument, so a null member throws before
	    /// any field is set; the trailing 0 selects the unchecked overload.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    internal SparkAlterColumnDefinition(SparkAlterChangeKeyword alter, Option<SqlKeyword> column, SqlName columnIdentifier, SqlAlterColumnAction alterColumnAction):
	    this(
	        MemberValidation(alter, columnIdentifier, alterColumnAction)? alter: default,
	        column,
	        columnIdentifier,
	        alterColumnAction,
	        0
	    )
	    {
	    }
	    
	    [ExcludeFromCodeCoverage]
	    static bool MemberValidation(SparkAlterChangeKeyword alter, SqlName columnIdentifier, SqlAlterColumnAction alterColumnAction)
	    {
	        // Names only the first null it finds, checking in the order Alter, ColumnIdentifier,
	        // AlterColumnAction; for example, with both columnIdentifier and alterColumnAction
	        // null, the exception names ColumnIdentifier.
	        string name=
	            alter==null?"Alter":
	            columnIdentifier==null?"ColumnIdentifier":
	            alterColumnAction==null?"AlterColumnAction":
	            null;
	        if(name!=null) throw new ArgumentNullException(name, "SparkAlterColumnDefinition must not contain null members.");
	        // It always returns true when it returns, so the caller's conditional always passes
	        // alter through unchanged; the method exists for its throw.
	        return true;
	    }
	    
	    /// <summary>
	    /// Unchecked overload: the unused __filler parameter only separates its signature from the
	    /// validating one, and the serializer's CreateObject calls it directly.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected SparkAlterColumnDefinition(SparkAlterChangeKeyword alter, Option<SqlKeyword> column, SqlName columnIdentifier, SqlAlterColumnAction alterColumnAction, int __filler):
	        base(0)
	    {
			_=InitToken;
	        Alter=alter;
	        Column=column;
	        ColumnIdentifier=columnIdentifier;
	        AlterColumnAction=alterColumnAction;
	    }
	
	    /// <summary>
	    /// Same null check as the first constructor, but the node also records its source location
	    /// and passes isError false to the base.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    internal SparkAlterColumnDefinition(SparkAlterChangeKeyword alter, Option<SqlKeyword> column, SqlName columnIdentifier, SqlAlterColumnAction alterColumnAction, ref LocationInfo locationInfo):
	        this(
	            ref locationInfo, 
	            MemberValidation(alter, columnIdentifier, alterColumnAction)? alter: default,
	            column,
	            columnIdentifier,
	            alterColumnAction
	        )
	    {
	    }
	
	    [ExcludeFromCodeCoverage]
	    protected SparkAlterColumnDefinition(ref LocationInfo locationInfo, SparkAlterChangeKeyword alter, Option<SqlKeyword> column, SqlName columnIdentifier, SqlAlterColumnAction alterColumnAction):
	        base(ref locationInfo, false)
	    {
			_=InitToken;
	        Alter=alter;
	        Column=column;
	        ColumnIdentifier=columnIdentifier;
	        AlterColumnAction=alterColumnAction;
	    }
	
	    /// <summary>
	    /// Error-node constructors leave all four members unset, so code handling an error node
	    /// must not assume the required members are present.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected SparkAlterColumnDefinition(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
	    {
			_=InitToken;
	    }
	
	    /// <summary>
	    /// Builds an error node from raw text; NodeFactory uses this and the location-only overload
	    /// below.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected internal SparkAlterColumnDefinition(Sequence<PlainAtom> text): base(text)
	    {
			_=InitToken;
	    }
	
	    /// <summary>
	    /// Location-only error node: it always passes isError true to the base.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected internal SparkAlterColumnDefinition(ref LocationInfo locationInfo): base(ref locationInfo, true)
	    {
			_=InitToken;
	    }
	
	    [ExcludeFromCodeCoverage]
	    protected SparkAlterColumnDefinition(PlainAtom node):
	        base(node)
	    {
			_=InitToken;
	    }
	
	    #region Slots
	
	    /// <summary>
	    /// Numeric type tag; Builder.TypeId returns the same SparkConstants entry.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override int AstType
	    {
	        get
	        {
	            return SparkConstants.AlterColumnDefinition;
	        }
	    }
	
	    /// <summary>
	    /// Slot positions are 0 Alter, 1 Column, 2 ColumnIdentifier and 3 AlterColumnAction, and
	    /// any other index throws. Column fills through its Option wrapper because it may be empty.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override int GetSlot(int index, ref Slot slot)
	    {
	        return
	            index==0?
	                slot.Fill(Alter):
	            index==1?
	                Column.Fill(ref slot):
	            index==2?
	                slot.Fill(ColumnIdentifier):
	            index==3?
	                slot.Fill(AlterColumnAction):
	                throw new ArgumentException("Index out of bounds");
	    }
	
	    /// <summary>
	    /// Must equal the number of indices GetSlot accepts, so adding a member means changing
	    /// both.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override int SlotCount
	    {
	        get
	        {
	            return 4;
	        }
	    }
	
	    #endregion
	
	    static NodeFactory factory;
	
	    /// <summary>
	    /// NodeFactory is created on first access and reused after that.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    public static Factory<SparkAlterColumnDefinition, Builder> Factory
	    {
	        get{
	            return factory = factory ?? new NodeFactory();
	        }
	    }
	
	    /// <summary>
	    /// Null arguments keep this node's members. column has three states: null keeps the current
	    /// Column, true sets the COLUMN keyword, and false removes it. For example, Copy(column:
	    /// false) on a node that has COLUMN yields the same node without it.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    public SparkAlterColumnDefinition Copy(
	        SparkAlterChangeKeyword alter=null,
	        bool? column=default,
	        SqlName columnIdentifier=null,
	        SqlAlterColumnAction alterColumnAction=null,
	        ICopyTrackerTokenSource trackerTokenSource=null
	    )
	    {
	        var copy=SparkEmit.Instance.CreateAlterColumnDefinition(
	            alter==null?this.Alter:alter,
	            column.HasValue?
	                column.Value?
	                    (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Column:
	                    Option.Empty:
	                this.Column,
	            columnIdentifier??this.ColumnIdentifier,
	            alterColumnAction??this.AlterColumnAction
	        );
	        // Links the new node to this one through the tracker token source passed in.
	        this.TrackCopy(copy, trackerTokenSource);
	        return copy;
	    }
	
	    #region Replace
	
	    /// <summary>
	    /// Passes every child, including the optional Column, through the replacer context and
	    /// emits a fresh node from the results.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override Compound Replace(ReplacerContext ctx)
	    {
	        return SparkEmit.Instance.CreateAlterColumnDefinition(
	            ctx.Apply(this.Alter),
	            ctx.Apply(this.Column),
	            ctx.Apply(this.ColumnIdentifier),
	            ctx.Apply(this.AlterColumnAction)
	        )
	        ;
	    }
	
	    #endregion
	    
	    [ExcludeFromCodeCoverage]
	    public override LanguageServices Services {
	        get {
	            return SparkLanguageServices.Instance;
	        }
	    }
	    
	    /// <summary>
	    /// Copies the language-wide token once for this type. Reading
	    /// SparkLanguageServices.InitToken here makes that class initialize before any node of this
	    /// type exists.
	    /// </summary>
	    static SparkAlterColumnDefinition()
	    {
	        InitToken=SparkLanguageServices.InitToken;
	    }
	    
	    /// <summary>
	    /// Supplies error nodes and builders to the shared Factory machinery; error nodes come from
	    /// the location-only or the text constructor.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    class NodeFactory : Zenletia.Common.AST.Factory<SparkAlterColumnDefinition, SparkAlterColumnDefinition.Builder>
	    {
	        protected override SparkAlterColumnDefinition CreateErrorNode(ref LocationInfo location) {
	            return new SparkAlterColumnDefinition(ref location);
	        }
	
	        protected override SparkAlterColumnDefinition CreateErrorNode(Sequence<PlainAtom> text) {
	            return new SparkAlterColumnDefinition(text);
	        }
	
	        public override SparkAlterColumnDefinition.Builder CreateBuilder(
	            SparkAlterColumnDefinition node
	        ) {
	            return new SparkAlterColumnDefinition.Builder(node);
	        }
	    }
	    #region Serializer
	    
	    /// <summary>
	    /// Exported as an ISerializerDelegate. The order written in WriteChildren must match the
	    /// order read in CreateObject.
	    /// </summary>
	    [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
	     internal class Serializer:
	        Compound.CompoundSerializer<SparkAlterColumnDefinition>
	    {
	        public override long Key { 
	            get {
	                return uniqueKey; 
	            }
	        }
	
	        protected override void WriteChildren(
	            SparkAlterColumnDefinition node, Zenletia.Common.Serialization.SerializerContext ctx
	        ) {
	            ctx.Write(node.Alter);
	            node.Column.Serialize(ctx);
	            ctx.Write(node.ColumnIdentifier);
	            ctx.Write(node.AlterColumnAction);
	        }
	
	        /// <summary>
	        /// Uses the unchecked constructor, so stored data with null members is read back
	        /// without the checks the internal constructors perform.
	        /// </summary>
	        protected override SparkAlterColumnDefinition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
	            return new SparkAlterColumnDefinition(
	                (SparkAlterChangeKeyword)ctx.Read(),
	                Option<SqlKeyword>.Read(ctx),
	                (SqlName)ctx.Read(),
	                (SqlAlterColumnAction)ctx.Read(),
	                0
	            );
	        }
	    }
	    
	    #endregion
	    /// <summary>
	    /// Serializer key for this node type, distinct from SparkMaskDrop's key.
	    /// </summary>
	    const long uniqueKey=639276723765183983L;
	    [ExcludeFromCodeCoverage]
	    public class Builder:
	        Zenletia.Common.AST.CompoundBuilder<SparkAlterColumnDefinition>
	    {
	        #region Fields
	
	        /// <summary>
	        /// alter and column are plain fields, while the two child members use
	        /// BaseBuilder.Member, which can hold either a node or a nested builder set through the
	        /// Set...Builder methods.
	        /// </summary>
	        SparkAlterChangeKeyword alter;
	        bool? column;
	        BaseBuilder.Member<SqlName> columnIdentifier;
	        BaseBuilder.Member<SqlAlterColumnAction> alterColumnAction;
	
	        #endregion
	    
	        /// <summary>
	        /// Seeds the fields from origin. column becomes true only when origin has the COLUMN
	        /// keyword; otherwise it stays null, which Copy treats as keeping the origin's empty
	        /// value.
	        /// </summary>
	        public Builder(SparkAlterColumnDefinition origin=null):
	            base(origin)
	        {
	            if(origin!=null)
	            {
	                alter=origin.Alter;
	                if(origin.Column.HasValue)
	                {
	                    column=origin.Column.HasValue;
	                }
	                columnIdentifier.Value=origin.ColumnIdentifier;
	                alterColumnAction.Value=origin.AlterColumnAction;
	            }
	        }
	
	        public override int TypeId
	        {
	            get
	            {
	                return SparkConstants.AlterColumnDefinition;
	            }
	        }
	
	        #region Member properties
	
	        public SparkAlterChangeKeyword Alter
	        {
	            get{
	                return this.alter;
	            }
	            set
	            {
	                // Null is refused only for a builder with no Origin; with an Origin, null
	                // means BuildImpl's Copy keeps the origin's Alter.
	                if(Origin==null && value==null) throw new ArgumentNullException("value", "Alter value can't be null.");
	                this.alter=value;
	                SetModified();
	            }
	        }
	        public bool? Column
	        {
	            get{
	                return this.column;
	            }
	            set
	            {
	                this.column=value;
	                SetModified();
	            }
	        }
	        public SqlName ColumnIdentifier
	        {
	            get{
	                return this.columnIdentifier.Value;
	            }
	            set
	            {
	                // Null is refused even when there is an Origin; the value is stored through
	                // SetValue together with this builder.
	                this.columnIdentifier.SetValue(value??throw new ArgumentNullException("value", "ColumnIdentifier value can't be null."), this);
	            }
	        }
	        public TBuilder GetColumnIdentifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
	        {
	            // Returns a nested builder for the column name, obtained through the member held
	            // by ref.
	            return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref columnIdentifier);
	        }
	        public void SetColumnIdentifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
	        {
	            columnIdentifier.SetBuilder((IAstBuilder<SqlName>)builder, this);
	        }
	        /// <summary>
	        /// The proxy reaches the columnIdentifier field by ref, so it reads and writes this
	        /// builder's own member.
	        /// </summary>
	        public MemberProxy<SqlName> GetColumnIdentifierSlot()
	        {
	            return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.columnIdentifier);
	        }
	        public SqlAlterColumnAction AlterColumnAction
	        {
	            get{
	                return this.alterColumnAction.Value;
	            }
	            set
	            {
	                // Same rule as ColumnIdentifier: null is always refused.
	                this.alterColumnAction.SetValue(value??throw new ArgumentNullException("value", "AlterColumnAction value can't be null."), this);
	            }
	        }
	        public TBuilder GetAlterColumnActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlAlterColumnAction where TBuilder: BaseBuilder, IAstBuilder<TNode>
	        {
	            return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref alterColumnAction);
	        }
	        public void SetAlterColumnActionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlAlterColumnAction
	        {
	            alterColumnAction.SetBuilder((IAstBuilder<SqlAlterColumnAction>)builder, this);
	        }
	        public MemberProxy<SqlAlterColumnAction> GetAlterColumnActionSlot()
	        {
	            return CreateMemberProxy<Builder, SqlAlterColumnAction>(this, builder => ref builder.alterColumnAction);
	        }
	        #endregion
	        
	        /// <summary>
	        /// With an Origin, unset members reach Copy as null and keep the origin's values.
	        /// Without one, SparkEmit.AlterColumnDefinition takes the required members first, then
	        /// column and Comments. A missing required member surfaces as ArgumentNullException and
	        /// is rethrown through GetMissingMemberException.
	        /// </summary>
	        protected override SparkAlterColumnDefinition BuildImpl() {
	            if(Origin!=null)
	            {
	                return Origin.Copy(
	                    alter,
	                    column,
	                    columnIdentifier.GetValue(),
	                    alterColumnAction.GetValue(),
	                    this.CopyTrackerToken
	                );
	            }
	            try
	            {
	                return SparkEmit.Instance.AlterColumnDefinition(
	                    alter,
	                    columnIdentifier.GetValue(),
	                    alterColumnAction.GetValue(),
	                    column,
	                    Comments
	                );
	            }
	            catch(ArgumentNullException ex)
	            {
	                throw GetMissingMemberException(ex);
	            }
	        }
	    }
	
	    #region Members
	
	    #endregion
	}
	#endregion
}
