/*
 * Represents a syntax-tree node holding a parenthesized, comma-separated list of SqlName values as
 * three children: an opening punctuator, the name sequence and a closing punctuator. The internal
 * constructors check all three for null before chaining to protected constructors that only assign
 * them. The serializer uses the assigning constructor directly. Slots, serialization and
 * replacement all walk the children in the order Lpar, Names, Rpar. Copy and the builder can
 * change only the name sequence. Copy takes both punctuators from the original node, and the
 * builder without an origin passes just the names and comments to TSqlEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlUpdateStatisticsSeqName : TSqlUpdateStatisticsAfterName
    {
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Holds the names together with the commas between them. It is null on error nodes.
        /// </summary>
        public readonly Sequence<SqlName, SqlComma> Names;
        public readonly SqlPunctuator Rpar;
        
        public const string NodeName = "UpdateStatisticsSeqName";
        
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateStatisticsSeqName(SqlPunctuator lpar, Sequence<SqlName, SqlComma> names, SqlPunctuator rpar) :
            this(MemberValidation(lpar, names, rpar) ? lpar : null, names, rpar, 0)
        {
        }
        
        /// <summary>
        /// Checks the members in order and reports only the first null one. For example, with lpar
        /// set and both names and rpar null, the exception names "Names". Otherwise it returns
        /// true, so the callers' ternary always keeps lpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlName, SqlComma> names, SqlPunctuator rpar)
        {
            var missingMember = (lpar == null) ?
                "Lpar" : (names == null) ?
                "Names" : (rpar == null) ?
                "Rpar" : null;
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "TSqlUpdateStatisticsSeqName must not contain null members.");
            return true;
        }
        

        /// <summary>
        /// The unused int distinguishes this assigning overload from the validating one; no null
        /// check happens here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsSeqName(SqlPunctuator lpar, Sequence<SqlName, SqlComma> names, SqlPunctuator rpar, int __filler) :
            base(0)
        {
            Lpar = lpar;
            Names = names;
            Rpar = rpar;
        }
        
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateStatisticsSeqName(SqlPunctuator lpar, Sequence<SqlName, SqlComma> names, SqlPunctuator rpar, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(lpar, names, rpar) ? lpar : null, names, rpar)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsSeqName(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlName, SqlComma> names, SqlPunctuator rpar) :
            base(ref locationInfo, false)
        {
            Lpar = lpar;
            Names = names;
            Rpar = rpar;
        }

        /// <summary>
        /// Leaves all three children unset and lets the caller decide whether the node is flagged
        /// as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsSeqName(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateStatisticsSeqName(Sequence<PlainAtom> text) :
            base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateStatisticsSeqName(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsSeqName(PlainAtom node) :
            base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.UpdateStatisticsSeqName; }
        }

        /// <summary>
        /// Slot 1 is filled by the sequence itself, so the list's names and commas are exposed
        /// through one slot index. Slots 0 and 2 are the parentheses, and any index past 2 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                case 1: return Names.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory :
            Factory<TSqlUpdateStatisticsSeqName, TSqlUpdateStatisticsSeqName.Builder>
        {
            protected override TSqlUpdateStatisticsSeqName CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlUpdateStatisticsSeqName(ref location);
            }
            protected override TSqlUpdateStatisticsSeqName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlUpdateStatisticsSeqName(text);
            }
            public override Builder CreateBuilder(TSqlUpdateStatisticsSeqName node)
            {
                return new Builder(node);
            }
        }
        
        static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlUpdateStatisticsSeqName, TSqlUpdateStatisticsSeqName.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        
        /// <summary>
        /// Only the names can be replaced: a null argument keeps the current sequence, and Lpar and
        /// Rpar are always carried over from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlUpdateStatisticsSeqName Copy(
            Sequence<SqlName, SqlComma> names = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateUpdateStatisticsSeqName(
                this.Lpar,
                names ?? this.Names,
                this.Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
           
          /// <summary>
          /// Maps each of the three children through the context and emits a new node from the
          /// results.
          /// </summary>
          [ExcludeFromCodeCoverage]
          protected override Compound Replace(ReplacerContext ctx)
          {
            return TSqlEmit.Instance.CreateUpdateStatisticsSeqName(
                ctx.Apply(Lpar),
                ctx.Apply(Names),
                ctx.Apply(Rpar)
            );
          }
        
        /// <summary>
        /// Serialization key that Serializer.Key reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723842672253L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlUpdateStatisticsSeqName>
        {
          public override long Key { get { return uniqueKey; } }
          
          /// <summary>
          /// The sequence serializes itself between the two punctuators. CreateObject reads the
          /// children back in the same order, so the two methods must change together.
          /// </summary>
          protected override void WriteChildren(
              TSqlUpdateStatisticsSeqName node,
              Zenletia.Common.Serialization.SerializerContext ctx)
          {
              ctx.Write(node.Lpar);
              node.Names.Serialize(ctx);
              ctx.Write(node.Rpar);
          }
          
          /// <summary>
          /// Builds through the non-validating constructor, so no null check is applied to
          /// deserialized children.
          /// </summary>
          protected override TSqlUpdateStatisticsSeqName CreateObject(
              Zenletia.Common.Serialization.SerializerContext ctx)
          {
              return new TSqlUpdateStatisticsSeqName(
                      (SqlPunctuator)ctx.Read(),
                      Sequence<SqlName, SqlComma>.Read(ctx),
                      (SqlPunctuator)ctx.Read(), 0);
          }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlUpdateStatisticsSeqName>
        {
            /// <summary>
            /// A seeded builder starts from the origin's sequence. The builder does not hold the
            /// parentheses; they come from the origin when the node is built.
            /// </summary>
            public Builder(TSqlUpdateStatisticsSeqName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    names = origin.Names;
                }
            }

        public override int TypeId
        {
            get { return TSqlConstants.UpdateStatisticsSeqName; }
        }

            private Sequence<SqlName, SqlComma> names;
            /// <summary>
            /// Created from the current sequence on first access and then reused, so edits made
            /// through it accumulate until Names is assigned.
            /// </summary>
            public SequenceBuilder<SqlName, SqlComma> NamesBuilder
            {
                get { return namesBuilder ?? (namesBuilder = CreateSequenceBuilder(names)); }
            }

            public Sequence<SqlName, SqlComma> Names
            {
                get
                {
                    return names;
                }
                // Assigning a sequence marks the builder modified and drops any sequence builder.
                // The next NamesBuilder read therefore starts from the new value, and edits made
                // through the earlier builder are discarded.
                set
                {
                    names = value;
                    SetModified();
                    namesBuilder = null;
                }
            }
            SequenceBuilder<SqlName, SqlComma> namesBuilder;

            /// <summary>
            /// Prefers the sequence builder's result when one exists, and otherwise uses the stored
            /// sequence. With an origin, the build goes through Copy, where a null sequence keeps
            /// the origin's names. Without an origin, an ArgumentNullException raised while
            /// emitting becomes the builder's missing-member exception.
            /// </summary>
            protected override TSqlUpdateStatisticsSeqName BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(namesBuilder?.Build() ?? names, CopyTrackerToken);
                }
                else
                {
                    try
                    { 
                        return TSqlEmit.Instance.UpdateStatisticsSeqName(
                            namesBuilder?.Build() ?? names,
                            Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
