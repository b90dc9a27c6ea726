/*
 * Defines the syntax-tree node for one DB2 sequence generator option followed by an optional
 * comma, and the node itself also counts as such an option. Validating constructors reject a null
 * option before storing it, while the protected constructors store members unchecked and are what
 * the serializer and the error factory use. Two slots expose the option and the comma in source
 * order, and the Serializer writes and reads them in that same order. The nested Builder keeps
 * either an origin node to copy or loose members, and BuildImpl turns them into a node through
 * Copy or through Db2Emit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Implements the generated grammar rule:
    ///     SequenceGeneratorElement : ISqlCommonSequenceGeneratorOption SqlComma?
    /// </summary>
    public class Db2SequenceGeneratorElement : Db2Compound, ISqlCommonSequenceGeneratorOption
    {
        /// <summary>
        /// Never null on nodes made by the validating constructors; error nodes leave it unset.
        /// </summary>
        public readonly ISqlCommonSequenceGeneratorOption SequenceGeneratorOption;
        /// <summary>
        /// Empty when the option is not followed by a comma in the source.
        /// </summary>
        public readonly Option<SqlPunctuator> Comma;

        /// <summary>
        /// This is the type id of this node.
        /// </summary>
        public const string NodeName = "SequenceGeneratorElement";

        /// <summary>
        /// Created on first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by the Serializer as its Key, so it must stay unchanged for data already
        /// written with it.
        /// </summary>
        private const long uniqueKey = 639276723740191178L;

        /// <summary>
        /// Convenient way to construct a <see cref="Db2SequenceGeneratorElement"/> object.
        /// </summary>
        /// <returns>A new <see cref="Db2SequenceGeneratorElement"/> instance.</returns>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2SequenceGeneratorElement, Db2SequenceGeneratorElement.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument so a null option throws
        /// before the base constructor runs; the conditional never yields null because the check
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2SequenceGeneratorElement(ISqlCommonSequenceGeneratorOption sequenceGeneratorOption
            , Option<SqlPunctuator> comma)
            : this(MemberValidation(sequenceGeneratorOption) ? sequenceGeneratorOption : null
            , comma
            , 0)
        {
        }

        /// <summary>
        /// Only the option is checked; the comma is an Option and may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlCommonSequenceGeneratorOption sequenceGeneratorOption)
        {
            if (sequenceGeneratorOption == null) throw new ArgumentNullException("SequenceGeneratorOption", "Db2SequenceGeneratorElement must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only gives this overload a signature distinct from the validating one;
        /// members are stored without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2SequenceGeneratorElement(ISqlCommonSequenceGeneratorOption sequenceGeneratorOption
            , Option<SqlPunctuator> comma
            , int __filler) 
            : base(0)
        {
            SequenceGeneratorOption = sequenceGeneratorOption;
            Comma = comma;
        }

        [ExcludeFromCodeCoverage]
        internal Db2SequenceGeneratorElement(ISqlCommonSequenceGeneratorOption sequenceGeneratorOption
            , Option<SqlPunctuator> comma, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(sequenceGeneratorOption) ? sequenceGeneratorOption : null
            , comma)
        {
        }

        /// <summary>
        /// Stores members with source location and a non-error flag, without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2SequenceGeneratorElement(ref LocationInfo locationInfo, ISqlCommonSequenceGeneratorOption sequenceGeneratorOption, Option<SqlPunctuator> comma)
            : base(ref locationInfo, false)
        {
            SequenceGeneratorOption = sequenceGeneratorOption;
            Comma = comma;
        }

        /// <summary>
        /// Lets derived types choose the error flag; no members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2SequenceGeneratorElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw atoms; the option and comma are left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2SequenceGeneratorElement(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Error node for a location: passes true as the error flag and sets no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2SequenceGeneratorElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2SequenceGeneratorElement(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount 
        {
            get 
            {
                return 2;
            }
        }

        /// <summary>
        /// Slot 0 is the option and slot 1 the comma, matching the order they appear in the grammar
        /// rule.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.SequenceGeneratorOption);
                case 1:
                    // The Option fills the slot itself, which covers the case of no comma.
                    return Comma.Fill(ref slot);
                default:
                    // Any index outside 0..1 throws ArgumentException.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType 
        {
            get 
            {
                return Db2Constants.SequenceGeneratorElement;
            }
        }

        /// <summary>
        /// Null arguments keep this node's values; for comma, true gives a new comma punctuator,
        /// false removes it and null keeps the current one, so Copy(comma: false) on "START WITH
        /// 1," yields the option with no comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2SequenceGeneratorElement Copy(ISqlCommonSequenceGeneratorOption sequenceGeneratorOption = null, bool? comma = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateSequenceGeneratorElement(sequenceGeneratorOption ?? SequenceGeneratorOption
                        , comma != null ? (comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty) : Comma);
            // Links the copy to this node through the optional tracker source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to each member and rebuilds the node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateSequenceGeneratorElement(ctx.Apply(SequenceGeneratorOption), ctx.Apply(Comma));
        }

        /// <summary>
        /// Creates error nodes and builders for this node type on behalf of Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2SequenceGeneratorElement, Builder>
        {
            protected override Db2SequenceGeneratorElement CreateErrorNode(ref LocationInfo location)
            {
                return new Db2SequenceGeneratorElement(ref location);
            }

            protected override Db2SequenceGeneratorElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2SequenceGeneratorElement(text);
            }

            public override Builder CreateBuilder(Db2SequenceGeneratorElement node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization framework can find
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2SequenceGeneratorElement>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the option before the comma; CreateObject reads them back in this order.
            /// </summary>
            protected override void WriteChildren(Db2SequenceGeneratorElement node, SerializerContext ctx)
            {
                ctx.Write(node.SequenceGeneratorOption);
                node.Comma.Serialize(ctx);
            }

            /// <summary>
            /// Uses the unchecked constructor, so a null option read from the stream is stored
            /// without an exception.
            /// </summary>
            protected override Db2SequenceGeneratorElement CreateObject(SerializerContext ctx)
            {
                return new Db2SequenceGeneratorElement((ISqlCommonSequenceGeneratorOption)ctx.Read(), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Collects members for a new node, or changes to an existing one given as origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2SequenceGeneratorElement>
        {
            private Member<ISqlCommonSequenceGeneratorOption> sequenceGeneratorOption;
            /// <summary>
            /// Null means no choice has been made, so a build from an origin keeps that origin's
            /// comma.
            /// </summary>
            private bool? comma;

            public Builder(Db2SequenceGeneratorElement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.sequenceGeneratorOption.Value = origin.SequenceGeneratorOption;
                    // Set only when the origin has a comma; otherwise the field stays null instead
                    // of false.
                    if (origin.Comma.HasValue) this.comma = origin.Comma.HasValue;
                }
            }

            public override int TypeId
            {
                get { return Db2Constants.SequenceGeneratorElement; }
            }

            public ISqlCommonSequenceGeneratorOption SequenceGeneratorOption
            {
                get { return this.sequenceGeneratorOption.Value; }
                // Null is rejected at once, so clearing the option through this setter is not
                // possible.
                set { this.sequenceGeneratorOption.SetValue(value ?? throw new ArgumentNullException("value", "SequenceGeneratorOption value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the option slot, made through the given factory.
            /// </summary>
            public TBuilder GetSequenceGeneratorOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: class, ISqlCommonSequenceGeneratorOption where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.sequenceGeneratorOption);
            }

            /// <summary>
            /// Puts a nested builder in the option slot in place of a finished node.
            /// </summary>
            public void SetSequenceGeneratorOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: class, ISqlCommonSequenceGeneratorOption
            {
                this.sequenceGeneratorOption.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives a proxy that reads and writes the option member by reference.
            /// </summary>
            public MemberProxy<ISqlCommonSequenceGeneratorOption> GetSequenceGeneratorOptionSlot()
            {
                return CreateMemberProxy(this, b => ref b.sequenceGeneratorOption);
            }

            public bool? Comma
            {
                get
                {
                    return this.comma;
                }

                set
                {
                    this.comma = value;
                    // Marks the builder as changed after any comma assignment, null included.
                    SetModified();
                }
            }

            protected override Db2SequenceGeneratorElement BuildImpl()
            {
                // With an origin, unset members fall back to the origin's values through Copy's
                // null handling.
                if (Origin != null)
                {
                    return Origin.Copy(this.sequenceGeneratorOption.GetValue()
                        , this.comma
                        , CopyTrackerToken
                        );
                }
                // Without an origin, a missing option makes the factory call throw
                // ArgumentNullException.
                try
                {
                    return Db2Emit.Instance.SequenceGeneratorElement(
                        this.sequenceGeneratorOption.GetValue()
                        , this.comma
                        , Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    // Turns the null-argument error into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
