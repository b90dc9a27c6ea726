// Added: the first commit uses this node class (OraEmit.CreateCreateAnyViewGrant, the delegate provider and
// the AMG matchers take it) but does not hold it; written from its callers, in the form of its sibling
// OraCreateAnyProcedureGrant.
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Syntax node for a grant of the privilege to create any view. It adds the Any keyword to
    /// the inherited Create and View keywords, and the three are kept in the order Create,
    /// Any, View.
    /// </summary>
    public class OraCreateAnyViewGrant : Miberia.AnsiSql.AST.SqlCreateViewGrant
	{
        /// <summary>
        /// The After attribute places Any right after the inherited Create member, and GetSlot, the
        /// serializer and Copy all keep the same Create, Any, View order.
        /// </summary>
        [After("Create")]
        public readonly Miberia.AnsiSql.AST.SqlKeyword Any;
        public const string NodeName = "CreateAnyViewGrant";
        /// <summary>
        /// The static constructor fills this from OraLanguageServices.InitToken, and the
        /// constructors only read it.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to tag this node kind in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723779209871L;
        

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes create
        /// on; it only makes the null check run before the chained constructor and the base class
        /// receive the members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateAnyViewGrant(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword view) : this(MemberValidation(create, any, view) ? create : null, any, view, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword view)
        {
            // Only the first null member is reported, in the order Create, Any, View. With
            // both create and any null, the exception names Create.
            string name = (create == null) ? nameof(Create) : (any == null) ? nameof(Any) : (view == null) ? nameof(View) : null;
			if (name != null)
				throw new ArgumentNullException(name, $"{nameof(OraCreateAnyViewGrant)} must not contain null members.");
			return true;
        }

		/// <summary>
		/// The trailing int only sets this overload apart from the internal three-keyword one, and
		/// it runs no null check. The base class takes Create and View, while Any is stored here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateAnyViewGrant(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword view, int __filler) : base(create, view, 0)
		{
			// This is a discarded read of InitToken; the error-node constructors below read it
			// through an if test instead.
			_ = InitToken;
			Any = any;
		}

        /// <summary>
        /// This does the same validation as the plain constructor, with the source location handed
        /// by reference to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal OraCreateAnyViewGrant(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword view, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, any, view) ? create : null, any, view)
        {
        }

		[ExcludeFromCodeCoverage]
		protected OraCreateAnyViewGrant(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword view) : base(ref locationInfo, create, view)
		{
			_ = InitToken;
			Any = any;
		}

		/// <summary>
		/// The error-node constructors assign nothing to Any, so it stays null on such a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateAnyViewGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			if (InitToken == null)
				return;
		}

        [ExcludeFromCodeCoverage]
        protected internal OraCreateAnyViewGrant(Sequence<PlainAtom> text) : base(text)
        {
			if (InitToken == null)
				return;
        }

        /// <summary>
        /// This passes isError true to the base, so an error node that NodeFactory builds from a
        /// location is marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateAnyViewGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
			if (InitToken == null)
				return;
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateAnyViewGrant(PlainAtom node) : base(node)
        {
			if (InitToken == null)
				return;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
			{
				return OraConstants.CreateAnyViewGrant;
			}
        }

        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indices follow member order: 0 is Create, 1 is Any, 2 is View, matching
			// SlotCount of 3; any other index, such as 3 or -1, throws.
			switch (index) {
			case 0: return slot.Fill(Create);
			case 1: return slot.Fill(Any);
			case 2: return slot.Fill(View);
			}
			throw new ArgumentException("Index out of bounds");
		}

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
			{
				return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraCreateAnyViewGrant, Builder> Factory
		{
			// The factory is created on first read and kept in the static field for later reads.
			get { return factory ?? (factory = new NodeFactory()); }
		}

        [ExcludeFromCodeCoverage]
        public OraCreateAnyViewGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node is built through OraEmit from this node's own member references, then
            // TrackCopy records the copy against the optional token source.
            var ret = OraEmit.Instance.CreateCreateAnyViewGrant(Create, Any, View);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each member goes through ctx.Apply before the node is rebuilt, so a replacement in
            // any of the three slots yields a new node.
            return OraEmit.Instance.CreateCreateAnyViewGrant(ctx.Apply(Create), ctx.Apply(Any), ctx.Apply(View));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }

        static OraCreateAnyViewGrant()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateAnyViewGrant, Builder>
		{
			protected override OraCreateAnyViewGrant CreateErrorNode(ref LocationInfo location)
			{
				// Error nodes from a location use the constructor that passes isError true; error
				// nodes from text use the text constructor.
				return new OraCreateAnyViewGrant(ref location);
			}
			protected override OraCreateAnyViewGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCreateAnyViewGrant(text);
			}
			public override Builder CreateBuilder(OraCreateAnyViewGrant node) { return new Builder(node); }
		}

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraCreateAnyViewGrant>
		{
			public override long Key
			{
				get {
					return OraCreateAnyViewGrant.uniqueKey;
				}
			}

			/// <summary>
			/// The write order must match the reads in CreateObject: Create, Any, View.
			/// </summary>
			protected override void WriteChildren(OraCreateAnyViewGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Create);
				ctx.Write(node.Any);
				ctx.Write(node.View);
			}

			protected override OraCreateAnyViewGrant CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the three reads land in Create, Any,
				// View as written; the filler constructor stores them without MemberValidation.
				return new OraCreateAnyViewGrant((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
			}
		}

        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCreateAnyViewGrant>
		{
			public Builder(OraCreateAnyViewGrant origin = null) : base(origin) { }
			public override int TypeId
			{
				get { return OraConstants.CreateAnyViewGrant; }
			}
			protected override OraCreateAnyViewGrant BuildImpl()
			{
				// A builder opened on an existing node returns a copy of it. Otherwise a fresh
				// node is emitted from the builder's comments, and an ArgumentNullException from
				// that is rethrown as the exception GetMissingMemberException builds.
				if (Origin != null)
					return Origin.Copy(CopyTrackerToken);
				try {
					return OraEmit.Instance.CreateAnyViewGrant(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		
	}
}
