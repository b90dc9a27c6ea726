/*
 * Represents a trigger "on" clause made of an On keyword, a nested table clause and a table or
 * view name, adding NestedTableClause to the inherited SqlTriggerOnNameClause members. The
 * internal constructors check that all three members are non-null and then pass them to protected
 * constructors. The protected constructors skip that check, and serialization uses them. Further
 * constructors build error nodes from a location, text or an atom. Slot order (On,
 * NestedTableClause, TableOrViewName) is shared by GetSlot, the serializer and Replace. Copy,
 * Replace and the Builder all produce new nodes through OraEmit rather than changing an existing
 * one.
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
    public class OraTriggerOnNestedTable : 
		global::Miberia.AnsiSql.AST.SqlTriggerOnNameClause, 
		IOraAst
	{
				
		
		/// <summary>
		/// Occupies slot 1 in GetSlot, between the inherited On (slot 0) and TableOrViewName (slot
		/// 2).
		/// </summary>
		[AfterAttribute("On")]
		public readonly OraNestedTableOfClause NestedTableClause;
		

		const string nodeName = "TriggerOnNestedTable";
		public const string NodeName = nodeName;
		
		/// <summary>
		/// Static copy of OraLanguageServices.InitToken; every constructor reads it into a local.
		/// </summary>
		private static readonly Nil initToken = OraLanguageServices.InitToken;
        
        /// <summary>
        /// Checking entry point: MemberValidation runs inside the this(...) argument list, so a
        /// null member throws before any base constructor runs. The ternary always passes on
        /// through, because validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
    internal OraTriggerOnNestedTable(global::Miberia.AnsiSql.AST.SqlKeyword on, OraNestedTableOfClause nestedTableClause, global::Miberia.AnsiSql.AST.SqlName tableOrViewName) : this(MemberValidation(on, nestedTableClause, tableOrViewName) ? on : null, nestedTableClause, tableOrViewName, default(int)) { }
        [ExcludeFromCodeCoverage]

        static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword on, OraNestedTableOfClause nestedTableClause, global::Miberia.AnsiSql.AST.SqlName tableOrViewName)
        {
            // Checks members in slot order and reports only the first null one; for example, with
            // on set and nestedTableClause null, paramName becomes "NestedTableClause" even if
            // tableOrViewName is also null.
            var paramName = on == null ? "On" : nestedTableClause == null ? "NestedTableClause" : tableOrViewName == null ? "TableOrViewName" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraTriggerOnNestedTable must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused int __filler only gives this constructor a signature distinct from the
        /// internal one. It does no null checks, which lets CreateObject rebuild a node from
        /// whatever the stream holds.
        /// </summary>
        [ExcludeFromCodeCoverage]

        protected OraTriggerOnNestedTable(global::Miberia.AnsiSql.AST.SqlKeyword on, OraNestedTableOfClause nestedTableClause, global::Miberia.AnsiSql.AST.SqlName tableOrViewName, int __filler) : base(on, tableOrViewName, default(int))
		{
			var token = initToken;
			this.NestedTableClause = nestedTableClause;
		}
		
		
      


        
        /// <summary>
        /// Same checking as the first internal constructor, but it forwards location info to the
        /// ref LocationInfo overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTriggerOnNestedTable(global::Miberia.AnsiSql.AST.SqlKeyword on, OraNestedTableOfClause nestedTableClause, global::Miberia.AnsiSql.AST.SqlName tableOrViewName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(on, nestedTableClause, tableOrViewName) ? on : null, nestedTableClause, tableOrViewName) { }
        [ExcludeFromCodeCoverage]

        protected OraTriggerOnNestedTable(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword on, OraNestedTableOfClause nestedTableClause, global::Miberia.AnsiSql.AST.SqlName tableOrViewName) : base(ref locationInfo, on, tableOrViewName)
		{
			var token = initToken;
			this.NestedTableClause = nestedTableClause;
		}
        
        /// <summary>
        /// Error-path constructors like this one leave NestedTableClause at null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTriggerOnNestedTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var token = initToken;
        }
		
        
        [ExcludeFromCodeCoverage]
        internal protected OraTriggerOnNestedTable(Sequence<PlainAtom> text) : base(text)
        {
            var token = initToken;
        }
        
        /// <summary>
        /// Always marks the node as an error; NodeFactory.CreateErrorNode(ref LocationInfo) uses
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected OraTriggerOnNestedTable(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            var token = initToken;
        }
		
        [ExcludeFromCodeCoverage]
        protected OraTriggerOnNestedTable(PlainAtom node) : base(node)
        {
            var token = initToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.TriggerOnNestedTable; }
        }

        /// <summary>
        /// Index 0..2 maps to On, NestedTableClause, TableOrViewName; any other index throws
        /// ArgumentException. Keep this order in step with SlotCount and the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
            case 0: return slot.Fill(this.On);
            case 1: return slot.Fill(this.NestedTableClause);
            case 2: return slot.Fill(this.TableOrViewName);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }
        
        
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<OraTriggerOnNestedTable, Builder> Factory
        {
            // The factory is created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTriggerOnNestedTable, Builder>
        {
            protected override OraTriggerOnNestedTable CreateErrorNode(ref LocationInfo location)
            {
                return new OraTriggerOnNestedTable(ref location);
            }
            
            protected override OraTriggerOnNestedTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTriggerOnNestedTable(text);
            }
        
            public override Builder CreateBuilder(OraTriggerOnNestedTable node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported as an ISerializerDelegate through System.ComponentModel.Composition, and
        /// identified by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTriggerOnNestedTable>
        {
            override public long Key
            {
                 get { return uniqueKey; }
            }
            protected override void WriteChildren(OraTriggerOnNestedTable node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
            	// Written in slot order, the order CreateObject reads them back.
            	ctx.Write<SqlKeyword>(node.On);
            	ctx.Write<OraNestedTableOfClause>(node.NestedTableClause);
            	ctx.Write<SqlName>(node.TableOrViewName);
            }

            /// <summary>
            /// Reads the three children in the order WriteChildren wrote them. It uses the __filler
            /// constructor, so a null child is not rejected here.
            /// </summary>
            protected override OraTriggerOnNestedTable CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				var on = (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read();
var nestedTableClause = (OraNestedTableOfClause)ctx.Read();
var tableOrViewName = (global::Miberia.AnsiSql.AST.SqlName)ctx.Read();
return new OraTriggerOnNestedTable(on, nestedTableClause, tableOrViewName, default(int));
            }
        }
        

		/// <summary>
		/// Key the Serializer reports for this node type.
		/// </summary>
		private const long uniqueKey = 639276723778986799L;

		/// <summary>
		/// Passes null for both members, so Copy keeps every current child and only records the
		/// copy against the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Miberia.AnsiSql.AST.SqlBaseTriggerOnClause CopyBaseTriggerOnClause(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(default(OraNestedTableOfClause), default(Miberia.AnsiSql.AST.SqlName), trackerTokenSource);
		}

		/// <summary>
		/// A null argument means "keep this node's value"; On is always carried over. For example,
		/// Copy(tableOrViewName: n) gives a node with the same On and NestedTableClause and name n.
		/// TrackCopy then links the result to the tracker token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraTriggerOnNestedTable Copy(OraNestedTableOfClause nestedTableClause = default(OraNestedTableOfClause), Miberia.AnsiSql.AST.SqlName tableOrViewName = default(Miberia.AnsiSql.AST.SqlName), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateTriggerOnNestedTable(this.On, nestedTableClause ?? this.NestedTableClause, tableOrViewName ?? this.TableOrViewName);
			base.TrackCopy(result, trackerTokenSource);
			
			return result;
		}

		/// <summary>
		/// Runs each child through the replacer context in slot order and builds a fresh node from
		/// the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateTriggerOnNestedTable(ctx.Apply(this.On), ctx.Apply(this.NestedTableClause), ctx.Apply(this.TableOrViewName));
		}

		[ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}

		/// <summary>
		/// Mutable staging area for a node. When an origin is given, its members seed the builder
		/// and BuildImpl copies the origin.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraTriggerOnNestedTable>
		{
			private BaseBuilder.Member<OraNestedTableOfClause> nestedTableClause;
			private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> tableOrViewName;

			public Builder( OraTriggerOnNestedTable origin = default(OraTriggerOnNestedTable) )
				: base( origin )
			{				
				if ( origin != null )
				{
					this.nestedTableClause.Value = origin.NestedTableClause;
this.tableOrViewName.Value = origin.TableOrViewName;
				}
			}		
							
			public override int TypeId
			{
				get { return OraConstants.TriggerOnNestedTable; }
			}
			
			/// <summary>
			/// Returns a proxy bound by reference to the builder's nestedTableClause member, so
			/// writes through it land in this builder.
			/// </summary>
			public MemberProxy<OraNestedTableOfClause> GetNestedTableClauseSlot() 
{
return CreateMemberProxy(this, (Builder builder) => ref builder.nestedTableClause);
}

public OraNestedTableOfClause NestedTableClause
{
    get { return this.nestedTableClause.Value; }
    // Null is rejected here; passing this to SetValue ties the change to this builder.
    set { this.nestedTableClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NestedTableClause value can't be null."), this); }
}

/// <summary>
/// Gets a child builder for the nested table clause from the given factory, backed by the
/// nestedTableClause member.
/// </summary>
public TBuilder GetNestedTableClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
    where TNode : OraNestedTableOfClause
    where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
{
    return base.GetBuilder(factory, ref this.nestedTableClause);
}

/// <summary>
/// Stores a child builder in place of a plain value.
/// </summary>
public void SetNestedTableClauseBuilder<TNode>(IAstBuilder<TNode> builder)
    where TNode : OraNestedTableOfClause
{
    this.nestedTableClause.SetBuilder(builder, this);
}

/// <summary>
/// Proxy by reference to the tableOrViewName member, as for the nested table clause.
/// </summary>
public MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetTableOrViewNameSlot() 
{
return CreateMemberProxy(this, (Builder builder) => ref builder.tableOrViewName);
}

public global::Miberia.AnsiSql.AST.SqlName TableOrViewName
{
    get { return this.tableOrViewName.Value; }
    // Null is rejected, as for NestedTableClause.
    set { this.tableOrViewName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableOrViewName value can't be null."), this); }
}

public TBuilder GetTableOrViewNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
    where TNode : global::Miberia.AnsiSql.AST.SqlName
    where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
{
    return base.GetBuilder(factory, ref this.tableOrViewName);
}

public void SetTableOrViewNameBuilder<TNode>(IAstBuilder<TNode> builder)
    where TNode : global::Miberia.AnsiSql.AST.SqlName
{
    this.tableOrViewName.SetBuilder(builder, this);
}


		
			
			
			
			
					
			/// <summary>
			/// With an origin, Copy replaces only the members that GetValue returns non-null and
			/// keeps the origin's On. Without one, OraEmit builds the node with the builder's
			/// comments, and an ArgumentNullException from a missing member becomes the builder's
			/// missing-member exception.
			/// </summary>
			protected override OraTriggerOnNestedTable BuildImpl()
			{
				if (base.Origin != null)
				{
					return this.Origin.Copy(this.nestedTableClause.GetValue(), this.tableOrViewName.GetValue(), base.CopyTrackerToken);
				}
				else
				{
				try { return OraEmit.Instance.TriggerOnNestedTable(this.nestedTableClause.GetValue(), this.tableOrViewName.GetValue(), base.Comments); }
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
				}
			}
		}
    }

    
}
