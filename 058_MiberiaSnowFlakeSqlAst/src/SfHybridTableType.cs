/*
 * Represents the HYBRID table scope keyword as an AST node with one SfKeyword child. The
 * validating internal constructors reject a null keyword before chaining to protected constructors
 * that store it. The error constructors, built from a location or from raw text, leave the keyword
 * null. The node exposes its child through a single slot, serializes that child, and creates
 * copies and replacements through SfEmit.Instance. Its Builder has no editable members, so
 * building either copies the origin or asks SfEmit for a new node with only comments supplied.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    #region Nodes
    /// <summary>
    /// AST node for HybridTableType.
    /// </summary>
    /// <remarks>
    /// Grammar Production:
    /// <code>
    /// HybridTableType(hybrid: SfKeyword) {
    /// }
    /// </code>
    /// </remarks>
    [ExcludeFromCodeCoverage]
    public class SfHybridTableType: SqlTableScope, ISfAst, ISqlHybridTableScope
    {
        /// <summary>
        /// A null keyword throws an ArgumentNullException naming Hybrid while the chained arguments
        /// are evaluated.
        /// </summary>
        internal SfHybridTableType(SfKeyword hybrid): this(SfHybridTableType.MemberValidation(hybrid) ? hybrid : null, filler: 0)
        {
        }

        private static bool MemberValidation(SfKeyword hybrid)
        {
            string nullMember = hybrid == null ? nameof(Hybrid) : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "SfHybridTableType must not contain null members.");
            }
            return true;
        }
        
        /// <summary>Constructor for SfHybridTableType where all members are required.</summary>
        protected SfHybridTableType(SfKeyword hybrid, int filler): base(0)
        {
            // Reading the static field ensures the static constructor, which copies
            // SfLanguageServices.InitToken, has run. Every constructor here repeats this read.
            _ = InitToken;
            Hybrid = hybrid;
        }

        internal SfHybridTableType(SfKeyword hybrid, ref LocationInfo locationInfo): 
            this(ref locationInfo, SfHybridTableType.MemberValidation(hybrid) ? hybrid : null)
        {
        }
        
        protected SfHybridTableType(ref LocationInfo locationInfo, SfKeyword hybrid): base(ref locationInfo, false)
        {
            _ = InitToken;
            Hybrid = hybrid;
        }

        /// <summary>Constructor for erroneous nodes.</summary>
        protected SfHybridTableType(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
            // Builds an error node, and Hybrid stays null.
            _ = InitToken;
        }

        protected internal SfHybridTableType(Sequence<PlainAtom> text): base(text)
        {
            _ = InitToken;
        }

        protected internal SfHybridTableType(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected SfHybridTableType(PlainAtom node): base(node)
        {
            _ = InitToken;
        }

        protected override int AstType => SfConstants.HybridTableType;
        /// <summary>
        /// Index 0 is the only slot, which matches SlotCount of 1. Any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Hybrid);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 1;

        public const string NodeName = "HybridTableType";

        private static readonly Nil InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        public static Zenletia.Common.AST.Factory<SfHybridTableType, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The Serializer returns this constant as its Key.
        /// </summary>
        private const long uniqueKey = 639276724022825677L;

        /// <summary>
        /// Gets or sets the Hybrid.
        /// </summary>
        public readonly SfKeyword Hybrid;

        private class NodeFactory: Zenletia.Common.AST.Factory<SfHybridTableType, Builder>
        {
            protected override SfHybridTableType CreateErrorNode(ref LocationInfo location)
            {
                return new SfHybridTableType(ref location);
            }

            protected override SfHybridTableType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfHybridTableType(text);
            }
            
            public override Builder CreateBuilder(SfHybridTableType node)
            {
                return new Builder(node);
            }
        }

        /// <summary>Copy method.</summary>
        public SfHybridTableType Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // No parameter can replace the keyword, so a copy always reuses Hybrid and differs
            // only in copy tracking.
            var result = SfEmit.Instance.CreateHybridTableType(Hybrid);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, the replacement path sends the keyword through the context, so the
            // keyword can be swapped here.
            return SfEmit.Instance.CreateHybridTableType(ctx.Apply<SfKeyword>(Hybrid));
        }

        public override Zenletia.Common.AST.LanguageServices Services => SfLanguageServices.Instance;

        static SfHybridTableType()
        {
            // Runs once before the type is first used. The instance constructors read InitToken
            // only after this has run.
            InitToken = SfLanguageServices.InitToken;
        }

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal sealed class Serializer: CompoundSerializer<SfHybridTableType>
        {
            public override long Key => SfHybridTableType.uniqueKey;
            protected override void WriteChildren(SfHybridTableType node, SerializerContext ctx)
            {
                ctx.Write<SfKeyword>(node.Hybrid);
            }
            protected override SfHybridTableType CreateObject(SerializerContext ctx)
            {
                // Reads back the one child written by WriteChildren and stores it through the
                // filler constructor, which does not validate.
                return new SfHybridTableType((SfKeyword)ctx.Read(), filler: 0);
            }
        }
        #endregion
        #endregion
        
        #region Builder

        /// <summary>
        /// Declares no members of its own, so it carries only what CompoundBuilder provides.
        /// </summary>
        public class Builder : CompoundBuilder<SfHybridTableType>
        {
            public Builder(SfHybridTableType origin = null): base(origin)
            {
            }

            public override int TypeId => SfConstants.HybridTableType;
            protected override SfHybridTableType BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the result is the same as Copy, and it carries the builder's
                    // copy tracker token.
                    return Origin.Copy(trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // For a new node only the comments are passed; the HYBRID keyword itself is
                    // left to SfEmit.
                    return SfEmit.Instance.HybridTableType(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from SfEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
