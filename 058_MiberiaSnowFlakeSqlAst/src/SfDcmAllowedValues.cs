/*
 * Models a DCM clause that pairs an identifier with an expression value as an immutable syntax
 * node, and both children are required. Null checks run through MemberValidation before the base
 * constructor, while the serializer's filler constructor skips them. Slots, Copy, Replace and
 * serialization all keep the order AllowedValues, then Value. The nested Builder holds both
 * children, but it keeps AllowedValues as a plain field and Value as a tracked member. With an
 * origin, building goes through Copy; without one, the node is emitted through SfEmit.Instance.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using SnowFlake.Script.Ast;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public class SfDcmAllowedValues : SfDcmClause
    {
        
        /// <summary>
        /// Slot 0 and the first child written by the serializer.
        /// </summary>
        public readonly SqlIdent AllowedValues;
        
        /// <summary>
        /// Slot 1. It can be set in the Builder either directly or through a nested builder.
        /// </summary>
        public readonly SqlExpr Value;
        
        public const string NodeName = "DcmAllowedValues";
        
        private static SfDcmAllowedValues.NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key, which ties serialized data of this type to this
        /// serializer.
        /// </summary>
        private const long uniqueKey = 639300328274167678;
        
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// allowedValues on, but only after both children have been checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmAllowedValues(SqlIdent allowedValues, SqlExpr value) : 
                this(MemberValidation(allowedValues, value)? allowedValues:null, value, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlIdent allowedValues, SqlExpr value)
        {
            // AllowedValues is checked first, so if both are null the exception names
            // AllowedValues.
            var paramName = allowedValues == (null) ? nameof(AllowedValues) : 
                value == (null) ? nameof(Value) : null;
            if (paramName != (null))
            {
                throw new System.ArgumentNullException(paramName,
                    "SfDcmAllowedValues must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The int parameter only picks this overload. It skips validation and is what the
        /// serializer's CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDcmAllowedValues(SqlIdent allowedValues, SqlExpr value, int __filler) : 
                base(0)
        {
            this.AllowedValues = allowedValues;
            this.Value = value;
        }
        
        [ExcludeFromCodeCoverage]
        internal SfDcmAllowedValues(SqlIdent allowedValues, SqlExpr value, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(allowedValues, value)? allowedValues:null, value)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfDcmAllowedValues(ref LocationInfo locationInfo, SqlIdent allowedValues, SqlExpr value) : 
                base(ref locationInfo, false)
        {
            this.AllowedValues = allowedValues;
            this.Value = value;
        }
        
        [ExcludeFromCodeCoverage]
        protected SfDcmAllowedValues(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Used by NodeFactory for error nodes, like the LocationInfo-only overload. Neither one
        /// assigns the children, so they stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDcmAllowedValues(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SfDcmAllowedValues(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfDcmAllowedValues(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.DcmAllowedValues;
            }
        }
        
        /// <summary>
        /// Index 0 gives AllowedValues and index 1 gives Value. Any index from 2 up throws,
        /// matching SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.AllowedValues);
            }
            if ((index == 1))
            {
                return slot.Fill(this.Value);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<SfDcmAllowedValues, SfDcmAllowedValues.Builder> Factory
        {
            get
            {
                // Created on the first access and reused from the static field after that.
                return factory ?? (factory = new SfDcmAllowedValues.NodeFactory());
            }
        }
        
        /// <summary>
        /// Each null argument keeps this node's child. For example, Copy(value: v) keeps
        /// AllowedValues and replaces only Value. The node is emitted through SfEmit, and TrackCopy
        /// records the copy for the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmAllowedValues Copy(SqlIdent allowedValues = null, SqlExpr value = null, 
                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SfEmit.Instance.CreateDcmAllowedValues(
                    allowedValues == null ? this.AllowedValues : allowedValues,
                    value ?? this.Value);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Both children go through the context's Apply before a new node is emitted from the
            // results.
            return SfEmit.Instance.CreateDcmAllowedValues(
                    ctx.Apply(this.AllowedValues), 
                    ctx.Apply(this.Value));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDcmAllowedValues, SfDcmAllowedValues.Builder>
        {
            protected override SfDcmAllowedValues CreateErrorNode(ref LocationInfo location)
            {
                return new SfDcmAllowedValues(ref location);
            }
            
            protected override SfDcmAllowedValues CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDcmAllowedValues(text);
            }
            
            public override SfDcmAllowedValues.Builder CreateBuilder(SfDcmAllowedValues node)
            {
                return new SfDcmAllowedValues.Builder(node);
            }
        }
        
        /// <summary>
        /// The MEF Export attribute makes this class discoverable as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : 
                Zenletia.Common.AST.Compound.CompoundSerializer<SfDcmAllowedValues>
        {
            
            public override long Key
            {
                get
                {
                    return SfDcmAllowedValues.uniqueKey;
                }
            }
            
            protected override void WriteChildren(SfDcmAllowedValues node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.AllowedValues);
                ctx.Write(node.Value);
            }
            
            protected override SfDcmAllowedValues CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads in the same order WriteChildren writes, AllowedValues then Value. Changing
                // either side alone would break the casts.
                return new SfDcmAllowedValues(
                        (SqlIdent)ctx.Read(), 
                        (SqlExpr)ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDcmAllowedValues>
        {

            /// <summary>
            /// Unlike value, this is a plain field with no member tracking, so the setter must call
            /// SetModified itself.
            /// </summary>
            SqlIdent allowedValues;
            BaseBuilder.Member<SqlExpr> value;
            public Builder(SfDcmAllowedValues origin = null) :
                base(origin)
            {
                // Both fields start from the origin's children, so an unchanged builder copies the
                // origin's values.
                if (origin != null)
                {
                    allowedValues = origin.AllowedValues;
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SfConstants.DcmAllowedValues;
                }
            }

            public SqlIdent AllowedValues
            {
                get
                {
                    return allowedValues;
                }
                set
                {
                    // Null is accepted only when an origin exists, where BuildImpl passes it to
                    // Copy and Copy keeps the origin's AllowedValues. Without an origin, null is
                    // rejected here.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "AllowedValues value can't be null.");
                    }
                    this.allowedValues = value;
                    SetModified();
                }
            } 
            public SqlExpr Value
            {


                get
                {
                    return value.Value;
                }
                set
                {
                    // Null is always rejected, whether or not an origin exists.
                    this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
                }

            }
            #region gs

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                    => GetBuilder(factory, ref value);

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
                => value.SetBuilder(builder, this);

            public MemberProxy<SqlExpr> GetValueSlot()
                    => CreateMemberProxy(this, static (builder) => ref builder.value);

            #endregion

            protected override SfDcmAllowedValues BuildImpl()
            {
                if (Origin != null)
                {
                    // Null AllowedValues or Value here fall back to the origin's children inside
                    // Copy. The builder's copy tracker token is passed along.
                    return Origin.Copy(
                            allowedValues, 
                            value.GetValue(), 
                            CopyTrackerToken);
                }
                // Without an origin, allowedValues may never have been set. A null-argument error
                // raised by the emitter is rethrown as the builder's missing-member exception, and
                // unlike SfDcmAfter's builder, no Comments are passed.
                try
                {
                    return SfEmit.Instance.DcmAllowedValues(
                            allowedValues, 
                            value.GetValue());
                }
                catch (System.ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
