/*
 * Defines the syntax-tree node for a subpartition option, which holds exactly one child: a choice
 * among a range, list or hash subpartition node. Nodes are made through internal constructors that
 * check the choice first, or as error nodes through NodeFactory. Changes go through Copy, Replace
 * or the nested Builder, which all call OraEmit.Instance to make a new node rather than change the
 * read-only field. The nested Serializer writes and reads the single child, and the Export
 * attribute lists it as an ISerializerDelegate for composition.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using System;
    
    using Zenletia.Common.AST;
    
    using Zenletia.Common.Tools;

    /// <summary>
    /// SubPartitionOption Syntax.
    /// </summary>
    /// <param name="subPartitionByRangeOrListOrHash">Preferred construction parameter for SubPartitionByRangeOrListOrHash, since it contains all the necessary information.</param>
    /// <example>
    /// Use by constructing either SubpartitionByRange, SubpartitionByList, or SubpartitionByHash types to fill the <see cref="SubPartitionByRangeOrListOrHash"/>.
    /// </example>
    public class OraSubPartitionOption : OraCompound
    {
        /// <summary>
        /// The only child of the node. It is read-only, so every change produces a new node through
        /// Copy, Replace or Builder.
        /// </summary>
        public readonly Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> SubPartitionByRangeOrListOrHash;

        public const string NodeName = "SubPartitionOption";

        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key; the serializer is the only code here that reads it.
        /// </summary>
        private const long uniqueKey = 639276723778907834L;



        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> subPartitionByRangeOrListOrHash)
        {
            // Holds the member's name when the chosen value is null, and null otherwise; that name
            // becomes the ArgumentNullException parameter name.
            string __missingMembers =
                 (subPartitionByRangeOrListOrHash.Value == null ? "SubPartitionByRangeOrListOrHash" : null)
            ;
            if (__missingMembers != null)
                throw new ArgumentNullException(__missingMembers, "OraSubPartitionOption must not contain null members.");

            return true;
        }

        /// <summary>
        /// MemberValidation either returns true or throws, so the default branch of the conditional
        /// is never taken; the call only makes the check run before the constructor chain.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSubPartitionOption(Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> subPartitionByRangeOrListOrHash) : this(MemberValidation(subPartitionByRangeOrListOrHash) ? subPartitionByRangeOrListOrHash : default, 0) { }

        /// <summary>
        /// Same check as the constructor above, but the node keeps the given source location and is
        /// marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSubPartitionOption(Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> subPartitionByRangeOrListOrHash, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(subPartitionByRangeOrListOrHash) ? subPartitionByRangeOrListOrHash : default) { }

        /// <summary>
        /// The unused int only tells this overload apart from the public-facing one, and this
        /// overload does not run MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSubPartitionOption(
              Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> subPartitionByRangeOrListOrHash
            , int __filler) : base(0)
        {
            this.SubPartitionByRangeOrListOrHash = subPartitionByRangeOrListOrHash;
        }




        [ExcludeFromCodeCoverage]

        protected OraSubPartitionOption(ref LocationInfo locationInfo, Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> subPartitionByRangeOrListOrHash)
            : base(ref locationInfo, false)
        {
            this.SubPartitionByRangeOrListOrHash = subPartitionByRangeOrListOrHash;
        }

        /// <summary>
        /// Lets derived types build a located node whose error flag they choose, leaving the child
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSubPartitionOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraSubPartitionOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag, so a node made here is an error node with no child;
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraSubPartitionOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraSubPartitionOption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.SubPartitionOption; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid child position; any other index throws, which matches
            // SlotCount of 1.
            if (index == 0)
                return this.SubPartitionByRangeOrListOrHash.Fill(ref slot);

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must stay equal to the number of index cases that GetSlot accepts.
            get { return 1; }
        }

        /// <summary>
        /// Instance of factory class to build OraSubPartitionOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraSubPartitionOption, Builder> Factory
        {
            // The factory is made on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public OraSubPartitionOption Copy(
            Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> subPartitionByRangeOrListOrHash = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A passed choice whose Kind is 0, as the default argument is meant to be, counts as
            // not supplied, so the current child is kept.
            var copy = OraEmit.Instance.CreateSubPartitionOption(
                    subPartitionByRangeOrListOrHash.Kind == 0 ? this.SubPartitionByRangeOrListOrHash : subPartitionByRangeOrListOrHash
                );

            // Records the copy against this node through the optional tracker token source before
            // the copy is returned.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node whose child is whatever the replacer context maps the current
            // child to.
            return OraEmit.Instance.CreateSubPartitionOption(
                    ctx.Apply(this.SubPartitionByRangeOrListOrHash)
                );
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraSubPartitionOption, Builder>
        {
            protected override OraSubPartitionOption CreateErrorNode(ref LocationInfo location)
            {
                return new OraSubPartitionOption(ref location);
            }

            protected override OraSubPartitionOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSubPartitionOption(text);
            }


            public override Builder CreateBuilder(OraSubPartitionOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraSubPartitionOption>
        {
            public override long Key
            {
                get { return OraSubPartitionOption.uniqueKey; }
            }

            protected override void WriteChildren(OraSubPartitionOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes only the child; CreateObject must read it back the same way, as a Choice,
                // in the same order.
                node.SubPartitionByRangeOrListOrHash.Serialize(ctx);
            }

            protected override OraSubPartitionOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var subPartitionByRangeOrListOrHash = Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash>.Read(ctx);
                
                // Uses the filler constructor, so the read choice is stored without going through
                // MemberValidation.
                return new OraSubPartitionOption(
                      subPartitionByRangeOrListOrHash
                    , 0);
            }
        }

        /// <summary>
        /// Class to build OraSubPartitionOption instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraSubPartitionOption>
        {
            /// <summary>
            /// Holds the choice directly; it is overwritten by the sub-builder's result when that
            /// sub-builder exists at build time.
            /// </summary>
            Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> subPartitionByRangeOrListOrHash;
            /// <summary>
            /// Stays null until SubPartitionByRangeOrListOrHashBuilder is first read, and is
            /// cleared when the choice is set directly.
            /// </summary>
            ChoiceBuilder<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> subPartitionByRangeOrListOrHashBuilder;
        
            public Builder(OraSubPartitionOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.subPartitionByRangeOrListOrHash = origin.SubPartitionByRangeOrListOrHash;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.SubPartitionOption; }
            }

            public ChoiceBuilder<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> SubPartitionByRangeOrListOrHashBuilder
            {
                // Made lazily, starting from the current choice, so changes made through it are
                // only taken in when BuildImpl runs.
                get { return  this.subPartitionByRangeOrListOrHashBuilder ?? (this.subPartitionByRangeOrListOrHashBuilder = base.CreateChoiceBuilder(this.subPartitionByRangeOrListOrHash)); }
            }
            
            public Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> SubPartitionByRangeOrListOrHash
            {
                get {  return this.subPartitionByRangeOrListOrHash; }
                set
                {
                    // A null choice is refused only when there is no origin node; with an origin,
                    // Copy decides what to keep based on Kind instead.
                    if (this.Origin == null && value.Value == null)
                        throw new System.ArgumentNullException("value", "SubPartitionByRangeOrListOrHash value can't be null.");

                    this.subPartitionByRangeOrListOrHash = value;
                    this.SetModified();

                    // Dropping the sub-builder stops BuildImpl from overwriting the value just set
                    // with an older builder's result.
                    this.subPartitionByRangeOrListOrHashBuilder = null;
                }
            }
        
            protected override OraSubPartitionOption BuildImpl()
            {
                // With an origin, the built choice is also stored back into the field, and Copy
                // keeps the origin's child if the choice's Kind is 0.
                if (this.Origin != null)
                    return this.Origin.Copy(
                             this.subPartitionByRangeOrListOrHashBuilder != null ? (this.subPartitionByRangeOrListOrHash = this.subPartitionByRangeOrListOrHashBuilder.Build()) : this.subPartitionByRangeOrListOrHash
                           , CopyTrackerToken);

                try
                {
                    return OraEmit.Instance.SubPartitionOption(
                             this.subPartitionByRangeOrListOrHashBuilder != null ? (this.subPartitionByRangeOrListOrHash = this.subPartitionByRangeOrListOrHashBuilder.Build()) : this.subPartitionByRangeOrListOrHash);
                }
                catch (ArgumentNullException __missingMembersExc)
                {
                    // An ArgumentNullException from emitting the node is turned by
                    // GetMissingMemberException into the builder's own missing-member exception.
                    throw this.GetMissingMemberException(__missingMembersExc);
                }
            }
        }

    }
}
