/*
 * Oracle-dialect syntax node that extends the base trigger grant with one more keyword, Any,
 * holding three keyword children ordered Create, Any, Trigger. The internal constructors enforce
 * non-null children. The filler and error constructors bypass that check for deserialization and
 * error recovery. Slot lookup, copying, replacement and serialization all walk the children in
 * that order. Nodes from Copy, Replace and the nested Builder are produced by OraEmit.Instance,
 * and a lazily built NodeFactory returns error nodes and builders.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    public class OraCreateAnyTriggerGrant : Miberia.AnsiSql.AST.SqlCreateTriggerGrant
	{
        /// <summary>
        /// Marked as following Create; slots, copies, replacements and serialized data keep it
        /// between Create and Trigger.
        /// </summary>
        [After("Create")]
        public readonly Miberia.AnsiSql.AST.SqlKeyword Any;
        public const string NodeName = "CreateAnyTriggerGrant";
        /// <summary>
        /// Written once by the static constructor from OraLanguageServices.InitToken and only read
        /// afterwards.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Holds the Factory property's instance; null before that property is first read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Exposed as Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723779215767L;
        

        /// <summary>
        /// MemberValidation is called within the this(...) argument list, so nulls are rejected
        /// before the base constructor runs; it throws or yields true, leaving create unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateAnyTriggerGrant(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword trigger) : this(MemberValidation(create, any, trigger) ? create : null, any, trigger, 0)
        {
        }

        /// <summary>
        /// Tests Create, then Any, then Trigger and throws for the first null; with create null and
        /// the rest set, the parameter name is "Create". Returning true lets it serve as a
        /// condition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword trigger)
        {
            string name = (create == null) ? nameof(Create) : (any == null) ? nameof(Any) : (trigger == null) ? nameof(Trigger) : null;
			if (name != null)
				throw new ArgumentNullException(name, $"{nameof(OraCreateAnyTriggerGrant)} must not contain null members.");
			return true;
        }

		/// <summary>
		/// Unchecked constructor selected by the extra int parameter; the serializer relies on it,
		/// so restored nodes skip validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateAnyTriggerGrant(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword trigger, int __filler) : base(create, trigger, 0)
		{
			_ = InitToken;
			Any = any;
		}

        /// <summary>
        /// Performs the same validation as the three-argument constructor and also keeps the source
        /// location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal OraCreateAnyTriggerGrant(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword trigger, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, any, trigger) ? create : null, any, trigger)
        {
        }

		[ExcludeFromCodeCoverage]
		protected OraCreateAnyTriggerGrant(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword trigger) : base(ref locationInfo, create, trigger)
		{
			_ = InitToken;
			Any = any;
		}

		/// <summary>
		/// Forwards location and error flag to the base class for an error node; Any is never set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraCreateAnyTriggerGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			if (InitToken == null)
				return;
		}

        /// <summary>
        /// Error node made from raw text, reached through NodeFactory.CreateErrorNode; Any stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateAnyTriggerGrant(Sequence<PlainAtom> text) : base(text)
        {
			if (InitToken == null)
				return;
        }

        /// <summary>
        /// Hard-codes true as the error flag; NodeFactory calls it to make location-based error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateAnyTriggerGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
			if (InitToken == null)
				return;
        }

        /// <summary>
        /// Creates the node from an existing PlainAtom via the base class; Any is left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateAnyTriggerGrant(PlainAtom node) : base(node)
        {
			if (InitToken == null)
				return;
        }

        /// <summary>
        /// Returns the same OraConstants value as Builder.TypeId; keep both in step.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
			{
				return OraConstants.CreateAnyTriggerGrant;
			}
        }

        /// <summary>
        /// Slots 0, 1 and 2 hold Create, Any and Trigger; an index outside that range throws, so
        /// SlotCount has to equal the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
			case 0: return slot.Fill(Create);
			case 1: return slot.Fill(Any);
			case 2: return slot.Fill(Trigger);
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
        public static Factory<OraCreateAnyTriggerGrant, Builder> Factory
		{
			// Instantiates the NodeFactory the first time it is read and returns that instance
			// thereafter.
			get { return factory ?? (factory = new NodeFactory()); }
		}

        /// <summary>
        /// Emits a new node from the current Create, Any and Trigger values and hands it to
        /// TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateAnyTriggerGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = OraEmit.Instance.CreateCreateAnyTriggerGrant(Create, Any, Trigger);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// Runs ctx.Apply on each child in slot order and emits a new node from the replaced
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateCreateAnyTriggerGrant(ctx.Apply(Create), ctx.Apply(Any), ctx.Apply(Trigger));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }

        /// <summary>
        /// Touching OraLanguageServices.InitToken initializes that type before the first instance
        /// of this node is built.
        /// </summary>
        static OraCreateAnyTriggerGrant()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// Location-based error nodes use the constructor that sets the error flag; text-based ones
        /// use the text constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateAnyTriggerGrant, Builder>
		{
			protected override OraCreateAnyTriggerGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraCreateAnyTriggerGrant(ref location);
			}
			protected override OraCreateAnyTriggerGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCreateAnyTriggerGrant(text);
			}
			public override Builder CreateBuilder(OraCreateAnyTriggerGrant node) { return new Builder(node); }
		}

        /// <summary>
        /// MEF-exported ISerializerDelegate; writes and reads children as Create, Any, Trigger.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraCreateAnyTriggerGrant>
		{
			public override long Key
			{
				get {
					return OraCreateAnyTriggerGrant.uniqueKey;
				}
			}

			protected override void WriteChildren(OraCreateAnyTriggerGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Create);
				ctx.Write(node.Any);
				ctx.Write(node.Trigger);
			}

			/// <summary>
			/// Left-to-right argument evaluation makes the three Read calls fill create, any and
			/// trigger in written order; the filler constructor leaves out the null check.
			/// </summary>
			protected override OraCreateAnyTriggerGrant CreateObject(SerializerContext ctx)
			{
				return new OraCreateAnyTriggerGrant((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
			}
		}

        /// <summary>
        /// BuildImpl copies the origin with tracking when one is given. Otherwise it has OraEmit
        /// build from Comments and rethrows any ArgumentNullException, such as the null check's,
        /// via GetMissingMemberException.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCreateAnyTriggerGrant>
		{
			public Builder(OraCreateAnyTriggerGrant origin = null) : base(origin) { }
			public override int TypeId
			{
				get { return OraConstants.CreateAnyTriggerGrant; }
			}
			protected override OraCreateAnyTriggerGrant BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(CopyTrackerToken);
				try {
					return OraEmit.Instance.CreateAnyTriggerGrant(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		
	}
}
