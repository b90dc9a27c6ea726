/*
 * Models a clause made of a keyword followed by a comma-separated sequence of expression-and-alias
 * items, as an immutable syntax node. The internal constructors validate that both members are
 * non-null before they delegate to protected constructors that only assign fields. Other
 * constructors build error nodes from a location or from raw text. Tree walkers read the two
 * children through GetSlot and SlotCount, and the nested Serializer writes and reads them in that
 * same order. The nested Builder collects an edited item sequence and then produces a new node
 * through Copy or the shared emitter.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    
    public class OraRowPatternMeasures : OraCompound
    {
        
        /// <summary>
        /// Child slot 0 and the first member the serializer writes; Copy has no parameter for it,
        /// so every copy keeps this node's keyword.
        /// </summary>
        [First()]
        public readonly OraKeyword Measures;
        
        /// <summary>
        /// Child slot 1; the sequence type pairs each item with a SqlComma separator.
        /// </summary>
        [After("Measures")]
        public readonly Sequence<OraExprAndAlias, SqlComma> Items;
        public const string NodeName = "RowPatternMeasures";
        private static OraRowPatternMeasures.NodeFactory factory;
        /// <summary>
        /// Value returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780817246;
        
        /// <summary>
        /// The conditional inside this(...) forces MemberValidation to run before the
        /// field-assigning constructor; because validation either throws or returns true, measures
        /// is always passed through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal OraRowPatternMeasures(OraKeyword measures, Sequence<OraExprAndAlias, SqlComma> items) : 
                this((OraRowPatternMeasures.MemberValidation(measures, items) ? measures : null), items, 0)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(OraKeyword measures, Sequence<OraExprAndAlias, SqlComma> items)
        {
            // Checks members in declaration order and names only the first null one, so when both
            // are null the exception names Measures, not Items.
            string invalidParameterName = ((measures == null) ? "Measures" : ((items == null) ? "Items" : null));
            if ((invalidParameterName != null))
            {
                throw new System.ArgumentNullException(invalidParameterName, "OraRowPatternMeasures must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Assigns fields without any null check; the unused __filler argument only gives this
        /// overload a signature distinct from the validating one, and deserialization calls it
        /// directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraRowPatternMeasures(OraKeyword measures, Sequence<OraExprAndAlias, SqlComma> items, int __filler) : 
                base(0)
        {
            this.Measures = measures;
            this.Items = items;
        }
        
        /// <summary>
        /// Same validation as the two-argument constructor, but the node also records the source
        /// location passed by reference.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal OraRowPatternMeasures(OraKeyword measures, Sequence<OraExprAndAlias, SqlComma> items, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (OraRowPatternMeasures.MemberValidation(measures, items) ? measures : null), items)
        {
        }
        
        /// <summary>
        /// Passes false as the base error flag, so a node built with real members and a location is
        /// not marked as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraRowPatternMeasures(ref LocationInfo locationInfo, OraKeyword measures, Sequence<OraExprAndAlias, SqlComma> items) : 
                base(ref locationInfo, false)
        {
            this.Measures = measures;
            this.Items = items;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraRowPatternMeasures(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from raw text atoms, used by NodeFactory; Measures and Items stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal OraRowPatternMeasures(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Error node from a location alone: the base gets true as the error flag and both fields
        /// stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal OraRowPatternMeasures(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected OraRowPatternMeasures(PlainAtom node) : 
                base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return OraConstants.RowPatternMeasures;
            }
        }
        
        /// <summary>
        /// Index 0 fills the slot with the keyword, and index 1 hands the slot to the sequence's
        /// own Fill. Any other index throws, so callers must stay below SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.Measures);
            }
            if ((index == 1))
            {
                return this.Items.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<OraRowPatternMeasures, OraRowPatternMeasures.Builder> Factory
        {
            get
            {
                // The factory is created on first access and cached in the static field for later
                // calls.
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// A null items argument keeps the current sequence, so Copy() with no arguments rebuilds
        /// an equivalent node; TrackCopy then links the new node to this one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public OraRowPatternMeasures Copy(Sequence<OraExprAndAlias, SqlComma> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraRowPatternMeasures target = OraEmit.Instance.CreateRowPatternMeasures(this.Measures, (items ?? this.Items));
            this.TrackCopy(target, trackerTokenSource);
            return target;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, both the keyword and the items pass through the replacer context, so
            // either may be substituted.
            return OraEmit.Instance.CreateRowPatternMeasures(ctx.Apply<OraKeyword>(this.Measures), ctx.Apply<OraExprAndAlias, SqlComma>(this.Items));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<OraRowPatternMeasures, OraRowPatternMeasures.Builder>
        {
            
            protected override OraRowPatternMeasures CreateErrorNode(ref LocationInfo location)
            {
                return new OraRowPatternMeasures(ref location);
            }
            
            protected override OraRowPatternMeasures CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRowPatternMeasures(text);
            }
            
            public override OraRowPatternMeasures.Builder CreateBuilder(OraRowPatternMeasures node)
            {
                return new Builder(node);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRowPatternMeasures>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Keyword first, then items: this order must match the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraRowPatternMeasures node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Measures);
                node.Items.Serialize(ctx);
            }
            
            protected override OraRowPatternMeasures CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the keyword is read before the
                // sequence, mirroring WriteChildren; the filler constructor means no null
                // validation happens here.
                return new OraRowPatternMeasures(((OraKeyword)(ctx.Read())), Sequence<OraExprAndAlias, SqlComma>.Read(ctx), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<OraRowPatternMeasures>
        {
            /// <summary>
            /// Raw item value, used at build time only when no ItemsBuilder has been requested
            /// since the last assignment.
            /// </summary>
            private Sequence<OraExprAndAlias, SqlComma> items;
            private Zenletia.Common.AST.SequenceBuilder<OraExprAndAlias, SqlComma> itemsBuilder;

            public Builder(OraRowPatternMeasures origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.items = origin.Items;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return OraConstants.RowPatternMeasures;
                }
            }
            
            public Zenletia.Common.AST.SequenceBuilder<OraExprAndAlias, SqlComma> ItemsBuilder
            {
                get
                {
                    // Created lazily from the items current at first access, so edits through it
                    // start from that sequence.
                    return (itemsBuilder ?? (itemsBuilder = base.CreateSequenceBuilder<OraExprAndAlias, SqlComma>(this.items)));
                }
            }
            
            public Sequence<OraExprAndAlias, SqlComma> Items
            {
                get
                {
                    return this.items;
                }
                set
                {
                    // Assigning items marks the builder modified and drops any item builder, so
                    // earlier builder edits cannot override the new value.
                    this.items = value;
                    base.SetModified();
                    this.itemsBuilder = null;
                }
            }
            
            protected override OraRowPatternMeasures BuildImpl()
            {
                if ((base.Origin != null))
                {
                    // With an origin, the result is a copy that keeps the origin's keyword; built
                    // output from ItemsBuilder takes precedence over the raw items field.
                    return base.Origin.Copy((this.itemsBuilder?.Build() ?? this.items), base.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the items and comments go to the emitter; an
                    // ArgumentNullException from it is rethrown as the base's missing-member
                    // exception.
                    return OraEmit.Instance.RowPatternMeasures((this.itemsBuilder?.Build() ?? this.items), base.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
}
