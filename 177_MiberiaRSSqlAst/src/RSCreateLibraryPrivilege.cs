/*
 * Represents a syntax tree node that holds two keyword children: a SQL keyword stored as Create,
 * followed by a Pg keyword stored as Library. Validating constructors reject null children.
 * Protected constructors build either unchecked nodes for deserialization or error nodes with
 * empty fields. GetSlot and SlotCount expose the children by position, and Copy, Replace and
 * Builder rebuild nodes through RSEmit.Instance. The nested Serializer writes and reads the two
 * children in slot order. NodeFactory hands out error nodes and builders.
 */
using SC = System.Console;
using ZenletiaAST = Zenletia.Common.AST;
using ZenletiaSerialization = Zenletia.Common.Serialization;
using ZenletiaTools = Zenletia.Common.Tools;
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Children have fixed positions: Create is slot 0 and Library is slot 1. Error-node
    /// constructors leave both fields null.
    /// </summary>
    public class RSCreateLibraryPrivilege : RSCompound, Miberia.AnsiSql.AST.ISqlObjectPrivileges, Miberia.AnsiSql.AST.ISqlCompound, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, Miberia.AnsiSql.AST.ISql
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Create;
        /// <summary>
        /// Unlike Create, this child is typed as a Pg keyword rather than a plain SQL keyword.
        /// </summary>
        public readonly Miberia.Pg.Sql.Ast.PgKeyword Library;
        public const string NodeName = "CreateLibraryPrivilege";
     	#region Ctors
        /// <summary>
        /// MemberValidation runs inside the chained constructor's arguments, so a null child throws
        /// before any field is set. Because it either returns true or throws, the conditional
        /// always passes create through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSCreateLibraryPrivilege(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.Pg.Sql.Ast.PgKeyword library) : this(MemberValidation(create, library) ? create : null, library, 0)
        {
        }

        /// <summary>
        /// Checks Create before Library and names only the first null it finds. For example, a
        /// non-null create with a null library throws ArgumentNullException with parameter name
        /// "Library".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.Pg.Sql.Ast.PgKeyword library)
        {
            string argName =
                create == null? "Create" :
                library == null? "Library" :
                null;

            if (argName != null)
            {
                throw new System.ArgumentNullException(argName, "RSCreateLibraryPrivilege must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Performs no null check; Serializer.CreateObject uses it. The int argument exists only to
        /// tell this overload apart from the validating one with the same keyword parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCreateLibraryPrivilege(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.Pg.Sql.Ast.PgKeyword library, int __filler) :
            base(0)
        {
            this.Create = create;
            this.Library = library;
        }
    		/// <summary>
    		/// Same validation as the two-keyword constructor, but records the node's source
    		/// location.
    		/// </summary>
    		[ExcludeFromCodeCoverage]
    	
        internal RSCreateLibraryPrivilege(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.Pg.Sql.Ast.PgKeyword library, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(create, library) ? create : null, library)
        {
        }

        /// <summary>
        /// Passes isError false to the base, so the node at this location counts as well formed.
        /// </summary>
        [ExcludeFromCodeCoverage]
    		
        protected RSCreateLibraryPrivilege(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, Miberia.Pg.Sql.Ast.PgKeyword library)
            : base(ref locationInfo, false)
        {
            this.Create = create;
            this.Library = library;
        }
        
        /// <summary>
        /// The caller chooses the error flag; both keyword fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCreateLibraryPrivilege(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
    	/// <summary>
    	/// Builds an error node from raw text with no keyword children set; NodeFactory calls it.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	
    	protected internal RSCreateLibraryPrivilege(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
            base(text)
        {
        }
    	/// <summary>
    	/// Builds an error node at a location (isError true); NodeFactory calls it.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
        protected internal RSCreateLibraryPrivilege(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
        }
    	
    	[ExcludeFromCodeCoverage]
        protected RSCreateLibraryPrivilege(PlainAtom node) 
            : base(node)
        {
        }
        #endregion
    		
        /// <summary>
        /// Type code shared with Builder.TypeId, so built nodes and this node report the same type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.CreateLibraryPrivilege; }
        }
        
        /// <summary>
        /// Maps index 0 to Create and 1 to Library. Any other index throws, so valid indexes run
        /// from 0 to SlotCount minus one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Create);
            }
            if (index == 1)
            {
                return slot.Fill(this.Library);
            }
            throw new ArgumentException("Index out of bounds");
        }
    
        /// <summary>
        /// Has to match the number of indexes GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static RSCreateLibraryPrivilege.NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<RSCreateLibraryPrivilege, RSCreateLibraryPrivilege.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
    	
    	/// <summary>
    	/// Builds a new node from the current child references through RSEmit, then links it to
    	/// this node with TrackCopy using the optional token source.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	public RSCreateLibraryPrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    	{
            var copy = RSEmit.Instance.CreateCreateLibraryPrivilege(this.Create, this.Library);		
            this.TrackCopy(copy, trackerTokenSource);
    		return copy;
    	}

    	/// <summary>
    	/// Runs each child through the replacer context and builds a fresh node from the results.
    	/// This node stays as it is, since its fields are readonly.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected override Compound Replace(ReplacerContext ctx)
    	{
    		return RSEmit.Instance.CreateCreateLibraryPrivilege(ctx.Apply(this.Create), ctx.Apply(this.Library));
    	}
    			
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSCreateLibraryPrivilege, RSCreateLibraryPrivilege.Builder>
        {
            protected override RSCreateLibraryPrivilege CreateErrorNode(ref LocationInfo location)
            {
                return new RSCreateLibraryPrivilege(ref location); 
            }
    		
            protected override RSCreateLibraryPrivilege CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSCreateLibraryPrivilege(text);
            }      
            
            public override RSCreateLibraryPrivilege.Builder CreateBuilder(RSCreateLibraryPrivilege node)
            {
                return new RSCreateLibraryPrivilege.Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through MEF as a serializer delegate, so it is found by composition rather than
        /// by a direct call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ZenletiaSerialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSCreateLibraryPrivilege>
        {
            public override long Key { get { return uniqueKey; } }
            
            /// <summary>
            /// The write order must match the read order in CreateObject: Create first, then
            /// Library.
            /// </summary>
            protected override void WriteChildren(RSCreateLibraryPrivilege node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Library);
            }                
            /// <summary>
            /// Uses the unchecked constructor, so null children read from the stream are accepted
            /// as they are.
            /// </summary>
            protected override RSCreateLibraryPrivilege CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new RSCreateLibraryPrivilege((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.Pg.Sql.Ast.PgKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Value the Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 639276723832889751L;
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSCreateLibraryPrivilege>
        {
            public Builder(RSCreateLibraryPrivilege origin = null) : base (origin)
            {
            }
            
    		public override int TypeId
    		{
    			get { return RSConstants.CreateLibraryPrivilege; }
    		}
    				
            /// <summary>
            /// With an origin node, the build is a tracked Copy of it. Otherwise the builder's
            /// Comments go to RSEmit, and an ArgumentNullException from that call is rethrown as
            /// the exception GetMissingMemberException produces.
            /// </summary>
            protected override RSCreateLibraryPrivilege BuildImpl()
            {
                if(Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return RSEmit.Instance.CreateLibraryPrivilege(this.Comments);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }}
