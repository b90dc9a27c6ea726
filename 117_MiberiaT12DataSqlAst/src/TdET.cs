/*
 * Defines the 'ET' syntax-tree node, which its attributes place in the transaction statement
 * category under the END TRANSACTION grammar element, and which holds one keyword child. Nodes
 * come from four sources: validating constructors, error constructors that leave Et unset, the
 * nested factory, and deserialization. Copy and Replace emit new nodes through TdEmit.Instance.
 * Generic tree code sees the single child as slot 0, and the exported serializer writes and reads
 * it under a fixed key. The nested Builder either copies an origin node or asks TdEmit to emit a
 * fresh one, turning a null-argument failure into a missing-member error.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using System.ComponentModel.Composition;
    using System;
    using System.Diagnostics.CodeAnalysis;
    
    /// <summary>
    /// Represents a node of type 'TdET' in the AST
    /// </summary>
    [CategoryAttribute("Statement - Transaction", true, false)]
    [GrammarElementAttribute("END TRANSACTION", true, false)]
    public class TdET : SqlTransaction
    {
        /// <summary>
        /// MemberValidation throws for a null keyword and otherwise returns true, so the
        /// conditional always forwards et itself. The trailing 0 only selects the non-validating
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdET(TdKeyword et) : 
                this(MemberValidation(et) ? et : default, 0)
        {
        }

        /// <summary>
        /// Either returns true or throws ArgumentNullException naming the Et member, which is what
        /// lets it sit inside a constructor-initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword et)
        {
            string badMember = et is null ? nameof (Et) : null;
            if (badMember is not null)
            {
                throw new System.ArgumentNullException(
                    badMember, $"{nameof (TdET)} must not contain null members.");
            }
            
            return true;
        }

        /// <summary>
        /// Stores the keyword without checking it. The serializer also calls this overload, so
        /// deserialized nodes skip the null validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdET(TdKeyword et, int __filler) : base(0)
        {
            // Reading the static InitToken field makes the runtime run this class's static
            // initializers, which fetch TdLanguageServices.InitToken, before the instance is set
            // up.
            _ = InitToken;
            this.Et = et;
        }

        [ExcludeFromCodeCoverage]
        internal TdET(TdKeyword et, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(et) ? et : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdET(ref LocationInfo locationInfo, TdKeyword et) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Et = et;
        }

        /// <summary>
        /// This and the following constructors never assign Et, so it stays null on nodes made by
        /// them. This one passes the caller's isError flag straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdET(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdET(Sequence<PlainAtom> text) : 
                base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Marks the node as an error at the given location by passing true to the base; the
        /// factory uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdET(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdET(PlainAtom node) : 
                base(node)
        {
            _ = InitToken;
        }
        
        /// <summary>Gets the node name: "ET".</summary>
        public const string NodeName = "ET";

        /// <summary>
        /// Keyword child: non-null when built through the validating constructors, and null on
        /// error nodes.
        /// </summary>
        public readonly TdKeyword Et;
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.ET;
            }
        }

        /// <summary>
        /// Generic tree walkers reach Et as slot 0. Any other index throws, which matches SlotCount
        /// returning 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Et);

                default:
                {
                    throw new System.ArgumentException("Index out of bounds");
                }
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdET, Builder>
        {
            protected override TdET CreateErrorNode(ref LocationInfo location)
            {
                return new TdET(ref location);
            }

            protected override TdET CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdET(text);
            }

            public override Builder CreateBuilder(TdET node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created lazily by the Factory getter on first access and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>Create a new node of type 'TdET'.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdET, Builder> Factory
        {
            get {
                return factory ??= new NodeFactory();
            }
        }

        /// <summary>
        /// Perform a deep copy of the subtree rooted at this node.
        /// The resulting subtree will be detached and can be attached to any other tree.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdET Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes the current Et to TdEmit to emit a new node, then records the
            // original-to-copy relation through TrackCopy with the optional token source.
            TdET ret = TdEmit.Instance.CreateET(this.Et);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to the child first, and a new node is emitted around
            // the result. This node's readonly field stays as it was.
            TdET ret = TdEmit.Instance.CreateET(ctx.Apply(this.Et));
            return ret;
        }

        private static readonly Nil InitToken = TdLanguageServices.InitToken;
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Exported to MEF as an ISerializerDelegate. Key ties serialized data to this node type,
        /// and CreateObject must read children in the same order WriteChildren writes them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdET>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdET node, SerializerContext ctx)
            {
                ctx.Write(node.Et);
            }

            protected override TdET CreateObject(SerializerContext ctx)
            {
                return new TdET((TdKeyword)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723624032175L;
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdET>
        {
            public Builder(TdET origin = default) : 
                    base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.ET;
                }
            }

            protected override TdET BuildImpl()
            {
                // A builder made from an existing node returns a tracked copy of it instead of
                // emitting a new node.
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                
                try
                {
                    return TdEmit.Instance.ET(this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Re-throws a null-argument failure from TdEmit as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
