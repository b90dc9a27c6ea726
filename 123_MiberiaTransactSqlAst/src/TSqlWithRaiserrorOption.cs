/*
 * Models the WITH clause of a RAISERROR statement as an immutable node holding the WITH keyword
 * and a comma-separated sequence of option keywords. As with the statement node, the validating
 * constructors reject a null keyword or sequence. The int-filler constructor used by
 * deserialization skips that check, and the error constructors leave both children unset. GetSlot,
 * the serializer and Replace all use the order keyword, then sequence. The Builder edits only the
 * option sequence, either as a whole value or through a lazily created sequence builder, and keeps
 * the keyword by copying its origin.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlWithRaiserrorOption : TSqlCompound
    {
        public readonly SqlKeyword With;
        /// <summary>
        /// This holds the options together with their separating commas. MemberValidation rejects
        /// only null, so an empty sequence passes.
        /// </summary>
        public readonly Sequence<TSqlRaiserrorOptionKeyword, SqlComma> RaiseErrorOptions;
        public const string NodeName = "WithRaiserrorOption";
        private static NodeFactory factory;
        /// <summary>
        /// The serializer key for this type, separate from the key TSqlRaiserrorStatement uses.
        /// </summary>
        const long uniqueKey = 639276723842402857L;

        [ExcludeFromCodeCoverage]
        internal TSqlWithRaiserrorOption(SqlKeyword with, Sequence<TSqlRaiserrorOptionKeyword, SqlComma> raiseErrorOptions)
            : this(MemberValidation(with, raiseErrorOptions) ? with : null, raiseErrorOptions, 0) { }

        /// <summary>
        /// With is checked before RaiseErrorOptions, so the exception names With when both are
        /// null. It returns true only so it can sit inside the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword with, Sequence<TSqlRaiserrorOptionKeyword, SqlComma> raiseErrorOptions)
        {
            string paramName;
            if (with == null)
                paramName = "With";
            else if (raiseErrorOptions == null)
                paramName = "RaiseErrorOptions";
            else
                paramName = null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "TSqlWithRaiserrorOption must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int parameter exists only to select this non-validating overload; the serializer
        /// passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithRaiserrorOption(SqlKeyword with, Sequence<TSqlRaiserrorOptionKeyword, SqlComma> raiseErrorOptions, int __filler)
            : base(0)
        {
            this.With = with;
            this.RaiseErrorOptions = raiseErrorOptions;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlWithRaiserrorOption(SqlKeyword with, Sequence<TSqlRaiserrorOptionKeyword, SqlComma> raiseErrorOptions, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(with, raiseErrorOptions) ? with : null, raiseErrorOptions)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlWithRaiserrorOption(ref LocationInfo locationInfo, SqlKeyword with, Sequence<TSqlRaiserrorOptionKeyword, SqlComma> raiseErrorOptions)
            : base(ref locationInfo, false)
        {
            this.With = with;
            this.RaiseErrorOptions = raiseErrorOptions;
        }

        /// <summary>
        /// In the error-node constructors, With and RaiseErrorOptions stay null. The overload that
        /// takes only locationInfo always marks the node as an error, and NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithRaiserrorOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithRaiserrorOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithRaiserrorOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithRaiserrorOption(PlainAtom node) : base(node)
        {
        }

        /// <summary> ID for serialization </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.WithRaiserrorOption; }
        }

        /// <summary>
        /// Returns the child ast at <paramref name="index"/> in this node.
        /// A node is a pair of "ast type" and an array of "children".
        /// The syntax tree, as represented, allows for non-uniform traversal of nodes and is optimized for readonly.
        /// The arity of each "ast type" (the length of its children array) is fixed.
        /// This operator returns a null reference when visiting array cells (there is no "array" node).
        /// Returns an updated slot count and child reference for this node. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the keyword and index 1 the sequence, which fills the slot itself. Any
            // other index throws, in line with a SlotCount of 2.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.With);
                case 1:
                    return this.RaiseErrorOptions.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlWithRaiserrorOption, TSqlWithRaiserrorOption.Builder> Factory
        {
            get { return TSqlWithRaiserrorOption.factory ?? (TSqlWithRaiserrorOption.factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public TSqlWithRaiserrorOption Copy(Sequence<TSqlRaiserrorOptionKeyword, SqlComma> raiseErrorOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The WITH keyword is always kept from this node, and a null raiseErrorOptions keeps
            // the current sequence, so a copy can change only the options.
            TSqlWithRaiserrorOption newNode = TSqlEmit.Instance.CreateWithRaiserrorOption(this.With, raiseErrorOptions ?? this.RaiseErrorOptions);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer in slot order, and the result for the sequence
            // is cast back to the option-sequence type.
            return TSqlEmit.Instance.CreateWithRaiserrorOption(ctx.Apply(this.With), (Sequence<TSqlRaiserrorOptionKeyword, SqlComma>)ctx.Apply(this.RaiseErrorOptions));
        }

        /// <summary> A factory for creating nodes of type <see cref="TSqlWithRaiserrorOption"/> </summary>
        [ExcludeFromCodeCoverage]
        new class NodeFactory: Factory<TSqlWithRaiserrorOption, TSqlWithRaiserrorOption.Builder>
        {
            protected override TSqlWithRaiserrorOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlWithRaiserrorOption(ref location);
            }

            protected override TSqlWithRaiserrorOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlWithRaiserrorOption(text);
            }

            public override TSqlWithRaiserrorOption.Builder CreateBuilder(TSqlWithRaiserrorOption node)
            {
                return new TSqlWithRaiserrorOption.Builder(node);
            }
        }

        /// <summary> A helper class for serializing and deserializing nodes of type <see cref="TSqlWithRaiserrorOption"/>  </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer: Compound.CompoundSerializer<TSqlWithRaiserrorOption>
        {
            public override long Key
            {
                get { return TSqlWithRaiserrorOption.uniqueKey; }
            }

            /// <summary>
            /// The write order, keyword then sequence, must match the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(TSqlWithRaiserrorOption node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                node.RaiseErrorOptions.Serialize(ctx);
            }

            protected override TSqlWithRaiserrorOption CreateObject(SerializerContext ctx)
            {
                // This uses the filler constructor, so deserialization does not run
                // MemberValidation.
                return new TSqlWithRaiserrorOption(((SqlKeyword)ctx.Read()), Sequence<TSqlRaiserrorOptionKeyword, SqlComma>.Read(ctx), 0);
            }
        }

        /// <summary> A builder for <see cref="TSqlWithRaiserrorOption"/> objects</summary>
        [ExcludeFromCodeCoverage]
        new public class Builder: CompoundBuilder<TSqlWithRaiserrorOption>
        {
            #region constructors
            /// <summary>
            /// Only the option sequence is taken from origin. With is not held by the builder; it
            /// survives through Origin.Copy in BuildImpl.
            /// </summary>
            public Builder(TSqlWithRaiserrorOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.raiseErrorOptions = origin.RaiseErrorOptions;
                }
            }
            #endregion constructors

            public override int TypeId
            {
                get { return TSqlConstants.WithRaiserrorOption; }
            }

            #region properties

            SequenceBuilder<TSqlRaiserrorOptionKeyword, SqlComma> raiseErrorOptionsBuilder;

            public SequenceBuilder<TSqlRaiserrorOptionKeyword, SqlComma> RaiseErrorOptionsBuilder
            {
                // The sequence builder is created on first access from the current sequence, and
                // edits made through it are picked up by BuildImpl.
                get { return this.raiseErrorOptionsBuilder ?? (this.raiseErrorOptionsBuilder = CreateSequenceBuilder<TSqlRaiserrorOptionKeyword, SqlComma>(this.raiseErrorOptions)); }
            }

            Sequence<TSqlRaiserrorOptionKeyword, SqlComma> raiseErrorOptions;

            public Sequence<TSqlRaiserrorOptionKeyword, SqlComma> RaiseErrorOptions
            {
                get { return this.raiseErrorOptions; }
                set
                {
                    // Replacing the value marks the builder modified and drops any sequence
                    // builder, so edits made through a builder fetched earlier no longer reach
                    // BuildImpl.
                    this.raiseErrorOptions = value;
                    this.SetModified();
                    //New Value means new Builder
                    this.raiseErrorOptionsBuilder = null;
                }
            }
            #endregion properties

            protected override TSqlWithRaiserrorOption BuildImpl()
            {
                // This reads the builder field, not the property, so no sequence builder is
                // created here; if none was fetched, the stored sequence is used. For example,
                // setting RaiseErrorOptions after fetching RaiseErrorOptionsBuilder makes the new
                // sequence win, because that builder was dropped.
                if (Origin != null)
                    return Origin.Copy(((IBuilder<Sequence<TSqlRaiserrorOptionKeyword, SqlComma>>) this.raiseErrorOptionsBuilder)?.Build() ?? this.raiseErrorOptions, CopyTrackerToken);

                try
                {

                    // Without an origin, only the sequence and Comments reach TSqlEmit. An
                    // ArgumentNullException from it is rethrown as the builder's missing-member
                    // exception.
                    return TSqlEmit.Instance.WithRaiserrorOption(((IBuilder<Sequence<TSqlRaiserrorOptionKeyword, SqlComma>>) this.raiseErrorOptionsBuilder)?.Build() ?? this.raiseErrorOptions, Comments);
                }
                catch (ArgumentNullException missingArgument)
                {
                    throw GetMissingMemberException(missingArgument);
                }
            }
        }
    }
}
