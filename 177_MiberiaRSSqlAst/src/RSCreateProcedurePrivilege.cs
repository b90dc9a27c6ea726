/*
 * Represents a syntax tree node made of four SQL keyword children, stored as Create, Or, REPLACE
 * and Procedure in that order. The validating constructors require all four to be non-null and
 * report the first missing one by name. Unchecked constructors serve deserialization, and error
 * constructors build nodes with empty fields. The same four-part order runs through GetSlot, Copy,
 * Replace and the nested Serializer, so a change to the members has to be made in every one of
 * them together.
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
    /// Slots run 0 to 3 in declaration order: Create, Or, REPLACE, Procedure. Error nodes leave all
    /// four null.
    /// </summary>
    public class RSCreateProcedurePrivilege : RSCompound, Miberia.AnsiSql.AST.ISqlObjectPrivileges, Miberia.AnsiSql.AST.ISqlCompound, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, Miberia.AnsiSql.AST.ISql
    {
        /// <summary>
        /// All four children are plain SQL keywords, so a node is invalid if any one of them is
        /// missing.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Create;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Or;
        public readonly Miberia.AnsiSql.AST.SqlKeyword REPLACE;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Procedure;
        public const string NodeName = "CreateProcedurePrivilege";
     	#region Ctors
        /// <summary>
        /// MemberValidation is evaluated while the arguments for the chained constructor are built,
        /// so a null keyword throws before anything is assigned. The conditional always forwards
        /// create, because the check returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSCreateProcedurePrivilege(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword or, Miberia.AnsiSql.AST.SqlKeyword rEPLACE, Miberia.AnsiSql.AST.SqlKeyword procedure) : this(MemberValidation(create, or, rEPLACE, procedure) ? create : null, or, rEPLACE, procedure, 0)
        {
        }

        /// <summary>
        /// The chain tests Create, Or, REPLACE and Procedure in that order and stops at the first
        /// null. For example, with create and or set but rEPLACE null, the exception names
        /// "REPLACE" even if procedure is also null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword or, Miberia.AnsiSql.AST.SqlKeyword rEPLACE, Miberia.AnsiSql.AST.SqlKeyword procedure)
        {
            string argName =
                create == null? "Create" :
                or == null? "Or" :
                rEPLACE == null? "REPLACE" :
                procedure == null? "Procedure" :
                null;

            if (argName != null)
            {
                throw new System.ArgumentNullException(argName, "RSCreateProcedurePrivilege must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked constructor used by Serializer.CreateObject. The trailing int exists only to
        /// separate it from the validating overload with the same four keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCreateProcedurePrivilege(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword or, Miberia.AnsiSql.AST.SqlKeyword rEPLACE, Miberia.AnsiSql.AST.SqlKeyword procedure, int __filler) :
            base(0)
        {
            this.Create = create;
            this.Or = or;
            this.REPLACE = rEPLACE;
            this.Procedure = procedure;
        }
    		/// <summary>
    		/// Same validation as the four-keyword constructor, plus the source location.
    		/// </summary>
    		[ExcludeFromCodeCoverage]
    	
        internal RSCreateProcedurePrivilege(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword or, Miberia.AnsiSql.AST.SqlKeyword rEPLACE, Miberia.AnsiSql.AST.SqlKeyword procedure, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(create, or, rEPLACE, procedure) ? create : null, or, rEPLACE, procedure)
        {
        }

        /// <summary>
        /// Passes isError false to the base for a well-formed node at the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
    		
        protected RSCreateProcedurePrivilege(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword or, Miberia.AnsiSql.AST.SqlKeyword rEPLACE, Miberia.AnsiSql.AST.SqlKeyword procedure)
            : base(ref locationInfo, false)
        {
            this.Create = create;
            this.Or = or;
            this.REPLACE = rEPLACE;
            this.Procedure = procedure;
        }
        
        /// <summary>
        /// The caller chooses the error flag; all four children remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSCreateProcedurePrivilege(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
    	/// <summary>
    	/// Error node from raw text with no children set; NodeFactory calls it.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	
    	protected internal RSCreateProcedurePrivilege(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
            base(text)
        {
        }
    	/// <summary>
    	/// Error node at a location with isError true, used by NodeFactory.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
        protected internal RSCreateProcedurePrivilege(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
        }
    	
    	[ExcludeFromCodeCoverage]
        protected RSCreateProcedurePrivilege(PlainAtom node) 
            : base(node)
        {
        }
        #endregion
    		
        /// <summary>
        /// Shared with Builder.TypeId, so a node and its builder report the same type code.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.CreateProcedurePrivilege; }
        }
        
        /// <summary>
        /// Each index from 0 to 3 returns its matching keyword. An index of 4 or more, or a
        /// negative one, throws ArgumentException.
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
                return slot.Fill(this.Or);
            }
            if (index == 2)
            {
                return slot.Fill(this.REPLACE);
            }
            if (index == 3)
            {
                return slot.Fill(this.Procedure);
            }
            throw new ArgumentException("Index out of bounds");
        }
    
        /// <summary>
        /// Must equal the four indexes GetSlot answers for.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }
        
        /// <summary>
        /// Assigned on the first read of Factory and reused on later reads.
        /// </summary>
        private static RSCreateProcedurePrivilege.NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<RSCreateProcedurePrivilege, RSCreateProcedurePrivilege.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
    	
    	/// <summary>
    	/// Passes all four current children to RSEmit in slot order, then ties the new node to this
    	/// one through TrackCopy.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	public RSCreateProcedurePrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    	{
            var copy = RSEmit.Instance.CreateCreateProcedurePrivilege(this.Create, this.Or, this.REPLACE, this.Procedure);		
            this.TrackCopy(copy, trackerTokenSource);
    		return copy;
    	}

    	/// <summary>
    	/// Each child goes through the replacer context in slot order, and the four results build a
    	/// new node. This instance is not changed.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected override Compound Replace(ReplacerContext ctx)
    	{
    		return RSEmit.Instance.CreateCreateProcedurePrivilege(ctx.Apply(this.Create), ctx.Apply(this.Or), ctx.Apply(this.REPLACE), ctx.Apply(this.Procedure));
    	}
    			
        /// <summary>
        /// Creates error nodes from a location or raw text, and builders seeded with an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSCreateProcedurePrivilege, RSCreateProcedurePrivilege.Builder>
        {
            protected override RSCreateProcedurePrivilege CreateErrorNode(ref LocationInfo location)
            {
                return new RSCreateProcedurePrivilege(ref location); 
            }
    		
            protected override RSCreateProcedurePrivilege CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSCreateProcedurePrivilege(text);
            }      
            
            public override RSCreateProcedurePrivilege.Builder CreateBuilder(RSCreateProcedurePrivilege node)
            {
                return new RSCreateProcedurePrivilege.Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through MEF as a serializer delegate, so the serialization layer finds it by
        /// composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ZenletiaSerialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSCreateProcedurePrivilege>
        {
            public override long Key { get { return uniqueKey; } }
            
            /// <summary>
            /// Writes the four children in slot order. CreateObject reads them back by position, so
            /// swapping any two writes would swap the restored keywords.
            /// </summary>
            protected override void WriteChildren(RSCreateProcedurePrivilege node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Or);
                ctx.Write(node.REPLACE);
                ctx.Write(node.Procedure);
            }                
            /// <summary>
            /// Each Read is cast to SqlKeyword in turn and passed to the unchecked constructor, so
            /// null children are not rejected here.
            /// </summary>
            protected override RSCreateProcedurePrivilege CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new RSCreateProcedurePrivilege((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returned by the Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723832894100L;
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSCreateProcedurePrivilege>
        {
            public Builder(RSCreateProcedurePrivilege origin = null) : base (origin)
            {
            }
            
    		public override int TypeId
    		{
    			get { return RSConstants.CreateProcedurePrivilege; }
    		}
    				
            /// <summary>
            /// An origin node is returned as a tracked Copy. Otherwise the builder's Comments go to
            /// RSEmit, and an ArgumentNullException raised there is rethrown as the exception built
            /// by GetMissingMemberException.
            /// </summary>
            protected override RSCreateProcedurePrivilege BuildImpl()
            {
                if(Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return RSEmit.Instance.CreateProcedurePrivilege(this.Comments);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }}
