/*
 * Oracle-dialect syntax node that extends the base table grant with an extra Any keyword, so it
 * holds three keyword children in the order Create, Any, Table. The internal constructors refuse
 * null children. The filler and error constructors build nodes without that check for
 * deserialization and error recovery. GetSlot, Copy, Replace and the serializer all follow the
 * same child order. New nodes from Copy, Replace and the Builder come from OraEmit.Instance, and a
 * lazily created NodeFactory provides error nodes and builders.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    public class OraCreateAnyTableGrant : Miberia.AnsiSql.AST.SqlCreateTableGrant
	{
        /// <summary>
        /// Marked as following Create; every child walk below puts it between Create and Table.
        /// </summary>
        [After("Create")]
        public readonly Miberia.AnsiSql.AST.SqlKeyword Any;
        public const string NodeName = "CreateAnyTableGrant";
        /// <summary>
        /// Assigned once in the static constructor from OraLanguageServices.InitToken and only read
        /// afterwards.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Backing cache for Factory; stays null until the property is first read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Handed out as Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723779212741L;
        

        /// <summary>
        /// The null check is evaluated inside the this(...) arguments, before any base constructor
        /// runs; since MemberValidation throws or returns true, create always goes through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateAnyTableGrant(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword table) : this(MemberValidation(create, any, table) ? create : null, any, table, 0)
        {
        }

        /// <summary>
        /// Checks in the order Create, Any, Table and names the first null; if only table is null,
        /// the ArgumentNullException carries parameter name "Table". The true result exists so the
        /// call fits a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword table)
        {
            string name = (create == null) ? nameof(Create) : (any == null) ? nameof(Any) : (table == null) ? nameof(Table) : null;
			if (name != null)
				throw new ArgumentNullException(name, $"{nameof(OraCreateAnyTableGrant)} must not contain null members.");
			return true;
        }

		/// <summary>
		/// Unchecked constructor distinguished by the extra int parameter; deserialization uses it,
		/// so no null check applies there.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateAnyTableGrant(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword table, int __filler) : base(create, table, 0)
		{
			_ = InitToken;
			Any = any;
		}

        /// <summary>
        /// Validates like the three-argument constructor and additionally stores the source
        /// location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal OraCreateAnyTableGrant(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword table, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, any, table) ? create : null, any, table)
        {
        }

		[ExcludeFromCodeCoverage]
		protected OraCreateAnyTableGrant(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword table) : base(ref locationInfo, create, table)
		{
			_ = InitToken;
			Any = any;
		}

		/// <summary>
		/// Error-node constructor passing location and error flag to the base; Any remains null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateAnyTableGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			if (InitToken == null)
				return;
		}

        /// <summary>
        /// Error node from raw text, created by NodeFactory.CreateErrorNode; Any is not assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateAnyTableGrant(Sequence<PlainAtom> text) : base(text)
        {
			if (InitToken == null)
				return;
        }

        /// <summary>
        /// Passes true as the error flag, so the result is always an error node; NodeFactory uses
        /// it for location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateAnyTableGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
			if (InitToken == null)
				return;
        }

        /// <summary>
        /// Builds from an existing PlainAtom via the base class without setting Any.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateAnyTableGrant(PlainAtom node) : base(node)
        {
			if (InitToken == null)
				return;
        }

        /// <summary>
        /// Shares its OraConstants value with Builder.TypeId; the two must stay equal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
			{
				return OraConstants.CreateAnyTableGrant;
			}
        }

        /// <summary>
        /// Index 0 is Create, 1 is Any, 2 is Table; any other value throws ArgumentException, so
        /// SlotCount must match the case count.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
			case 0: return slot.Fill(Create);
			case 1: return slot.Fill(Any);
			case 2: return slot.Fill(Table);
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
        public static Factory<OraCreateAnyTableGrant, Builder> Factory
		{
			// Constructs the NodeFactory on first access and reuses it after that.
			get { return factory ?? (factory = new NodeFactory()); }
		}

        /// <summary>
        /// Creates a new node via OraEmit from the current Create, Any and Table values and records
        /// it with TrackCopy; trackerTokenSource may be left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateAnyTableGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = OraEmit.Instance.CreateCreateAnyTableGrant(Create, Any, Table);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// Applies ctx to each child in slot order and returns a new node built from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateCreateAnyTableGrant(ctx.Apply(Create), ctx.Apply(Any), ctx.Apply(Table));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }

        /// <summary>
        /// Accessing OraLanguageServices.InitToken initializes that type before any instance of
        /// this node exists.
        /// </summary>
        static OraCreateAnyTableGrant()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// Error nodes from a location use the constructor that forces the error flag; error nodes
        /// from text use the text constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateAnyTableGrant, Builder>
		{
			protected override OraCreateAnyTableGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraCreateAnyTableGrant(ref location);
			}
			protected override OraCreateAnyTableGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCreateAnyTableGrant(text);
			}
			public override Builder CreateBuilder(OraCreateAnyTableGrant node) { return new Builder(node); }
		}

        /// <summary>
        /// Registered via MEF as an ISerializerDelegate; WriteChildren and CreateObject use the
        /// order Create, Any, Table.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraCreateAnyTableGrant>
		{
			public override long Key
			{
				get {
					return OraCreateAnyTableGrant.uniqueKey;
				}
			}

			protected override void WriteChildren(OraCreateAnyTableGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Create);
				ctx.Write(node.Any);
				ctx.Write(node.Table);
			}

			/// <summary>
			/// Arguments are evaluated left to right, so the three Read calls map to create, any
			/// and table in the order written; the filler constructor bypasses the null check.
			/// </summary>
			protected override OraCreateAnyTableGrant CreateObject(SerializerContext ctx)
			{
				return new OraCreateAnyTableGrant((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
			}
		}

        /// <summary>
        /// When an origin exists, BuildImpl returns a tracked copy of it. Otherwise OraEmit builds
        /// the node from the builder's Comments, and an ArgumentNullException, for instance from
        /// the null check, is rethrown as GetMissingMemberException's result.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCreateAnyTableGrant>
		{
			public Builder(OraCreateAnyTableGrant origin = null) : base(origin) { }
			public override int TypeId
			{
				get { return OraConstants.CreateAnyTableGrant; }
			}
			protected override OraCreateAnyTableGrant BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(CopyTrackerToken);
				try {
					return OraEmit.Instance.CreateAnyTableGrant(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		
	}
}
