/*
 * Holds an immutable syntax-tree node used as an ALTER VIEW option, with four children: an ALTER
 * keyword, an optional COLUMN keyword, a column name and a set-or-drop part. The public-facing
 * constructors check that the three required children are non-null before assigning them. The
 * protected constructors used by the serializer and the error paths skip that check. Generic tree
 * walks see the children in a fixed slot order from 0 to 3, and the serializer writes and reads
 * them in that same order. Changes never mutate a node: Copy, Replace and the nested Builder each
 * create a new node through PgEmit.Instance, and a Builder seeded from an existing node builds by
 * calling that node's Copy.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;



namespace Miberia.Pg.Sql.Ast 
{
    public class PgAlterViewAlterColumn: PgCompound, Miberia.AnsiSql.AST.ISqlAlterViewOption, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Miberia.AnsiSql.AST.ISqlCompound, Zenletia.Common.AST.ILocatable, Miberia.AnsiSql.AST.ISql 
    {
	    public const string NodeName = "AlterViewAlterColumn";
	    /// <summary>
	    /// Read only through Serializer.Key below.
	    /// </summary>
	    private const long uniqueKey = 639276723731524039L;

	    /// <summary>
	    /// Constructs the AST instance for the PgAlterViewAlterColumn node.
	    /// This constructor performs some sanity check to ensure that the AST 
	    /// isn't broken from the very first moment.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    internal PgAlterViewAlterColumn(Miberia.Pg.Sql.Ast.PgKeyword @alter, Zenletia.Common.AST.Option<Miberia.Pg.Sql.Ast.PgKeyword> @column, Miberia.AnsiSql.AST.SqlName @columnName, Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop @setOrDrop)
	    : this(MemberValidation(@alter, @columnName, @setOrDrop) ? @alter : default(Miberia.Pg.Sql.Ast.PgKeyword), @column, @columnName, @setOrDrop, __filler: 0)
	    {
	    }

	    [ExcludeFromCodeCoverage]
	    private static bool MemberValidation(Miberia.Pg.Sql.Ast.PgKeyword @alter, Miberia.AnsiSql.AST.SqlName @columnName, Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop @setOrDrop)
	    {
	        string propName;
            propName = null == @alter ? "Alter" :
                       (null == @columnName ? "ColumnName" :
                       (null == @setOrDrop ? "SetOrDrop" :
                       null));
            if (null != propName) {
	            throw new System.ArgumentNullException(propName, "PgAlterViewAlterColumn must not contain null members.");
	        }
	        return true;
	    }

	    /// <summary>
	    /// Assigns the children without validation and calls base(0). The extra __filler argument
	    /// only tells this overload apart from the validating one with the same first four
	    /// parameters. The serializer's CreateObject calls this overload.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected PgAlterViewAlterColumn(Miberia.Pg.Sql.Ast.PgKeyword @alter, Zenletia.Common.AST.Option<Miberia.Pg.Sql.Ast.PgKeyword> @column, Miberia.AnsiSql.AST.SqlName @columnName, Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop @setOrDrop, int __filler)
	    : base(0)
	    {
		    this.Alter = @alter;
		    this.Column = @column;
		    this.ColumnName = @columnName;
		    this.SetOrDrop = @setOrDrop;
	    }

	    /// <summary>
	    /// Main constructor for the node. This constructor is invoked from the 
	    /// Factory instance in order to create a new node and ensure some sanity.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    internal PgAlterViewAlterColumn(Miberia.Pg.Sql.Ast.PgKeyword @alter, Zenletia.Common.AST.Option<Miberia.Pg.Sql.Ast.PgKeyword> @column, Miberia.AnsiSql.AST.SqlName @columnName, Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop @setOrDrop, ref Zenletia.Common.AST.LocationInfo @locationInfo)
	    : this(ref locationInfo, MemberValidation(@alter, @columnName, @setOrDrop) ? @alter : default(Miberia.Pg.Sql.Ast.PgKeyword), @column, @columnName, @setOrDrop)
	    {
	    }

	    /// <summary>
	    /// Constructor used mainly to create "modified" copies of the node.
	    /// Note that, this constructor is being used for trusted new code, so
	    /// no further member validation is being performed at this point.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected PgAlterViewAlterColumn(ref Zenletia.Common.AST.LocationInfo @locationInfo, Miberia.Pg.Sql.Ast.PgKeyword @alter, Zenletia.Common.AST.Option<Miberia.Pg.Sql.Ast.PgKeyword> @column, Miberia.AnsiSql.AST.SqlName @columnName, Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop @setOrDrop)
	    : base(ref locationInfo, false)
	    {
		    this.Alter = @alter;
		    this.Column = @column;
		    this.ColumnName = @columnName;
		    this.SetOrDrop = @setOrDrop;
	    }

	    #region Error Constructors.
	    /// <summary>
	    /// The error constructors pass a location or raw text to the base and leave all four child
	    /// fields unassigned.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected PgAlterViewAlterColumn(ref Zenletia.Common.AST.LocationInfo @locationInfo, bool isError)
	    : base(ref locationInfo, isError)
	    {
	    }

	    /// <summary>
	    /// NodeFactory.CreateErrorNode(text) calls this to wrap unparsed text in an error node.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected internal PgAlterViewAlterColumn(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> @text)
	    : base(text)
	    {
	        
	    }

	    /// <summary>
	    /// Passes true to the base where the normal location constructor passes false.
	    /// NodeFactory.CreateErrorNode(ref location) calls it.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected internal PgAlterViewAlterColumn(ref Zenletia.Common.AST.LocationInfo @locationInfo)
	    : base(ref locationInfo, true)
	    {
	        
	    }

	    [ExcludeFromCodeCoverage]
	    protected PgAlterViewAlterColumn(Zenletia.Common.AST.PlainAtom @node)
	    : base(node)
	    {
	    }
	    #endregion

	    /// <summary>
	    /// Same constant that Builder.TypeId returns, so a node and its builder report the same
	    /// type.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override int AstType { get { return PgConstants.AlterViewAlterColumn; } }
	    public readonly Miberia.Pg.Sql.Ast.PgKeyword Alter;
	    /// <summary>
	    /// Empty when the COLUMN keyword is absent. The other three fields are non-null on nodes
	    /// made through the validating constructors.
	    /// </summary>
	    public readonly Zenletia.Common.AST.Option<Miberia.Pg.Sql.Ast.PgKeyword> Column;
	    public readonly Miberia.AnsiSql.AST.SqlName ColumnName;
	    public readonly Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop SetOrDrop;

	    /// <summary>
	    /// Hands the children to the base class's generic traversal by position: 0 is Alter, 1 is
	    /// Column, 2 is ColumnName and 3 is SetOrDrop. The optional Column fills the slot itself
	    /// through its own Fill. Any other index throws ArgumentException, so SlotCount must stay 4
	    /// and both must change together if a child is added.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) 
	    {
	        switch (index) 
	        {
		        case 0: return slot.Fill(this.Alter);
		        case 1: return this.Column.Fill(ref slot);
		        case 2: return slot.Fill(this.ColumnName);
		        case 3: return slot.Fill(this.SetOrDrop);
		        default: throw new System.ArgumentException("Index out of bounds");
	        }
	    }

	    [ExcludeFromCodeCoverage]
	    protected override int SlotCount { get { return 4; } }
	    /// <summary>
	    /// Created on the first read of Factory and reused afterwards.
	    /// </summary>
	    static NodeFactory factory;
	    [ExcludeFromCodeCoverage]
	    public static Zenletia.Common.AST.Factory<Miberia.Pg.Sql.Ast.PgAlterViewAlterColumn, PgAlterViewAlterColumn.Builder> Factory 
	    {
	        get 
	        {
		        return factory ?? (factory = new NodeFactory());
	        }
	    }

	    /// <summary>
	    /// Gives the shared Factory base the type-specific pieces it needs: an error node from a
	    /// location, an error node from raw text, and a Builder seeded with an existing node.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    private class NodeFactory : Zenletia.Common.AST.Factory<Miberia.Pg.Sql.Ast.PgAlterViewAlterColumn, PgAlterViewAlterColumn.Builder> 
	    {

	        protected override Miberia.Pg.Sql.Ast.PgAlterViewAlterColumn CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) 
	        {
	            return new PgAlterViewAlterColumn(ref location);
	        }

	        protected override Miberia.Pg.Sql.Ast.PgAlterViewAlterColumn CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
	        {
	            return new PgAlterViewAlterColumn(text);
	        }

	        public override PgAlterViewAlterColumn.Builder CreateBuilder(Miberia.Pg.Sql.Ast.PgAlterViewAlterColumn node)
	        {
	            return new PgAlterViewAlterColumn.Builder(node);
	        }
	    }
	    /// <summary>
	    /// Gets a copy of this node with the specified changes applied to it.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    public PgAlterViewAlterColumn Copy(bool? @column = null, Miberia.AnsiSql.AST.SqlName @columnName = null, Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop @setOrDrop = null, Zenletia.Common.Tools.ICopyTrackerTokenSource @trackerTokenSource = null)
	    {
	        // Alter is always carried over. For column, null keeps the current Option, true gives
	        // the COLUMN keyword and false gives an empty Option; for example, Copy(column: false)
	        // on a node that has COLUMN drops it. A null columnName or setOrDrop keeps the
	        // existing child, so this method cannot clear those members.
	        var copy = PgEmit.Instance.CreateAlterViewAlterColumn(
	            @alter: this.Alter,
	            @column: @column != null ? (@column.Value ? (Zenletia.Common.AST.Option<Miberia.Pg.Sql.Ast.PgKeyword>)(Miberia.Pg.Sql.Ast.PgKeyword)Keyword.Column : (Zenletia.Common.AST.Option<Miberia.Pg.Sql.Ast.PgKeyword>)Zenletia.Common.AST.Option.Empty) : this.Column,
	            @columnName: @columnName ?? this.ColumnName,
	            @setOrDrop: @setOrDrop ?? this.SetOrDrop);
	        
	        // Passes the new node and the optional token source to TrackCopy before returning the
	        // copy.
	        this.TrackCopy(copy, trackerTokenSource);
	        return copy;
	    }

	    /// <summary>
	    /// Marked with the MEF Export attribute as an ISerializerDelegate, so serialization finds
	    /// it through composition.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    [Export(typeof(ISerializerDelegate))]
	    internal class Serializer: 
	        Zenletia.Common.AST.Compound.CompoundSerializer<PgAlterViewAlterColumn>
	    {
	        public override long Key { get { return uniqueKey; } }

	        protected override void WriteChildren(PgAlterViewAlterColumn node, Zenletia.Common.Serialization.SerializerContext ctx)
	        {
	        
	            // Write order must match the read order in CreateObject: Alter, Column,
	            // ColumnName, SetOrDrop. Column is written through its own Serialize and read back
	            // with Option<PgKeyword>.Read.
	            ctx.Write(node.Alter);
	         
	            node.Column.Serialize(ctx);
	         
	            ctx.Write(node.ColumnName);
	         
	            ctx.Write(node.SetOrDrop);
	        }

	        protected override PgAlterViewAlterColumn CreateObject(SerializerContext ctx)
	        {
	       
	              // Reads the children in the order they were written and goes through the
	              // __filler constructor, so MemberValidation is not run on deserialized nodes.
	              return new PgAlterViewAlterColumn(
	               (Miberia.Pg.Sql.Ast.PgKeyword)ctx.Read(),
	               Zenletia.Common.AST.Option<Miberia.Pg.Sql.Ast.PgKeyword>.Read(ctx),
	               (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
	               (Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop)ctx.Read(), 0);
	        }
	    }
	    /// <summary>
	    /// Runs ctx.Apply on every child, Alter included, and builds the result through
	    /// PgEmit.Instance rather than through a constructor here.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	    {
	        return PgEmit.Instance.CreateAlterViewAlterColumn(
	            @alter: ctx.Apply(this.Alter),
	            @column: ctx.Apply(this.Column),
	            @columnName: ctx.Apply(this.ColumnName),
	            @setOrDrop: ctx.Apply(this.SetOrDrop));
	    }
	    /// <summary>
	    /// AST Builder class used to construct new inmutable nodes
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    public class Builder : CompoundBuilder<Miberia.Pg.Sql.Ast.PgAlterViewAlterColumn>
	    {
		        /// <summary>
		        /// When seeded from a node, column becomes true only if that node has a COLUMN
		        /// keyword and stays null otherwise, which Copy reads as keep-as-is. ColumnName and
		        /// SetOrDrop are copied in as values.
		        /// </summary>
		        public Builder(Miberia.Pg.Sql.Ast.PgAlterViewAlterColumn origin = default(Miberia.Pg.Sql.Ast.PgAlterViewAlterColumn)) : base (origin) 
		        {	            
		            if (null != origin) {
		                if (origin.Column.HasValue) {
		                   this.column = origin.Column.HasValue;
		                }
		                this.columnName.Value = origin.ColumnName;
		                this.setOrDrop.Value = origin.SetOrDrop;
		            }
		        }

		        public override int TypeId => PgConstants.AlterViewAlterColumn;

		        /// <summary>
		        /// Three-state flag: null leaves Column as the origin has it, true asks for the
		        /// COLUMN keyword and false removes it. The builder holds no Alter member; Alter
		        /// comes from Origin in Copy or is left to PgEmit.
		        /// </summary>
		        bool? column;
		        public bool? Column 
		        { 
		            get 
		            {
			            return column;
		            }
		            set 
		            {
			            // Assigning through the property calls SetModified, so the builder records
			            // the change.
			            this.column = value;
			            SetModified();
		            }
		        }
		        

	            Member<Miberia.AnsiSql.AST.SqlName> columnName;
		        public Miberia.AnsiSql.AST.SqlName ColumnName 
		        { 
		            get 
		            {
			            return columnName.Value;
		            }
		            set 
		            {
			            // Rejects null, so the builder cannot be made to hold a cleared ColumnName
			            // through this setter.
			            this.columnName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ColumnName value can't be null."), this);
		            }
		        }
		        
		        /// <summary>
		        /// Gets the builder for the Miberia.AnsiSql.AST.SqlName member.
		        /// </summary>
		        public TBuilder GetColumnNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
		            where TNode : Miberia.AnsiSql.AST.SqlName
		            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
	            {
	                return this.GetBuilder(
	                   factory: factory,
	                   member: ref this.columnName);
	            }

	            /// <summary>
	            /// Sets the builder for the Miberia.AnsiSql.AST.SqlName member.
	            /// </summary>
	            public void SetColumnNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) 
	                where TNode : Miberia.AnsiSql.AST.SqlName
	            {
	                this.columnName.SetBuilder(builder, this);
	            }

	            /// <summary>
	            /// Obtains an object that represents a pointer, so that consumers may read to 
	            /// o write from the Miberia.AnsiSql.AST.SqlName slot of this builder.
	            /// </summary>
	            /// <returns>
	            /// A <see cref="Zenletia.Common.AST.MemberProxy"/> that represents the pointer to the slot.
	            /// </returns>
	            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetColumnNameSlot() 
	            {
	                // The accessor lambda returns the field by ref, so the proxy reads and writes
	                // this builder's own columnName member.
	                return CreateMemberProxy(this,
	                    new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlName, Miberia.Pg.Sql.Ast.PgAlterViewAlterColumn.Builder>( (builder) => ref builder.columnName));
	            }

	            /// <summary>
	            /// Same value-or-builder storage as columnName.
	            /// </summary>
	            Member<Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop> setOrDrop;
		        public Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop SetOrDrop 
		        { 
		            get 
		            {
			            return setOrDrop.Value;
		            }
		            set 
		            {
			            this.setOrDrop.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "SetOrDrop value can't be null."), this);
		            }
		        }
		        
		        /// <summary>
		        /// Gets the builder for the Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop member.
		        /// </summary>
		        public TBuilder GetSetOrDropBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
		            where TNode : Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop
		            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
	            {
	                return this.GetBuilder(
	                   factory: factory,
	                   member: ref this.setOrDrop);
	            }

	            /// <summary>
	            /// Sets the builder for the Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop member.
	            /// </summary>
	            public void SetSetOrDropBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) 
	                where TNode : Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop
	            {
	                this.setOrDrop.SetBuilder(builder, this);
	            }

	            /// <summary>
	            /// Obtains an object that represents a pointer, so that consumers may read to 
	            /// o write from the Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop slot of this builder.
	            /// </summary>
	            /// <returns>
	            /// A <see cref="Zenletia.Common.AST.MemberProxy"/> that represents the pointer to the slot.
	            /// </returns>
	            public Zenletia.Common.AST.MemberProxy<Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop> GetSetOrDropSlot() 
	            {
	                return CreateMemberProxy(this,
	                    new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnSetOrDrop, Miberia.Pg.Sql.Ast.PgAlterViewAlterColumn.Builder>( (builder) => ref builder.setOrDrop));
	            }
	        
	        /// <summary>
	        /// Builds a new instance of the PgAlterViewAlterColumn node.
	        /// </summary>
	        protected override PgAlterViewAlterColumn BuildImpl()
	        {
	            // With an origin, building is a Copy of it, so Alter always comes from the origin.
	            // Each member's GetValue result is passed to Copy, where null means keep the
	            // origin's child.
	            if (null != this.Origin)
	            {
	                return    Origin.Copy(
	                   column: this.column,
	                   columnName: this.columnName.GetValue(),
	                   setOrDrop: this.setOrDrop.GetValue(),
	                   trackerTokenSource: this.CopyTrackerToken);
	            }
	        
	            // Without an origin, the node is made from scratch through PgEmit. An
	            // ArgumentNullException from that call is rethrown in the form
	            // GetMissingMemberException gives it.
	            try
	            {
	                return PgEmit.Instance.AlterViewAlterColumn(
	                    columnName: this.columnName.GetValue(),
	                    setOrDrop: this.setOrDrop.GetValue(),
	                    column: this.column,
	                    comments: this.Comments);
	            }
	            catch (System.ArgumentNullException missingMemberEx)
	            {
	                throw this.GetMissingMemberException(missingMemberEx);
	            }
	        }
	        
	    }
    }
}
