/*
 * Represents the DEFAULT choice of a TdExportWidthValue as a node whose single child is the
 * DEFAULT keyword. It follows the same pattern as the other node types: validating and unvalidated
 * constructors, error-node constructors used by NodeFactory, positional access through GetSlot, a
 * MEF-exported Serializer, Copy and Replace through TdEmit, and a Builder. Because the keyword is
 * its only child, the Builder has no settable members and builds either a copy of its origin or a
 * fresh node from the collected comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using static Zenletia.Common.AST.BaseBuilder;
#nullable enable
namespace Miberia.T12Data.Sql.Ast
{
    using Builder = TdExportWidthDefault.Builder;
    
    
    /// <summary>
    /// Subclass of TdExportWidthValue, so it can fill the ProfileValue child of TdExportWidth.
    /// </summary>
    public class TdExportWidthDefault
    : TdExportWidthValue
    {
        public const string NodeName = "ExportWidthDefault";
        
        public readonly Miberia.AnsiSql.AST.SqlKeyword Default;

        [ExcludeFromCodeCoverageAttribute]
        internal TdExportWidthDefault(
            Miberia.AnsiSql.AST.SqlKeyword @default)
            : this(
                MemberValidation(@default) ? @default : null,
                0)
        { }
        
        [ExcludeFromCodeCoverageAttribute]
        static bool MemberValidation(
            Miberia.AnsiSql.AST.SqlKeyword @default)
        {
            // With a single member, a null keyword always throws with the parameter name
            // "Default".
            var missingMemberName = @default is null ? "Default" : null;
            if (missingMemberName != null)
            {
                throw new System.ArgumentNullException(missingMemberName, "TdExportWidthDefault must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Unvalidated constructor; __filler only separates it from the one-argument validating
        /// overload, and the Serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected TdExportWidthDefault(
            Miberia.AnsiSql.AST.SqlKeyword @default,
            int __filler)
        :
            base(0)
        {
            this.Default = @default;
        }
        /// <summary>
        /// Validates the keyword, then stores it together with the location passed by reference,
        /// with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        internal TdExportWidthDefault(
            Miberia.AnsiSql.AST.SqlKeyword @default,
            ref LocationInfo locationInfo)
            :this(
                ref locationInfo,
                MemberValidation(@default) ? @default : null)
        { }
        
        [ExcludeFromCodeCoverageAttribute]
        protected TdExportWidthDefault(
            ref LocationInfo locationInfo,
            Miberia.AnsiSql.AST.SqlKeyword @default)
            : base(ref locationInfo, false)
        {
            this.Default = @default;
        }
        
        /// <summary>
        /// Sets no child, so Default stays null; the caller decides the error flag.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected TdExportWidthDefault(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverageAttribute]
        protected internal TdExportWidthDefault(
            Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// Passes true as the error flag; NodeFactory uses it to create location-only error nodes.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected internal TdExportWidthDefault(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverageAttribute]
        protected TdExportWidthDefault(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.ExportWidthDefault;
    
        /// <summary>
        /// Only index 0, the DEFAULT keyword, is valid; any other index throws ArgumentException,
        /// matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Default);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        /// <summary>
        /// Key returned by Serializer.Key for this node type, different from those of TdDropUser
        /// and TdExportWidth.
        /// </summary>
        const long uniqueKey = 639276723624419414L;
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdExportWidthDefault>
        {
            public override long Key { get => uniqueKey; }
        
            protected override void WriteChildren(
                TdExportWidthDefault node,
                SerializerContext ctx)
            {
                ctx.Write(node.Default);
            }
        
            /// <summary>
            /// Reads back the single keyword and bypasses validation through the unvalidated
            /// constructor, so a null keyword from the stream is kept as is.
            /// </summary>
            protected override TdExportWidthDefault CreateObject(SerializerContext ctx)
            {
                return new TdExportWidthDefault(
                    (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(),
                    0);
            }
        }
        /// <summary>
        /// Filled in on the first read of Factory and then reused.
        /// </summary>
        static NodeFactory? factory;
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Zenletia.Common.AST.Factory<TdExportWidthDefault, Builder>
        {
            protected override TdExportWidthDefault CreateErrorNode(ref LocationInfo location)
            {
                return new TdExportWidthDefault(ref location);
            }
            
            protected override TdExportWidthDefault CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdExportWidthDefault(text);
            }

            public override Builder CreateBuilder(TdExportWidthDefault node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdExportWidthDefault, Builder> Factory
        {
            get => factory ?? (factory = new NodeFactory());
        }
        
        /// <summary>
        /// With nothing to replace, Copy rebuilds the node from the same keyword through TdEmit and
        /// passes it with the optional token source to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdExportWidthDefault Copy(
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var instance = TdEmit.Instance.CreateExportWidthDefault(
                this.Default);
        
            this.TrackCopy(instance, trackerTokenSource);
        
            return instance;
        }
        
        /// <summary>
        /// Rebuilds through TdEmit from the replacer's result for the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateExportWidthDefault(
                ctx.Apply(this.Default));
        }
        
    
        /// <summary>
        /// Has no member fields: the keyword cannot be set through the builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdExportWidthDefault>
        {
            /// <summary>
            /// The origin, if any, is kept by the base class and only used by BuildImpl.
            /// </summary>
            public Builder(TdExportWidthDefault? origin = null)
                :base(origin)
            {
            }
            
            public override int TypeId => TdConstants.ExportWidthDefault;

            /// <summary>
            /// With an origin, returns a copy tagged with the builder's copy-tracker token.
            /// Otherwise TdEmit creates the node from the collected comments alone, and an
            /// ArgumentNullException is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TdExportWidthDefault BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.ExportWidthDefault(
                            Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
