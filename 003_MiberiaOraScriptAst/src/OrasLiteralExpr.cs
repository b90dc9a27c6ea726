/*
 * Defines an immutable AST node with one OrasIdent child, Name, plus the pieces the Compound
 * framework uses to create, walk, copy, serialize and rebuild it. Normal construction goes through
 * MemberValidation, which rejects a null Name before any base constructor runs. The error-node
 * constructors carry only a location or raw text and leave Name unset. Copy and Replace never
 * mutate the node; they build a new one through OrasEmit.Instance. The nested Builder gathers a
 * Name and either copies an origin node or emits a fresh one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using XTable = System.Collections.Generic.List<Zenletia.Common.AST.PlainAtom>;

namespace Miberia.Ora.Script.Ast
{
    /// <summary>
    /// Compound AST node that represents literal expression
    /// </summary>
    public class OrasLiteralExpr : OrasCompound
    {
        /// <summary>
        /// The only child. The validating constructors never store null here, but the error-node
        /// constructors never assign it, so on those nodes it keeps its default null.
        /// </summary>
        public readonly OrasIdent Name; // OrasLiteralExpr_Name

        public const string NodeName = "LiteralExpr";
        private static NodeFactory factory;
        /// <summary>
        /// Exposed only through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276724018025078L;

        #region Constructor

        /// <summary>
        /// MemberValidation runs inside the argument list, so a null name throws
        /// ArgumentNullException with parameter name "Name" before the chained constructor or
        /// base(0) runs. The ternary always yields name, because validation either returns true or
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasLiteralExpr(
            OrasIdent name)
            : this(
                  MemberValidation(name) ? name : null,
                  0)
        {
        }

        /// <summary>
        /// Returns true or throws; it never returns false. A bool result lets it appear in a
        /// constructor-chaining expression, where statements are not allowed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            OrasIdent name)
        {
            string __memberName =
                (name == null) ? "Name" :
                null;
            if (__memberName != null)
            {
                throw new ArgumentNullException(__memberName, "OrasLiteralExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only gives this overload a signature distinct from the validating one,
        /// and its value is ignored. Name is stored as given, with no null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasLiteralExpr(
            OrasIdent name
            , int __filler)
             : base(0)
        {
            this.Name = name;
        }


        #endregion

        #region Locationned Constructor
        /// <summary>
        /// Applies the same validation as the plain constructor, then passes the location to the
        /// located base constructor with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasLiteralExpr(
            OrasIdent name
            , ref LocationInfo locationInfo)
            : this(
                   ref locationInfo,
                   MemberValidation(name) ? name : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasLiteralExpr(
            ref LocationInfo locationInfo
            , OrasIdent name
            ) : base(ref locationInfo, false)
        {
            this.Name = name;
        }
        #endregion

        #region ErrorNode support
        /// <summary>
        /// Leaves Name null. Unlike the constructor below, it lets a subclass choose the isError
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasLiteralExpr(
            ref LocationInfo locationInfo
            , bool isError
            ) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms.
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasLiteralExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with isError always true. NodeFactory.CreateErrorNode(ref
        /// LocationInfo) calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasLiteralExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasLiteralExpr(PlainAtom node)
            : base(node)
        {
        }

        #endregion
        #region Slot Support

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OrasConstants.LiteralExpr; } }

        /// <summary>
        /// Index 0 maps to Name, which matches SlotCount of 1. Every other index, negative ones
        /// included, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.Name);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion
        #region NodeFactory Support


        [ExcludeFromCodeCoverage]
        public static Factory<OrasLiteralExpr,OrasLiteralExpr.Builder> Factory
        {
            // The factory is created on first access and reused for every later call.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OrasLiteralExpr,OrasLiteralExpr.Builder>
        {
            protected override OrasLiteralExpr CreateErrorNode(ref LocationInfo location)
            {
                return new OrasLiteralExpr(ref location);
            }
            protected override OrasLiteralExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasLiteralExpr(text);
            }

            public override OrasLiteralExpr.Builder CreateBuilder(OrasLiteralExpr node)
            {
                return new OrasLiteralExpr.Builder(node);
            }
        }
        #endregion

        #region Copy and Replacement support
        /// <summary>
        /// A null argument falls back to the current value through ??, so Copy cannot set Name to
        /// null. For example, Copy() rebuilds a node with the same Name, while Copy(x) swaps in x.
        /// The new node and the token source are then passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasLiteralExpr Copy(
            OrasIdent name = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __copy = OrasEmit.Instance.CreateLiteralExpr(name ?? Name);
            TrackCopy(__copy,trackerTokenSource);
            return __copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OrasEmit.Instance.CreateLiteralExpr(ctx.Apply(this.Name));
        }
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OrasLiteralExpr>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OrasLiteralExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
            }

            /// <summary>
            /// Reads the one child written by WriteChildren. It uses the filler constructor, so
            /// MemberValidation does not run on this path.
            /// </summary>
            protected override OrasLiteralExpr CreateObject(SerializerContext ctx)
            {
                return new OrasLiteralExpr((OrasIdent)ctx.Read(),
                0);
            }
        }
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasLiteralExpr>
        {
            private OrasIdent name;

            /// <summary>
            /// With an origin, the builder starts from its Name. Without one, name stays null until
            /// the setter is used.
            /// </summary>
            public Builder(OrasLiteralExpr origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    this.name = origin.Name;
                }
            }

            public override int TypeId { get { return OrasConstants.LiteralExpr; } }

// Builder
public OrasIdent Name
{
    get { return name; } 
    // The null check applies only when there is no origin. With an origin, null is allowed because
    // BuildImpl passes it to Origin.Copy, where name ?? Name keeps the origin's value. Every
    // accepted assignment calls SetModified.
    set
    {
        if (this.Origin == null && value == null)
        {
            throw new ArgumentNullException("value", "Name value can't be null.");
        }
        name = value;
        SetModified();
    }
}

            protected override OrasLiteralExpr BuildImpl()
            {
                // Origin path: Copy keeps the origin's Name when name is null and hands
                // CopyTrackerToken to TrackCopy.
                if (Origin != null)
                {
                    return Origin.Copy(
                                this.name, CopyTrackerToken);
                }
                // Fresh path: any ArgumentNullException from OrasEmit.Instance.LiteralExpr is
                // replaced by the exception GetMissingMemberException builds.
                try
                {
                    return OrasEmit.Instance.LiteralExpr(
            this.name);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
