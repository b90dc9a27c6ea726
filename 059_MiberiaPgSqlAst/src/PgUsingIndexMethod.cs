/*
 * Models a USING index-method clause as a Pg syntax-tree node with two children: the Using keyword
 * and the index method name. The internal constructors null-check both children and then chain to
 * protected constructors that assign the fields. Other constructors build error nodes from a
 * location or from raw text. GetSlot, Copy, Replace and the Serializer all handle the children in
 * the order Using, then IndexMethod. The nested Builder tracks only IndexMethod, and builds either
 * by copying its origin node or by calling PgEmit.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Represents a USING INDEX METHOD clause.
    /// </summary>
    public class PgUsingIndexMethod : PgCompound
    {
        /// <summary> The Using keyword.</summary>
        public readonly SqlKeyword Using;
        /// <summary> The IndexMethod.</summary>
        public readonly SqlName IndexMethod;
        
        public const string NodeName = "UsingIndexMethod";

        private const long uniqueKey = 639276723731799516L;

        [ExcludeFromCodeCoverage]
        internal PgUsingIndexMethod(SqlKeyword @using, SqlName indexMethod) :
            this(MemberValidation(@using, indexMethod) ? @using : default, indexMethod, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @using, SqlName indexMethod)
        {
            // The checks run in field order, so when both children are null the exception names
            // Using.
            var err = @using is null ? nameof(Using) :
                        indexMethod is null ? nameof(IndexMethod) : null;
            if (err is not null)
                throw new ArgumentNullException(err, $"{nameof(PgUsingIndexMethod)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int only gives this overload a signature distinct from the validating one. It
        /// performs no null checks; the Serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUsingIndexMethod(SqlKeyword @using, SqlName indexMethod, int __filler)
            : base(0)
        {
            this.Using = @using;
            this.IndexMethod = indexMethod;
        }

        [ExcludeFromCodeCoverage]
        internal PgUsingIndexMethod(SqlKeyword @using, SqlName indexMethod, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(@using, indexMethod) ? @using : default, indexMethod) { }

        /// <summary>
        /// This is the non-error path: the base is told isError false, and the fields are assigned
        /// as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUsingIndexMethod(ref LocationInfo locationInfo, SqlKeyword @using, SqlName indexMethod) :
            base(ref locationInfo, isError: false)
        {
            this.Using = @using;
            this.IndexMethod = indexMethod;
        }

        /// <summary>
        /// Lets a derived class choose the error flag itself; no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUsingIndexMethod(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError) { }

        /// <summary>
        /// These two error-node constructors are the ones NodeFactory.CreateErrorNode calls. They
        /// leave both fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgUsingIndexMethod(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal PgUsingIndexMethod(ref LocationInfo locationInfo) :
            base(ref locationInfo, isError: true) { }

        [ExcludeFromCodeCoverage]
        protected PgUsingIndexMethod(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.UsingIndexMethod;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices must match SlotCount (2) and the order Using = 0, IndexMethod = 1. Any
            // other index throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Using);
                case 1:
                    return slot.Fill(this.IndexMethod);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Supplies error nodes for this type, and builders pre-filled from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgUsingIndexMethod, Builder>
        {
            protected override PgUsingIndexMethod CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
                => new PgUsingIndexMethod(ref location);
            protected override PgUsingIndexMethod CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new PgUsingIndexMethod(text);

            public override Builder CreateBuilder(PgUsingIndexMethod node) => new Builder(node);
        }

        /// <summary>
        /// The factory is created on the first read of this property and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgUsingIndexMethod, Builder> Factory => factory ??= new NodeFactory(); private static NodeFactory factory;

        /// <summary>
        /// Creates a deep copy of this node.
        /// </summary>
        /// <param name="indexMethod">Unless null, the <see cref="IndexMethod" /> property of
        /// the result is set to this value.</param>
        /// <param name="trackerTokenSource">If not null, the tracker token source will be used to track this copy.</param>
        /// <seealso cref="ICopyTrackerTokenSource"/>
        [ExcludeFromCodeCoverage]
        public PgUsingIndexMethod Copy(
            SqlName indexMethod = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Using is always taken from this node. For example, Copy() reproduces both children,
            // while Copy(x) swaps in x as IndexMethod and keeps Using.
            var result = PgEmit.Instance.CreateUsingIndexMethod(
                          this.Using,
                          indexMethod ?? this.IndexMethod);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child is passed through ctx.Apply in slot order before a new node is built from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            PgEmit.Instance.CreateUsingIndexMethod(
                ctx.Apply(this.Using),
                ctx.Apply(this.IndexMethod)
            );

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgUsingIndexMethod>
        {
            /// <summary>
            /// Ties this serializer to PgUsingIndexMethod through the class's private uniqueKey
            /// constant.
            /// </summary>
            public override long Key => PgUsingIndexMethod.uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject. Reordering either
            /// one without the other would swap the two children on read.
            /// </summary>
            protected override void WriteChildren(PgUsingIndexMethod node, SerializerContext ctx)
            {
                ctx.Write(node.Using);
                ctx.Write(node.IndexMethod);
            }

            /// <summary>
            /// Reads Using, then IndexMethod, and passes them to the filler constructor, which
            /// skips the null checks.
            /// </summary>
            protected override PgUsingIndexMethod CreateObject(SerializerContext ctx) =>
                new PgUsingIndexMethod((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
        }

        /// <summary>
        /// The Node's builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgUsingIndexMethod>
        {
            /// <summary>
            /// Only IndexMethod is a builder member. Using can't be set here and comes from the
            /// origin when one exists.
            /// </summary>
            private Member<SqlName> indexMethod;

            public Builder(PgUsingIndexMethod origin = null) : base(origin)
            {
                // Without an origin, the member stays empty until it is set.
                if (origin is not null)
                    this.indexMethod.Value = origin.IndexMethod;
            }

            public override int TypeId => PgConstants.UsingIndexMethod;

            /// <summary>
            /// Gets or sets the value of the IndexMethod child member.
            /// </summary>
            /// <value>This property can't have null as value. Setting null will throw
            /// an exception.</value>
            /// <exception cref="ArgumentNullException">Setting a null value.</exception>
            public SqlName IndexMethod
            {
                get => indexMethod.Value;
                // Null is rejected here, so this property can never store a null.
                set => indexMethod.SetValue(value ?? throw new ArgumentNullException("value", "IndexMethod value can't be null."), this);
            }
            /// <summary>
            /// Retrieves the builder of the IndexMethod child member.
            /// </summary>
            /// <param name='factory'>
            /// A factory function capable of creating the builder object.
            /// </param>
            /// <returns>
            /// A builder object.
            /// </returns>
            public TBuilder GetIndexMethodBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
(this as IBaseBuilder).GetBuilder<SqlName, TNode, TBuilder>(factory, ref indexMethod);
            /// <summary>
            /// Sets the builder of the IndexMethod child member.
            /// </summary>
            /// <exception cref='System.ArgumentNullException'/>
            public void SetIndexMethodBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName =>
                indexMethod.SetBuilder(builder, this);
            /// <summary>
            /// Gets a proxy object to access the slot of the IndexMethod child member.
            /// </summary>
            /// <returns>
            /// A proxy object to get or set the object in the IndexMethod child member.
            /// </returns>
            public MemberProxy<SqlName> GetIndexMethodSlot() =>
                CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.indexMethod);
            #region IBuilder Members
            /// <summary>
            /// There are two paths. With an origin, Copy keeps the origin's Using, and the GetValue
            /// result replaces IndexMethod; a null result keeps the origin's. Without an origin,
            /// the node comes from PgEmit together with the builder's Comments.
            /// </summary>
            protected override PgUsingIndexMethod BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        indexMethod.GetValue(), this.CopyTrackerToken);
                try
                {
                    return PgEmit.Instance.UsingIndexMethod(
                        indexMethod.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null-argument failure from PgEmit is converted into the exception that
                    // GetMissingMemberException returns.
                    throw this.GetMissingMemberException(ex);
                }
            }
            #endregion

        }
    }
}
