/*
 * Defines an immutable syntax-tree node, usable as a SqlLanguageName, whose only child is a
 * required keyword. Internal constructors null-check the keyword and then delegate to protected
 * constructors that store it. The serializer skips that check by calling the filler-int
 * constructor directly. Traversal uses GetSlot with SlotCount, and both Copy and Replace get new
 * nodes from RSEmit.Instance rather than from a constructor. The nested Builder either copies an
 * origin node or has RSEmit create a fresh one, and the lazily built static Factory supplies error
 * nodes and builders.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// AST node class representing a compound of type RSMlFuncLanguageName.
    /// </summary>
    /// <remarks>
    /// The node consists of the following members:
    /// • MlFunc of type <see cref="RSKeyword"/> that can't be null.
    /// </remarks>
    /// <seealso cref="RSMlFuncLanguageName.Builder"/>
    public class RSMlFuncLanguageName : SqlLanguageName
    {
        #region Members
        /// <summary>
        /// MlFunc with type <see cref="RSKeyword"/>.
        /// </summary>
        /// <value>
        /// MlFunc represents the RSMLFUNC keyword.
        /// </value>
        /// <remarks>Holds a value that can't be null.</remarks>
        public readonly RSKeyword MlFunc;
        #endregion
        /// <summary>
        /// Specifies the node name as a constant string.
        /// </summary>
        public const string NodeName = @"MlFuncLanguageName";
        /// <summary>
        /// Filled once by the static constructor from RSLanguageServices.InitToken; each instance
        /// constructor reads it into a discard and keeps nothing per node.
        /// </summary>
        static readonly Nil InitToken;
        /// <summary>
        /// MemberValidation either throws or returns true, so the null! branch is never taken and
        /// the keyword reaches the filler constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSMlFuncLanguageName(RSKeyword mlFunc)
            : this(MemberValidation(mlFunc) ? mlFunc : null!, 0) { }
        /// <summary>
        /// When the keyword is null, throws ArgumentNullException named after the member MlFunc
        /// rather than the parameter mlFunc; otherwise returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(RSKeyword mlFunc)
        {
            string? nullInvalid = mlFunc == null ? nameof(MlFunc)
                : null;
            if (nullInvalid != null)
                throw new ArgumentNullException(nullInvalid, @"RSMlFuncLanguageName must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only separates this unchecked overload from the validating one; the
        /// serializer passes 0, and a null keyword would be stored as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSMlFuncLanguageName(RSKeyword mlFunc, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.MlFunc = mlFunc;
        }

        /// <summary>
        /// Validates like the location-free constructor, then passes false as the base error flag,
        /// giving a well-formed node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSMlFuncLanguageName(RSKeyword mlFunc, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(mlFunc) ? mlFunc : null!) { }

        [ExcludeFromCodeCoverage]
        protected RSMlFuncLanguageName(ref LocationInfo locationInfo, RSKeyword mlFunc)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.MlFunc = mlFunc;
        }

        /// <summary>
        /// These error and raw-text constructors never set MlFunc, so it stays null; NodeFactory
        /// uses the text and location-only forms, and the location-only form always passes true as
        /// the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSMlFuncLanguageName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal RSMlFuncLanguageName(Sequence<PlainAtom> text)
            : base(text) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal RSMlFuncLanguageName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected RSMlFuncLanguageName(PlainAtom node)
            : base(node) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.MlFuncLanguageName; }
        }

        /// <summary>
        /// Valid indices run from 0 to SlotCount - 1, which here is only 0; any other index throws
        /// ArgumentException, so this switch and SlotCount must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(MlFunc);
                default: throw new ArgumentException(@"Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        static NodeFactory? factory;
        /// <summary>
        /// Gets a factory object to create or parse RSMlFuncLanguageName nodes or node builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public static Factory<RSMlFuncLanguageName, RSMlFuncLanguageName.Builder> Factory
        {
            get { return factory ??= new NodeFactory(); }
        }

        /// <summary>
        /// The same MlFunc keyword object is passed on because Copy has no replacement parameter
        /// for it; TrackCopy then records the copy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSMlFuncLanguageName Copy(ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var result = RSEmit.Instance.CreateMlFuncLanguageName(
                MlFunc);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child passes through ctx.Apply before the new node is emitted, so a replaced
        /// keyword appears only in the returned node while this node keeps its readonly field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateMlFuncLanguageName(
                ctx.Apply(this.MlFunc));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return RSLanguageServices.Instance; }
        }

        static RSMlFuncLanguageName()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        #region Builder
        /// <summary>
        /// Represents the optionally transformable builder of type <see cref="RSMlFuncLanguageName"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<RSMlFuncLanguageName>
        {
            /// <summary>
            /// Initializes a new instance of <see cref="RSMlFuncLanguageName.Builder"/> class initializing it from an existing node.
            /// </summary>
            public Builder(RSMlFuncLanguageName? origin = default)
                : base(origin)
            {
            }

            /// <summary>
            /// Gets a number representing the type of this node.
            /// </summary>
            public override int TypeId
            {
                get { return RSConstants.MlFuncLanguageName; }
            }

            /// <summary>
            /// With an origin, the result is a copy of that origin carrying the builder's tracker
            /// token. Without one, RSEmit builds the node from Comments alone, and any
            /// ArgumentNullException is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override RSMlFuncLanguageName BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(base.CopyTrackerToken);
                try
                {
                    return RSEmit.Instance.MlFuncLanguageName(Comments);
                }
                catch (ArgumentNullException anex)
                {
                    throw this.GetMissingMemberException(anex);
                }
            }
        }
        #endregion Builder

        /// <summary>
        /// Builders made here take the given node as their origin, so building them yields a copy
        /// of it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private new class NodeFactory : Factory<RSMlFuncLanguageName, RSMlFuncLanguageName.Builder>
        {
            protected override RSMlFuncLanguageName CreateErrorNode(ref LocationInfo location)
            {
                return new RSMlFuncLanguageName(ref location);
            }

            protected override RSMlFuncLanguageName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSMlFuncLanguageName(text);
            }

            public override RSMlFuncLanguageName.Builder CreateBuilder(RSMlFuncLanguageName node)
            {
                return new RSMlFuncLanguageName.Builder(node);
            }
        }

        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. CreateObject must read children in the
        /// same order that WriteChildren writes them, since ctx.Read takes no name or index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSMlFuncLanguageName>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(RSMlFuncLanguageName node, SerializerContext ctx)
            {
                ctx.Write(node.MlFunc);
            }

            protected override RSMlFuncLanguageName CreateObject(SerializerContext ctx)
            {
                return new RSMlFuncLanguageName(
                    (RSKeyword)ctx.Read(), 0);
            }
        }
        const long uniqueKey = 639276723832803071L;

        #endregion
    }
}
