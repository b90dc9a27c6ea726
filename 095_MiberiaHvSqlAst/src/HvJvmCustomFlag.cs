/*
 * Represents a custom JVM flag as a node with two required children, a sign (Minus) and a name
 * (Name). It implements IHvJvmFlag, so it can be an item of the flag sequence held by
 * HvJvmFlagListExpr. The internal constructors null-check both children, while the error
 * constructors used by NodeFactory leave them null. GetSlot exposes Minus at 0 and Name at 1, and
 * the Serializer uses the same order. The Builder keeps each child in a Member that can hold
 * either a finished value or a nested builder. BuildImpl copies from an origin node or emits a new
 * node through HvEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    public  class HvJvmCustomFlag : HvCompound, IHvJvmFlag
    {
#pragma warning disable 1591
        public readonly SqlSign Minus;
        public readonly SqlName Name;
#pragma warning restore 1591

        public const string NodeName = "JvmCustomFlag";
        /// <summary>
        /// MemberValidation throws or returns true, so minus always passes through unchanged; the 0
        /// picks the unchecked protected overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal HvJvmCustomFlag(SqlSign minus, SqlName name)
          : this(MemberValidation(minus, name) ? minus : null, name, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSign minus, SqlName name)
        {
            // Minus is checked first, so when both children are null the exception names Minus.
            string paramName = minus == null ? "Minus" : name == null ? "Name" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, string.Format("{0} must not contain null members.", nameof(HvJvmCustomFlag)));
            return true;
        }

        /// <summary>
        /// No null check here; the Serializer's CreateObject relies on this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvJvmCustomFlag(SqlSign minus, SqlName name, int __filler)
          : base(0)
          {
            this.Minus = minus;
            this.Name = name;
        }

        /// <summary>
        /// Validates both children, then records the source location through the ref overload with
        /// isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal HvJvmCustomFlag(SqlSign minus, SqlName name, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(minus, name) ? minus : null, name)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvJvmCustomFlag(ref LocationInfo locationInfo, SqlSign minus, SqlName name)
          : base(ref locationInfo, false)
        {
            this.Minus = minus;
            this.Name = name;
        }

        /// <summary>
        /// Error-capable constructor; Minus and Name stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvJvmCustomFlag(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal HvJvmCustomFlag(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Always builds an error node (isError true) with both children null, as
        /// NodeFactory.CreateErrorNode(ref location) needs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal HvJvmCustomFlag(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected HvJvmCustomFlag(PlainAtom node)
          : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return HvConstants.JvmCustomFlag;
            }
        }

        /// <summary>
        /// Children are passed to Fill as ICompound. Valid indexes are 0 and 1, matching SlotCount;
        /// any other index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
                return slot.Fill((Zenletia.Common.AST.ICompound) Minus);
            if (index == 1)
                return slot.Fill((Zenletia.Common.AST.ICompound) Name);
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must match the two indexes GetSlot accepts.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// The NodeFactory is created on first access and then reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<HvJvmCustomFlag, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new HvJvmCustomFlag.NodeFactory());
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Gives the shared Factory its error nodes and builders seeded from an existing flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvJvmCustomFlag, Builder>
        {
            protected override HvJvmCustomFlag CreateErrorNode(ref LocationInfo location)
            {
                return new HvJvmCustomFlag(ref location);
            }

            protected override HvJvmCustomFlag CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvJvmCustomFlag(text);
            }

            public override Builder CreateBuilder(HvJvmCustomFlag node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate for discovery by composition; Key marks this node
        /// type in a stream.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<HvJvmCustomFlag>
        {
            public override long Key
            {
                get
                {
                    return HvJvmCustomFlag.uniqueKey;
                }
            }

            protected override void WriteChildren(HvJvmCustomFlag node, SerializerContext ctx)
            {
                // Minus is written before Name; CreateObject reads them back in that order.
                ctx.Write(node.Minus);
                ctx.Write(node.Name);
            }

            protected override HvJvmCustomFlag CreateObject(SerializerContext ctx)
            {
                // The casts fail if the stream holds other node types at these positions, and no
                // null check runs on this path.
                return new HvJvmCustomFlag((SqlSign)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key; it must stay stable for data already serialized under it.
        /// </summary>
        private const long uniqueKey = 639276723729562666;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvJvmCustomFlag>
        {
            /// <summary>
            /// Each Member can hold either a finished child or a nested builder; BuildImpl reads it
            /// with GetValue.
            /// </summary>
            private Member<SqlSign> minus;
            private Member<SqlName> name;

            public Builder(HvJvmCustomFlag origin = null)
                : base(origin)
            {
                if (origin == null)
                    return;
                // Assigns Value directly rather than through the Minus and Name setters, so their
                // null checks are bypassed when seeding from an origin.
                this.minus.Value = origin.Minus;
                this.name.Value = origin.Name;
            }

            public override int TypeId
            {
                get
                {
                    return HvConstants.JvmCustomFlag;
                }
            }

            public SqlSign Minus
            {
                get
                {
                    return (SqlSign) this.minus.Value;
                }

                set
                {
                    // The throw expression rejects null before SetValue runs, so a child cannot be
                    // cleared even when there is an origin. SetValue is also given this builder.
                    this.minus.SetValue(value ?? throw new ArgumentNullException(nameof (value), string.Format("{0} value can't be null.", (object) "Minus")), (BaseBuilder) this);
                }
            }

            /// <summary>
            /// Gets a nested builder of the requested type for Minus from the factory; passing the
            /// field by ref lets the builder be stored in this builder's own member.
            /// </summary>
            public TBuilder GetMinusBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSign where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder) this).GetBuilder<SqlSign, TNode, TBuilder>(factory, ref this.minus);
            }

            /// <summary>
            /// Attaches an existing builder as the source of Minus; the cast widens it to a builder
            /// of SqlSign.
            /// </summary>
            public void SetMinusBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSign
            {
                this.minus.SetBuilder((IAstBuilder<SqlSign>) builder, this);
            }

            public MemberProxy<SqlSign> GetMinusSlot()
            {
                // The lambda returns a reference to this builder's minus field, so the proxy reads
                // and writes that field itself.
                return CreateMemberProxy<Builder, SqlSign>(this, builder => ref builder.minus);
            }

            public SqlName Name
            {
                get
                {
                    return (SqlName) this.name.Value;
                }

                set
                {
                    // Same null rule as Minus: a null name always throws, with or without an
                    // origin.
                    this.name.SetValue(value ?? throw new ArgumentNullException(nameof (value), string.Format("{0} value can't be null.", (object) "Name")), (BaseBuilder) this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same as GetMinusBuilder, but for the name member.
                return ((IBaseBuilder) this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.name.SetBuilder((IAstBuilder<SqlName>) builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The proxy works on the builder's own name field through the ref-returning
                // lambda.
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
            }

            protected override HvJvmCustomFlag BuildImpl()
            {
                // With an origin, any child still null falls back to the origin's value through
                // the ?? operators in Copy.
                if (this.Origin != null)
                    return this.Origin.Copy(this.minus.GetValue(), this.name.GetValue(), this.CopyTrackerToken);
                try
                {
                    return HvEmit.Instance.JvmCustomFlag(this.minus.GetValue(), this.name.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from HvEmit is rethrown as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

#pragma warning disable 1591
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public HvJvmCustomFlag Copy(SqlSign minus = null, SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's child; for example, Copy(name: n) keeps Minus and
            // swaps only Name. TrackCopy then links the copy to this node.
            HvJvmCustomFlag copy = HvEmit.Instance.CreateJvmCustomFlag(minus ?? this.Minus, name ?? this.Name);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
          // Runs both children through the replacer context and builds a new node; this node is
          // left as it was.
          return HvEmit.Instance.CreateJvmCustomFlag(ctx.Apply(this.Minus), ctx.Apply(this.Name));
        }
    }
}
