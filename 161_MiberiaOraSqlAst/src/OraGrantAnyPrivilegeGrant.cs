// ------------------------------------------------------------------------------
//  ------------------------
//  Code generated from file 'OraGrantAnyPrivilegeGrant.cs.t4' and template 'AstNodeClass.t4'
// 
//  Changes to this file may cause incorrect behavior and will be lost if
//  the code is regenerated.
// ------------------------------------------------------------------------------

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Option = Zenletia.Common.AST.Option;

namespace Miberia.Ora.Sql.Ast 
{
	/// <summary>
	///  class for TypeId: grantAnyPrivilegeGrant - Type Category  
	/// </summary>
	public class OraGrantAnyPrivilegeGrant:OraCompound, ISqlGrant
	{
		#region Data BindingProperties

		/// <summary>
		///  Child for attribute grant
		/// </summary>
		public readonly SqlKeyword Grant;
		/// <summary>
		///  Child for attribute any
		/// </summary>
		public readonly SqlKeyword Any;
		/// <summary>
		///  Child for attribute object
		/// </summary>
		public readonly Option<SqlKeyword> Object;
		/// <summary>
		///  Child for attribute privilege
		/// </summary>
		public readonly OraKeyword Privilege;
		#endregion

		/// <summary>
		/// Creates a new instance without location information.
		/// </summary>
		/// <param name='grant'>
		///  Child for attribute grant
		/// </param>
		/// <param name='any'>
		///  Child for attribute any
		/// </param>
		/// <param name='object'>
		///  Child for attribute object
		/// </param>
		/// <param name='privilege'>
		///  Child for attribute privilege
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraGrantAnyPrivilegeGrant(SqlKeyword grant, SqlKeyword any, Option<SqlKeyword> @object, OraKeyword privilege)
            : this(MemberValidation(grant, any, privilege)? grant : null, any, @object, privilege, 0)
		{
		}
		
		/// <summary>
		/// Validates that no mandatory member of the node is null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword grant, SqlKeyword any, OraKeyword privilege)
		{
			String nullMember = null;
			// Checks in order Grant, Any, Privilege and reports only the first null; Object is
			// optional and never checked.
			if (grant == null) {nullMember = "Grant";} else if (any == null) {nullMember = "Any";} else if (privilege == null) {nullMember = "Privilege";}

			if (nullMember != null) {
				// The parameter name carries the member name for the builder's missing-member
				// error.
				throw new ArgumentNullException(nullMember, "OraGrantAnyPrivilegeGrant must not contain null members.");
			}
			// Always true, used as a ternary condition to force validation before field
			// assignment.
			return true;
		}
		
		/// <summary>
		/// Creates a new Instance of OraGrantAnyPrivilegeGrant without location information.
		/// </summary>
		/// <remarks>
		/// This method breaks infinite recursion in other constructors.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected OraGrantAnyPrivilegeGrant(SqlKeyword grant, SqlKeyword any, Option<SqlKeyword> @object, OraKeyword privilege, int __filler)
			: base(0)
		{
            // The non-validating overload, chosen by the int filler; the serializer rebuilds
            // through it.
            this.Grant = grant;
			this.Any = any;
			this.Object = @object;
			this.Privilege = privilege;
		}

		/// <summary>
		/// Creates a new instance with location information.
		/// </summary>
		/// <param name='locationInfo'>
		/// Position in the source code
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraGrantAnyPrivilegeGrant(SqlKeyword grant, SqlKeyword any, Option<SqlKeyword> @object, OraKeyword privilege, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(grant, any, privilege)? grant : null, any, @object, privilege)
		{}
		
		/// <summary>
		/// Creates a new Instance of OraGrantAnyPrivilegeGrant with location information.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraGrantAnyPrivilegeGrant(ref LocationInfo locationInfo, SqlKeyword grant, SqlKeyword any, Option<SqlKeyword> @object, OraKeyword privilege)
			: base(ref locationInfo, false)
		{
			this.Grant = grant;
			this.Any = any;
			this.Object = @object;
			this.Privilege = privilege;
		}

		[ExcludeFromCodeCoverage]
		protected OraGrantAnyPrivilegeGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraGrantAnyPrivilegeGrant(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraGrantAnyPrivilegeGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraGrantAnyPrivilegeGrant(PlainAtom node)
			: base(node)
		{
		}

        /// <summary>
        /// Returns the type identifier.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.GrantAnyPrivilegeGrant; }
		}

        /// <summary>
        /// Returns a child slot for a child index. A slot is an element in the graph pointed at by a child index in the compound. This method is also used for enumeration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {

                case 0: return slot.Fill(Grant);
                case 1: return slot.Fill(Any);
                // Object is the only optional child; an empty Option still takes index 2, so
                // Privilege is always at 3.
                case 2: return Object.Fill(ref slot);
                case 3: return slot.Fill(Privilege);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Retuns the count of children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Four children; must match the GetSlot cases and the serializer order.
                return 4;
            }
        }

        #region Factory and Copy

		/// <summary>
		/// Gets the AST factory
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraGrantAnyPrivilegeGrant, Builder> Factory
		{
			// Lazy, unsynchronized creation; duplicate stateless instances are harmless.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public OraGrantAnyPrivilegeGrant Copy(bool? @object = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Object null keeps the current keyword, true inserts the OBJECT keyword, false
			// removes it; Grant, Any and Privilege are copied unchanged.
			var t = OraEmit.Instance.CreateGrantAnyPrivilegeGrant(Grant, Any, (@object != null)? (@object.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Object : (Option<SqlKeyword>)Option.Empty) : Object, Privilege);
		    this.TrackCopy(t, trackerTokenSource);
			return t;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateGrantAnyPrivilegeGrant(
				ctx.Apply(Grant), 
				ctx.Apply(Any), 
				ctx.Apply(Object), 
				ctx.Apply(Privilege));
		}

		private static NodeFactory factory;

        /// <summary>
        /// Name for this ast type.
        /// </summary>
		public const string NodeName = "GrantAnyPrivilegeGrant";
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraGrantAnyPrivilegeGrant, Builder>
		{
			protected override OraGrantAnyPrivilegeGrant	CreateErrorNode(ref LocationInfo location)
			{
				return new OraGrantAnyPrivilegeGrant(ref location);
			}

			protected override OraGrantAnyPrivilegeGrant	CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraGrantAnyPrivilegeGrant(text);
			}
			
			public override Builder CreateBuilder(OraGrantAnyPrivilegeGrant node)
			{
				return new Builder(node);
			}
		}
		 /// <summary>
		 ///  Serializer type class for OraGrantAnyPrivilegeGrant
		 /// </summary>
		[ExcludeFromCodeCoverage]
	    [Export(typeof(ISerializerDelegate))]
		internal class Serializer:CompoundSerializer<OraGrantAnyPrivilegeGrant>
		{
			public override long Key
            {
                get{ return uniqueKey; }
            }
            protected override void WriteChildren(OraGrantAnyPrivilegeGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Grant);
                ctx.Write(node.Any);
                // Read back in CreateObject between the second keyword and Privilege; reordering
                // breaks stored trees.
                node.Object.Serialize(ctx);
                ctx.Write(node.Privilege);
            }

            protected override OraGrantAnyPrivilegeGrant CreateObject(SerializerContext ctx)
            {
                return new OraGrantAnyPrivilegeGrant(
                    (SqlKeyword)ctx.Read(), 
                    (SqlKeyword)ctx.Read(), 
                    Option<SqlKeyword>.Read(ctx), 
                    (OraKeyword)ctx.Read(), 
                    0
                );
            }
		}
		#endregion


        /// <summary>
        /// Persisted type key; must stay stable for existing serialized data.
        /// </summary>
        private const long uniqueKey = 639276723779599305L;
        #region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraGrantAnyPrivilegeGrant>
		{
			public Builder(OraGrantAnyPrivilegeGrant origin = null) : base(origin)
			{
				if (origin != null) {
					// Only a present OBJECT sets the flag; an absent one stays null so Copy keeps
					// it as is.
					if (origin.Object.HasValue) {@object = origin.Object.HasValue;}
				}
			}

			public override int TypeId 
			{
				get { return OraConstants.GrantAnyPrivilegeGrant; }
			}


			private bool? @object;
			public bool? Object 
			{
				get
				{
					return this.@object;
				}
				set
				{
					this.@object = value;
					SetModified();
				}
			}



			protected override OraGrantAnyPrivilegeGrant BuildImpl()
			{
                // With an origin, Copy reuses the mandatory keywords and only applies the Object
                // flag.
                if(this.Origin != null)
                    return this.Origin.Copy(@object, this.CopyTrackerToken);
				try
				{		
					return OraEmit.Instance.GrantAnyPrivilegeGrant(@object, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
			
		}
		#endregion
	}
}
