/*
 * Defines an immutable AST node that wraps one OrasOnOffKeyword child, OnOff, together with its
 * construction, slot access, copying, serialization and builder support. The validating
 * constructors call MemberValidation inside the chaining expression, so a null OnOff is rejected
 * before the base constructor runs. The error-node constructors only pass a location or text to
 * the base and never assign OnOff. Copies and replacements come from OrasEmit.Instance instead of
 * changing this instance. The nested Builder either edits a copy of an origin node or produces a
 * new node from its own field.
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
    /// Compound AST node that represents on off clause
    /// </summary>
    public class OrasOnOffClause : OrasCompound
    {
        /// <summary>
        /// The single child. It is never null after the validating constructors, but stays at its
        /// default null on error nodes because they never assign it.
        /// </summary>
        public readonly OrasOnOffKeyword OnOff; // OrasOnOffClause_OnOff

        public const string NodeName = "OnOffClause";
        private static NodeFactory factory;
        /// <summary>
        /// Used only as the value of Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276724018026317L;

        #region Constructor

        /// <summary>
        /// The ternary always evaluates to onOff: a null onOff makes MemberValidation throw
        /// ArgumentNullException naming "OnOff" before the filler constructor and base(0) are
        /// reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasOnOffClause(
            OrasOnOffKeyword onOff)
            : this(
                  MemberValidation(onOff) ? onOff : null,
                  0)
        {
        }

        /// <summary>
        /// Throws for a null keyword and otherwise returns true. Returning bool is what allows the
        /// call inside a this(...) initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            OrasOnOffKeyword onOff)
        {
            string __memberName =
                (onOff == null) ? "OnOff" :
                null;
            if (__memberName != null)
            {
                throw new ArgumentNullException(__memberName, "OrasOnOffClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int exists only so this signature differs from the validating
        /// constructor's; it is not read. The keyword is stored without any check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasOnOffClause(
            OrasOnOffKeyword onOff
            , int __filler)
             : base(0)
        {
            this.OnOff = onOff;
        }


        #endregion

        #region Locationned Constructor
        /// <summary>
        /// Validates onOff, then passes the location to the located base constructor with isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasOnOffClause(
            OrasOnOffKeyword onOff
            , ref LocationInfo locationInfo)
            : this(
                   ref locationInfo,
                   MemberValidation(onOff) ? onOff : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasOnOffClause(
            ref LocationInfo locationInfo
            , OrasOnOffKeyword onOff
            ) : base(ref locationInfo, false)
        {
            this.OnOff = onOff;
        }
        #endregion

        #region ErrorNode support
        /// <summary>
        /// Error-capable constructor that leaves OnOff null and lets a subclass pass its own
        /// isError value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasOnOffClause(
            ref LocationInfo locationInfo
            , bool isError
            ) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from a sequence of text atoms. This is what
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasOnOffClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location with isError fixed to true. This is what
        /// NodeFactory.CreateErrorNode(ref LocationInfo) returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasOnOffClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasOnOffClause(PlainAtom node)
            : base(node)
        {
        }

        #endregion
        #region Slot Support

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OrasConstants.OnOffClause; } }

        /// <summary>
        /// Only index 0, the keyword, exists, in step with SlotCount returning 1. Any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.OnOff);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion
        #region NodeFactory Support


        [ExcludeFromCodeCoverage]
        public static Factory<OrasOnOffClause,OrasOnOffClause.Builder> Factory
        {
            // Lazily creates the factory once, then returns the same instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OrasOnOffClause,OrasOnOffClause.Builder>
        {
            protected override OrasOnOffClause CreateErrorNode(ref LocationInfo location)
            {
                return new OrasOnOffClause(ref location);
            }
            protected override OrasOnOffClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasOnOffClause(text);
            }

            public override OrasOnOffClause.Builder CreateBuilder(OrasOnOffClause node)
            {
                return new OrasOnOffClause.Builder(node);
            }
        }
        #endregion

        #region Copy and Replacement support
        /// <summary>
        /// Each null argument keeps the existing member through ??, so OnOff can be replaced but
        /// never cleared. For example, Copy(k) yields a new node holding k, and Copy() yields one
        /// holding the same OnOff. TrackCopy then receives the copy and the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasOnOffClause Copy(
            OrasOnOffKeyword onOff = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __copy = OrasEmit.Instance.CreateOnOffClause(onOff ?? OnOff);
            TrackCopy(__copy,trackerTokenSource);
            return __copy;
        }

        /// <summary>
        /// Runs the replacer over the child and emits a new node, leaving this one untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OrasEmit.Instance.CreateOnOffClause(ctx.Apply(this.OnOff));
        }
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OrasOnOffClause>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the one child. CreateObject must read exactly what is written here, in the
            /// same order.
            /// </summary>
            protected override void WriteChildren(OrasOnOffClause node, SerializerContext ctx)
            {
                ctx.Write(node.OnOff);
            }

            /// <summary>
            /// The read value is cast to OrasOnOffKeyword and passed to the filler constructor,
            /// which skips MemberValidation.
            /// </summary>
            protected override OrasOnOffClause CreateObject(SerializerContext ctx)
            {
                return new OrasOnOffClause((OrasOnOffKeyword)ctx.Read(),
                0);
            }
        }
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasOnOffClause>
        {
            private OrasOnOffKeyword onOff;

            /// <summary>
            /// Copies the origin's keyword when there is one. Otherwise onOff stays null until
            /// assigned.
            /// </summary>
            public Builder(OrasOnOffClause origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    this.onOff = origin.OnOff;
                }
            }

            public override int TypeId { get { return OrasConstants.OnOffClause; } }

// Builder
public OrasOnOffKeyword OnOff
{
    get { return onOff; } 
    // Null is rejected only when there is no origin. With an origin, a null value is accepted and
    // Origin.Copy's onOff ?? OnOff falls back to the origin's keyword. Each accepted assignment
    // calls SetModified.
    set
    {
        if (this.Origin == null && value == null)
        {
            throw new ArgumentNullException("value", "OnOff value can't be null.");
        }
        onOff = value;
        SetModified();
    }
}

            protected override OrasOnOffClause BuildImpl()
            {
                // Builds from the origin through Copy, which keeps the origin's keyword if onOff
                // is null and passes CopyTrackerToken to TrackCopy.
                if (Origin != null)
                {
                    return Origin.Copy(
                                this.onOff, CopyTrackerToken);
                }
                // Without an origin, any ArgumentNullException thrown by
                // OrasEmit.Instance.OnOffClause is rethrown as the exception
                // GetMissingMemberException returns.
                try
                {
                    return OrasEmit.Instance.OnOffClause(
            this.onOff);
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
