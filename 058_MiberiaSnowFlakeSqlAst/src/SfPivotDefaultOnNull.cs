/*
 * Holds a pivot DEFAULT ON NULL clause as an immutable syntax-tree node with six children: the
 * DEFAULT, ON and NULL keywords, a pair of parentheses and the expression between them. The two
 * internal constructors check every child for null before storing it. The protected filler and
 * error constructors store children without any checks. GetSlot, the serializer and Replace all
 * walk the children in the same fixed order. Copy and the nested Builder let callers change only
 * the expression, while the five tokens are carried over from an existing node.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.BaseBuilder;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfPivotDefaultOnNull : SfCompound
    {
        
        
        
        /// <summary>
        /// Every child is readonly and assigned only in constructors, so changing any part of the
        /// clause means building a new node.
        /// </summary>
        public readonly SqlKeyword Default;
        
        public readonly SqlKeyword On;
        
        public readonly SqlKeyword Null;
        
        public readonly SqlPunctuator Lpar;
        
        public readonly SqlExpr Value;
        
        public readonly SqlPunctuator Rpar;
        
        public const string NodeName = "PivotDefaultOnNull";
        
        private static NodeFactory factory;
        
        /// <summary>
        /// Exposed as the Key of the nested serializer.
        /// </summary>
        private const long uniqueKey = 639276724022934675L;
        [ExcludeFromCodeCoverage]
        internal SfPivotDefaultOnNull(SqlKeyword @default, SqlKeyword on, SqlKeyword @null, SqlPunctuator lpar, SqlExpr value, SqlPunctuator rpar) : 
                this(MemberValidation(@default, on, @null, lpar, value, rpar) ? @default : null, on, @null, lpar, value, rpar, 0)
        {
        }
        /// <summary>
        /// Checks the children in declaration order and names the first null one. For example, with
        /// both on and value null, the exception names On. It returns true only so it can sit
        /// inside a constructor-chaining expression; on failure it throws rather than returning
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @default, SqlKeyword on, SqlKeyword @null, SqlPunctuator lpar, SqlExpr value, SqlPunctuator rpar)
        {
                    string nullName =
                        @default is null
                        ? nameof(Default)
                        : on is null
                        ? nameof(On)
                        : @null is null
                        ? nameof(Null)
                        : lpar is null
                        ? nameof(Lpar)
                        : value is null
                        ? nameof(Value)
                        : rpar is null
                        ? nameof(Rpar)
                        : null;
                    if (nullName != null)
                    {
                        throw new ArgumentNullException(nullName, "SfPivotDefaultOnNull must not contain null members.");
                    }
                    return true;
        }
        /// <summary>
        /// Stores the children without any null check. The unused __filler argument only separates
        /// this overload from the validating one, and the serializer's CreateObject calls it
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfPivotDefaultOnNull(SqlKeyword @default, SqlKeyword on, SqlKeyword @null, SqlPunctuator lpar, SqlExpr value, SqlPunctuator rpar, int __filler) : 
                base(0)
        {
            this.Default = @default;
            this.On = on;
            this.Null = @null;
            this.Lpar = lpar;
            this.Value = value;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Validates like the first constructor, but builds the node at the given location and
        /// passes false as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfPivotDefaultOnNull(SqlKeyword @default, SqlKeyword on, SqlKeyword @null, SqlPunctuator lpar, SqlExpr value, SqlPunctuator rpar, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(@default, on, @null, lpar, value, rpar) ? @default : null, on, @null, lpar, value, rpar)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SfPivotDefaultOnNull(ref LocationInfo locationInfo, SqlKeyword @default, SqlKeyword on, SqlKeyword @null, SqlPunctuator lpar, SqlExpr value, SqlPunctuator rpar) : 
                base(ref locationInfo, false)
        {
            this.Default = @default;
            this.On = on;
            this.Null = @null;
            this.Lpar = lpar;
            this.Value = value;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Lets derived types choose the error flag themselves; no children are assigned, so all
        /// six stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfPivotDefaultOnNull(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// NodeFactory uses this for error nodes built from raw text; every child stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfPivotDefaultOnNull(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        /// <summary>
        /// Passes true as the error flag; NodeFactory's CreateErrorNode uses it, and every child
        /// stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfPivotDefaultOnNull(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SfPivotDefaultOnNull(PlainAtom node) : 
                base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.PivotDefaultOnNull;
            }
        }
        /// <summary>
        /// Maps positions 0 to 5 to the children in source order, and this order matches the
        /// serializer's write order. SlotCount must stay 6 to agree with it, and any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Default);
                case 1:
                    return slot.Fill(this.On);
                case 2:
                    return slot.Fill(this.Null);
                case 3:
                    return slot.Fill(this.Lpar);
                case 4:
                    return slot.Fill(this.Value);
                case 5:
                    return slot.Fill(this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }
        /// <summary>
        ///Gets the Factory for <see cref="SfPivotDefaultOnNull"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfPivotDefaultOnNull, Builder> Factory
        {
            // Created on first access and cached in the static field for later calls.
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Builds a fresh node through SfEmit and reuses this node's five tokens. A null value
        /// keeps the current expression, so Copy cannot clear it. For example, copying a node for
        /// DEFAULT ON NULL (0) with an expression for 1 gives the same keywords and parentheses
        /// around 1. The result and the optional token source are then passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfPivotDefaultOnNull Copy(SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreatePivotDefaultOnNull(
                this.Default, 
                this.On, 
                this.Null, 
                this.Lpar, 
                value ?? this.Value, 
                this.Rpar);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Runs every child, tokens included, through the replacer context and builds a new node
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreatePivotDefaultOnNull(
                ctx.Apply(this.Default), 
                ctx.Apply(this.On), 
                ctx.Apply(this.Null), 
                ctx.Apply(this.Lpar), 
                ctx.Apply(this.Value), 
                ctx.Apply(this.Rpar));
        }
        /// <summary>
        /// Supplies error nodes, either from a location or from raw text, and builders seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfPivotDefaultOnNull, Builder>
        {
            protected override SfPivotDefaultOnNull CreateErrorNode(ref LocationInfo location)
            {
                return new SfPivotDefaultOnNull(ref location);
            }
            protected override SfPivotDefaultOnNull CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfPivotDefaultOnNull(text);
            }
            /// <summary>
            ///Creates a new node builder for building a new clone of the specified node.
            /// </summary>
            public override Builder CreateBuilder(SfPivotDefaultOnNull node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported through MEF composition as a serializer delegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfPivotDefaultOnNull>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in the same order,
            /// so the two lists must change together; otherwise the casts there fail or children
            /// end up in the wrong fields.
            /// </summary>
            protected override void WriteChildren(SfPivotDefaultOnNull node, SerializerContext ctx)
            {
                ctx.Write(node.Default);
                ctx.Write(node.On);
                ctx.Write(node.Null);
                ctx.Write(node.Lpar);
                ctx.Write(node.Value);
                ctx.Write(node.Rpar);
            }
            
            /// <summary>
            /// Uses the non-validating filler constructor, so children read back are stored as they
            /// are, nulls included.
            /// </summary>
            protected override SfPivotDefaultOnNull CreateObject(SerializerContext ctx)
            {
                return new SfPivotDefaultOnNull(
                    (SqlKeyword)ctx.Read(), 
                    (SqlKeyword)ctx.Read(), 
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    0);
            }
        }
        /// <summary>
        ///Provides a builder for building <see cref="SfPivotDefaultOnNull"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfPivotDefaultOnNull>
        {
            
            /// <summary>
            /// Only the expression can be edited. The builder holds no keywords or parentheses;
            /// BuildImpl takes those from Origin.
            /// </summary>
            private Member<SqlExpr> value;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="SfPivotDefaultOnNull.Builder"/> class.
            /// </summary>
            /// <param name="origin">The origin that's used to initialize default values.</param>
            public Builder(SfPivotDefaultOnNull origin = null) : 
                    base(origin)
            {
                if (origin != null)
                {
                    this.value.Value = origin.Value;
                }
            }
            public override int TypeId
            {
                get
                {
                    return SfConstants.PivotDefaultOnNull;
                }
            }
            /// <summary>
            /// Gets or sets the node for <see cref="SfPivotDefaultOnNull.Value"/>.
            /// </summary>
            public SqlExpr Value
            {
                get
                {
                    return this.value.Value;
                }
                set
                {
                    // Null is rejected even when the builder has an origin, unlike the
                    // ColumnNameLiteral setter of SfPivotInItem.Builder.
                    this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can\'t be null."), this);
                }
            }
            /// <summary>
            /// Gets or sets the builder for <see cref="SfPivotDefaultOnNull.Value"/>.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                // Works on the same member field as Value, passed by reference, so the nested
                // builder and Value share one slot.
                return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.value);
            }
            /// <summary>
            /// Gets or sets the builder for <see cref="SfPivotDefaultOnNull.Value"/>.
            /// </summary>
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.value.SetBuilder(builder, this);
            }
            /// <summary>
            /// Creates a member proxy that gives direct access to the member <see cref="SfPivotDefaultOnNull.Value"/>.
            /// </summary>
            public MemberProxy<SqlExpr> GetValueSlot()
            {
                // The proxy reaches the value field by reference, so edits made through it change
                // this builder's member directly.
                return CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.value);
            }
            
            /// <summary>
            /// With an origin, the node is built by copying the origin with the current expression,
            /// so the five tokens come from the origin. If GetValue yields null, Copy keeps the
            /// origin's expression.
            /// </summary>
            protected override SfPivotDefaultOnNull BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.value.GetValue(), CopyTrackerToken);
                }
                // Without an origin, only the expression and Comments are passed on. If this call
                // throws ArgumentNullException, the exception from GetMissingMemberException is
                // thrown instead.
                try
                {
                    return SfEmit.Instance.PivotDefaultOnNull(
                        this.value.GetValue(), 
                        Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
