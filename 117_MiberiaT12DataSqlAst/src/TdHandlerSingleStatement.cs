/*
 * Defines the syntax-tree node for a condition-handler body that wraps exactly one SQL statement.
 * Constructors, slot access, copy, replace and serialization all deal with that single child.
 * Error-node constructors are reached through a lazily created factory and leave the child null.
 * The nested Builder holds the statement either as a value or as a nested builder. It builds by
 * copying an origin node or through TdEmit, and turns missing-member failures into the base
 * builder's exception.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// A condition-handler statement whose body is a single statement, exposed as slot 0.
    /// </summary>
    public class TdHandlerSingleStatement : TdConditionHandlerStatement
    {
        public readonly ISqlStatement HandlerStatement;
        public const string NodeName = "HandlerSingleStatement";
        private static NodeFactory factory;
        #region Constructors and Factories

        /// <summary>
        /// The validation call runs during argument evaluation, so a null statement throws
        /// ArgumentNullException before any base construction.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdHandlerSingleStatement(ISqlStatement handlerStatement)
            : this((MemberValidation(handlerStatement) ? handlerStatement : null), 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlStatement handlerStatement)
        {
            string name = handlerStatement == null ? "HandlerStatement" : null;
            if (name != null) throw new ArgumentNullException(name, "TdHandlerSingleStatement must not contain null members.");
            return true;
        }
        /// <summary>
        /// No validation happens here; the serializer calls this overload, and the int only
        /// distinguishes it from the validating constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHandlerSingleStatement(ISqlStatement handlerStatement, int __filler)
            : base(0)
        {
            this.HandlerStatement = handlerStatement;
        }

        [ExcludeFromCodeCoverage]
        internal TdHandlerSingleStatement(ISqlStatement handlerStatement, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(handlerStatement) ? handlerStatement : null))
        {
        }
        /// <summary>
        /// Passes isError false, marking a valid node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHandlerSingleStatement(ref LocationInfo locationInfo, ISqlStatement handlerStatement)
            : base(ref locationInfo, false)
        {
            this.HandlerStatement = handlerStatement;
        }
        /// <summary>
        /// Error-related constructors from here on leave HandlerStatement null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHandlerSingleStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdHandlerSingleStatement(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdHandlerSingleStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdHandlerSingleStatement(PlainAtom node)
            : base(node)
        {
        }

        #endregion
        #region Tree Node Implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.HandlerSingleStatement; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // The cast to ICompound makes the call bind to the Fill overload for compounds; an
                // object that is not an ICompound would throw InvalidCastException here.
                case 0: return slot.Fill((ICompound)this.HandlerStatement);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the single case handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion
        #region NodeFactory

        [ExcludeFromCodeCoverage]
        public static Factory<TdHandlerSingleStatement, TdHandlerSingleStatement.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<TdHandlerSingleStatement, TdHandlerSingleStatement.Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override TdHandlerSingleStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TdHandlerSingleStatement(ref location);
            }
            [ExcludeFromCodeCoverage]
            protected override TdHandlerSingleStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdHandlerSingleStatement(text);
            }
            [ExcludeFromCodeCoverage]
            public override TdHandlerSingleStatement.Builder CreateBuilder(TdHandlerSingleStatement node)
            {
                return new TdHandlerSingleStatement.Builder(node);
            }
        }

        #endregion
        #region Copy

        /// <summary>
        /// Passing null for the statement keeps this node's own statement, so a copy always has a
        /// child; TrackCopy then links the copy through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdHandlerSingleStatement Copy(ISqlStatement handlerStatement = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdHandlerSingleStatement copyNode = TdEmit.Instance.CreateHandlerSingleStatement(handlerStatement ?? this.HandlerStatement); TrackCopy(copyNode, trackerTokenSource);
            return copyNode;
        }

        #endregion
        #region Transform Support

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from the replaced child rather than changing this one.
            return TdEmit.Instance.CreateHandlerSingleStatement(ctx.Apply(this.HandlerStatement));
        }

        #endregion
        #region Serialization

        /// <summary>
        /// Writes one child and reads it back in the same position, using the protected constructor
        /// that skips validation.
        /// </summary>
        [ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdHandlerSingleStatement>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdHandlerSingleStatement node, SerializerContext ctx)
            {
                ctx.Write(node.HandlerStatement);
            }
            protected override TdHandlerSingleStatement CreateObject(SerializerContext ctx)
            {
                return new TdHandlerSingleStatement((ISqlStatement)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Serializer key for this node type; it differs from the collation/invoker serializer's
        /// key.
        /// </summary>
        private const long uniqueKey = 639276723623457188L;
        #endregion
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdHandlerSingleStatement>
        {
            #region Members

            /// <summary>
            /// Holds the statement either as a value set through SetValue or as a nested builder
            /// set through SetBuilder; GetValue is what BuildImpl reads.
            /// </summary>
            BaseBuilder.Member<ISqlStatement> handlerStatement;

            #endregion
            #region Constructor

            [ExcludeFromCodeCoverage]
            public Builder(TdHandlerSingleStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member from the origin so reading HandlerStatement before any
                    // change returns the existing statement.
                    this.handlerStatement.Value = origin.HandlerStatement;
                }
            }

            #endregion
            #region IAstBuilder Interface Impl

            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return TdConstants.HandlerSingleStatement; } }

            #endregion
            #region Public Properties

            public ISqlStatement HandlerStatement
            {
                get { return this.handlerStatement.Value; }
                // Null is always rejected here, even when an origin exists; SetValue also receives
                // this builder.
                set { this.handlerStatement.SetValue(value ?? throw new ArgumentNullException("value", "HandlerStatement value can't be null."), this); }
            }

            #endregion
            #region Nested Builders

            public TBuilder GetHandlerStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by reference so the base helper can store or reuse a nested
                // builder inside it.
                return GetBuilder<ISqlStatement, TNode, TBuilder>(factory, ref this.handlerStatement);
            }
            public void SetHandlerStatementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlStatement
            {
                this.handlerStatement.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<ISqlStatement> GetHandlerStatementSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the member field
                // itself, not to a copy of it.
                return CreateMemberProxy<Builder, ISqlStatement>(this, m => ref m.handlerStatement);
            }

            #endregion
            #region Build

            [ExcludeFromCodeCoverage]
            protected override TdHandlerSingleStatement BuildImpl()
            {
                if (this.Origin != null)
                {
                    // The origin path copies with the member's current value; if that value is
                    // null, Copy falls back to the origin's statement.
                    return this.Origin.Copy(handlerStatement.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a null statement makes TdEmit throw, and the catch below
                    // turns that into the missing-member exception.
                    return TdEmit.Instance.HandlerSingleStatement(handlerStatement.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
    }
}
