/*
 * Declares the abstract base for star targets and one concrete form that pairs a star operator
 * with a nested star target. Because the nested child is typed as the abstract base, a
 * PyStarTargetStar can wrap another PyStarTargetStar or any other subclass, such as the
 * target-with-star-atom form, so chains of any depth are possible. The concrete class follows the
 * same pattern as its siblings: checked constructors chain into unchecked ones, and GetSlot, the
 * serializer and Replace all visit Star and then StarTarget. Its Builder tracks only the nested
 * target and gets the operator from the origin or from PyEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.Python.AST;

namespace Miberia.Python.AST
{
    /// <summary>
    /// The base class adds no members; each constructor passes its arguments straight to PyCompound
    /// so that subclasses can reach every construction path.
    /// </summary>
    public abstract class PyStarTarget : PyCompound
    {
        #region Class members

        [ExcludeFromCodeCoverage]
        protected PyStarTarget(int __filler)
            :base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTarget(ref LocationInfo locationInfo, bool isError)
            :base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTarget(Sequence<PlainAtom> text)
            :base(text)
        {
        }

        /// <summary>
        /// Unlike the constructor that takes an isError argument, this one always marks the node as
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarTarget(ref LocationInfo locationInfo)
            :base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTarget(PlainAtom node)
            :base(node)
        {
        }
        #endregion

        #region Node implementation
        /// <summary>
        /// PyStarTargetStar also uses this constant as the parameter name it reports when its
        /// nested target is null.
        /// </summary>
        public const string NodeName = "StarTarget";
        #endregion
    }

    /// <summary>
    /// Slot 0 is the operator and slot 1 is the nested star target, which can itself be another
    /// PyStarTargetStar.
    /// </summary>
    public class PyStarTargetStar : PyStarTarget
    {
        #region Class members

        public readonly PyOperator Star;
        public readonly PyStarTarget StarTarget;

        /// <summary>
        /// The null check runs inside the chained call's argument list, so it fails before any base
        /// constructor runs; on success, star is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetStar(PyOperator star , PyStarTarget starTarget)
            : this(MemberValidation(star , starTarget) ? star : null , starTarget , 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOperator star , PyStarTarget starTarget)
        {
            // Star is checked first, so when both are null, "Star" is reported. A null nested
            // target is reported as "StarTarget", taken from the base class's NodeName.
            string nullMember = star == null ? "Star" :starTarget == null ? PyStarTarget.NodeName : null;
            if (nullMember != null) throw new ArgumentNullException(nullMember , "PyStarTargetStar must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int filler only tells this unchecked overload apart; the serializer's CreateObject
        /// builds nodes through it without null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarTargetStar(PyOperator star , PyStarTarget starTarget , int __filler)
            :base(0)
        {
                this.Star = star;
                this.StarTarget = starTarget;
        }

        /// <summary>
        /// This checked constructor is for location-aware nodes and always passes false as the
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetStar(PyOperator star , PyStarTarget starTarget , ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(star , starTarget) ? star : null , starTarget)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetStar(ref LocationInfo locationInfo, PyOperator star , PyStarTarget starTarget)
            :base(ref locationInfo, false)
        {
                this.Star = star;
                this.StarTarget = starTarget;
        }

        /// <summary>
        /// The error flag is forwarded unchanged and both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarTargetStar(ref LocationInfo locationInfo, bool isError)
            :base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text; it has no operator and no
        /// nested target.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetStar(Sequence<PlainAtom> text)
            :base(text)
        {
        }

        /// <summary>
        /// This location-only form always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarTargetStar(ref LocationInfo locationInfo)
            :base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarTargetStar(PlainAtom node)
            :base(node)
        {
        }
        #endregion

        #region Node implementation
        public const string NodeName = "StarTargetStar";

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.StarTargetStar; } }

        /// <summary>
        /// Index 0 yields Star and index 1 yields StarTarget, matching SlotCount of 2; any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Star);
            else if (index == 1) return slot.Fill(StarTarget);
            else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion

        #region Factory
        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and kept in the static field after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyStarTargetStar,Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyStarTargetStar,Builder>
        {
            protected override PyStarTargetStar CreateErrorNode(ref LocationInfo location)
            {
                return new PyStarTargetStar(ref location);
            }

            protected override PyStarTargetStar CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyStarTargetStar(text);
            }

            public override Builder CreateBuilder(PyStarTargetStar node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Star always comes from this node and only the nested target can be replaced; null keeps
        /// the current one. TrackCopy then associates the result with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetStar Copy(PyStarTarget starTarget = null , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateStarTargetStar(this.Star , starTarget ?? this.StarTarget);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Both children go through the replacer context in slot order, so a replacement can reach
        /// into a nested star target.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateStarTargetStar(ctx.Apply(Star) , ctx.Apply(StarTarget));
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyStarTargetStar>
        {
            public const long uniqueKey = 637823244444733009;

            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Star and then StarTarget; CreateObject's left-to-right Read calls must follow
            /// that order for the casts to succeed.
            /// </summary>
            protected override void WriteChildren(PyStarTargetStar node , SerializerContext ctx)
            {
                ctx.Write(node.Star);
                ctx.Write(node.StarTarget);
            }
            protected override PyStarTargetStar CreateObject(SerializerContext ctx)
            {
                var result = new PyStarTargetStar((PyOperator)ctx.Read() , (PyStarTarget)ctx.Read() , 0);
                return result;
            }
        }
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<PyStarTargetStar>
        {
            #region Member

	    /// <summary>
	    /// Only the nested target is tracked, and the builder never stores the operator.
	    /// </summary>
	    private Member<PyStarTarget> starTarget;

            #endregion

            #region Constructors

            /// <summary>
            /// An origin preloads its nested target, so an unedited builder reproduces the origin's
            /// child.
            /// </summary>
            public Builder(PyStarTargetStar origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.starTarget.Value = origin.StarTarget;
                }   
            }
            #endregion

            #region Children

            public override int TypeId { get { return PyConstants.StarTargetStar; } }

            public PyStarTarget StarTarget
            {
                get { return this.starTarget.Value; }
                set
                {
                    // A null value throws before SetValue runs, so this setter cannot clear the
                    // member.
                    this.starTarget.SetValue(value ?? throw new ArgumentNullException("value" , "StarTarget value can't be null.") , this);
                }
            }  
            /// <summary>
            /// The field is passed by reference so that the shared GetBuilder can read and update
            /// it in place.
            /// </summary>
            public TBuilder GetStarTargetBuilder<TNode,TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory)
 where TNode : PyStarTarget
where TBuilder : BaseBuilder, IAstBuilder<TNode>
             => ((IBaseBuilder)this).GetBuilder<PyStarTarget, TNode, TBuilder>(factory, ref starTarget);

            public void SetStarTargetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyStarTarget
                => starTarget.SetBuilder(builder, this);

            /// <summary>
            /// The ref-returning lambda binds the proxy to this builder's own member field.
            /// </summary>
            public MemberProxy<PyStarTarget> GetStarTargetSlot()
    => CreateMemberProxy<Builder, PyStarTarget>(this, x => ref x.starTarget);
            #endregion

            /// <summary>
            /// With an origin, the result is a copy that keeps its operator and takes the builder's
            /// nested target. Otherwise PyEmit receives the nested target and the builder's
            /// Comments. A missing member shows up as ArgumentNullException, which is turned into
            /// the exception from GetMissingMemberException.
            /// </summary>
            protected override PyStarTargetStar BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.starTarget.GetValue() , this.CopyTrackerToken);
        
                try
                {
                    return PyEmit.Instance.StarTargetStar(this.starTarget.GetValue() , this.Comments);
                }
                catch (ArgumentNullException anex)
                {
                    throw GetMissingMemberException(anex);
                }
            }
        }
        #endregion
    }
}
