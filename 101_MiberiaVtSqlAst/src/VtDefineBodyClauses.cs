/*
 * Defines an immutable syntax-tree node that holds a name, a keyword and a condition expression,
 * plus the support to create, copy, rewrite, serialize and build it. The public constructors run
 * MemberValidation inside the constructor initializer, so null members are rejected before the
 * chained constructor runs. The filler-parameter constructor used by deserialization assigns
 * members without that check. Tree walkers read the children through GetSlot in the fixed order
 * name, keyword, condition, and the serializer writes and reads them in that same order. Copy,
 * Replace and the Builder all produce a new node through VtEmit.Instance instead of changing an
 * existing one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
    public class VtDefineBodyClauses : VtCompound
    {
        /// <summary>
        /// These members are readonly and set only by constructors; any change goes through Copy,
        /// Replace or the Builder, each of which yields a new node.
        /// </summary>
        public readonly SqlName Name;
        public readonly SqlKeyword Aas;
        public readonly SqlExpr Condition;
        public const string NodeName = "DefineBodyClauses";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key to tag this node type in serialized data; VtDefineEvent
        /// uses a different value.
        /// </summary>
        private const long uniqueKey = 639276723730736193L;

        #region Constructors

        /// <summary>
        /// The validation call sits in the initializer argument so it runs first; because
        /// MemberValidation either returns true or throws, the conditional always passes name
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtDefineBodyClauses(SqlName name, SqlKeyword aas, SqlExpr condition) : this(MemberValidation(name, aas, condition) ? name : default(SqlName), aas, condition, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName name, SqlKeyword aas, SqlExpr condition)
        {
            // Members are checked in declaration order and only the first null is reported: with
            // name set but aas and condition both null, paramName becomes "Aas".
            string paramName =
                    name is null ? nameof(Name) :
                    aas is null ? nameof(Aas) :
                    condition is null ? nameof(Condition) :
                    null;
            if(paramName != null) throw new ArgumentNullException(paramName, "VtDefineBodyClauses must not contain null members.");
            return true;
        }
        /// <summary>
        /// The int parameter only separates this overload from the validating internal one; it
        /// performs no null checks, and the Serializer's CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtDefineBodyClauses(SqlName name, SqlKeyword aas, SqlExpr condition, int __filler) : base(0)
        {
            this.Name = name;
            this.Aas = aas;
            this.Condition = condition;
        }

        [ExcludeFromCodeCoverage]
        internal VtDefineBodyClauses(SqlName name, SqlKeyword aas, SqlExpr condition, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, aas, condition) ? name : default(SqlName), aas, condition)
        {
        }
        /// <summary>
        /// Location-aware counterpart of the unchecked constructor; it passes false as the error
        /// flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtDefineBodyClauses(ref LocationInfo locationInfo, SqlName name, SqlKeyword aas, SqlExpr condition) : base(ref locationInfo, false)
        {
            this.Name = name;
            this.Aas = aas;
            this.Condition = condition;
        }

        [ExcludeFromCodeCoverage]
        protected VtDefineBodyClauses(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// NodeFactory uses this to wrap raw atoms as an error node, leaving Name, Aas and
        /// Condition null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtDefineBodyClauses(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Builds an error node for a location (error flag true), and its members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtDefineBodyClauses(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected VtDefineBodyClauses(PlainAtom node) : base(node)
        {
        }

        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.DefineBodyClauses;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes 0 name, 1 keyword, 2 condition must agree with SlotCount 3; the keyword
            // is filled as an Atom and the other two as compounds, and any other index, such as 3,
            // throws.
            switch(index)
            {
                case 0: return slot.Fill((ICompound)this.Name);
                case 1: return slot.Fill((Atom)this.Aas);
                case 2: return slot.Fill((ICompound)this.Condition);
                default:  throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<VtDefineBodyClauses, Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        public VtDefineBodyClauses Copy(SqlName name = null, SqlExpr condition = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means keep the current value, so Copy can't clear a member; the
            // keyword is always carried over from this node.
            var copy = VtEmit.Instance.CreateDefineBodyClauses(name ?? this.Name, this.Aas, condition ?? this.Condition);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => VtEmit.Instance.CreateDefineBodyClauses(ctx.Apply(this.Name), ctx.Apply(this.Aas), ctx.Apply(this.Condition));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtDefineBodyClauses, Builder>
        {
            protected override VtDefineBodyClauses CreateErrorNode(ref LocationInfo location)
            {
                return new VtDefineBodyClauses(ref location);
            }
            protected override VtDefineBodyClauses CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new VtDefineBodyClauses(text);
            }
            /// <summary>
            /// A null node gives an empty builder; otherwise the builder is seeded from the node
            /// and keeps it as Origin.
            /// </summary>
            public override Builder CreateBuilder(VtDefineBodyClauses node) => node is null ? new() : new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtDefineBodyClauses>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(VtDefineBodyClauses node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject.
                ctx.Write(node.Name);
                ctx.Write(node.Aas);
                ctx.Write(node.Condition);
            }
            protected override VtDefineBodyClauses CreateObject(SerializerContext ctx)
            {
                return new VtDefineBodyClauses((SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtDefineBodyClauses>
        {
            public Builder(VtDefineBodyClauses origin = null) : base(origin)
            {
                if(origin != null)
                {
                    // Only Name and Condition are seeded; the builder has no keyword member, and
                    // Copy reuses the origin's keyword.
                    this.name.Value = origin.Name;
                    this.condition.Value = origin.Condition;
                }
            }
            public override int TypeId => VtConstants.DefineBodyClauses;

            private BaseBuilder.Member<SqlName> name;
            public SqlName Name
            {
                get => this.name.Value;
                // Null is rejected here, so a member can be left unset only by never assigning it.
                set => this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"Name value can't be null."), this);
            }
            /// <summary>
            /// Returns a typed child builder for the name, with the field passed by ref so that the
            /// base builder can attach it to this member.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => this.name.SetBuilder((IAstBuilder<SqlName>)builder, this);
            /// <summary>
            /// Gives a proxy over the name field through a ref-returning accessor, so callers can
            /// work on the slot without holding the builder's field directly.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot() => BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, a => ref a.name);

            private BaseBuilder.Member<SqlExpr> condition;
            public SqlExpr Condition
            {
                get => this.condition.Value;
                set => this.condition.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"Condition value can't be null."), this);
            }
            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.condition);
            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => this.condition.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            public MemberProxy<SqlExpr> GetConditionSlot() => BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, a => ref a.condition);

            protected override VtDefineBodyClauses BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, so members that were never set
                // come from the original and copy tracking uses this builder's token.
                if(base.Origin != null)
                {
                    return base.Origin.Copy(this.name.GetValue(), this.condition.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, no keyword is passed in. An ArgumentNullException from
                    // VtEmit is rethrown as the exception produced by GetMissingMemberException.
                    return VtEmit.Instance.DefineBodyClauses(this.name.GetValue(), this.condition.GetValue(), this.Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
