using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
    using Factory = Zenletia.Common.AST.Factory<OraLengthUnit, OraLengthUnit.Builder>;

    /// <summary>
    /// A node representing the length semantics unit of a character type.
    /// </summary>
    public class OraLengthUnit : SqlLengthUnitBase, IOraAst, IAst, IVisitable<IAst>, ILocatable
	{
		/// <summary>
		/// The length-semantics keyword; it is the only child and is non-null outside error nodes.
		/// </summary>
		public readonly OraLengthSemanticKeyword Keyword;
		/// <summary>
		/// Node name for all LengthUnit nodes.
		/// </summary>
		public new const string NodeName = "LengthUnit";
        /// <summary>
        /// Forces OraLanguageServices to initialise first.
        /// </summary>
        static readonly Nil InitToken = OraLanguageServices.InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Constructor for LengthUnit nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal OraLengthUnit(OraLengthSemanticKeyword keyword) : this(MemberValidation(keyword) ? keyword : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
		static bool MemberValidation(OraLengthSemanticKeyword keyword)
        {
			// A null keyword is reported under the member name "Keyword".
			string argName = null == keyword ? "Keyword" : null;
            if (argName != null) throw new System.ArgumentNullException(argName, "OraLengthUnit must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
		protected OraLengthUnit(OraLengthSemanticKeyword keyword, int __filler) : base(0)
        {
			_ = InitToken;
			this.Keyword = keyword;
		}

        [ExcludeFromCodeCoverage]
		internal OraLengthUnit(OraLengthSemanticKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        {
        }

        [ExcludeFromCodeCoverage]
		protected OraLengthUnit(ref LocationInfo locationInfo, OraLengthSemanticKeyword keyword) : base(ref locationInfo, false)
        {
			_ = InitToken;
			this.Keyword = keyword;
		}

        [ExcludeFromCodeCoverage]
		protected OraLengthUnit(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
			_ = InitToken;
        }

        [ExcludeFromCodeCoverage]
		internal protected OraLengthUnit(Sequence<PlainAtom> text) : base(text)
        {
			_ = InitToken;
        }

        [ExcludeFromCodeCoverage]
		internal protected OraLengthUnit(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
		protected OraLengthUnit(PlainAtom node) : base(node)
        {
			_ = InitToken;
        }

        [ExcludeFromCodeCoverage]
		protected override int AstType{ get { return OraConstants.LengthUnit; } }

        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
        {
            // Only slot 0 exists.
            if (index != 0) throw new System.ArgumentException("Index out of bounds");
			return slot.Fill(this.Keyword);
        }

        [ExcludeFromCodeCoverage]
		protected override int SlotCount{ get { return 1; } }

        /// <summary>
        /// Gets the corresponding factory for this kind of nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory
        {
            protected override OraLengthUnit CreateErrorNode(ref LocationInfo location) { return new OraLengthUnit(ref location); }
            protected override OraLengthUnit CreateErrorNode(Sequence<PlainAtom> text) { return new OraLengthUnit(text); }
            public override Builder CreateBuilder(OraLengthUnit node) { return new Builder(node); }
        }



        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraLengthUnit>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraLengthUnit node, SerializerContext ctx)
            {
				ctx.Write(node.Keyword);
            }

            protected override OraLengthUnit CreateObject(SerializerContext ctx)
            {
                // No null validation on read.
                return new OraLengthUnit((OraLengthSemanticKeyword)ctx.Read(), 0);
            }
        }


        /// <summary>
        /// Serialization key; keep it stable.
        /// </summary>
        const long uniqueKey = 639276723780887138L;
        #region Builder Class

        /// <summary>
        /// An instance of this class is returned by <see cref = "OraLengthUnit.Factory"/>. 
        /// It allows you to specify the children of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraLengthUnit>
        {
            OraLengthSemanticKeyword keyword;

            /// <summary>
            /// With an origin, the builder starts out holding the origin's keyword.
            /// </summary>
            public Builder(OraLengthUnit origin = null) : base(origin)
            {
            if (null != origin)
            {
				this.keyword = origin.Keyword;
            }
            }

            public override int TypeId
            {
                get { return OraConstants.LengthUnit; }
            }


	/// <summary>
	/// Gets or sets the <c>Keyword</c> member for this builder, which corresponds
	/// with the <see cref="OraLengthUnit.Keyword"/> property of the node created
	/// by this builder.
	/// </summary>
	/// <remarks>Setting a non-null value will cancel inheritance.</remarks>
	/// <exception cref = "System.ArgumentNullException" >Thrown when attempting to set the value to <c>null</c> for a builder derived from an instance.</exception>
	public OraLengthSemanticKeyword Keyword
	{
		get { return this.keyword; }
		set
		{
			// Null is rejected only without an origin; with one, null falls back to the origin's
			// keyword in Copy.
			if (null == Origin && null == value)
				throw new System.ArgumentNullException("value", "Keyword value can't be null.");
			this.keyword = value;
			SetModified();
		}
	}

            protected override OraLengthUnit BuildImpl()
            {
                // Copying keeps copy tracking; a builder without an origin emits a new node.
                if (null != Origin)
                    return Origin.Copy( keyword, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.LengthUnit(keyword);
                }
                catch (System.ArgumentNullException e)
                {
                    // A missing keyword becomes the framework's missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }
		#endregion

		/// <summary>
		/// Creates a copy of this node, optionally replacing its keyword.
		/// </summary>
        [ExcludeFromCodeCoverage]
        public OraLengthUnit Copy(OraLengthSemanticKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the existing keyword, so Copy cannot clear it.
            var copy = OraEmit.Instance.CreateLengthUnit((keyword == null ) ? this.Keyword : keyword );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }


		/// <summary>
		/// Used for duplicating nodes with new children.
		/// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
		// The keyword goes through the replacer, so substitutions apply to it.
		return OraEmit.Instance.CreateLengthUnit(ctx.Apply(Keyword));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
    }
}
