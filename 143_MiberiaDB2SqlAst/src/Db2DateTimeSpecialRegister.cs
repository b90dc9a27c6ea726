/*
 * Represents a date-time default option made of a Current keyword followed by a special-register
 * keyword, as a kind of SqlDateTimeDefaultOption. Construction takes one of two routes. The
 * internal constructors check both members for null and then hand off to protected constructors
 * that only store them. The serializer and the error factory call the protected constructors
 * directly. GetSlot exposes the two members in order, and WriteChildren and CreateObject persist
 * them in that same order. Copy, Replace and the Builder each return a new node from Db2Emit,
 * because both members are readonly.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{

    public class Db2DateTimeSpecialRegister : SqlDateTimeDefaultOption
    {
        public readonly SqlKeyword Current;
        public readonly Db2DateTimeSpecialRegisterKeyword DefaultDateTimeValue;
        public const string NodeName = "DateTimeSpecialRegister";
        static readonly Nil InitToken = Db2LanguageServices.InitToken;
        /// <summary>
        /// Supplied as Serializer.Key so that serialized output can name this node type.
        /// </summary>
        private const long uniqueKey = 639276723740143184L;

        [ExcludeFromCodeCoverage]
        internal Db2DateTimeSpecialRegister(SqlKeyword current, Db2DateTimeSpecialRegisterKeyword defaultDateTimeValue)
            : this(MemberValidation(current, defaultDateTimeValue) ? current : null, defaultDateTimeValue, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword current, Db2DateTimeSpecialRegisterKeyword defaultDateTimeValue)
        {
            // Only the first null member in declaration order is named. If both are null, the
            // exception reports Current.
            var errorParam =
                current is null ? nameof(Current) :
                defaultDateTimeValue is null ? nameof(DefaultDateTimeValue) :
                null;
            if (errorParam is not null)
                throw new ArgumentNullException(errorParam, "Db2DateTimeSpecialRegister must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DateTimeSpecialRegister(SqlKeyword current, Db2DateTimeSpecialRegisterKeyword defaultDateTimeValue, int __filler)
            : base(0)
        {
            // Touching the static field ensures the class's static initializer, including the
            // Db2LanguageServices.InitToken read, has run once any instance is built. Type
            // initialization could otherwise be deferred, since there is no static constructor.
            _ = InitToken;
            Current = current;
            DefaultDateTimeValue = defaultDateTimeValue;
        }

        [ExcludeFromCodeCoverage]
        internal Db2DateTimeSpecialRegister(SqlKeyword current, Db2DateTimeSpecialRegisterKeyword defaultDateTimeValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(current, defaultDateTimeValue) ? current : null, defaultDateTimeValue)
        { }

        [ExcludeFromCodeCoverage]
        protected Db2DateTimeSpecialRegister(ref LocationInfo locationInfo, SqlKeyword current, Db2DateTimeSpecialRegisterKeyword defaultDateTimeValue)
           : base(ref locationInfo, false)
        {
            _ = InitToken;
            Current = current;
            DefaultDateTimeValue = defaultDateTimeValue;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DateTimeSpecialRegister(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2DateTimeSpecialRegister(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2DateTimeSpecialRegister(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DateTimeSpecialRegister(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.DateTimeSpecialRegister; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Current);
                case 1: return slot.Fill(DefaultDateTimeValue);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        static Db2DateTimeSpecialRegister.NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<Db2DateTimeSpecialRegister, Builder> Factory
        {
            get
            {
                // Lazily creates the factory once and returns that same instance on later reads.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public Db2DateTimeSpecialRegister Copy(Db2DateTimeSpecialRegisterKeyword defaultDateTimeValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateDateTimeSpecialRegister(this.Current, defaultDateTimeValue ?? this.DefaultDateTimeValue);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and a new node is built from the
            // results, so nodes the context leaves alone come back as they were.
            return Db2Emit.Instance.CreateDateTimeSpecialRegister(
                ctx.Apply<SqlKeyword>(Current),
                ctx.Apply<Db2DateTimeSpecialRegisterKeyword>(DefaultDateTimeValue));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DateTimeSpecialRegister, Builder>
        {

            protected override Db2DateTimeSpecialRegister CreateErrorNode(ref LocationInfo location)
            {
                return new Db2DateTimeSpecialRegister(ref location);
            }

            protected override Db2DateTimeSpecialRegister CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2DateTimeSpecialRegister(text);
            }

            public override Builder CreateBuilder(Db2DateTimeSpecialRegister node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<Db2DateTimeSpecialRegister>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(Db2DateTimeSpecialRegister node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Current);
                ctx.Write<Db2DateTimeSpecialRegisterKeyword>(node.DefaultDateTimeValue);
            }

            protected override Db2DateTimeSpecialRegister CreateObject(SerializerContext ctx)
            {
                // The two reads happen left to right, matching the writes. The filler constructor
                // is used, so deserialized members are not checked for null.
                return new Db2DateTimeSpecialRegister((SqlKeyword)ctx.Read(), (Db2DateTimeSpecialRegisterKeyword)ctx.Read(), 0);
            }

        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2DateTimeSpecialRegister>
        {
            private Db2DateTimeSpecialRegisterKeyword defaultDateTimeValue;

            /// <summary>
            /// Without an origin, the register keyword stays null until it is set, and building
            /// then goes to the emitter with that value.
            /// </summary>
            public Builder(Db2DateTimeSpecialRegister origin = default(Db2DateTimeSpecialRegister)) : base(origin)
            {
                if (origin is not null)
                {
                    this.defaultDateTimeValue = origin.DefaultDateTimeValue;
                }
            }

            public override int TypeId => Db2Constants.DateTimeSpecialRegister;

            public Db2DateTimeSpecialRegisterKeyword DefaultDateTimeValue
            {
                get
                {
                    return this.defaultDateTimeValue;
                }

                set
                {
                    // Null is rejected only when no origin exists. With an origin, null means keep
                    // the origin's value, because Copy substitutes this.DefaultDateTimeValue.
                    if (this.Origin is null && value is null)
                        throw new ArgumentNullException(nameof(value), "DefaultDateTimeValue value can't be null.");

                    this.defaultDateTimeValue = value;
                    this.SetModified();
                }
            }

            protected override Db2DateTimeSpecialRegister BuildImpl()
            {
                // An existing origin is copied with just the register keyword swapped in. A fresh
                // builder asks the emitter to construct the node along with the collected
                // comments.
                if (this.Origin is object)
                    return this.Origin.Copy(this.defaultDateTimeValue, this.CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.DateTimeSpecialRegister(this.defaultDateTimeValue, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // ArgumentNullException raised during emission is rethrown as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }

        }
    }

}
