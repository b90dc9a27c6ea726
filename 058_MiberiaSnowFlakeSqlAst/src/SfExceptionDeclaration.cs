using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast {
    /// <summary>
    /// An SF exception declaration: a user-defined exception name plus an
    /// optional <see cref="SfExceptionData"/> block.
    /// </summary>
    public class SfExceptionDeclaration : SqlCompound, ISqlDeclarationItem {
        public readonly SqlName Name;
        public readonly SqlKeyword Exception;
        public readonly Option<SfExceptionData> Data;

        public const string NodeName = "ExceptionDeclaration";

        static readonly Nil InitToken = SfLanguageServices.InitToken;

        #region Constructors
        [ExcludeFromCodeCoverage]
        internal SfExceptionDeclaration(SqlName name, SqlKeyword exception, Option<SfExceptionData> data) : this(MemberValidation(name, exception) ? name : null!, exception, data, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName name, SqlKeyword exception) {
            string argumentName = null!;
            if (name == null) argumentName = "Name";
            else if (exception == null) argumentName = "Exception";

            if (argumentName != null) throw new ArgumentNullException(argumentName, "SfExceptionDeclaration must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SfExceptionDeclaration(SqlName name, SqlKeyword exception, Option<SfExceptionData> data, int __filler) : base(0) {
            // Reading InitToken forces the language services' static initialization before the
            // node is used.
            _ = InitToken;
            this.Name = name;
            this.Exception = exception;
            this.Data = data;
        }
        [ExcludeFromCodeCoverage]
        internal SfExceptionDeclaration(SqlName name, SqlKeyword exception, Option<SfExceptionData> data, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, exception) ? name : null!, exception, data) { }

        [ExcludeFromCodeCoverage]
        protected SfExceptionDeclaration(ref LocationInfo locationInfo, SqlName name, SqlKeyword exception, Option<SfExceptionData> data) : base(ref locationInfo, false) {
            _ = InitToken;
            this.Name = name;
            this.Exception = exception;
            this.Data = data;
        }

        [ExcludeFromCodeCoverage]
        protected SfExceptionDeclaration(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal SfExceptionDeclaration(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal SfExceptionDeclaration(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected SfExceptionDeclaration(PlainAtom node) : base(node) { _ = InitToken; }
        #endregion

        #region Slots/Serialization
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.ExceptionDeclaration; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Name);
                case 1: return slot.Fill(Exception);
                case 2: return Data.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion

        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfExceptionDeclaration, Builder> {
            protected override SfExceptionDeclaration CreateErrorNode(ref LocationInfo location) { return new SfExceptionDeclaration(ref location); }
            protected override SfExceptionDeclaration CreateErrorNode(Sequence<PlainAtom> text) { return new SfExceptionDeclaration(text); }
            public override Builder CreateBuilder(SfExceptionDeclaration node) { return new Builder(node); }
        }

        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfExceptionDeclaration, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        #endregion

        #region Copy/Emit methods
        /// <summary>
        /// Composes an equivalent copy of this node, optionally replacing one or more
        /// subnodes/attributes with new values.
        /// </summary>
        /// <returns>A copy of this node.</returns>
        [ExcludeFromCodeCoverage]
        public SfExceptionDeclaration Copy(SqlName name = null, Option<SfExceptionData>? data = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // Null arguments mean "keep the current value", so Copy cannot clear Data; passing
            // Option<SfExceptionData>? with a value (even an empty Option) replaces it. Exception
            // is always carried over unchanged because it has no parameter.
            var copy = SfEmit.Instance.CreateExceptionDeclaration(name ?? Name, Exception, data ?? Data); TrackCopy(copy, trackerTokenSource); return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SfEmit.Instance.CreateExceptionDeclaration(ctx.Apply(Name), ctx.Apply(Exception), ctx.Apply(Data));
        }
        #endregion

        #region Language Members
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfExceptionDeclaration> {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SfExceptionDeclaration node, SerializerContext ctx) {
                ctx.Write(node.Name);
                ctx.Write(node.Exception);
                node.Data.Serialize(ctx);
            }

            protected override SfExceptionDeclaration CreateObject(SerializerContext ctx) {
                // Reads happen in the same order WriteChildren wrote them; reordering either side
                // corrupts deserialization. The unvalidated constructor is used because the stored
                // members were already checked when first built.
                return new SfExceptionDeclaration((SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SfExceptionData>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// This key identifies the serializer for this node type and must stay stable so previously
        /// serialized trees can still be read.
        /// </summary>
        const long uniqueKey = 639276724023013409L;
        #endregion

        #region Builder
        /// <summary>
        /// Provides an alternative/more efficient method for constructing new
        /// instances of <see cref="SfExceptionDeclaration"/>, intended for
        /// those pieces of code that do a lot of updating and/or rearrangement
        /// of the tree.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfExceptionDeclaration> {
            public Builder(SfExceptionDeclaration origin = null) : base(origin) {
                // When built from an existing node, members start with its values. Data is copied
                // only when present, so an absent Data leaves the builder member unset. Exception
                // is not a builder member; it comes from the origin through Copy.
                if (origin != null) {
                    name.Value = origin.Name;
                    if (origin.Data.HasValue) {
                        data.Value = origin.Data.Value;
                    }
                }
            }
            public override int TypeId { get { return SfConstants.ExceptionDeclaration; } }


            #region Member: name
            Member<SqlName> name;

            /// <summary>
            /// Gets or sets the value for the <see cref="SfExceptionDeclaration.Name"/>
            /// </summary>
            public SqlName Name {
                get { return name.Value; }
                // Name is required, so null is rejected here rather than at build time.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            /// <summary>
            /// Returns the builder of the member <see cref="Name"/>, creating it
            /// with the given <paramref name="factory"/> when needed.
            /// </summary>
            /// <param name="factory">The factory used to create the builder.</param>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            /// <summary>
            /// Assigns the given <paramref name="builder"/> as the builder
            /// of the member <see cref="Name"/>, replacing and disposing
            /// any previously assigned builder for the same member (if any).
            /// </summary>
            /// <param name="builder">The builder to be assigned to the corresponding member.</param>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                name.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a <see cref="MemberProxy{TValue}"/> for the
            /// <see cref="SfExceptionDeclaration.Name"/> member.
            /// </summary>
            /// <returns>
            /// An instance of type <see cref="MemberProxy{TValue}"/> that allows performing
            /// transactional operations on the <see cref="SfExceptionDeclaration.Name"/> member.
            /// </returns>
            public MemberProxy<SqlName> GetNameSlot() {
                return CreateMemberProxy(this, m => ref m.name);
            }
            #endregion


            #region Member: data
            Member<SfExceptionData> data;

            /// <summary>
            /// Gets or sets the value for the <see cref="SfExceptionDeclaration.Data"/>
            /// </summary>
            public SfExceptionData Data {
                get { return data.Value; }
                // Data is optional, so null is accepted and clears the member.
                set { data.SetValue(value, this); }
            }

            /// <summary>
            /// Returns the builder of the member <see cref="Data"/>, creating it
            /// with the given <paramref name="factory"/> when needed.
            /// </summary>
            /// <param name="factory">The factory used to create the builder.</param>
            public TBuilder GetDataBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SfExceptionData where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder<SfExceptionData, TNode, TBuilder>(factory, ref data);
            }

            /// <summary>
            /// Assigns the given <paramref name="builder"/> as the builder
            /// of the member <see cref="Data"/>, replacing and disposing
            /// any previously assigned builder for the same member (if any).
            /// </summary>
            /// <param name="builder">The builder to be assigned to the corresponding member.</param>
            public void SetDataBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfExceptionData {
                data.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a <see cref="MemberProxy{TValue}"/> for the
            /// <see cref="SfExceptionDeclaration.Data"/> member.
            /// </summary>
            /// <returns>
            /// An instance of type <see cref="MemberProxy{TValue}"/> that allows performing
            /// transactional operations on the <see cref="SfExceptionDeclaration.Data"/> member.
            /// </returns>
            public MemberProxy<SfExceptionData> GetDataSlot() {
                return CreateMemberProxy(this, m => ref m.data);
            }
            #endregion

            protected override SfExceptionDeclaration BuildImpl() {
                if (Origin != null) {
                    // With an origin, the node is rebuilt through Copy so the copy is tracked
                    // against the origin. Option.New wraps the builder result when a Data builder
                    // exists, otherwise the plain value, which may be null when Data was never
                    // set.
                    return Origin.Copy(name.GetValue(), Option.New(data.Builder?.Build() ?? data.Value), CopyTrackerToken);
                }

                // Without an origin, a missing Name surfaces as ArgumentNullException from the
                // emitter and is rethrown as a missing-member error so callers see which member
                // was not set.
                try {
                    return SfEmit.Instance.ExceptionDeclaration(
                         name.GetValue(), data.Builder?.Build() ?? data.Value, Comments);
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
        #endregion
    }
}
