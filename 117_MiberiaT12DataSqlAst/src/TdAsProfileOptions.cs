/*
 * Immutable syntax node holding an Aas keyword followed by a comma-separated sequence of TdOption
 * items. The internal constructors reject null members through MemberValidation and then hand off
 * to protected constructors that only assign fields. Other constructors build error nodes from a
 * location or raw text, leaving both members unset. GetSlot and SlotCount expose the two children
 * by index for traversal, while Copy and Replace produce new nodes through TdEmit, and NodeFactory
 * supplies error nodes and builders.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System.Linq;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;

    public partial class TdAsProfileOptions : TdCompound
    {
        public readonly SqlKeyword Aas;
        public readonly Sequence<TdOption, SqlComma> CreateOptions;

        public new const string NodeName = "AsProfileOptions";

        private const long uniqueKey = 639276723624395628L;

        [ExcludeFromCodeCoverage]
        internal TdAsProfileOptions(SqlKeyword aas, Sequence<TdOption, SqlComma> createOptions)
            : this(MemberValidation(aas, createOptions) ? aas : null, createOptions, 0)
        {
        }

        /// <summary>
        /// Called inside constructor initializers so the null check runs before the base
        /// constructor. It either throws or returns true, so the conditional there always passes
        /// aas through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword aas, Sequence<TdOption, SqlComma> createOptions)
        {
            // Aas is checked first, so when both members are null the exception names "Aas".
            var memberErrorName = aas == null ? "Aas" : createOptions == null ? "CreateOptions" : null;
            if (memberErrorName != null)
            {
                throw new System.ArgumentNullException(memberErrorName, $"TdAsProfileOptions must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int only separates this unchecked overload from the validating one with the
        /// same member parameters; the serializer's CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAsProfileOptions(SqlKeyword aas, Sequence<TdOption, SqlComma> createOptions, int @__filler)
            : base(0)
        {
            Aas = aas;
            CreateOptions = createOptions;
        }

        [ExcludeFromCodeCoverage]
        internal TdAsProfileOptions(SqlKeyword aas, Sequence<TdOption, SqlComma> createOptions, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(aas, createOptions) ? aas : null, createOptions)
        {
        }

        /// <summary>
        /// Unchecked location-based counterpart; passes isError false, so the node counts as a
        /// normal parsed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAsProfileOptions(ref LocationInfo locationInfo, SqlKeyword aas, Sequence<TdOption, SqlComma> createOptions)
            : base(ref locationInfo, false)
        {
            Aas = aas;
            CreateOptions = createOptions;
        }

        /// <summary>
        /// Leaves Aas and CreateOptions null, so GetSlot and Copy on such a node work with null
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAsProfileOptions(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdAsProfileOptions(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node from a location only: isError is passed as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAsProfileOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAsProfileOptions(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.AsProfileOptions; } }


        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices follow member order and must stay in step with SlotCount (2): 0 is Aas, 1 is
            // CreateOptions.
            switch (index)
            {
                case 0: return slot.Fill(Aas);
                // The sequence fills the slot itself rather than going through slot.Fill as the
                // single keyword does.
                case 1: return CreateOptions.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
            
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        
        /// <summary>
        /// Gets the associated <see cref="Factory{TdAsProfileOptions, Builder}"/> for the 
        /// <see cref="TdAsProfileOptions"/> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdAsProfileOptions, Builder> Factory 
        { 
            // Created on first access and cached in the static field below.
            get { return factory ?? (factory = new NodeFactory()); }
        }
            
        static NodeFactory factory;
        
        /// <summary>
        ///   Creates a new <see cref="TdAsProfileOptions"/> node from the
        ///   provided members and <see cref="TdAsProfileOptions"/> node
        ///   as base. If not specified, any member (including
        ///   collection, optional and alternative members), or the
        ///   whole <paramref name="trackerTokenSource"/>, will be
        ///   copied from this instance. When specifying members,
        ///   if just one of a set of inter-dependent members is specified,
        ///   the rest will be considered as if explicitelly set to <c>null</c>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAsProfileOptions Copy(Sequence<TdOption, SqlComma> createOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Aas always comes from this instance, since Copy has no parameter for it; a null
            // createOptions keeps the current sequence. For example, Copy() yields a new node
            // equal in members to this one, then recorded by TrackCopy.
            TdAsProfileOptions result = TdEmit.Instance.CreateAsProfileOptions(Aas, createOptions == null ? CreateOptions : createOptions);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context before a new node is emitted, so a
            // replaced child yields a new parent.
            return TdEmit.Instance.CreateAsProfileOptions(ctx.Apply(Aas), ctx.Apply(CreateOptions));
        }

        /// <summary>
        /// A factory that creates and builds <see cref="TdAsProfileOptions"/>
        /// node instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdAsProfileOptions, Builder>
        {
            protected override TdAsProfileOptions CreateErrorNode(ref LocationInfo location) 
            { 
                return new TdAsProfileOptions(ref location);
            }

            protected override TdAsProfileOptions CreateErrorNode(Sequence<PlainAtom> text) 
            { 
                return new TdAsProfileOptions(text);
            }

            /// <summary>
            /// The builder starts from the given node, so building without changes can return that
            /// node through its Copy.
            /// </summary>
            public override TdAsProfileOptions.Builder CreateBuilder(TdAsProfileOptions node)
            {
                return new Builder(node);
            }
        }
    }
}
