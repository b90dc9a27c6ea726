/*
 * Defines a WITH TIES node that adds a third keyword, Avg, after the With and Ties keywords it
 * inherits from SqlWithTies. The two internal constructors reject null members through
 * MemberValidation. The filler constructor that deserialization uses skips that check, and so do
 * the error constructors. GetSlot, the serializer, Copy and Replace all handle the three keywords
 * in the same With, Ties, Avg order. The nested Builder either copies an origin node or emits a
 * new one through TdEmit.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;


//<code>
namespace Miberia.T12Data.Sql.Ast {
	[ExcludeFromCodeCoverageAttribute]
    public class TdWithTies: SqlWithTies
    {        
        [AfterAttribute(nameof(Ties))]
        public readonly SqlKeyword Avg;

        /// <summary>
        /// With always passes through unchanged, because MemberValidation either returns true or
        /// throws; the ternary only makes validation run before the constructor chains.
        /// </summary>
        internal TdWithTies( SqlKeyword with, SqlKeyword ties, SqlKeyword avg): 
            this ( MemberValidation( with, ties, avg) ? with : null, ties, avg, 0){}

        private static bool MemberValidation(SqlKeyword with, SqlKeyword ties, SqlKeyword avg) {
		    // Members are checked in declaration order and only the first null is reported, e.g.
		    // with set but ties and avg null gives an ArgumentNullException naming Ties.
		    string nullMember = (with == null) ? nameof(With)
		    : (ties == null) ? nameof(Ties)
		    : (avg == null) ? nameof(Avg)
		    : null;
		    if(nullMember != null) throw new ArgumentNullException(nullMember, "TdWithTies must not contain null members.");
		    return true;
	    }

	    protected TdWithTies(SqlKeyword with, SqlKeyword ties, SqlKeyword avg, int __filler):
		    base(with, ties, 0) {
		    // Reading the static token ties every constructor to the static constructor, which
		    // copies TdLanguageServices.InitToken.
		    _ = TdWithTies.InitToken;
		    this.Avg = avg;
	    }

	    internal TdWithTies(SqlKeyword with, SqlKeyword ties, SqlKeyword avg, ref LocationInfo locationInfo): 
		    this (ref locationInfo, MemberValidation( with, ties, avg) ? with : null, ties, avg) { }

	    protected TdWithTies(ref LocationInfo locationInfo, SqlKeyword with, SqlKeyword ties, SqlKeyword avg):
		    base(ref locationInfo, with, ties) {
		    _ = TdWithTies.InitToken;
		    this.Avg = avg;
	    }

	    protected TdWithTies(ref LocationInfo locationInfo, bool isError):
		    base(ref locationInfo, isError) {
		    _ = TdWithTies.InitToken;
	    }

    	protected internal TdWithTies(Sequence<PlainAtom> text):
	    	base(text) {
		    _ = TdWithTies.InitToken;
	    }

	    protected internal TdWithTies(ref LocationInfo locationInfo):
        	base(ref locationInfo, true) {
		    _ = TdWithTies.InitToken;
        }

	    protected TdWithTies(PlainAtom node):
	    	base(node) {
		    _ = TdWithTies.InitToken;
	    }

	    public const string NodeName = "WithTies";
	    protected override int AstType { get { return TdConstants.WithTies; } }

    	/// <summary>
    	/// Slot order must match the serializer's write order and Replace's argument order; index 3
    	/// or higher, and any negative index, throws ArgumentException.
    	/// </summary>
    	protected override int GetSlot(int index, ref Slot slot) {
	  		switch(index) {
				case 0: return slot.Fill(this.With);
				case 1: return slot.Fill(this.Ties);
				case 2: return slot.Fill(this.Avg);
				default: throw new ArgumentException("Index out of bounds");
	  	   }
	    }

        protected override int SlotCount { get { return 3; } }

		private static readonly Nil InitToken;

		private const long uniqueKey = 639276723624354639L;

		static TdWithTies() {
			InitToken = TdLanguageServices.InitToken;
		}

		public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

		private static NodeFactory factory;
		/// <summary>
		/// The factory is created on first access and reused afterwards.
		/// </summary>
		public static Factory<TdWithTies, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		private class NodeFactory : Factory<TdWithTies, Builder> 
		{
			protected override TdWithTies CreateErrorNode(ref LocationInfo location) { 			
				return new TdWithTies(ref location); 
			}

			protected override TdWithTies CreateErrorNode(Sequence<PlainAtom> text) { 
				return new TdWithTies(text); 
			}

			public override Builder CreateBuilder(TdWithTies node) {
				return new Builder(node);
			}
		}

#region Serialization
        [ExcludeFromCodeCoverage, Export(typeof (ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<TdWithTies> 
		{
            public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdWithTies node, SerializerContext ctx) {
		       ctx.Write(node.With);
                ctx.Write(node.Ties);
                ctx.Write(node.Avg);
			}

			protected override TdWithTies CreateObject(SerializerContext ctx) { 
				// C# evaluates arguments left to right, so the three reads return With, Ties and
				// Avg in the order WriteChildren wrote them; this filler constructor does not run
				// MemberValidation.
				return new TdWithTies((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
#endregion

        [ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdWithTies>
		{
			public Builder(TdWithTies origin = null) : base(origin) {
            }

			public override int TypeId { get { return TdConstants.WithTies; } }

		    protected override TdWithTies BuildImpl() { 
		    	// With an origin, the builder returns a copy of it and ignores its own state;
		    	// otherwise any ArgumentNullException from TdEmit is rethrown through
		    	// GetMissingMemberException.
		    	if(this.Origin != null) return this.Origin.Copy(this.CopyTrackerToken);
		    	try {  
            		return TdEmit.Instance.WithTies(Comments);
            	}
		    	catch (System.ArgumentNullException e) {
		    		throw base.GetMissingMemberException(e);
		    	}
			}
        }

		public TdWithTies Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes the current three keywords to CreateWithTies, then records the copy against
            // the optional tracker token source.
            var node = TdEmit.Instance.CreateWithTies(With, Ties, Avg);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

		protected override Compound Replace(ReplacerContext ctx)
		{
			// Builds a new node from ctx.Apply on each keyword, in slot order.
			return TdEmit.Instance.CreateWithTies(ctx.Apply<SqlKeyword>(With), ctx.Apply<SqlKeyword>(Ties), ctx.Apply<SqlKeyword>(Avg));
		}
    }
}
//</code>
