/*
 * Represents the SQL*Plus ARCHIVE LOG command as an immutable syntax-tree node with three keyword
 * children, Archive, Log and List. Nodes come from the validating constructors, from the
 * Serializer, from the NodeFactory (error nodes), or from the nested Builder, which either copies
 * an origin node or asks OrasEmit for a new one. GetSlot, the serializer's write and read, Replace
 * and Copy all use the same child order: 0 Archive, 1 Log, 2 List. A change to that order must be
 * made in all of them together.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
    using Zenletia.Common.Text;

    [CategoryAttribute("SQL*Plus")]
    [GrammarElementAttribute("ARCHIVE LOG", true, false)]
    public class OrasArchiveLog : OrasScriptTopLevelCommand
    {

            /// <summary>
            /// First keyword of the command. This field and the two below are set only by
            /// constructors, and the error-node constructors leave all three null.
            /// </summary>
            public readonly OrasKeyword Archive;

            public readonly OrasKeyword Log;

            public readonly OrasKeyword List;
    
        public override Miberia.AnsiSql.AST.ElementKind GetElementKind()
        {
            return Miberia.AnsiSql.AST.ElementKind.ArchiveLog;
        }


        public const string NodeName = "ArchiveLog";
        /// <summary>
        /// Validating constructor. MemberValidation runs inside the chained call and throws before
        /// any field is set. It only ever returns true, so the ternary always passes archive
        /// through.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal OrasArchiveLog(OrasKeyword archive, OrasKeyword log, OrasKeyword list)
            : this(MemberValidation(archive, log, list) ? archive : null, log, list, 0)
        {
        }

        /// <summary>
        /// Checks Archive, then Log, then List, and names only the first null one. For example, a
        /// non-null archive with a null log and a null list reports "Log".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(OrasKeyword archive, OrasKeyword log, OrasKeyword list)
        {
            string memberName = archive == null ? "Archive" : log == null ? "Log" : list == null ? "List" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OrasArchiveLog must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns the fields without validation. The serializer's CreateObject goes through this
        /// constructor, so deserialized nodes are not null-checked here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OrasArchiveLog(OrasKeyword archive, OrasKeyword log, OrasKeyword list, int __filler)
            : base(0)
        { // this bogus parameter is added to enable this constructor to have
          // different signature than OrasArchiveLog(OrasKeyword archive, OrasKeyword log, OrasKeyword list).
            this.Archive = archive;
            this.Log = log;
            this.List = list;
        }
        /// <summary>
        /// Same validation as the three-argument constructor, but the location is handed to the
        /// base so the node keeps its source position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal OrasArchiveLog(OrasKeyword archive, OrasKeyword log, OrasKeyword list, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(archive, log, list) ? archive : null, log, list)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OrasArchiveLog(ref LocationInfo locationInfo, OrasKeyword archive, OrasKeyword log, OrasKeyword list)
            : base(ref locationInfo)
        {
            this.Archive = archive;
            this.Log = log;
            this.List = list;
        }

        /// <summary>
        /// This and the following constructors assign no children, so Archive, Log and List stay
        /// null. The location-only constructor below always marks the node as an error by passing
        /// true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OrasArchiveLog(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal OrasArchiveLog(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal OrasArchiveLog(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OrasArchiveLog(PlainAtom node)
            : base(node)
        {
        }

        
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int AstType { get { return OrasConstants.ArchiveLog; } }

        /// <summary>
        /// Maps index 0, 1, 2 to Archive, Log, List, matching a SlotCount of 3. Any other index,
        /// including a negative one, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Slot slot)
        { 
            switch (index) {
            
                case 0: return slot.Fill(this.Archive);
                case 1: return slot.Fill(this.Log);
                case 2: return slot.Fill(this.List);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount { get { return 3; } }
        /// <summary>
        /// Lets generic code working through Factory&lt;,&gt; create error nodes from a location or
        /// from raw text, and create builders seeded with an existing node.
        /// </summary>
        private sealed class NodeFactory : Factory<OrasArchiveLog, Builder>
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            protected override OrasArchiveLog CreateErrorNode(ref LocationInfo location)
            {
                return new OrasArchiveLog(ref location);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            protected override OrasArchiveLog CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasArchiveLog(text);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            public override Builder CreateBuilder(OrasArchiveLog node)
            {
                return new Builder(node);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public static Factory<OrasArchiveLog, Builder> Factory
        {
            get
            {
                // Created on first access and then reused from the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276724017998801L;
        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition finds it without a direct
        /// reference.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OrasArchiveLog>
        {
            public override long Key
            {
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
                get { return OrasArchiveLog.uniqueKey; }
            }
            
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            protected override void WriteChildren(OrasArchiveLog node, SerializerContext ctx)
            {
                // Writes the children in slot order. CreateObject must read them back in exactly
                // this order.
                ctx.Write(node.Archive);
                ctx.Write(node.Log);
                ctx.Write(node.List);

            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            protected override OrasArchiveLog CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls return Archive,
                // Log and List in the order they were written.
                return new OrasArchiveLog((OrasKeyword)ctx.Read(), (OrasKeyword)ctx.Read(), (OrasKeyword)ctx.Read(), 0);
            }
        }
        #endregion Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : CompoundBuilder<OrasArchiveLog>
        {
            public Builder(OrasArchiveLog origin = null)
                : base(origin)
            {
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            public override int TypeId
            {
                get
                {
                    return OrasConstants.ArchiveLog;
                }
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            protected override OrasArchiveLog BuildImpl()
            {
                // With an origin there are no editable members to apply, so the result is a
                // tracked copy of that node.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the node is emitted from the builder's comments. An
                    // ArgumentNullException for a missing member is rethrown as the builder's
                    // missing-member exception.
                    return OrasEmit.Instance.ArchiveLog(Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public OrasArchiveLog Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Recreates the node from the same three keywords through OrasEmit, then records the
            // copy relationship using the optional token source.
            OrasArchiveLog result = OrasEmit.Instance.CreateArchiveLog(this.Archive, this.Log, this.List);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through the replacer context in slot order and emits a new node
            // from the results.
            return OrasEmit.Instance.CreateArchiveLog(ctx.Apply(this.Archive), ctx.Apply(this.Log), ctx.Apply(this.List));
        }
    }
}
