/*
 * Represents the OR ALTER start option as an immutable syntax-tree node holding an Or and an Alter
 * keyword. The validating constructors run MemberValidation before chaining to the protected
 * constructors that store the fields, while the error-node constructors leave both fields unset.
 * GetSlot, Replace and the Serializer all take the children in the same order, Or then Alter, so
 * child index 0 is always Or. Copy and Replace get new instances from TSqlEmit.Instance, and the
 * nested Builder either copies an existing node or asks TSqlEmit for a fresh one with its
 * comments.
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
    using Zenletia.Common;

    public class TSqlOrAlter : SqlStartOption
    {
        /// <summary>
        /// Set only by the constructors that take keyword arguments; the error-node and text
        /// constructors leave it null.
        /// </summary>
        public readonly AnsiSql.AST.SqlKeyword Or;
        public readonly AnsiSql.AST.SqlKeyword Alter;
        public const string NodeName = "OrAlter";
        private static readonly Nil InitToken;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null argument throws
        /// before the base constructor is reached; it always returns true, so the conditional
        /// simply passes or through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOrAlter(AnsiSql.AST.SqlKeyword or, AnsiSql.AST.SqlKeyword alter)
            : this(MemberValidation(or, alter) ? or : null
                    , alter, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(AnsiSql.AST.SqlKeyword or, AnsiSql.AST.SqlKeyword alter)
        {
            // The first null member is the one reported: with both arguments null the exception
            // names Or, and with only alter null it names Alter.
            string nullMemberName = or == null ? nameof(Or) :
                                  alter == null ? nameof(Alter) :
                                  default;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, $"{nameof(TSqlOrAlter)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Storing constructor with no null check; the int parameter only gives it a signature
        /// distinct from the validating constructor. The Serializer's CreateObject calls it with 0,
        /// so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOrAlter(AnsiSql.AST.SqlKeyword or, AnsiSql.AST.SqlKeyword alter, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Or = or;
            this.Alter = alter;
        }

        /// <summary>
        /// Same validation as the first constructor, but the location goes to the base constructor
        /// with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlOrAlter(AnsiSql.AST.SqlKeyword or, AnsiSql.AST.SqlKeyword alter, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(or, alter) ? or : null, alter)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlOrAlter(ref LocationInfo locationInfo, AnsiSql.AST.SqlKeyword or, AnsiSql.AST.SqlKeyword alter)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Or = or;
            this.Alter = alter;
        }

        /// <summary>
        /// The error-node constructors from here on pass an error flag, raw text or a plain atom to
        /// the base and never assign Or or Alter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlOrAlter(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlOrAlter(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode; the base always receives isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlOrAlter(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlOrAlter(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.OrAlter; }
        }

        /// <summary>
        /// Indices must stay in step with SlotCount: 0 fills Or, 1 fills Alter, and any other
        /// index, such as 2, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(this.Or);
            case 1: return slot.Fill(this.Alter);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Builds error nodes through the location or text constructors and wraps an existing node
        /// in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlOrAlter, Builder>
        {
            protected override TSqlOrAlter CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlOrAlter(ref location);
            }

            protected override TSqlOrAlter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlOrAlter(text);
            }

            public override Builder CreateBuilder(TSqlOrAlter node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlOrAlter, Builder> Factory
        {
            get
            {
                // The factory is created on first access, and the same instance is returned after
                // that.
                if (factory == null) factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Both keywords are reused as they are; TrackCopy then records the copy against the
        /// optional token source, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOrAlter Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateOrAlter(this.Or, this.Alter);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is passed through the replacer context first, Or before Alter, and the node
        /// is rebuilt from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateOrAlter(
                ctx.Apply(Or),
                ctx.Apply(Alter));
        }

        private const long uniqueKey = 639276723842249655L;

        /// <summary>
        /// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlOrAlter>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TSqlOrAlter node, SerializerContext ctx)
            {
                ctx.Write(node.Or);
                ctx.Write(node.Alter);
            }

            protected override TSqlOrAlter CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first Read yields Or and the
                // second Alter, matching the order WriteChildren wrote them.
                return new TSqlOrAlter((AnsiSql.AST.SqlKeyword)ctx.Read(), (AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlOrAlter>
        {
            public Builder(TSqlOrAlter origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return TSqlConstants.OrAlter; }
            }

            protected override TSqlOrAlter BuildImpl()
            {
                // This builder has no member setters, so with an origin the result is just a
                // tracked copy of it.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                // Without an origin, an ArgumentNullException raised while creating the node is
                // rethrown as the exception GetMissingMemberException returns.
                try
                {
                    return TSqlEmit.Instance.OrAlter(this.Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }

        /// <summary>
        /// Copies the language-wide InitToken once for the type; each instance constructor then
        /// reads this field.
        /// </summary>
        static TSqlOrAlter()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }
    }
}
