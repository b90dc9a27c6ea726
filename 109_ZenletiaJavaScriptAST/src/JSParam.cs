/*
 * Represents one JavaScript function parameter as a compound node with a single JSIdent name,
 * exposed as one slot. The internal constructors run MemberValidation inside the chaining call so
 * a null name throws before any field is set. The constructors that take a filler argument skip
 * that check and are used by the serializer. The error-node constructors leave Name unset. Copy,
 * Replace and Builder all create new nodes through JSEmit.Instance, and the exported Serializer
 * writes and reads the name as the node's only child.
 */
using System;

namespace Zenletia.JavaScript.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Implementing IJSParameter lets this node be an element of JSParamList.Params.
    /// </summary>
    public class JSParam : JSCompound, IJSParameter
    {
        public readonly JSIdent Name;

        public const string NodeName = "Param";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>Creates a new node with the specified members.</summary>
        /// <exception cref="System.ArgumentNullException">Some member is null.</exception>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JSParam(JSIdent name)
          : this(MemberValidation(name) ? name : null, 0) { }

        /// <summary>
        /// Returns true so it can sit inside a constructor initializer, where statements cannot
        /// run. A null name throws ArgumentNullException with "Name" as the parameter name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSIdent name)
        {
            var __named = name == null ? "Name" : null;
            if (__named != null) throw new System.ArgumentNullException(__named, "JSParam must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only gives this constructor a signature distinct from the validating one,
        /// so callers such as the serializer can bypass the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSParam(JSIdent name, int __filler) : base(0)
        {
            this.Name = name;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        internal JSParam(JSIdent name, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(name) ? name : null) { }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected JSParam(ref LocationInfo locationInfo, JSIdent name) : base(ref locationInfo, false)
        {
            this.Name = name;
        }

        /// <summary>
        /// Builds a node that carries only location and an error flag, with no name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSParam(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text atoms; Name stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSParam(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Always marks the node as an error, because it passes true for isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSParam(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected JSParam(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.Param; } }

        /// <summary>
        /// Slot 0 is the name, and any other index throws ArgumentException. This matches SlotCount
        /// of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Name); else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>Invariant and non-nullable factory for the type</summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<JSParam, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null name means "keep the current one", so Copy cannot clear the name. The copy is
        /// linked to this node through TrackCopy, using the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSParam Copy(
          JSIdent name = null,
          ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = JSEmit.Instance.CreateParam(name == null ? this.Name : name);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>Returns a copy of self with the replacer applied to each member.</summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
          => JSEmit.Instance.CreateParam(ctx.Apply(this.Name));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSParam, Builder>
        {
            /// <summary>
            /// Both error-node overloads delegate to the matching error constructors, so
            /// factory-made error nodes have no name.
            /// </summary>
            protected override JSParam CreateErrorNode(ref LocationInfo location) => new JSParam(ref location);

            protected override JSParam CreateErrorNode(Sequence<PlainAtom> text) => new JSParam(text);

            /// <summary>Creates a builder in "edit" mode for the specified node.</summary>
            public override Builder CreateBuilder(JSParam node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSParam>
        {
            private const long uniqueKey = 635931956089633996L;

            /// <inheritdoc/>
            public override long Key { get { return uniqueKey; } }

            /// <inheritdoc/>
            protected override void WriteChildren(JSParam node, SerializerContext ctx)
            {
                // The name is the only child written, and CreateObject reads it back in the same
                // position.
                ctx.Write(node.Name);
            }

            /// <inheritdoc/>
            protected override JSParam CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized null name is accepted without
                // validation.
                var result = new JSParam((JSIdent)ctx.Read(), 0);
                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<JSParam>
        {
            private JSIdent name;

            public Builder(JSParam origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    this.name = origin.Name;
                }
            }

            public override int TypeId { get { return JSConstants.Param; } }

            public JSIdent Name
            {
                get
                {
                    return name;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null passes
                    // through to Copy, which keeps the origin's name.
                    if (base.Origin == null && value == null) throw new ArgumentNullException("value", "Name value can't be null.");
                    name = value;
                    SetModified();
                }
            }

            /// <inheritdoc/>
            protected override JSParam BuildImpl()
            {
                // A new builder emits a fresh Param and turns a null-name ArgumentNullException
                // into a missing-member exception. An edit builder copies its origin with the
                // current name and the builder's copy-tracker token.
                if (base.Origin == null)
                {
                    try
                    {
                        return JSEmit.Instance.Param(this.name);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
                else return Origin.Copy(this.name, CopyTrackerToken);
            }
        }
    }
}
