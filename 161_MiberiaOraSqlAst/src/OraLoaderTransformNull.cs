/*
 * Represents the NULL form of a loader transform option: an immutable compound whose only child is
 * the Null keyword. It follows the same pattern as OraLoaderTransform, with validating
 * constructors that reject a null keyword, error constructors that leave it unset, a single slot,
 * and a serializer that writes and reads that one child. Copy, Replace and the Builder rebuild the
 * node through OraEmit, and the Builder has no editable member.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    
    
    /// <summary>
    /// Can stand as the TransformOption child of OraLoaderTransform because it derives from
    /// OraLoaderTransformOption.
    /// </summary>
    public class OraLoaderTransformNull : OraLoaderTransformOption 
              
    {
        
        public readonly SqlKeyword Null;
        
        public const string NodeName = "LoaderTransformNull";
        
        private static NodeFactory factory;
        
        private const long uniqueKey = 639276723778548267L;
        
        /// <summary>
        /// The validation call runs inside the constructor initializer, so a null keyword throws
        /// ArgumentNullException with parameter name Null before the field is set, and a non-null
        /// one passes through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal OraLoaderTransformNull(SqlKeyword @null) : 
                this(MemberValidation(@null)? @null: null, 0)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(SqlKeyword @null)
        {
            var __string = ((@null == null)? "Null": null);
            if ((__string != null))
            {
                throw new System.ArgumentNullException(__string, "OraLoaderTransformNull must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The int parameter only separates this overload from the validating one; the serializer
        /// uses it to assign the keyword without a check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraLoaderTransformNull(SqlKeyword @null, int __filler) : 
                base(0)
        {
            this.Null = @null;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal OraLoaderTransformNull(SqlKeyword @null, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(@null)? @null: null))
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraLoaderTransformNull(ref LocationInfo locationInfo, SqlKeyword @null) : 
                base(ref locationInfo, false)
        {
            this.Null = @null;
        }
        
        /// <summary>
        /// Error-node constructors leave Null unassigned, so it stays null on such nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraLoaderTransformNull(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal OraLoaderTransformNull(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal OraLoaderTransformNull(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected OraLoaderTransformNull(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return OraConstants.LoaderTransformNull;
            }
        }
        
        /// <summary>
        /// Only index 0 is valid, matching a SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Null);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        /// <summary>
        /// Hides the base Factory with one typed to this node and its Builder; it is created on
        /// first access and then reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public new static Zenletia.Common.AST.Factory<OraLoaderTransformNull, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Takes no member arguments, so the copy always reuses this node's Null keyword; only the
        /// tracker token source varies.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public OraLoaderTransformNull Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateLoaderTransformNull(this.Null);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Rebuilds the node from whatever the replacer context makes of the single keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateLoaderTransformNull(ctx.Apply(this.Null));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraLoaderTransformNull, Builder>
        {
            
            protected override OraLoaderTransformNull CreateErrorNode(ref LocationInfo location)
            {
                return new OraLoaderTransformNull(ref location);
            }
            
            protected override OraLoaderTransformNull CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraLoaderTransformNull(text);
            }
            
            public override Builder CreateBuilder(OraLoaderTransformNull node)
            {
                return new Builder(node);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraLoaderTransformNull>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the single child; CreateObject reads it back with a cast and the
            /// non-validating overload.
            /// </summary>
            protected override void WriteChildren(OraLoaderTransformNull node, SerializerContext ctx)
            {
                ctx.Write(node.Null);
            }
            
            protected override OraLoaderTransformNull CreateObject(SerializerContext ctx)
            {
                return new OraLoaderTransformNull(((SqlKeyword)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// Has no member fields, so building from an origin just copies it, and building from
        /// scratch passes only the comments to OraEmit.LoaderTransformNull, leaving the keyword to
        /// that call.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraLoaderTransformNull>
        {
            
            public Builder(OraLoaderTransformNull origin = null) : 
                    base(origin)
            {
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.LoaderTransformNull;
                }
            }
            
            /// <summary>
            /// An ArgumentNullException raised while creating a fresh node is rethrown as the
            /// missing-member exception from GetMissingMemberException.
            /// </summary>
            protected override OraLoaderTransformNull BuildImpl()
            {
                if ((base.Origin != null))
                {
                    return base.Origin.Copy(base.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.LoaderTransformNull(this.Comments);
                }
                catch (System.ArgumentNullException exc)
                {
                    throw base.GetMissingMemberException(exc);
                }
            }
        }
    }
}
