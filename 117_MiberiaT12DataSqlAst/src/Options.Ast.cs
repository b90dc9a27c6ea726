/*
 * Defines an immutable syntax-tree node for a list of options separated by commas, stored next to
 * a separate comma punctuator. The internal constructors throw if the comma or the sequence is
 * null, then delegate to protected constructors that only assign the fields. GetSlot exposes the
 * comma as slot 0, and slot 1 is filled by the sequence itself. The serializer uses that same
 * order. The nested Builder edits the sequence either directly or through a lazily created
 * SequenceBuilder, and on Build it prefers that SequenceBuilder's result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    ///<summary>
    ///Ast node that represents the sql construct TdOptions.
    ///</summary>
    public class TdOptions: TdCompound
    {
        #region Properties

        ///<summary>
        ///Ast node that represents the grammar construct Comma.
        ///</summary>
        public readonly SqlPunctuator Comma;

        ///<summary>
        ///Ast node that represents the grammar construct Options.
        ///</summary>
        public readonly Sequence<TdOption, SqlComma> Options;

        #endregion Properties

        /// <summary>Factory to create instances of TdOptions</summary>
        private static NodeFactory factory;

        /// <summary>Factory to create instances of TdOptions</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdOptions, Builder> Factory
        {
            // The factory is created on the first read of this property and the same instance is
            // returned after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region Constructors

        /// <summary>Constructor to create instances of TdOptions</summary>
        /// <param name = "comma">Must not be null</param>
        [ExcludeFromCodeCoverage]
        internal TdOptions(SqlPunctuator comma, Sequence<TdOption, SqlComma> options) : this(MemberValidation(comma, options) ? comma : null, options, 0)
        {
        }
            
        /// <summary>
        /// Checks the comma first and then the sequence, and throws ArgumentNullException naming
        /// the first one that is missing. A null sequence is reported under NodeName, "Options". An
        /// empty but non-null sequence passes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator comma, Sequence<TdOption, SqlComma> options)
        {
            string parameterName = null;
            
            if(comma == null)
            {
                parameterName = "Comma";
            }
            else if(options == null)
            {
                parameterName = NodeName;
            }
            
            if(!string.IsNullOrEmpty(parameterName))
            {
                throw new System.ArgumentNullException(parameterName, "TdOptions must not contain null members.");
            }
            
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating internal one.
        /// The serializer uses it, so no null check runs there.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOptions(SqlPunctuator comma, Sequence<TdOption, SqlComma> options, int __filler)
            :base(0)
        {
            Comma = comma;
            Options = options;
        }

        [ExcludeFromCodeCoverage]
        internal TdOptions(SqlPunctuator comma, Sequence<TdOption, SqlComma> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(comma, options) ? comma : null, options)
        {
        }
        /// <summary>
        /// Records the location and passes false as the error flag, marking a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOptions(ref LocationInfo locationInfo, SqlPunctuator comma, Sequence<TdOption, SqlComma> options) : base(ref locationInfo, false)
        {
            Comma = comma;
            Options = options;
        }
        [ExcludeFromCodeCoverage]
        protected TdOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw text; Comma and Options stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdOptions(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error node for a location with the error flag set; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdOptions(PlainAtom node) : base(node)
        {
        }

        #endregion Constructors

        #region Properties From CompoundStatement

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.Options; }
        }

        #endregion Properties From CompoundStatement

        #region Methods From CompoundStatement

        /// <summary>
        /// Slot 0 is the comma. For slot 1, the sequence fills the slot itself instead of using
        /// slot.Fill. Any other index throws ArgumentException, which matches SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(0 == index)
            {
                return slot.Fill(Comma);
            }
            else if(1 == index)
            {
                return Options.Fill(ref slot);
            }
            else
            {
                throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        #endregion Methods From CompoundStatement

        #region Copy

        /// <summary>
        /// A null argument keeps the current sequence, so Copy cannot clear it; the comma is always
        /// reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdOptions Copy(Sequence<TdOption, SqlComma> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateOptions(Comma, options != null ? options : Options);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        #endregion Copy

        #region Replace
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both the comma and the sequence go through ctx.Apply before TdEmit.Instance creates
            // the replacement node.
            return TdEmit.Instance.CreateOptions(ctx.Apply(Comma), ctx.Apply(Options));
        }
        #endregion Replace

        #region Nodes

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdOptions, Builder>
        {
            protected override TdOptions CreateErrorNode(ref LocationInfo location)
            {
                return new TdOptions(ref location);
            }

            protected override TdOptions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdOptions(text);
            }

            public override Builder CreateBuilder(TdOptions node)
            {
                return new Builder(node);
            }
        }

        public const string NodeName = "Options";
        /// <summary>
        /// Returned as the serializer's Key. The other node types in this document use different
        /// values.
        /// </summary>
        private const long uniqueKey = 639276723624160827L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. The sequence writes itself, so reading
        /// must call Sequence.Read at the same position, after the comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TdOptions>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdOptions node, SerializerContext ctx)
            {
                ctx.Write(node.Comma);
                node.Options.Serialize(ctx);
            }
            protected override TdOptions CreateObject(SerializerContext ctx)
            {
                return new TdOptions((SqlPunctuator)ctx.Read(), Sequence<TdOption, SqlComma>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Only the option sequence can be edited; the comma comes from the origin through Copy, or
        /// from TdEmit.Instance when the builder has no origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdOptions>
        {
            /// <summary>
            /// Holds the sequence as it was last set or seeded; optionsBuilder, when present,
            /// overrides it at build time.
            /// </summary>
            private Sequence<TdOption, SqlComma> options;
            private SequenceBuilder<TdOption, SqlComma> optionsBuilder;

            public Builder(TdOptions origin = null) : base(origin)
            {
                if(origin != null)
                {
                     options= origin.Options;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.Options; }
            }

            public SequenceBuilder<TdOption, SqlComma> OptionsBuilder
            {
                get
                {
                     // Created from the current sequence on first access. After that, changes made
                     // through it win over the options field at build time.
                     return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));
                }
            }

            public Sequence<TdOption, SqlComma> Options
            {
                get
                {
                    return options;
                }
                set
                {
                    options = value;
                    SetModified();
                    // Dropping the builder makes the newly assigned sequence take effect.
                    // Otherwise a builder created earlier would still override it on Build.
                    optionsBuilder = null;
                }
            }

            /// <summary>
            /// Uses the sequence builder's result if one was created, otherwise the stored
            /// sequence. With an origin, a null result makes Copy keep the origin's sequence.
            /// Without an origin, an ArgumentNullException from node creation is turned into a
            /// missing-member exception.
            /// </summary>
            protected override TdOptions BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.Options( optionsBuilder?.Build() ?? options, Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }

        #endregion
    }
}
