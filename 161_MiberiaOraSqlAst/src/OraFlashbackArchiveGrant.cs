// ------------------------------------------------------------------------------
//  ------------------------
//  Code generated from file 'OraFlashbackArchiveGrant.cs.t4' and template 'AstNodeClass.t4'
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
	///  class for TypeId: flashbackArchiveGrant - Type Category  
	/// </summary>
	public class OraFlashbackArchiveGrant:OraCompound, ISqlGrant
	{
		#region Data BindingProperties

		/// <summary>
		///  Child for attribute flashback
		/// </summary>
		public readonly OraKeyword Flashback;
		/// <summary>
		///  Child for attribute archive
		/// </summary>
		public readonly OraKeyword Archive;
		/// <summary>
		///  Child for attribute administer
		/// </summary>
		public readonly Option<OraKeyword> Administer;
		#endregion

		/// <summary>
		/// Creates a new instance without location information.
		/// </summary>
		/// <param name='flashback'>
		///  Child for attribute flashback
		/// </param>
		/// <param name='archive'>
		///  Child for attribute archive
		/// </param>
		/// <param name='administer'>
		///  Child for attribute administer
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraFlashbackArchiveGrant(OraKeyword flashback, OraKeyword archive, Option<OraKeyword> administer)
            : this(MemberValidation(flashback, archive)? flashback : null, archive, administer, 0)
		{
		}
		
		/// <summary>
		/// Validates that no mandatory member of the node is null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword flashback, OraKeyword archive)
		{
			// Collects the name of the first null mandatory child; Flashback is checked before
			// Archive, so when both are null only "Flashback" is reported.
			String nullMember = null;
			if (flashback == null) {nullMember = "Flashback";} else if (archive == null) {nullMember = "Archive";}

			if (nullMember != null) {
				// The member name is passed as the parameter name, so the builder's catch of
				// ArgumentNullException can turn it into a missing-member error.
				throw new ArgumentNullException(nullMember, "OraFlashbackArchiveGrant must not contain null members.");
			}
			// Always returns true so it can sit in the constructor chain as a ternary condition,
			// running validation before the field-setting constructor is entered.
			return true;
		}
		
		/// <summary>
		/// Creates a new Instance of OraFlashbackArchiveGrant without location information.
		/// </summary>
		/// <remarks>
		/// This method breaks infinite recursion in other constructors.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected OraFlashbackArchiveGrant(OraKeyword flashback, OraKeyword archive, Option<OraKeyword> administer, int __filler)
			: base(0)
		{
            // The int filler only picks this overload; it assigns children without validation, and
            // the serializer relies on that when it rebuilds from stored data.
            this.Flashback = flashback;
			this.Archive = archive;
			this.Administer = administer;
		}

		/// <summary>
		/// Creates a new instance with location information.
		/// </summary>
		/// <param name='locationInfo'>
		/// Position in the source code
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraFlashbackArchiveGrant(OraKeyword flashback, OraKeyword archive, Option<OraKeyword> administer, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(flashback, archive)? flashback : null, archive, administer)
		{}
		
		/// <summary>
		/// Creates a new Instance of OraFlashbackArchiveGrant with location information.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraFlashbackArchiveGrant(ref LocationInfo locationInfo, OraKeyword flashback, OraKeyword archive, Option<OraKeyword> administer)
			: base(ref locationInfo, false)
		{
			this.Flashback = flashback;
			this.Archive = archive;
			this.Administer = administer;
		}

		/// <summary>
		/// Error-node constructors leave every child null; they are reached only through the
		/// factory's CreateErrorNode paths.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraFlashbackArchiveGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraFlashbackArchiveGrant(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraFlashbackArchiveGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraFlashbackArchiveGrant(PlainAtom node)
			: base(node)
		{
		}

        /// <summary>
        /// Returns the type identifier.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.FlashbackArchiveGrant; }
		}

        /// <summary>
        /// Returns a child slot for a child index. A slot is an element in the graph pointed at by a child index in the compound. This method is also used for enumeration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {

                // Slot order is Flashback, Archive, Administer, and must match WriteChildren,
                // CreateObject and Replace.
                case 0: return slot.Fill(Flashback);
                case 1: return slot.Fill(Archive);
                // An optional child fills its slot through the Option itself, so an empty
                // Administer still takes index 2.
                case 2: return Administer.Fill(ref slot);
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
                // Must equal the number of cases in GetSlot; a larger value makes enumeration hit
                // the out-of-bounds exception.
                return 3;
            }
        }

        #region Factory and Copy

		/// <summary>
		/// Gets the AST factory
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraFlashbackArchiveGrant, Builder> Factory
		{
			// Lazily created and unsynchronized; concurrent first calls may each build a
			// NodeFactory, which is harmless because the instances are stateless.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public OraFlashbackArchiveGrant Copy(bool? administer = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Administer null keeps the current keyword, true forces the ADMINISTER keyword, false
			// drops it; Flashback and Archive are always carried over unchanged.
			var t = OraEmit.Instance.CreateFlashbackArchiveGrant(Flashback, Archive, (administer != null)? (administer.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Administer : (Option<OraKeyword>)Option.Empty) : Administer);
		    this.TrackCopy(t, trackerTokenSource);
			return t;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateFlashbackArchiveGrant(
				ctx.Apply(Flashback), 
				ctx.Apply(Archive), 
				ctx.Apply(Administer));
		}

		private static NodeFactory factory;

        /// <summary>
        /// Name for this ast type.
        /// </summary>
		public const string NodeName = "FlashbackArchiveGrant";
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraFlashbackArchiveGrant, Builder>
		{
			protected override OraFlashbackArchiveGrant	CreateErrorNode(ref LocationInfo location)
			{
				return new OraFlashbackArchiveGrant(ref location);
			}

			protected override OraFlashbackArchiveGrant	CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraFlashbackArchiveGrant(text);
			}
			
			public override Builder CreateBuilder(OraFlashbackArchiveGrant node)
			{
				return new Builder(node);
			}
		}
		 /// <summary>
		 ///  Serializer type class for OraFlashbackArchiveGrant
		 /// </summary>
		[ExcludeFromCodeCoverage]
	    [Export(typeof(ISerializerDelegate))]
		internal class Serializer:CompoundSerializer<OraFlashbackArchiveGrant>
		{
			public override long Key
            {
                get{ return uniqueKey; }
            }
            protected override void WriteChildren(OraFlashbackArchiveGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Flashback);
                ctx.Write(node.Archive);
                // Write order here defines the stored format; CreateObject must read children back
                // in exactly this sequence.
                node.Administer.Serialize(ctx);
            }

            protected override OraFlashbackArchiveGrant CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so stored nodes are rebuilt as written
                // without rechecking mandatory members.
                return new OraFlashbackArchiveGrant(
                    (OraKeyword)ctx.Read(), 
                    (OraKeyword)ctx.Read(), 
                    Option<OraKeyword>.Read(ctx), 
                    0
                );
            }
		}
		#endregion


        /// <summary>
        /// Identifies this node type in serialized data; changing it makes previously stored trees
        /// unreadable for this type.
        /// </summary>
        private const long uniqueKey = 639276723779592867L;
        #region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraFlashbackArchiveGrant>
		{
			public Builder(OraFlashbackArchiveGrant origin = null) : base(origin)
			{
				if (origin != null) {
					// Only a present keyword sets the flag; an absent one leaves it null, which
					// Copy treats as keep-as-is rather than remove.
					if (origin.Administer.HasValue) {administer = origin.Administer.HasValue;}
				}
			}

			public override int TypeId 
			{
				get { return OraConstants.FlashbackArchiveGrant; }
			}


			private bool? administer;
			public bool? Administer 
			{
				get
				{
					return this.administer;
				}
				set
				{
					this.administer = value;
					SetModified();
				}
			}



			protected override OraFlashbackArchiveGrant BuildImpl()
			{
                // With an origin the build is a copy, so untouched mandatory children come from
                // the origin; without one, OraEmit supplies them.
                if(this.Origin != null)
                    return this.Origin.Copy(administer, this.CopyTrackerToken);
				try
				{		
					return OraEmit.Instance.FlashbackArchiveGrant(administer, Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Converts a null-member failure from the factory into the builder's
					// missing-member error.
					throw GetMissingMemberException(ex);
				}
			}
			
		}
		#endregion
	}
}
