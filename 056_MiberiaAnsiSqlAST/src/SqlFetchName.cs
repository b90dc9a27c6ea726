/*
 * Represents a fetch target node that refers to a name, holding one SqlName child and exposing it
 * through GetName and its left part through GetPartialName. Like the keyword nodes, it is made
 * through validated, deserialized, located or error constructors, the static Factory, or the
 * nested Builder. Unlike them, its Builder keeps an editable Name member that is seeded from the
 * origin. The value in that member is what Copy and SqlEmit.Instance receive at build time. The
 * Serializer stores the single child, and GetSlot with SlotCount expose it as slot 0.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using SC = System.Collections;

    #pragma warning disable 0108, 1591, 1587

    [ExcludeFromCodeCoverage()]
    public class SqlFetchName : SqlFetchTarget, ISqlReferencedElement
    {
        /// <summary>
        /// Assigned by the name-taking constructors; left null by the error and text-based
        /// constructors.
        /// </summary>
        public readonly SqlName Name;
        public  const string NodeName = "FetchName";

        private static NodeFactory factory = null;
        /// <summary>
        /// Serves as the Serializer's Key and is distinct from the other node classes' keys here.
        /// </summary>
        private const long uniqueKey = 639276723485809614L;

        public ISqlName GetName() { return this.Name; }
        /// <summary>
        /// Returns a value only when Name is a qualified name; for any other SqlName the as-cast
        /// gives null, and ?. returns null without calling GetLeftPart.
        /// </summary>
        public ISqlName GetPartialName() { return (Name as ISqlQualifiedName)?.GetLeftPart(); }

        /// <summary>
        /// MemberValidation runs in the chained call's arguments, so a null name throws
        /// ArgumentNullException before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlFetchName(SqlName name)
            : this(MemberValidation(name) ? (name)  : null, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlName name)
        {
            string badMember =
              (name == null)
                ? "Name"
                : (null);
            if (badMember != null) throw new ArgumentNullException(badMember, "SqlFetchName must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int is never read and only keeps this overload distinct; the Serializer uses it, so
        /// no null check is made on read.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlFetchName(SqlName name, int __filler)
            : base(0)
        {
            this.Name = name;
        }

        /// <summary>
        /// Checks for null, then chains to the located constructor, which passes false as the error
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlFetchName(SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name) ? name  : null)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlFetchName(ref LocationInfo locationInfo, SqlName name)
            : base(ref locationInfo, false)
        {
            this.Name = name;
        }

        [ExcludeFromCodeCoverage()]
        protected SqlFetchName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SqlFetchName(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory for error nodes: passes true as the error flag and leaves Name null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlFetchName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlFetchName(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return SqlConstants.FetchName;
            }
        }

        /// <summary>
        /// Only slot 0 is valid, matching SlotCount of 1; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Name);

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Created on the first read of the property and cached in the static field afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<SqlFetchName, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null name argument keeps the current Name through ??, so Copy() alone duplicates the
        /// node; Copy(other) yields a node holding other, while this node keeps its own Name.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SqlFetchName Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateFetchName(name ?? this.Name);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Builds the replacement from ctx.Apply(Name) through SqlEmit.Instance; this node is left
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateFetchName(ctx.Apply(this.Name));
        }

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SqlFetchName, Builder>
        {
            protected override SqlFetchName CreateErrorNode(ref LocationInfo location)
            {
                return new SqlFetchName(ref location);
            }

            protected override SqlFetchName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlFetchName(text);
            }

            public override Builder CreateBuilder(SqlFetchName node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported so MEF composition can discover it as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlFetchName>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlFetchName node, SerializerContext ctx)
            {
                 ctx.Write(node.Name);
            }

            protected override SqlFetchName CreateObject(SerializerContext ctx)
            {
                // The cast throws InvalidCastException if the read object is not a SqlName.
                return new SqlFetchName((SqlName) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<SqlFetchName>
        {
            /// <summary>
            /// Holds either a Name value or a nested builder for it; the constructor seeds it from
            /// the origin when there is one.
            /// </summary>
            private BaseBuilder.Member<SqlName> name;

            public Builder(SqlFetchName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                  this.name.Value = origin.Name;
                }
            }

            public override int TypeId { get { return SqlConstants.FetchName; } }

            public SqlName Name
            {
                get { return this.name.Value; }
                // Null is refused with ArgumentNullException, so this property cannot clear the
                // name.
                set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }

            /// <summary>
            /// The member is passed by ref so GetBuilder can update this builder's own field.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlName
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a ref to the name field, so the proxy reads and writes the
            /// member directly without capturing this builder.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);
            }

            /// <summary>
            /// With an origin, the member's current value goes to Copy; a null value makes Copy
            /// fall back to the origin's Name, so an unchanged builder reproduces the origin.
            /// Without an origin, an ArgumentNullException raised while building becomes the
            /// builder's missing-member exception.
            /// </summary>
            protected override SqlFetchName BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.name.GetValue(), this.CopyTrackerToken);

                try
                {
                    return (SqlFetchName) SqlEmit.Instance.FetchName(this.name.GetValue());
                }
                catch (ArgumentNullException nullException)
                {
                    throw this.GetMissingMemberException(nullException);
                }
            }
        }
    }

    #pragma warning restore 0108, 1591, 1587
}
