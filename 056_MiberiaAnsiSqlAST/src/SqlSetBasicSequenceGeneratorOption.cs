/*
 * Models an identity-column alteration option as an immutable syntax tree node holding a SET
 * keyword node and a basic sequence generator option. Nodes come from validating internal
 * constructors, the factory's error-node paths, the serializer, or the nested Builder. Copy and
 * Replace always return new nodes rather than changing this one. GetSlot and SlotCount expose the
 * two children by position, and the serializer writes and reads them in that same order. The
 * Builder tracks only the sequence generator and takes the keyword from its origin node when it
 * has one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlSetBasicSequenceGeneratorOption : SqlAlterIdentityColumnOption
    {
        /// <summary>
        /// Assigned by the two member-storing constructors; the error-node constructors leave both
        /// this and SequenceGenerator null.
        /// </summary>
        public readonly SqlKeyword Set;
        public readonly SqlBasicSequenceGeneratorOption SequenceGenerator;
        public const string NodeName = "SetBasicSequenceGeneratorOption";
        /// <summary>
        /// Cached instance behind the Factory property; stays null until Factory is first read.
        /// </summary>
        static SqlSetBasicSequenceGeneratorOption.NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key, tying serialized data to this node type.
        /// </summary>
        const long uniqueKey = 639276723486401921L;
        [ExcludeFromCodeCoverage]
        internal SqlSetBasicSequenceGeneratorOption(SqlKeyword @set, SqlBasicSequenceGeneratorOption sequenceGenerator)
          : this(SqlSetBasicSequenceGeneratorOption.MemberValidation(@set, sequenceGenerator) ? @set : (SqlKeyword)null, sequenceGenerator, 0)
        {
        }

        /// <summary>
        /// Set is tested first, so when both arguments are null the exception names "Set". The bool
        /// result exists only so the check can run inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @set, SqlBasicSequenceGeneratorOption sequenceGenerator)
        {
            string str = @set is null ? "Set" : (sequenceGenerator is null ? "SequenceGenerator" : (string)null);
            if (str != null)
                throw new ArgumentNullException(str, "SqlSetBasicSequenceGeneratorOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores both members without null checks. The int argument is never read and only tells
        /// this overload apart. Validated construction and deserialization both end here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSetBasicSequenceGeneratorOption(SqlKeyword @set, SqlBasicSequenceGeneratorOption sequenceGenerator, int __filler)
          : base(0)
        {
            this.Set = @set;
            this.SequenceGenerator = sequenceGenerator;
        }

        /// <summary>
        /// Same validation as the two-argument constructor, but also records the source location
        /// and passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSetBasicSequenceGeneratorOption(SqlKeyword @set, SqlBasicSequenceGeneratorOption sequenceGenerator, ref LocationInfo locationInfo)
          : this(ref locationInfo, SqlSetBasicSequenceGeneratorOption.MemberValidation(@set, sequenceGenerator) ? @set : (SqlKeyword)null, sequenceGenerator)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetBasicSequenceGeneratorOption(ref LocationInfo locationInfo, SqlKeyword @set, SqlBasicSequenceGeneratorOption sequenceGenerator)
          : base(ref locationInfo, false)
        {
            this.Set = @set;
            this.SequenceGenerator = sequenceGenerator;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetBasicSequenceGeneratorOption(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlSetBasicSequenceGeneratorOption(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node at the given location, with isError true and both members left null;
        /// NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSetBasicSequenceGeneratorOption(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetBasicSequenceGeneratorOption(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.SetBasicSequenceGeneratorOption;

        /// <summary>
        /// Index 0 is the keyword and index 1 the generator, matching SlotCount 2; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)this.Set);
                case 1:
                    return slot.Fill((ICompound)this.SequenceGenerator);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Creates NodeFactory on first access, then returns the cached instance on later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlSetBasicSequenceGeneratorOption, SqlSetBasicSequenceGeneratorOption.Builder> Factory => (Factory<SqlSetBasicSequenceGeneratorOption, SqlSetBasicSequenceGeneratorOption.Builder>)SqlSetBasicSequenceGeneratorOption.factory ?? (Factory<SqlSetBasicSequenceGeneratorOption, SqlSetBasicSequenceGeneratorOption.Builder>)(SqlSetBasicSequenceGeneratorOption.factory = new SqlSetBasicSequenceGeneratorOption.NodeFactory());

        /// <summary>
        /// Keeps this node's Set and uses the given generator, or the current one when null is
        /// passed, so a null argument never clears the member. The new node is then recorded
        /// through TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSetBasicSequenceGeneratorOption Copy(
          SqlBasicSequenceGeneratorOption sequenceGenerator = null,
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlSetBasicSequenceGeneratorOption result = SqlEmit.Instance.CreateSetBasicSequenceGeneratorOption(this.Set, sequenceGenerator ?? this.SequenceGenerator);
            this.TrackCopy((Compound)result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes each child through the context in slot order and builds a fresh node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return (Compound)SqlEmit.Instance.CreateSetBasicSequenceGeneratorOption(ctx.Apply<SqlKeyword>(this.Set), ctx.Apply<SqlBasicSequenceGeneratorOption>((SqlBasicSequenceGeneratorOption)this.SequenceGenerator));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSetBasicSequenceGeneratorOption, SqlSetBasicSequenceGeneratorOption.Builder>
        {
            protected override SqlSetBasicSequenceGeneratorOption CreateErrorNode(
              ref LocationInfo location)
            {
                return new SqlSetBasicSequenceGeneratorOption(ref location);
            }

            protected override SqlSetBasicSequenceGeneratorOption CreateErrorNode(
              Sequence<PlainAtom> text)
            {
                return new SqlSetBasicSequenceGeneratorOption(text);
            }

            public override SqlSetBasicSequenceGeneratorOption.Builder CreateBuilder(
              SqlSetBasicSequenceGeneratorOption node)
            {
                return new SqlSetBasicSequenceGeneratorOption.Builder(node);
            }
        }

        /// <summary>
        /// Exported to MEF as an ISerializerDelegate so a composition container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSetBasicSequenceGeneratorOption>
        {
            public override long Key => SqlSetBasicSequenceGeneratorOption.uniqueKey;

            /// <summary>
            /// This order must match the reads in CreateObject: Set first, then SequenceGenerator.
            /// </summary>
            protected override void WriteChildren(
              SqlSetBasicSequenceGeneratorOption node,
              SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Set);
                ctx.Write<SqlBasicSequenceGeneratorOption>((SqlBasicSequenceGeneratorOption)node.SequenceGenerator);
            }

            /// <summary>
            /// Uses the non-validating constructor, so children read from the stream are stored
            /// without the null check.
            /// </summary>
            protected override SqlSetBasicSequenceGeneratorOption CreateObject(
              SerializerContext ctx)
            {
                return new SqlSetBasicSequenceGeneratorOption((SqlKeyword)ctx.Read(), (SqlBasicSequenceGeneratorOption)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds only the sequence generator. Set is never assigned here and reaches the result
        /// only through Origin and Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSetBasicSequenceGeneratorOption>
        {
            private BaseBuilder.Member<SqlBasicSequenceGeneratorOption> sequenceGenerator;

            public Builder(SqlSetBasicSequenceGeneratorOption origin = null)
              : base(origin)
            {
                if (origin is null)
                    return;
                // Seeds the member from the origin so that an unchanged builder reproduces the
                // original generator.
                this.sequenceGenerator.Value = origin.SequenceGenerator;
            }

            public override int TypeId => SqlConstants.SetBasicSequenceGeneratorOption;

            public SqlBasicSequenceGeneratorOption SequenceGenerator
            {
                get => this.sequenceGenerator.Value;
                // Rejects null at assignment time with ArgumentNullException.
                set => this.sequenceGenerator.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SequenceGenerator value can't be null."), (BaseBuilder)this);
            }

            public TBuilder GetSequenceGeneratorBuilder<TNode, TBuilder>(
              IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlBasicSequenceGeneratorOption
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder of the requested type for the generator slot. The
                // member is passed by reference so the shared helper can attach the builder to it.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlBasicSequenceGeneratorOption, TNode, TBuilder>(factory, ref this.sequenceGenerator);
            }

            public void SetSequenceGeneratorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlBasicSequenceGeneratorOption => this.sequenceGenerator.SetBuilder((IAstBuilder<SqlBasicSequenceGeneratorOption>)builder, (BaseBuilder)this);

            /// <summary>
            /// The lambda returns the field by reference, letting the proxy read and replace the
            /// member directly.
            /// </summary>
            public MemberProxy<SqlBasicSequenceGeneratorOption> GetSequenceGeneratorSlot() => BaseBuilder.CreateMemberProxy<SqlSetBasicSequenceGeneratorOption.Builder, SqlBasicSequenceGeneratorOption>(this, builder => ref builder.sequenceGenerator);

            /// <summary>
            /// With an origin, Copy keeps the origin's Set and substitutes the current generator
            /// value. Otherwise SqlEmit creates a new node from the generator and the builder's
            /// comments.
            /// </summary>
            protected override SqlSetBasicSequenceGeneratorOption BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.sequenceGenerator.GetValue(), this.CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.SetBasicSequenceGeneratorOption(this.sequenceGenerator.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Rewraps SqlEmit's null-member failure as the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException((Exception)ex);
                }
            }
        }
    }
}
