/*
 * Models an ALTER TABLE option as an immutable syntax-tree node made of three keywords: DROP,
 * INCONSISTENT and REFERENCES. The validating constructors reject any null keyword before chaining
 * to the constructors that assign fields. The error constructors leave the keywords unset. The
 * node exposes its keywords to tree walkers through three indexed slots, rebuilds itself through
 * TdEmit for Copy and Replace, and round-trips through a nested serializer. Its Builder has no
 * editable members, so building either copies an origin or asks TdEmit for a node, passing only
 * the collected comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// <see cref="TdAlterOptionsDropInconsistent"/> represents the  production.
    /// </summary>
    public class TdAlterOptionsDropInconsistent : TdAlterTableAlterOptions
    {
        /// <summary>
        /// <see cref="Drop"/> represents the  production member.
        /// </summary>
        public readonly SqlKeyword Drop;
        /// <summary>
        /// <see cref="Inconsistent"/> represents the  production member.
        /// </summary>
        public readonly TdKeyword Inconsistent;
        /// <summary>
        /// <see cref="References"/> represents the  production member.
        /// </summary>
        public readonly SqlKeyword References;
        /// <summary>
        /// Name of the element representing this class
        /// </summary>
        public new const string NodeName = "AlterOptionsDropInconsistent";

        /// <summary>
        /// Validation runs inside the constructor initializer because an initializer cannot hold
        /// statements. MemberValidation throws or returns true, so drop passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAlterOptionsDropInconsistent(SqlKeyword drop, TdKeyword inconsistent, SqlKeyword references)
            : this(MemberValidation(drop, inconsistent, references) ? drop : default,inconsistent, references, 0)
        {
        }

        /// <summary>
        /// Checks fields in the order Drop, Inconsistent, References and reports the first null by
        /// field name. For example, a null inconsistent together with a null references reports
        /// Inconsistent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop,TdKeyword inconsistent,SqlKeyword references)
        {
            if (drop == null) throw new ArgumentNullException(nameof(Drop), "TdAlterOptionsDropInconsistent must not contain null members.");
            if (inconsistent == null) throw new ArgumentNullException(nameof(Inconsistent), "TdAlterOptionsDropInconsistent must not contain null members.");
            if (references == null) throw new ArgumentNullException(nameof(References), "TdAlterOptionsDropInconsistent must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only tells this unvalidated overload without a location apart from the
        /// internal one. The serializer's CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropInconsistent(SqlKeyword drop, TdKeyword inconsistent, SqlKeyword references, int _filler)
            : base(0)
        {
            Drop = drop;
            Inconsistent = inconsistent;
            References = references;
        }

        /// <summary>
        /// Validating overload that also records the source location passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAlterOptionsDropInconsistent(SqlKeyword drop, TdKeyword inconsistent, SqlKeyword references, ref LocationInfo locationInfo)
                : this(ref locationInfo, MemberValidation(drop,inconsistent,references) ? drop : default, inconsistent, references)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropInconsistent(ref LocationInfo locationInfo, SqlKeyword drop, TdKeyword inconsistent, SqlKeyword references)
            : base(ref locationInfo)
        {
            Drop = drop;
            Inconsistent = inconsistent;
            References = references;
        }

        /// <summary>
        /// Forwards the caller's error flag and assigns no keywords, leaving all three fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropInconsistent(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text atoms, used by NodeFactory. The keyword fields stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAlterOptionsDropInconsistent(Sequence<PlainAtom> text)
            : base (text)
        {
        }

        /// <summary>
        /// Always flags the node as an error at the location. NodeFactory's location-based
        /// CreateErrorNode calls this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAlterOptionsDropInconsistent(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropInconsistent(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Returns the same identifier as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.AlterOptionsDropInconsistent;
            }
        }

        /// <summary>
        /// Index 0 is Drop, 1 is Inconsistent and 2 is References, matching a SlotCount of 3. Any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Drop);
                case 1:
                    return slot.Fill(Inconsistent);
                case 2:
                    return slot.Fill(References);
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

        /// <summary>
        /// Gives generic code error nodes and builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<TdAlterOptionsDropInconsistent, TdAlterOptionsDropInconsistent.Builder>
        {
            protected override TdAlterOptionsDropInconsistent CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdAlterOptionsDropInconsistent(ref location);
            }
            
            protected override TdAlterOptionsDropInconsistent CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAlterOptionsDropInconsistent(text);
            }

            public override Builder CreateBuilder(TdAlterOptionsDropInconsistent node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Creates the factory on first use and reuses it afterwards. The new modifier hides the
        /// base class property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdAlterOptionsDropInconsistent, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }


        /// <summary>
        /// Takes no member arguments because no keyword can be swapped here. It always re-emits the
        /// same three keywords and records the copy through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdAlterOptionsDropInconsistent Copy(
            
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var newNode = TdEmit.Instance.CreateAlterOptionsDropInconsistent(Drop, Inconsistent, References);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Runs the replacer over each keyword in slot order and returns the node rebuilt by
        /// TdEmit, leaving this readonly node as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateAlterOptionsDropInconsistent(
                ctx.Apply<SqlKeyword>(Drop),
                ctx.Apply<TdKeyword>(Inconsistent),
                ctx.Apply<SqlKeyword>(References));
        }

        /// <summary>
        /// Returned as the Serializer's Key and differs from the key in TdAlterOptionsDropIdentity.
        /// </summary>
        private const long uniqueKey = 639276723623399936;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAlterOptionsDropInconsistent>
        {													
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the three keywords in slot order. CreateObject reads and casts them in the
            /// same order, so a change to one side needs the matching change on the other.
            /// </summary>
            protected override void WriteChildren(TdAlterOptionsDropInconsistent node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Inconsistent);
                ctx.Write(node.References);
            }
            
            /// <summary>
            /// Uses the filler constructor, so deserialized keywords bypass the null checks.
            /// </summary>
            protected override TdAlterOptionsDropInconsistent CreateObject(SerializerContext ctx)
            {
                return new TdAlterOptionsDropInconsistent(
                    (SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds no member state. What gets built depends on the base builder's origin, comments
        /// and copy token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder
            : CompoundBuilder<TdAlterOptionsDropInconsistent>
        {
            public Builder(TdAlterOptionsDropInconsistent origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return TdConstants.AlterOptionsDropInconsistent; }
            }	

            /// <summary>
            /// With an origin, returns a tracked copy of it. Without one, no keywords are passed,
            /// so TdEmit.AlterOptionsDropInconsistent decides them and receives only the Comments.
            /// </summary>
            protected override TdAlterOptionsDropInconsistent BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        
                        CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.AlterOptionsDropInconsistent(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from TdEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
