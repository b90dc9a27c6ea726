/*
 * Models an IF [NOT] EXISTS clause as an immutable syntax-tree node with three children: a
 * required IF keyword, an optional NOT keyword and a required EXISTS keyword. The internal
 * constructors throw when IF or EXISTS is null, while the protected ones store whatever they are
 * given; the serializer rebuilds nodes through one of the protected ones. Tree walkers reach the
 * children through GetSlot, and the serializer writes and reads them in the same order: If, Not,
 * Exists. The Builder tracks only whether NOT is present. When built, it either copies its origin
 * node or emits a new node through SqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;

    [Category("DDL Content", true, false)]
    public class SqlIfNotExists : SqlStartOption, IDynamicGrammarElement
    {
        public readonly SqlKeyword If;
        public readonly Option<SqlKeyword> Not;
        public readonly SqlKeyword Exists;
        public const string NodeName = "IfNotExists";
        private const long uniqueKey = 639276723486290872L;
        /// <summary>
        /// Only Not decides the text: an empty Not gives "IF EXISTS", a present one gives "IF NOT
        /// EXISTS". If and Exists are not read here.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            if(!this.Not.HasValue)
            {
                return "IF EXISTS";
            }

            return "IF NOT EXISTS";
        }


        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so a null IF or EXISTS
        /// throws before the base constructor runs. On success IF is forwarded unchanged, and the
        /// trailing 0 only selects the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlIfNotExists(SqlKeyword @if, Option<SqlKeyword> @not, SqlKeyword exists)
            : this(MemberValidation(@if, exists) ? @if : null, @not, exists, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @if, SqlKeyword exists)
        {
            // IF is tested first, so when both keywords are null the exception names "If"; Not is
            // an Option and is never checked.
            string message = @if == null ? "If" : exists == null ? "Exists" :  null;

            if (message != null)
            {
                throw new System.ArgumentNullException(message, "SqlIfNotExists must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the members with no null check; Serializer.CreateObject reaches this overload by
        /// passing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIfNotExists(SqlKeyword @if, Option<SqlKeyword> @not, SqlKeyword exists, int __filler) : base(0)
        {
            this.If = @if;
            this.Not = @not;
            this.Exists = exists;
        }

        /// <summary>
        /// Does the same validation as the first constructor but also records a source location,
        /// and passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlIfNotExists(SqlKeyword @if, Option<SqlKeyword> @not, SqlKeyword exists, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@if, exists) ? @if : null, @not, exists)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlIfNotExists(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword @if, Option<SqlKeyword> @not, SqlKeyword exists) : base(ref locationInfo, false)
        {
            this.If = @if;
            this.Not = @not;
            this.Exists = exists;
        }

        /// <summary>
        /// Error-node forms leave If, Not and Exists at their defaults, so code reading an error
        /// node must not assume the keywords are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIfNotExists(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlIfNotExists(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlIfNotExists(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlIfNotExists(PlainAtom node) : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.IfNotExists;
            }
        }

        /// <summary>
        /// Index 0 is If, 1 is Not and 2 is Exists, which matches SlotCount of 3. Not fills the
        /// slot through the Option itself, so an empty NOT is handled there; any other index
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(this.If);
            case 1:
                return this.Not.Fill(ref slot);
            case 2:
                return slot.Fill(this.Exists);
            default:
                throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlIfNotExists, Builder> Factory
        {
            // The factory is created on the first read of this property and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SqlIfNotExists Copy(bool? not = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The not argument works like this: null keeps this node's Not, true puts in
            // Keyword.Not, false gives an empty option. For example, Copy(false) on an IF NOT
            // EXISTS node yields IF EXISTS. If and Exists are always taken from this node.
            var result = SqlEmit.Instance.CreateIfNotExists(this.If, not != null ? not.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Not : (Option<SqlKeyword>)Option.Empty : this.Not, this.Exists);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply before the node is emitted again, in slot order.
            return SqlEmit.Instance.CreateIfNotExists(ctx.Apply(this.If), ctx.Apply(this.Not), ctx.Apply(this.Exists));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlIfNotExists, Builder>
        {
            protected override SqlIfNotExists CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlIfNotExists(ref location);
            }
            protected override SqlIfNotExists CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlIfNotExists(text);
            }
            public override Builder CreateBuilder(SqlIfNotExists node)
            {
                return new Builder(node);
            }
        }


        /// <summary>
        /// The serializer is exported as an ISerializerDelegate, and Key ties serialized data to
        /// this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlIfNotExists>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlIfNotExists node, SerializerContext ctx)
            {
                ctx.Write(node.If);
                node.Not.Serialize(ctx);
                ctx.Write(node.Exists);
            }
            protected override SqlIfNotExists CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them, and uses the
                // unvalidated constructor.
                return new SqlIfNotExists((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlIfNotExists>
        {
            /// <summary>
            /// Null means NOT was never set. For a builder with an origin, null makes Copy keep the
            /// origin's Not.
            /// </summary>
            private bool? not;

            public Builder(SqlIfNotExists origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Not.HasValue)
                    {
                        // This is only reached when NOT is present, so the value is always true;
                        // an origin without NOT leaves the field null.
                        this.@not = origin.Not.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.IfNotExists; }
            }
            public bool? Not
            {
                get { return this.not; }
                set
                {
                    this.not = value;
                    SetModified();
                }
            }

            protected override SqlIfNotExists BuildImpl()
            {
                if (Origin != null)
                {
                    // Passes the tri-state straight to Copy, so only an explicit true or false
                    // changes the NOT of the result.
                    return Origin.Copy(not, CopyTrackerToken);
                }

                try
                {
                    // With no origin, a new node is emitted from the NOT flag and the collected
                    // Comments. An ArgumentNullException is turned into a missing-member error.
                    return SqlEmit.Instance.IfNotExists(not, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
