/*
 * Syntax-tree node for a set quantifier whose only member, Unique, is an SQL keyword. The
 * quantifier text is read back directly from that keyword. Public constructors reject a null
 * keyword through MemberValidation, and error-node constructors leave it unset. The Builder has no
 * settable member: it copies an origin through Copy or asks TdEmit for a new node, passing only
 * its comments. Serializer writes the keyword and reads it back through the unvalidated
 * constructor.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdSetQuantifierUnique
    {
		/// <summary>
		/// Gets the text associated with the set quantifier.
		/// </summary>
		/// <returns></returns>
		public override string GetSetQuantifierText()
		{
			// Returns the keyword's Text, so the result is the keyword as it is stored in the
			// node.
			return Unique.Text;
		}

        public const string NodeName = "SetQuantifierUnique";
    }

    #region Atoms
    #endregion Atoms

    #region TdSetQuantifierUnique
    public partial class TdSetQuantifierUnique : SqlSetQuantifier
    {

#region Accessors
        /// <summary>
        /// The only child. It is non-null after the validating constructors and unset on error
        /// nodes; GetSlot exposes it as slot 0.
        /// </summary>
        public readonly SqlKeyword Unique;

        /// <summary>
        /// Filled by the static constructor from TdLanguageServices.InitToken and read, then
        /// discarded, by every instance constructor.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Serializer.Key returns this constant to identify the node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723624269366L;
#endregion Accessors

#region Constructors
// Summary:
//      Initializes a new instance of the <see cref="TdSetQuantifierUnique"/> class.
        [ExcludeFromCodeCoverage]
        internal TdSetQuantifierUnique(SqlKeyword unique)
            :this(
                  MemberValidation(unique)?unique:null					  
                  ,0
                  )            
        { }        
        /// <summary>
        /// Throws ArgumentNullException naming "Unique" for a null keyword and otherwise returns
        /// true, so the caller's ternary always forwards the argument unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword unique) 
        {
            var paramName = unique == null? "Unique": null;
					
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TdSetQuantifierUnique must not contain null members.");
            }                        
            return true; 
        }
        /// <summary>
        /// The int parameter exists only to select this unvalidated overload, which
        /// Serializer.CreateObject relies on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetQuantifierUnique(
            SqlKeyword unique
            , int __filler)
            : base(0)
        { 
            _ = InitToken;
            this.Unique = unique;
        }
        /// <summary>
        /// Runs validation before forwarding the keyword and its location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSetQuantifierUnique(SqlKeyword unique, ref LocationInfo locationInfo)
            : this (ref locationInfo, MemberValidation(unique)?unique:null) { }
        /// <summary>
        /// Sets the error flag to false for a normal located node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetQuantifierUnique(ref LocationInfo locationInfo, SqlKeyword unique)
            : base(ref locationInfo, false)
        { 
            _ = InitToken;
            this.Unique = unique;
        }
        /// <summary>
        /// Caller-chosen error flag; Unique is not assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected  TdSetQuantifierUnique(ref LocationInfo locationInfo, bool isError)
        : base (ref locationInfo, isError) { _ = InitToken; }
        /// <summary>
        /// Error node from raw text atoms, with no keyword assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdSetQuantifierUnique(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        /// <summary>
        /// Always marked as an error, with Unique null; NodeFactory uses it for location-based
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdSetQuantifierUnique(ref LocationInfo locationInfo) 
            : base(ref locationInfo, /*mark*/true ) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected TdSetQuantifierUnique(PlainAtom node) : base(node) { _ = InitToken; }
#endregion Constructors

#region AstMethods
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.SetQuantifierUnique; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid and returns Unique as an Atom; every other index throws,
            // consistent with SlotCount of 1.
            if (index == 0) return slot.Fill ((Atom)Unique);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

#endregion AstMethods
#region ImplementationDetails

        /// <summary>
        /// The factory is built on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdSetQuantifierUnique, Builder> Factory
					{
						get { return factory ?? (factory = new NodeFactory()); } 
					}
        /// <summary>
        /// Creates a copy of this instance, possibly modified by the context.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public TdSetQuantifierUnique Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // There are no member overrides, so the copy always reuses the same Unique keyword;
            // TrackCopy then links it to this node.
            var copy = TdEmit.Instance.CreateSetQuantifierUnique(
                Unique);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Only the keyword passes through ctx.Apply, and no copy tracking happens here.
            var copy = TdEmit.Instance.CreateSetQuantifierUnique(
                ctx.Apply<SqlKeyword>(Unique));
            return copy;
        }         

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Runs once per type and fills InitToken before any instance constructor reads it.
        /// </summary>
        static TdSetQuantifierUnique()
        {
            InitToken = TdLanguageServices.InitToken;
        }

#endregion ImplementationDetails

#region Serialization
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSetQuantifierUnique, Builder>
        { 
            /// <summary>
            /// Produces an error node flagged through the location-based constructor.
            /// </summary>
            protected override TdSetQuantifierUnique CreateErrorNode(ref LocationInfo location)
            {
                return new TdSetQuantifierUnique(ref location);
            }

            protected override TdSetQuantifierUnique CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdSetQuantifierUnique(text);
            }

            /// <summary>
            /// The builder only remembers this node as its origin.
            /// </summary>
            public override Builder CreateBuilder(TdSetQuantifierUnique node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdSetQuantifierUnique> 
        {
            public override long Key { get { return TdSetQuantifierUnique.uniqueKey; } }

            /// <summary>
            /// Writes the keyword, the node's single child.
            /// </summary>
            protected override void WriteChildren (TdSetQuantifierUnique node, SerializerContext ctx)
            {    
                ctx.Write<SqlKeyword>(node.Unique);
            }

            protected override TdSetQuantifierUnique CreateObject (SerializerContext ctx)
            {
                // Reads the single child back and bypasses null validation through the filler
                // overload.
                return new TdSetQuantifierUnique ((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdSetQuantifierUnique>
        {
            
            /// <summary>
            /// The builder holds no member of its own; any origin is kept by the base builder.
            /// </summary>
            public Builder(TdSetQuantifierUnique origin = null)
					: base(origin)
            {
            }
            
            public override int TypeId { get { return TdConstants.SetQuantifierUnique; } }
            
        
            /// <summary>
            /// Builds the new <see cref="TdSetQuantifierUnique"/> instance
            /// </summary>
            protected override TdSetQuantifierUnique BuildImpl()
            {
                // With an origin, the result is a tracked copy made with CopyTrackerToken.
                // Otherwise TdEmit gets only the builder's Comments, and any ArgumentNullException
                // it raises becomes a missing-member exception.
                if (Origin != null) {
                    return Origin.Copy(CopyTrackerToken);
                } else {
                    try {
                        return TdEmit.Instance.SetQuantifierUnique(Comments);
                    } catch (ArgumentNullException e) {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
#endregion Serialization
    }
    #endregion TdSetQuantifierUnique

}
