/*
 * Defines two syntax-tree node types for a SQL dialect: a single-column partitioning that holds
 * one name, and a size assignment that holds a keyword, an operator and an expression. Each node
 * can be created in three ways. The validating constructors reject null members, the error
 * constructors take a location or raw text, and the serializer's constructor skips validation.
 * Copy, Replace and the nested Builder all build new nodes through TdEmit.Instance rather than
 * changing an existing node. Each Serializer writes children in slot order and reads them back in
 * the same order, so WriteChildren and CreateObject must change together.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast
{
    [SuppressMessage("Microsoft.Design", 
    "CA1052:DeclareTypesInPublicNamespaceSealed", 
    Justification = "Required for the generated serializer to work")]
    [SuppressMessage("Maintainability", 
    "CA1506:AvoidExcessiveClassCoupling", 
    Justification = "Would require a huge AST change")]
    public class TdSingleColumnPartitioning : TdColumnsPartitioning
    {
        /// <summary>
        /// The only child; slot 0 exposes it. It stays null on nodes built through the error
        /// constructors.
        /// </summary>
        public readonly SqlName Name;
        public const string NodeName = "SingleColumnPartitioning";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serializer delegate, so it must
        /// differ from every other node's key.
        /// </summary>
        private const long uniqueKey = 639276723624276134L;

        /// <summary>
        /// The ternary makes MemberValidation run before the chained constructor and the base
        /// constructor; validation returns true or throws, so the null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSingleColumnPartitioning(SqlName name)
            : this(MemberValidation(name) ? name : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with the parameter name "Name" when the name is null;
        /// otherwise returns true so it can sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name)
        {
            string missing = name is null ? "Name" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdSingleColumnPartitioning must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one; the
        /// serializer calls it directly and skips the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSingleColumnPartitioning(SqlName name, int __filler)
            : base(0)
        {
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal TdSingleColumnPartitioning(SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name) ? name : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdSingleColumnPartitioning(ref LocationInfo locationInfo, SqlName name)
            : base(ref locationInfo, false)
        {
            Name = name;
        }

        /// <summary>
        /// Error-node constructors leave Name null, so code reading Name from a parsed tree must
        /// allow for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSingleColumnPartitioning(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdSingleColumnPartitioning(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdSingleColumnPartitioning(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdSingleColumnPartitioning(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.SingleColumnPartitioning; }
        }

        /// <summary>
        /// Index 0 is the only valid slot and matches SlotCount of 1; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)Name);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Created on first access and cached in the static field afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdSingleColumnPartitioning, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null name keeps the current Name, so a copy can only swap the name and never clear it.
        /// TrackCopy then records the copy against this node using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSingleColumnPartitioning Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdSingleColumnPartitioning copy = TdEmit.Instance.CreateSingleColumnPartitioning(name ?? Name);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes the child through the replacer context and builds a fresh node from whatever
        /// ctx.Apply returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateSingleColumnPartitioning(ctx.Apply<SqlName>(Name));
        }

        /// <summary>
        /// Provides error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSingleColumnPartitioning, Builder>
        {
            protected override TdSingleColumnPartitioning CreateErrorNode(ref LocationInfo location)
            {
                return new TdSingleColumnPartitioning(ref location);
            }

            protected override TdSingleColumnPartitioning CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdSingleColumnPartitioning(text);
            }

            public override Builder CreateBuilder(TdSingleColumnPartitioning node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdSingleColumnPartitioning>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdSingleColumnPartitioning node, SerializerContext ctx)
            {
                ctx.Write<SqlName>(node.Name);
            }

            protected override TdSingleColumnPartitioning CreateObject(SerializerContext ctx)
            {
                // Reads exactly one child, the name written by WriteChildren, and uses the
                // non-validating constructor.
                return new TdSingleColumnPartitioning((SqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSingleColumnPartitioning>
        {
            private BaseBuilder.Member<SqlName> name;

            /// <summary>
            /// When an origin is given, the name member starts out as the origin's name, so
            /// building with no changes yields a copy.
            /// </summary>
            public Builder(TdSingleColumnPartitioning origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.SingleColumnPartitioning; }
            }

            public SqlName Name
            {
                get { return name.Value; }
                // Null is rejected here, and the builder is passed to SetValue along with the
                // value.
                set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }

            /// <summary>
            /// Returns a child builder for the name, obtained from the given factory and the name
            /// member taken by ref.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The lambda returns the field by ref, so the proxy reads and writes this
                // builder's own member storage in place.
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
            }

            /// <summary>
            /// Builders with an origin go through Copy, passing CopyTrackerToken so the result is
            /// tracked as a copy of the origin. Otherwise a missing name surfaces as
            /// ArgumentNullException, which is rewrapped by GetMissingMemberException.
            /// </summary>
            protected override TdSingleColumnPartitioning BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.SingleColumnPartitioning(name.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    [SuppressMessage("Microsoft.Design", 
    "CA1052:DeclareTypesInPublicNamespaceSealed", 
    Justification = "Required for the generated serializer to work")]
    [SuppressMessage("Maintainability", 
    "CA1506:AvoidExcessiveClassCoupling", 
    Justification = "Would require a huge AST change")]
    public class TdSizeAssign : SqlCompound, IT12DataAst
    {
        /// <summary>
        /// Slot 0. The keyword child is kept as-is by Copy and is not exposed on the Builder.
        /// </summary>
        public readonly SqlKeyword Size;
        public readonly SqlOperator Assign;
        public readonly SqlExpr SizeValue;
        public const string NodeName = "SizeAssign";
        /// <summary>
        /// Each instance constructor reads this field, so TdLanguageServices.InitToken has been
        /// read by the static constructor before any node is made.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723624277295L;

        static TdSizeAssign()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal TdSizeAssign(SqlKeyword size, SqlOperator assign, SqlExpr sizeValue)
            : this(MemberValidation(size, assign, sizeValue) ? size : null, assign, sizeValue, 0)
        {
        }

        /// <summary>
        /// Checks the members in order Size, Assign, SizeValue and names only the first null one.
        /// For example, a null assign with a null sizeValue throws for "Assign".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword size, SqlOperator assign, SqlExpr sizeValue)
        {
            string missing = size is null ? "Size"
                : assign is null ? "Assign"
                : sizeValue is null ? "SizeValue"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdSizeAssign must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Serializer entry point; the filler argument picks this overload and bypasses
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSizeAssign(SqlKeyword size, SqlOperator assign, SqlExpr sizeValue, int __filler)
            : base(0)
        {
            _ = InitToken;
            Size = size;
            Assign = assign;
            SizeValue = sizeValue;
        }

        [ExcludeFromCodeCoverage]
        internal TdSizeAssign(SqlKeyword size, SqlOperator assign, SqlExpr sizeValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(size, assign, sizeValue) ? size : null, assign, sizeValue)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdSizeAssign(ref LocationInfo locationInfo, SqlKeyword size, SqlOperator assign, SqlExpr sizeValue)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Size = size;
            Assign = assign;
            SizeValue = sizeValue;
        }

        /// <summary>
        /// The error and raw-text constructors set none of the three children, so all of them
        /// remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSizeAssign(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdSizeAssign(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdSizeAssign(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdSizeAssign(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.SizeAssign; }
        }

        /// <summary>
        /// Slots 0 and 1 are filled as atoms and slot 2 as a compound; indices outside 0 to 2
        /// throw, matching SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Size);
                case 1:
                    return slot.Fill((Atom)Assign);
                case 2:
                    return slot.Fill((ICompound)SizeValue);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdSizeAssign, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only SizeValue can be replaced; Size and Assign are always carried over from this node,
        /// and a null argument keeps the current value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSizeAssign Copy(SqlExpr sizeValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdSizeAssign copy = TdEmit.Instance.CreateSizeAssign(Size, Assign, sizeValue ?? SizeValue);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the three children passes through ctx.Apply before a new node is emitted, so
            // the replacer can swap the keyword and operator as well as the expression.
            return TdEmit.Instance.CreateSizeAssign(ctx.Apply<SqlKeyword>(Size), ctx.Apply<SqlOperator>(Assign), ctx.Apply<SqlExpr>(SizeValue));
        }

        /// <summary>
        /// Ties the node to the dialect's language services singleton.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSizeAssign, Builder>
        {
            protected override TdSizeAssign CreateErrorNode(ref LocationInfo location)
            {
                return new TdSizeAssign(ref location);
            }

            protected override TdSizeAssign CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdSizeAssign(text);
            }

            public override Builder CreateBuilder(TdSizeAssign node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdSizeAssign>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdSizeAssign node, SerializerContext ctx)
            {
                // The write order Size, Assign, SizeValue must match the read order in
                // CreateObject.
                ctx.Write<SqlKeyword>(node.Size);
                ctx.Write<SqlOperator>(node.Assign);
                ctx.Write<SqlExpr>(node.SizeValue);
            }

            protected override TdSizeAssign CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads occur in the order they
                // were written.
                return new TdSizeAssign((SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Exposes only the SizeValue member; the keyword and operator come either from the origin
        /// through Copy or from TdEmit when building from scratch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSizeAssign>
        {
            private BaseBuilder.Member<SqlExpr> sizeValue;

            public Builder(TdSizeAssign origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    sizeValue.Value = origin.SizeValue;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.SizeAssign; }
            }

            public SqlExpr SizeValue
            {
                get { return sizeValue.Value; }
                // Assigning null throws at once rather than waiting until the node is built.
                set { sizeValue.SetValue(value ?? throw new ArgumentNullException("value", "SizeValue value can't be null."), this); }
            }

            public TBuilder GetSizeValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref sizeValue);
            }

            /// <summary>
            /// Stores a child builder for SizeValue after casting it to a SqlExpr builder.
            /// </summary>
            public void SetSizeValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                sizeValue.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetSizeValueSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.sizeValue);
            }

            /// <summary>
            /// With an origin, the origin's Size and Assign are kept and the current SizeValue is
            /// applied. Without one, the builder's Comments are passed to TdEmit along with the
            /// value, and a missing value is reported through GetMissingMemberException.
            /// </summary>
            protected override TdSizeAssign BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(sizeValue.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.SizeAssign(sizeValue.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

}
