/*
 * Defines an immutable syntax-tree node for a create-index option that holds a required USING
 * keyword and a required name plus six optional keywords, all kept in one fixed order. The
 * internal constructors reject a null Using or Name before chaining to protected constructors that
 * only assign fields. Serialization goes through the filler-int overload, which skips that check.
 * GetSlot, the serializer, Replace and Copy all walk the eight children in the same order, so a
 * new member must be added to each of them. The nested Builder stores optional keywords as
 * nullable flags. It builds through Copy when it wraps an existing node and through TSqlEmit
 * otherwise.
 */
namespace Miberia.Transact.Sql.Ast;

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

public class TSqlIndexUsingClause : TSqlCompound, ISqlCreateIndexOption
{
    // *** NODE TYPE SPEC ***

    public const string NodeName = "IndexUsingClause";
    // ---- Members ----


    public readonly SqlKeyword Using;

    /// <summary>
    /// Optional keywords are wrapped in Option, while Using and Name are plain references that the
    /// validating constructors require to be non-null.
    /// </summary>
    public readonly Option<SqlKeyword> Xml;

    public readonly Option<SqlKeyword> Index;

    public readonly SqlName Name;

    public readonly Option<SqlKeyword> For;

    public readonly Option<SqlKeyword> Value;

    public readonly Option<SqlKeyword> Path;

    public readonly Option<TSqlKeyword> Property;

	#region Constructor / Default Errors
    
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlIndexUsingClause(
			SqlKeyword @using
			, Option<SqlKeyword> xml
			, Option<SqlKeyword> index
			, SqlName name
			, Option<SqlKeyword> @for
			, Option<SqlKeyword> value
			, Option<SqlKeyword> path
			, Option<TSqlKeyword> property)
        : this( MemberValidation(@using, name) ? @using : null, xml, index, name, @for, value, path, property, 0) 
    {

    }
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @using, SqlName name)
    {
			// Using is tested first, so when both Using and Name are null the exception names only
			// Using.
			string missing = @using == null ? "Using" : name == null ? "Name" : null;
			if (missing != null)
			{
				throw new ArgumentNullException( missing, "TSqlIndexUsingClause must not contain null members.");
			}
			// The true result exists only so the call can sit in a constructor-initializer
			// expression, where statements are not allowed.
			return true;
    }
    // Filler int is to force signature - otherwise, it clashes
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlIndexUsingClause(
			SqlKeyword @using
			, Option<SqlKeyword> xml
			, Option<SqlKeyword> index
			, SqlName name
			, Option<SqlKeyword> @for
			, Option<SqlKeyword> value
			, Option<SqlKeyword> path
			, Option<TSqlKeyword> property
			, int __filler) : base (0)
    {
			
        // No null check happens in this overload, so values passed straight to it, as the
        // serializer does, are stored as given.
        this.Using = @using;
			
        this.Xml = xml;
			
        this.Index = index;
			
        this.Name = name;
			
        this.For = @for;
			
        this.Value = value;
			
        this.Path = path;
			
        this.Property = property;
			
    }

	/// <summary>
	/// Does the same validation as the first constructor, but the node also carries a source
	/// location, and base(ref locationInfo, false) marks it as a non-error node.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlIndexUsingClause(
			SqlKeyword @using
			, Option<SqlKeyword> xml
			, Option<SqlKeyword> index
			, SqlName name
			, Option<SqlKeyword> @for
			, Option<SqlKeyword> value
			, Option<SqlKeyword> path
			, Option<TSqlKeyword> property
			, ref LocationInfo locationInfo)
        : this( ref locationInfo, MemberValidation(@using, name) ? @using : null, xml, index, name, @for, value, path, property) {}

    // Filler LocationInfo parameter is to force signature - otherwise, it clashes
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlIndexUsingClause(
		ref LocationInfo locationInfo
			, SqlKeyword @using
			, Option<SqlKeyword> xml
			, Option<SqlKeyword> index
			, SqlName name
			, Option<SqlKeyword> @for
			, Option<SqlKeyword> value
			, Option<SqlKeyword> path
			, Option<TSqlKeyword> property) : base (ref locationInfo, false)
    {
			
        this.Using = @using;
			
        this.Xml = xml;
			
        this.Index = index;
			
        this.Name = name;
			
        this.For = @for;
			
        this.Value = value;
			
        this.Path = path;
			
        this.Property = property;
			
    }
	/// <summary>
	/// Passes an explicit error flag through to the base, while the default error constructor below
	/// always passes true.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlIndexUsingClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
	
    // Default error constructors
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlIndexUsingClause(Sequence<PlainAtom> text) : base(text) {}
	/// <summary>
	/// NodeFactory builds its error nodes through this constructor and the text overload, and
	/// neither of them assigns any member field.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlIndexUsingClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}


	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlIndexUsingClause(PlainAtom node) : 
        base(node)
    {
        
    }
    #endregion

    // *** ABSTRACT METHODS IMPLEMENTATION ***

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return TSqlConstants.IndexUsingClause; } }

	/// <summary>
	/// Exposes children by position: 0 Using, 1 Xml, 2 Index, 3 Name, 4 For, 5 Value, 6 Path, 7
	/// Property. Required members fill the slot directly, optional ones fill it through their
	/// Option wrapper, and the int that Fill returns is passed back unchanged.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index) 
        {
				
			case 0:
				return slot.Fill(Using);
				
			case 1:
				return Xml.Fill(ref slot);
				
			case 2:
				return Index.Fill(ref slot);
				
			case 3:
				return slot.Fill(Name);
				
			case 4:
				return For.Fill(ref slot);
				
			case 5:
				return Value.Fill(ref slot);
				
			case 6:
				return Path.Fill(ref slot);
				
			case 7:
				return Property.Fill(ref slot);
				
            // Any index outside 0 to 7, including a negative one, throws, so SlotCount must stay
            // in step with these cases.
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 8; } }

    // *** FACTORY ACCESSORS ***

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TSqlIndexUsingClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    // *** FACTORY IMPLEMENTATION ***

    /// <summary>
    /// Node Factory TSqlIndexUsingClause
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
    private class NodeFactory : Factory<TSqlIndexUsingClause, Builder>
    {
        /// <summary>
        /// These are the factory's error-node creators, one working from a location and one from
        /// raw text.
        /// </summary>
        protected override TSqlIndexUsingClause CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlIndexUsingClause(ref location);
        }

        protected override TSqlIndexUsingClause CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlIndexUsingClause(text);
        }

        /// <summary>
        /// A builder started from a node takes over that node's optional-keyword presence and its
        /// Name, as set up in the Builder constructor.
        /// </summary>
        public override Builder CreateBuilder(TSqlIndexUsingClause node) { return new Builder(node); }

        
    }
    /// <summary>
    /// Backing field for the Factory property, created on first access and reused after that.
    /// </summary>
    private static NodeFactory factory;


    // *** COPY ***
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlIndexUsingClause Copy(
				bool? xml = null
				, bool? index = null
				, SqlName name = null
				, bool? @for = null
				, bool? value = null
				, bool? path = null
				, bool? property = null
				, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Each bool? decides one optional keyword: null keeps this node's current Option, true
        // supplies the standard keyword, and false empties it. For example, Copy(path: false)
        // keeps every member except Path, which becomes empty. Using is always carried over, and a
        // null name keeps the existing Name.
        var newNode = TSqlEmit.Instance.CreateIndexUsingClause(this.Using, xml.HasValue ? xml.Value ? (SqlKeyword) Miberia.AnsiSql.AST.Keyword.Xml : Option.Empty : this.Xml, index.HasValue ? index.Value ? (SqlKeyword) Miberia.AnsiSql.AST.Keyword.Index : Option.Empty : this.Index, name ?? this.Name, @for.HasValue ? @for.Value ? (SqlKeyword) Miberia.AnsiSql.AST.Keyword.For : Option.Empty : this.For, value.HasValue ? value.Value ? (SqlKeyword) Miberia.AnsiSql.AST.Keyword.Value : Option.Empty : this.Value, path.HasValue ? path.Value ? (SqlKeyword) Miberia.AnsiSql.AST.Keyword.Path : Option.Empty : this.Path, property.HasValue ? property.Value ? (TSqlKeyword) Keyword.Property : Option.Empty : this.Property);
        // Records the new node as a copy of this one, using the tracker token source when one is
        // given.
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    // *** REPLACE ***

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Rebuilds the node in slot order, passing each child, required or optional, through
        // ctx.Apply.
        return TSqlEmit.Instance.CreateIndexUsingClause(
            ctx.Apply<SqlKeyword>(this.Using)
            , ctx.Apply<SqlKeyword>(this.Xml)
            , ctx.Apply<SqlKeyword>(this.Index)
            , ctx.Apply<SqlName>(this.Name)
            , ctx.Apply<SqlKeyword>(this.For)
            , ctx.Apply<SqlKeyword>(this.Value)
            , ctx.Apply<SqlKeyword>(this.Path)
            , ctx.Apply<TSqlKeyword>(this.Property));
    }

    // *** SERIALIZER ***
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlIndexUsingClause>
    {
        /// <summary>
        /// The Export attribute makes this serializer discoverable as an ISerializerDelegate
        /// through MEF composition, and Key identifies it.
        /// </summary>
        public override long Key { get { return uniqueKey; } }
		
        /// <summary>
        /// Writes children in slot order, required members through ctx.Write and optional ones
        /// through their own Serialize, so CreateObject must read them back in exactly this order.
        /// </summary>
        protected override void WriteChildren(TSqlIndexUsingClause node, SerializerContext ctx)
        {
			
            ctx.Write( node.Using );
				
            node.Xml.Serialize(ctx);
				
            node.Index.Serialize(ctx);
				
            ctx.Write( node.Name );
				
            node.For.Serialize(ctx);
				
            node.Value.Serialize(ctx);
				
            node.Path.Serialize(ctx);
				
            node.Property.Serialize(ctx);
				
        }
        
        protected override TSqlIndexUsingClause CreateObject(SerializerContext ctx)        
        {
            // Reads children in the order WriteChildren wrote them and uses the filler-int
            // overload, so MemberValidation is not rerun on deserialized data.
            return new TSqlIndexUsingClause(
					(SqlKeyword) ctx.Read()
					, Option<SqlKeyword>.Read(ctx)
					, Option<SqlKeyword>.Read(ctx)
					, (SqlName) ctx.Read()
					, Option<SqlKeyword>.Read(ctx)
					, Option<SqlKeyword>.Read(ctx)
					, Option<SqlKeyword>.Read(ctx)
					, Option<TSqlKeyword>.Read(ctx)
					, 0);
        }
    }

    const long uniqueKey = 639283858058601600;

    // *** BUILDER ***
        
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TSqlIndexUsingClause>
    {
        /// <summary>
        /// A null origin gives an empty builder for a new clause. With an origin, each optional
        /// flag is set to true only when that keyword is present, and absent ones stay null, which
        /// Copy treats as keep current, so they stay empty.
        /// </summary>
        public Builder(TSqlIndexUsingClause origin = null) : base(origin)
        {
            if (origin == null)
                return;

            if (origin.Xml.HasValue)
                xml = origin.Xml.HasValue;

            if (origin.Index.HasValue)
                index = origin.Index.HasValue;
            // Name is copied without a presence test because the node requires it.
            name.Value = origin.Name;

            if (origin.For.HasValue)
                @for = origin.For.HasValue;

            if (origin.Value.HasValue)
                value = origin.Value.HasValue;

            if (origin.Path.HasValue)
                path = origin.Path.HasValue;

            if (origin.Property.HasValue)
                property = origin.Property.HasValue;
        }

        public override int TypeId { get { return TSqlConstants.IndexUsingClause; } }
        
				

        public bool? Xml {
            get { return xml; }
            set { xml = value; SetModified(); }
        }

				

        public bool? Index {
            get { return index; }
            set { index = value; SetModified(); }
        }

				

        public SqlName Name {
            get { return name.Value; }
            // Null is refused here, so once a Name is set it can be replaced but not cleared.
            set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
        }

        /// <summary>
        /// Name can be held either as a finished node through the Name setter or as a builder
        /// through SetNameBuilder, and both forms go into the same name member.
        /// </summary>
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            { return GetBuilder(factory, ref name); }

        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName 
            { name.SetBuilder(builder, this); }

        /// <summary>
        /// Returns a proxy bound to the name field by reference, for code that handles slots
        /// generically.
        /// </summary>
        public MemberProxy<SqlName> GetNameSlot() { return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, bcm => ref bcm.name); }
                

        public bool? For {
            get { return @for; }
            set { @for = value; SetModified(); }
        }

				

        public bool? Value {
            get { return value; }
            // The this. prefix is needed because inside a setter the bare name value is the
            // incoming parameter and shadows the field. The getter has no such parameter, so the
            // bare value there is the field.
            set { this.value = value; SetModified(); }
        }

				

        public bool? Path {
            get { return path; }
            set { path = value; SetModified(); }
        }

				

        public bool? Property {
            get { return property; }
            set { property = value; SetModified(); }
        }

        

        
        
        /// <summary>
        /// These nullable flags mirror Copy's parameters: null leaves the keyword as it is, true
        /// makes it present and false makes it absent.
        /// </summary>
        private bool? xml;
      
        private bool? index;
      
        private Member<SqlName> name;
      
        private bool? @for;
      
        private bool? value;
      
        private bool? path;
      
        private bool? property;
      

        /// <summary>
        /// With an origin, the builder copies it, so Using and any members left unchanged carry
        /// over. Without one, it builds a fresh clause from the flags, Name and the builder's
        /// comments.
        /// </summary>
        protected override TSqlIndexUsingClause BuildImpl()
        {
            if (Origin != null)
                return Origin.Copy(xml, index, name.GetValue(), @for, value, path, property, CopyTrackerToken);

            try
            {
                return TSqlEmit.Instance.IndexUsingClause(
                        name.GetValue(), xml, index, @for, value, path, property, this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                // Converts an ArgumentNullException from node creation into the builder's
                // missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
