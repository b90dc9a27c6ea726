/*
 * Models a data type node made of one keyword, kept in Byteint and exposed as its only child slot.
 * Internal constructors reject a null keyword, protected ones skip that check for deserialization,
 * and error-node constructors serve the nested factory. Copy, Replace and the Builder all create
 * new nodes through SfEmit.Instance, while the exported Serializer writes and reads the single
 * child in matching order.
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
    public class SfByteintType : SfDataType
    {
        new public const string NodeName = "ByteintType";
        public readonly SfKeyword Byteint;
        

        public override IEnumerable<string> Names
        {
            get
            {
                // Yields one empty string rather than the keyword text; GetName is where that text
                // comes from.
                yield return string.Empty;
            }
        }

        /// <summary>
        /// Ignores format and converts the keyword's Kind to text, so Byteint must be non-null
        /// here; the error-node constructors leave it null.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return KeywordExt.ToText(Byteint.Kind);
        }

        /// <summary>
        /// Validation runs inside the initializer because nothing can execute before the chained
        /// call; MemberValidation either throws or returns true, so the keyword passes through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfByteintType(SfKeyword byteint)
            : this (MemberValidation(byteint) ? byteint : (SfKeyword)null
                , 0)
        {
        }
        
        /// <summary>
        /// Throws ArgumentNullException naming Byteint when the keyword is null, otherwise returns
        /// true so the call can sit in a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfKeyword byteint)
        {
            string argName = null;
            if (byteint == null) argName = "Byteint";
            if (argName != null) throw new ArgumentNullException(argName, "SfByteintType must not contain null members.");
            
            return true;
        }
        /// <summary>
        /// The int parameter only separates this unchecked overload from the validating one; the
        /// Serializer calls it, so deserialized keywords skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfByteintType(SfKeyword byteint, int __filler)
            : base (0)
        {
            this.Byteint = byteint;
        }
        [ExcludeFromCodeCoverage]
        internal SfByteintType(SfKeyword byteint, ref LocationInfo locationInfo)
            : this (ref locationInfo
                , MemberValidation(byteint) ? byteint : (SfKeyword)null)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SfByteintType(ref LocationInfo locationInfo, SfKeyword byteint)
            : base (ref locationInfo, false)
        {
            this.Byteint = byteint;
        }
        [ExcludeFromCodeCoverage]
        protected SfByteintType(ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {

        }
        
        [ExcludeFromCodeCoverage]
        protected internal SfByteintType(Sequence<PlainAtom> text)
            : base (text)
        {
        }
        
        /// <summary>
        /// Error node at a location: passes true as isError and leaves Byteint null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfByteintType(ref LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfByteintType(PlainAtom node)
            : base (node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.ByteintType; } }

        /// <summary>
        /// Only index 0 exists and holds the keyword; any other index throws, matching SlotCount of
        /// 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Byteint);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        /// <summary>
        /// Created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfByteintType, SfByteintType.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory937());
            }
        }
        /// <summary>
        /// Emits a new node over the same keyword, then records the original-to-copy link through
        /// the tracker source, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfByteintType Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfByteintType obj = SfEmit.Instance.CreateByteintType(this.Byteint);
            ((Compound)this).TrackCopy((Compound)obj, trackerTokenSource);
            return obj;
        }
        [ExcludeFromCodeCoverage]
        private class Factory937 : Factory<SfByteintType, SfByteintType.Builder>
        {
            protected override SfByteintType CreateErrorNode(ref LocationInfo location)
            {
                return new SfByteintType(ref location);
            }
            protected override SfByteintType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfByteintType(text);
            }
            public override SfByteintType.Builder CreateBuilder(SfByteintType node)
            {
                return new SfByteintType.Builder(node);
            }
        }
        private static Factory937 factory;
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; WriteChildren writes exactly one child
        /// and CreateObject reads exactly one back, so the two must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfByteintType>
        {
            public override Int64 Key
            {
                get { return SfByteintType.uniqueKey; }
            }
            protected override void WriteChildren(SfByteintType node, SerializerContext ctx)
            {
                ctx.Write<SfKeyword>(node.Byteint);
            }
                        
            protected override SfByteintType CreateObject(SerializerContext ctx)
            {
    
                return new SfByteintType((SfKeyword)ctx.Read(), 0);
            }
        }
        private const Int64 uniqueKey = 637795730219182132L;
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateByteintType(ctx.Apply<SfKeyword>(this.Byteint));
        }

        [ExcludeFromCodeCoverage]
        public new class Builder
            : CompoundBuilder<SfByteintType>
        {
            public Builder(SfByteintType origin = null)
                : base(origin)
            {
            }
            public override Int32 TypeId => SfConstants.ByteintType;

            /// <summary>
            /// An origin yields a copy of it tagged with the builder's tracker token; otherwise a
            /// node is emitted from the builder's comments, and any ArgumentNullException there
            /// becomes the exception GetMissingMemberException returns.
            /// </summary>
            protected override SfByteintType BuildImpl()
            {
                if (this.Origin != null)
                    return ((SfByteintType)((BaseBuilder)this). Origin).Copy(((BaseBuilder)this).CopyTrackerToken);
                try
                {
                    return SfEmit.Instance.ByteintType(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}
