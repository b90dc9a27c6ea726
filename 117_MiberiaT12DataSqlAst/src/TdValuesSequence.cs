/*
 * Defines a syntax tree node with a required SqlKeyword child, Values, and an optional TdKeyword
 * child, Sequenced, which fill slots 0 and 1. The validating constructors check only Values.
 * Serializer writes Values and then Sequenced and reads them back in the same order. Copy and
 * Builder express the optional child as a nullable bool, where null keeps the existing value and
 * true or false forces the keyword in or out, and both create nodes through TdEmit.Instance.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using AnsiSql = Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using static TdConstants;

    public class TdValuesSequence : TdCompound
    {
        public readonly AnsiSql.SqlKeyword Values;

        /// <summary>
        /// This optional child may be empty. GetSlot, the serializer and Replace handle it through
        /// Option's own methods rather than a null check.
        /// </summary>
        public readonly Option<TdKeyword> Sequenced;

        public const string NodeName = "ValuesSequence";

        /// <summary>
        /// Only Values is checked for null. Sequenced is an Option and is passed through unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdValuesSequence(AnsiSql.SqlKeyword values, Option<TdKeyword> sequenced)
            : this(MemberValidation(values) ? values : null, sequenced, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(AnsiSql.SqlKeyword values)
        {
            var nullMember = values == null ? "Values" : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "TdValuesSequence must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdValuesSequence(AnsiSql.SqlKeyword values, Option<TdKeyword> sequenced, int __filler)
            : base(0)
        {
            this.Values = values;
            this.Sequenced = sequenced;
        }

        [ExcludeFromCodeCoverage]
        internal TdValuesSequence(AnsiSql.SqlKeyword values, Option<TdKeyword> sequenced, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(values) ? values : null, sequenced)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdValuesSequence(ref LocationInfo locationInfo, AnsiSql.SqlKeyword values, Option<TdKeyword> sequenced) : base(ref locationInfo, false)
        {
            this.Values = values;
            this.Sequenced = sequenced;
        }

        [ExcludeFromCodeCoverage]
        protected TdValuesSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal TdValuesSequence(Sequence<PlainAtom> text) : base(text)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal TdValuesSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdValuesSequence(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return ValuesSequence; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Values);
                case 1:
                    // Slot 1 exists even when Sequenced is empty, because SlotCount is fixed at 2.
                    // Option's Fill decides what the slot receives.
                    return Sequenced.Fill(ref slot); //optional
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
    
        /// <summary>
        /// A factory for writing TdValuesSequence
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdValuesSequence, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
    
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdValuesSequence, Builder> 
        {
            protected override TdValuesSequence CreateErrorNode(ref LocationInfo location)
            {
                return new TdValuesSequence(ref location);
            }

            protected override TdValuesSequence CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdValuesSequence(text);
            }

            public override Builder CreateBuilder(TdValuesSequence node)
            {
                return new Builder(node);
            }
        }
    
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdValuesSequence>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdValuesSequence node, SerializerContext ctx)
            {
                ctx.Write(node.Values);
                // Values is written before Sequenced. CreateObject must keep that order, first
                // casting to SqlKeyword and then calling Option<TdKeyword>.Read.
                node.Sequenced.Serialize(ctx);
            }

            protected override TdValuesSequence CreateObject(SerializerContext ctx)
            {
                return new TdValuesSequence((AnsiSql.SqlKeyword)ctx.Read(), Option<TdKeyword>.Read(ctx), 0);
            }
        }
    
        private static Factory<TdValuesSequence, Builder> factory = null;
    
        private const long uniqueKey = 639276723624337838;
    
        /// <summary>
        /// Gets a duplicate of the given node with the value of 
        /// its children possibly replaced.
        /// </summary>
        /// <seealso cref="Builder"/>
        [ExcludeFromCodeCoverage]
        public TdValuesSequence Copy(
            System.Nullable<bool> sequenced = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            TdValuesSequence result;
            // The nullable flag chooses the optional child. Null keeps this node's Sequenced, true
            // gives an Option holding Keyword.Sequenced cast to TdKeyword, and false gives
            // Option.Empty. For example, copying a node that has the keyword with sequenced =
            // false drops it, and copying an empty one with true adds it.
            result = TdEmit.Instance.CreateValuesSequence(
                this.Values,
                sequenced != null ? sequenced.Value ? (Option<TdKeyword>)(TdKeyword)Keyword.Sequenced : (Option<TdKeyword>)Zenletia.Common.AST.Option.Empty : this.Sequenced
            );
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer context, in slot order, before the new node is
            // built.
            return TdEmit.Instance.CreateValuesSequence(ctx.Apply(this.Values), ctx.Apply(this.Sequenced));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdValuesSequence>
        {
            /// <summary>
            /// Null means the built node keeps the origin's Sequenced. True or false forces the
            /// keyword on or off.
            /// </summary>
            System.Nullable<bool> sequenced;

            public Builder(TdValuesSequence origin = null) : base(origin)
            {
                // The flag is set only when the origin has the keyword, and HasValue then makes it
                // true. An origin without the keyword leaves the flag null, and Copy maps null to
                // the origin's empty Option.
                if (origin != null) {
                    if (origin.Sequenced.HasValue) {
                        sequenced = origin.Sequenced.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get { return TdConstants.ValuesSequence; }
            }
    
            public System.Nullable<bool> Sequenced
            {
                get { return sequenced; }
                // Every set marks the builder as modified, even when the value does not change.
                set { sequenced = value; SetModified(); }
            }
    
            protected override TdValuesSequence BuildImpl()
            {
                // With an origin, only Sequenced can differ from it, and Values is always carried
                // over. Without an origin, TdEmit.Instance.ValuesSequence gets the flag and the
                // comments, and an ArgumentNullException becomes the missing-member exception.
                if (this.Origin != null) return this.Origin.Copy(sequenced, this.CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.ValuesSequence(sequenced, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
