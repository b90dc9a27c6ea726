/*
 * Models a parenthesised list of sequence generator options as three children: an opening
 * punctuator, a Sequence of options, and a closing punctuator. The checked internal constructors
 * reject a null child before storing it. The Factory, the Builder, Copy and Replace all create
 * nodes through SqlEmit.Instance. The nested Serializer writes and reads the three children in
 * slot order: Lpar, options, Rpar. The Builder exposes only the option sequence, so a copy keeps
 * the origin's punctuators.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlCommonSequenceGeneratorOptions : SqlCompound
    {

        public readonly SqlPunctuator Lpar;
        public readonly Sequence<ISqlCommonSequenceGeneratorOption> CommonSequenceOption;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "CommonSequenceGeneratorOptions";

        /// <summary>
        /// Created on the first read of Factory and then reused.
        /// </summary>
        static Factory<SqlCommonSequenceGeneratorOptions, Builder> factory;

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723485249979L;

        /// <summary>
        /// MemberValidation throws on the first null child, so the conditional always forwards
        /// lpar; the other children pass straight to the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCommonSequenceGeneratorOptions(SqlPunctuator lpar, Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption, SqlPunctuator rpar) : this(MemberValidation(lpar, commonSequenceOption, rpar) ? lpar : null, commonSequenceOption, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPunctuator lpar, Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption, SqlPunctuator rpar)
        {
            // Nulls are checked in slot order, and only the first null is named. For example, with
            // lpar set, commonSequenceOption null and rpar null, the exception names
            // CommonSequenceOption.
            string error =  lpar == null ? "Lpar" : commonSequenceOption == null ? "CommonSequenceOption" : rpar == null ? "Rpar" : null;
            if (error != null)
            {
                throw new ArgumentNullException(error,"SqlCommonSequenceGeneratorOptions must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter is never read. It only separates this unchecked overload, which the
        /// Serializer uses, from the checked one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCommonSequenceGeneratorOptions(SqlPunctuator lpar, Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption, SqlPunctuator rpar, int __filler) : base(0)
        {

            Lpar = lpar;
            CommonSequenceOption = commonSequenceOption;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal SqlCommonSequenceGeneratorOptions(SqlPunctuator lpar, Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, commonSequenceOption, rpar) ? lpar : null, commonSequenceOption, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCommonSequenceGeneratorOptions(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            Lpar = lpar;
            CommonSequenceOption = commonSequenceOption;
            Rpar = rpar;
        }

        /// <summary>
        /// Stores no children; used by the error-node constructors below with isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCommonSequenceGeneratorOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal SqlCommonSequenceGeneratorOptions(Sequence<PlainAtom> text) : base(text)
        {}

        [ExcludeFromCodeCoverage]
        protected internal SqlCommonSequenceGeneratorOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlCommonSequenceGeneratorOptions(PlainAtom node) : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get {
                return SqlConstants.CommonSequenceGeneratorOptions;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Children are numbered Lpar 0, options 1, Rpar 2. SlotCount must stay 3 to match,
                // and any other index throws.
                case 0: return slot.Fill(Lpar);
                // The sequence fills the slot itself rather than going through slot.Fill.
                case 1: return CommonSequenceOption.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
                default: throw new ArgumentException ("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlCommonSequenceGeneratorOptions, Builder> Factory
        {
            get{
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlCommonSequenceGeneratorOptions Copy(Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current option sequence. Lpar and Rpar are always taken
            // from this node, so Copy can only change the options.
            var clone = SqlEmit.Instance.CreateCommonSequenceGeneratorOptions(Lpar, commonSequenceOption ?? CommonSequenceOption, Rpar); 
            TrackCopy(clone, trackerTokenSource);

            return clone;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context and a new node is emitted; this
            // node stays unchanged.
            return SqlEmit.Instance.CreateCommonSequenceGeneratorOptions(ctx.Apply(Lpar), ctx.Apply(CommonSequenceOption), ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlCommonSequenceGeneratorOptions, Builder>
        {
            protected override SqlCommonSequenceGeneratorOptions CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCommonSequenceGeneratorOptions(ref location);
            }

            protected override SqlCommonSequenceGeneratorOptions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCommonSequenceGeneratorOptions(text);
            }

            public override Builder CreateBuilder(SqlCommonSequenceGeneratorOptions node)
            {
                return new Builder(node);
            }

        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCommonSequenceGeneratorOptions>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject; swapping them would swap
            /// the punctuators on a round trip.
            /// </summary>
            protected override void WriteChildren(SqlCommonSequenceGeneratorOptions node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.CommonSequenceOption.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override SqlCommonSequenceGeneratorOptions CreateObject(SerializerContext ctx)
            {
                // The casts assume the stream holds punctuators at positions 0 and 2; the filler
                // constructor stores whatever comes back without a null check.
                return new SqlCommonSequenceGeneratorOptions((SqlPunctuator)ctx.Read(), Sequence<ISqlCommonSequenceGeneratorOption>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }

        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCommonSequenceGeneratorOptions>
        {
            /// <summary>
            /// Seeded from the origin; for a fresh builder it starts null until it is set.
            /// </summary>
            Sequence<ISqlCommonSequenceGeneratorOption> commonSequenceOption;
            SequenceBuilder<ISqlCommonSequenceGeneratorOption> commonSequenceOptionBuilder;

            public Builder(SqlCommonSequenceGeneratorOptions origin = null) : base(origin)
            {
                if (origin != null)
                {
                    commonSequenceOption = origin.CommonSequenceOption;
                }
            }

            public override int TypeId
            {
                get {
                    return SqlConstants.CommonSequenceGeneratorOptions;
                }
            }

            /// <summary>
            /// Returns the builder of member CommonSequenceOption, 
            /// </summary>
            public SequenceBuilder<ISqlCommonSequenceGeneratorOption> CommonSequenceOptionBuilder
            {
                get {
                    // Built lazily over the current sequence; once it exists, BuildImpl prefers
                    // its output over the stored field.
                    return commonSequenceOptionBuilder ?? (commonSequenceOptionBuilder = CreateSequenceBuilder(commonSequenceOption));
                }
            }

            public Sequence<ISqlCommonSequenceGeneratorOption> CommonSequenceOption
            {
                get { return commonSequenceOption; }
                set 
                { 
                    // Unlike the checked node constructors, this setter accepts null. With an
                    // Origin, a null value makes Copy keep the origin's sequence.
                    this.commonSequenceOption = value; 
                    SetModified(); 
                    // Clears the old child builder so it can't replace the newly set sequence at
                    // build time.
                    commonSequenceOptionBuilder = null;
                }
            }

            protected override SqlCommonSequenceGeneratorOptions BuildImpl()
            {
                if (Origin != null)
                {
                    // A built sequence from the child builder wins; if there is none, the field is
                    // used, and if that is null, Copy keeps the origin's own sequence.
                    return Origin.Copy(commonSequenceOptionBuilder?.Build() ?? commonSequenceOption, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the option sequence and the builder's Comments are
                    // passed to SqlEmit.
                    return SqlEmit.Instance.CommonSequenceGeneratorOptions(commonSequenceOptionBuilder?.Build() ?? commonSequenceOption, Comments);
                }
                catch(ArgumentNullException err)
                {
                    // Turns a null reported by SqlEmit into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(err);
                }
            }
        }

    }    
}
