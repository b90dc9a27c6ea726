/*
 * Represents a trigger "on" clause made of an On keyword, an optional Pluggable keyword and a
 * Database keyword. It derives directly from SqlBaseTriggerOnClause. Only On and Database are
 * checked for null, because Pluggable is an Option that may be empty. GetSlot, the serializer and
 * Replace share the slot order On, Pluggable, Database, and Pluggable goes through Option's own
 * Fill, Serialize and Read. The Builder models Pluggable as a nullable bool, and Copy turns that
 * back into a present or empty keyword.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Ora.Sql.Ast
{
    public class OraTriggerOnPluggableDatabase : 
		global::Miberia.AnsiSql.AST.SqlBaseTriggerOnClause, 
		IOraAst
	{
				
		
		
		/// <summary>
		/// Empty when the clause has no PLUGGABLE keyword; slot 1 in GetSlot.
		/// </summary>
		public readonly Option<OraKeyword> Pluggable;
		

		public readonly SqlKeyword Database;
		

		const string nodeName = "TriggerOnPluggableDatabase";
		public const string NodeName = nodeName;
		
		private static readonly Nil initToken = OraLanguageServices.InitToken;
        
        /// <summary>
        /// Validates on and database only; pluggable may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
    internal OraTriggerOnPluggableDatabase(global::Miberia.AnsiSql.AST.SqlKeyword on, Option<OraKeyword> pluggable, global::Miberia.AnsiSql.AST.SqlKeyword database) : this(MemberValidation(on, database) ? on : null, pluggable, database, default(int)) { }
        [ExcludeFromCodeCoverage]

        static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword on, global::Miberia.AnsiSql.AST.SqlKeyword database)
        {
            // Reports only the first null member found, with On checked before Database.
            var paramName = on == null ? "On" : database == null ? "Database" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraTriggerOnPluggableDatabase must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The __filler parameter only sets this signature apart from the internal one, and this
        /// constructor skips validation. The base receives only on, and this class stores the other
        /// two members.
        /// </summary>
        [ExcludeFromCodeCoverage]

        protected OraTriggerOnPluggableDatabase(global::Miberia.AnsiSql.AST.SqlKeyword on, Option<OraKeyword> pluggable, global::Miberia.AnsiSql.AST.SqlKeyword database, int __filler) : base(on, default(int))
		{
			var token = initToken;
			this.Pluggable = pluggable;
this.Database = database;
		}
		
		
      


        
        [ExcludeFromCodeCoverage]
        internal OraTriggerOnPluggableDatabase(global::Miberia.AnsiSql.AST.SqlKeyword on, Option<OraKeyword> pluggable, global::Miberia.AnsiSql.AST.SqlKeyword database, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(on, database) ? on : null, pluggable, database) { }
        [ExcludeFromCodeCoverage]

        protected OraTriggerOnPluggableDatabase(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword on, Option<OraKeyword> pluggable, global::Miberia.AnsiSql.AST.SqlKeyword database) : base(ref locationInfo, on)
		{
			var token = initToken;
			this.Pluggable = pluggable;
this.Database = database;
		}
        
        /// <summary>
        /// Error-path constructors leave Pluggable at its default and Database at null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTriggerOnPluggableDatabase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var token = initToken;
        }
		
        
        [ExcludeFromCodeCoverage]
        internal protected OraTriggerOnPluggableDatabase(Sequence<PlainAtom> text) : base(text)
        {
            var token = initToken;
        }
        
        /// <summary>
        /// Always builds an error node; NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected OraTriggerOnPluggableDatabase(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            var token = initToken;
        }
		
        [ExcludeFromCodeCoverage]
        protected OraTriggerOnPluggableDatabase(PlainAtom node) : base(node)
        {
            var token = initToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.TriggerOnPluggableDatabase; }
        }

        /// <summary>
        /// Slot 1 is filled by the Option itself, so the slot reflects whether the keyword is
        /// present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
            case 0: return slot.Fill(this.On);
            case 1: return this.Pluggable.Fill(ref slot);
            case 2: return slot.Fill(this.Database);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }
        
        
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<OraTriggerOnPluggableDatabase, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTriggerOnPluggableDatabase, Builder>
        {
            protected override OraTriggerOnPluggableDatabase CreateErrorNode(ref LocationInfo location)
            {
                return new OraTriggerOnPluggableDatabase(ref location);
            }
            
            protected override OraTriggerOnPluggableDatabase CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTriggerOnPluggableDatabase(text);
            }
        
            public override Builder CreateBuilder(OraTriggerOnPluggableDatabase node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTriggerOnPluggableDatabase>
        {
            override public long Key
            {
                 get { return uniqueKey; }
            }
            /// <summary>
            /// Write order must match CreateObject: On, then the Option's own encoding of
            /// Pluggable, then Database.
            /// </summary>
            protected override void WriteChildren(OraTriggerOnPluggableDatabase node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.On);
node.Pluggable.Serialize(ctx);
ctx.Write(node.Database);
			}
            protected override OraTriggerOnPluggableDatabase CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				var on = (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read();
// Option<OraKeyword>.Read pairs with Pluggable.Serialize in WriteChildren.
var pluggable = Option<OraKeyword>.Read(ctx);
var database = (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read();
return new OraTriggerOnPluggableDatabase(on, pluggable, database, default(int));
            }
        }
        

		private const long uniqueKey = 639276723778989124L;

		/// <summary>
		/// A null pluggable keeps the current keyword, so this is a plain tracked copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Miberia.AnsiSql.AST.SqlBaseTriggerOnClause CopyBaseTriggerOnClause(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(default(System.Boolean?), trackerTokenSource);
		}

		/// <summary>
		/// The three-way pluggable argument works as follows: null keeps this.Pluggable, true sets
		/// Keyword.Pluggable, and false sets Option.Empty. On and Database are always carried over
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraTriggerOnPluggableDatabase Copy(System.Boolean? pluggable = default(System.Boolean?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateTriggerOnPluggableDatabase(this.On, pluggable == null ? this.Pluggable : pluggable.Value ? Keyword.Pluggable : Option.Empty, this.Database);
			base.TrackCopy(result, trackerTokenSource);
			
			return result;
		}

		/// <summary>
		/// Each child, the Option included, goes through the replacer context in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateTriggerOnPluggableDatabase(ctx.Apply(this.On), ctx.Apply(this.Pluggable), ctx.Apply(this.Database));
		}

		[ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraTriggerOnPluggableDatabase>
		{
			/// <summary>
			/// Null means "keep the origin's keyword" when BuildImpl goes through Copy.
			/// </summary>
			private global::System.Boolean? pluggable;

			public Builder( OraTriggerOnPluggableDatabase origin = default(OraTriggerOnPluggableDatabase) )
				: base( origin )
			{				
				if ( origin != null )
				{
					// Only a present keyword seeds the field. Inside the branch HasValue is true,
					// so the field becomes true; an origin without the keyword leaves it null, not
					// false.
					if (origin.Pluggable.HasValue)
{
this.pluggable=origin.Pluggable.HasValue;
}
				}
			}		
							
			public override int TypeId
			{
				get { return OraConstants.TriggerOnPluggableDatabase; }
			}
			

			public global::System.Boolean? Pluggable 
			{ 
				get { return this.pluggable; }
				// Setting false removes the keyword from a copied origin; setting null keeps the
				// origin's choice.
				set { this.pluggable = value; base.SetModified(); }
			}
			
			
		
		
			
					
			/// <summary>
			/// With an origin, the nullable flag goes to Copy. Without one, OraEmit builds the node
			/// from the flag and comments, and an ArgumentNullException becomes the builder's
			/// missing-member exception.
			/// </summary>
			protected override OraTriggerOnPluggableDatabase BuildImpl()
			{
				if (base.Origin != null)
				{
					return this.Origin.Copy(this.pluggable, base.CopyTrackerToken);
				}
				else
				{
				try { return OraEmit.Instance.TriggerOnPluggableDatabase(this.pluggable, base.Comments); }
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
				}
			}
		}
    }

    
}
