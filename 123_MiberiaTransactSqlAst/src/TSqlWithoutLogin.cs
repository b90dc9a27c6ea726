/*
 * Represents WITHOUT LOGIN as an immutable syntax-tree node built from an ANSI SqlKeyword for
 * Without and a TSqlKeyword for Login. Validating constructors reject a null keyword before
 * chaining to the storing constructors, while the error-node constructors leave both members
 * unset. GetSlot, Replace and the Serializer all handle Without before Login, and Copy, Replace
 * and the nested Builder get new instances from TSqlEmit.Instance.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using System;
    using Zenletia.Common.Serialization;
    using System.Runtime.CompilerServices;
    using System.Diagnostics.CodeAnalysis;

    public class TSqlWithoutLogin : TSqlCompound
    {
        public readonly AnsiSql.AST.SqlKeyword Without;
        /// <summary>
        /// Typed as the TSQL keyword rather than the ANSI one, and CreateObject casts to this same
        /// type when reading it back.
        /// </summary>
        public readonly TSqlKeyword Login;
        public const string NodeName = "WithoutLogin";

        /// <summary>
        /// MemberValidation runs in the constructor initializer, so a null argument throws before
        /// the base constructor; it always returns true, so without passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithoutLogin(AnsiSql.AST.SqlKeyword without, TSqlKeyword login)
            : this(MemberValidation(without, login) ? without : null
                    , login, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(AnsiSql.AST.SqlKeyword without, TSqlKeyword login)
        {
            // The first null member is the one reported: with both null the exception names
            // Without, with only login null it names Login.
            string nullMemberName = without == null ? nameof(Without) :
                                  login == null ? nameof(Login) :
                                  default;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, $"{nameof(TSqlWithoutLogin)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Storing constructor with no null check; the int parameter only separates its signature,
        /// and the Serializer's CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithoutLogin(AnsiSql.AST.SqlKeyword without, TSqlKeyword login, int __filler)
            : base(0)
        {
            this.Without = without;
            this.Login = login;
        }

        /// <summary>
        /// Same validation, with the location handed to the base constructor and isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithoutLogin(AnsiSql.AST.SqlKeyword without, TSqlKeyword login, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(without, login) ? without : null, login)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithoutLogin(ref LocationInfo locationInfo, AnsiSql.AST.SqlKeyword without, TSqlKeyword login)
            : base(ref locationInfo, false)
        {
            this.Without = without;
            this.Login = login;
        }

        /// <summary>
        /// The error-node constructors from here on pass an error flag, raw text or a plain atom to
        /// the base and never set Without or Login.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithoutLogin(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithoutLogin(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithoutLogin(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithoutLogin(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.WithoutLogin; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Without and 1 is Login, matching SlotCount of 2; any other index, such as
            // 2, throws.
            switch (index)
            {
            case 0: return slot.Fill(this.Without);
            case 1: return slot.Fill(this.Login);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Makes error nodes through the location or text constructors and wraps existing nodes in
        /// a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlWithoutLogin, Builder>
        {
            protected override TSqlWithoutLogin CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlWithoutLogin(ref location);
            }

            protected override TSqlWithoutLogin CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlWithoutLogin(text);
            }

            public override Builder CreateBuilder(TSqlWithoutLogin node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlWithoutLogin, Builder> Factory
        {
            get
            {
                // Created on first access and returned unchanged afterwards.
                if (factory == null) factory = new NodeFactory();
                return factory;
            }
        }

        [ExcludeFromCodeCoverage]
        public TSqlWithoutLogin Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Both keywords are reused, and TrackCopy then records the copy against the optional
            // token source.
            var copy = TSqlEmit.Instance.CreateWithoutLogin(this.Without, this.Login);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, Without first, and the node is
            // rebuilt from the results.
            return TSqlEmit.Instance.CreateWithoutLogin(
                ctx.Apply(Without),
                ctx.Apply(Login));
        }

        private const long uniqueKey = 639311234482871948L;

        /// <summary>
        /// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlWithoutLogin>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TSqlWithoutLogin node, SerializerContext ctx)
            {
                ctx.Write(node.Without);
                ctx.Write(node.Login);
            }

            protected override TSqlWithoutLogin CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first Read must be the ANSI
                // Without keyword and the second the TSqlKeyword Login, the order WriteChildren
                // wrote them.
                return new TSqlWithoutLogin((AnsiSql.AST.SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlWithoutLogin>
        {
            public Builder(TSqlWithoutLogin origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return TSqlConstants.WithoutLogin; }
            }

            protected override TSqlWithoutLogin BuildImpl()
            {
                // This builder has no member setters, so an origin is simply copied with the
                // builder's tracker token.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                // Without an origin only the comments reach TSqlEmit, and an ArgumentNullException
                // from that call is rethrown as the exception GetMissingMemberException returns.
                try
                {
                    return TSqlEmit.Instance.WithoutLogin(this.Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
