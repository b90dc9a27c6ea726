/*
 * Represents the Snowflake OTHER exception condition as a syntax node with a single keyword child,
 * usable wherever the ANSI SqlExceptionCondition is expected. Nodes come from the validating
 * constructors, the serializer, Copy, Replace or the nested Builder. The serializer and GetSlot
 * expose the keyword as the only child, and GetConditionType reports the condition as OTHER. The
 * Builder has no member setters, so it either copies its origin or asks SfEmit for a node given
 * only the comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.SnowFlake.Sql.Ast
{
    // SfExceptionOther
    //
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter",
        Justification = "Case based on owner metalanguage naming")]
    
    public class SfExceptionOther : SqlExceptionCondition, ISfAst
    {

        // NodeName
        //
        public new const string NodeName = "ExceptionOther";


        // InitToken
        //
        private static readonly Nil InitToken = SfLanguageServices.InitToken;


        /// <summary>
        /// Holds the OTHER keyword token; error-node constructors leave it unassigned.
        /// </summary>
        public readonly SfKeyword Other;

        //==========================================================================================
        // Constructors
        //==========================================================================================


        // SfExceptionOther --> OTHER
        // Filler for tail
        //
        [ExcludeFromCodeCoverage]
        internal SfExceptionOther(SfKeyword other): this(MemberValidation(other) ? other : null, 0) 
        { 
        }


        // MemberValidation
        //
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfKeyword other)
        {
            // A null keyword makes the constructors throw an ArgumentNullException naming Other.
            // Otherwise the method returns true, so it can run inside a this(...) argument list.
            var arg = other == null ? nameof(Other) : null;
            if (arg != null) 
                throw new ArgumentNullException(arg, $"{nameof(SfExceptionOther)} must not contain null members.");
            return true;
        }


        // Constructor for filler for tail
        //
        [ExcludeFromCodeCoverage]
        protected SfExceptionOther(SfKeyword other, int __filler)
        : base(0)
        {
            // Reading the static field makes sure the class's static initializer, which reads
            // SfLanguageServices.InitToken, has run before the instance is used.
            _ = InitToken;
            // The keyword isn't checked for null here. Only the constructors that call
            // MemberValidation reject a null keyword, and the serializer calls this one directly.
            Other = other;
        }


        // Initial
        //
        [ExcludeFromCodeCoverage]
        internal SfExceptionOther(SfKeyword other, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(other) ? other : null) { }

        /// <summary>
        /// The located constructor passes false as the base's isError flag, whereas the
        /// location-only constructor below passes true for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfExceptionOther(
                ref LocationInfo locationInfo,
                SfKeyword other
            )
           : base(ref locationInfo, false)
        {
            _ = InitToken;
            Other = other;
        }

        // Constructor for error nodes with parse errors.
        //
        [ExcludeFromCodeCoverage]
        protected SfExceptionOther(ref LocationInfo locationInfo, bool isError)
                : base (ref locationInfo, isError)
        {
            _ = InitToken;
        }


        // Constructor for error nodes.
        //
        [ExcludeFromCodeCoverage]
        internal protected SfExceptionOther(Sequence<PlainAtom> text)
                : base (text)
        {
            _ = InitToken;
        }


        // Constructor for error nodes with parse errors.
        //
        [ExcludeFromCodeCoverage]
        internal protected SfExceptionOther(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
        {
            _ = InitToken;
        }


        // Constructor for singleton for symbol
        //
        [ExcludeFromCodeCoverage]
        protected SfExceptionOther(PlainAtom node)
                : base (node)
        {
            _ = InitToken;
        }


        /// <summary>
        /// Reports the condition kind as a fixed string, independent of the keyword's own text.
        /// </summary>
        public override string GetConditionType()
        {
            return "OTHER";
        }

        //==========================================================================================
        // AST
        //==========================================================================================


        // AstType
        //
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.ExceptionOther; } }


        // GetSlot
        //
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // The keyword is the only child, matching a SlotCount of 1; any other index
                // throws.
                case 0: return slot.Fill(this.Other);
                default: throw new ArgumentException("Index out of bounds");
            }
        }


        // SlotCount
        //
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }


        //==========================================================================================
        // Miscellaneous
        //==========================================================================================


        // Factory
        //
        static NodeFactory factory = null;

        /// <summary>
        /// Created on first access and reused afterwards; it supplies error nodes and builders for
        /// this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfExceptionOther, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }


        //class NodeFactory
        //
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfExceptionOther, Builder>
        {
            protected override SfExceptionOther CreateErrorNode(ref LocationInfo location) { return new SfExceptionOther(ref location); }
            protected override SfExceptionOther CreateErrorNode(Sequence<PlainAtom> text) { return new SfExceptionOther(text); }
            public override Builder CreateBuilder(SfExceptionOther node) { return new Builder(node); }
        }


        // Serialization
        //
        private const long uniqueKey = 639276724023016884L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfExceptionOther>
        {
            /// <summary>
            /// A distinct key that marks serialized data as this node type.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SfExceptionOther node, SerializerContext ctx)
            {
                // Writes the keyword as a single child. CreateObject reads one child back and
                // casts it to SfKeyword, so the order and count on both sides must stay aligned.
                ctx.Write(node.Other);
            }

            protected override SfExceptionOther CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a null read back isn't rejected.
                return new SfExceptionOther((SfKeyword)ctx.Read(), 0);
            }
        }


        // Modifier (Copy)
        //
        [ExcludeFromCodeCoverage]
        public SfExceptionOther Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node is emitted with this node's keyword and then linked to the original
            // through the optional token source.
            var copy = SfEmit.Instance.CreateExceptionOther(this.Other );

            this.TrackCopy(copy, trackerTokenSource);

            return copy;
        }


        // Replace - Template
        //
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes the keyword through the replacer and emits a new node from the result.
            return SfEmit.Instance.CreateExceptionOther(ctx.Apply(this.Other));
        }
        
        
        // Service Provider
        //
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SfLanguageServices.Instance;
            }
        }
        
        
        // ====== Builder

        [ExcludeFromCodeCoverage]
        public class Builder :  CompoundBuilder<SfExceptionOther>
        {
            public Builder(SfExceptionOther origin = null) : base(origin)
            {
            }

            public override int TypeId => SfConstants.ExceptionOther;
            
    
            protected override SfExceptionOther BuildImpl()
            {
                // With an origin, the builder has nothing to change, so the result is just a
                // tracked copy of the origin.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the comments are passed. An ArgumentNullException
                    // from the emitter is converted into the framework's missing-member exception.
                    return SfEmit.Instance.ExceptionOther(
                        this.Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
