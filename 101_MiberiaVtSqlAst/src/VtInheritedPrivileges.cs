/*
 * Defines an immutable syntax-tree node that holds an include/exclude keyword, an optional schema
 * keyword and a privileges keyword. The internal constructors first check the two required members
 * for null, then chain to protected constructors that only assign fields. The serializer and the
 * error-node factory use those protected constructors directly. GetSlot exposes the three children
 * by index 0 to 2, and the serializer writes and reads them in that same fixed order. Changes
 * never touch the node itself: Copy or the nested Builder produces a new node through VtEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class VtInheritedPrivileges: VtCompound
    {
        /// <summary>
        /// Required: MemberValidation rejects null here when the node is built through either
        /// internal constructor.
        /// </summary>
        public readonly SqlIncludeExcludeKeyword IncludeExclude;
        /// <summary>
        /// Optional. Copy and Builder treat it as a bool? that switches the Schema keyword on or
        /// off, rather than taking a keyword.
        /// </summary>
        public readonly Option<SqlKeyword> Schema;
        /// <summary>
        /// Required like IncludeExclude. No Copy parameter or Builder property changes it, so every
        /// copy carries the origin's Privileges.
        /// </summary>
        public readonly SqlKeyword Privileges;
        
                
        public const string NodeName = "InheritedPrivileges";

        /// <summary>
        /// MemberValidation sits in the this(...) argument list, so it throws before any base
        /// constructor runs. It either throws or returns true, so the conditional always forwards
        /// includeExclude unchanged. The trailing 0 only selects the overload that skips
        /// validation.
        /// </summary>
        internal VtInheritedPrivileges
        (
            SqlIncludeExcludeKeyword includeExclude,
            Option<SqlKeyword> schema,
            SqlKeyword privileges
        )
        :this(MemberValidation( includeExclude, privileges ) ? includeExclude : null, schema, privileges, 0)
        {
        }

        /// <summary>
        /// Only the first null member is reported: with both null, the exception names
        /// IncludeExclude. Schema is not checked because an empty Option is a valid value.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(SqlIncludeExcludeKeyword includeExclude, SqlKeyword privileges)
        {    
            var memberName = 
                includeExclude == null ? "IncludeExclude" :
                privileges == null ? "Privileges" :
                null;

            if(memberName != null)
                throw new ArgumentNullException(memberName, "VtInheritedPrivileges must not contain null members.");

            return true;
        }

                
        /// <summary>
        /// Assigns fields without null checks. The serializer's CreateObject calls this overload
        /// directly, so deserialized nodes bypass MemberValidation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected VtInheritedPrivileges(
            SqlIncludeExcludeKeyword includeExclude,
            Option<SqlKeyword> schema,
            SqlKeyword privileges,
            int __filler
        ) :base(0)
        {
       		IncludeExclude=includeExclude;
       		Schema=schema;
       		Privileges=privileges;
        }        

        /// <summary>
        /// Same null check as the other internal constructor, but the node also keeps the given
        /// source location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal VtInheritedPrivileges(
            SqlIncludeExcludeKeyword includeExclude,
            Option<SqlKeyword> schema,
            SqlKeyword privileges,
            ref LocationInfo locationInfo
        )
        :this(ref locationInfo, MemberValidation( includeExclude, privileges) ? includeExclude : null, schema, privileges)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected VtInheritedPrivileges(
            ref LocationInfo locationInfo,
            SqlIncludeExcludeKeyword includeExclude,
            Option<SqlKeyword> schema,
            SqlKeyword privileges
        ) :base(ref locationInfo, false)
        {
       		IncludeExclude=includeExclude;
       		Schema=schema;
       		Privileges=privileges;
        }        
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected VtInheritedPrivileges(ref LocationInfo locationInfo, bool isError)
        :base(ref locationInfo, isError)
        {
        }

        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal VtInheritedPrivileges(Sequence<PlainAtom> text)
        :base(text)
        {    
       
        }

        /// <summary>
        /// Error constructor used by NodeFactory: it passes true as the base error flag and leaves
        /// all three member fields unassigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal VtInheritedPrivileges(ref LocationInfo locationInfo)
        :base(ref locationInfo, true)
        {    
       
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected VtInheritedPrivileges(PlainAtom node)
        :base(node)
        {
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType { get { return VtConstants.InheritedPrivileges;}}
        
        /// <summary>
        /// The slot order is 0 IncludeExclude, 1 Schema, 2 Privileges, and it must stay consistent
        /// with SlotCount. Any other index throws ArgumentException. The optional Schema fills its
        /// slot through the Option's own Fill, so an empty schema is handled there.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Slot slot)
        {    
            switch(index)
            {
				case 0: return slot.Fill(IncludeExclude);
				case 1: return Schema.Fill(ref slot);
				case 2: return slot.Fill(Privileges);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount { get { return 3; } }
        
        private static Factory<VtInheritedPrivileges, Builder> factory;
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Factory<VtInheritedPrivileges, Builder> Factory
        {
            // The factory is created on the first access and the same instance is returned
            // afterwards.
            get
            {
                if(factory == null)
                    factory = new NodeFactory();

                return factory;
            }
        }
               
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory: Factory<VtInheritedPrivileges, Builder>
        {
            protected override VtInheritedPrivileges CreateErrorNode(ref LocationInfo location)
            {
                return new VtInheritedPrivileges(ref location);
            }
            
            protected override VtInheritedPrivileges CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtInheritedPrivileges(text);
            }
            
            public override Builder CreateBuilder(VtInheritedPrivileges node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Registered as an ISerializerDelegate through a MEF export, and identified by uniqueKey.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtInheritedPrivileges>
        {
        	public override long Key { get { return uniqueKey; } }
        	
			/// <summary>
			/// The write order IncludeExclude, Schema, Privileges must match the read order in
			/// CreateObject, or every later member is read into the wrong place.
			/// </summary>
			protected override void WriteChildren(VtInheritedPrivileges node, SerializerContext ctx)
			{
				ctx.Write(node.IncludeExclude);
                node.Schema.Serialize(ctx);
                ctx.Write(node.Privileges);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the three reads happen in the written
			/// order. The filler overload skips null validation.
			/// </summary>
			protected override VtInheritedPrivileges CreateObject(SerializerContext ctx)
			{
				return new VtInheritedPrivileges((SqlIncludeExcludeKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
			}
        }

        private const long uniqueKey = 639276723730785028L;

        /// <summary>
        /// A null argument keeps the current value. For schema, true inserts the Schema keyword,
        /// false empties it and null keeps it. For example, Copy(schema: false) on a node that has
        /// a schema returns one with Schema empty and the same IncludeExclude and Privileges. The
        /// new node is passed to TrackCopy with the given token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public VtInheritedPrivileges Copy
        (
            SqlIncludeExcludeKeyword includeExclude = null,
            bool? schema = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            VtInheritedPrivileges copy = VtEmit.Instance.CreateInheritedPrivileges
            (
                includeExclude == null ? IncludeExclude : includeExclude,
				schema.HasValue ? schema.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Schema : Option.Empty : Schema,
				Privileges
            );

			TrackCopy(copy, trackerTokenSource);

            return copy;
        }
        
        /// <summary>
        /// Applies the replacer context to each child in slot order and builds a new node from the
        /// results through VtEmit.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateInheritedPrivileges
            (
                ctx.Apply(IncludeExclude)
, 
ctx.Apply(Schema)
, 
ctx.Apply(Privileges)
            );
        }

        /// <summary>
        /// Mutable staging area for a new or changed node. Only IncludeExclude and Schema can be
        /// edited here.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder: CompoundBuilder<VtInheritedPrivileges>
        {

		
               
        	SqlIncludeExcludeKeyword includeExclude;
        	bool? schema;


            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
            public Builder(VtInheritedPrivileges origin = null)
            :base(origin)
            {
                // With an origin, schema becomes true only when the origin has a schema. Otherwise
                // it stays null, which Copy reads as keep, so the schema stays empty.
                if(origin != null)
                {
				    includeExclude = origin.IncludeExclude;
					if(origin.Schema.HasValue)
						schema = origin.Schema.HasValue;
               }
            }
            
            public override int TypeId { get { return VtConstants.InheritedPrivileges;}}  
            
            public SqlIncludeExcludeKeyword IncludeExclude
            {
                get { return includeExclude; }

                // Null is rejected only when building from scratch. With an origin, null is
                // accepted and makes Copy keep the origin's IncludeExclude.
                set
                {
                    if(Origin == null && value == null)
                        throw new ArgumentNullException("value", "IncludeExclude value can't be null.");

					includeExclude = value;
                    SetModified();
                }            
            }    
            
            public bool? Schema
            {
                get
                {
                    return schema;
                }

                // For an origin-based build, null means no change and false removes the keyword,
                // so these two values are not interchangeable.
                set
                {
                    schema = value;
                    SetModified();
                }
            }
             

            /// <summary>
            /// With an origin, the result is a Copy that carries only the builder's edits.
            /// Otherwise VtEmit creates the node, and any ArgumentNullException is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            protected override VtInheritedPrivileges BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy
                    (
                        includeExclude,
                        schema,
                        CopyTrackerToken
                    );
				try
                {
                return VtEmit.Instance.InheritedPrivileges(includeExclude, schema, Comments
                    );
                }
                catch(ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
      	    }           
        }        
    }
}
