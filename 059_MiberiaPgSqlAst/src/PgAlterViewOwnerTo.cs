/*
 * Models an ALTER VIEW OWNER TO option as an AST node holding one PgOwnerTo in a readonly field.
 * It derives directly from PgCompound and implements ISqlAlterViewOption. Internal constructors
 * reject a null child, while protected, error and text constructors assign without checking or
 * leave the child null. Copying, replacement and building all create new nodes through PgEmit. A
 * nested Builder holds a value or child builder for the owner clause, and a lazily created
 * NodeFactory supplies builders and error nodes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
    public class PgAlterViewOwnerTo : PgCompound, ISqlAlterViewOption
    {
        /// <summary>
        /// Null on error, text and PlainAtom nodes, whose constructors never assign it.
        /// </summary>
        public readonly PgOwnerTo OwnerTo;
        /// <summary>
        /// Validation runs in the constructor initializer, so a null ownerTo throws
        /// ArgumentNullException naming OwnerTo before the base constructor is reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterViewOwnerTo(PgOwnerTo ownerTo) : this(MemberValidation(ownerTo) ? ownerTo : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgOwnerTo ownerTo)
        {
            var invalidProperty = ownerTo == null ? nameof(OwnerTo) : null;
            if (invalidProperty != null) throw new ArgumentNullException(invalidProperty, "PgAlterViewOwnerTo" + " must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int argument is not read; it keeps this unvalidated overload apart from the
        /// validating one and is what the serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterViewOwnerTo(PgOwnerTo ownerTo, int __filler) :base(0)
        {
            OwnerTo = ownerTo;
        }

        /// <summary>
        /// Checks the child, then calls the protected overload with swapped parameter order, which
        /// passes false for isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterViewOwnerTo(PgOwnerTo ownerTo, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(ownerTo) ? ownerTo : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterViewOwnerTo(ref LocationInfo locationInfo, PgOwnerTo ownerTo) : base(ref locationInfo, false)
        {
            OwnerTo = ownerTo;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterViewOwnerTo(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAlterViewOwnerTo(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node with no child (isError true); NodeFactory calls it for
        /// location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterViewOwnerTo(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterViewOwnerTo(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AlterViewOwnerTo;

        /// <summary>
        /// Index 0 is the only valid index, matching SlotCount of 1; other indexes throw
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(OwnerTo);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        public const string NodeName = "AlterViewOwnerTo";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgAlterViewOwnerTo, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The choice argument, defaulting to an empty Choice, is forwarded to OwnerTo.Copy. The
        /// resulting node comes from PgEmit and is then recorded by TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterViewOwnerTo Copy(Choice<SqlName, PgOwnerToKeyword> value = default(Choice<SqlName, PgOwnerToKeyword>),ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateAlterViewOwnerTo(OwnerTo.Copy(value,trackerTokenSource));
            TrackCopy(result,trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds through PgEmit from the context's result for the single child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAlterViewOwnerTo(ctx.Apply(OwnerTo));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAlterViewOwnerTo,Builder>
        {
            protected override PgAlterViewOwnerTo CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterViewOwnerTo(ref location);
            }
            protected override PgAlterViewOwnerTo CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterViewOwnerTo(text);
            }
            public override Builder CreateBuilder(PgAlterViewOwnerTo node)
            {
                return new Builder(node);
            }

        }
        
        /// <summary>
        /// Returned as the serializer's Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723731529862L;

        /// <summary>
        /// Exported to MEF as an ISerializerDelegate; the single child read in CreateObject must
        /// mirror the one written in WriteChildren.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAlterViewOwnerTo>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(PgAlterViewOwnerTo node, SerializerContext ctx)
            {
                ctx.Write(node.OwnerTo);
            }
            protected override PgAlterViewOwnerTo CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so a null read from the stream is stored as
                // is.
                return new PgAlterViewOwnerTo((PgOwnerTo)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterViewOwnerTo>
        {
            /// <summary>
            /// Static cache shared by all Builder instances, set on the first GetOwnerToSlot call.
            /// </summary>
            private static BaseBuilder.MemberAccessor<PgOwnerTo, Builder> ownerToAccessor;

            private BaseBuilder.Member<PgOwnerTo> ownerTo;

            /// <summary>
            /// With no origin, the owner member starts empty until a value or builder is assigned.
            /// </summary>
            public Builder(PgAlterViewOwnerTo origin = null) : base(origin)
            {
                if(origin != null)
                {
                    ownerTo.Value = origin.OwnerTo;
                }
            }

            public override int TypeId => PgConstants.AlterViewOwnerTo;

            public PgOwnerTo OwnerTo
            {
                get => ownerTo.Value;
                // Null is refused here, so an empty member can only come from never setting it.
                set => ownerTo.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OwnerTo value can't be null."), this);
            }

            public TBuilder GetOwnerToBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgOwnerTo where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref ownerTo);
            }

            /// <summary>
            /// Shortcut that uses PgOwnerTo's own factory, so callers get a PgOwnerTo.Builder
            /// without naming the types.
            /// </summary>
            public PgOwnerTo.Builder GetOwnerToBuilder() => GetOwnerToBuilder(PgOwnerTo.Factory);

            public void SetOwnerToBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgOwnerTo
            {
                ownerTo.SetBuilder(builder, this);
            }

            public MemberProxy<PgOwnerTo> GetOwnerToSlot() => CreateMemberProxy(this, ownerToAccessor ?? (ownerToAccessor = (builder) => ref builder.ownerTo));



            /// <summary>
            /// Any ArgumentNullException from PgEmit is rethrown through GetMissingMemberException.
            /// </summary>
            protected override PgAlterViewOwnerTo BuildImpl()
            {
                try
                {
                    return PgEmit.Instance.AlterViewOwnerTo(ownerTo.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
