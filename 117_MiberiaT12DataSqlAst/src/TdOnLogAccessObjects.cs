/*
 * Represents a syntax node made of an On keyword followed by a comma-separated sequence of
 * TdLogAccessObject items, and supplies the means to create, copy, rewrite, serialize and build
 * it. The internal constructors reject null members before chaining to the protected ones. The
 * serializer skips that check by calling the filler constructor directly. Copy, Replace and
 * Builder.BuildImpl all produce new nodes through TdEmit.Instance instead of a constructor. The
 * base class reads the children through GetSlot and SlotCount, which list the same members in the
 * same order as the serializer writes them.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;


namespace Miberia.T12Data.Sql.Ast
{
    public class TdOnLogAccessObjects
         : TdCompound
    {
        public readonly SqlKeyword On;
        public readonly Sequence<TdLogAccessObject,SqlComma> LogAccessObject;
        public const string NodeName = "OnLogAccessObjects";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623794554L;
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards on
        /// unchanged. Its only effect is to run the null check before the chained constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdOnLogAccessObjects ( SqlKeyword on, Sequence<TdLogAccessObject,SqlComma> logAccessObject)
            : this(MemberValidation(on, logAccessObject) ? on : null, logAccessObject, default(int)) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation( SqlKeyword on, Sequence<TdLogAccessObject,SqlComma> logAccessObject)
        {
            // Members are tested in declaration order, so when both are null the exception names
            // On rather than LogAccessObject.
            string name =
                on == null ? "On" :
                logAccessObject == null ? "LogAccessObject" :
                null;

            if (name != null)
            {
                throw new ArgumentNullException(name, "TdOnLogAccessObjects must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int parameter only sets this unvalidated overload apart from the internal one
        /// with the same member types. The serializer's CreateObject calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdOnLogAccessObjects ( SqlKeyword on, Sequence<TdLogAccessObject,SqlComma> logAccessObject, int __filler)
             : base(default(int))
        {
            On = on;
            LogAccessObject = logAccessObject;
        }

        /// <summary>
        /// Runs the same validation as the constructor above, but the node also takes its position
        /// from locationInfo.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdOnLogAccessObjects ( SqlKeyword on, Sequence<TdLogAccessObject,SqlComma> logAccessObject, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(on, logAccessObject) ? on : null, logAccessObject) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdOnLogAccessObjects ( ref LocationInfo locationInfo,  SqlKeyword on, Sequence<TdLogAccessObject,SqlComma> logAccessObject)
             : base(ref locationInfo)
        {
            On = on;
            LogAccessObject = logAccessObject;
        }

        /// <summary>
        /// The error-node constructors set no members, so On and LogAccessObject stay null on nodes
        /// built through them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdOnLogAccessObjects(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError){}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdOnLogAccessObjects(Sequence<PlainAtom> text)
            : base(text){}

        /// <summary>
        /// Always passes isError true. NodeFactory.CreateErrorNode(ref LocationInfo) uses this
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdOnLogAccessObjects(ref LocationInfo locationInfo)
            : base(ref locationInfo, true){}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdOnLogAccessObjects(PlainAtom node)
            : base(node){}

        ///<summary>
        ///AST node type identifier. Defined for faster comparison than using an explicit type check.
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.OnLogAccessObjects; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow member order, and the valid range 0 to 1 must agree with
            // SlotCount; any other index throws.
            switch(index)
            {
                case 0: return slot.Fill(On);
                // The sequence fills the slot itself instead of going through slot.Fill, unlike
                // the single keyword in slot 0.
                case 1: return LogAccessObject.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        ///<summary>
        ///Factory object for TdOnLogAccessObjects.
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TdOnLogAccessObjects, TdOnLogAccessObjects.Builder> Factory
        {
            // The factory is created on first access and cached in the static field, so later
            // calls return the same NodeFactory.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        ///Creates a copy of this node, using the provided optional replacement values (same than constructor).
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdOnLogAccessObjects Copy(Sequence<TdLogAccessObject,SqlComma> logAccessObject = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the sequence can be replaced. On is always taken from this node, and a null
            // argument keeps the current sequence.
            var copy = TdEmit.Instance.CreateOnLogAccessObjects(
                this.On,
                logAccessObject ?? this.LogAccessObject
            );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through ctx.Apply and the node is rebuilt from the results, so any
            // substitution made by the context appears in the new node.
            return TdEmit.Instance.CreateOnLogAccessObjects(
                ctx.Apply<SqlKeyword>(this.On),
                ctx.Apply<TdLogAccessObject,SqlComma>(this.LogAccessObject)
            );
        }

        /// <summary>
        ///Factory class for TdOnLogAccessObjects.
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdOnLogAccessObjects, TdOnLogAccessObjects.Builder>
        {
            protected override TdOnLogAccessObjects CreateErrorNode(ref LocationInfo location)
            {
                return new TdOnLogAccessObjects(ref location);
            }
            
            protected override TdOnLogAccessObjects CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdOnLogAccessObjects(text);
            }

            public override TdOnLogAccessObjects.Builder CreateBuilder(TdOnLogAccessObjects node)
            {
                return new TdOnLogAccessObjects.Builder(node);
            }
        }

        /// <summary>
        ///Serializer class for TdOnLogAccessObjects.
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdOnLogAccessObjects>
        {
            /// <summary>
            /// The Export attribute lets MEF composition find this class as an ISerializerDelegate.
            /// Key returns the class constant uniqueKey.
            /// </summary>
            public override long Key{get { return uniqueKey; }}

            protected override void WriteChildren( TdOnLogAccessObjects node, SerializerContext ctx)
            {
                // On is written before the sequence. CreateObject reads them in this same order,
                // so the two methods must change together.
                ctx.Write(node.On);
                SequenceExt.Serialize(node.LogAccessObject, ctx);
            }

            protected override TdOnLogAccessObjects CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized members are not checked by
                // MemberValidation.
                return new TdOnLogAccessObjects(
                    (SqlKeyword)ctx.Read(),
                    Sequence<TdLogAccessObject,SqlComma>.Read(ctx),
                    default(int));
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdOnLogAccessObjects>
        {
            /// <summary>
            /// The plain sequence holds the origin's members or a value assigned directly. The
            /// lazily created sequence builder, when present, takes precedence at build time.
            /// </summary>
            private Sequence<TdLogAccessObject,SqlComma> logAccessObject;
            private SequenceBuilder<TdLogAccessObject, SqlComma> logAccessObjectBuilder;

            public Builder(TdOnLogAccessObjects origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    logAccessObject = origin.LogAccessObject;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.OnLogAccessObjects; }
            }

            /// <summary>
            ///Gets or creates the Builder object of the LogAccessObject Sequence.
            ///</summary>
            public Zenletia.Common.AST.SequenceBuilder<TdLogAccessObject,SqlComma> LogAccessObjectBuilder
            {
                get
                {
                    // The sequence builder is created from the current sequence on first use and
                    // then reused, so edits made through it accumulate until LogAccessObject is
                    // assigned again.
                    return logAccessObjectBuilder ?? (logAccessObjectBuilder = CreateSequenceBuilder<TdLogAccessObject, SqlComma>(logAccessObject));
                }
            }

            public Sequence<TdLogAccessObject,SqlComma> LogAccessObject
            {
                get { return logAccessObject; }
                // Assigning a sequence marks the builder modified and drops any sequence builder,
                // which discards earlier edits made through LogAccessObjectBuilder.
                set { logAccessObject = value; SetModified(); logAccessObjectBuilder = null; }
            }

            protected override TdOnLogAccessObjects BuildImpl()
            {
                // With an origin, the result is a copy of it that keeps its On keyword. Without
                // one, TdEmit creates the node from the sequence and the builder's Comments only.
                if(Origin != null)
                {
                    return Origin.Copy(
                        logAccessObjectBuilder?.Build() ?? logAccessObject,
                        CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.OnLogAccessObjects(
                        logAccessObjectBuilder?.Build() ?? logAccessObject,
                        Comments);
                }
                catch(ArgumentNullException e)
                {
                    // An ArgumentNullException raised during creation is rethrown as the base
                    // builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
