/*
 * Holds the drop form of an ALTER VIEW ALTER COLUMN set-or-drop part as an immutable node whose
 * single child is a drop-column-default clause. The validating constructors reject a null clause,
 * while the serializer's __filler constructor and the error constructors skip that check. The one
 * child appears as slot 0 in tree walks and is the only value the serializer writes and reads.
 * Copy, Replace and the nested Builder all produce new nodes through PgEmit.Instance. Unlike Copy
 * on the PgAlterViewAlterColumn node, Copy here also copies the child clause instead of passing
 * the same instance on.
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
    public class PgAlterViewAlterColumnDrop: PgAlterViewAlterColumnSetOrDrop 
    {
	    public const string NodeName = "AlterViewAlterColumnDrop";
	    /// <summary>
	    /// Read only through Serializer.Key below.
	    /// </summary>
	    private const long uniqueKey = 639276723731525827L;

	    /// <summary>
	    /// Constructs the AST instance for the PgAlterViewAlterColumnDrop node.
	    /// This constructor performs some sanity check to ensure that the AST 
	    /// isn't broken from the very first moment.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    internal PgAlterViewAlterColumnDrop(Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause @dropDefault)
	    : this(MemberValidation(@dropDefault) ? @dropDefault : default(Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause), __filler: 0)
	    {
	    }

	    [ExcludeFromCodeCoverage]
	    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause @dropDefault)
	    {
	        string propName;
            propName = null == @dropDefault ? "DropDefault" :
                       null;
            if (null != propName) {
	            throw new System.ArgumentNullException(propName, "PgAlterViewAlterColumnDrop must not contain null members.");
	        }
	        return true;
	    }

	    /// <summary>
	    /// Unvalidated overload, picked by the extra __filler argument that separates it from the
	    /// validating one-argument constructor. The serializer's CreateObject calls it.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected PgAlterViewAlterColumnDrop(Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause @dropDefault, int __filler)
	    : base(0)
	    {
		    this.DropDefault = @dropDefault;
	    }

	    /// <summary>
	    /// Main constructor for the node. This constructor is invoked from the 
	    /// Factory instance in order to create a new node and ensure some sanity.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    internal PgAlterViewAlterColumnDrop(Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause @dropDefault, ref Zenletia.Common.AST.LocationInfo @locationInfo)
	    : this(ref locationInfo, MemberValidation(@dropDefault) ? @dropDefault : default(Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause))
	    {
	    }

	    /// <summary>
	    /// Constructor used mainly to create "modified" copies of the node.
	    /// Note that, this constructor is being used for trusted new code, so
	    /// no further member validation is being performed at this point.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected PgAlterViewAlterColumnDrop(ref Zenletia.Common.AST.LocationInfo @locationInfo, Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause @dropDefault)
	    : base(ref locationInfo, false)
	    {
		    this.DropDefault = @dropDefault;
	    }

	    #region Error Constructors.
	    /// <summary>
	    /// The error constructors leave DropDefault unassigned. The location-only overload below
	    /// passes true to the base, and NodeFactory.CreateErrorNode(ref location) calls it.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected PgAlterViewAlterColumnDrop(ref Zenletia.Common.AST.LocationInfo @locationInfo, bool isError)
	    : base(ref locationInfo, isError)
	    {
	    }

	    /// <summary>
	    /// NodeFactory.CreateErrorNode(text) calls this to wrap unparsed text.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected internal PgAlterViewAlterColumnDrop(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> @text)
	    : base(text)
	    {
	        
	    }

	    [ExcludeFromCodeCoverage]
	    protected internal PgAlterViewAlterColumnDrop(ref Zenletia.Common.AST.LocationInfo @locationInfo)
	    : base(ref locationInfo, true)
	    {
	        
	    }

	    [ExcludeFromCodeCoverage]
	    protected PgAlterViewAlterColumnDrop(Zenletia.Common.AST.PlainAtom @node)
	    : base(node)
	    {
	    }
	    #endregion

	    /// <summary>
	    /// Same constant that Builder.TypeId returns.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override int AstType { get { return PgConstants.AlterViewAlterColumnDrop; } }
	    public readonly Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause DropDefault;

	    /// <summary>
	    /// Slot 0 is the only valid index, and any other index throws ArgumentException. This
	    /// matches SlotCount of 1, and the two must change together.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) 
	    {
	        switch (index) 
	        {
		        case 0: return slot.Fill(this.DropDefault);
		        default: throw new System.ArgumentException("Index out of bounds");
	        }
	    }

	    [ExcludeFromCodeCoverage]
	    protected override int SlotCount { get { return 1; } }
	    /// <summary>
	    /// Created on the first read of Factory and reused afterwards.
	    /// </summary>
	    static NodeFactory factory;
	    [ExcludeFromCodeCoverage]
	    public static Zenletia.Common.AST.Factory<Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnDrop, PgAlterViewAlterColumnDrop.Builder> Factory 
	    {
	        get 
	        {
		        return factory ?? (factory = new NodeFactory());
	        }
	    }

	    /// <summary>
	    /// Supplies the error nodes and the Builder for this type to the shared Factory base.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    private class NodeFactory : Zenletia.Common.AST.Factory<Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnDrop, PgAlterViewAlterColumnDrop.Builder> 
	    {

	        protected override Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnDrop CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) 
	        {
	            return new PgAlterViewAlterColumnDrop(ref location);
	        }

	        protected override Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnDrop CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
	        {
	            return new PgAlterViewAlterColumnDrop(text);
	        }

	        public override PgAlterViewAlterColumnDrop.Builder CreateBuilder(Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnDrop node)
	        {
	            return new PgAlterViewAlterColumnDrop.Builder(node);
	        }
	    }
	    /// <summary>
	    /// Gets a copy of this node with the specified changes applied to it.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    public PgAlterViewAlterColumnDrop Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource @trackerTokenSource = null)
	    {
	        // Takes no member overrides, so the copy always has the same DropDefault content. The
	        // clause is passed through DropDefault.Copy with the same token source, and the new
	        // node gets that result rather than the original clause.
	        var copy = PgEmit.Instance.CreateAlterViewAlterColumnDrop(
	            @dropDefault: this.DropDefault.Copy(trackerTokenSource));
	        
	        // Passes the new node and the token source to TrackCopy before returning it.
	        this.TrackCopy(copy, trackerTokenSource);
	        return copy;
	    }

	    /// <summary>
	    /// Found through the MEF Export attribute as an ISerializerDelegate.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    [Export(typeof(ISerializerDelegate))]
	    internal class Serializer: 
	        Zenletia.Common.AST.Compound.CompoundSerializer<PgAlterViewAlterColumnDrop>
	    {
	        public override long Key { get { return uniqueKey; } }

	        protected override void WriteChildren(PgAlterViewAlterColumnDrop node, Zenletia.Common.Serialization.SerializerContext ctx)
	        {
	        
	            // DropDefault is the only child written, and CreateObject reads it back as the
	            // single value.
	            ctx.Write(node.DropDefault);
	        }

	        protected override PgAlterViewAlterColumnDrop CreateObject(SerializerContext ctx)
	        {
	       
	              // Goes through the __filler constructor, so MemberValidation is not run on the
	              // value read back.
	              return new PgAlterViewAlterColumnDrop(
	               (Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause)ctx.Read(), 0);
	        }
	    }
	    /// <summary>
	    /// Runs ctx.Apply on DropDefault and builds the result through PgEmit.Instance.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	    {
	        return PgEmit.Instance.CreateAlterViewAlterColumnDrop(
	            @dropDefault: ctx.Apply(this.DropDefault));
	    }
	    /// <summary>
	    /// AST Builder class used to construct new inmutable nodes
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    public class Builder : CompoundBuilder<Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnDrop>
	    {
		        /// <summary>
		        /// When seeded from a node, only the DropDefault value is copied into the member.
		        /// </summary>
		        public Builder(Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnDrop origin = default(Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnDrop)) : base (origin) 
		        {	            
		            if (null != origin) {
		                this.dropDefault.Value = origin.DropDefault;
		            }
		        }

		        public override int TypeId => PgConstants.AlterViewAlterColumnDrop;

	            /// <summary>
	            /// Holds either a value or a nested builder, and BuildImpl prefers the nested
	            /// builder's result.
	            /// </summary>
	            Member<Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause> dropDefault;
		        public Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause DropDefault 
		        { 
		            get 
		            {
			            return dropDefault.Value;
		            }
		            set 
		            {
			            // Rejects null, so this setter cannot clear DropDefault.
			            this.dropDefault.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "DropDefault value can't be null."), this);
		            }
		        }
		        
		        /// <summary>
		        /// Gets the builder for the Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause member.
		        /// </summary>
		        public TBuilder GetDropDefaultBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
		            where TNode : Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause
		            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
	            {
	                return this.GetBuilder(
	                   factory: factory,
	                   member: ref this.dropDefault);
	            }

	            /// <summary>
	            /// Sets the builder for the Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause member.
	            /// </summary>
	            public void SetDropDefaultBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) 
	                where TNode : Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause
	            {
	                // Installs a nested builder, which BuildImpl then uses in place of the stored
	                // value.
	                this.dropDefault.SetBuilder(builder, this);
	            }

	            /// <summary>
	            /// Obtains an object that represents a pointer, so that consumers may read to 
	            /// o write from the Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause slot of this builder.
	            /// </summary>
	            /// <returns>
	            /// A <see cref="Zenletia.Common.AST.MemberProxy"/> that represents the pointer to the slot.
	            /// </returns>
	            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause> GetDropDefaultSlot() 
	            {
	                // The accessor lambda returns the field by ref, so the proxy works on this
	                // builder's own dropDefault member.
	                return CreateMemberProxy(this,
	                    new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlAlterDropColumnDefaultClause, Miberia.Pg.Sql.Ast.PgAlterViewAlterColumnDrop.Builder>( (builder) => ref builder.dropDefault));
	            }
	        
	        /// <summary>
	        /// Builds a new instance of the PgAlterViewAlterColumnDrop node.
	        /// </summary>
	        protected override PgAlterViewAlterColumnDrop BuildImpl()
	        {
	        
	            // Always builds a fresh node through PgEmit and has no Origin branch. If a nested
	            // builder was set with SetDropDefaultBuilder, its Build() result is used;
	            // otherwise the stored value is used. An ArgumentNullException from the call is
	            // rethrown in the form GetMissingMemberException gives it.
	            try
	            {
	                return PgEmit.Instance.AlterViewAlterColumnDrop(
	                    dropDefault: this.dropDefault.Builder?.Build() ?? this.dropDefault.Value);
	            }
	            catch (System.ArgumentNullException missingMemberEx)
	            {
	                throw this.GetMissingMemberException(missingMemberEx);
	            }
	        }
	        
	    }
    }
}
