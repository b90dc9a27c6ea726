/*
 * Represents a single-child SQL syntax-tree node whose only member, Alias, is a
 * server-character-set keyword, and whose name is the text of that keyword's kind. The public
 * constructors first run MemberValidation, so a null Alias is rejected before construction; the
 * error-node constructors never set Alias. New nodes come from three places. The Builder either
 * copies an origin node through Copy or asks TdEmit for a fresh node. NodeFactory produces error
 * nodes and builders. Serializer writes the one child and reads it back through the constructor
 * that skips validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdServerCharacterSet
    {
        /// <summary>
        /// Gets the names.
        /// </summary>
        /// <value>The names.</value>
        public System.Collections.Generic.IEnumerable<string> Names
        {
            // Yields exactly one fixed element and never looks at Alias or any other instance
            // state.
            get
            {
                yield return "";
            }
        }
                
        /// <summary>
        /// Gets the textual representation of this node in the specified name format.
        /// </summary>
        public string GetName(NameFormat format)
        {
			// The format argument is ignored: the result is always the text of Alias.Kind,
			// whatever format is requested.
			return Alias.Kind.ToText();
		}
        public const string NodeName = "ServerCharacterSet";
    }

    #region Atoms
    #endregion Atoms

    #region TdServerCharacterSet
    public partial class TdServerCharacterSet : SqlCompound, ISqlName, IT12DataAst
    {

#region Accessors
        /// <summary>
        /// The node's only child. The validating constructors guarantee it is non-null, while the
        /// error-node constructors leave it unset. GetSlot exposes it as slot 0.
        /// </summary>
        public readonly TdServerCharacterSetKeyword Alias;

        /// <summary>
        /// Assigned once by the static constructor from TdLanguageServices.InitToken; every
        /// instance constructor reads it and discards the value.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Created lazily by the Factory property and then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key as the identifier of this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723624268402L;
#endregion Accessors

#region Constructors
// Summary:
//      Initializes a new instance of the <see cref="TdServerCharacterSet"/> class.
        [ExcludeFromCodeCoverage]
        internal TdServerCharacterSet(TdServerCharacterSetKeyword @alias)
            :this(
                  MemberValidation(@alias)?@alias:null					  
                  ,0
                  )            
        { }        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdServerCharacterSetKeyword @alias) 
        {
            var paramName = @alias == null? "Alias": null;
					
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TdServerCharacterSet must not contain null members.");
            }                        
            return true; 
        }
        /// <summary>
        /// The unused int parameter only separates this overload from the validating one. No check
        /// runs here, so Serializer.CreateObject can pass whatever ctx.Read() returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdServerCharacterSet(
            TdServerCharacterSetKeyword @alias
            , int __filler)
            : base(0)
        { 
            _ = InitToken;
            this.Alias = @alias;
        }
        /// <summary>
        /// Validates first, then forwards to the located constructor with the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdServerCharacterSet(TdServerCharacterSetKeyword @alias, ref LocationInfo locationInfo)
            : this (ref locationInfo, MemberValidation(@alias)?@alias:null) { }
        /// <summary>
        /// Passes isError as false to the base, marking this as a normal, well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdServerCharacterSet(ref LocationInfo locationInfo, TdServerCharacterSetKeyword @alias)
            : base(ref locationInfo, false)
        { 
            _ = InitToken;
            this.Alias = @alias;
        }
        /// <summary>
        /// Lets a caller choose the error flag explicitly; Alias stays unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected  TdServerCharacterSet(ref LocationInfo locationInfo, bool isError)
        : base (ref locationInfo, isError) { _ = InitToken; }
        /// <summary>
        /// Error node built from raw text atoms; Alias stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdServerCharacterSet(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        /// <summary>
        /// Always marks the node as an error (true) and leaves Alias null; NodeFactory uses this
        /// constructor for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdServerCharacterSet(ref LocationInfo locationInfo) 
            : base(ref locationInfo, /*mark*/true ) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected TdServerCharacterSet(PlainAtom node) : base(node) { _ = InitToken; }
#endregion Constructors

#region AstMethods
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.ServerCharacterSet; } }

        /// <summary>
        /// Index 0 yields Alias cast to Atom. Any other index, including negatives, throws, which
        /// matches SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill ((Atom)Alias);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

#endregion AstMethods
#region ImplementationDetails

        /// <summary>
        /// The factory is created on first access and the same instance is returned afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdServerCharacterSet, Builder> Factory
					{
						get { return factory ?? (factory = new NodeFactory()); } 
					}
        /// <summary>
        /// Creates a copy of this instance, possibly modified by the context.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public TdServerCharacterSet Copy(TdServerCharacterSetKeyword alias = default(TdServerCharacterSetKeyword), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null or omitted alias keeps the current Alias. For example, Copy() reproduces the
            // node as it is, while Copy(k) yields a node holding k. TrackCopy then records the
            // copy against this node using the optional token source.
            var copy = TdEmit.Instance.CreateServerCharacterSet(
                (/*alias*/alias == null)?Alias: /*alias*/alias);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply, so the context can substitute it. Unlike Copy, no
            // TrackCopy call is made here.
            var copy = TdEmit.Instance.CreateServerCharacterSet(
                ctx.Apply<TdServerCharacterSetKeyword>(Alias));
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
        /// Runs once, before first use of the type, and fills InitToken for the instance
        /// constructors.
        /// </summary>
        static TdServerCharacterSet()
        {
            InitToken = TdLanguageServices.InitToken;
        }

#endregion ImplementationDetails

#region Serialization
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdServerCharacterSet, Builder>
        { 
            /// <summary>
            /// Produces a location-based error node through the constructor that sets the error
            /// mark.
            /// </summary>
            protected override TdServerCharacterSet CreateErrorNode(ref LocationInfo location)
            {
                return new TdServerCharacterSet(ref location);
            }

            protected override TdServerCharacterSet CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdServerCharacterSet(text);
            }

            /// <summary>
            /// The returned builder starts from this node's current Alias.
            /// </summary>
            public override Builder CreateBuilder(TdServerCharacterSet node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdServerCharacterSet> 
        {
            /// <summary>
            /// Ties this serializer to the node type through the constant key.
            /// </summary>
            public override long Key { get { return TdServerCharacterSet.uniqueKey; } }

            protected override void WriteChildren (TdServerCharacterSet node, SerializerContext ctx)
            {    
                // Alias is the only child written, so CreateObject reads back exactly one value.
                ctx.Write<TdServerCharacterSetKeyword>(node.Alias);
            }

            protected override TdServerCharacterSet CreateObject (SerializerContext ctx)
            {
                // Uses the filler overload, so the deserialized keyword is assigned without the
                // null check.
                return new TdServerCharacterSet ((TdServerCharacterSetKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdServerCharacterSet>
        {
            /// <summary>
            /// Starts as null for a builder without an origin; it must be set before building.
            /// </summary>
            private TdServerCharacterSetKeyword @alias;
            
            public Builder(TdServerCharacterSet origin = null)
					: base(origin)
            {
                // With an origin, the builder starts from that node's Alias, so leaving Alias
                // untouched reproduces it.
                if (origin != null)
                {
                    this.@alias = origin.Alias;
                };
            }
            
            public override int TypeId { get { return TdConstants.ServerCharacterSet; } }
            
            /// <summary>
            /// Gets or sets the alias of the <see cref="TdServerCharacterSet"/> to build.
            /// </summary>
            public TdServerCharacterSetKeyword Alias
            { 
                get { return @alias; }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, BuildImpl
                    // passes the value to Copy, where null means "keep the original alias".
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Alias value can't be null.");
                    }
                    @alias = value;
                    // Records the change through the base builder.
                    SetModified(); 
                }
            }
        
            /// <summary>
            /// Builds the new <see cref="TdServerCharacterSet"/> instance
            /// </summary>
            protected override TdServerCharacterSet BuildImpl()
            {
                // With an origin, the result is a tracked copy using CopyTrackerToken. Otherwise
                // TdEmit builds a new node, and its ArgumentNullException for an unset Alias
                // becomes the builder's missing-member exception.
                if (Origin != null) {
                    return Origin.Copy(@alias, CopyTrackerToken);
                } else {
                    try {
                        return TdEmit.Instance.ServerCharacterSet(@alias);
                    } catch (ArgumentNullException e) {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
#endregion Serialization
    }
    #endregion TdServerCharacterSet

}
