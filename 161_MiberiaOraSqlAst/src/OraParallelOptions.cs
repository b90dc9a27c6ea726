/*
 * Defines the syntax-tree node for a parenthesized list of parallel option items: a left
 * punctuator, a sequence of items, and a right punctuator. Callers can create the node through
 * validating constructors, through a Builder, through copying or replacement, or by reading it
 * back through the nested Serializer. Every path that creates a node goes through OraEmit, except
 * error nodes and deserialization, which call constructors directly. GetSlot and SlotCount expose
 * the three members in source order to tree walkers. The Serializer must write members in the same
 * order that CreateObject reads them.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    #region Node class

    [ExcludeFromCodeCoverage]
    public class OraParallelOptions:OraCompound
    {
        #region Members
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Sits in slot 1 between the punctuators; MemberValidation treats it as missing only when
        /// the reference is null.
        /// </summary>
        public readonly Sequence<OraParallelOptionItem> ParallelOptionsSequence;
        public readonly SqlPunctuator Rpar;
        #endregion

        #region Name

        public const string NodeName = "ParallelOptions";

        #endregion

        #region MemberValidation

        [ExcludeFromCodeCoverage]
        internal OraParallelOptions(SqlPunctuator lpar,Sequence<OraParallelOptionItem> parallelOptionsSequence,SqlPunctuator rpar):this(MemberValidation(lpar,parallelOptionsSequence,rpar)?lpar:null,parallelOptionsSequence,rpar,0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar ,Sequence<OraParallelOptionItem> parallelOptionsSequence,SqlPunctuator rpar)
        {
            // Checks Lpar, then the sequence, then Rpar, and names only the first null one; for
            // example, a null lpar and a null rpar report "Lpar".
            var paramName = lpar==null?"Lpar":parallelOptionsSequence == null ? "ParallelOptionsSequence":rpar == null ? "Rpar": null;
            if(paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "OraParallelOptions must not contain null members.");
            }
            return true;
        }
        #endregion

        #region Protected Constructors

        [ExcludeFromCodeCoverage]
        protected OraParallelOptions(SqlPunctuator lpar ,Sequence<OraParallelOptionItem> parallelOptionsSequence,SqlPunctuator rpar , int __filler):base(0)
        {
            this.Lpar = lpar;
            this.ParallelOptionsSequence = parallelOptionsSequence;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal OraParallelOptions(SqlPunctuator lpar ,Sequence<OraParallelOptionItem> parallelOptionsSequence,SqlPunctuator rpar,ref LocationInfo locationInfo):this(ref locationInfo,MemberValidation(lpar,parallelOptionsSequence,rpar)?lpar:null,parallelOptionsSequence,rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraParallelOptions(ref LocationInfo locationInfo, SqlPunctuator lpar ,Sequence<OraParallelOptionItem> parallelOptionsSequence,SqlPunctuator rpar):base(ref locationInfo,false)
        {
            this.Lpar = lpar;
            this.ParallelOptionsSequence = parallelOptionsSequence;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraParallelOptions(ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraParallelOptions(Sequence<PlainAtom> text):base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraParallelOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraParallelOptions(PlainAtom node) : base(node)
        {
        }
        #endregion

        #region Protected Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.ParallelOptions; }
        }
        #endregion

        #region GetSlot

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index,ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lpar);

                case 1:
                    // The sequence fills the slot itself rather than being placed in it as one
                    // value.
                    return this.ParallelOptionsSequence.Fill(ref slot);

                case 2:
                    return slot.Fill(this.Rpar);

                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        #endregion

        #region SlotCount

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }
        #endregion

        #region Factory

        [ExcludeFromCodeCoverage]
        public static Factory<OraParallelOptions,Builder> Factory 
        {
            // The factory is created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #region Copy

        [ExcludeFromCodeCoverage]
        public OraParallelOptions Copy(Sequence<OraParallelOptionItem> parallelOptionsSequence = null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current sequence; the punctuators always come from this
            // node.
            var result = OraEmit.Instance.CreateParallelOptions(this.Lpar,parallelOptionsSequence ?? this.ParallelOptionsSequence,this.Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through ctx before a new node is emitted; the original node is not
            // changed.
            return OraEmit.Instance.CreateParallelOptions(ctx.Apply(this.Lpar), ctx.Apply(this.ParallelOptionsSequence), ctx.Apply(this.Rpar));
        }
        #region private fields and Node Factory class

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraParallelOptions, Builder>
        {
            protected override OraParallelOptions CreateErrorNode(ref LocationInfo location)
            {
                return new OraParallelOptions(ref location);
            }

            protected override OraParallelOptions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraParallelOptions(text);
            }

            public override Builder CreateBuilder(OraParallelOptions node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraParallelOptions>
        {
            /// <summary>
            /// Fixed key that the serializer framework reads to identify this delegate; changing it
            /// would stop earlier serialized data from matching.
            /// </summary>
            private const long uniqueKey = 639276723778383610;
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraParallelOptions node,SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                // The sequence writes its own contents; CreateObject reads it back between the two
                // punctuators.
                node.ParallelOptionsSequence.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override OraParallelOptions CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads follow the write order Lpar,
                // sequence, Rpar.
                return new OraParallelOptions((SqlPunctuator) ctx.Read(),Sequence<OraParallelOptionItem>.Read(ctx),(SqlPunctuator) ctx.Read(),0);
            }
        }
        #endregion

        #region Builder class

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraParallelOptions>
        {
                /// <summary>
                /// Starts as the origin's sequence, or null when there is no origin.
                /// </summary>
                private Sequence<OraParallelOptionItem> parallelOptionsSequence;
                private SequenceBuilder<OraParallelOptionItem> parallelOptionsSequenceBuilder;
                public Builder(OraParallelOptions origin = null) : base(origin)
                {
                    if (origin != null)
                    {
                        this.parallelOptionsSequence = origin.ParallelOptionsSequence;
                    }
                }
                public override int TypeId
                {
                    get { return OraConstants.ParallelOptions; }
                }
                public SequenceBuilder<OraParallelOptionItem> ParallelOptionsSequenceBuilder
                {
                    // The sequence builder is created lazily from the current sequence and cached
                    // until ParallelOptionsSequence is set.
                    get { return this.parallelOptionsSequenceBuilder ?? (this.parallelOptionsSequenceBuilder = this.CreateSequenceBuilder(parallelOptionsSequence)); }
                }
                public Sequence<OraParallelOptionItem> ParallelOptionsSequence
                {
                    get { return this.parallelOptionsSequence; }
                    set
                    {
                        // Unlike the OnDelete builder, this setter accepts null in every case.
                        this.parallelOptionsSequence = value;
                        this.SetModified();
                        // Drops any pending sequence builder, so edits made through it are lost.
                        this.parallelOptionsSequenceBuilder = null;
                    }
                }

                protected override OraParallelOptions BuildImpl()
                {
                    if (Origin != null)
                    {
                        // A built sequence builder wins; if it is absent or builds null, the field
                        // is used, and the built value is not stored back.
                        return Origin.Copy(this.parallelOptionsSequenceBuilder?.Build()??this.parallelOptionsSequence,this.CopyTrackerToken);
                    }
                    try
                    {
                        // Without an origin, only the items and comments are passed to the
                        // emitter.
                        return OraEmit.Instance.ParallelOptions(this.parallelOptionsSequenceBuilder?.Build() ?? this.parallelOptionsSequence,this.Comments);
                    }
                    catch (System.ArgumentNullException exception)
                    {
                        // Turns a null-member failure into the builder's missing-member exception.
                        throw this.GetMissingMemberException(exception);
                    }
                }
        }
        #endregion

        #endregion
    }
}
