/*
 * Represents a column-visibility change as an immutable syntax-tree node with two required
 * children: a name and a visible-or-invisible keyword. The internal constructors reject nulls
 * through MemberValidation and then chain to protected constructors that store the pair; the other
 * constructors create error nodes. Copy and Replace make new nodes through OraEmit, and the
 * Serializer writes and reads the two children in slot order. The nested Builder either rebuilds
 * through an origin node's Copy or assembles a new node.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System;
    using System.ComponentModel.Composition;
    using Miberia.Ora.Sql;

    /// <summary>
    /// Derives directly from OraCompound, not from OraModifyColumnClauses, so it carries no Modify
    /// keyword.
    /// </summary>
    public class OraModifyColVisibility : OraCompound
    {
        public readonly Miberia.AnsiSql.AST.SqlName Name;
        public readonly OraVisibleOrInvisibleKeyword VisibleOrInvisible;
        public const string NodeName = "ModifyColVisibility";
        private static NodeFactory factory;
        /// <summary>
        /// Reported as Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723778256748L;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional only forces it to run
        /// before the chained constructor, and name passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraModifyColVisibility(Miberia.AnsiSql.AST.SqlName name, OraVisibleOrInvisibleKeyword visibleOrInvisible)
            : this(MemberValidation(name, visibleOrInvisible) ? name : null, visibleOrInvisible, 0)
        {
        }

        /// <summary>
        /// Checks Name first, so when both members are null the exception names Name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlName name, OraVisibleOrInvisibleKeyword visibleOrInvisible)
        {
            string missing = (name == null) ? "Name" : (visibleOrInvisible == null) ? "VisibleOrInvisible" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OraModifyColVisibility must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked store, also used by Serializer.CreateObject. The __filler parameter only keeps
        /// this overload apart from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraModifyColVisibility(Miberia.AnsiSql.AST.SqlName name, OraVisibleOrInvisibleKeyword visibleOrInvisible, int __filler)
            : base(0)
        {
            Name = name;
            VisibleOrInvisible = visibleOrInvisible;
        }

        [ExcludeFromCodeCoverage]
        internal OraModifyColVisibility(Miberia.AnsiSql.AST.SqlName name, OraVisibleOrInvisibleKeyword visibleOrInvisible, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, visibleOrInvisible) ? name : null, visibleOrInvisible)
        {
        }

        /// <summary>
        /// Passes isError false to the base, marking a regular node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraModifyColVisibility(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlName name, OraVisibleOrInvisibleKeyword visibleOrInvisible)
            : base(ref locationInfo, false)
        {
            Name = name;
            VisibleOrInvisible = visibleOrInvisible;
        }

        /// <summary>
        /// The error-node constructors from here on leave Name and VisibleOrInvisible null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraModifyColVisibility(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraModifyColVisibility(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraModifyColVisibility(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraModifyColVisibility(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.ModifyColVisibility; }
        }

        /// <summary>
        /// Slot 0 is Name and slot 1 is VisibleOrInvisible, the same order Serializer writes; any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Name);
                case 1:
                    return slot.Fill(VisibleOrInvisible);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraModifyColVisibility, OraModifyColVisibility.Builder> Factory
        {
            // Creates the NodeFactory on first access and reuses it afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Null arguments fall back to this node's values, so Copy can replace a member but never
        /// clear one. Copy() with no arguments gives a copy with the same children, passed to
        /// TrackCopy with the optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraModifyColVisibility Copy(Miberia.AnsiSql.AST.SqlName name = null, OraVisibleOrInvisibleKeyword visibleOrInvisible = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraModifyColVisibility copy = OraEmit.Instance.CreateModifyColVisibility(name ?? Name, visibleOrInvisible ?? VisibleOrInvisible);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Both children go through the replacer context, and a new node is built from the
            // results.
            return OraEmit.Instance.CreateModifyColVisibility(ctx.Apply<Miberia.AnsiSql.AST.SqlName>(Name), ctx.Apply<OraVisibleOrInvisibleKeyword>(VisibleOrInvisible));
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1521")]
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraModifyColVisibility, OraModifyColVisibility.Builder>
        {
            /// <summary>
            /// Both error factories go through constructors that leave the members null.
            /// </summary>
            protected override OraModifyColVisibility CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraModifyColVisibility(ref location);
            }

            protected override OraModifyColVisibility CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraModifyColVisibility(text);
            }

            public override OraModifyColVisibility.Builder CreateBuilder(OraModifyColVisibility node)
            {
                return new OraModifyColVisibility.Builder(node);
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1521")]
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraModifyColVisibility>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraModifyColVisibility node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // CreateObject reads these back in the same order: Name, then VisibleOrInvisible.
                ctx.Write(node.Name);
                ctx.Write(node.VisibleOrInvisible);
            }

            protected override OraModifyColVisibility CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the unchecked constructor, so deserialization does not rerun
                // MemberValidation.
                return new OraModifyColVisibility(
                    (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
                    (OraVisibleOrInvisibleKeyword)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Builder that starts from the origin's values when an origin is given; BuildImpl passes
        /// its current values to Origin.Copy.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1521")]
        [SuppressMessage("Microsoft.Performance", "CA1812")]
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraModifyColVisibility>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;
            /// <summary>
            /// Held as a plain value, unlike name, which can also hold a nested builder.
            /// </summary>
            private OraVisibleOrInvisibleKeyword visibleOrInvisible;

            public Builder(OraModifyColVisibility origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    visibleOrInvisible = origin.VisibleOrInvisible;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.ModifyColVisibility; }
            }

            public Miberia.AnsiSql.AST.SqlName Name
            {
                get { return name.Value; }
                // Rejects null whether or not there is an origin.
                set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                name.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.AnsiSql.AST.SqlName>)builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
            {
                return CreateMemberProxy<OraModifyColVisibility.Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.name);
            }

            public OraVisibleOrInvisibleKeyword VisibleOrInvisible
            {
                get { return visibleOrInvisible; }
                set
                {
                    // Null is allowed only when an origin exists, because Origin.Copy then falls
                    // back to the origin's keyword. For example, setting VisibleOrInvisible to
                    // null on a builder made from an existing node still builds a node with that
                    // node's keyword.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "VisibleOrInvisible value can't be null.");
                    }
                    visibleOrInvisible = value;
                    base.SetModified();
                }
            }

            /// <summary>
            /// The origin path copies with the builder's values. The fresh path catches
            /// ArgumentNullException from OraEmit and turns it into the builder's missing-member
            /// exception.
            /// </summary>
            protected override OraModifyColVisibility BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(name.GetValue(), visibleOrInvisible, CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.ModifyColVisibility(name.GetValue(), visibleOrInvisible);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
