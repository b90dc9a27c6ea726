/*
 * Defines a syntax tree node whose only child is the SqlKeyword in the Values field, the second
 * concrete subclass of TdValuesHash here. Its constructors, slot mapping, serializer, factory and
 * builder follow the same pattern as TdHash, and only the field, the node type constant and the
 * serializer key differ. New instances from Copy, Replace and Builder are created by
 * TdEmit.Instance.CreateValues or TdEmit.Instance.Values.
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

    public class TdValues : TdValuesHash
    {
        /// <summary>
        /// This child is set on nodes from the validating and deserializing constructors. The error
        /// constructors leave it null.
        /// </summary>
        public readonly AnsiSql.SqlKeyword Values;

        public const string NodeName = "Values";

        [ExcludeFromCodeCoverage]
        internal TdValues(AnsiSql.SqlKeyword values)
            : this(MemberValidation(values) ? values : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(AnsiSql.SqlKeyword values)
        {
            // The exception's parameter name is the literal "Values", which here equals NodeName.
            var nullMember = values == null ? "Values" : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "TdValues must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only selects this unvalidated overload. Serializer.CreateObject calls
        /// it with whatever value it reads, and base(0) gives the node no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdValues(AnsiSql.SqlKeyword values, int __filler)
            : base(0)
        {
            this.Values = values;
        }

        [ExcludeFromCodeCoverage]
        internal TdValues(AnsiSql.SqlKeyword values, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(values) ? values : null)
        {
        }

        /// <summary>
        /// A normal node at the given location: isError is passed to the base as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdValues(ref LocationInfo locationInfo, AnsiSql.SqlKeyword values) : base(ref locationInfo, false)
        {
            this.Values = values;
        }

        [ExcludeFromCodeCoverage]
        protected TdValues(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal TdValues(Sequence<PlainAtom> text) : base(text)
        {
        }
    
        /// <summary>
        /// With only a location and no child, the node is an error node (isError true), and Values
        /// stays null. NodeFactory.CreateErrorNode uses this constructor and the text-based one
        /// above it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdValues(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdValues(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.Values; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Index 0 is the only valid slot, matching SlotCount of 1. Any other index
                    // throws ArgumentException.
                    return slot.Fill(Values);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
    
        /// <summary>
        /// A factory for writing TdValues
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdValues, Builder> Factory
        {
            // The NodeFactory is created on first access and then reused from the static factory
            // field.
            get { return factory ?? (factory = new NodeFactory()); }
        }
    
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdValues, Builder> 
        {
            protected override TdValues CreateErrorNode(ref LocationInfo location)
            {
                return new TdValues(ref location);
            }

            protected override TdValues CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdValues(text);
            }

            public override Builder CreateBuilder(TdValues node)
            {
                return new Builder(node);
            }
        }
    
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdValues>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdValues node, SerializerContext ctx)
            {
                ctx.Write(node.Values);
            }

            protected override TdValues CreateObject(SerializerContext ctx)
            {
                // Must read exactly what WriteChildren wrote, which is one value cast to
                // SqlKeyword.
                return new TdValues((AnsiSql.SqlKeyword)ctx.Read(), 0);
            }
        }
    
        private static Factory<TdValues, Builder> factory = null;
    
        /// <summary>
        /// Returned by Serializer.Key. Each node type in these files uses a different constant.
        /// </summary>
        private const long uniqueKey = 639276723624335872;
    
        /// <summary>
        /// Gets a duplicate of the given node with the value of 
        /// its children possibly replaced.
        /// </summary>
        /// <seealso cref="Builder"/>
        [ExcludeFromCodeCoverage]
        public TdValues Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdValues result;
            // Goes through TdEmit with the same Values reference, then records the copy relation
            // with TrackCopy.
            result = TdEmit.Instance.CreateValues(this.Values);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to the child and builds a new node from the result.
            return TdEmit.Instance.CreateValues(ctx.Apply(this.Values));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdValues>
        {
            public Builder(TdValues origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get { return TdConstants.Values; }
            }
    
            protected override TdValues BuildImpl()
            {
                // A builder with an origin returns a tracked copy of it. Without an origin, only
                // Comments reach TdEmit.Instance.Values, and a resulting ArgumentNullException
                // becomes the missing-member exception.
                if (this.Origin != null) return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.Values(this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
