/*
 * Represents an option node with three children in source order: an ExportWidth keyword, an Equal
 * operator and a value of type TdExportWidthValue, such as TdExportWidthDefault. Complete nodes
 * come from the validating internal constructors, from TdEmit through Copy and Replace, or from
 * the nested Builder, which exposes only ProfileValue. GetSlot and SlotCount give positional
 * access to the children, and the nested Serializer writes and reads them in that same order.
 * Error nodes built by NodeFactory carry only a location or raw text and leave the children null.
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
    using Builder = TdExportWidth.Builder;
    
    
    /// <summary>
    /// Derives from TdOption, so it can appear wherever that option base type is accepted.
    /// </summary>
    public class TdExportWidth
    : TdOption
    {
        public const string NodeName = "ExportWidth";
        
        public readonly TdKeyword ExportWidth;

        public readonly Miberia.AnsiSql.AST.SqlOperator Equal;

        public readonly TdExportWidthValue ProfileValue;

        /// <summary>
        /// MemberValidation throws or returns true, so exportWidth is always passed on unchanged;
        /// the conditional only places the null check in the constructor initializer, ahead of
        /// field assignment.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        internal TdExportWidth(
            TdKeyword exportWidth,
            Miberia.AnsiSql.AST.SqlOperator equal,
            TdExportWidthValue profileValue)
            : this(
                MemberValidation(exportWidth, equal, profileValue) ? exportWidth : null,
                equal,
                profileValue,
                0)
        { }
        
        [ExcludeFromCodeCoverageAttribute]
        static bool MemberValidation(
            TdKeyword exportWidth,
            Miberia.AnsiSql.AST.SqlOperator equal,
            TdExportWidthValue profileValue)
        {
            // Only the first null member, checked in field order, is named; with exportWidth set,
            // equal null and profileValue null, the exception names "Equal".
            var missingMemberName = exportWidth is null ? "ExportWidth" : equal is null ? "Equal" : profileValue is null ? "ProfileValue" : null;
            if (missingMemberName != null)
            {
                throw new System.ArgumentNullException(missingMemberName, "TdExportWidth must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Unvalidated constructor; __filler is ignored and only tells this overload apart from the
        /// validating one with the same three children. Deserialization goes through here with 0.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected TdExportWidth(
            TdKeyword exportWidth,
            Miberia.AnsiSql.AST.SqlOperator equal,
            TdExportWidthValue profileValue,
            int __filler)
        :
            base(0)
        {
            this.ExportWidth = exportWidth;
            this.Equal = equal;
            this.ProfileValue = profileValue;
        }
        /// <summary>
        /// Validates like the three-argument constructor and also stores the location passed by
        /// reference, with the error flag set to false.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        internal TdExportWidth(
            TdKeyword exportWidth,
            Miberia.AnsiSql.AST.SqlOperator equal,
            TdExportWidthValue profileValue,
            ref LocationInfo locationInfo)
            :this(
                ref locationInfo,
                MemberValidation(exportWidth, equal, profileValue) ? exportWidth : null,
                equal,
                profileValue)
        { }
        
        [ExcludeFromCodeCoverageAttribute]
        protected TdExportWidth(
            ref LocationInfo locationInfo,
            TdKeyword exportWidth,
            Miberia.AnsiSql.AST.SqlOperator equal,
            TdExportWidthValue profileValue)
            : base(ref locationInfo, false)
        {
            this.ExportWidth = exportWidth;
            this.Equal = equal;
            this.ProfileValue = profileValue;
        }
        
        /// <summary>
        /// Leaves all children null and lets the caller choose the error flag.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected TdExportWidth(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Target of NodeFactory.CreateErrorNode for raw text; no children are set.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected internal TdExportWidth(
            Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// Always passes true as the error flag; NodeFactory uses it for location-only error nodes.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected internal TdExportWidth(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverageAttribute]
        protected TdExportWidth(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Matches Builder.TypeId, both taken from TdConstants.ExportWidth.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.ExportWidth;
    
        /// <summary>
        /// Positions follow source order: 0 the keyword, 1 the operator, 2 the value; any other
        /// index throws ArgumentException, in step with SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.ExportWidth);
                case 1: return slot.Fill(this.Equal);
                case 2: return slot.Fill(this.ProfileValue);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        
        /// <summary>
        /// Serializer key for this node type, returned by Serializer.Key and distinct from the keys
        /// of the other two node types here.
        /// </summary>
        const long uniqueKey = 639276723624418447L;
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdExportWidth>
        {
            public override long Key { get => uniqueKey; }
        
            protected override void WriteChildren(
                TdExportWidth node,
                SerializerContext ctx)
            {
                ctx.Write(node.ExportWidth);
                ctx.Write(node.Equal);
                ctx.Write(node.ProfileValue);
            }
        
            /// <summary>
            /// Reads keyword, operator and value in the order WriteChildren wrote them, then calls
            /// the unvalidated constructor, so a null child from the stream does not throw here.
            /// </summary>
            protected override TdExportWidth CreateObject(SerializerContext ctx)
            {
                return new TdExportWidth(
                    (TdKeyword) ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlOperator) ctx.Read(),
                    (TdExportWidthValue) ctx.Read(),
                    0);
            }
        }
        /// <summary>
        /// Lazily created by the Factory getter on first use and kept for later reads.
        /// </summary>
        static NodeFactory? factory;
        
        /// <summary>
        /// Builds error nodes from a location or raw text and creates a Builder from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Zenletia.Common.AST.Factory<TdExportWidth, Builder>
        {
            protected override TdExportWidth CreateErrorNode(ref LocationInfo location)
            {
                return new TdExportWidth(ref location);
            }
            
            protected override TdExportWidth CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdExportWidth(text);
            }

            public override Builder CreateBuilder(TdExportWidth node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdExportWidth, Builder> Factory
        {
            get => factory ?? (factory = new NodeFactory());
        }
        
        /// <summary>
        /// Only the value can be swapped; the keyword and the operator are always reused, and a
        /// null profileValue keeps the current value. The copy is reported to TrackCopy with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdExportWidth Copy(
            TdExportWidthValue? profileValue = null,
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var instance = TdEmit.Instance.CreateExportWidth(
                this.ExportWidth,
                this.Equal,
                profileValue ?? this.ProfileValue);
        
            this.TrackCopy(instance, trackerTokenSource);
        
            return instance;
        }
        
        /// <summary>
        /// Applies the replacer to all three children, not only the value, and rebuilds the node
        /// through TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateExportWidth(
                ctx.Apply(this.ExportWidth),
                ctx.Apply(this.Equal),
                ctx.Apply(this.ProfileValue));
        }
        
    
        /// <summary>
        /// Builder that exposes only the value; the keyword and operator are kept from the origin
        /// when one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdExportWidth>
        {
            /// <summary>
            /// Seeds ProfileValue from the origin; without an origin it starts unset.
            /// </summary>
            public Builder(TdExportWidth? origin = null)
                :base(origin)
            {
                if (origin != null)
                {
                    profileValue.Value = origin.ProfileValue;
                }
            }
            
            public override int TypeId => TdConstants.ExportWidth;

            Member<TdExportWidthValue> profileValue;
            public TdExportWidthValue ProfileValue
            {
                get => profileValue.Value;
                set
                {
                    // Throws on null, so the setter never stores a null value.
                    profileValue.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ProfileValue value can't be null."), this);
                }
            }
            /// <summary>
            /// Obtains a nested builder for the value from the given factory, held in the
            /// profileValue member.
            /// </summary>
            public TBuilder GetProfileValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdExportWidthValue
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref profileValue);

            /// <summary>
            /// Installs an external builder as the source of the value; TNode must be a
            /// TdExportWidthValue.
            /// </summary>
            public void SetProfileValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdExportWidthValue
            {
                profileValue.SetBuilder(builder, this);
            }
            /// <summary>
            /// The static lambda returns a reference to the profileValue field, letting the proxy
            /// work on this builder's member in place.
            /// </summary>
            public MemberProxy<TdExportWidthValue> GetProfileValueSlot()
                => CreateMemberProxy<TdExportWidth.Builder, TdExportWidthValue>(this, static builder => ref builder.profileValue);

            /// <summary>
            /// With an origin, copies it using the current value and the builder's copy-tracker
            /// token. Without one, TdEmit builds a fresh node from the value and the collected
            /// comments, and any ArgumentNullException is turned into the builder's missing-member
            /// exception.
            /// </summary>
            protected override TdExportWidth BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(profileValue.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.ExportWidth(
                            profileValue.GetValue(),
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
