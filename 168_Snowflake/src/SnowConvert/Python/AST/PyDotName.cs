/*
 * Represents a dotted name segment as a syntax node: a dot, an optional backslash punctuator, then
 * a PyName, in that slot order. The internal constructors require the dot and the name, while the
 * backslash is an Option value and is never null-checked. Serialization writes the three slots in
 * order and reads them back the same way. Copy and the Builder model the backslash as a three-way
 * bool?: null keeps the current backslash, true inserts Punctuator.BackSlash, false drops it. The
 * dot is always carried over from the existing node.
 */
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Factory = Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Python.AST.PyDotName, Snowflake.SnowConvert.Python.AST.PyDotName.Builder>;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyDotName : PyCompound
    {
        public const string NodeName = "DotName";

        /// <summary>
        /// The node's name is just the name child's; the dot and backslash add nothing.
        /// </summary>
        public override string GetName()
        {
            return Name.GetName();
        }

        /// <summary>
        /// MemberValidation runs in the initializer argument and either throws or returns true, so
        /// dot passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDotName(PyPunctuator dot, Option<PyPunctuator> backSlash, PyName name)
          : this(MemberValidation (dot, name) ? dot : null, backSlash, name, 0) { }

        /// <summary>
        /// Checks dot before name and reports only the first null one. With both missing, the
        /// parameter name is "Dot".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (PyPunctuator dot, PyName name)
        {
            string foundNull = dot == null ? nameof(Dot) : name == null ? nameof(Name) : null;
            if (foundNull != null)
                throw new ArgumentNullException(foundNull, "PyDotName must not contain null members.");

            return true;
        }

        /// <summary>
        /// The __filler argument is never read; it only separates this unchecked overload from the
        /// internal one with the same member types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDotName(PyPunctuator dot, Option<PyPunctuator> backSlash, PyName name, int __filler)
          : base(0)
        {
            Dot = dot;
            BackSlash = backSlash;
            Name = name;
        }

        public readonly PyPunctuator Dot;
        public readonly Option<PyPunctuator> BackSlash;
        public readonly PyName Name;

        [ExcludeFromCodeCoverage]
        internal PyDotName(PyPunctuator dot, Option<PyPunctuator> backSlash, PyName name, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation (dot, name) ? dot : null, backSlash, name) { }

        [ExcludeFromCodeCoverage]
        protected PyDotName(ref LocationInfo locationInfo, PyPunctuator dot, Option<PyPunctuator> backSlash, PyName name)
          : base(ref locationInfo, false)
        {
            Dot = dot;
            BackSlash = backSlash;
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected PyDotName(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error-node constructors leave Dot and Name null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyDotName(Sequence<PlainAtom> text)
          : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal PyDotName(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyDotName(PlainAtom node)
          : base (node) { }

        private static Factory283 factory;

        /// <summary>
        /// Returned as the Serializer's Key to tie serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 638309936253139930L;

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.DotName;
            }
        }

        /// <summary>
        /// Slot 0 is the dot, 1 the optional backslash, filled through the Option, and 2 the name.
        /// Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Dot);
                case 1:
                    return BackSlash.Fill(ref slot);
                case 2:
                    return slot.Fill(Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        private class Factory283 : Factory
        {
            protected override PyDotName CreateErrorNode(ref LocationInfo location)
            {
                return new PyDotName(ref location);
            }

            protected override PyDotName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyDotName(text);
            }

            public override PyDotName.Builder CreateBuilder(PyDotName node)
            {
                return new PyDotName.Builder(node);
            }
        }
        /// <summary>
        /// Creates the factory on first access, then reuses the cached instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory Factory
        {
            get
            {
                return factory ?? (factory = new Factory283());
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyDotName>
        {
            public override long Key
            {
                get
                {
                    return PyDotName.uniqueKey;
                }
            }

            /// <summary>
            /// CreateObject reads dot, backslash option and name in this same order, so the write
            /// order here must not change.
            /// </summary>
            protected override void WriteChildren(PyDotName node, SerializerContext ctx)
            {
                ctx.Write<PyPunctuator>(node.Dot);
                node.BackSlash.Serialize(ctx);
                ctx.Write<PyName>(node.Name);
            }

            protected override PyDotName CreateObject(SerializerContext ctx)
            {
                return new PyDotName((PyPunctuator)ctx.Read(), Option<PyPunctuator>.Read(ctx), (PyName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Example: Copy(backSlash: true) on ".x" yields a node with a backslash between dot and x,
        /// and Copy(backSlash: false) removes it. A null name keeps this.Name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDotName Copy(bool? backSlash = null, PyName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyDotName reuseOrCreate = PyEmit.Instance.CreateDotName(this.Dot, backSlash.HasValue ? backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty : this.BackSlash, name ?? this.Name);
            TrackCopy(reuseOrCreate, trackerTokenSource);
            return reuseOrCreate;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateDotName(ctx.Apply<PyPunctuator>(this.Dot), ctx.Apply<PyPunctuator>(this.BackSlash), ctx.Apply<PyName>(this.Name));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyDotName>
        {
            /// <summary>
            /// The backslash flag is copied only when present, so it is true or left null. The name
            /// is always copied from the origin.
            /// </summary>
            public Builder(PyDotName origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.BackSlash.HasValue)
                    {
                        backSlash = origin.BackSlash.HasValue;
                    }
                    name = origin.Name;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.DotName; }
            }


            private bool? backSlash;

            public bool? BackSlash
            {
                get
                {
                    return backSlash;
                }

                set
                {
                    backSlash = value;
                    SetModified();
                }
            }

            private PyName name;

            public PyName Name
            {
                get
                {
                    return name;
                }

                // Null is allowed only when editing an origin, where it makes Copy keep the
                // origin's Name. A fresh node must have a name.
                set
                {
                    if (Origin == null && value == null) throw new ArgumentNullException("value", "Name value can't be null.");
                    name = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the build goes through Origin.Copy, which reuses the origin's dot.
            /// Without one, the name, backslash flag and comments go to PyEmit.Instance.DotName. An
            /// ArgumentNullException from a missing name there is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override PyDotName BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(backSlash, name, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PyEmit.Instance.DotName(name, backSlash, this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
