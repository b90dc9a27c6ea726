/*
 * Defines a TdAlterPartitioning node whose content is two required keyword members, Not and
 * Partitioned. The internal constructors validate both keywords before assigning them. The
 * serializer and the error paths use protected constructors that skip this check. GetSlot, the
 * serializer and Replace all handle the keywords in the same order: Not, then Partitioned.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdNotPartitioned : TdAlterPartitioning
    {
		public readonly Miberia.AnsiSql.AST.SqlKeyword Not;
		
		public readonly TdKeyword Partitioned;
		
		public const string NodeName = "NotPartitioned";
		
        /// <summary>
        /// The null check runs in the chained argument list before any assignment. Not is checked
        /// before Partitioned, so if both are null the exception names "Not".
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdNotPartitioned(Miberia.AnsiSql.AST.SqlKeyword  not, TdKeyword  partitioned) : this(MemberValidation(not, partitioned) ? not : null, partitioned, 0)
        {
        }
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword not, TdKeyword partitioned)
		{
			string __nullParameter = 
				not == null ? "Not" :
				partitioned == null ? "Partitioned" :
				null;
			if (__nullParameter != null)
				throw new ArgumentNullException(__nullParameter, "TdNotPartitioned must not contain null members.");
			return true;
		}

        /// <summary>
        /// The int parameter only separates this signature from the internal two-argument
        /// constructor, and its value is ignored. No validation happens here, which lets
        /// CreateObject restore whatever it reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdNotPartitioned(Miberia.AnsiSql.AST.SqlKeyword  not, TdKeyword  partitioned, int __filler) : base(0)
        {
			Not = not;
			Partitioned = partitioned;
        }
		
        [ExcludeFromCodeCoverage]
        internal TdNotPartitioned(Miberia.AnsiSql.AST.SqlKeyword  not, TdKeyword  partitioned, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(not, partitioned) ? not : null, partitioned)
        {
        }

        /// <summary>
        /// This constructor passes false for isError. The location-only constructor below passes
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdNotPartitioned(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword  not, TdKeyword  partitioned) : base(ref locationInfo, false)
        {
			Not = not;
			Partitioned = partitioned;
        }

        /// <summary>
        /// None of the four constructors from here on assign Not or Partitioned, so both stay null.
        /// NodeFactory.CreateErrorNode uses the text and location-only forms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdNotPartitioned(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdNotPartitioned(Sequence<PlainAtom> text) : base(text) 
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdNotPartitioned(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdNotPartitioned(PlainAtom node) : base(node) 
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.NotPartitioned; } }
		
        /// <summary>
        /// Slot 0 is Not and slot 1 is Partitioned, which must match SlotCount 2. Any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Not);
                case 1: return slot.Fill(Partitioned);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
		
        /// <summary>
        /// The factory is created on first access and cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdNotPartitioned, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdNotPartitioned, Builder>
        {
            protected override TdNotPartitioned CreateErrorNode(ref LocationInfo location)
            {
                return new TdNotPartitioned(ref location);
            }
            protected override TdNotPartitioned CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdNotPartitioned(text);
            }
            public override Builder CreateBuilder(TdNotPartitioned node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// The serializer is exported through MEF as an ISerializerDelegate so it can be
        /// discovered. Its Key is the uniqueKey constant below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdNotPartitioned>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The keywords are written in slot order, and CreateObject casts its reads in that
            /// same order. Changing one side without the other breaks round-tripping.
            /// </summary>
            protected override void WriteChildren(TdNotPartitioned node, SerializerContext ctx)
            {
                ctx.Write(node.Not);
                ctx.Write(node.Partitioned);
            }
            protected override TdNotPartitioned CreateObject(SerializerContext ctx)
			{ 
				return new TdNotPartitioned(
                       (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), 
                       (TdKeyword) ctx.Read(), 
                       0); 
			}

        }
		
        /// <summary>
        /// Copy accepts no member replacements. It passes this node's own Not and Partitioned to
        /// TdEmit.CreateNotPartitioned, so the only input that varies is the tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdNotPartitioned Copy(
               Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
               )
        {
            var node = TdEmit.Instance.CreateNotPartitioned( 
                                 Not, 
                                 Partitioned
                                 );
            TrackCopy(node, trackerTokenSource);
            return node;
        }
		
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Both keywords pass through ctx.Apply in slot order and a new node is created from
            // the results. This node is not modified.
            return TdEmit.Instance.CreateNotPartitioned(
				ctx.Apply(Not),
				ctx.Apply(Partitioned)
				);
        }
        /// <summary>
        /// The builder holds no member fields, so nothing but its origin and Comments can influence
        /// the node it builds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdNotPartitioned>
        {
            public Builder(TdNotPartitioned origin = null) : base(origin)
            {
            }
            public override int TypeId { get { return TdConstants.NotPartitioned; } }
            /// <summary>
            /// With an origin, the builder copies it under the builder's copy-tracking token.
            /// Without one, it calls TdEmit.NotPartitioned with only Comments, and any
            /// ArgumentNullException from that call is rethrown as a missing-member exception.
            /// </summary>
            protected override TdNotPartitioned BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                else
                {
                    try {
                        return TdEmit.Instance.NotPartitioned(Comments);
                    }
                    catch (ArgumentNullException e) 
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623389998L;
    }
}
