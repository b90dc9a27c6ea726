/*
 * Represents the Python `as Name` clause as an immutable syntax-tree node with four children in a
 * fixed order: an optional backslash, the `as` keyword, a second optional backslash and the name.
 * The same order governs slot access, serialization and deserialization, so the three must change
 * together. New nodes come from the validating constructors, the lazily created factory's error
 * nodes, the serializer, `Copy` or the nested `Builder`. `Copy` and `BuildImpl` both produce their
 * result through `PyEmit.Instance`. A builder made from an existing node remembers only the
 * changed members and copies the rest from that node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// The four readonly child fields are listed in source order; `GetSlot`, `WriteChildren` and
    /// `CreateObject` all rely on that order.
    /// </summary>
    public class PyAsName : PyCompound
    {
        /// <summary>Readonly property <c>BackSlash1</c> contains an Option of Punctuator representing the \ punctuator in the BackSlash1 property.</summary>
        public readonly Option<PyPunctuator> BackSlash1;

        /// <summary>Readonly property <c>As</c> contains an atom instance representing the As keyword.</summary>
        public readonly PyKeyword As;

        /// <summary>Readonly property <c>BackSlash2</c> contains an Option of Punctuator representing the \ punctuator in the BackSlash2 property.</summary>
        public readonly Option<PyPunctuator> BackSlash2;

        /// <summary>Readonly property <c>Name</c> contains an atom instance representing the Name literal (can be any token).</summary>
        public readonly PyName Name;
        
        /// <summary>Nodename for the AST printing. NodeName = <c>"AsName"</c>.</summary>
        public const string NodeName = "AsName";

        /// <inheritdoc />
        public override string GetName()
        {
            // The node's name is the text of its `Name` token, so `as foo` yields "foo".
            return Name.Text;
        }

        /// <summary>
        /// Checks `As` before `Name` and throws for the first null it finds, naming that member.
        /// Otherwise it returns true so it can be used inside a constructor-initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        private static bool MemberValidation(PyKeyword @as, PyName name) { string name_ = null == @as ? "As" : null == name ? "Name" : null; if (name_ is object) throw new ArgumentNullException(name_, "PyAsName must not contain null members."); return true; }
        /// <summary>
        /// Constructor-initializer arguments are evaluated before the chained constructor runs, so
        /// validation happens first. Because `MemberValidation` either returns true or throws, the
        /// ternary always passes `backSlash1` through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAsName(Option<PyPunctuator> backSlash1, PyKeyword @as, Option<PyPunctuator> backSlash2, PyName name) : this(MemberValidation(@as, name) ? backSlash1 : default, @as, backSlash2, name, 0) { }

        /// <summary>
        /// Validates in the same way, then keeps the supplied location through the `ref
        /// LocationInfo` overload as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAsName(Option<PyPunctuator> backSlash1, PyKeyword @as, Option<PyPunctuator> backSlash2, PyName name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@as, name) ? backSlash1 : default, @as, backSlash2, name) { }

        /// <summary>
        /// The unused `int` parameter only separates this overload from the validating one. It
        /// performs no null check, which lets the serializer use it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected PyAsName(Option<PyPunctuator> backSlash1, PyKeyword @as, Option<PyPunctuator> backSlash2, PyName name, int __filler) : base(0)
        {
            this.BackSlash1 = backSlash1;
            this.As = @as;
            this.BackSlash2 = backSlash2;
            this.Name = name;
        }

        /// <exclude />
        /// <preliminary />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected PyAsName(ref LocationInfo locationInfo, Option<PyPunctuator> backSlash1, PyKeyword @as, Option<PyPunctuator> backSlash2, PyName name) : base(ref locationInfo, isError: false)
        {
            this.BackSlash1 = backSlash1;
            this.As = @as;
            this.BackSlash2 = backSlash2;
            this.Name = name;
        }

        /// <exclude />
        /// <preliminary />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected PyAsName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected internal PyAsName(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <exclude />
        /// <preliminary />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected internal PyAsName(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true )
        {
        }

        /// <exclude />
        /// <preliminary />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected PyAsName(PlainAtom node) : base(node) {}

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected override int AstType
        {
            get
            {
                return PyConstants.AsName;
            }
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes 0 to 3 follow the field order. Optional members fill their slot through
            // `Option.Fill`, and the required ones through `slot.Fill`.
            switch (index)
            {
                case 0:
                    return this.BackSlash1.Fill(ref slot);
                case 1:
                    return slot.Fill(this.As);
                case 2:
                    return this.BackSlash2.Fill(ref slot);
                case 3:
                    return slot.Fill(this.Name);
            }

            // Any index outside 0 to 3 is rejected, which keeps callers within `SlotCount`.
            throw new ArgumentException("Index out of bounds");
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of `case` labels in `GetSlot`.
                return 4;
            }
        }


        /// <summary>Gets the <see cref="Factory{TAstNode, TBuilder}"/> for <see cref="PyAsName"/> nodes.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyAsName, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then cached in the static field.
                return factory ?? (factory = new Factory485());
            }
        }
        private static Factory485 factory = null;

        /// <summary>Creates a copy of this <see cref="PyAsName"/> instance.</summary>
        [ExcludeFromCodeCoverage]
        public  PyAsName Copy(bool? backSlash1 = default, bool? backSlash2 = default, PyName name = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Each `bool?` is tri-state: null keeps the current option, true inserts a backslash
            // punctuator and false removes it. For example, `Copy(backSlash1: false)` yields a
            // node without the first backslash while `As`, `BackSlash2` and `Name` are reused. A
            // null `name` keeps `this.Name`, and `As` is always carried over.
            PyAsName result = PyEmit.Instance.CreateAsName(backSlash1.HasValue ? (backSlash1.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty) : this.BackSlash1, this.As, backSlash2.HasValue ? (backSlash2.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty) : this.BackSlash2, name == (null) ? this.Name : name);
            // Passes the source node and the new node to `TrackCopy` together with the optional
            // token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <preliminary />
        /// <exclude />
        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from each child after `ctx.Apply`, keeping the same child order as
            // the constructors.
            return PyEmit.Instance.CreateAsName(ctx.Apply(this.BackSlash1), ctx.Apply(this.As), ctx.Apply(this.BackSlash2), ctx.Apply(this.Name));
        }

        [ExcludeFromCodeCoverage]
        #pragma warning disable
        private class Factory485 : Factory<PyAsName, Builder>
        {
            /// <summary>
            /// Error nodes are built from either a location or raw text, and both paths use the
            /// error-node constructors.
            /// </summary>
            protected override PyAsName CreateErrorNode(ref LocationInfo location)
            {
                return new PyAsName(ref location);
            }

            protected override PyAsName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyAsName(text);
            }

            /// <inheritdoc />
            public override Builder CreateBuilder(PyAsName node)
            {
                return new Builder(node);
            }
        }

        /// <summary>MEF export class for serializing <see cref="PyAsName"/>.</summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PyAsName>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Write order must match the read order in `CreateObject`: option, keyword, option,
            /// name.
            /// </summary>
            protected override void WriteChildren(PyAsName node, SerializerContext ctx)
            {
                node.BackSlash1.Serialize(ctx);
                ctx.Write(node.As);
                node.BackSlash2.Serialize(ctx);
                ctx.Write(node.Name);
            }

            protected override PyAsName CreateObject(SerializerContext ctx)
            {
                // Reads the children back in the order they were written. It uses the
                // non-validating constructor, so a null keyword or name from the stream is not
                // rejected here.
                return new PyAsName(Option<PyPunctuator>.Read(ctx), (PyKeyword)ctx.Read(), Option<PyPunctuator>.Read(ctx), (PyName)ctx.Read(), 0);
            }
        }

        /// <summary>Implements the Builder pattern for <see cref="PyAsName"/>.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAsName>
        {
            /// <summary>
            /// A null field means the member was not set and will be taken from the origin node
            /// when the builder is built.
            /// </summary>
            private bool? backSlash1;
            private bool? backSlash2;
            private PyName name;

            /// <summary>Initializes an instance of Builder.</summary>
            public Builder(PyAsName origin = default) : base(origin)
            {
                if ((origin) is object)
                {
                    // Only a present backslash is recorded, as true. An absent one leaves the
                    // field null, which `Copy` treats as keeping the origin's option and gives the
                    // same result.
                    if ((origin.BackSlash1.HasValue))
                    {
                        this.backSlash1 = origin.BackSlash1.HasValue;
                    }

                    if ((origin.BackSlash2.HasValue))
                    {
                        this.backSlash2 = origin.BackSlash2.HasValue;
                    }

                    this.name = origin.Name;
                }

            }

            /// <inheritdoc />
            public override int TypeId
            {
                get
                {
                    return PyConstants.AsName;
                }
            }

            /// <summary>Property <c>BackSlash1</c> contanis a boolean for the Punctuator node representing \ in the PyAsName.BackSlash1 property.</summary>
            public bool? BackSlash1
            {
                get
                {
                    return this.backSlash1;
                }

                set
                {
                    this.backSlash1 = value;
                    // Marks the builder as changed after the value is stored.
                    this.SetModified();
                }
            }

            /// <summary>Property <c>BackSlash2</c> contanis a boolean for the Punctuator node representing \ in the PyAsName.BackSlash2 property.</summary>
            public bool? BackSlash2
            {
                get
                {
                    return this.backSlash2;
                }

                set
                {
                    this.backSlash2 = value;
                    this.SetModified();
                }
            }

            /// <inheritdoc cref="PyAsName.Name" />
            public PyName Name
            {
                get
                {
                    return this.name;
                }

                set
                {
                    // Null is accepted only when an origin exists, where it means keeping the
                    // origin's name. Without an origin there would be no name to build from.
                    if ((this.Origin is null && value == (null)))
                    {
                        throw new ArgumentNullException(nameof(value), "Name value can't be null.");
                    }

                    this.name = value;
                    this.SetModified();
                }
            }

            /// <summary>Builds the matching <see cref="PyAsName"/> instance.</summary>
            protected override PyAsName BuildImpl()
            {
                // With an origin, the stored fields act as `Copy` overrides. Without one, the node
                // is built from scratch together with the builder's comments.
                if ((this.Origin is object))
                {
                    return this.Origin.Copy(this.backSlash1, this.backSlash2, this.name, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PyEmit.Instance.AsName(this.name, this.backSlash1, this.backSlash2, this.Comments);
                    }
                    catch (ArgumentNullException anex)
                    {
                        // Turns a null-member failure, such as a name that was never set, into the
                        // builder's missing-member exception.
                        throw this.GetMissingMemberException(anex);
                    }
                }
            }
        }

        private const long uniqueKey = 638309936253356920L;
    }
}
