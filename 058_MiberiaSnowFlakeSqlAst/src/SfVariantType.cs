/*
 * Models a data type node consisting of a single keyword, held in Variant and reported as the
 * node's one child slot. Validating internal constructors refuse a null keyword, the int-tagged
 * protected overload skips that check for the Serializer, and error-node constructors back the
 * nested factory. Copy, Replace and the Builder produce fresh nodes through SfEmit.Instance, and
 * the exported Serializer writes and reads that one child in the same order.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class SfVariantType : SfDataType
    {
        new public const string NodeName = "VariantType";
        public readonly SfKeyword Variant;
        

        public override IEnumerable<string> Names
        {
            get
            {
                // Produces a single empty string, not the keyword's text; GetName supplies that
                // text instead.
                yield return string.Empty;
            }
        }

        /// <summary>
        /// The format argument is not used; the result is the text of Variant's Kind, so Variant
        /// must be non-null, which error nodes do not ensure.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return KeywordExt.ToText(Variant.Kind);
        }

        /// <summary>
        /// The check sits in the initializer since no statement can run before the chained
        /// constructor; MemberValidation throws or returns true, so the keyword is forwarded as
        /// given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfVariantType(SfKeyword variant)
            : this (MemberValidation(variant) ? variant : (SfKeyword)null
                , 0)
        {
        }
        
        /// <summary>
        /// Throws ArgumentNullException naming Variant for a null keyword, else returns true so it
        /// fits inside a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfKeyword variant)
        {
            string argName = null;
            if (variant == null) argName = "Variant";
            if (argName != null) throw new ArgumentNullException(argName, "SfVariantType must not contain null members.");
            
            return true;
        }
        /// <summary>
        /// The extra int only tells this unchecked overload apart from the validating one;
        /// deserialization comes through here and so bypasses the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfVariantType(SfKeyword variant, int __filler)
            : base (0)
        {
            this.Variant = variant;
        }
        [ExcludeFromCodeCoverage]
        internal SfVariantType(SfKeyword variant, ref LocationInfo locationInfo)
            : this (ref locationInfo
                , MemberValidation(variant) ? variant : (SfKeyword)null)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SfVariantType(ref LocationInfo locationInfo, SfKeyword variant)
            : base (ref locationInfo, false)
        {
            this.Variant = variant;
        }
        [ExcludeFromCodeCoverage]
        protected SfVariantType(ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {

        }
        
        [ExcludeFromCodeCoverage]
        protected internal SfVariantType(Sequence<PlainAtom> text)
            : base (text)
        {
        }
        
        /// <summary>
        /// Error node at a location: isError is passed as true and Variant is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfVariantType(ref LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfVariantType(PlainAtom node)
            : base (node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.VariantType; } }

        /// <summary>
        /// Slot 0 is the keyword and the only valid index; other indexes throw, consistent with
        /// SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Variant);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        /// <summary>
        /// The factory is built on first access and kept in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfVariantType, SfVariantType.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory942());
            }
        }
        /// <summary>
        /// Emits a new node over the same keyword and then records the link from this node to the
        /// copy via the tracker source, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfVariantType Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfVariantType obj = SfEmit.Instance.CreateVariantType(this.Variant);
            ((Compound)this).TrackCopy((Compound)obj, trackerTokenSource);
            return obj;
        }
        [ExcludeFromCodeCoverage]
        private class Factory942 : Factory<SfVariantType, SfVariantType.Builder>
        {
            protected override SfVariantType CreateErrorNode(ref LocationInfo location)
            {
                return new SfVariantType(ref location);
            }
            protected override SfVariantType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfVariantType(text);
            }
            public override SfVariantType.Builder CreateBuilder(SfVariantType node)
            {
                return new SfVariantType.Builder(node);
            }
        }
        private static Factory942 factory;
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; one child is written and one read back,
        /// so WriteChildren and CreateObject must stay in step.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfVariantType>
        {
            public override Int64 Key
            {
                get { return SfVariantType.uniqueKey; }
            }
            protected override void WriteChildren(SfVariantType node, SerializerContext ctx)
            {
                ctx.Write<SfKeyword>(node.Variant);
            }
                        
            protected override SfVariantType CreateObject(SerializerContext ctx)
            {
    
                return new SfVariantType((SfKeyword)ctx.Read(), 0);
            }
        }
        private const Int64 uniqueKey = 637795730219205764L;
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateVariantType(ctx.Apply<SfKeyword>(this.Variant));
        }

        [ExcludeFromCodeCoverage]
        public new class Builder
            : CompoundBuilder<SfVariantType>
        {
            public Builder(SfVariantType origin = null)
                : base(origin)
            {
            }
            public override Int32 TypeId => SfConstants.VariantType;

            /// <summary>
            /// With an origin set, returns a copy of that origin carrying the builder's tracker
            /// token; otherwise emits a node from the builder's comments, turning an
            /// ArgumentNullException into the exception from GetMissingMemberException.
            /// </summary>
            protected override SfVariantType BuildImpl()
            {
                if (this.Origin != null)
                    return ((SfVariantType)((BaseBuilder)this). Origin).Copy(((BaseBuilder)this).CopyTrackerToken);
                try
                {
                    return SfEmit.Instance.VariantType(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}
