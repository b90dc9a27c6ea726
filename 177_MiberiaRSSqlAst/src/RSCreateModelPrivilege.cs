/*
 * Represents a syntax tree node with two keyword children: a SQL keyword stored as Create and an
 * RS keyword stored as Model. Besides the shared SQL and AST interfaces, the class also implements
 * IRSForPrivilege and IRSCompound. Validating constructors run MemberValidation before setting
 * fields, while the protected constructors serve deserialization and error recovery without
 * checks. Children are exposed by slot index, rebuilt through RSEmit.Instance in Copy and Replace,
 * and serialized in slot order by the nested Serializer.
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
namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Children have fixed positions: Create is slot 0 and Model is slot 1. Error nodes keep both
    /// fields null.
    /// </summary>
    public class RSCreateModelPrivilege : RSCompound, Miberia.AnsiSql.AST.ISqlObjectPrivileges, Miberia.AnsiSql.AST.ISqlCompound, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, Miberia.AnsiSql.AST.ISql, IRSForPrivilege, IRSCompound
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Create;
        /// <summary>
        /// The second child is typed as RSKeyword, not as a SQL or Pg keyword.
        /// </summary>
        public readonly RSKeyword Model;
        public const string NodeName = "CreateModelPrivilege";
     	#region Ctors
        /// <summary>
        /// The validation call sits in the chained constructor's argument list, so it throws before
        /// either field is assigned. The conditional always yields create, because a false result
        /// is never returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSCreateModelPrivilege(Miberia.AnsiSql.AST.SqlKeyword create, RSKeyword model) : this(MemberValidation(create, model) ? create : null, model, 0)
        {
        }

        /// <summary>
        /// Create is tested before Model, and only the first null is reported. With both null, the
        /// exception names "Create".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword create, RSKeyword model)
        {
            string argName =
                create == null? "Create" :
                model == null? "Model" :
                null;

            if (argName != null)
            {
                throw new System.ArgumentNullException(argName, "RSCreateModelPrivilege must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Skips validation and is called by Serializer.CreateObject. The int parameter only
        /// separates this overload from the validating two-keyword constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCreateModelPrivilege(Miberia.AnsiSql.AST.SqlKeyword create, RSKeyword model, int __filler) :
            base(0)
        {
            this.Create = create;
            this.Model = model;
        }
    		/// <summary>
    		/// Validates like the plain constructor and also keeps the location.
    		/// </summary>
    		[ExcludeFromCodeCoverage]
    	
        internal RSCreateModelPrivilege(Miberia.AnsiSql.AST.SqlKeyword create, RSKeyword model, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(create, model) ? create : null, model)
        {
        }

        /// <summary>
        /// Passes isError false to the base for a well-formed node at this location.
        /// </summary>
        [ExcludeFromCodeCoverage]
    		
        protected RSCreateModelPrivilege(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, RSKeyword model)
            : base(ref locationInfo, false)
        {
            this.Create = create;
            this.Model = model;
        }
        
        /// <summary>
        /// The error flag is up to the caller; no keyword children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCreateModelPrivilege(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
    	/// <summary>
    	/// Error node built from raw text, with both children left null; NodeFactory calls it.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	
    	protected internal RSCreateModelPrivilege(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
            base(text)
        {
        }
    	/// <summary>
    	/// Error node at a location with isError true, used by NodeFactory.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
        protected internal RSCreateModelPrivilege(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
        }
    	
    	[ExcludeFromCodeCoverage]
        protected RSCreateModelPrivilege(PlainAtom node) 
            : base(node)
        {
        }
        #endregion
    		
        /// <summary>
        /// Same constant as Builder.TypeId, so the node and its builder agree on the type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.CreateModelPrivilege; }
        }
        
        /// <summary>
        /// Index 0 gives Create and 1 gives Model. Every other index throws ArgumentException.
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
                return slot.Fill(this.Model);
            }
            throw new ArgumentException("Index out of bounds");
        }
    
        /// <summary>
        /// Has to stay equal to the count of indexes GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        
        /// <summary>
        /// Filled on the first read of Factory and returned on later reads.
        /// </summary>
        private static RSCreateModelPrivilege.NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<RSCreateModelPrivilege, RSCreateModelPrivilege.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
    	
    	/// <summary>
    	/// Rebuilds the node from its current children through RSEmit and records the link with
    	/// TrackCopy, using the token source if one is given.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	public RSCreateModelPrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    	{
            var copy = RSEmit.Instance.CreateCreateModelPrivilege(this.Create, this.Model);		
            this.TrackCopy(copy, trackerTokenSource);
    		return copy;
    	}

    	/// <summary>
    	/// Applies the replacer context to each child and returns a new node built from the
    	/// results. The fields here are readonly and are left untouched.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected override Compound Replace(ReplacerContext ctx)
    	{
    		return RSEmit.Instance.CreateCreateModelPrivilege(ctx.Apply(this.Create), ctx.Apply(this.Model));
    	}
    			
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSCreateModelPrivilege, RSCreateModelPrivilege.Builder>
        {
            protected override RSCreateModelPrivilege CreateErrorNode(ref LocationInfo location)
            {
                return new RSCreateModelPrivilege(ref location); 
            }
    		
            protected override RSCreateModelPrivilege CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSCreateModelPrivilege(text);
            }      
            
            public override RSCreateModelPrivilege.Builder CreateBuilder(RSCreateModelPrivilege node)
            {
                return new RSCreateModelPrivilege.Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through MEF as a serializer delegate, so it is found by composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ZenletiaSerialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSCreateModelPrivilege>
        {
            public override long Key { get { return uniqueKey; } }
            
            /// <summary>
            /// Writes Create, then Model; CreateObject must read them back in that same order.
            /// </summary>
            protected override void WriteChildren(RSCreateModelPrivilege node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Model);
            }                
            /// <summary>
            /// Goes through the unchecked constructor, so null children in the stream raise no
            /// exception here.
            /// </summary>
            protected override RSCreateModelPrivilege CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new RSCreateModelPrivilege((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (RSKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returned by the Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723832891849L;
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSCreateModelPrivilege>
        {
            public Builder(RSCreateModelPrivilege origin = null) : base (origin)
            {
            }
            
    		public override int TypeId
    		{
    			get { return RSConstants.CreateModelPrivilege; }
    		}
    				
            /// <summary>
            /// An origin node is copied with the builder's tracker token. Without one, the
            /// builder's Comments go to RSEmit, and an ArgumentNullException from that call is
            /// turned into the exception from GetMissingMemberException.
            /// </summary>
            protected override RSCreateModelPrivilege BuildImpl()
            {
                if(Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return RSEmit.Instance.CreateModelPrivilege(this.Comments);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }}
