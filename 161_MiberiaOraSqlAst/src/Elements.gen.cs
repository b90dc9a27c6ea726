/*
 * Defines two immutable syntax-tree node classes for an Oracle SQL dialect. The first holds a
 * keyword, an optional equals operator and a literal value; the second holds one child that is
 * either of two alternative node types. Public constructors validate members inside their
 * chained-constructor arguments and throw ArgumentNullException naming the first missing member.
 * Each node exposes its children to the tree framework as numbered slots and can be copied,
 * rewritten through a replacer context, round-tripped by its exported Serializer, or edited
 * through its nested Builder. A Builder started from an existing node finishes through Copy, while
 * a Builder started empty goes through OraEmit and turns null-member errors into the framework's
 * missing-member exception.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Console = System.Console;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast{
    /// <summary>
    /// Record-spec node with three children in fixed order: Keyword, an optional Equal operator and
    /// Value; that order is shared by GetSlot, Replace and the Serializer.
    /// </summary>
    public class OraDnfsSkipDateCacheReadsize : OraRecordSpecItem
    {
        public readonly OraDnfsSkipDateCacheReadsizeKeyword Keyword;
        /// <summary>
        /// Empty when no operator is present; Copy and Builder reduce this to a bool? instead of
        /// carrying the operator node itself.
        /// </summary>
        public readonly Option<SqlOperator> Equal;
        public readonly SqlLiteral Value;
        public const string NodeName = "DnfsSkipDateCacheReadsize";
        static NodeFactory factory;
        
        /// <summary>
        /// Returned as Serializer.Key so the serialization layer can tell this node type apart from
        /// others.
        /// </summary>
        const long uniqueKey = 639276723778488809;

        /// <summary>
        /// Validation runs inside the this(...) argument list, so it happens before any base
        /// constructor runs; the ternary always yields keyword because MemberValidation either
        /// returns true or throws, and the trailing 0 selects the unchecked protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDnfsSkipDateCacheReadsize(OraDnfsSkipDateCacheReadsizeKeyword keyword, Option< SqlOperator > equal, SqlLiteral value):
            this(OraDnfsSkipDateCacheReadsize.MemberValidation(keyword, value) ? keyword : null, equal, value, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraDnfsSkipDateCacheReadsizeKeyword keyword, SqlLiteral value)
        {
            // Keyword is checked before Value, so when both are null the exception names
            // "Keyword"; Equal is not checked at all.
            string __missing = (keyword == null) ? "Keyword" : (value == null) ? "Value" : null;
            if(__missing != null) throw new ArgumentNullException(__missing, "OraDnfsSkipDateCacheReadsize must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Assigns members without any checks; the Serializer's CreateObject reaches it directly,
        /// bypassing MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDnfsSkipDateCacheReadsize(OraDnfsSkipDateCacheReadsizeKeyword keyword, Option< SqlOperator > equal, SqlLiteral value, int __filler):
            base(0)
        {
            this.Keyword = keyword;
            Equal = equal;
            Value = value;
        }
        /// <summary>
        /// Same as the validating constructor above, but also passes the source location by
        /// reference to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDnfsSkipDateCacheReadsize(OraDnfsSkipDateCacheReadsizeKeyword keyword, Option< SqlOperator > equal, SqlLiteral value, ref LocationInfo locationInfo):
            this(ref locationInfo, OraDnfsSkipDateCacheReadsize.MemberValidation(keyword, value) ? keyword : null, equal, value)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraDnfsSkipDateCacheReadsize(ref LocationInfo locationInfo, OraDnfsSkipDateCacheReadsizeKeyword keyword, Option< SqlOperator > equal, SqlLiteral value):
            base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            Equal = equal;
            Value = value;
        }
        /// <summary>
        /// Only forwards the error flag; all three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDnfsSkipDateCacheReadsize(ref LocationInfo locationInfo, bool isError):
            base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds a node from raw text atoms with no members set; NodeFactory uses it for error
        /// nodes created from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDnfsSkipDateCacheReadsize(Sequence<Zenletia.Common.AST.PlainAtom> text):
            base(text)
        {
        }
        /// <summary>
        /// Error node at a location: passes isError as true and leaves every member null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDnfsSkipDateCacheReadsize(ref LocationInfo locationInfo):
            base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraDnfsSkipDateCacheReadsize(PlainAtom node):
            base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.DnfsSkipDateCacheReadsize; } }
        /// <summary>
        /// Maps a child index to a member in declared order (0 Keyword, 1 Equal, 2 Value); Equal
        /// fills through its own Fill so an empty option is handled there, and any index outside 0
        /// to 2 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(this.Keyword);
                case 1:
                    return Equal.Fill(ref slot);
                case 2:
                    return slot.Fill(Value);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must stay equal to the number of cases in GetSlot.
                return 3;
            }
        }
        /// <summary>
        /// Creates the NodeFactory on first access and reuses it afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraDnfsSkipDateCacheReadsize,OraDnfsSkipDateCacheReadsize.Builder> Factory
        {
            get
            {
                return factory??(factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Null arguments keep the current members; equal is tri-state: null keeps the current
        /// Equal, true sets a fresh Operator.Equal, and false clears it. For example, Copy(equal:
        /// false) on a node with an operator returns the same keyword and value with an empty
        /// Equal. The result is linked to this node through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDnfsSkipDateCacheReadsize Copy(OraDnfsSkipDateCacheReadsizeKeyword keyword = null, bool? equal = null, SqlLiteral value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __emit__ = OraEmit.Instance.CreateDnfsSkipDateCacheReadsize(keyword == null ? this.Keyword : keyword, equal == null ? Equal : (equal.Value ? (Option<SqlOperator>)(SqlOperator) AnsiSql.AST.Operator.Equal : Option.Empty), value == null ? Value : value);
            this.TrackCopy(__emit__, trackerTokenSource);
            return __emit__;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node by applying the replacer context to each child in slot order.
            return OraEmit.Instance.CreateDnfsSkipDateCacheReadsize(ctx.Apply(this.Keyword), ctx.Apply(Equal), ctx.Apply(Value));
        }
        /// <summary>
        /// Supplies error nodes and builders to the generic factory for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<OraDnfsSkipDateCacheReadsize,Builder>
        {
            protected override OraDnfsSkipDateCacheReadsize CreateErrorNode(ref LocationInfo location)
            {
                return new OraDnfsSkipDateCacheReadsize(ref location); 
            }
            protected override OraDnfsSkipDateCacheReadsize CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDnfsSkipDateCacheReadsize(text); 
            }
            public override OraDnfsSkipDateCacheReadsize.Builder CreateBuilder(OraDnfsSkipDateCacheReadsize node)
            {
                return new OraDnfsSkipDateCacheReadsize.Builder(node);
            }
        }
        
        /// <summary>
        /// Writes Keyword, Equal and Value in that order, and CreateObject reads them back in the
        /// same order, so the two methods must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraDnfsSkipDateCacheReadsize>
        {
            public override long Key { get { return OraDnfsSkipDateCacheReadsize.uniqueKey; } }
            protected override void WriteChildren(OraDnfsSkipDateCacheReadsize node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                node.Equal.Serialize(ctx);
                ctx.Write(node.Value);
            }
            protected override OraDnfsSkipDateCacheReadsize CreateObject(SerializerContext ctx)
            {
                // Each ctx.Read() result is cast to the expected member type, so a stream out of
                // step with WriteChildren fails here with an InvalidCastException.
                return new OraDnfsSkipDateCacheReadsize((OraDnfsSkipDateCacheReadsizeKeyword) ctx.Read(), Option<SqlOperator>.Read(ctx), (SqlLiteral) ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder:CompoundBuilder<OraDnfsSkipDateCacheReadsize>
        {
            OraDnfsSkipDateCacheReadsizeKeyword keyword;
            /// <summary>
            /// Mirrors the tri-state equal parameter of Copy rather than holding an operator node.
            /// </summary>
            bool? equal;
            SqlLiteral value;
            public Builder(OraDnfsSkipDateCacheReadsize origin = null) :
                base(origin)
            {
                if(origin!=null)
                {
                    keyword = origin.Keyword;
                    // Records only whether an operator existed: true if the origin had one,
                    // otherwise null, which Copy treats as keep, so an origin without an operator
                    // stays without one unless Equal is set to true.
                    equal = origin.Equal.HasValue ? true : null;
                    value = origin.Value;
                }
            }
            public override int TypeId { get { return OraConstants.DnfsSkipDateCacheReadsize; } }
            
            public OraDnfsSkipDateCacheReadsizeKeyword Keyword
            {
                get { return keyword; }
                // Null is rejected only for a builder with no origin; with an origin, null means
                // keep the original member when Copy runs.
                set { if(this.Origin == null && value == null)throw new ArgumentNullException("value", "Keyword value can't be null."); keyword = value; SetModified();  }
            }
            
            public bool? Equal
            {
                get { return equal; }
                set { equal = value; SetModified();  }
            }
            
            public SqlLiteral Value
            {
                get { return value; }
                // Same rule as Keyword: null is allowed only when an origin exists, where it means
                // keep the origin's Value.
                set { if(this.Origin == null && value == null)throw new ArgumentNullException("value", "Value value can't be null."); this.value = value; SetModified();  }
            }
            
            /// <summary>
            /// With an origin, delegates to Copy so unset (null) fields keep the origin's values.
            /// Without one, OraEmit creates the node together with the builder's Comments; note its
            /// argument order is keyword, value, equal. Any ArgumentNullException from that call is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override OraDnfsSkipDateCacheReadsize BuildImpl()
            {
                if(Origin!=null)return Origin.Copy(keyword, equal, value, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.DnfsSkipDateCacheReadsize(keyword, value, equal, Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    /// <summary>
    /// Node with one child that is either an OraNoBadDiscardLogfileKeyword or an
    /// OraEtOutputFilesOption, held as a Choice.
    /// </summary>
    public class OraEtOutputFiles : OraCompound
    {
        public readonly Choice<OraNoBadDiscardLogfileKeyword,OraEtOutputFilesOption> FileOption;
        public const string NodeName = "EtOutputFiles";
        static NodeFactory factory;
        
        const long uniqueKey = 639276723778489874;

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<OraNoBadDiscardLogfileKeyword,OraEtOutputFilesOption> fileOption)
        {
            // Rejects a choice whose Value is null, which covers a choice holding neither
            // alternative.
            string __missing = (fileOption.Value == null) ? "FileOption" : null;
            if(__missing != null) throw new ArgumentNullException(__missing, "OraEtOutputFiles must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The default branch is never taken: MemberValidation returns true or throws, and the
        /// trailing 0 selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraEtOutputFiles(Choice<OraNoBadDiscardLogfileKeyword,OraEtOutputFilesOption> fileOption) : this(MemberValidation(fileOption) ? fileOption : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraEtOutputFiles(Choice<OraNoBadDiscardLogfileKeyword,OraEtOutputFilesOption> fileOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(fileOption) ? fileOption : default) { }

        /// <summary>
        /// Unchecked assignment; the Serializer's CreateObject calls this directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraEtOutputFiles(Choice<OraNoBadDiscardLogfileKeyword,OraEtOutputFilesOption> fileOption, int __filler):
            base(0)
        {
            FileOption = fileOption;
        }
        
        [ExcludeFromCodeCoverage]
        protected OraEtOutputFiles(ref LocationInfo locationInfo, Choice<OraNoBadDiscardLogfileKeyword,OraEtOutputFilesOption> fileOption):
            base(ref locationInfo, false)
        {
            FileOption = fileOption;
        }
        [ExcludeFromCodeCoverage]
        protected OraEtOutputFiles(ref LocationInfo locationInfo, bool isError):
            base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraEtOutputFiles(Sequence<Zenletia.Common.AST.PlainAtom> text):
            base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal OraEtOutputFiles(ref LocationInfo locationInfo):
            base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraEtOutputFiles(PlainAtom node):
            base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.EtOutputFiles; } }
        /// <summary>
        /// Single slot; Choice.Fill writes whichever alternative the choice currently holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return FileOption.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must stay equal to the number of cases in GetSlot.
                return 1;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<OraEtOutputFiles,OraEtOutputFiles.Builder> Factory
        {
            get
            {
                return factory??(factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A choice whose Kind is 0, including the default parameter value, keeps the current
        /// FileOption; any other choice replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraEtOutputFiles Copy(Choice<OraNoBadDiscardLogfileKeyword,OraEtOutputFilesOption> fileOption = default(Choice<OraNoBadDiscardLogfileKeyword,OraEtOutputFilesOption>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __emit__ = OraEmit.Instance.CreateEtOutputFiles(fileOption.Kind==0?FileOption:fileOption);
            this.TrackCopy(__emit__, trackerTokenSource);
            return __emit__;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The explicit type arguments let the replacer context apply to whichever alternative
            // the choice holds.
            return OraEmit.Instance.CreateEtOutputFiles(ctx.Apply<OraNoBadDiscardLogfileKeyword,OraEtOutputFilesOption>(FileOption));
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<OraEtOutputFiles,Builder>
        {
            protected override OraEtOutputFiles CreateErrorNode(ref LocationInfo location)
            {
                return new OraEtOutputFiles(ref location); 
            }
            protected override OraEtOutputFiles CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraEtOutputFiles(text); 
            }
            public override OraEtOutputFiles.Builder CreateBuilder(OraEtOutputFiles node)
            {
                return new OraEtOutputFiles.Builder(node);
            }
        }
        
        /// <summary>
        /// The choice serializes itself and is read back with Choice.Read, so the write and read
        /// sides must stay in step.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraEtOutputFiles>
        {
            public override long Key { get { return OraEtOutputFiles.uniqueKey; } }
            protected override void WriteChildren(OraEtOutputFiles node, SerializerContext ctx)
            {
                node.FileOption.Serialize(ctx);
            }
            protected override OraEtOutputFiles CreateObject(SerializerContext ctx)
            {
                return new OraEtOutputFiles(Choice<OraNoBadDiscardLogfileKeyword,OraEtOutputFilesOption>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder:CompoundBuilder<OraEtOutputFiles>
        {
            /// <summary>
            /// The builder holds either a whole Choice or, once requested, a ChoiceBuilder; when
            /// both exist, the ChoiceBuilder wins at build time.
            /// </summary>
            Choice<OraNoBadDiscardLogfileKeyword,OraEtOutputFilesOption> fileOption;
            ChoiceBuilder<OraNoBadDiscardLogfileKeyword,OraEtOutputFilesOption> fileOptionBuilder;
            public Builder(OraEtOutputFiles origin = null) :
                base(origin)
            {
                if(origin!=null)
                {
                    fileOption = origin.FileOption;
                }
            }
            public override int TypeId { get { return OraConstants.EtOutputFiles; } }
            /// <summary>
            /// Created lazily from the current fileOption the first time it is requested, so edits
            /// made through it start from that value.
            /// </summary>
            public ChoiceBuilder<OraNoBadDiscardLogfileKeyword,OraEtOutputFilesOption> FileOptionBuilder
            {
                get
                {
                    return fileOptionBuilder ?? (fileOptionBuilder = CreateChoiceBuilder(fileOption));
                }
            }
            
            public Choice<OraNoBadDiscardLogfileKeyword,OraEtOutputFilesOption> FileOption
            {
                get { return fileOption; }
                // Setting the whole choice discards any pending ChoiceBuilder, so its stale edits
                // cannot override the new value at build time.
                set { if(this.Origin == null && value.Value == null)throw new ArgumentNullException("value", "FileOption value can't be null."); fileOption = value; SetModified(); fileOptionBuilder = null; }
            }
            
            /// <summary>
            /// Builds any pending ChoiceBuilder first and stores the result back into fileOption,
            /// so FileOption reflects what was built. With an origin, the result goes to Copy,
            /// where a Kind 0 choice keeps the original. Without one, OraEmit creates the node, and
            /// an ArgumentNullException from either step is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override OraEtOutputFiles BuildImpl()
            {
                if(Origin!=null)
                {
                    var __origin__ = this.Origin;
                    var __fileOption__ = fileOptionBuilder != null ? fileOption = fileOptionBuilder.Build() : fileOption;
                    return __origin__.Copy(__fileOption__, CopyTrackerToken);
                }
                try
                {
                    var __fileOption__ = fileOptionBuilder != null ? fileOption = fileOptionBuilder.Build() : fileOption;
                    return OraEmit.Instance.EtOutputFiles(__fileOption__);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
