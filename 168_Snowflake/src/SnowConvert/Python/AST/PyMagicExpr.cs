/*
 * Defines an immutable expression node made of a required PyMagicName and optional PyMagicArgs
 * held in an Option. Only the name is checked for null, and the args may be absent. GetSlot, Copy,
 * Replace and the Serializer each handle the args through Option's own members. The nested Builder
 * keeps both members as plain fields and either rebuilds its origin through Copy or creates a new
 * node through PyEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyMagicExpr : PyExpr
    {
        public readonly PyMagicName Name;
        /// <summary>
        /// Args may be empty, so check HasValue before reading Value.
        /// </summary>
        public readonly Option<PyMagicArgs> Args;

        private static PyMagicExpr.Factory339 factory;

        private const long uniqueKey = 638669119751178600L;

        public override string GetName() => this.Name.GetName();

        public const string NodeName = "MagicExpr";

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.MagicExpr;

        [ExcludeFromCodeCoverage]
        internal PyMagicExpr(PyMagicName name, Option<PyMagicArgs> args)
          : this(MemberValidation(name) ? name : null, args, 0)
        {
        }

        /// <summary>
        /// Only Name is checked, because an empty Args Option is a valid state.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyMagicName name)
        {
            if (name == null)
                throw new ArgumentNullException("Name", "PyMagicExpr must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyMagicExpr(PyMagicName name, Option<PyMagicArgs> args, int __filler)
          : base(0)
        {
            this.Name = name;
            this.Args = args;
        }

        [ExcludeFromCodeCoverage]
        internal PyMagicExpr(PyMagicName name, Option<PyMagicArgs> args, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(name) ? name : null, args)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyMagicExpr(ref LocationInfo locationInfo, PyMagicName name, Option<PyMagicArgs> args)
          : base(ref locationInfo, false)
        {
            this.Name = name;
            this.Args = args;
        }

        [ExcludeFromCodeCoverage]
        protected PyMagicExpr(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyMagicExpr(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyMagicExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyMagicExpr(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the name. Slot 1 is filled by the Option itself, which covers the case of
            // absent args.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom) this.Name);
                case 1:
                    return this.Args.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyMagicExpr, PyMagicExpr.Builder> Factory
        {
            get
            {
                return PyMagicExpr.factory ?? (PyMagicExpr.factory = new PyMagicExpr.Factory339());
            }
        }

        /// <summary>
        /// The args parameter is a nullable Option so that null means keep the current Args. Any
        /// supplied Option, even an empty one, replaces them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyMagicExpr Copy(
          PyMagicName name = null,
          Option<PyMagicArgs>? args = null,
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyMagicExpr node = PyEmit.Instance.CreateMagicExpr(name ?? this.Name, args ?? this.Args);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context; the Args overload of Apply takes
            // the whole Option.
            return PyEmit.Instance.CreateMagicExpr(ctx.Apply<PyMagicName>(this.Name), ctx.Apply<PyMagicArgs>(this.Args));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyMagicExpr>
        {
            public override long Key => PyMagicExpr.uniqueKey;

            /// <summary>
            /// The name is written first and the Option then serializes itself; CreateObject reads
            /// both back in the same order through Option.Read.
            /// </summary>
            protected override void WriteChildren(PyMagicExpr node, SerializerContext ctx)
            {
                ctx.Write<PyMagicName>(node.Name);
                node.Args.Serialize(ctx);
            }

            protected override PyMagicExpr CreateObject(SerializerContext ctx)
            {
                return new PyMagicExpr((PyMagicName) ctx.Read(), Option<PyMagicArgs>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyMagicExpr>
        {
            /// <summary>
            /// Both members are plain fields rather than Member wrappers, so this builder offers no
            /// child builders or slot proxies.
            /// </summary>
            private PyMagicName name;
            private PyMagicArgs args;

            public Builder(PyMagicExpr origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                this.name = origin.Name;
                // When the origin has no Args, the args field stays null.
                if (!origin.Args.HasValue)
                    return;
                this.args = origin.Args.Value;
            }

            public override int TypeId => PyConstants.MagicExpr;

            public PyMagicName Name
            {
                get => this.name;
                set
                {
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof (value), "Name value can't be null.");
                    this.name = value;
                    this.SetModified();
                }
            }

            public PyMagicArgs Args
            {
                get => this.args;
                // Args accepts null and has no check, unlike Name.
                set
                {
                    this.args = value;
                    this.SetModified();
                }
            }

            protected override PyMagicExpr BuildImpl()
            {
                // args is always wrapped in a non-null Option?, so Copy's keep-current fallback
                // never applies to Args. The builder's args field, seeded from the origin, decides
                // the result.
                if (this.Origin != null)
                    return this.Origin.Copy(this.name, new Option<PyMagicArgs>?((Option<PyMagicArgs>) this.args), this.CopyTrackerToken);
                try
                {
                    // A new node is built from name and args only; no Comments are passed on this
                    // path.
                    return PyEmit.Instance.MagicExpr(this.name, this.args);
                }
                catch (ArgumentNullException ex)
                {
                    // A null name surfaces as ArgumentNullException and is rethrown as the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        private class Factory339 : Factory<PyMagicExpr, PyMagicExpr.Builder>
        {
            protected override PyMagicExpr CreateErrorNode(ref LocationInfo location)
            {
                return new PyMagicExpr(ref location);
            }

            protected override PyMagicExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyMagicExpr(text);
            }

            public override PyMagicExpr.Builder CreateBuilder(PyMagicExpr node)
            {
                return new PyMagicExpr.Builder(node);
            }
        }
    }
}
